/*
 * Title screen controller that loads the save data on start and, once FB.IsInitialized is true,
 * asks FacebookRemote to set up the screen. Until then Update returns early, so Escape is not
 * read. Tapping plays a hurt animation and a snare sound; the start button plays an attack
 * animation while a coroutine picks the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class TitleScreen : MonoBehaviour
{
    public Animator TapGuyAnimator;
    public bool InTitleScreen = true;
    public GameObject FacebookElement1;
    public GameObject FacebookElement2;
    public GameObject CoinBonusElement;
    public AudioSource Snare;
    public FacebookRemote m_FacebookRemote;
    private bool isScreenSetup;
    public TitleScreen()
    {
    }
    public void Start()
    {
        SaveSystem.LoadGame();
        TapGuyAnimator.SetBool("Alive", true);
    }
    void Update()
    {
        if (!isScreenSetup)
        {
            if (!FB.IsInitialized)
            {
                return;
            }
            else
            {
                m_FacebookRemote.SetupFacebookTitleScreen();
                isScreenSetup = true;
                // After setup InTitleScreen is false, so Escape quits only once
                // SaveGameData.bLoginFacebookBonusGiven is true and otherwise does nothing.
                InTitleScreen = false;
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!InTitleScreen)
            {
                if (SaveGameData.bLoginFacebookBonusGiven)
                {
                    Application.Quit();
                }
            }
            else
            {
                Application.Quit();
            }
            return;
        }
    }
    public void TapGuy()
    {
        TapGuyAnimator.SetBool("Hurt", true);
        Snare.Play();
    }
    public void StartButton()
    {
        TapGuyAnimator.SetBool("Attack", true);
        StartCoroutine(LoadNewLevel());
    }
    /// <summary>
    /// After 0.1 s, a player with no level completed is saved with level 1 as the last played and
    /// sent straight into ladder level 1; everyone else goes to NewFrontEnd.
    /// </summary>
    private IEnumerator LoadNewLevel()
    {
        yield return new WaitForSeconds(0.1f);
        if (SaveGameData.iMaxLevelCompleted < 1)
        {
            SaveGameData.iLastLevelPlayed = 1;
            SaveSystem.SaveGame();
            LevelSetup.vSetupForPlayerLevel(LevelSetup.LevelType.ladder, 1, PersistentData.m_nPlayerLevel);
            Application.LoadLevel("Level_Dynamic");
        }
        else
        {
            Application.LoadLevel("NewFrontEnd");
        }
    }
}
