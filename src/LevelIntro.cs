/*
 * Runs the level intro panel on the map. ShowScreen opens it for the pressed level button and
 * plays the intro animation. It then fills in the level number, the round timer, the Facebook high
 * scores, the enemy previews, the best score and the stars. The enemy previews come from the first
 * wave of world 0's entry for that level, laid out for one, two or three enemies, with a coin
 * marker on each enemy whose SaveGameData preview flag is still unset. The EnemyNInfoScreenGo
 * handlers read the lvlInfo that ShowScreen cached, so ShowScreen must run first; they set the
 * preview flag, hide the matching markers, trigger the coin reward and open the enemy info screen.
 * ExitLevelIntro plays the animation backwards and then hides the panel, and it and the handlers
 * switch frontEnd's screen state flags.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// All public fields are scene references assigned in the inspector; the methods use them directly,
/// so each one that is used must be set, and li is the only one tested before use.
/// </summary>
public class LevelIntro : MonoBehaviour
{
    // level intro
    public UIPanel pan_LevelIntro;

    // full stars
    public UISprite s_FullStar1;
    /// <summary>
    /// Each full star pairs with the empty star in the same position, and every star branch in
    /// ShowScreen sets the two members of a pair to opposite states.
    /// </summary>
    public UISprite s_FullStar2;
    public UISprite s_FullStar3;

    // empty stars
    public UISprite s_EmptyStar1;
    public UISprite s_EmptyStar2;
    public UISprite s_EmptyStar3;

    // IntroLevelLabel
    public UILabel IntroLevelLabel;

    // BestScore goes here
    public Transform BestScoreTransform;
    /// <summary>
    /// Filled only when the saved score for the level is above zero, using the "n0" format with
    /// group separators, so 12345 reads 12,345 under an English culture.
    /// </summary>
    public UILabel BestScoreString;

    // Enemy Sprites
    public UISprite sprite_IntroEnemy1;
    /// <summary>
    /// Five preview slots: slots 1-3 form the three-enemy layout, slot 2 alone is the single-enemy
    /// layout, and slots 4-5 are the two-enemy layout; the sprite, its Enemy object and its
    /// coinBonus marker share the same number.
    /// </summary>
    public UISprite sprite_IntroEnemy2;
    public UISprite sprite_IntroEnemy3;
    public UISprite sprite_IntroEnemy4;
    public UISprite sprite_IntroEnemy5;

    /// <summary>
    /// Shown together with ClockSprite only for level numbers 3 and above.
    /// </summary>
    public UILabel LevelRoundTime;
    public UISprite ClockSprite;

    /// <summary>
    /// These are the containers switched on per layout; ShowScreen turns all five off before
    /// choosing one, so the previous level's layout does not linger.
    /// </summary>
    public GameObject Enemy1;
    public GameObject Enemy2;
    public GameObject Enemy3;
    public GameObject Enemy4;
    public GameObject Enemy5;

    // intro transform
    public Transform IntroTransform;

    // other fun activities
    public EnemyInfoScreen enemyInfoScreen;
    /// <summary>
    /// Supplies the level number from the pressed button and holds the InLevelIntro, InMap and
    /// InEnemyInfo flags that this class switches.
    /// </summary>
    public FrontEndUI frontEnd;

    // Enemy Atlases
    public UIAtlas DummyAtlas;
    public UIAtlas World_1_Character_Atlas;
    public UIAtlas World_2_Character_Atlas;
    public UIAtlas World_3_Character_Atlas;
    public UIAtlas World_4_Character_Atlas;
    public UIAtlas World_5_Character_Atlas;
    public UIAtlas World_6_Character_Atlas;

    // Facebook
    public GameObject FacebookProfiles;
    public GameObject FacebookLogin;

    /// <summary>
    /// Optional: when it is unassigned, ShowScreen skips the high scores list.
    /// </summary>
    public HighScoresList li;

    // Facebook Coin Bonuses
    public GameObject FacebookLoginCoinBonus;
    /// <summary>
    /// Markers for unclaimed preview coins, numbered to match the enemy slots; a marker is shown
    /// only while that enemy's preview flag is unset.
    /// </summary>
    public GameObject coinBonus_1;
    public GameObject coinBonus_2;
    public GameObject coinBonus_3;
    public GameObject coinBonus_4;
    public GameObject coinBonus_5;

    // Scroodle Tap Me Labels
    public GameObject newScroodleLabel_1;
    /// <summary>
    /// Tap-me hints: _1 goes with the single-enemy layout, _2a with the two-enemy layout and _3a
    /// with the three-enemy layout, and each is shown only when the first enemy has not been
    /// previewed.
    /// </summary>
    public GameObject newScroodleLabel_2a;
    public GameObject newScroodleLabel_3a;

	/// <summary>
	/// Must be assigned, because ShowScreen calls it before any level data is read.
	/// </summary>
	public FacebookRemote m_facebookRemote = null;

    // ------------------------------------------------
    // ------------------------------------------------
    private LevelInfo lvlInfo;

    // ------------------------------------------------
    // ------------------------------------------------
    public void ShowScreen(GameObject ButtonObj)
    {
        // Builds the whole intro for the level whose number ButtonObj carries. The order matters:
        // the level number is read before anything that uses it, and LevelLibrary is loaded before
        // its data is indexed.
        Debug.Log("[High Scores] Show Screen.");

        NGUITools.SetActive(pan_LevelIntro.gameObject, true);

        m_facebookRemote.SetupFacebookLevelIntro();

        // set up the animation
        IntroTransform.GetComponent<Animation>()["LevelIntroAnimation"].speed = 1.0f;
	    // The speed of 1 set just above undoes the -1 that ExitLevelIntroGo leaves behind; without
	    // that reset, reopening the intro would play it backwards.
	    IntroTransform.GetComponent<Animation>().Play("LevelIntroAnimation");

	    // The button's numbered info is the level number, which also becomes
	    // PersistentData.iCurrentLevel and indexes both the level table and
	    // SaveGameData.LevelScores below.
	    frontEnd.iIntroLevelNumber = frontEnd.GetNumberedInfoOfButton(ButtonObj).info;

	    // set the current level to this
	    PersistentData.iCurrentLevel = frontEnd.iIntroLevelNumber;

        // Levels below 3 have no round timer: level 2 hides the clock and the time, while level 3
        // shows PersistentData.LevelRoundTime(3).
        if(frontEnd.iIntroLevelNumber < 3)
        {
            NGUITools.SetActive(ClockSprite.gameObject, false);
            NGUITools.SetActive(LevelRoundTime.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(ClockSprite.gameObject, true);
            NGUITools.SetActive(LevelRoundTime.gameObject, true);
            LevelRoundTime.text = PersistentData.LevelRoundTime(frontEnd.iIntroLevelNumber).ToString();
        }




        // if facebook is logged in show down the friends and your high score
        if( li && FB.IsLoggedIn && WordGameSocial.myProfile != null
            && WordGameSocial.myProfile.id != null
            && WordGameSocial.myProfile.id != String.Empty )
        {
			// Reached only when li is assigned, Facebook is logged in and the profile id is
			// neither null nor empty; ShowForLevel runs as a coroutine started on this component.
			Debug.Log("[High Scores] Level Info attempting to show high scores list.");
			StartCoroutine(li.ShowForLevel(frontEnd.iIntroLevelNumber));
		}else if( li && FB.IsLoggedIn ){
		    // Logged in without a usable profile id: the case is only logged and the list is not
		    // touched.
		    Debug.Log("[High Scores] High scores list cannot be shown even though Facebook logged in.. (WordGameSocial.myProfile.id == null or empty");
		}

        // setup the levelintro label
        IntroLevelLabel.text = "LEVEL " + frontEnd.iIntroLevelNumber.ToString();

        // if the library is not loaded, then initialize it
        if (!LevelLibrary.IsLoaded())
            LevelLibrary.Initialize();

        // fill out our enemies
        NGUITools.SetActive(Enemy1, false);
        // The enemy containers, coin markers and tap labels are all cleared first, so the branches
        // below only have to switch on what this level needs.
        NGUITools.SetActive(Enemy2, false);
        NGUITools.SetActive(Enemy3, false);
        NGUITools.SetActive(Enemy4, false);
        NGUITools.SetActive(Enemy5, false);

        // Always world 0, indexed by level number, and it relies on LevelLibrary having been
        // loaded by the lines just above.
        lvlInfo = LevelLibrary.GetWorldInfo(0).levels[frontEnd.iIntroLevelNumber];

        NGUITools.SetActive(coinBonus_1, false);
        NGUITools.SetActive(coinBonus_2, false);
        NGUITools.SetActive(coinBonus_3, false);
        NGUITools.SetActive(coinBonus_4, false);
        NGUITools.SetActive(coinBonus_5, false);

        TurnOffScroodleTapMeLabels();

        // Only single-wave levels get previews, taken from wave 0; a level with more waves, or a
        // first wave with other than 1-3 enemies, leaves every Enemy object off.
        if(lvlInfo.waves.Count <= 1)
        {
            if (lvlInfo.waves[0].enemies.Count == 1)
            {
                // A single enemy reuses slot 2, which Enemy2InfoScreenGo covers through its
                // one-enemy branch. IsEnemyPreviewed is always passed false in ShowScreen, so
                // opening the intro never sets a flag, and a name it does not know counts as
                // previewed and gets no marker.
                NGUITools.SetActive(Enemy2.gameObject, true);

                // A name that GetEnemyTexture does not list yields an empty sprite name.
                sprite_IntroEnemy2.spriteName = GetEnemyTexture(lvlInfo.waves[0].enemies[0].name);

                // show the coin bonus
                if (IsEnemyPreviewed(lvlInfo.waves[0].enemies[0].name, false) == false) { NGUITools.SetActive(coinBonus_2, true); NGUITools.SetActive(newScroodleLabel_1, true); }
            }
            else if (lvlInfo.waves[0].enemies.Count == 2)
            {
                // Two enemies use slots 4 and 5, and only the first one's flag decides the tap
                // label.
                NGUITools.SetActive(Enemy4.gameObject, true);
                NGUITools.SetActive(Enemy5.gameObject, true);

                sprite_IntroEnemy4.spriteName = GetEnemyTexture(lvlInfo.waves[0].enemies[0].name);
                sprite_IntroEnemy5.spriteName = GetEnemyTexture(lvlInfo.waves[0].enemies[1].name);

                // show the coin bonus
                if (IsEnemyPreviewed(lvlInfo.waves[0].enemies[0].name, false) == false) { NGUITools.SetActive(coinBonus_4, true); NGUITools.SetActive(newScroodleLabel_2a, true); }
                if (IsEnemyPreviewed(lvlInfo.waves[0].enemies[1].name, false) == false) { NGUITools.SetActive(coinBonus_5, true); }
            }
            else if (lvlInfo.waves[0].enemies.Count == 3)
            {
                NGUITools.SetActive(Enemy1, true);
                NGUITools.SetActive(Enemy2, true);
                NGUITools.SetActive(Enemy3, true);

                // Three enemies use slots 1-3 in wave order.
                sprite_IntroEnemy1.spriteName = GetEnemyTexture(lvlInfo.waves[0].enemies[0].name);
                sprite_IntroEnemy2.spriteName = GetEnemyTexture(lvlInfo.waves[0].enemies[1].name);
                sprite_IntroEnemy3.spriteName = GetEnemyTexture(lvlInfo.waves[0].enemies[2].name);

                // show the coin bonus
                if (IsEnemyPreviewed(lvlInfo.waves[0].enemies[0].name, false) == false) { NGUITools.SetActive(coinBonus_1, true); NGUITools.SetActive(newScroodleLabel_3a, true); }
                // A repeated enemy name shows a marker in each of its slots; the info handlers
                // clear the duplicates once the shared flag is set.
                if (IsEnemyPreviewed(lvlInfo.waves[0].enemies[1].name, false) == false) { NGUITools.SetActive(coinBonus_2, true); }
                if (IsEnemyPreviewed(lvlInfo.waves[0].enemies[2].name, false) == false) { NGUITools.SetActive(coinBonus_3, true); }
            }
        }
        else
        {
            // Multi-wave levels: Enemy1 is already off from the reset above, so no preview
            // appears.
            NGUITools.SetActive(Enemy1, false);
        }

        // The best score is indexed by level number, the same way as the level table.
        int waveScore = SaveGameData.LevelScores[frontEnd.iIntroLevelNumber];

        // no best score, so we don't bother with stars either!
        if (waveScore <= 0)
        {
            // A zero or negative score counts as no result, so the best score is hidden and all
            // three stars start empty.
            NGUITools.SetActive(BestScoreTransform.gameObject, false);

            // show only empty stars
            NGUITools.SetActive(s_EmptyStar1.gameObject, true);
            NGUITools.SetActive(s_EmptyStar2.gameObject, true);
            NGUITools.SetActive(s_EmptyStar3.gameObject, true);
            NGUITools.SetActive(s_FullStar1.gameObject, false);
            NGUITools.SetActive(s_FullStar2.gameObject, false);
            NGUITools.SetActive(s_FullStar3.gameObject, false);
        }
        else
        {
            // Stars are not set here; the level button section below sets them.
            NGUITools.SetActive(BestScoreTransform.gameObject, true);

            // we have a BEST SCORE, so do all the stars
            BestScoreString.text = waveScore.ToString("n0");
        }

		// The LevelButton may sit on the pressed object or on its parent, and only these two
		// places are checked.
		LevelButton levelButton = ButtonObj.gameObject.GetComponent<LevelButton>();
		if( levelButton == null ){
			levelButton =	ButtonObj.transform.parent.gameObject.GetComponent<LevelButton>();
		}
        // Without a LevelButton the method returns here, after the best score and enemy previews
        // have already been applied.
        if ( !levelButton ){
			Debug.Log("[High Scores] Couldn't locate level button. Aborting stars.");
			return;
		}

        // The star count comes from the button rather than from waveScore, and it is applied even
        // after the empty-stars branch above; iStars 2, for example, shows full stars 1-2 and
        // empty star 3. Other values change no star here.
        if (levelButton.iStars == 1)
        {
            NGUITools.SetActive(s_EmptyStar1.gameObject, false);
            NGUITools.SetActive(s_EmptyStar2.gameObject, true);
            NGUITools.SetActive(s_EmptyStar3.gameObject, true);
            NGUITools.SetActive(s_FullStar1.gameObject, true);
            NGUITools.SetActive(s_FullStar2.gameObject, false);
            NGUITools.SetActive(s_FullStar3.gameObject, false);
        }
        else if (levelButton.iStars == 2)
        {
            NGUITools.SetActive(s_EmptyStar1.gameObject, false);
            NGUITools.SetActive(s_EmptyStar2.gameObject, false);
            NGUITools.SetActive(s_EmptyStar3.gameObject, true);
            NGUITools.SetActive(s_FullStar1.gameObject, true);
            NGUITools.SetActive(s_FullStar2.gameObject, true);
            NGUITools.SetActive(s_FullStar3.gameObject, false);
        }
        else if (levelButton.iStars == 3)
        {
            NGUITools.SetActive(s_EmptyStar1.gameObject, false);
            NGUITools.SetActive(s_EmptyStar2.gameObject, false);
            NGUITools.SetActive(s_EmptyStar3.gameObject, false);
            NGUITools.SetActive(s_FullStar1.gameObject, true);
            NGUITools.SetActive(s_FullStar2.gameObject, true);
            NGUITools.SetActive(s_FullStar3.gameObject, true);
        }
    }

    // ------------------------------------------------
    // ------------------------------------------------
    public bool IsEnemyPreviewed(string EnemyName, bool bMakeNoLongerNew)
    {
        // Reads, and optionally sets, the enemy's preview flag in SaveGameData, returning the flag
        // as it was before any change. The first call with bMakeNoLongerNew true therefore returns
        // false and every later call returns true, while calls with false never change a flag.
        // Names are compared exactly and are case-sensitive.
        if (EnemyName == "slug")
        {
            if (SaveGameData.bSlugPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bSlugPreviewed = true; } return false; }
        }
        else if (EnemyName == "lightningbolt")
        {
            if (SaveGameData.bLightningBoltPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bLightningBoltPreviewed = true; } return false; }
        }
        else if (EnemyName == "blob")
        {
            if (SaveGameData.bBlobPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bBlobPreviewed = true; } return false; }
        }
        else if (EnemyName == "healer")
        {
            if (SaveGameData.bHealerPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bHealerPreviewed = true; } return false; }
        }
        else if (EnemyName == "magicmirror")
        {
            if (SaveGameData.bMagicMirrorPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bMagicMirrorPreviewed = true; } return false; }
        }
        else if (EnemyName == "bat")
        {
            // Same logic as the branches above, written with a return in each inner arm.
            if (SaveGameData.bBatPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bBatPreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "octopus")
        {
            if (SaveGameData.bOctopusPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bOctopusPreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "basic")
        {
            if (SaveGameData.bBasicPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bBasicPreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "clock")
        {
            if (SaveGameData.bClockPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bClockPreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "multieye")
        {
            if (SaveGameData.bMultieyePreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bMultieyePreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "tentacle")
        {
            if (SaveGameData.bTentaclePreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bTentaclePreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "pig")
        {
            if (SaveGameData.bPigPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bPigPreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "grimreaper")
        {
            if (SaveGameData.bGrimReaperPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bGrimReaperPreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "vampire")
        {
            if (SaveGameData.bVampirePreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bVampirePreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "spikeyshell")
        {
            if (SaveGameData.bSpikeyShellPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bSpikeyShellPreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "ghost")
        {
            if (SaveGameData.bGhostPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bGhostPreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "ghost_red")
        {
            if (SaveGameData.bGhostRedPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bGhostRedPreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "ghost_green")
        {
            if (SaveGameData.bGhostGreenPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bGhostGreenPreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "ghost_queen")
        {
            if (SaveGameData.bGhostQueenPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bGhostQueenPreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "wolf")
        {
            if (SaveGameData.bWolfPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bWolfPreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "strongeraser")
        {
            if (SaveGameData.bStrongEraserPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bStrongEraserPreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "smarteraser")
        {
            if (SaveGameData.bSmartEraserPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bSmartEraserPreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "stapler")
        {
            if (SaveGameData.bStaplerPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bStaplerPreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "rolodex")
        {
            if (SaveGameData.bRolodexPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bRolodexPreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "frog")
        {
            if (SaveGameData.bFrogPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bFrogPreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "jiggler")
        {
            if (SaveGameData.bJigglerPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bJigglerPreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "strongcupcake")
        {
            if (SaveGameData.bStrongCupcakePreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bStrongCupcakePreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "smartcupcake")
        {
            if (SaveGameData.bSmartCupcakePreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bSmartCupcakePreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "baker")
        {
            if (SaveGameData.bBakerPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bBakerPreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "jigpire")
        {
            if (SaveGameData.bJigpirePreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bJigpirePreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "superfairy")
        {
            if (SaveGameData.bSuperFairyPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bSuperFairyPreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "superoctopus")
        {
            if (SaveGameData.bSuperOctopusPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bSuperOctopusPreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "superblinker")
        {
            if (SaveGameData.bSuperBlinkerPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bSuperBlinkerPreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "fastreaper")
        {
            if (SaveGameData.bFastReaperPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bFastReaperPreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "notecard")
        {
            if (SaveGameData.bNoteCardPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bNoteCardPreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "postit_yellow")
        {
            if (SaveGameData.bPostItYellowPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bPostItYellowPreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "postit_green")
        {
            if (SaveGameData.bPostItGreenPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bPostItGreenPreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "superclock")
        {
            if (SaveGameData.bSuperClockPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bSuperClockPreviewed = true; return false; } else { return false; } }
        }
        else if (EnemyName == "letterreaper")
        {
            if (SaveGameData.bLetterReaperPreviewed == true) { return true; }
            else { if (bMakeNoLongerNew) { SaveGameData.bLetterReaperPreviewed = true; return false; } else { return false; } }
        }
        // Reached for any name without a branch, including supertentacle and lettereraser, which
        // GetEnemyTexture does list; those enemies therefore never show a coin marker.
        return true;
    }
    // ------------------------------------------------
    // ------------------------------------------------
    public string GetEnemyTexture(string EnemyName)
    {
        // Maps a level's enemy name to a sprite name with exact, case-sensitive comparison, and
        // any unlisted name yields String.Empty. Several sprite names differ from the enemy name:
        // healer maps to enemy_fairy_256x256, and basic and lettereraser share
        // enemy_eraser_256x256.
        if (EnemyName == "slug") { return "enemy_slug_256x256"; }
        else if (EnemyName == "lightningbolt") { return "enemy_lightningbolt_256x256"; }
        else if (EnemyName == "superfairy") { return "enemy_superhealer_256x256"; }
        else if (EnemyName == "blob") { return "enemy_blob_256x256"; }
        else if (EnemyName == "superoctopus") { return "enemy_superoctopus_256x256"; }
        else if (EnemyName == "multieye") { return "enemy_multiey_256x256"; }
        else if (EnemyName == "superblinker") { return "enemy_supermulti-eye_256x256"; }
        else if (EnemyName == "healer") { return "enemy_fairy_256x256"; }
        else if (EnemyName == "magicmirror") { return "enemy_magicmirror_256x256"; }
        else if (EnemyName == "bat") { return "enemy_bat_256x256"; }
        else if (EnemyName == "octopus") { return "enemy_octopus_256x256"; }
        else if (EnemyName == "basic") { return "enemy_eraser_256x256"; }
        else if (EnemyName == "clock") { return "enemy_clock_256x256"; }
        else if (EnemyName == "superclock") { return "enemy_superclock_256x256"; }
        else if (EnemyName == "tentacle") { return "enemy_tentacle_256x256"; }
        else if (EnemyName == "supertentacle") { return "enemy_tentacleblue_256x256"; }
        else if (EnemyName == "pig") { return "enemy_pig_256x256"; }
        else if (EnemyName == "grimreaper") { return "enemy_grimreaper_256x256"; }
        else if (EnemyName == "fastreaper") { return "enemy_fastreaper_256x256"; }
        else if (EnemyName == "letterreaper") { return "enemy_letterreaper_256x256"; }
        else if (EnemyName == "vampire") { return "enemy_vampire_256x256"; }
        else if (EnemyName == "spikeyshell") { return "enemy_spikeyshell_256x256"; }
        else if (EnemyName == "ghost") { return "enemy_ghost_256x256"; }
        else if (EnemyName == "ghost_red") { return "enemy_ghostred_256x256"; }
        else if (EnemyName == "ghost_green") { return "enemy_ghostgreen_256x256"; }
        else if (EnemyName == "ghost_queen") { return "enemy_ghostqueen_256x256"; }
        else if (EnemyName == "wolf") { return "enemy_bigbadwolf_256x256"; }
        else if (EnemyName == "strongeraser") { return "enemy_eraser_blue_256x256"; }
        else if (EnemyName == "smarteraser") { return "enemy_eraser_green_256x256"; }
        else if (EnemyName == "lettereraser") { return "enemy_eraser_256x256"; }
        else if (EnemyName == "stapler") { return "enemy_stapler_256x256"; }
        else if (EnemyName == "rolodex") { return "enemy_rolodex_256x256"; }
        else if (EnemyName == "frog") { return "enemy_frogprince_256x256"; }
        else if (EnemyName == "jiggler") { return "enemy_jello_256x256"; }
        else if (EnemyName == "strongcupcake") { return "enemy_cupcake_blue_256x256"; }
        else if (EnemyName == "smartcupcake") { return "enemy_cupcake_green_256x256"; }
        else if (EnemyName == "baker") { return "enemy_chef_256x256"; }
        else if (EnemyName == "jigpire") { return "enemy_jigpire_256x256"; }
        else if (EnemyName == "postit_green") { return "enemy_postitgreen_256x256"; }
        else if (EnemyName == "postit_yellow") { return "enemy_postityellow_256x256"; }
        else if (EnemyName == "notecard") { return "enemy_notecard_256x256"; }
        else { return String.Empty; }
    }
    // ------------------------------------------------
    // ------------------------------------------------
    public void Enemy1InfoScreenGo()
    {
        // Uses the lvlInfo from the last ShowScreen call, so the intro must have been shown first.
        // The state flags switch before the info screen opens.
        frontEnd.InEnemyInfo = true;
        frontEnd.InLevelIntro = false;

        // add the coins!
        if (IsEnemyPreviewed(lvlInfo.waves[0].enemies[0].name, true) == false)
        {
            // Passing true sets the flag, so this branch runs only the first time enemy 0 is
            // opened. Enemy 0's marker is slot 1 in the three-enemy layout or slot 4 in the
            // two-enemy layout, so both are hidden.
            NGUITools.SetActive(coinBonus_1, false);
            NGUITools.SetActive(coinBonus_4, false);
            TurnOffScroodleTapMeLabels();
            // Called once for each newly previewed enemy name, because the flag set above blocks
            // repeat claims.
            frontEnd.ActivateCoinRewardCongrats();

            // If enemy 1 has the same name, its flag is now set as well, so its markers in slot 2
            // or slot 5 are hidden to match; enemies [bat, bat] clear slots 4 and 5 with one tap.
            if (lvlInfo.waves[0].enemies.Count > 1 && lvlInfo.waves[0].enemies[0].name == lvlInfo.waves[0].enemies[1].name)
            {
                NGUITools.SetActive(coinBonus_2, false);
                NGUITools.SetActive(coinBonus_5, false);
            }
            // The same rule applies to a third enemy with the same name, whose marker is slot 3.
            if (lvlInfo.waves[0].enemies.Count > 2 && lvlInfo.waves[0].enemies[0].name == lvlInfo.waves[0].enemies[2].name)
            {
                NGUITools.SetActive(coinBonus_3, false);
            }
        }
        // Saves whether or not a flag changed.
        SaveSystem.SaveGame();

        // go for it!
        enemyInfoScreen.MonsterInfoPressed(0, lvlInfo);
    }
    // ------------------------------------------------
    // ------------------------------------------------
    public void Enemy2InfoScreenGo()
    {
        frontEnd.InEnemyInfo = true;
        frontEnd.InLevelIntro = false;

        ////////////////////////////////
        // add the coins!
        if(lvlInfo.waves[0].enemies.Count > 1)
        { 
            // Index 1 exists only with two or more enemies, and its marker is slot 2 in the
            // three-enemy layout or slot 5 in the two-enemy layout.
            if (IsEnemyPreviewed(lvlInfo.waves[0].enemies[1].name, true) == false)
            {
                NGUITools.SetActive(coinBonus_2, false);
                NGUITools.SetActive(coinBonus_5, false);
                TurnOffScroodleTapMeLabels();
                frontEnd.ActivateCoinRewardCongrats();

                // When the name matches enemy 0, that enemy's markers in slot 1 or slot 4 are
                // hidden too, because they share the flag just set.
                if (lvlInfo.waves[0].enemies[1].name == lvlInfo.waves[0].enemies[0].name)
                {
                    NGUITools.SetActive(coinBonus_1, false);
                    NGUITools.SetActive(coinBonus_4, false);
                }
                if (lvlInfo.waves[0].enemies.Count > 2 && lvlInfo.waves[0].enemies[1].name == lvlInfo.waves[0].enemies[2].name)
                {
                    NGUITools.SetActive(coinBonus_3, false);
                }
            }
        }
        else // only 1 enemy, so that's it
        {
            // The one-enemy layout shows enemy 0 in slot 2, so slot 2's marker is the one cleared.
            if (IsEnemyPreviewed(lvlInfo.waves[0].enemies[0].name, true) == false)
            {
                NGUITools.SetActive(coinBonus_2, false);
                TurnOffScroodleTapMeLabels();
                frontEnd.ActivateCoinRewardCongrats();
            }
        }

        ////////////////////////////////
        // go for it!
        enemyInfoScreen.MonsterInfoPressed(1, lvlInfo);
    }
    // ------------------------------------------------
    // ------------------------------------------------
    public void Enemy3InfoScreenGo()
    {
        // Only the three-enemy layout switches Enemy3 on, so index 2 is expected to exist here.
        frontEnd.InEnemyInfo = true;
        frontEnd.InLevelIntro = false;

        // add the coins!
        if (IsEnemyPreviewed(lvlInfo.waves[0].enemies[2].name, true) == false)
        {
            // Slot 3 is enemy 2's only marker, and a duplicate name in slot 1 or slot 2 is cleared
            // below because the flag is shared.
            NGUITools.SetActive(coinBonus_3, false);
            TurnOffScroodleTapMeLabels();
            frontEnd.ActivateCoinRewardCongrats();

            if (lvlInfo.waves[0].enemies[2].name == lvlInfo.waves[0].enemies[0].name)
            {
                NGUITools.SetActive(coinBonus_1, false);
            }
            if (lvlInfo.waves[0].enemies[2].name == lvlInfo.waves[0].enemies[1].name)
            {
                NGUITools.SetActive(coinBonus_2, false);
            }
        }

        // go for it!
        enemyInfoScreen.MonsterInfoPressed(2, lvlInfo);
    }
    // ------------------------------------------------
    // ------------------------------------------------
    public void ExitLevelIntro()
    {
        // Starts the reverse animation as a coroutine on this component, and the panel is hidden
        // only after the wait inside it.
        StartCoroutine( ExitLevelIntroGo() );
    }	
	// ------------------------------------------------
	// ------------------------------------------------
    public IEnumerator ExitLevelIntroGo()
    {
        // The state flags switch at once, before the animation ends.
        frontEnd.InLevelIntro = false;
        frontEnd.InMap = true;

        // play the animation in reverse
        IntroTransform.GetComponent<Animation>()["LevelIntroAnimation"].speed = -1.0f;
        // With speed -1 and the time set to the clip's length, the clip runs backwards toward 0,
        // so a 0.5 s clip plays in reverse over 0.5 s.
        IntroTransform.GetComponent<Animation>()["LevelIntroAnimation"].time = IntroTransform.GetComponent<Animation>()["LevelIntroAnimation"].length;
        IntroTransform.GetComponent<Animation>().Play("LevelIntroAnimation");

        // Waits for the time the state reports after Play, which was set above to the clip length,
        // so the reverse run can finish before the panel is hidden.
        yield return new WaitForSeconds(IntroTransform.GetComponent<Animation>()["LevelIntroAnimation"].time);

        NGUITools.SetActive(pan_LevelIntro.gameObject, false);
    }
    // ------------------------------------------------
    // ------------------------------------------------
    public void TurnOffScroodleTapMeLabels()
    {
        // Hides all three tap-me labels whichever layout showed one; ShowScreen calls it before
        // its setup, and the handlers call it once a coin is claimed.
        NGUITools.SetActive(newScroodleLabel_1, false);
        NGUITools.SetActive(newScroodleLabel_2a, false);
        NGUITools.SetActive(newScroodleLabel_3a, false);
    }
    // ------------------------------------------------
    // ------------------------------------------------
}
