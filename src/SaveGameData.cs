/*
 * Holds game progress and per-round results in static fields, so any code can read or write them
 * without an instance. The static constructor fills the per-level score list before first use, so
 * indexes 0 to 255 are valid from the start. vResetCurrentRoundData clears only the per-round
 * results. Keys, lives, unlocks, level scores and preview flags are left as they are. No code here
 * reads or writes storage.
 */
using UnityEngine;
using System.Collections.Generic;

using RPGSystem;

public static class SaveGameData
{
	/// <summary>
	/// Starting shuffle count. Only the field initializer sets it here.
	/// </summary>
	public static int iShuffles = 5;
	public static float m_fGainThisLevel = 0;
	public static bool m_bPlayerWon = false;
	
	public const int knDynamicLevelGameLevel = 2;

	public static int m_iBestWordScore;
	public static float m_fPlayerEndHealth;
	public static int m_iNumRoundsUnderPar;
	
	public static string m_szBestWord;

	public static int m_nRoundsPlayed;

	/// <summary>
	/// Indexed by level number. After ResetScores it holds exactly 256 entries, each -1 until a
	/// score is stored.
	/// </summary>
	public static List<int> LevelScores = new List<int>();		//per-level memory of stars, etc

	public static int m_nKeys = 0;
	
	public static int iMaxLevelCompleted = 0;
	public static int iLastLevelPlayed = 0;

	public static bool m_bAttackComplete = false;

	public static int m_iTotalWordScore = 0;
	public static int m_iTotalPoints = 0;

	public static int m_nTotalPoints = 0;

	public static bool b_Pow_Double_Complete = false;
	public static bool b_Pow_Health_Complete = false;
	public static bool b_Pow_Poison_Complete = false;
	public static bool b_Pow_Drain_Complete = false;
	public static bool b_Pow_Freeze_Complete = false;

	public static bool b_Powerup_Slot_2_Unlocked = false;
	public static bool b_Powerup_Slot_3_Unlocked = false;
	public static bool b_lastTile = false;

	/// <summary>
	/// Worlds are counted from 1 here, so a fresh game already has one world unlocked.
	/// </summary>
	public static int m_nMaxWorldUnlocked = 1;

	public static int m_nStarsEarned = 0;

	public static int iLives = 2;

	public static bool bLoginFacebookBonusGiven = false;
	public static int iCoinBonusesGiven = 0;

	public static int m_nScroodlesErased = 0;

	public static int m_nPowerDoubleUsed = 0;
	public static int m_nPowerFreezeUsed = 0;
	public static int m_nPowerHealUsed = 0;
	public static int m_nPowerDrainUsed = 0;

	public static string m_szFacebookID = string.Empty;




	/// <summary>
	/// These preview flags have no initializer, so each starts false.
	/// </summary>
	public static bool bJigpirePreviewed;
	public static bool bSuperFairyPreviewed;
	public static bool bSuperOctopusPreviewed;
	public static bool bSuperBlinkerPreviewed;
	public static bool bSlugPreviewed;
	public static bool bLightningBoltPreviewed;
	public static bool bBlobPreviewed;
	public static bool bHealerPreviewed;
	public static bool bMagicMirrorPreviewed;
	public static bool bBatPreviewed;
	public static bool bOctopusPreviewed;
	public static bool bBasicPreviewed;
	public static bool bClockPreviewed;
	public static bool bSuperClockPreviewed;
	public static bool bMultieyePreviewed;
	public static bool bTentaclePreviewed;
	public static bool bSuperTentaclePreviewed;
	public static bool bPigPreviewed;
	public static bool bGrimReaperPreviewed;
	public static bool bFastReaperPreviewed;
	public static bool bLetterReaperPreviewed;
	public static bool bVampirePreviewed;
	public static bool bSpikeyShellPreviewed;
	public static bool bGhostPreviewed;
	public static bool bGhostRedPreviewed;
	public static bool bGhostGreenPreviewed;
	public static bool bPostItYellowPreviewed;
	public static bool bPostItGreenPreviewed;
	public static bool bNoteCardPreviewed;
	public static bool bGhostQueenPreviewed;
	public static bool bWolfPreviewed;
	public static bool bStrongEraserPreviewed;
	public static bool bSmartEraserPreviewed;
	public static bool bStaplerPreviewed;
	public static bool bRolodexPreviewed;
	public static bool bFrogPreviewed;
	public static bool bJigglerPreviewed;
	public static bool bStrongCupcakePreviewed;
	public static bool bSmartCupcakePreviewed;
	public static bool bBakerPreviewed;


	public static bool bStrongPlayerUnlocked;
	public static bool bSmartPlayerUnlocked;

	/// <summary>
	/// Only the basic player starts equipped. The strong and smart flags default to false.
	/// </summary>
	public static bool bBasicPlayerEquipped = true;
	public static bool bStrongPlayerEquipped;
	public static bool bSmartPlayerEquipped;


	public static int iHealthRPGStat = 0;
	public static int iTimeRPGStat = 0;

	public static bool bPlayAdOnce = false;


	/// <summary>
	/// Field initializers run before this body, so LevelScores already exists when ResetScores
	/// clears and refills it.
	/// </summary>
	static SaveGameData()
	{
		ResetScores();
	}


	public static void ResetScores()
	{
		// Clearing first means a repeat call still leaves 256 entries rather than appending
		// another 256.
		LevelScores.Clear();
		
		for (int i = 0; i < 256; i++) LevelScores.Add(-1);		// -1 indicates no attempt at level or no memory of score
	}



	/// <summary>
	/// Zeroes the results of the current round. m_szBestWord goes back to null, not an empty
	/// string, so readers must handle a missing best word.
	/// </summary>
	public static void vResetCurrentRoundData()
	{
		m_fGainThisLevel = 0f;
		m_bPlayerWon = false;
		m_iBestWordScore = 0;
		m_szBestWord = null;
		m_nRoundsPlayed = 0;
		m_fPlayerEndHealth = 0;
		m_iNumRoundsUnderPar = 0;
		m_iTotalWordScore = 0;
		m_iTotalPoints = 0;
		m_nTotalPoints = 0;
	}

}
