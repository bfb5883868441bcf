/*
 * Drives Facebook login from several screens: title, level intro, settings, AAR, and the lives and
 * keys prompts. Each screen's button calls LoginClickedUniversal with that screen's own success
 * callback. That callback refreshes the screen's widgets, then LoginCompleteUniversal clears the
 * input blocker and either flags a Parse anonymous-to-Facebook transition or updates the push
 * installation. It also starts WordGameSocial.ResolveOnlineGame while a loading panel waits on
 * isBusyResolving. The one-time 50-coin bonus flag in SaveGameData is shared by every screen.
 * Separately, the Parse user's session count is bumped on first availability and on each resume,
 * and the coin display refreshes once Unibill is ready.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook;

public class FacebookRemote : MonoBehaviour
{
    /// <summary>
    /// Turned on while a login or app request dialog is pending, and turned off in the completion
    /// callbacks.
    /// </summary>
    public GameObject BlockEverythingCollider;

    public GameObject TitleScreenFacebookElement1;
    public GameObject TitleScreenFacebookElement2;
    public GameObject TitleScreenCoinBonusElement;

    public GameObject LevelIntroFacebookProfiles;
    public GameObject LevelIntroFacebookLogin;
    public GameObject LevelIntroFacebookLoginCoinBonus;

    public GameObject SettingsFacebookLogin;
    public GameObject SettingsFacebookLogOut;
    public GameObject SettingsFacebookLoginCoinBonus;

    public Coins FrontEndCoinScript;

    public FrontEndUI frontEndScript;
    
    public GameObject AARFacebookLogin;
    public GameObject AARFacebookScores;

    public HighScoresList m_highScoreList;

    public GameObject LoadingScoresPanel;
    public GameObject LoadingScoresButton;
    public UILabel LoadingScoresTitle;
    public UILabel LoadingScoresText;

    /// <summary>
    /// Static, so the first session ping happens once per app run rather than once per instance.
    /// </summary>
    private static bool firstSend = false;
    /// <summary>
    /// Set when a login starts and cleared when it completes. While it is set, resuming from
    /// background skips the session ping and the resolve.
    /// </summary>
    private static bool loggingIn;

    void Start ()
    {
        // If no Parse user exists, an anonymous one is created so session counting and a later
        // Facebook link have a user to work on.
        if (!WordGameSocial.isInitialized)
        {
            WordGameSocial.Initialize(WordGameSocialInitialized);
            if (Parse.ParseUser.CurrentUser == null)
            {
                StartCoroutine(ParseUtils.CreateAnonymousUser());
            }
        }

        NGUITools.SetActive(BlockEverythingCollider, false);

        // Unibill is initialised only once, and UnibillReady runs when it reports back.
        if (!Unibiller.Initialised)
        {
            Unibiller.onBillerReady += UnibillReady;
            Unibiller.Initialise(null);
        }
    }


    void WordGameSocialInitialized()
    {
        // Resolves only when a Facebook session already exists at startup and no resolve is
        // running.
        if (FB.IsLoggedIn && !WordGameSocial.isBusyResolving)
        {
            StartCoroutine(WordGameSocial.ResolveOnlineGame());
        }
    }

    //Fire this off - we don't really need to wait on it do we?
    void UnibillReady(UnibillState state)
    {
        // A critical error is only logged; the coin display is still refreshed below.
        if (state == UnibillState.CRITICAL_ERROR)
        {
            Debug.LogError("Unibill critical error!");
        }

        //force update display
        Coins coinScript = FindObjectOfType(typeof(Coins)) as Coins;
        if (coinScript != null)
        {
            Debug.Log("Facebook Remote updating coins display.");
            coinScript.RefreshCoinsDisplay();
        }
        else
        {
            Debug.Log("Facebook Remote cannot update coins display as the script was not found.");
        }
    }

    //========================
    //Title Screen Delegates
    //========================
    public void LoginClickedFromTitleScreen()
    {
        LoginClickedUniversal(LoginSuccessFromTitleScreen);
    }

    public void LoginSuccessFromTitleScreen(FBResult result)
    {
        Debug.Log("LoginSuccessFromTitleScreen");

        SetupFacebookTitleScreen();
        LoginCompleteUniversal(result);
    }

    public void SetupFacebookTitleScreen()
    {
        if (FB.IsLoggedIn)
        {
            NGUITools.SetActive(TitleScreenFacebookElement1, false);
            NGUITools.SetActive(TitleScreenFacebookElement2, false);
            NGUITools.SetActive(TitleScreenCoinBonusElement, false);

            // After login the bonus flag is set and saved here too. LoginClickedUniversal has
            // usually set it already.
            if (!SaveGameData.bLoginFacebookBonusGiven)
            {
                SaveGameData.bLoginFacebookBonusGiven = true;
                SaveSystem.SaveGame();
            }
        }
        else
        {
            // While logged out, the login element always shows, but the bonus elements show only
            // while the bonus is unclaimed.
            NGUITools.SetActive(TitleScreenFacebookElement1, true);
            if (!SaveGameData.bLoginFacebookBonusGiven)
            {
                NGUITools.SetActive(TitleScreenFacebookElement2, true);
                NGUITools.SetActive(TitleScreenCoinBonusElement, true);
            }
        }
    }
    //========================
    //End of Title Screen Delegates
    //========================

    //========================
    //Level Intro Screen Delegates
    //========================
    public void LoginClickedLevelIntro()
    {
        LoginClickedUniversal(LoginSuccessFromLevelIntro);
    }
    public void SetupFacebookLevelIntro()
    {
        if (FB.IsLoggedIn)
        {
            NGUITools.SetActive(LevelIntroFacebookProfiles, true);            
            NGUITools.SetActive(LevelIntroFacebookLogin, false);            
        }
        else
        {
            NGUITools.SetActive(LevelIntroFacebookProfiles, false);
            NGUITools.SetActive(LevelIntroFacebookLogin, true);
   
        }

        // The coin bonus badge depends only on the bonus flag, not on login state.
        if (SaveGameData.bLoginFacebookBonusGiven)
        {
            NGUITools.SetActive(LevelIntroFacebookLoginCoinBonus, false);
        }
        else
        {
            NGUITools.SetActive(LevelIntroFacebookLoginCoinBonus, true);
    
        }
        
    }
    public void LoginSuccessFromLevelIntro(FBResult result)
    {
        SetupFacebookLevelIntro();
        SetupFacebookSettings();
        LoginCompleteUniversal(result);

        // High scores are requested straight after login without waiting for the resolve, unlike
        // the AAR path.
        StartCoroutine(m_highScoreList.ShowForLevel(SaveGameData.iLastLevelPlayed));
    }
    public IEnumerator TurnOnHighScores()
    {
            yield return new WaitForSeconds(1f);      
    }
    //========================
    //End of Level Intro Screen Delegates
    //========================

    //========================
    //Settings Screen Delegates
    //========================
    public void SetupFacebookSettings()
    {
        // When logged in, the login button is hidden and the log-out button shown.
        if (FB.IsLoggedIn)
        {
            NGUITools.SetActive(SettingsFacebookLogin, false);
            NGUITools.SetActive(SettingsFacebookLogOut, true);
        }
        else
        {
            NGUITools.SetActive(SettingsFacebookLogin, true);
            NGUITools.SetActive(SettingsFacebookLogOut, false);
        }

        if (!SaveGameData.bLoginFacebookBonusGiven)
        {
            NGUITools.SetActive(SettingsFacebookLoginCoinBonus, true);
        }
        else
        {
            NGUITools.SetActive(SettingsFacebookLoginCoinBonus, false);
        }
    }
    public void LoginClickedFromSettings()
    {
        LoginClickedUniversal(LoginSuccessFromSettings);
    }

    public void LogOutFromSettings()
    {
        // Logout has no callback here, so both screens are refreshed directly.
        FB.Logout();

        //Manually Call These
        SetupFacebookLevelIntro();
        SetupFacebookSettings();
    }

    public void LoginSuccessFromSettings(FBResult result)
    {
        SetupFacebookLevelIntro();
        SetupFacebookSettings();
        LoginCompleteUniversal(result);
    }
    //========================
    //End of Settings Screen Delegates
    //========================

    //========================
    //AAR Screen Delegates
    //========================
    public void LoginClickedFromAAR()
    {
        LoginClickedUniversal(LoginSuccessFromAAR);
    }

    public void SetupFacebookAAR()
    {
        if (FB.IsLoggedIn)
        {
            NGUITools.SetActive(AARFacebookLogin, false);
            NGUITools.SetActive(AARFacebookScores, true);            
        }
        else
        {
            NGUITools.SetActive(AARFacebookLogin, true);
            NGUITools.SetActive(AARFacebookScores, false);
        }
    }

    public void LoginSuccessFromAAR(FBResult result)
    {
        LoginCompleteUniversal(result);
        SetupFacebookAAR();

        // Finds whichever HighScoresList is in the scene instead of using m_highScoreList.
        HighScoresList highscores = FindObjectOfType(typeof(HighScoresList)) as HighScoresList;
        if (highscores)
        {
            StartCoroutine(WaitForParseAndShowHighScores(highscores));
        }
    }

    /// <summary>
    /// Shows the loading panel with its button hidden, then polls once per frame until the resolve
    /// finishes. If isBusyResolving never clears, the panel stays up.
    /// </summary>
    private IEnumerator ShowBlockerWhileReolvingOnlineGame()
    {
        Debug.Log("Showing blocker while resolving game.");

        if (LoadingScoresPanel)
        {
            NGUITools.SetActive(LoadingScoresPanel, true);

            if (LoadingScoresButton != null)
            {
                NGUITools.SetActive(LoadingScoresButton, false);
            }

            if (LoadingScoresTitle != null)
            {
                LoadingScoresTitle.text = "Loading Scroes...";
            }

            if (LoadingScoresText != null)
            {
                LoadingScoresText.text = "We're loading your Facebook picture and scores. This should just take a moment!";
            }
        }

        while (WordGameSocial.isBusyResolving)
        {
            yield return null;
        }

        Debug.Log("Hiding blocker - game resolve completed.");
        if (LoadingScoresPanel)
        {
            NGUITools.SetActive(LoadingScoresPanel, false);
        }
    }
    
    /// <summary>
    /// Waits for the resolve, then shows scores only if profile data was loaded.
    /// </summary>
    private IEnumerator WaitForParseAndShowHighScores(HighScoresList li)
    {
        while (WordGameSocial.isBusyResolving)
        {
            yield return null;
        }

        if (WordGameSocial.myProfile.data != null)
        {
            Debug.Log("Level Info attempting to show high scores list.");
            StartCoroutine(li.ShowForLevel(SaveGameData.iLastLevelPlayed));
        }
    }
    IEnumerator WaitThenSetHighScores()
    {
        yield return new WaitForSeconds(1f);
        StartCoroutine(m_highScoreList.ShowForLevel(SaveGameData.iLastLevelPlayed));
    }
    //========================
    //End of AAR Screen Delegates
    //========================

    //========================
    //Shared Universal Login Success/Failure (No UI)
    //========================
    public void LoginCompleteUniversal(FBResult result)
    {
        // loggingIn is cleared before success is checked, so a failed or cancelled login also
        // restores resume handling.
        loggingIn = false;

        Debug.Log("LoginSuccessUniversal");
        NGUITools.SetActive(BlockEverythingCollider, false);

        if (!FB.IsLoggedIn)
        {
            Debug.Log("LoginSuccessUniversal: FB Failed to Log In! Abort.");
            return;
        }

        // A Parse user that isn't linked to Facebook needs a transition, which is only flagged
        // here. An already linked user gets its push installation updated now.
        if (Parse.ParseUser.CurrentUser != null && !Parse.ParseFacebookUtils.IsLinked(Parse.ParseUser.CurrentUser))
        {
            Debug.Log("LoginCompleteUniversal: User transition needed from Anonymous to Facebook.");
            WordGameSocial.userTransitionNeeded = true;
        }
        else
        {
            PushNotifications.UpdateInstallation();
        }

        // Avoids a second concurrent resolve. The blocker starts either way and waits for
        // whichever resolve is running.
        if (!WordGameSocial.isBusyResolving)
        {
            Debug.Log("LoginCompleteUniversal: Initiating ResolveOnlineGame");
            StartCoroutine(WordGameSocial.ResolveOnlineGame());
        }

        StartCoroutine(ShowBlockerWhileReolvingOnlineGame());
    }

    /// <summary>
    /// If Facebook is already logged in, no dialog opens and callWhenDone is never called.
    /// </summary>
    public void LoginClickedUniversal(FacebookDelegate callWhenDone)
    {
        if (!FB.IsLoggedIn)
        {
            loggingIn = true;
            NGUITools.SetActive(BlockEverythingCollider, true);
            WordGameSocial.InitiateFacebookLogin(callWhenDone);
        }

        // The bonus is credited when the button is pressed, whatever the later login result. The
        // saved flag limits it to one grant.
        if (!SaveGameData.bLoginFacebookBonusGiven)
        {
            //Give Coins
            Unibiller.CreditBalance("coins", 50);
            SaveGameData.bLoginFacebookBonusGiven = true;
            SaveSystem.SaveGame();
        }
    }
    //========================
    //End of Shared Universal Callbacks
    //========================

    //=========================
    //Ask for Lives Callbacks
    //=========================

    public void AskFriendsForLives()
    {
        if (FB.IsLoggedIn)
        {
            // The LifeRequestData marker is what MailScreen matches to show a send-life row on the
            // receiving friend's side.
            FB.AppRequest("Hey! I'm out of lives in this fun word game. Could you send me a life real quick?", Facebook.OGActionType.AskFor, WordGameSocial.LifeObjectId, null, null, null, WordGameSocial.LifeRequestData, "Ask for Lives", OnFacebookDoneAskingForLives);
        }
        else
        {
            LoginClickedUniversal(LoginSuccessFromLives);
        }
    }
    
    public void LoginSuccessFromLives(FBResult result)
    {
        SetupFacebookLevelIntro();
        SetupFacebookSettings();
        LoginCompleteUniversal(result);

        if (FB.IsLoggedIn)
        {
            FB.AppRequest("Could you help me out by sending me a life?", Facebook.OGActionType.AskFor, WordGameSocial.LifeObjectId, null, null, null, WordGameSocial.LifeRequestData, "Ask for Lives", OnFacebookDoneAskingForLives);

            // The blocker is raised after the request is issued. OnFacebookDoneAskingForLives
            // lowers it.
            NGUITools.SetActive(BlockEverythingCollider, true);
        }
    }

    public void OnFacebookDoneAskingForLives(FBResult result)
    {
        NGUITools.SetActive(BlockEverythingCollider, false);
    }

    //=========================
    //End of Ask for Lives Callbacks
    //=========================

    //=========================
    //Ask for Keys Callbacks
    //=========================

    public void AskFriendsForKeys()
    {
        // With 3 or more keys the world unlocks locally instead of asking friends. With 2 keys,
        // the request dialog opens.
        if (SaveGameData.m_nKeys >= 3)
        {
            //We already have enough keys to unlock, so unlock
            frontEndScript.TurnOnUnlockWorldScreen();
            frontEndScript.WorldUnlockedPopUp(2);
            NGUITools.SetActive(this.frontEndScript.UnlockScreen, false);
        }
        else
        {
            if (FB.IsLoggedIn)
            {
                // KeyRequestData is what MailScreen matches to show a send-key row on the friend's
                // side.
                FB.AppRequest("Could you help me out by sending me a key?", Facebook.OGActionType.AskFor, WordGameSocial.KeyObjectId, null, null, null, WordGameSocial.KeyRequestData, "Will you give me a key?", FacebookDialogCallback);          
            }
            else
            {
                LoginClickedUniversal(LoginSuccessFromKeys);
            }
        }
    }

    public void LoginSuccessFromKeys(FBResult result)
    {
        SetupFacebookLevelIntro();
        SetupFacebookSettings();
        LoginCompleteUniversal(result);

        if (FB.IsLoggedIn)
        {
            FB.AppRequest("Could you help me out by sending me a key?", Facebook.OGActionType.AskFor, WordGameSocial.KeyObjectId, null, null, null, WordGameSocial.KeyRequestData, "Will you give me a key?", FacebookDialogCallback);          
        }
    }

    public void FacebookDialogCallback(FBResult response)
    {
        NGUITools.SetActive(BlockEverythingCollider, false);

        Debug.Log(response.Text);
    }
    //=========================
    //End of Ask for Key Callbacks
    //=========================

    void OnApplicationPause(bool pauseStatus)
    {
        // Runs only on resume, when pauseStatus is false.
        if (!pauseStatus)
        {
            Debug.Log("Application resume from background.");

            if (!loggingIn)
            {
                PingSessionToParse();

                if (!WordGameSocial.isBusyResolving)
                {
                    StartCoroutine(WordGameSocial.ResolveOnlineGame());
                }
            }
        }
    }

    void Update()
    {
        // Polls every frame until a Parse user exists, then pings once for this run.
        if (!firstSend && Parse.ParseUser.CurrentUser != null)
        {
            PingSessionToParse();
            firstSend = true;
        }
    }

    void PingSessionToParse()
    {
        //Let's keep track of how many visits we're getting to the app by updating User's sessionCount column
        if (Parse.ParseUser.CurrentUser != null)
        {
            // A missing column is seeded with 0 so the read below has a value. The first session
            // then stores 1.
            if (!Parse.ParseUser.CurrentUser.ContainsKey("sessionCount"))
            {
                Parse.ParseUser.CurrentUser["sessionCount"] = 0;
            }

            Parse.ParseUser.CurrentUser["sessionCount"] = Parse.ParseUser.CurrentUser.Get<int>("sessionCount") + 1;
            // The save is started but not awaited, and its result is not checked.
            Parse.ParseUser.CurrentUser.SaveAsync();
        }
    }
}
