/*
 * Holds a pending level load in static fields. LoadLevel records a scene name or index and starts
 * a screen fade-out. Update on the scene's GameSystem instance waits for the fade to end, unpauses
 * and then loads the scene. Start clears that request in each new scene, fades in and sets up
 * menus for the front end or for a play level.
 */
using UnityEngine;


public class GameSystem : MonoBehaviour {
	private static string m_szNextLevel;
	/// <summary>
	/// -1 means the load goes by the name in m_szNextLevel instead.
	/// </summary>
	private static int m_nNextLevelIndex = -1;
	private static bool m_bLoadNextLevel;
	private static bool m_bGamePlayPaused;

	private static bool m_bNetworkSession;
	public static bool bIsLoadingLevel()
	{
		return m_bLoadNextLevel;
	}


	// Use this for initialization
	void Start () {
		m_szNextLevel	= null;
		m_bLoadNextLevel	= false;
		m_nNextLevelIndex = -1;

		Overlay.instance.vScreenFadeIn( 0.5f );

		switch(Application.loadedLevelName)
		{
		case "NewFrontEnd":
			Overlay.instance.vRenderHUD( false );
			MenuController.instance.vSetupFrontEnd();
			break;
		default:
			//a real level
			MenuController.instance.vSetupInGame();
			break;
		}
	}

	public static void RestartLevel()
	{
		Application.LoadLevel(Application.loadedLevel);
	}

	public static void LoadLevel( string szNextLevel )
	{
		m_szNextLevel		= szNextLevel;
		m_nNextLevelIndex	= -1;
		m_bLoadNextLevel	= true;
		// The named load saves the game first and uses a longer 2 second fade; the index load does
		// neither.
		SaveSystem.SaveGame();
		Overlay.instance.vScreenFadeOut( 2f );
	}

	public static void LoadLevel( int nLevelIndex )
	{
		// Index 2 sets up ladder level data for the player's current level before the load.
		if(nLevelIndex == 2) //Hard coded for ladder
		{
			LevelSetup.vSetupForPlayerLevel(LevelSetup.LevelType.ladder, 0, PersistentData.m_nPlayerLevel );
		}
		m_szNextLevel		= null;
		m_nNextLevelIndex	= nLevelIndex;
		m_bLoadNextLevel	= true;
		Overlay.instance.vScreenFadeOut( 0.5f );
	}

	// Update is called once per frame
	void Update () {
		// Loads only once fading has ended. PauseGame(false) restores the time scale so the next
		// scene does not start frozen.
		if( m_bLoadNextLevel && !Overlay.instance.bIsScreenFading() )
		{
			PauseGame( false );
			
			if( m_nNextLevelIndex != -1 )
			{
				Application.LoadLevel( m_nNextLevelIndex );
			}
			else
			{
				Application.LoadLevel( m_szNextLevel );
			}
		}
	}

	public static void PauseGame( bool bPause )
	{
		m_bGamePlayPaused = bPause;
		if( m_bGamePlayPaused )
		{
			// In a network session the flag is recorded, but time and audio are left running.
			if( !m_bNetworkSession )
			{
				Time.timeScale = 0.0f;
				AudioListener.pause = true;
			}
		}
		else 
		{
			if( !m_bNetworkSession )
			{
				Time.timeScale = 1.0f;
				AudioListener.pause = false;
			}
		}
	}
}
