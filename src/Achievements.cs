/*
 * Wraps Google Play Games achievements behind static calls keyed by short names. Initialize must
 * run first. It fills the name-to-ID map once, activates Play Games as Unity's Social provider,
 * and signs in silently unless the stored preference says the last sign-in failed. Grant and
 * progress calls only log until a successful DoLogin sets isLoggedIn. ShowUI queues the
 * achievements screen through queuedShowAchievements when the player isn't signed in, and
 * DoLogin's callback opens it once authentication succeeds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Achievements : MonoBehaviour
{
    /// <summary>
    /// Maps the game's short names to platform achievement IDs. Only Initialize fills it, so every
    /// lookup fails before Initialize has run.
    /// </summary>
    public static IDictionary<string,string> ID = new Dictionary<string,string>();
    public static bool isLoggedIn = false;
    public static bool isInitialized = false;
    public static bool queuedShowAchievements = false;
    /// <summary>
    /// PlayerPrefs key set to 1 after a successful sign-in and 0 after a failed one. If the key is
    /// absent, Initialize signs in automatically.
    /// </summary>
    public static string autoLoginPref = "autoLogin";


    public static void Initialize()
    {
        // This guard makes Initialize run only once. A second pass would throw on the duplicate
        // keys in Dictionary.Add.
        if(isInitialized)
        {
            return;
        }
        isInitialized = true;

        ID.Add ("embarked", "ACHIEVEMENT_ID_EMBARKED");
        ID.Add ("knock_out", "ACHIEVEMENT_ID_KNOCK_OUT");
        ID.Add ("lucky_seven", "ACHIEVEMENT_ID_LUCKY_SEVEN");
        ID.Add ("bingo", "ACHIEVEMENT_ID_BINGO");
        ID.Add ("buffer", "ACHIEVEMENT_ID_BUFFER");
        ID.Add ("healer", "ACHIEVEMENT_ID_HEALER");
        ID.Add ("vampire", "ACHIEVEMENT_ID_VAMPIRE");
        ID.Add ("ice_cold", "ACHIEVEMENT_ID_ICE_COLD");
        ID.Add ("conquest", "ACHIEVEMENT_ID_CONQUEST");
        ID.Add ("remover", "ACHIEVEMENT_ID_REMOVER");
        ID.Add ("de_inker", "ACHIEVEMENT_ID_DE_INKER");
        ID.Add ("eraserator", "ACHIEVEMENT_ID_ERASERATOR");
        ID.Add ("collector", "ACHIEVEMENT_ID_COLLECTOR");
        ID.Add ("star_catcher", "ACHIEVEMENT_ID_STAR_CATCHER");
        ID.Add ("perfectionist", "ACHIEVEMENT_ID_PERFECTIONIST");
			
        // Create client configuration
        GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder()
            .Build();

        // Enable debugging output (recommended)
        GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;

        // Initialize and activate the platform
        GooglePlayGames.PlayGamesPlatform.Activate();

        // Defaults to true, so a fresh install tries to sign in on its first start.
        bool autoLogin = true;
        if (PlayerPrefs.HasKey(autoLoginPref))
        {
            autoLogin = PlayerPrefs.GetInt(autoLoginPref) == 1;
        }

        if (autoLogin)
        {
            // Silent sign-in attempt at startup, with no queued UI request.
            DoLogin(false);
        }
    }

    public static void GrantAchievement(string name)
    {
        if(!isLoggedIn)
        {
            Debug.Log("Cannot grant achievement "+name+" when not logged in.");
            return;
        }
        
        if(!ID.ContainsKey(name))
        {
            Debug.Log("Couldn't find ID for achievement "+name);
            return;
        }

        // 100.0f reports the achievement as fully complete.
        Social.ReportProgress(ID[name], 100.0f, (bool success) => {	
            if (success)
            {
                Debug.Log("Granted achievement: "+name);
            }
            else
            {
                Debug.Log("Failed to grant achievement: "+name);
            }												
        });									
    }

    public static void UpdateAchievementProgress(string name, float progress)
    {
        if (!isLoggedIn)
        {
            Debug.Log("Cannot update achievement progress for "+name+" when not logged in.");
            return;
        }
        
        if(!ID.ContainsKey(name))
        {
            Debug.Log("Couldn't find ID for achievement "+name);
            return;
        }

        

        // Progress is passed straight through as a percentage. For example, 3 of 7 steps must be
        // given as about 42.9, not 0.43.
        Social.ReportProgress(ID[name], (double)progress, (bool success) => {	
            if (success)
            {
                Debug.Log("Progress on achievement: "+name+" - "+progress.ToString());
            }
            else
            {
                Debug.Log("Failed to progress achievement: "+name);
            }												
        });
        
    }

    public static void ShowUI()
    {
        if (!isLoggedIn)
        {
            // Remembers the request so DoLogin's success callback opens the UI, which is then
            // logged in.
            queuedShowAchievements = true;
            DoLogin(true);
            return;
        }

        Social.ShowAchievementsUI();
    }

    public static void DoLogin(bool showDialogIfNotConnected)
    {
        // When offline, returns without calling back. queuedShowAchievements stays set, so a later
        // successful sign-in still opens the UI.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

        Social.localUser.Authenticate ((bool success) => {
            if (success) {
                isLoggedIn = true;
                PlayerPrefs.SetInt(autoLoginPref, 1);
                Debug.Log ("Achievements: Local user authenticated.");
                if ( queuedShowAchievements )
                {
                    queuedShowAchievements = false;
                    ShowUI();
                }
            } else {
                Debug.Log ("Achievements: Local user faied to authenticate.");
                // A failed sign-in turns off automatic sign-in for later starts. Only an explicit
                // ShowUI will try again.
                PlayerPrefs.SetInt(autoLoginPref, 0);
                if ( queuedShowAchievements )
                {
                    queuedShowAchievements = false;
                }
            }
        });
    }
}
