/*
 * Runs the after-action report shown when a level ends. On a win it builds a final score from
 * three parts: the best-word value, remaining health and rounds played. It saves that score when
 * it meets or beats the stored one, then reveals the score count, star fills and labels in
 * half-second steps. On a loss it shows the fail, lives and coin-bar panels instead. The remaining
 * public methods are button handlers for replaying, returning to the map, buying health with
 * coins, or showing the out-of-lives prompt, and most scene loads first ask ShouldShowAdThisTime
 * whether to detour through the Ad scene. BattleController's in* flags are switched to match
 * whichever panel is on screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

[AddComponentMenu("WGB Example Project/AARManager")]
public class AARManager : MonoBehaviour
{
	public UIPanel pan_BuyCoins = null;
	public UIPanel pan_coinbar = null;
	public UIPanel pan_Fail = null;
	public UIPanel pan_Lives = null;
	public UIPanel pan_Gameplay = null;
	public UIPanel pan_ReportCard = null;
	public UIPanel pan_Congrats = null;
	public GameObject pan_Congrats_Button = null;
	public UILabel BestWordLabel = null;
	public UILabel TurnNumberLabel = null;
	public UILabel HealthLabel = null;
	public UILabel OverallLabel = null;
	public UILabel winText = null;
	public Transform Buttons = null;
	public SFXPlayer sfxPlayer = null;
	public BattleController battleController = null;
	public GameObject Stars = null;
	public Player player = null;
	public Coins coinScript = null;
	public UIPanel Pan_GetLives = null;
	public GameObject Pausebutton = null;
	public GameObject LoadScreen = null;
	public UILabel HintText = null;	
	public UILabel CongratsTitleText = null;	
	public UILabel CongratsBodyText = null;	
	public UILabel CongratsButtonText = null;	
	public UISprite CongratsSprite = null;	
	public FacebookRemote m_facebookRemote = null;
	/// <summary>
	/// Written by AARGo from CalculateFinalScore and read afterwards by DoScoreCounting and
	/// DoStarsCounting, so those two must run after AARGo sets it.
	/// </summary>
	int iFinalScore = 0;
	int iAARstep = 0;
	
	public TextDatabase textDatabase = null;
	
	bool StarDingedA = false;
	bool StarDingedB = false;
	bool StarDingedC = false;
	
	public Animator m_NormalAnimator = null;
	public Animator m_SmartAnimator = null;
	public Animator m_StrongAnimator = null;
	public UITexture Wizard = null;
	
	/// <summary>
	/// Whole stars earned, flooring the partial value: 2.7 becomes 2, and 3 stays 3.
	/// </summary>
	public static int StarsForScore(int score, int nLevel)
	{
		float fStars = StarsForScorePartial(score, nLevel);
		
		return (int)Mathf.Floor(fStars);
	}
	
	/// <summary>
	/// Returns 0 to 3, where the integer part is full stars and the fraction is linear progress
	/// toward the next tier. With tiers 1000/2000/3000, a score of 2500 gives 2 + 500/1000 = 2.5,
	/// and 500 gives 0.5. Negative scores count as 0.
	/// </summary>
	public static float StarsForScorePartial(int score, int nLevel)
	{
		if (score < 0)
		{
			score = 0;
		}
		
		float tier3 = 100000;
		float tier2 = 90000;
		float tier1 = 80000;
		
		if (LevelLibrary.IsLoaded())
		{
			WorldInfo world = LevelLibrary.GetWorldInfo(0);
			
			// Only levels that world 0 actually lists override the default thresholds, so an index
			// past the list keeps 80000/90000/100000.
			if (world.levels.Count > nLevel)
			{
				tier1 = world.levels[nLevel].scoreForStars[0];
				tier2 = world.levels[nLevel].scoreForStars[1];
				tier3 = world.levels[nLevel].scoreForStars[2];
			}
		}
		
		if (score >= tier3)
		{
			return 3;
		}
		else if (score >= tier2)
		{
			// Equal tier2 and tier3 cannot divide by zero here, because a score reaching tier2
			// then also reaches tier3 and has already returned 3; the same holds for tier1 and
			// tier2 below.
			return 2 + (score - tier2) / (tier3 - tier2);
		}
		else if (score >= tier1)
		{
			return 1 + (score - tier1) / (tier2 - tier1);
		}
		else
		{
			if (tier1 == 0)	// Check against division by zero
			{
				return 0;
			}
			
			return score / tier1;
		}
	}
	
	/// <summary>
	/// Sets the three stars at once without animation, giving each star the slice of the partial
	/// value that falls in its own unit range. For example, 1.4 stars fills them 1, 0.4 and 0. It
	/// does nothing unless exactly three StarFill children exist.
	/// </summary>
	void ApplyStars(int score, int nLevel)
	{
		if (Stars)
		{
			float stars = StarsForScorePartial(score, nLevel);
			
			StarFill[] starFills = Stars.GetComponentsInChildren<StarFill>();
			
			if (starFills.Length == 3)
			{
				if (stars > 0)
				{
					if (stars < 1)	// 0 - 1
					{
						starFills[0].SetFill(stars);
					}
					else 			// 1 - 3
					{
						starFills[0].SetFill(1);
						
						if (!StarDingedA)
						{
							StarDingedA = true;
						}
					}
				}
				else
				{
					starFills[0].SetFill(0);
				}
				
				if (stars > 1)
				{
					if (stars < 2)	// 1 - 2
					{
						starFills[1].SetFill(stars - 1);
					}
					else			// 2 - 3
					{
						starFills[1].SetFill(1);
					
						if (!StarDingedB)
						{
							StarDingedB = true;
						}
					}
				}
				else
				{
					starFills[1].SetFill(0);
				}
				
				if (stars > 2)	// 2 - 3
				{
					if (stars < 3)
					{
						starFills[2].SetFill(stars - 2);
					}
					else
					{
						starFills[2].SetFill(1);
					
						if (!StarDingedC)
						{
							StarDingedC = true;
						}
					}
				}
				else
				{
					starFills[2].SetFill(0);
				}
			}
		}
	}
	
	/// <summary>
	/// Entry point when play ends. iLevel must be set here before AARGo uses it to index
	/// LevelScores and star thresholds. The play counter feeds the ad pacing in
	/// ShouldShowAdThisTime.
	/// </summary>
	public void vShowAARScreen(bool bPlayerWon)
	{
		iLevel = SaveGameData.iLastLevelPlayed;
		PersistentData.nLevelPlayCount++;
		
		m_bPlayerWon = bPlayerWon;
		
		NGUITools.SetActive(Pausebutton, false);
		
		if (bPlayerWon)
		{
			StartCoroutine(AARGo(true));
		}
		else
		{
			StartCoroutine(AARGo(false));
		}
	}
	
	int iDisplayScore = -1000;
	
	/// <summary>
	/// Index into SaveGameData.LevelScores and the world's level list, copied from iLastLevelPlayed
	/// when the report opens.
	/// </summary>
	int iLevel = 0;
	
	/// <summary>
	/// Turns m_iBestWordScore into points. Values below 4 give 1, values 4 through 17 give the
	/// value minus 2, 18 through 20 jump to the value plus 2, and anything above 20 is capped at
	/// 23, all multiplied by 100. For example, 6 gives 400 and 18 gives 2000.
	/// </summary>
	int GetBestWordScore()
	{
		int iWordScore = 0;
		
		if (SaveGameData.m_iBestWordScore < 4)
		{
			iWordScore += 1;
		}
		else if (SaveGameData.m_iBestWordScore == 4)
		{
			iWordScore += 2;
		}
		else if (SaveGameData.m_iBestWordScore == 5)
		{
			iWordScore += 3;
		}
		else if (SaveGameData.m_iBestWordScore == 6)  
		{
			iWordScore += 4;
		}
		else if (SaveGameData.m_iBestWordScore == 7)  
		{
			iWordScore += 5;
		}
		else if (SaveGameData.m_iBestWordScore == 8)  
		{
			iWordScore += 6;
		}
		else if (SaveGameData.m_iBestWordScore == 9)  
		{
			iWordScore += 7;
		}
		else if (SaveGameData.m_iBestWordScore == 10)  
		{
			iWordScore += 8;
		}
		else if (SaveGameData.m_iBestWordScore == 11)  
		{
			iWordScore += 9;
		}
		else if (SaveGameData.m_iBestWordScore == 12)  
		{
			iWordScore += 10;
		}
		else if (SaveGameData.m_iBestWordScore == 13)  
		{
			iWordScore += 11;
		}
		else if (SaveGameData.m_iBestWordScore == 14)  
		{
			iWordScore += 12;
		}
		else if (SaveGameData.m_iBestWordScore == 15)  
		{
			iWordScore += 13;
		}
		else if (SaveGameData.m_iBestWordScore == 16)  
		{
			iWordScore += 14;
		}
		else if (SaveGameData.m_iBestWordScore == 17)  
		{
			iWordScore += 15;
		}
		else if (SaveGameData.m_iBestWordScore == 18)  
		{
			iWordScore += 20;
		}
		else if (SaveGameData.m_iBestWordScore == 19)  
		{
			iWordScore += 21;
		}
		else if (SaveGameData.m_iBestWordScore == 20)  
		{
			iWordScore += 22;
		}
		else if (SaveGameData.m_iBestWordScore > 20)  
		{
			iWordScore += 23;
		}
		
		return 100 * iWordScore;
	}
	//Get a number from 0-1 that represents how much health the player has left
	float GetHealthLeft()
	{
		//Convert end health into percentage from 0-1
		
		Debug.Log("Health Remaining = " + SaveGameData.m_fPlayerEndHealth.ToString());
		
		Debug.Log("Max Health = " + PersistentData.GetMaxHealth().ToString());
		
		// Strong is checked before smart, so if both flags were set the strong formula applies.
		// For a strong player with 30 end health and 55 max, the result is (30-5)/(55-5) = 0.5.
		if (SaveGameData.bStrongPlayerEquipped)
		{
			return (SaveGameData.m_fPlayerEndHealth - 5)/(PersistentData.GetMaxHealth() - 5);
		}
		
		if (SaveGameData.bSmartPlayerEquipped)
		{
			return (SaveGameData.m_fPlayerEndHealth+5)/(PersistentData.GetMaxHealth()+5);
		}
		
		return SaveGameData.m_fPlayerEndHealth/PersistentData.GetMaxHealth();
	}
	
	/// <summary>
	/// The fraction is cut to a whole percent before scaling, so 0.567 becomes 56 and then 560
	/// points.
	/// </summary>
	int GetHealthScore()
	{
		int iHealthScore = 0;
		//Decide what their score is.
				
		iHealthScore = (int)(GetHealthLeft() * 100) * 10;
		//Average it with a *10.  So 50%, is 500 points.
		
		//If they have full health, give lots of bonus points.   
		if (SaveGameData.m_fPlayerEndHealth == PersistentData.GetMaxHealth())
		{
			// The full-health test compares raw end health with max health, not the adjusted
			// fraction from GetHealthLeft.
			iHealthScore += 500;
		}

		Debug.Log("Health Score Calculation = " + iHealthScore.ToString());
		
		return iHealthScore;
	}
	
	/// <summary>
	/// Base 2000 plus twice the rounds under par, plus 1000, 800 or 600 for finishing in 1, 2 or 3
	/// rounds; any other round count adds nothing. For example, 2 rounds and 1 under par gives
	/// (1000+1)*2+800 = 2802.
	/// </summary>
	int GetTurnScore()
	{
		
		int iTurnScore = (1000 + SaveGameData.m_iNumRoundsUnderPar) * 2;		
		
		if (SaveGameData.m_nRoundsPlayed == 3)
		{
			iTurnScore += 600;
		}
		else if (SaveGameData.m_nRoundsPlayed == 2)
		{
			iTurnScore += 800;
		}
		else if (SaveGameData.m_nRoundsPlayed == 1)
		{
			iTurnScore += 1000;
		}
		
		return iTurnScore;
		
	}
	
	/// <summary>
	/// This local shadows the iFinalScore field; AARGo copies the returned sum into the field.
	/// </summary>
	int CalculateFinalScore()
	{
		int iFinalScore = GetBestWordScore();
		iFinalScore += GetHealthScore();
		iFinalScore += GetTurnScore();

		return iFinalScore;
	}
		
	/// <summary>
	/// Counts the overall label from 0 up to iFinalScore over 2 seconds when a LerpScoreCount is
	/// attached, or else writes the final number at once. The score-count sound is faded after the
	/// same 2 seconds so sound and count end together.
	/// </summary>
	IEnumerator DoScoreCounting()
	{
		NGUITools.SetActive(OverallLabel.gameObject, true);
		
		LerpScoreCount scoreCounter = OverallLabel.gameObject.GetComponent<LerpScoreCount>();
		
		if (scoreCounter)
		{
			scoreCounter.SetImmediate(0);
			scoreCounter.Set(iFinalScore, 2.0f);
		}
		else
		{
			OverallLabel.text = iFinalScore.ToString();			
		}	
		
		sfxPlayer.StartScoreCount();
		
		yield return new WaitForSeconds(2);
		
		sfxPlayer.StartFade("ScoreCount", SFXPlayer.Fade.Out, 0.01f, 0.5f);
	}
	
	/// <summary>
	/// Caches the StarFill children into starFills, empties all three, then starts staggered fills
	/// in which each full star takes 2/3 s and each star's delay is the time the earlier stars
	/// need. A partial last star gets a proportionally shorter time, so all three stars finish in
	/// at most 2 s, matching the score count. For example, at 2.5 stars the third star fills to 0.5
	/// over 1/3 s, starting at 4/3 s.
	/// </summary>
	void DoStarsCounting()
	{
		if (Stars)
		{
			starFills = Stars.GetComponentsInChildren<StarFill>();
		}
		else
		{
			Debug.LogError("Stars object not present when counting stars!");
			
			return;
		}
		
		float totalStars = StarsForScorePartial(iFinalScore, iLevel);
		
		float fillTime = 2.0f / 3;
		
		if (starFills.Length == 3)
		{
			foreach (StarFill star in starFills)
			{
				star.SetFill(0);
			}
			
			if (totalStars <= 1)
			{
				starFills[0].GradualFill(totalStars, fillTime, 0, "StarFill_1", sfxPlayer);
			}
			else if (totalStars > 1 && totalStars <= 2)
			{
				starFills[0].GradualFill(1, fillTime, 0, "StarFill_1", sfxPlayer);
				starFills[1].GradualFill(totalStars-1, fillTime*(totalStars-1), fillTime, "StarFill_2", sfxPlayer);
			}
			else
			{
				starFills[0].GradualFill(1, fillTime, 0, "StarFill_1", 				sfxPlayer);
				starFills[1].GradualFill(1, fillTime, fillTime, "StarFill_2", 		sfxPlayer);
				starFills[2].GradualFill(totalStars-2, fillTime*(totalStars-2), fillTime*2, "StarFill_3", 	sfxPlayer);
			}
		}
		else
		{
			Debug.LogError("Number of stars is incorrect during stars counting! Current count is: " + starFills.Length);
		}
	}
	
	bool m_bPlayerWon = false;
	
	StarFill [] starFills = null;

	/// <summary>
	/// Runs both outcomes. A loss switches BattleController to out-of-health, shows the fail panel
	/// sliding on and refreshes coins, then stops. A win enters the AAR state, computes and stores
	/// the score, then reveals the score and stars, best word, health percent and round count, each
	/// half a second after the last.
	/// </summary>
	IEnumerator AARGo(bool bPlayerWon)
	{
		if (!bPlayerWon)
		{
			battleController.inOutOfHealth = true; 
			battleController.inGameplay = false;
			battleController.inAAR = false;
			
			NGUITools.SetActive(pan_Lives.gameObject, true);
			
			if (pan_Gameplay)
			{
				NGUITools.SetActive(pan_Gameplay.gameObject, false);
			}
			
			NGUITools.SetActive(pan_Fail.gameObject, true);
			NGUITools.SetActive(pan_coinbar.gameObject, true);
			
			Animator FailAnimController = pan_Fail.GetComponent<Animator>();
			
			FailAnimController.Play("SlideOn");
									
			if (coinScript != null)
			{
				coinScript.RefreshCoinsDisplay();
			}
			else
			{
				Debug.LogError("Can't refresh coin display. CoinScript not set.");
			}

			yield break;
		}
		
		battleController.inOutOfHealth = false; 
		battleController.inGameplay = false;
		battleController.inAAR = true;
		
		if (pan_ReportCard)
		{
			NGUITools.SetActiveSelf(pan_ReportCard.gameObject, true);			
			
			if (pan_Gameplay)
			{
				NGUITools.SetActive(pan_Gameplay.gameObject, false);			
			}
			
			m_facebookRemote.SetupFacebookAAR();
		}
		
		NGUITools.SetActive(Buttons.gameObject, true);
		
		iFinalScore = CalculateFinalScore();
		
		// Using <= means an equal score also rewrites the entry and triggers the online save when
		// signed in to Facebook with a non-empty profile id.
		if (SaveGameData.LevelScores[iLevel] <= iFinalScore)
		{
			SaveGameData.LevelScores[iLevel] = iFinalScore;
			
			if (FB.IsLoggedIn && WordGameSocial.myProfile.id != null && WordGameSocial.myProfile.id != String.Empty)
			{
				WordGameSocial.SaveGameOnline();
			}
		}
		
		if (FB.IsLoggedIn && WordGameSocial.myProfile.id != null && WordGameSocial.myProfile.id != String.Empty)
		{
			HighScoresList li = FindObjectOfType<HighScoresList>();
			
			if (li)
			{
				Debug.Log("Level Info attempting to show high scores list.");
				StartCoroutine(li.ShowForLevel(SaveGameData.iLastLevelPlayed));
			}
		}
		
		// Runs after the LevelScores update so a new best is included in the local save.
		SaveSystem.SaveGame();
		
		yield return new WaitForSeconds(0.5f);
		
		// Started as a coroutine so the 2-second score count runs alongside the star fills that
		// DoStarsCounting starts next.
		StartCoroutine(DoScoreCounting());
		DoStarsCounting();
		
		yield return new WaitForSeconds(0.5f);
		
		BestWordLabel.text = string.Empty;
		
		if (SaveGameData.m_szBestWord != null)
		{
			BestWordLabel.text = "'" + SaveGameData.m_szBestWord.ToString() + "'";
		}
		NGUITools.SetActive(BestWordLabel.gameObject, true);
		
		yield return new WaitForSeconds(0.5f);
		
		// Uses the same truncation as GetHealthScore, so 0.567 shows as 56%.
		int iHealthPercent = (int)(GetHealthLeft() * 100);
		HealthLabel.text = iHealthPercent + "%";	
		
		yield return new WaitForSeconds(0.5f);
		
		TurnNumberLabel.text = SaveGameData.m_nRoundsPlayed.ToString();
		
		yield break;
	}

	//=============================================================================================
	// Go to the map scene.
	//=============================================================================================
	public void LoadMap()
	{
		TurnOnLoadScreen();
		
		// Only this map exit stops the music; LoadMapLost and LoadNextLevel leave it playing.
		sfxPlayer.StopMusic();
		
		// When an ad is due, the real destination is stored in szPostAdLevel and the Ad scene
		// loads first.
		if (ShouldShowAdThisTime())
		{
			PersistentData.szPostAdLevel = "NewFrontEnd";
			Application.LoadLevel("Ad");
		}
		else
		{
			Application.LoadLevel("NewFrontEnd");	
		}
	}
	//=============================================================================================
	// Load the map scene without killing music.
	//=============================================================================================
	
	public void LoadMapLost()
	{
		TurnOnLoadScreen();
		
		if (ShouldShowAdThisTime())
		{
			PersistentData.szPostAdLevel = "NewFrontEnd";
			Application.LoadLevel("Ad");
		}
		else
		{
			Application.LoadLevel("NewFrontEnd");	
		}
	}
	
	/// <summary>
	/// This check changes state, so each scene change should call it only once. When an ad is due
	/// it alternates nPlaysPerAd between 2 and 3, spacing ads every second and then every third
	/// play. For example, at level 5 or above with play count 4 and interval 2, an ad shows and the
	/// next interval becomes 3.
	/// </summary>
	public bool ShouldShowAdThisTime()
	{
		bool bShowAd = false;
		
		if (PersistentData.iCurrentLevel >= 5 && PersistentData.nLevelPlayCount % PersistentData.nPlaysPerAd == 0)
		{
			bShowAd = true;
			
			if (PersistentData.nPlaysPerAd == 2)
			{
				PersistentData.nPlaysPerAd = 3;
			}
			else 
			{
				PersistentData.nPlaysPerAd = 2;	
			}
		}
		
		Debug.Log("nLevelPlayCount = " + PersistentData.nLevelPlayCount);
		Debug.Log("bShowAd = " + bShowAd);
		
		//If she was too low level to play last ad, play it once now.
		if (PersistentData.iCurrentLevel >= 5 && !SaveGameData.bPlayAdOnce)
		{
			// This method only reads bPlayAdOnce; while it is false, every call at level 5 or
			// above returns true whatever the count.
			bShowAd = true;	
		}
		
		return bShowAd;
	}
	
	/// <summary>
	/// No life is deducted when replaying after a win. The coroutine calls TurnOnLoadScreen again
	/// after 0.1 s, which picks a new random hint.
	/// </summary>
	public void ReplayLevelWon()
	{
		TurnOnLoadScreen();
		
		StartCoroutine(WaitThenReloadLevel());
	}
	
	IEnumerator WaitThenReloadLevel()
	{	
		yield return new WaitForSeconds(0.1f);
		
		TurnOnLoadScreen();
			
		if (ShouldShowAdThisTime())
		{
			PersistentData.szPostAdLevel = "Level_Dynamic";
			Application.LoadLevel("Ad");
		}
		else
		{
		    Application.LoadLevel("Level_Dynamic");
		}
	}
	
	/// <summary>
	/// Replays only while lives remain, without deducting one here; with none left it shows the
	/// out-of-lives prompt instead of loading.
	/// </summary>
	public void ReplayLevelLost()
	{		
		NGUITools.SetActive(pan_Lives.gameObject, true);
		
		if (SaveGameData.iLives > 0)
		{
			TurnOnLoadScreen();
			
			if (ShouldShowAdThisTime())
			{
				PersistentData.szPostAdLevel = "Level_Dynamic";
				Application.LoadLevel("Ad");
			}
			else
			{
				Application.LoadLevel("Level_Dynamic");
			}
		}
		else
		{
			OutOfLives();
		}
	}
	
	/// <summary>
	/// Counts the abandoned attempt in the same play counter that vShowAARScreen bumps, so ad
	/// pacing includes it. The life is deducted before WaitThenLoadLevel checks what remains.
	/// </summary>
	public void ReplayLevelPause()
	{
		PersistentData.nLevelPlayCount++;
		NGUITools.SetActive(pan_Lives.gameObject, true);
		LivesController.LoseALife();
		StartCoroutine(WaitThenLoadLevel());	
	}
	
	/// <summary>
	/// The lives check sees the count after any deduction by the caller. With lives left it waits 1
	/// s and then loads, possibly via an ad. With none it flags bTriedToReplay and returns to the
	/// front end without asking about ads.
	/// </summary>
	IEnumerator WaitThenLoadLevel()
	{
		if (SaveGameData.iLives > 0)
		{
			yield return new WaitForSeconds(1);
			
			TurnOnLoadScreen();
			
			if (ShouldShowAdThisTime())
			{
				PersistentData.szPostAdLevel = "Level_Dynamic";
				Application.LoadLevel("Ad");
			}
			else
			{
				Application.LoadLevel("Level_Dynamic");
			}
		}
		else
		{
			TurnOnLoadScreen();
			
			PersistentData.bTriedToReplay = true;
			Application.LoadLevel("NewFrontEnd");
		}
	}
	
	public void LoadMapPause()
	{
		PersistentData.nLevelPlayCount++;
		
		// Unlike ReplayLevelPause, a life is taken only when one remains.
		if (SaveGameData.iLives > 0)
		{
			LivesController.LoseALife();
		}
		
		TurnOnLoadScreen();
		
		if (ShouldShowAdThisTime())
		{
			PersistentData.szPostAdLevel = "NewFrontEnd";
			Application.LoadLevel("Ad");
		}
		else
		{
			Application.LoadLevel("NewFrontEnd");	
		}
	}
	
	void LoadNextLevel()
	{
		TurnOnLoadScreen();
		
		if (ShouldShowAdThisTime())
		{
			PersistentData.szPostAdLevel = "NewFrontEnd";
			Application.LoadLevel("Ad");
		}
		else
		{
			Application.LoadLevel("NewFrontEnd");	
		}
	}
	
	/// <summary>
	/// Shares WaitThenLoadLevel with the pause replay but deducts no life first.
	/// </summary>
	void ReloadLevel()
	{
		TurnOnLoadScreen();
		
		StartCoroutine(WaitThenLoadLevel());
	}
	
	void TurnOnLoadScreen()
	{
		NGUITools.SetActive(LoadScreen, true);
		
		// The integer Range excludes its upper bound, so keys run from Hint1 to Hint12.
		int iNum = UnityEngine.Random.Range(1, 13);
		HintText.text = textDatabase.GetText("Hint" + iNum.ToString());
	}
	
	/// <summary>
	/// When the coin balance is below iBuyHealthPrice it opens the coin shop. Otherwise it debits
	/// the price, hides the failure panels and restores half of MaxHealth. It then clears the Dead
	/// flag on whichever character is equipped, resumes music and the player's turn, and shows the
	/// health congratulations.
	/// </summary>
	void BuyMoreHealth()
	{		
		decimal iCash = 0;
		
		// Check Balance
		iCash = Unibiller.GetCurrencyBalance("coins");

		if (iCash < PersistentData.iBuyHealthPrice)
		{
			battleController.inGetCoins = true;
			battleController.inAAR = false;
			battleController.inOutOfHealth = false;

			NGUITools.SetActive(pan_BuyCoins.gameObject, true);
			
			NGUITools.SetActive(pan_coinbar.gameObject, true);

			if (sfxPlayer != null)
			{
				sfxPlayer.PlayNamedSound("Popup", 0.8f, false);
			}
		}
		else
		{			
			Unibiller.DebitBalance("coins", PersistentData.iBuyHealthPrice);
			
			if (coinScript != null)
			{
				coinScript.RefreshCoinsDisplay();
			}
			else
			{
				Debug.LogError("Can't refresh coin display. CoinScript not set.");
			}
			
			NGUITools.SetActive(pan_Gameplay.gameObject, true);
			NGUITools.SetActive(pan_Fail.gameObject, false);
			NGUITools.SetActive(pan_coinbar.gameObject, false);
			NGUITools.SetActive(pan_Lives.gameObject, false);
			
			player.vAddHealth(0.5f * player.MaxHealth);
			
			if (SaveGameData.bBasicPlayerEquipped)
			{
				m_NormalAnimator.SetBool("Dead", false);
			}
			else if (SaveGameData.bSmartPlayerEquipped)
			{
				m_SmartAnimator.SetBool("Dead", false);
			}
			else if (SaveGameData.bStrongPlayerEquipped)
			{
				m_StrongAnimator.SetBool("Dead", false);
			}
			
			sfxPlayer.StartMusic();
			
			battleController.m_BattleInfo.winner = null;
			battleController.bPlayOnce = false;			
			battleController.RequestGameplayState(BattleController.GamePlayState.PlayerTurn);
			
			NGUITools.SetActive(Pausebutton, true);
			
			LivesController.BoughtMoreHealth();
			
			CongratsHealth();
		}
	}
	
	/// <summary>
	/// Set by CongratsHealth and cleared by TurnOffCongratsScreen, which uses it to decide whether
	/// closing the panel returns to gameplay or hides the wizard.
	/// </summary>
	bool BoughtHealth = false;
	/// <summary>
	/// When true, closing the congratulations panel unpauses the battle and clears this flag.
	/// </summary>
	public bool bBoughtShuffles = false;
	
	public void TurnOnDark()
	{
	}
	
	public void TurnOnBuyCoinsScreen()
	{
		battleController.inGetCoins = true;
		battleController.inAAR = false;
		
		NGUITools.SetActive(pan_BuyCoins.gameObject, true);
		NGUITools.SetActive(pan_coinbar.gameObject, true);
		
		if (sfxPlayer != null)
		{
			sfxPlayer.PlayNamedSound("Popup", 0.8f, false);
		}
	}
	
	/// <summary>
	/// One close handler serves both uses of the congratulations panel. After bought health it
	/// restores the gameplay state. After the out-of-lives prompt it chains straight into the Get
	/// Lives panel. Both flags are cleared so the next opening starts fresh.
	/// </summary>
	public void TurnOffCongratsScreen()
	{
		if (bBoughtShuffles)
		{
			battleController.vPause(false);

			bBoughtShuffles = false;
		}
		
		if (!BoughtHealth)
		{
			NGUITools.SetActive(Wizard.gameObject,false);	
		}
		else
		{
			battleController.inHealthCongrats = false;
			
			battleController.inGameplay = true;
		}

		NGUITools.SetActive(pan_Congrats.gameObject, false);
		
		BoughtHealth = false;
		
		if (bOutofLives)
		{
			battleController.inLivesPrompt = false;
			battleController.inAAR = false;
			battleController.inGetLives = true;
			
			NGUITools.SetActive(Pan_GetLives.gameObject, true);
						
			if (sfxPlayer != null)
			{
				sfxPlayer.PlayNamedSound("Popup", 0.8f, false);
			}
			
			bOutofLives = false;
		}
	}
	
	/// <summary>
	/// Sets BoughtHealth so that closing this panel returns to gameplay rather than hiding the
	/// wizard.
	/// </summary>
	public void CongratsHealth()
	{				
		battleController.inGetCoins = false;
		battleController.inGetLives = false;
		battleController.inOutOfHealth = false;
		battleController.inHealthCongrats = true;

		sfxPlayer.PlayNamedSound("Heal", 1, false);
		
		NGUITools.SetActive(pan_Congrats.gameObject, true);
		if (pan_Congrats_Button != null)
		{
			NGUITools.SetActive(pan_Congrats_Button, true);
		}
		
		CongratsTitleText.text = "YOU'RE BACK IN THE GAME!";		
		CongratsBodyText.text = "You regained half of your health back! NICE! Good luck!";
		CongratsButtonText.text = "OK!";
		
		CongratsSprite.spriteName = "tile_powerup_health_icon";
		
		BoughtHealth = true;
		
	}
	
	/// <summary>
	/// Set by OutOfLives and consumed once by TurnOffCongratsScreen to open the Get Lives panel.
	/// </summary>
	bool bOutofLives = false;
		
	/// <summary>
	/// Reuses the congratulations panel with the wizard shown and the icon sprite hidden. Pressing
	/// its button runs TurnOffCongratsScreen, which then opens Get Lives.
	/// </summary>
	public void OutOfLives()
	{
		
		battleController.inLivesPrompt = true;
		battleController.inAAR = false;
		
		bOutofLives = true;
		
		sfxPlayer.PlayNamedSound("Wizard", 1, false);
		
		NGUITools.SetActive(pan_Lives.gameObject, true);
		
		NGUITools.SetActive(pan_coinbar.gameObject, true);
		NGUITools.SetActive(Wizard.gameObject, true);
		NGUITools.SetActive(pan_Congrats.gameObject, true);
		if (pan_Congrats_Button != null)
		{
			NGUITools.SetActive(pan_Congrats_Button, true);
		}
		CongratsTitleText.text = "OUT OF LIVES!";		
		CongratsBodyText.text = "Oh, no, it seems you are out of lives and can't play levels for a while. I feel SO bad. Really, I do. This is my 'I'm feeling bad face'.";
		CongratsButtonText.text = "OK";
		
		NGUITools.SetActive(CongratsSprite.gameObject, false);
		
	}
}
