/*
 * Runs the level-map front end. Awake collects the LevelButton components under a "LevelButtons"
 * object. Start then loads the save, places the camera and player picture, sets each button's lock
 * state and stars, and may play an animated reveal of the newest level. Progress in SaveGameData
 * and PersistentData drives world gates at 20, 40, 60, 80 and 100 completed levels, star, key and
 * coin unlocks, and hero purchases in the store. The public "in..." flags record which popup is
 * open so Update can route the Escape key to the matching exit method. Most popups reuse one
 * congrats screen, and pending bTurnOn... flags tell TurnOffCongratsScreen what to open when that
 * screen is dismissed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Parse;

/// <summary>
/// MonoBehaviour for the map scene. Its public object, panel and label fields are wired in the
/// scene, and most methods use them without null checks.
/// </summary>
public class FrontEndUI : MonoBehaviour
{
    /// <summary>
    /// Popup state flags. The method that opens a screen sets its flag and the exit method clears
    /// it. Update tests them in a fixed order, so when several are true only the first one handles
    /// an Escape press. HideInInspector keeps them public but out of the editor.
    /// </summary>
    [HideInInspector] public bool InSettings;
    [HideInInspector] public bool InLevelIntro;
    [HideInInspector] public bool InEnemyInfo;
    [HideInInspector] public bool inBuyCoins;
    [HideInInspector] public bool inMail;
    [HideInInspector] public bool inStarPopUp;
    [HideInInspector] public bool inStore;
    [HideInInspector] public bool inCredits;
    [HideInInspector] public bool inUnlockWorld;
    [HideInInspector] public bool inGetLives;
    [HideInInspector] public bool inGetShuffles;
    [HideInInspector] public bool inOutOfLivesInfo;
    [HideInInspector] public bool inCoinCongratsInfo;
    [HideInInspector] public bool inWorldUnlockCongrats;
    [HideInInspector] public bool inInfoCongrats;
    [HideInInspector] public bool inHeroCongrats;
	/// <summary>
	/// Count of friends ticked for a key request. OnKeyCheckmark raises or lowers it by one per
	/// toggle, and KeyRequest_OnRelease and SendKeyRequest_OnRelease reset it to 0.
	/// </summary>
	[HideInInspector] public int iNumberOfFriendsSelected;
	/// <summary>
	/// Set by WorldUnlockedPopUp so that dismissing the congrats screen runs DoUnlock and animates
	/// the camera toward the next level.
	/// </summary>
	private bool bCongratsDuringWorldUnlock = false;
	
	/// <summary>
	/// Pending follow-ups read by TurnOffCongratsScreen when the shared congrats screen closes. It
	/// clears all four after acting on them, so each one fires once per dismissal.
	/// </summary>
	private bool bTurnOnLivesScreen = false;
	private bool bTurnOnShuffleScreen = false;
	private bool bTurnOnCoinsScreen = false;
    private bool bAwardCoinsScreen = false;
	
	public GameObject NotLoggedInScreen;
	public SFXPlayer sfxPlayer;
	public Lives Lifescript;
	public ShuffleController ShuffleScript;
	public Coins Coinscript;
	
    /// <summary>
    /// Enabled only while the debug settings panel is open. Awake and both exit methods switch it
    /// off.
    /// </summary>
    public BoxCollider BlockerCollider;
    public GameObject BlockEverythingCollider;
    public Transform WorldSelectDraggable;
    public Transform PlayerPicture;
    public float volume = 1.0f;
    public float pitch = 1.0f;
	
    /// <summary>
    /// True when no popup is open. Update quits the application on Escape only when this is true
    /// and every popup flag tested before it is false.
    /// </summary>
    public bool InMap = true;
	/// <summary>
	/// Number of the level shown in the intro. ButtonLoadLevel ignores the press when this is -1.
	/// </summary>
	public int iIntroLevelNumber;
	public UIPanel pan_LevelIntro;
    public UIPanel pan_Settings;
    public UIPanel pan_DebugSettings;
    public UIPanel pan_UnlockWorld;
    public GameObject pan_Mail;
    public UIPanel pan_Store;
    public LevelIntro levelIntro;
    public EnemyInfoScreen enemyInfoScreen;
    public GameObject pan_FinalSettings;
    public GameObject pan_Credits;
    public GameObject UnlockScreen;
    public UnlockWorld unlockScreenScript;
    public UILabel l_CurrentStars;
    public UILabel l_StarsNeeded;
    public UILabel l_SkipCost;
    public UILabel l_KeysNeeded;
    public UILabel l_AskFriends;
    public UISprite Friend_1_sprite;
    public UISprite Friend_2_sprite;
    public UISprite Friend_3_sprite;
    public int iCurrentWorldsUnlocked;
    public GameObject World2UnlockButton;
    public GameObject World3UnlockButton;
    public GameObject World4UnlockButton;
    public GameObject World5UnlockButton;
    public GameObject World6UnlockButton;
    public GameObject World2Lock;
    public GameObject World3Lock;
    public GameObject World4Lock;
    public GameObject World5Lock;
    public GameObject World6Lock;
    public GameObject CoinBonus;
    public StarCounter starCounter;
    public UILabel l_Congrats;
    public UILabel l_Congrats_Button;
    public UILabel l_Congrats_Title;
    public GameObject CongratsScreen;
    public GameObject LoadScreen;
    public UnlockWorld unlockWorldScript;
    public UILabel HintText;
    /// <summary>
    /// Filled in Awake and left null when no "LevelButtons" object exists. Index i is level i + 1:
    /// SetLevelScores reads LevelScores[i + 1], and index iMaxLevelCompleted is the next level to
    /// play.
    /// </summary>
    private LevelButton[] levelButtons = null;
    public GameObject SmartEquipButton;
    public GameObject StrongEquipButton;
    public GameObject BasicSelectionCircle;
    public GameObject SmartSelectionCircle;
    public GameObject StrongSelectionCircle;
    public GameObject StrongCoinsGameobject;
    public GameObject SmartCoinsGameObject;
    public UILabel StrongBuyLabel;
    public UILabel SmartBuyLabel;
    public UILabel BasicBuyLabel;

    public FacebookRemote m_facebookRemote;

    /// <summary>
    /// Camera tween state. DoUnlock starts the tween and Update advances it each frame until
    /// camTweenTimer reaches camTweenTime.
    /// </summary>
    private bool camTweenActive;
    private float camTweenTimer;
    private float camStartX;
    private float camStopX;
    private AnimationCurve camTweenCurve;
    private UIPanel dragPanel;
    /// <summary>
    /// Tween length in seconds. It is also the last key time of camTweenCurve, so the curve is
    /// evaluated directly with the elapsed time.
    /// </summary>
    private float camTweenTime = 1.5f;
 
    /// <summary>
    /// Runs before Start, so levelButtons is ready before Start and RefreshAll index it.
    /// </summary>
    void Awake()
    {
        BlockerCollider.enabled = false;

        GameObject goLevelButtons = GameObject.Find("LevelButtons");
        if(goLevelButtons != null)
        {
            // GetComponentsInChildren returns components in hierarchy order and skips inactive
            // objects by default. Button order in the scene therefore fixes each button's level
            // index.
            levelButtons = goLevelButtons.transform.GetComponentsInChildren<LevelButton>();
            Debug.Log("FrontEnd: Found Level Buttons");
            if( levelButtons != null )
            {
                Debug.Log("FrontEnd: Found " + levelButtons.Length + " Levels");
            }
        }
    }
    
    /// <summary>
    /// Order matters: the level library and the save must be loaded before RefreshAll, because lock
    /// state, camera and picture positions all read SaveGameData.
    /// </summary>
    void Start () {
        // Caps the map screen at 60 frames per second.
        Application.targetFrameRate = 60;
        
        if( !LevelLibrary.IsLoaded() )
        {
            LevelLibrary.Initialize();
        }

        SaveSystem.LoadGame();
        // The level intro starts hidden. ShowLevelIntro opens it.
        NGUITools.SetActive(pan_LevelIntro.gameObject, false);


        RefreshAll();

        // Handles returning to the map right after a new level became available. The achievement
        // is granted each time this flag is found set.
        if (PersistentData.bLevelWasJustUnlocked)
        {
            Achievements.GrantAchievement("embarked");

            // DoUnlock indexes levelButtons[iMaxLevelCompleted], so it is skipped when every
            // button is already completed or the next level is a gate of a world not yet unlocked.
            // In those cases the flag is cleared here; DoUnlock clears it itself otherwise.
            if( !IsBlockedBehindGate() && SaveGameData.iMaxLevelCompleted < levelButtons.Length )
            {
                DoUnlock();
            }
            else
            {
                PersistentData.bLevelWasJustUnlocked = false;
            }


            // Uses the clamped index. The rating prompt appears only when that button's
            // NumberedInfo asks for it and the current version has not been rated yet.
            int nUnlockedLevel = GetLastLevelSafe();
            NumberedInfo nUpcomingLevel = GetNumberedInfoOfButton(levelButtons[nUnlockedLevel].gameObject);
            if (nUpcomingLevel && nUpcomingLevel.promptReviewIfUnlocked && !UniRate.Instance.ratedThisVersion)
            {
                UniRate.Instance.ShowPrompt();
            }
        }
        // Applies a profile picture that is already loaded. OnProfilePictureLoaded does the same
        // job when the picture arrives later.
        if (WordGameSocial.myProfile.pic != null)
        {
            if (PlayerPicture)
            {
                UITexture picTexture = PlayerPicture.GetComponentInChildren<UITexture>();
                picTexture.mainTexture = WordGameSocial.myProfile.pic;
            }
        }

        // Runs after RefreshAll. It may open the world unlock screen on top of the map straight
        // away.
        CheckWorldUnlock();

        if(FB.IsLoggedIn)
        {
            WordGameSocial.GetMail();
        }

        m_facebookRemote.SetupFacebookLevelIntro();
        m_facebookRemote.SetupFacebookSettings();

        // The flag is cleared before the popup opens so that it does not appear again on the next
        // load.
        if(PersistentData.bTriedToReplay)
        {
            PersistentData.bTriedToReplay = false;
            OutOfLivesInfo(); // You are out of Lives!
        }

    }

    /// <summary>
    /// Started by Update when the camera tween ends. It waits 2 seconds, so the intro opens about
    /// 3.5 seconds after DoUnlock: 1.5 seconds of tween plus this delay. It then opens the intro
    /// for the newly reachable level.
    /// </summary>
    public IEnumerator ShowUnlockedLevelIntroDelayed()
    {
        yield return new WaitForSeconds(2.0f);
        ShowLevelIntro(levelButtons[SaveGameData.iMaxLevelCompleted].gameObject);
    }

    /// <summary>
    /// Handles Escape (the Android back button) first, then advances the camera tween.
    /// </summary>
    void Update () {
		// reroute Android back button.
		if( Input.GetKeyDown(KeyCode.Escape) )
        {
			     // Each branch closes one popup. inCoinCongratsInfo, inOutOfLivesInfo,
			     // inInfoCongrats, inWorldUnlockCongrats and inHeroCongrats all share the congrats
			     // screen, so they all route to TurnOffCongratsScreen.
			     if (InSettings){ ExitSettings(); }
			else if (InLevelIntro) { levelIntro.ExitLevelIntro(); }
			else if (InEnemyInfo) { enemyInfoScreen.ExitEnemyIntro(); }
			else if (inBuyCoins) { Coinscript.ExitGetCoins(); }
			else if (inMail) { ExitMailScreen(); }
			else if (inStarPopUp) { TurnOffStarsScreen(); }
			else if (inStore){ ExitStoreScreen(); }
			else if (inCredits) { ExitCredits(); }
			else if (inUnlockWorld) { TurnOffUnlockWorldScreen(); }
			else if (inCoinCongratsInfo) { TurnOffCongratsScreen(); }
			else if (inOutOfLivesInfo) { TurnOffCongratsScreen(); }
			else if (inGetLives) { Lifescript.ExitGetLives(); }
			else if (inGetShuffles) { ShuffleScript.ExitGetShuffles(true); }
			else if (inInfoCongrats) { TurnOffCongratsScreen(); }
			else if (inWorldUnlockCongrats) { TurnOffCongratsScreen(); }
			else if (inHeroCongrats) { TurnOffCongratsScreen(); }
			else if (InMap) { Application.Quit(); }
			// On a frame where Escape is pressed the tween does not advance, so it finishes one
			// frame later.
			return;
		}
		
		
		if (camTweenActive) {
			camTweenTimer += Time.deltaTime;
			// On completion the draggable is snapped to camStopX so the end position is exact.
			// Then the new button animates, a sound plays and the intro is scheduled.
			if (camTweenTimer >= camTweenTime) {
				camTweenActive = false;
				camTweenTimer = 0;
				WorldSelectDraggable.localPosition = new Vector3 (camStopX, WorldSelectDraggable.localPosition.y, WorldSelectDraggable.localPosition.z);
	
				levelButtons [SaveGameData.iMaxLevelCompleted].AnimateUnlock ();
                if (sfxPlayer != null)
                {
                    sfxPlayer.PlayNamedSound("Level_Unlock",  1.0f);
                }
                
                StartCoroutine(ShowUnlockedLevelIntroDelayed());
			} else {
				// The curve's keys run from time 0 to camTweenTime, so the elapsed seconds map
				// straight to an x position.
				float camX = camTweenCurve.Evaluate(camTweenTimer);
				if (dragPanel != null) {
					// The clip offset moves opposite to the panel position, as in
					// MoveCameraToLevel, so the visible window follows the scroll. dragPanel is
					// cached by DoUnlock.
					dragPanel.clipOffset = new Vector2 (-camX, dragPanel.clipOffset.y);
				}
				WorldSelectDraggable.localPosition = new Vector3 (camX, WorldSelectDraggable.localPosition.y, WorldSelectDraggable.localPosition.z);
			}
		}
	}

	/// <summary>
	/// Shows the loading screen with a random hint. TextDatabase must sit on this same GameObject.
	/// </summary>
	void TurnOnLoadScreen()
	{
		NGUITools.SetActive(LoadScreen, true);
         // Random Hintstring
         int RandomSwitch = UnityEngine.Random.Range(1, 13);
         TextDatabase database = this.GetComponent<TextDatabase>();
         HintText.text = database.GetText("Hint" + RandomSwitch.ToString());   
		
	}
	
	/// <summary>
	/// Saves before changing scene so progress, including iLastLevelPlayed set by ButtonLoadLevel,
	/// is stored. It then configures a ladder level at the player's level and loads the
	/// "Level_Dynamic" scene.
	/// </summary>
	public void StartALevel(int iLevelNumber)
	{ 

		SaveSystem.SaveGame();
  
		LevelSetup.vSetupForPlayerLevel (LevelSetup.LevelType.ladder, iLevelNumber, PersistentData.m_nPlayerLevel);
		
		TurnOnLoadScreen();
		Application.LoadLevel("Level_Dynamic");

	}    
	
	public void OnFacebookLoginClicked() {
        WordGameSocial.InitiateFacebookLogin(null);
	}
	
	public void OnCancelLoginClicked(){
		WordGameSocial.OnCancelLoginClicked();
	}
    
    /// <summary>
    /// Debug action: unlocks every button and records 120 levels completed and 6 worlds unlocked,
    /// then saves.
    /// </summary>
    public void UnLockLevels_OnRelease()
    {
        if( levelButtons == null )
        {
            return;
        }
        
           foreach( LevelButton lb in levelButtons )
        {
            lb.Unlock();
        }    

        SaveGameData.iMaxLevelCompleted = 120;
        SaveGameData.iLastLevelPlayed = 120;
        SaveGameData.m_nMaxWorldUnlocked = 6;
        SaveSystem.SaveGame();
    }
    
    /// <summary>
    /// Debug reset: empties the coin balance, resets progress and scores, re-equips the basic hero,
    /// logs out, deletes all PlayerPrefs keys and reloads "NewFrontEnd" so Awake and Start rebuild
    /// the map from the reset state.
    /// </summary>
    public void ResetGame_OnRelease()
    {
        // Debiting the full current balance brings the coin count to zero.
        Unibiller.DebitBalance("coins", Unibiller.GetCurrencyBalance("coins"));
        Coinscript.RefreshCoinsDisplay();
        
        
         Debug.Log("Reset Game Data called.");
        

        PersistentData.Reset();
        SaveGameData.ResetScores();
        SaveSystem.SaveGame();
		
		// These fields change after the SaveGame above, so they reach storage only through a later
		// save, such as the one EquipBasic makes when basic was not already equipped.
		SaveGameData.m_nMaxWorldUnlocked = 1;
        WordGameSocial.Reset();
		
		EquipBasic();
		
		SaveGameData.bStrongPlayerUnlocked = false;
		SaveGameData.bSmartPlayerUnlocked = false;
		
		FB.Logout();
		PlayerPrefs.DeleteAll();
		Application.LoadLevel( "NewFrontEnd" );
	}
    
    /// <summary>
    /// Debug action: gives every button a random score in world 0 and marks all of them completed.
    /// It then refreshes the map in place without reloading the scene.
    /// </summary>
    public void SimulateGame_OnRelease()
    {
        Debug.Log("Reset Game Data called.");

        PersistentData.Reset();

        WorldInfo wi = LevelLibrary.GetWorldInfo(0);
        for( int ii = 0; ii < levelButtons.Length; ii++ )
        {
            // Level entries in world 0 are read 1-based, matching LevelScores. World 0 must have
            // at least levelButtons.Length + 1 entries.
            LevelInfo info = wi.levels[ii+1];
            // The upper bound is exclusive. Example: with scoreForStars[1] = 1000 and
            // scoreForStars[2] = 2000, the score falls between 1100 and 5999.
            int sim_score = UnityEngine.Random.Range(info.scoreForStars[1] + 100, info.scoreForStars[2] + 4000);
            SaveGameData.LevelScores[ii+1] = sim_score;
        }
        
        SaveGameData.iLastLevelPlayed = levelButtons.Length;
        SaveGameData.iMaxLevelCompleted = levelButtons.Length;
        
        SaveSystem.SaveGame();
        WordGameSocial.Reset();
        
        
        RefreshAll();
        // change sprites
        CheckWorldUnlock();
    }
    
    /// <summary>
    /// Debug action: writes random scores from 2500 to 3999 into LevelScores[0..20], sets 18 levels
    /// completed and world 1, saves, and reloads the front end.
    /// </summary>
    public void UnlockTwenty_OnRelease()
    {
        Debug.Log("Reset Game Data called.");

        PersistentData.Reset();
        for( int ii = 0; ii < 21; ii++ )
        {
            int sim_score = UnityEngine.Random.Range(2500, 4000);
            SaveGameData.LevelScores[ii] = sim_score;
        }
        SaveGameData.iLastLevelPlayed = 18;
        SaveGameData.iMaxLevelCompleted = 18;
        SaveGameData.m_nMaxWorldUnlocked = 1;
        
        SaveSystem.SaveGame();
        WordGameSocial.Reset();

        Application.LoadLevel( "NewFrontEnd" );
    }    
    
     /// <summary>
     /// Debug action: writes a score of 2500 into LevelScores[0..100], sets 100 levels completed
     /// and 5 worlds unlocked, saves, and reloads the front end.
     /// </summary>
     public void UnlockFourteen_OnRelease()
    {
        Debug.Log("Reset Game Data called.");

        PersistentData.Reset();
        for( int ii = 0; ii < 101; ii++ )
        {
            int sim_score = 2500;
            SaveGameData.LevelScores[ii] = sim_score;
        }
        SaveGameData.iLastLevelPlayed = 100;
        SaveGameData.iMaxLevelCompleted = 100;
        SaveGameData.m_nMaxWorldUnlocked = 5;
        
        SaveSystem.SaveGame();
        WordGameSocial.Reset();

        Application.LoadLevel( "NewFrontEnd" );
    }  
    
    /// <summary>
    /// Debug action: credits 140 coins and redraws the coin display.
    /// </summary>
    public void GetCoins_OnRelease()
    {
        Unibiller.CreditBalance("coins", (decimal)140);
        Coinscript.RefreshCoinsDisplay();
    }
    
   
    /// <summary>
    /// A button is unlocked when the previous level is completed and, for a world gate, its world
    /// is unlocked. Example: level 21 as a world 2 gate needs iMaxLevelCompleted &gt;= 20 and
    /// m_nMaxWorldUnlocked &gt;= 2. Every button needs a NumberedInfo that GetNumberedInfoOfButton
    /// can reach.
    /// </summary>
    public void ProcessLevelLocks()
    {
        if( levelButtons == null ) 
        {
            Debug.Log("Level Buttons null when locking levels!");
            return;
        }
      
        int ii = 0;
        foreach( LevelButton lb in levelButtons )
        {
            NumberedInfo info = GetNumberedInfoOfButton(lb.gameObject);
            if( (SaveGameData.iMaxLevelCompleted >= info.info - 1) && ( (!info.isWorldGate) || (SaveGameData.m_nMaxWorldUnlocked >= info.myWorldNumber)))
            {
                lb.Unlock();
            }
            else
            {
                lb.Lock();
            }
          
            ii++;
        }
    }
    
     /// <summary>
     /// Clamps iMaxLevelCompleted to a button index. Example: with 20 buttons, 25 becomes 19 and a
     /// negative value becomes 0. Because the index equals levels completed, it points at the next
     /// level to play.
     /// </summary>
     int GetLastLevelSafe()
    {
        int res = SaveGameData.iMaxLevelCompleted;
        res = Math.Max(0, Math.Min(res, levelButtons.Length - 1));
        return res;
    }
    
    /// <summary>
    /// True when the next level to play (the clamped index) is marked as a world gate.
    /// </summary>
    bool IsLatestLevelWorldGate()
    {
        int lastLevel = GetLastLevelSafe();
        NumberedInfo ni = GetNumberedInfoOfButton(levelButtons[lastLevel].gameObject);
        if (ni != null && ni.isWorldGate)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when the next level is a gate whose world is above m_nMaxWorldUnlocked. Example: 20
    /// completed, level 21 is a world 2 gate, max world 1, so the result is true.
    /// </summary>
    bool IsBlockedBehindGate()
    {
        if (!IsLatestLevelWorldGate())
        {
            return false;
        }
        int lastLevel = GetLastLevelSafe();
        NumberedInfo ni = GetNumberedInfoOfButton(levelButtons[lastLevel].gameObject);
        if ( (ni != null) && (ni.myWorldNumber > SaveGameData.m_nMaxWorldUnlocked))
        {
            return true;
        }
        return false;
    }
    


    /// <summary>
    /// Places the player picture on the level chosen by GetAutoLevel.
    /// </summary>
    void AutoMovePlayerPicture()
    {
        int nLastLevel = GetAutoLevel();
        MovePlayerPictureToLevel(nLastLevel);
    }
    /// <summary>
    /// Clamps the index, then positions the picture at the button's parent offset plus the world
    /// path's offset (the grandparent). It keeps the picture's own z.
    /// </summary>
    void MovePlayerPictureToLevel(int nLevel)
    {            
        int nLastLevel = Math.Max(0, Math.Min(nLevel, levelButtons.Length - 1));
        if (nLastLevel >= 0)
        {
            Transform levelTransform = levelButtons[nLastLevel].transform;
            levelTransform = levelTransform.gameObject.transform.parent;
            Transform worldPathTransform = levelTransform.gameObject.transform.parent;

            Vector3 spotForPlayerPicture = levelTransform.localPosition + worldPathTransform.localPosition;
            spotForPlayerPicture.z = PlayerPicture.transform.localPosition.z;
            PlayerPicture.transform.localPosition = spotForPlayerPicture;

        }
    }
 
    /// <summary>
    /// Converts the last played level number to a button index. When that index is the first
    /// uncompleted level and it is blocked behind a gate, it steps back one. Example: 20 completed,
    /// last played 21, world 2 locked gives index 19. The result can be -1, which callers clamp.
    /// </summary>
    int GetAutoLevel()
    {
       int nLastLevel = SaveGameData.iLastLevelPlayed - 1;
       if( (nLastLevel == SaveGameData.iMaxLevelCompleted) && IsBlockedBehindGate())
       {
           nLastLevel--;
       }
       return nLastLevel;
    }
    /// <summary>
    /// Scrolls the map to the level chosen by GetAutoLevel.
    /// </summary>
    void AutoMoveCamera()
    {
        int nLastLevel = GetAutoLevel();
        MoveCameraToLevel(nLastLevel);     
    }
    /// <summary>
    /// Moves the draggable panel so the given level is in view and sets the clip offset to the
    /// opposite x so the clip window stays aligned. The draggable must carry a UIPanel.
    /// </summary>
    void MoveCameraToLevel(int nLevel)
    {   
        int nLastLevel = Math.Max(0, Math.Min(nLevel, levelButtons.Length - 1));
        if (nLastLevel >= 0 && WorldSelectDraggable != null)
        {
            UIPanel pan = WorldSelectDraggable.gameObject.GetComponent<UIPanel>();
            // DoUnlock uses the same expression for the tween end point, so both must change
            // together.
            float camX = -(levelButtons[nLastLevel].transform.parent.localPosition.x - 78.51323f) * 1.592251f;
            WorldSelectDraggable.localPosition = new Vector3(camX, WorldSelectDraggable.localPosition.y, WorldSelectDraggable.localPosition.z);
            pan.clipOffset = new Vector2(-camX, 0);
        }
    }

    /// <summary>
    /// Jumps the camera to the previous level, then sets up a tween to the newly reachable button,
    /// which Update runs to completion. It indexes GetLastLevelSafe() - 1, so it needs at least one
    /// completed level, and iMaxLevelCompleted must be below levelButtons.Length.
    /// </summary>
    void DoUnlock()
    {
        MoveCameraToLevel(GetLastLevelSafe() - 1);

        // Prepares the target button. Update calls AnimateUnlock on the same index when the tween
        // ends.
        levelButtons[SaveGameData.iMaxLevelCompleted].ReadyForUnlock();
        float camEndPost = -(levelButtons[SaveGameData.iMaxLevelCompleted].transform.parent.localPosition.x - 78.51323f) * 1.592251f;

        camStartX = WorldSelectDraggable.localPosition.x;
        camStopX = camEndPost;
        camTweenActive = true;
        // Ease-in-out from camStartX at time 0 to camStopX at camTweenTime (1.5 seconds).
        camTweenCurve = AnimationCurve.EaseInOut(0, camStartX, camTweenTime, camStopX);
        camTweenTimer = 0;
        

        PlayerPicUnlockAnim anim;
        anim = PlayerPicture.GetComponent<PlayerPicUnlockAnim>();
        // The picture animation runs only when the player picture carries a PlayerPicUnlockAnim.
        // Both positions are level offsets plus the world path offset, as in
        // MovePlayerPictureToLevel.
        if (anim)
        {
            Transform oldLevelTrans = levelButtons[GetLastLevelSafe() - 1].transform;
            oldLevelTrans = oldLevelTrans.parent;
            Transform newLevelTrans = levelButtons[SaveGameData.iMaxLevelCompleted].transform;
            newLevelTrans = newLevelTrans.parent;
            Transform worldPathTrans = oldLevelTrans.parent;
            anim.StartAnimation(oldLevelTrans.localPosition + worldPathTrans.localPosition, newLevelTrans.localPosition + worldPathTrans.localPosition);
        }

        // Cached so Update can keep the clip offset in step while the tween runs.
        dragPanel = WorldSelectDraggable.gameObject.GetComponent<UIPanel>();
        // Cleared so a later reload of the map does not replay the reveal.
        PersistentData.bLevelWasJustUnlocked = false;
    }

    /// <summary>
    /// Only indexes past the end are ignored. Stars are computed for level number index + 1.
    /// </summary>
    public void AssignScore(int levelButtonIndex, int score)
    {
        if (levelButtonIndex >= levelButtons.Length)
        {
            return;
        }
        levelButtons[levelButtonIndex].SetStars(AARManager.StarsForScore(score, levelButtonIndex + 1));
    }

    /// <summary>
    /// Nothing is drawn until at least one level is completed. LevelScores is read 1-based, so it
    /// needs levelButtons.Length + 1 entries.
    /// </summary>
    public void SetLevelScores()
    {
	    if(SaveGameData.iMaxLevelCompleted == 0){ return; }
		
        for(int ii=0; ii < levelButtons.Length; ii++)
        {
            AssignScore(ii, SaveGameData.LevelScores[ii+1]);
        }
    }

    /// <summary>
    /// Opens the intro for the pressed button and marks the map as covered, so Escape closes the
    /// intro first.
    /// </summary>
    public void ShowLevelIntro(GameObject ButtonObj)
    {
        levelIntro.ShowScreen(ButtonObj);
		InLevelIntro = true;
		InMap = false;
        sfxPlayer.PlayNamedSound("Popup", volume: 0.8f);
    }
    
    /// <summary>
    /// Starts the level shown in the intro when the previous level is completed and lives remain.
    /// With no lives it swaps the intro for the out-of-lives popup. A locked level only logs.
    /// </summary>
    public void ButtonLoadLevel(GameObject ButtonObj)
    {
		if(iIntroLevelNumber == -1){ return; }
		
        // Check to make sure that level is complete before this one before starting this one.
        if(SaveGameData.iMaxLevelCompleted >= iIntroLevelNumber - 1)
        {
			
            if (SaveGameData.iLives > 0)
            {
                // Shows feedback on the pressed button before the scene change.
                ButtonObj.transform.GetComponentInChildren<UILabel>().text = "LOADING";
    	        // Set before StartALevel, so the save made there records it, and GetAutoLevel uses
    	        // it on return.
    	        SaveGameData.iLastLevelPlayed = iIntroLevelNumber;
    	        StartALevel(iIntroLevelNumber);
    	        // Application.LoadLevel completes at the end of the frame, so this line still
    	        // runs.
    	        sfxPlayer.StopMusic();
            } else
            {
                NGUITools.SetActive(pan_LevelIntro.gameObject, false);
                OutOfLivesInfo();
            }
	       
         }   else
        {
            Debug.Log("Cannot play this level yet!");
        }
    }
    
    /// <summary>
    /// Looks for NumberedInfo on the button's parent, then on the grandparent. It returns null and
    /// logs when the button or parent is missing or no component is found. The grandparent must
    /// exist even when the parent holds the component.
    /// </summary>
    public NumberedInfo GetNumberedInfoOfButton(GameObject clickedButton)
    {
        if( clickedButton == null || clickedButton.transform.parent == null)
        {
            Debug.Log("clickedButton has no parent!");
            return null;
        }
        GameObject theLevelObject = clickedButton.transform.parent.gameObject;
        if(theLevelObject.transform.parent == null)
        {
            Debug.Log("clickedButton.Parent has no parent!");
            return null;
        }
        NumberedInfo infoOfButton = theLevelObject.GetComponent<NumberedInfo>();
        if( infoOfButton == null )
        {
            infoOfButton = theLevelObject.transform.parent.gameObject.GetComponent<NumberedInfo>();
        }
        if( infoOfButton == null )
        {
            Debug.Log("clickedButton NumberedInfo not found!");
            return null;
        }
        
        return infoOfButton;
    }
	
	/// <summary>
	/// Callback for a late-loading profile picture. It applies the picture like Start does.
	/// </summary>
	public void OnProfilePictureLoaded(){
        if (PlayerPicture)
        {
            UITexture picTexture = PlayerPicture.GetComponentInChildren<UITexture>();
            picTexture.mainTexture = WordGameSocial.myProfile.pic;
        }
	}
	
	public void SendLivesRequest() {
		
	}
	
	
	/// <summary>
	/// The blocker collider is enabled while the debug panel is open. No popup flag is set here, so
	/// Escape does not close this panel.
	/// </summary>
	public void EnterDebugSettings()
	{
		NGUITools.SetActive(pan_DebugSettings.gameObject, true);
        BlockerCollider.enabled = true;
	}
	
	public void ExitDebugSettings()
	{
		NGUITools.SetActive(pan_DebugSettings.gameObject, false);
        BlockerCollider.enabled = false;
	}
	
	
	/// <summary>
	/// The social login section is set up again each time settings open.
	/// </summary>
	public void EnterSettings()
	{
        NGUITools.SetActive(pan_Settings.gameObject, true);
		InSettings = true;
		InMap = false;

		
       m_facebookRemote.SetupFacebookSettings();
	         sfxPlayer.PlayNamedSound("Popup", volume: 0.8f);
	}
	/// <summary>
	/// Hides the settings panel and the panel reached from it, and turns off the blocker collider.
	/// </summary>
	public void ExitSettings()
	{
		InSettings = false;
		InMap = true;
        BlockerCollider.enabled = false;
        NGUITools.SetActive(pan_Settings.gameObject, false);
        NGUITools.SetActive(pan_FinalSettings.gameObject, false);
        sfxPlayer.PlayNamedSound("Exit");
	}

    /// <summary>
    /// Credits are reached from settings, which left InMap false, so this method sets InMap back to
    /// true.
    /// </summary>
    public void ExitCredits()
    {
		inCredits = false;
		InMap = true;
        NGUITools.SetActive(pan_Credits.gameObject, false);
        sfxPlayer.PlayNamedSound("Exit");
    }
    
    /// <summary>
    /// Replaces the settings flag with the credits flag, so Escape closes credits rather than
    /// settings. InMap stays as settings left it.
    /// </summary>
    public void EnterCredits()
    {
		inCredits = true;
		InSettings = false;
         sfxPlayer.PlayNamedSound("Popup", volume: 0.8f);
        NGUITools.SetActive(pan_FinalSettings.gameObject, false);       
        NGUITools.SetActive(pan_Credits.gameObject, true);
    }
    
    void KeyRequest_OnRelease()
    {
		iNumberOfFriendsSelected = 0;
    }
    
    /// <summary>
    /// Adds or removes one per checkbox toggle. The log shows the count before the change.
    /// </summary>
    public void OnKeyCheckmark(bool FriendChecked)
    {
        if( FriendChecked )
        {
            Debug.Log("true " + iNumberOfFriendsSelected);
            ++iNumberOfFriendsSelected;
        }
        else
        {
            Debug.Log("false " + iNumberOfFriendsSelected);
            --iNumberOfFriendsSelected;
        }
    }
    
    public void SendKeyRequest_OnRelease()
    {
		iNumberOfFriendsSelected = 0;
    }
	
    /// <summary>
    /// Fills the star, cost and key labels before the screen becomes visible.
    /// </summary>
    public void TurnOnUnlockWorldScreen()
    {
        inUnlockWorld = true;
        InMap = false;
        SetupUnlockScreen();
        NGUITools.SetActive(UnlockScreen, true);
        sfxPlayer.PlayNamedSound("Popup", volume: 0.8f);
    }
    

    public void TurnOffUnlockWorldScreen()
    {
        inUnlockWorld = false;
        InMap = true;
        NGUITools.SetActive(UnlockScreen, false);
    }

    /// <summary>
    /// Shows all five world locks and hides all unlock buttons, then hides lock N when world N is
    /// already unlocked or more than 20*(N-1) levels are done. Example: 45 completed with world 2
    /// hides the World2 and World3 locks. Then, when progress sits exactly on a gate, it offers
    /// that world's unlock.
    /// </summary>
    public void CheckWorldUnlock()
    {

        NGUITools.SetActive(World2Lock, true);
        NGUITools.SetActive(World3Lock, true);
        NGUITools.SetActive(World4Lock, true);
        NGUITools.SetActive(World5Lock, true);
        NGUITools.SetActive(World6Lock, true);

        NGUITools.SetActive(World2UnlockButton, false);
        NGUITools.SetActive(World3UnlockButton, false);
        NGUITools.SetActive(World4UnlockButton, false);
        NGUITools.SetActive(World5UnlockButton, false);
        NGUITools.SetActive(World6UnlockButton, false);

        if ((SaveGameData.m_nMaxWorldUnlocked > 1) || (SaveGameData.iMaxLevelCompleted > 20))
        {
            NGUITools.SetActive(World2Lock, false);
        }

        if ((SaveGameData.m_nMaxWorldUnlocked > 2) || (SaveGameData.iMaxLevelCompleted > 40))
        {
            NGUITools.SetActive(World3Lock, false);
        }

        if ((SaveGameData.m_nMaxWorldUnlocked > 3) || (SaveGameData.iMaxLevelCompleted > 60))
        {
            NGUITools.SetActive(World4Lock, false);
        }

        if ((SaveGameData.m_nMaxWorldUnlocked > 4) || (SaveGameData.iMaxLevelCompleted > 80))
        {
            NGUITools.SetActive(World5Lock, false);
        }

        if ((SaveGameData.m_nMaxWorldUnlocked > 5) || (SaveGameData.iMaxLevelCompleted > 100))
        {
            NGUITools.SetActive(World6Lock, false);
        }

        int iStars = starCounter.CountStars();

        // The unlock button shows only when the completed count is exactly on a boundary and the
        // next world is still locked. When the boundary level was also the last one played, the
        // unlock screen opens at once. Example: 20 completed, last played 20, world 1 opens it on
        // return.
        if (SaveGameData.iMaxLevelCompleted == 20)
        {

            if (SaveGameData.m_nMaxWorldUnlocked <= 1)
            {
                NGUITools.SetActive(World2UnlockButton, true);
                SetupUnlockScreen();

                if (SaveGameData.iLastLevelPlayed == 20)
                {
                    InMap = false;
                    inUnlockWorld = true;
                    NGUITools.SetActive(UnlockScreen, true);
                    sfxPlayer.PlayNamedSound("Popup", volume: 0.8f);
                }
            }


        }
        else if (SaveGameData.iMaxLevelCompleted == 40)
        {
            if (SaveGameData.m_nMaxWorldUnlocked == 2)
            {
                NGUITools.SetActive(World3UnlockButton, true);
                SetupUnlockScreen();

                if (SaveGameData.iLastLevelPlayed == 40)
                {
                    InMap = false;
                    inUnlockWorld = true;
                    NGUITools.SetActive(UnlockScreen, true);
                    sfxPlayer.PlayNamedSound("Popup", volume: 0.8f);
                }
            }

        }
        else if (SaveGameData.iMaxLevelCompleted == 60)
        {
            if (SaveGameData.m_nMaxWorldUnlocked == 3)
            {
                NGUITools.SetActive(World4UnlockButton, true);
                SetupUnlockScreen();


                if (SaveGameData.iLastLevelPlayed == 60)
                {
                    InMap = false;
                    inUnlockWorld = true;
                    NGUITools.SetActive(UnlockScreen, true);
                    sfxPlayer.PlayNamedSound("Popup", volume: 0.8f);
                }
            }

        }
        else if (SaveGameData.iMaxLevelCompleted == 80)
        {
            if (SaveGameData.m_nMaxWorldUnlocked == 4)
            {
                NGUITools.SetActive(World5UnlockButton, true);
                SetupUnlockScreen();

                if (SaveGameData.iLastLevelPlayed == 80)
                {
                    InMap = false;
                    inUnlockWorld = true;
                    NGUITools.SetActive(UnlockScreen, true);
                    sfxPlayer.PlayNamedSound("Popup", volume: 0.8f);
                }
            }

        }
        else if (SaveGameData.iMaxLevelCompleted == 100)
        {
            if (SaveGameData.m_nMaxWorldUnlocked == 5)
            {
                NGUITools.SetActive(World6UnlockButton, true);
                SetupUnlockScreen();

                if (SaveGameData.iLastLevelPlayed == 100)
                {
                    InMap = false;
                    inUnlockWorld = true;
                    NGUITools.SetActive(UnlockScreen, true);
                    sfxPlayer.PlayNamedSound("Popup", volume: 0.8f);
                }
            }
        }
    }

    /// <summary>
    /// Fills the unlock screen: the coin skip price, current stars, the star requirement for the
    /// gate at iMaxLevelCompleted, and the key progress.
    /// </summary>
    public void SetupUnlockScreen()
    {
        l_SkipCost.text = PersistentData.iUnlockWorldCoinPrice.ToString();

        int iStars = starCounter.CountStars();
        int iStarsNeeded = 0;
        l_CurrentStars.text = iStars.ToString();

        // Requirements are chosen by the exact completed count. For any other count iStarsNeeded
        // stays 0, so the star unlock shows for any star total of zero or more.
        if (SaveGameData.iMaxLevelCompleted == 20)
        {
            iStarsNeeded = PersistentData.m_nWorld2StarsForUnlock;
            l_StarsNeeded.text = PersistentData.m_nWorld2StarsForUnlock.ToString();
        }
        else if (SaveGameData.iMaxLevelCompleted == 40)
        {
            l_StarsNeeded.text = PersistentData.m_nWorld3StarsForUnlock.ToString();
            iStarsNeeded = PersistentData.m_nWorld3StarsForUnlock;
        }
        else if (SaveGameData.iMaxLevelCompleted == 60)
        {
            l_StarsNeeded.text = PersistentData.m_nWorld4StarsForUnlock.ToString();
            iStarsNeeded = PersistentData.m_nWorld4StarsForUnlock;
        }
        else if (SaveGameData.iMaxLevelCompleted == 80)
        {
            l_StarsNeeded.text = PersistentData.m_nWorld5StarsForUnlock.ToString();
            iStarsNeeded = PersistentData.m_nWorld5StarsForUnlock;
        }
        else if (SaveGameData.iMaxLevelCompleted == 100)
        {
            l_StarsNeeded.text = PersistentData.m_nWorld6StarsForUnlock.ToString();
            iStarsNeeded = PersistentData.m_nWorld6StarsForUnlock;
        }

        // Activate the relevant unlocking Methods
        if (iStars > (iStarsNeeded - 1))
        {
            NGUITools.SetActive(unlockScreenScript.StarUnlockButton, true);
            NGUITools.SetActive(unlockScreenScript.UnlockHint, true);
            NGUITools.SetActive(unlockScreenScript.UnlockHint, true);
            NGUITools.SetActive(unlockScreenScript.StarLabels, false);
        }
        else
        {
            NGUITools.SetActive(unlockScreenScript.StarUnlockButton, false);
            NGUITools.SetActive(unlockScreenScript.UnlockHint, false);
            NGUITools.SetActive(unlockScreenScript.UnlockHint, false);
            NGUITools.SetActive(unlockScreenScript.StarLabels, true);
        }

        // Three keys or more let the player unlock now. Fewer keys dim the missing friend slots to
        // half alpha. A negative key count matches no branch and leaves the labels as they were.
        if (SaveGameData.m_nKeys >= 3)
        {
            l_AskFriends.text = "UNLOCK NOW!";
            l_KeysNeeded.text = "USE 3 KEYS!";
            Friend_1_sprite.color = new Color(1f, 1f, 1f, 1f);
            Friend_2_sprite.color = new Color(1f, 1f, 1f, 1f);
            Friend_3_sprite.color = new Color(1f, 1f, 1f, 1f);
        }
        else if (SaveGameData.m_nKeys == 2)
        {
            l_AskFriends.text = "ASK FRIENDS";
            l_KeysNeeded.text = "NEED 1 KEY";
            Friend_1_sprite.color = new Color(1f, 1f, 1f, 1f);
            Friend_2_sprite.color = new Color(1f, 1f, 1f, 1f);
            Friend_3_sprite.color = new Color(1f, 1f, 1f, 0.5f);
        }
        else if (SaveGameData.m_nKeys == 1)
        {
            l_AskFriends.text = "ASK FRIENDS";
            l_KeysNeeded.text = "NEED 2 KEYS";
            Friend_1_sprite.color = new Color(1f, 1f, 1f, 1f);
            Friend_2_sprite.color = new Color(1f, 1f, 1f, 0.5f);
            Friend_3_sprite.color = new Color(1f, 1f, 1f, 0.5f);
        }
        else if (SaveGameData.m_nKeys == 0)
        {
            l_AskFriends.text = "ASK FRIENDS";
            l_KeysNeeded.text = "NEED 3 KEYS";
            Friend_1_sprite.color = new Color(1f, 1f, 1f, 0.5f);
            Friend_2_sprite.color = new Color(1f, 1f, 1f, 0.5f);
            Friend_3_sprite.color = new Color(1f, 1f, 1f, 0.5f);
        }
    }

    /// <summary>
    /// Completes a world unlock: raises m_nMaxWorldUnlocked by one, saves locally and online when a
    /// Parse user is signed in, then shows the congrats screen. iUnlockType picks the message: 1
    /// for stars, 2 for keys, 3 for a coin skip. Any other value leaves the previous text.
    /// </summary>
    public void WorldUnlockedPopUp(int iUnlockType)
    {
        Achievements.GrantAchievement("conquest");




		SaveGameData.m_nMaxWorldUnlocked++;

        SaveSystem.SaveGame();

        Debug.Log("You unlocked World " + (SaveGameData.m_nMaxWorldUnlocked));
        Debug.Log("Max World Unlocked Now = " + (SaveGameData.m_nMaxWorldUnlocked));

        // save on server if logged on
        if ( (ParseUser.CurrentUser != null) ) {
            WordGameSocial.SaveGameOnline();
        }
        
        

        // Turn off the relevant gates, it should be open!
        NGUITools.SetActive(World2UnlockButton, false);
        NGUITools.SetActive(World2Lock, false);
        NGUITools.SetActive(World3UnlockButton, false);
        NGUITools.SetActive(World3Lock, false);
        NGUITools.SetActive(World4UnlockButton, false);
        NGUITools.SetActive(World4Lock, false);
        NGUITools.SetActive(World5UnlockButton, false);
        NGUITools.SetActive(World5Lock, false);
        NGUITools.SetActive(World6UnlockButton, false);
        NGUITools.SetActive(World6Lock, false);
        // All gates are hidden first, then CheckWorldUnlock shows the locks that still apply. The
        // world count has already risen, so the just-used unlock button does not reappear.
        // Example: at 20 completed with world now 2, the "<= 1" test fails.
        CheckWorldUnlock();

        string strStarUnlock = "Well well! You've collected enough stars to unlock the next batch of levels. Don't get cocky. My newest creations are the toughest yet!";
        string strKeyUnlock = "You had THREE KEYS to unlock the next world?! And you got these keys from 'friends?' Well aren't you just a social butterfly!";
        string strSkipUnlock = "What?!! You unlocked a new world! How is it possible you made it this far? No matter, my new creations will take you down a peg.";

        

        if (iUnlockType == 1)			// Starpopup has been activated
        {
            l_Congrats_Title.text = "World Unlocked!";
            l_Congrats.text = strStarUnlock;
        }
        if (iUnlockType == 2)			// KEY popup has been activated
        {
            l_Congrats_Title.text = "World Unlocked!";
            l_Congrats.text = strKeyUnlock;
        }
        if (iUnlockType == 3)		   // SKIP popup has been activated
        {
            l_Congrats_Title.text = "World Unlocked!";
            l_Congrats.text = strSkipUnlock;
        }

        if (sfxPlayer != null)
        {
            sfxPlayer.PlayNamedSound("Level_Unlock",  1.0f);
        }

        l_Congrats_Button.text = "UNLOCK";
        // Makes the dismissal of this congrats screen run DoUnlock, which animates toward the
        // first level of the new world.
        bCongratsDuringWorldUnlock = true;

        inWorldUnlockCongrats = true;
        inUnlockWorld = false;
        NGUITools.SetActive(CongratsScreen, true);
        NGUITools.SetActive(pan_UnlockWorld.transform.gameObject, false);
    }

    /// <summary>
    /// Shows how many more stars the next world needs: the threshold minus m_nStarsEarned, floored
    /// at 0. Example: world 2 with a threshold of 40 and 33 stars earned shows "You need 7 MORE
    /// STARS". Above world 7 the text says more worlds are coming.
    /// </summary>
    public void StarsInfo()
    {
        inStarPopUp = true;
        InMap = false;
        NGUITools.SetActive(CongratsScreen, true);

        string strStars = "Collect stars to unlock new worlds. You need ";
        string strStars1 = " MORE STARS to unlock the next world.";

        int iStarsNeeded = 0;

        if (SaveGameData.m_nMaxWorldUnlocked == 1)
        {
            iStarsNeeded = PersistentData.m_nWorld2StarsForUnlock - SaveGameData.m_nStarsEarned;
        }
        else if (SaveGameData.m_nMaxWorldUnlocked == 2)
        {
            iStarsNeeded = PersistentData.m_nWorld3StarsForUnlock - SaveGameData.m_nStarsEarned;
        }
        else if (SaveGameData.m_nMaxWorldUnlocked == 3)
        {
            iStarsNeeded = PersistentData.m_nWorld4StarsForUnlock - SaveGameData.m_nStarsEarned;
        }
        else if (SaveGameData.m_nMaxWorldUnlocked == 4)
        {
            iStarsNeeded = PersistentData.m_nWorld5StarsForUnlock - SaveGameData.m_nStarsEarned;
        }
        else if (SaveGameData.m_nMaxWorldUnlocked == 5)
        {
            iStarsNeeded = PersistentData.m_nWorld6StarsForUnlock - SaveGameData.m_nStarsEarned;
        }
        else if (SaveGameData.m_nMaxWorldUnlocked == 6)
        {
            iStarsNeeded = PersistentData.m_nWorld7StarsForUnlock - SaveGameData.m_nStarsEarned;
        }
        else if (SaveGameData.m_nMaxWorldUnlocked > 7)
        {
            l_Congrats.text = "Collect stars to open more worlds. Coming soon!";
        }
        else
        {
            if( iStarsNeeded < 0 )
            {
                iStarsNeeded = 0;
            }
            l_Congrats.text = strStars + iStarsNeeded + strStars1;
        }
        
        if( iStarsNeeded < 0 )
        {
            iStarsNeeded = 0;
        }
        // Rewrites the message for worlds up to 7. For world 7 no threshold branch ran, so the
        // message shows 0.
        if (SaveGameData.m_nMaxWorldUnlocked <= 7)
            l_Congrats.text = strStars + iStarsNeeded + strStars1;


        l_Congrats_Button.text = "OK";
        l_Congrats_Title.text = "STARS!";


    }

    /// <summary>
    /// Opens the shared congrats screen as an out-of-lives notice. The pending flag makes its
    /// dismissal open the get-lives screen.
    /// </summary>
    public void OutOfLivesInfo()
    {
		inOutOfLivesInfo = true;
		InMap = false;
		sfxPlayer.PlayNamedSound("Wizard");
		
        NGUITools.SetActive(CongratsScreen, true);
        l_Congrats.text = "Oh, no, it seems you are out of lives and can't play levels for a while. I feel SO bad. Really, I do. This is my 'I'm feeling bad face'.";
        l_Congrats_Button.text = "OK";
        l_Congrats_Title.text = "OUT OF LIVES!";

        bTurnOnLivesScreen = true;
    }

    /// <summary>
    /// The first three rewards show a popup, and the 5 coins are credited when it is dismissed.
    /// From the fourth reward on, the coins are credited at once without a popup. The counter is
    /// saved right away so it survives a restart.
    /// </summary>
    public void ActivateCoinRewardCongrats()
    {
        InMap = false;
        if( SaveGameData.iCoinBonusesGiven < 3 )
        {
            sfxPlayer.PlayNamedSound("Level_Unlock");
            SaveGameData.iCoinBonusesGiven++;
            SaveSystem.SaveGame();
            NGUITools.SetActive(CongratsScreen, true);
            inCoinCongratsInfo = true;
            l_Congrats.text = "You get 5 coins for learning about a new Scroodle! No fair!";
            l_Congrats_Button.text = "Collect";
            l_Congrats_Title.text = "A New Scroodle!";
            bAwardCoinsScreen = true;
            // when user clicks to exit, show coin animation and then reward coins!
        } else {
            // auto-award coins
            sfxPlayer.PlayNamedSound("CashRegister");
            Unibiller.CreditBalance("coins", (decimal)5);
            Coinscript.GiveFiveCoins();
        }
    }

    /// <summary>
    /// Clears the stars popup flag here because TurnOffCongratsScreen does not clear it.
    /// </summary>
    public void TurnOffStarsScreen()
    {
        InMap = true;
        inStarPopUp = false;
        TurnOffCongratsScreen();
    }


    /// <summary>
    /// Shared dismissal for every use of the congrats screen. It refreshes locks and scores, saves,
    /// hides the screen, and then runs any pending follow-ups in this order: lives, shuffles, coin
    /// purchase, world reveal, coin award. The refresh runs before DoUnlock, so a newly opened
    /// world's first button is already unlocked.
    /// </summary>
    public void TurnOffCongratsScreen()
    {
        inOutOfLivesInfo = false;
        inCoinCongratsInfo = false;
        inHeroCongrats = false;
		
        RefreshLevelButtons();
        SaveSystem.SaveGame();
		
        if (CongratsScreen != null)
        {
            NGUITools.SetActive(CongratsScreen, false);
        }
		
        if (bTurnOnLivesScreen == true)
        {
            Lifescript.EnterGetLives();    // They need more lives!
            inGetLives = true;
            InMap = false;
        }

        if (bTurnOnShuffleScreen == true)
        {
            ShuffleScript.EnterGetShuffles();
            inGetShuffles = true;
            InMap = false;
        }

        if (bTurnOnCoinsScreen == true)
        {
            inBuyCoins = true;
            inStore = false;
            Coinscript.EnterGetCoins();
        }
      
        if (bCongratsDuringWorldUnlock)
        {
			bCongratsDuringWorldUnlock = false;
            DoUnlock();

            inWorldUnlockCongrats = false;
            inUnlockWorld = false;
            InMap = true;
        }
        
        // Pays out the coin reward deferred by ActivateCoinRewardCongrats when the player presses
        // Collect.
        if( bAwardCoinsScreen )
        {
            sfxPlayer.PlayNamedSound("CashRegister");
            Unibiller.CreditBalance("coins", (decimal)5);
            Coinscript.GiveFiveCoins();
            inBuyCoins = true;
            inCoinCongratsInfo = false;
        }
        
        // Reset all screen info
		bAwardCoinsScreen = false;
        bTurnOnLivesScreen = false;
        bTurnOnCoinsScreen = false;
        bTurnOnShuffleScreen = false;
		
    }

    /// <summary>
    /// The mail list is refreshed each time the screen opens.
    /// </summary>
    public void EnterMailScreen()
    {
        inMail = true;
        InMap = false;
        NGUITools.SetActive(pan_Mail, true);
        if (pan_Mail)
        {
            MailScreen mailScript = pan_Mail.GetComponentInChildren<MailScreen>();
            if (mailScript)
            {
                mailScript.RefreshMail();
            }
        }
    }

    public void ExitMailScreen()
    {
        inMail = false;
        InMap = true;
        NGUITools.SetActive(pan_Mail, false);
        sfxPlayer.PlayNamedSound("Exit");
    }
    
    public void DeleteRequests()
    {
        WordGameSocial.DeleteAllFacebookRequests();
    }
    
    public void BringUpAchievementsScreen()
    {
        Achievements.ShowUI();
    }

    /// <summary>
    /// Opens the store. Unlocked heroes show an equip button, locked ones show their coin price.
    /// All labels are then reset to "PICK ME!", which overwrites "Buy Hero", and only the equipped
    /// hero gets the selection circle and "PLAY". Basic is checked first when more than one
    /// equipped flag is set.
    /// </summary>
    public void BringUpStoreScreen()
    {
        inStore = true;
        InMap = false;
        sfxPlayer.PlayNamedSound("Popup", volume: 0.8f);
        NGUITools.SetActive(pan_Store.gameObject, true);
        if (SaveGameData.bStrongPlayerUnlocked == true)
        {
            NGUITools.SetActive(StrongEquipButton, true);
            NGUITools.SetActive(StrongCoinsGameobject, false);
        }
        else
        {
            NGUITools.SetActive(StrongEquipButton, false);
            NGUITools.SetActive(StrongCoinsGameobject, true);
            StrongBuyLabel.text = "Buy Hero";
        }

        if (SaveGameData.bSmartPlayerUnlocked == true)
        {
            NGUITools.SetActive(SmartEquipButton, true);
            NGUITools.SetActive(SmartCoinsGameObject, false);
        }
        else
        {
            NGUITools.SetActive(SmartEquipButton, false);
            NGUITools.SetActive(SmartCoinsGameObject, true);
            SmartBuyLabel.text = "Buy Hero";
        }

        
        NGUITools.SetActive(BasicSelectionCircle, false);
        NGUITools.SetActive(SmartSelectionCircle, false);
        NGUITools.SetActive(StrongSelectionCircle, false);
        StrongBuyLabel.text = "PICK ME!";
        SmartBuyLabel.text = "PICK ME!";
        BasicBuyLabel.text = "PICK ME!";
        
        if (SaveGameData.bBasicPlayerEquipped == true)
        {
            NGUITools.SetActive(BasicSelectionCircle, true);
            BasicBuyLabel.text = "PLAY";
        }
        else if (SaveGameData.bStrongPlayerEquipped == true)
        {
            NGUITools.SetActive(StrongSelectionCircle, true);
            StrongBuyLabel.text = "PLAY";
        }
        else if (SaveGameData.bSmartPlayerEquipped == true) 
        { 
            NGUITools.SetActive(SmartSelectionCircle, true);
            SmartBuyLabel.text = "PLAY";
        }
    }

    public void ExitStoreScreen()
    {
        inStore = false;
        InMap = true;
        NGUITools.SetActive(pan_Store.gameObject, false);
        sfxPlayer.PlayNamedSound("Exit");
    }




    /// <summary>
    /// Equipping clears the other two equipped flags, so one hero at most is marked equipped, and
    /// saves. Pressing the already equipped hero closes the store.
    /// </summary>
    public void EquipBasic()
    {
        if (!SaveGameData.bBasicPlayerEquipped)
        {
            sfxPlayer.PlayNamedSound("Tap", volume: 0.2f);
            SaveGameData.bBasicPlayerEquipped = true;
            SaveGameData.bStrongPlayerEquipped = false;
            SaveGameData.bSmartPlayerEquipped = false;
            NGUITools.SetActive(BasicSelectionCircle, true);
            NGUITools.SetActive(StrongSelectionCircle, false);
            NGUITools.SetActive(SmartSelectionCircle, false);
            StrongBuyLabel.text = "PICK ME!";
            SmartBuyLabel.text = "PICK ME!";
            BasicBuyLabel.text = "PLAY";

            SaveSystem.SaveGame();
        } else
        {
            ExitStoreScreen();
        }

    }
    
    /// <summary>
    /// Same pattern as EquipBasic for the smart hero. Pressing it again while equipped closes the
    /// store.
    /// </summary>
    public void EquipSmart()
    {
        if (!SaveGameData.bSmartPlayerEquipped)
        {
            sfxPlayer.PlayNamedSound("Tap", volume: 0.2f);
            SaveGameData.bBasicPlayerEquipped = false;
            SaveGameData.bStrongPlayerEquipped = false;
            SaveGameData.bSmartPlayerEquipped = true;
            NGUITools.SetActive(BasicSelectionCircle, false);
            NGUITools.SetActive(StrongSelectionCircle, false);
            NGUITools.SetActive(SmartSelectionCircle, true);
            StrongBuyLabel.text = "PICK ME!";
            SmartBuyLabel.text = "PLAY";
            BasicBuyLabel.text = "PICK ME!";

            SaveSystem.SaveGame();
        } else
        {
            ExitStoreScreen();
        }

    }
    /// <summary>
    /// Same pattern as EquipBasic for the strong hero.
    /// </summary>
    public void EquipStrong()
    {
        if (!SaveGameData.bStrongPlayerEquipped)
        {
            sfxPlayer.PlayNamedSound("Tap", volume: 0.2f);
            SaveGameData.bBasicPlayerEquipped = false;
            SaveGameData.bStrongPlayerEquipped = true;
            SaveGameData.bSmartPlayerEquipped = false;
            NGUITools.SetActive(BasicSelectionCircle, false);
            NGUITools.SetActive(StrongSelectionCircle, true);
            NGUITools.SetActive(SmartSelectionCircle, false);
            StrongBuyLabel.text = "PLAY!";
            SmartBuyLabel.text = "PICK ME!";
            BasicBuyLabel.text = "PICK ME!";

            SaveSystem.SaveGame();
        } else
        {
            ExitStoreScreen();
        }
    }
    /// <summary>
    /// When the balance covers the price, it debits the coins, unlocks and equips the smart hero,
    /// updates the store view, shows the new-hero congrats and saves. Otherwise it shows a
    /// not-enough-coins notice whose dismissal opens the coin purchase screen through
    /// bTurnOnCoinsScreen.
    /// </summary>
    public void BuySmart()
    {

        decimal balance = Unibiller.GetCurrencyBalance("coins");
        if (balance >= PersistentData.iBuySmartEraserPrice)
        {
            if (sfxPlayer != null)
            {
                sfxPlayer.PlayNamedSound("Level_Unlock",  1.0f);
            }

            Unibiller.DebitBalance("coins", PersistentData.iBuySmartEraserPrice);
            Coinscript.RefreshCoinsDisplay();
            // Lets Escape route to TurnOffCongratsScreen. inStore is cleared, so the store panel
            // stays visible behind the popup without its own flag.
            inHeroCongrats = true;
            inStore = false;

            NGUITools.SetActive(CongratsScreen, true);
            l_Congrats.text = "What!!! You unlocked a new Hero? That's it, I'm turning somebody into a frog. Also, remember you can SWITCH heros in the store.";
            l_Congrats_Button.text = "OK";
            l_Congrats_Title.text = "New Hero!";
            NGUITools.SetActive(SmartCoinsGameObject, false);
            NGUITools.SetActive(SmartSelectionCircle, true);
            NGUITools.SetActive(BasicSelectionCircle, false);
            NGUITools.SetActive(StrongSelectionCircle, false);
            NGUITools.SetActive(SmartEquipButton, true);

            SmartBuyLabel.text = "PLAY";
            StrongBuyLabel.text = "PICK ME!";
            BasicBuyLabel.text = "PICK ME!";


            SaveGameData.bSmartPlayerUnlocked = true;
            SaveGameData.bBasicPlayerEquipped = false;
            SaveGameData.bSmartPlayerEquipped = true;
            SaveGameData.bStrongPlayerEquipped = false;
            


            SaveSystem.SaveGame();

        }
        else
        {
            NGUITools.SetActive(CongratsScreen, true);
            l_Congrats.text = "You don't have enough coins to buy this! Excellent news, as far as I'm concerned.";
            l_Congrats_Button.text = "OK";
            l_Congrats_Title.text = "NOT ENOUGH COINS!";
            bTurnOnLivesScreen = false;
            bTurnOnCoinsScreen = true;
            sfxPlayer.PlayNamedSound("Buzzer",  1.0f);
        }
   
    }
    
    
    /// <summary>
    /// Same flow as BuySmart for the strong hero, using its own price.
    /// </summary>
    public void BuyStrong()
    {

        decimal balance = Unibiller.GetCurrencyBalance("coins");

        if ((balance) >= PersistentData.iBuyStrongEraserPrice)
        {
            if (sfxPlayer != null)
            {
                sfxPlayer.PlayNamedSound("Level_Unlock",  1.0f);
            }

            Unibiller.DebitBalance("coins", PersistentData.iBuyStrongEraserPrice);
            Coinscript.RefreshCoinsDisplay();
            inHeroCongrats = true;
            inStore = false;


            NGUITools.SetActive(CongratsScreen, true);
            l_Congrats.text = "What!!! You unlocked a new Hero? That's it, I'm turning somebody into a frog. Also, remember you can SWITCH heros in the store.";
            l_Congrats_Button.text = "OK";
            l_Congrats_Title.text = "New Hero!";
            NGUITools.SetActive(StrongCoinsGameobject, false);
            NGUITools.SetActive(StrongEquipButton, true);
            NGUITools.SetActive(StrongSelectionCircle, true);
            NGUITools.SetActive(SmartSelectionCircle, false);
            NGUITools.SetActive(BasicSelectionCircle, false);

            StrongBuyLabel.text = "PLAY";
            SmartBuyLabel.text = "PICK ME!";
            BasicBuyLabel.text = "PICK ME!";


            SaveGameData.bStrongPlayerUnlocked = true;

            SaveGameData.bStrongPlayerEquipped = true;
            SaveGameData.bBasicPlayerEquipped = false;
            SaveGameData.bSmartPlayerEquipped = false;
            SaveSystem.SaveGame();

        }
        else
        {
            NGUITools.SetActive(CongratsScreen, true);
            l_Congrats.text = "You don't have enough coins to buy this! Excellent news, as far as I'm concerned.";
            sfxPlayer.PlayNamedSound("Buzzer", volume: 1.0f);
            l_Congrats_Button.text = "OK";
            l_Congrats_Title.text = "NOT ENOUGH COINS!";
            bTurnOnLivesScreen = false;
            bTurnOnCoinsScreen = true;
        }
    }

    /// <summary>
    /// Scrolls the camera and places the picture on the GetAutoLevel level, then updates the
    /// buttons.
    /// </summary>
    public void RefreshAll()
    {
        Debug.Log("FrontEnd: Refresh All");
        AutoMoveCamera();
        AutoMovePlayerPicture();
        RefreshLevelButtons();
    }

    /// <summary>
    /// Locks are set before stars are drawn.
    /// </summary>
    public void RefreshLevelButtons()
    {
        Debug.Log("FrontEnd: Refresh Level Buttons");
        ProcessLevelLocks();
        SetLevelScores();
    }

    public void TurnOnNotLoggedInScreen()
    {
        NGUITools.SetActive(NotLoggedInScreen, true);
    }
    public void TurnOffNotLoggedInScreen()
    {
        NGUITools.SetActive(NotLoggedInScreen, false);
    }
}
