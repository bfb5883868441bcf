/*
 * Drives the rewarded-video offer screen. Start sets up Unity Ads and Unibill,
 * InitializeTheAdNetwork polls until ads are initialized, and StartOffer then picks and shows one
 * coin offer. The player's Yes button reaches ShowAd. WaitAndShowAd credits the coins before the
 * video, and its result callback keeps them only on a finished view. bVideoStarted, iCoinAmount
 * and bAdIsFinished are the state that Update reads, so the Escape key can reverse an unearned
 * credit. Every exit path ends by loading PersistentData.szPostAdLevel.
 */
using UnityEngine;
using System.Collections;
using Unibill;
using UnityEngine.Advertisements;

/// <summary>
/// New Unity Ads system: http://usa.unity3d.com/services/ads/new-unity-ads-system
/// </summary>

public class ScroodlesAds : MonoBehaviour
{
	public string zoneID = string.Empty;	                // Specific zone to request - if blank, will request the default zone.
	/// <summary>
	/// Seconds, measured from the _startTime recorded in Start, that InitializeTheAdNetwork keeps
	/// polling before it gives up through AdsWontLoad.
	/// </summary>
	public float timeout_start = 2.0f;	                    // Length of time to wait for the zone to initalize before giving up on starting the ad.
	/// <summary>
	/// Seconds, measured from the _startTime reset in WaitAndShowAd, that the coroutine waits for
	/// Advertisement.isReady before loading the next scene instead.
	/// </summary>
	public float timeout_adready = 7.0f;	                // Length of time to wait for the zone to prepare an ad before giving up on starting the ad.

	/// <summary>
	/// Seconds between initialization checks; with timeout_start at 2 this gives about three checks
	/// before giving up.
	/// </summary>
	private float _yieldTime = 1.0f;                        // The amount of WaitForSeconds / frames to wait between queries.
	private float _startTime;
	/// <summary>
	/// Cleared on the first Escape press so the back key can start only one scene load.
	/// </summary>
	private bool bDoOnce = true;
    private bool bUnityAdsIntialized;

	private bool bFiveCoinsOffer;
	private bool bTenCoinsOffer;
	private bool bFifteenCoinsOffer;
	private bool bHealthOffer;
	private bool bTimeOffer;

	public GameObject FiveCoinsGameObject;
	public GameObject TenCoinsGameObject;
	public GameObject FifteenCoinsGameObject; 
	public GameObject StrongEraserGameObject;
	public GameObject SmartEraserGameObject;
	public GameObject ExtraHealthGameObject;
	public GameObject ExtraTimeGameObject;
	public GameObject FreeUpgradeGameObject;
	public GameObject FreeUpgradeHealthButton;
	public GameObject FreeUpgradeTimeButton;

	public UILabel UpgradeHealthStat;
	public UILabel UpgradeTimeStat;
	public UILabel DescriptionLabel;
	public UILabel CurrentMaxTimeLabel;
	public UILabel CurrentMaxHealthLabel;

	public TextDatabase textDatabase;
	/// <summary>
	/// Coins credited when the video is requested; debit paths subtract this same amount, and it
	/// stays 0 until WaitAndShowAd assigns it.
	/// </summary>
	int iCoinAmount;

	bool bVideoStarted;

	public bool disablePause;
	public Animator AdsAnimator;

	void Update()
	{
		// Escape is honoured even before any offer is accepted; in that case it just leaves the
		// screen.
		if (Input.GetKeyDown(KeyCode.Escape) && bDoOnce == true)
		{
			if (bVideoStarted)
			{
				bDoOnce = false;
				// Coins were credited before the video played, so leaving before a finished view
				// takes them back.
				if (bAdIsFinished == false)
				{
					Unibiller.DebitBalance("coins", iCoinAmount);
				}
				StartCoroutine(LoadTheNextLevel());
			}
			else
			{
				StartCoroutine(LoadTheNextLevel());
			}
		}

	}

	/// <summary>
	/// Runs on both pause and resume, and either way the post-ad scene is loaded.
	/// </summary>
	void OnApplicationPause(bool bPauseStatus)
	{
		if (bPauseStatus == false)
		{
			if (!Unibiller.Initialised)
			{
				Unibiller.Initialise();
			}
			if (Unibiller.Initialised && bVideoStarted)
			{
			}
		}
		Application.LoadLevel(PersistentData.szPostAdLevel);
	}

	string gameId = "YOUR_UNITY_ADS_GAME_ID";

	/// <summary>
	/// The order here matters: ads and Unibill are set up first, and _startTime is recorded before
	/// the coroutine starts so the init timeout counts from this moment.
	/// </summary>
	void Start()
	{
		//Setup Stuff
		iCoinAmount = 0;
		bUnityAdsIntialized = false;


			
		if (Advertisement.isSupported) //Init Unity Ads
		{
			Advertisement.allowPrecache = true;
			Advertisement.Initialize(gameId, false);
		}
		else 
		{
			Debug.Log("Platform not supported");
		}

		if (Unibiller.Initialised == false) //Init Unibill
		{
			Unibiller.Initialise();
		}
		// The coin display is refreshed only once Unibill reports it is initialised.
		if (Unibiller.Initialised)
		{
			CoinScript.RefreshCoinsDisplay();
		}
		
		_startTime = Time.timeSinceLevelLoad;
		StartCoroutine(InitializeTheAdNetwork());
    }

    // Waiting on Unity Ads to be initialized before we start the process of setting different things to true or false.
	IEnumerator InitializeTheAdNetwork()
	{
		// First we wait for Unity Ads to be initialized...
		while (!UnityAdsHelper.isInitialized)
		{
			// Each time we check, if we've exceeded the allowed wait time...
			if (Time.timeSinceLevelLoad - _startTime > timeout_start)
			{
				// Then we stop waiting and pause our ad attempt.
				Debug.LogWarning("Unity Ads failed to initialize in a timely manner. Ad will not be shown on load.");
				AdsWontLoad();
				yield break;
			}

			yield return new WaitForSeconds(_yieldTime);
		}

		// Set before StartOffer runs, so StartOffer takes its branch that picks a random offer.
		bUnityAdsIntialized = true;
		StartCoroutine(StartOffer());
	}
	
	public GameObject YesButtonGameObject;
	public GameObject NoButtonGameObject;
	public GameObject YesPromptGameObject;
	public Transform AdPanel;
	public Transform LoadScreen;
	int irand;

	public Coins CoinScript;
	public SFXPlayer sfxPlayer;

	public IEnumerator StartOffer() //Game Start Up
	{
		// Marked and saved before the offer appears, so the flag persists even if the player
		// leaves right away.
		SaveGameData.bPlayAdOnce = true; //tells the difference. From now on other scenes just load.
		SaveSystem.SaveGame();

		//Init the ad screen start up offer
		NGUITools.SetActive(LoadScreen.gameObject, false);
		if(bUnityAdsIntialized)
		{
			// Random.Range with ints excludes the upper bound, giving 1 to 15. A roll of 2 picks
			// fifteen coins (1 in 15), 3 or 4 picks ten (2 in 15), and every other value picks
			// five (12 in 15).
			irand = Random.Range(1, 16);
		}
		else
		{
			Application.LoadLevel(PersistentData.szPostAdLevel);
		}
		Debug.Log("Random Offer Number is = " + irand);
		
		if (irand == 2)
		{
            bFifteenCoinsOffer = true;
			DescriptionLabel.text = textDatabase.GetText("FifteenCoinsOffer");
            NGUITools.SetActive(FifteenCoinsGameObject, true);
			NGUITools.SetActive(AdPanel.gameObject, true);
			
		}
        else if (irand == 3 || irand == 4)
		{
            bTenCoinsOffer = true;
			DescriptionLabel.text = textDatabase.GetText("TenCoinsOffer");
            NGUITools.SetActive(TenCoinsGameObject, true);
            NGUITools.SetActive(AdPanel.gameObject, true);
        }
        else
		{
            bFiveCoinsOffer = true;
			DescriptionLabel.text = textDatabase.GetText("FiveCoinsOffer");
			NGUITools.SetActive(FiveCoinsGameObject, true);
			NGUITools.SetActive(AdPanel.gameObject, true);
		}

		yield return new WaitForSeconds(0.1f);
		sfxPlayer.PlayNamedSound("Wizard");
	}

	public void AdsWontLoad() 
	{
		int choice = Random.Range (0, 2);
		if (choice == 1)
		{
			Application.LoadLevel (PersistentData.szPostAdLevel);
		} 
		else 
		{
			Application.LoadLevel(PersistentData.szPostAdLevel);
		}
	}

    // Called from the button GUI in the AdsCanvas
    public void ShowAd()
    {
        StartCoroutine(WaitAndShowAd());
    }

    /// <summary>
    /// The buttons are hidden first so the offer can't be accepted twice. Only the first set offer
    /// flag is acted on.
    /// </summary>
    IEnumerator WaitAndShowAd()
    {
		NGUITools.SetActive(YesButtonGameObject, false);
		NGUITools.SetActive(YesPromptGameObject, false);
		NGUITools.SetActive(NoButtonGameObject, false);

       if(bFiveCoinsOffer)
	   {
			// Set before the credit so that Update's Escape handler knows a credit may need
			// reversing.
			bVideoStarted = true;
			AdsAnimator.SetTrigger("EarnFiveCoins");
			iCoinAmount = 5;
            Unibiller.CreditBalance("coins", iCoinAmount);
			CoinScript.RefreshCoinsDisplay();
			sfxPlayer.PlayNamedSound("CashRegister");
        }
        else if(bTenCoinsOffer)
	   {
            bVideoStarted = true;
			AdsAnimator.SetTrigger("EarnTenCoins");
			iCoinAmount = 10;
			Unibiller.CreditBalance("coins", iCoinAmount);
			CoinScript.RefreshCoinsDisplay();
			sfxPlayer.PlayNamedSound("CashRegister");
        }
		else if(bFifteenCoinsOffer)
		{
            bVideoStarted = true;
			AdsAnimator.SetTrigger("EarnFifteenCoins");
			iCoinAmount = 15;
            Unibiller.CreditBalance("coins", iCoinAmount);
			CoinScript.RefreshCoinsDisplay();
			sfxPlayer.PlayNamedSound("CashRegister");
        }
		else if(bTimeOffer)
		{

			SaveGameData.iTimeRPGStat++;
			CurrentMaxTimeLabel.text = "+" + SaveGameData.iTimeRPGStat;
			sfxPlayer.PlayNamedSound("Level_Unlock");
			
		}
		else if(bHealthOffer)
		{

			SaveGameData.iHealthRPGStat++;
			CurrentMaxHealthLabel.text = "+" + SaveGameData.iHealthRPGStat;
			sfxPlayer.PlayNamedSound("Level_Unlock");
		}

		// Persists the credit or stat increase before the possibly long wait for an ad.
		SaveSystem.SaveGame();
		yield return new WaitForSeconds(0.5f);

		// We start our timer...
		_startTime = Time.timeSinceLevelLoad;

		// And wait for the resources to load...
		while (!Advertisement.isReady())
		{
			// Each time we check, if we've exceeded the allowed wait time...
			if (Time.timeSinceLevelLoad - _startTime > timeout_adready)
			{
				// Then we stop waiting and pause our ad attempt.
				string zoneName = (string.IsNullOrEmpty(zoneID)) ? "the default ad placement zone" : zoneID;
				Debug.LogWarning(string.Format("The process of showing ads on load for {0} has timed out. Ad was not shown.", zoneName));
				Unibiller.DebitBalance("coins", iCoinAmount);
				SaveSystem.SaveGame();
				Application.LoadLevel(PersistentData.szPostAdLevel);
				yield break;
			}

			// Polls every frame here, unlike the one-second interval used during initialization.
			yield return null;
		}

		// Then we show an ad...
		ShowOptions _so = new ShowOptions();
		_so.pause = false;
		// Only ShowResult.Finished keeps the coins; any other result debits iCoinAmount before the
		// scene loads.
		_so.resultCallback = result => 
		{
			if (result == ShowResult.Finished)
			{
                bAdIsFinished = true;
				NGUITools.SetActive(LoadScreen.gameObject, true);
                SaveSystem.SaveGame();
                StartCoroutine(LoadTheNextLevel());
            }
			else
			{
                Unibiller.DebitBalance("coins", iCoinAmount);
                SaveSystem.SaveGame();
                StartCoroutine(LoadTheNextLevel());

            }
		};
		// An empty zoneID makes Unity Ads use its default zone.
		Advertisement.Show(zoneID, _so);

		NGUITools.SetActive(LoadScreen.gameObject, true);
        
	}

	bool bAdIsFinished = false;

	public IEnumerator LoadTheNextLevel()
	{
		yield return new WaitForSeconds(0.01f);
		Application.LoadLevel(PersistentData.szPostAdLevel);
	}

	/// <summary>
	/// Shows the current stats without a plus sign; FreeHealthUpgrade and FreeTimeUpgrade rewrite
	/// them with one after incrementing.
	/// </summary>
	public void SetupFreeUpgrade()
	{

		NGUITools.SetActive(FreeUpgradeGameObject, true);
		UpgradeHealthStat.text = string.Empty + SaveGameData.iHealthRPGStat;
		UpgradeTimeStat.text = string.Empty + SaveGameData.iTimeRPGStat;
	}

	public void FreeHealthUpgrade()
	{
		SaveGameData.iHealthRPGStat++;
		UpgradeHealthStat.text = "+" + SaveGameData.iHealthRPGStat;
		sfxPlayer.PlayNamedSound("Level_Unlock");
		StartCoroutine(WaitAndLoadNextLevel());
	}

	public void FreeTimeUpgrade()
	{
		SaveGameData.iTimeRPGStat++;
		UpgradeTimeStat.text = "+"  + SaveGameData.iTimeRPGStat;
		sfxPlayer.PlayNamedSound("Level_Unlock");
		StartCoroutine(WaitAndLoadNextLevel());
	}

	/// <summary>
	/// Saves before the 0.15 second delay so the incremented stat is stored before the scene
	/// changes.
	/// </summary>
	public IEnumerator WaitAndLoadNextLevel()
	{
		SaveSystem.SaveGame();
		yield return new WaitForSeconds(0.15f);
		NGUITools.SetActive(LoadScreen.gameObject, true);
		Application.LoadLevel(PersistentData.szPostAdLevel);
	}

	/// <summary>
	/// Leaves without crediting or saving anything.
	/// </summary>
	public void CancelAd() 
	{
		NGUITools.SetActive(LoadScreen.gameObject, true);
		Application.LoadLevel(PersistentData.szPostAdLevel);  
	}
}
