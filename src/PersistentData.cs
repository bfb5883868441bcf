/*
 * Global game state as static fields, plus rules that derive the player's health and turn time
 * from the equipped character and RPG stats held in SaveGameData. The static constructor calls
 * Reset, so the first access to this class puts both its own fields and many SaveGameData fields
 * back to new-game values. Save writes a fixed binary sequence of these values and Load reads them
 * back in exactly the same order and types. Any field added to one of them has to be added at the
 * same position in the other, or every later value is read from the wrong bytes.
 */
using System;
using System.IO;
using UnityEngine;

public static class PersistentData {
	public static bool bIsPurchaseDoneYet = false;
	public static bool bTriedToReplay = false;
	public static int iCurrentLevel = 1;

	// Purchasing Items
	public static int iBuyStrongEraserPrice = 300;
	public static int iBuySmartEraserPrice = 200;
	public static bool bProfileCreated = false;
	public static int iLifeRefillCoinPrice = 100;
	public static int iLifeReflCoinPrice = 100;
	public static int iUnlockWorldCoinPrice = 100;
	public static int iBuyHealthPrice = 80;
	public static int iBuyFiveShufflesPrice = 100;
	public static int iBuyTenShufflesPrice = 180;

	// Lives
	public static int iMaxLives = 3;
	/// <summary>
	/// Stored as a long and written and read as an Int64 by Save and Load.
	/// </summary>
	public static long m_LifeTimeStamp = 0;


	// Sound & Music
	public static bool bMusicOn = true;
	public static bool bSoundOn = true;
	
	//Tutorial 
	public static bool bInitialTutorialCompleted = true;
	public static bool bTutorialPart1Complete = true;  
	public static bool bTutorialPart2Complete = true;  
	public static bool bTutorialPart3Complete = true;  
	
	//Player Stats (RPG)
	public static int m_nPlayerLevel = 0;
	public static float m_fXP = 0;
	public static string m_szBestWord = "NULL";
	public static int m_nTotalRoundsPlayed = 0;
	/// <summary>
	/// Static field initializers run before the static constructor body, so this first evaluates
	/// GetMaxHealth from SaveGameData, and then Reset overwrites the value with 35.
	/// </summary>
	public static float m_fStat_MaxHealth = GetMaxHealth();
	public static float m_fStat_Attack = 1;
	
	
	//variables for powerups
	public static float maxTurnTime = 40;
	
	//Level unlocks
	public static int m_nWorld2StarsForUnlock = 30;
	public static int m_nWorld3StarsForUnlock = 80; 
	public static int m_nWorld4StarsForUnlock = 135; 
	public static int m_nWorld5StarsForUnlock = 190; 
	public static int m_nWorld6StarsForUnlock = 255; 
	public static int m_nWorld7StarsForUnlock = 320; 
	
	public static bool bLevelWasJustUnlocked = false;
	
	//Level play count and post ad data
	public static int   nLevelPlayCount				= 0;
	public static int   nPlaysPerAd					= 2;
	public static string szPostAdLevel				= "NewFrontEnd";

	/// <summary>
	/// Runs once, on the first use of any member of this class.
	/// </summary>
	static PersistentData() {
		Reset();
	}

	static public float GetMaxHealth()
	{
			
		// Checks basic, then strong, then smart, so if more than one equipped flag is set the
		// earlier check wins. For example, with strong equipped and iHealthRPGStat 4 the result is
		// 30 + 4 = 34.
		if (SaveGameData.bBasicPlayerEquipped)
		{
			float fAdjustedHealth = 25 + SaveGameData.iHealthRPGStat;	
			return fAdjustedHealth;
		}
		else if (SaveGameData.bStrongPlayerEquipped)
		{
			float fAdjustedHealth = 30 + SaveGameData.iHealthRPGStat;	
			return fAdjustedHealth;
		}
		else if (SaveGameData.bSmartPlayerEquipped)
		{
			float fAdjustedHealth = 20 + SaveGameData.iHealthRPGStat;	
			return fAdjustedHealth;
		}
		
		//else
		float fDefaultHealth = 25 + SaveGameData.iHealthRPGStat;	
		// With no character equipped the result is the same as the basic character, 25 plus the
		// stat.
		return fDefaultHealth;
	}
	// Helper for the Time Stats players
	static public float LevelRoundTime(int CurrentLevel)
	{
		// Level tiers are 1–7, 8–20, 21–40, 41–60 and above 60, and each tier lowers every base
		// time. Each branch also stores the result in maxTurnTime as a side effect. For example,
		// level 15 with smart equipped and iTimeRPGStat 5 gives 100 + 5 = 105. Level 0 or below
		// falls into the first tier.
		if (CurrentLevel <= 7) //level range 1 to 7
		{
			// Unlike GetMaxHealth, this checks strong before smart before basic.
			if (SaveGameData.bStrongPlayerEquipped)
			{	
				maxTurnTime = 30 + SaveGameData.iTimeRPGStat;
			}
			else if (SaveGameData.bSmartPlayerEquipped)
			{
				maxTurnTime = 120 + SaveGameData.iTimeRPGStat;
			}
			else if (SaveGameData.bBasicPlayerEquipped)
			{
				maxTurnTime = 60 + SaveGameData.iTimeRPGStat;
			}
			else 
			{
				// No character equipped gets the same base time as basic in every tier.
				maxTurnTime = 60 + SaveGameData.iTimeRPGStat;
			}
			return maxTurnTime;
		}
		
		else if (CurrentLevel <= 20) //level range 8 to 20
		{
			if (SaveGameData.bStrongPlayerEquipped)
			{	
				maxTurnTime = 25 + SaveGameData.iTimeRPGStat;
			}
			else if (SaveGameData.bSmartPlayerEquipped)
			{
				maxTurnTime = 100 + SaveGameData.iTimeRPGStat;
			}
			else if (SaveGameData.bBasicPlayerEquipped)
			{
				maxTurnTime = 50 + SaveGameData.iTimeRPGStat;
			}
			else
			{
				maxTurnTime = 50 + SaveGameData.iTimeRPGStat;
			}
			return maxTurnTime;		
		}
		
		else if (CurrentLevel <= 40) //level range 21 to 40
		{
			if (SaveGameData.bStrongPlayerEquipped)
			{	
				maxTurnTime = 23 + SaveGameData.iTimeRPGStat;
			}
			else if (SaveGameData.bSmartPlayerEquipped)
			{
				maxTurnTime = 90 + SaveGameData.iTimeRPGStat;
			}
			else if (SaveGameData.bBasicPlayerEquipped)
			{
				maxTurnTime = 45 + SaveGameData.iTimeRPGStat;
			}
			else
			{
				maxTurnTime = 45 + SaveGameData.iTimeRPGStat;
			}
			return maxTurnTime;	
		}
		
		else if (CurrentLevel <= 60) //level range 41 to 60
		{
			if (SaveGameData.bStrongPlayerEquipped)
			{	
				maxTurnTime = 20 + SaveGameData.iTimeRPGStat;
			}
			else if (SaveGameData.bSmartPlayerEquipped)
			{
				maxTurnTime = 80 + SaveGameData.iTimeRPGStat;
			}
			else if (SaveGameData.bBasicPlayerEquipped)
			{
				maxTurnTime = 40 + SaveGameData.iTimeRPGStat;
			}
			else
			{
				maxTurnTime = 40 +SaveGameData.iTimeRPGStat;
			}
			return maxTurnTime;	
		}
		
		else if (CurrentLevel > 60) //level range 61 and higher
		{
			if (SaveGameData.bStrongPlayerEquipped)
			{	
				maxTurnTime = 17 + SaveGameData.iTimeRPGStat;
			}
			else if (SaveGameData.bSmartPlayerEquipped)
			{
				maxTurnTime = 70 + SaveGameData.iTimeRPGStat;
			}
			else if (SaveGameData.bBasicPlayerEquipped)
			{
				maxTurnTime = 35 + SaveGameData.iTimeRPGStat;
			}
			else
			{
				maxTurnTime = 35 +SaveGameData.iTimeRPGStat;
			}
			return maxTurnTime;	
		}
		
		//else
		return maxTurnTime = 45 + SaveGameData.iTimeRPGStat;
	}
	
	
	/// <summary>
	/// Puts this class and many SaveGameData fields back to new-game values. iCurrentLevel, XP,
	/// rounds, stats, lives, keys, stars, unlocks, previews, RPG stats, characters, powers,
	/// shuffles and usage counters are reset. Prices, sound flags, tutorial flags, m_szBestWord and
	/// the Facebook fields are left alone.
	/// </summary>
	public static void Reset() {
		iCurrentLevel = 1;
		Debug.Log( "Persistant Data Reset!" );
		m_fXP = 0;
		m_nTotalRoundsPlayed = 0;
		// This is a fixed 35, not the value GetMaxHealth would give for the basic character, which
		// is 25 plus the stat.
		m_fStat_MaxHealth= 35;
		m_fStat_Attack= 1;
		m_nPlayerLevel= 0;
		
		bTriedToReplay = false;
		bIsPurchaseDoneYet = false;
		bProfileCreated = false;
		
		SaveGameData.iMaxLevelCompleted = 0;
		SaveGameData.iLastLevelPlayed = 1;

		SaveGameData.ResetScores();
		
		SaveGameData.m_nStarsEarned = 0;
		SaveGameData.m_nKeys = 0;
		// New games start with 2 lives, below iMaxLives.
		SaveGameData.iLives = 2;
		m_LifeTimeStamp = 0;
		SaveGameData.iCoinBonusesGiven = 0;
		SaveGameData.m_nMaxWorldUnlocked = 1;
		
		// Reset powerups/unlocked enemies
		SaveGameData.bSuperOctopusPreviewed = false;
		SaveGameData.bSuperBlinkerPreviewed = false;
		SaveGameData.bSuperFairyPreviewed = false;
		SaveGameData.bSuperClockPreviewed = false;
		SaveGameData.bFastReaperPreviewed = false;
		SaveGameData.bLetterReaperPreviewed = false;
		SaveGameData.bNoteCardPreviewed = false;
		SaveGameData.bPostItYellowPreviewed = false;
		SaveGameData.bPostItGreenPreviewed = false;
		SaveGameData.bSuperTentaclePreviewed = false;
		SaveGameData.bJigpirePreviewed = false;
		SaveGameData.bSlugPreviewed = false;
		SaveGameData.bLightningBoltPreviewed = false;
		SaveGameData.bBlobPreviewed = false;
		SaveGameData.bHealerPreviewed = false;
		SaveGameData.bMagicMirrorPreviewed = false;
		SaveGameData.bBatPreviewed = false;
		SaveGameData.bOctopusPreviewed = false;
		SaveGameData.bBasicPreviewed = false;
		SaveGameData.bClockPreviewed = false;
		SaveGameData.bMultieyePreviewed = false;
		SaveGameData.bTentaclePreviewed = false;
		SaveGameData.bPigPreviewed = false;
		SaveGameData.bGrimReaperPreviewed = false;
		SaveGameData.bVampirePreviewed = false;
		SaveGameData.bSpikeyShellPreviewed = false;
		SaveGameData.bGhostPreviewed = false;
		SaveGameData.bGhostRedPreviewed = false;
		SaveGameData.bGhostGreenPreviewed = false;
		SaveGameData.bGhostQueenPreviewed = false;
		SaveGameData.bWolfPreviewed = false;
		SaveGameData.bStrongEraserPreviewed = false;
		SaveGameData.bSmartEraserPreviewed = false;
		SaveGameData.bStaplerPreviewed = false;
		SaveGameData.bRolodexPreviewed = false;
		SaveGameData.bFrogPreviewed = false;
		SaveGameData.bJigglerPreviewed = false;
		SaveGameData.bStrongCupcakePreviewed = false;
		SaveGameData.bSmartCupcakePreviewed = false;
		SaveGameData.bPlayAdOnce = false;
		SaveGameData.bBakerPreviewed = false;
		
		//Reset RPG Stats
		SaveGameData.iTimeRPGStat = 0;
		SaveGameData.iHealthRPGStat = 0;
		
		// Reset Characters
		SaveGameData.bSmartPlayerUnlocked = false;
		SaveGameData.bStrongPlayerUnlocked = false;
		// After a reset, only the basic character is equipped, so GetMaxHealth and LevelRoundTime
		// use its branch.
		SaveGameData.bBasicPlayerEquipped = true;
		SaveGameData.bStrongPlayerEquipped = false;
		SaveGameData.bSmartPlayerEquipped = false;
		
		// Reset Powers
		SaveGameData.b_Pow_Double_Complete = false;
		SaveGameData.b_Pow_Health_Complete = false;
		SaveGameData.b_Pow_Poison_Complete = false;
		SaveGameData.b_Pow_Drain_Complete = false;
		SaveGameData.b_Pow_Freeze_Complete = false;
	    // Slots 2 and 3 start locked.
	    SaveGameData.b_Powerup_Slot_2_Unlocked = false;
	    SaveGameData.b_Powerup_Slot_3_Unlocked = false;
		
		// Set Starting Shuffles
		SaveGameData.iShuffles = 5;
		
		// Reset Enemy Bosses AI memory values and summary stats
		SaveGameData.m_nScroodlesErased = 0;
		// These counters are summary stats, and Save writes them in a different order: double,
		// freeze, heal, drain.
		SaveGameData.m_nPowerHealUsed = 0;
		SaveGameData.m_nPowerFreezeUsed = 0;
		SaveGameData.m_nPowerDrainUsed = 0;
		SaveGameData.m_nPowerDoubleUsed = 0;
	}
	
	/// <summary>
	/// Writes the fields in a fixed order with no field tags, so the layout is defined only by this
	/// order. Save and Load must match it exactly.
	/// </summary>
	public static void Save(System.IO.BinaryWriter bw)
	{
		bw.Write (m_fXP);
		// BinaryWriter stores a string with a length prefix, which ReadString in Load consumes.
		bw.Write (m_szBestWord);
		bw.Write (m_nTotalRoundsPlayed);
		bw.Write (m_fStat_MaxHealth);
		bw.Write (m_fStat_Attack);
		bw.Write (m_nPlayerLevel);
		bw.Write (SaveGameData.iMaxLevelCompleted);
		bw.Write (SaveGameData.m_nMaxWorldUnlocked);
		bw.Write (SaveGameData.iLastLevelPlayed);
		bw.Write (SaveGameData.m_nKeys);
		bw.Write (SaveGameData.m_nStarsEarned);
		bw.Write (SaveGameData.iLives);
		bw.Write (SaveGameData.iCoinBonusesGiven);
		// Written as a long, so Load must read it with ReadInt64.
		bw.Write (m_LifeTimeStamp);
		bw.Write(SaveGameData.iShuffles);
		bw.Write(SaveGameData.iTimeRPGStat);
		bw.Write(SaveGameData.iHealthRPGStat);
		
		//  Note: save powerups/ unlocked enemies.
		//  Order matters here.
		bw.Write (SaveGameData.bSuperOctopusPreviewed);
		// This block follows its own order, which differs from the order in Reset. Only the match
		// with Load matters for the file.
		bw.Write (SaveGameData.bSuperBlinkerPreviewed);
		bw.Write (SaveGameData.bSuperFairyPreviewed);
		bw.Write (SaveGameData.bJigpirePreviewed);
		bw.Write (SaveGameData.bSlugPreviewed);
		bw.Write (SaveGameData.bLightningBoltPreviewed);
		bw.Write (SaveGameData.bBlobPreviewed);
		bw.Write (SaveGameData.bHealerPreviewed);
		bw.Write (SaveGameData.bMagicMirrorPreviewed);
		bw.Write (SaveGameData.bBatPreviewed);
		bw.Write (SaveGameData.bOctopusPreviewed);
		bw.Write (SaveGameData.bBasicPreviewed);
		bw.Write (SaveGameData.bClockPreviewed);
		bw.Write (SaveGameData.bMultieyePreviewed);
		bw.Write (SaveGameData.bTentaclePreviewed);
		bw.Write (SaveGameData.bPigPreviewed);
		bw.Write (SaveGameData.bGrimReaperPreviewed);
		bw.Write (SaveGameData.bVampirePreviewed);
		bw.Write (SaveGameData.bSpikeyShellPreviewed);
		bw.Write (SaveGameData.bGhostPreviewed);
		bw.Write (SaveGameData.bGhostRedPreviewed);
		bw.Write (SaveGameData.bGhostGreenPreviewed);
		bw.Write (SaveGameData.bGhostQueenPreviewed);
		bw.Write (SaveGameData.bSuperClockPreviewed);
		bw.Write (SaveGameData.bFastReaperPreviewed);
		bw.Write (SaveGameData.bLetterReaperPreviewed);
		bw.Write (SaveGameData.bNoteCardPreviewed);
		bw.Write (SaveGameData.bPostItYellowPreviewed);
		bw.Write (SaveGameData.bPostItGreenPreviewed);
		bw.Write (SaveGameData.bSuperTentaclePreviewed);
		bw.Write (SaveGameData.bWolfPreviewed);
		bw.Write (SaveGameData.bStrongEraserPreviewed);
		bw.Write (SaveGameData.bSmartEraserPreviewed);
		bw.Write (SaveGameData.bStaplerPreviewed);
		bw.Write (SaveGameData.bRolodexPreviewed);
		bw.Write (SaveGameData.bFrogPreviewed);
		bw.Write (SaveGameData.bJigglerPreviewed);
		bw.Write (SaveGameData.bStrongCupcakePreviewed);
		bw.Write (SaveGameData.bSmartCupcakePreviewed);
		// bPlayAdOnce sits inside the preview block, so its position here fixes where Load finds
		// it.
		bw.Write (SaveGameData.bPlayAdOnce);
		bw.Write (SaveGameData.bBakerPreviewed);
		
		// Save unlocked/equipped character data
		bw.Write (SaveGameData.bStrongPlayerUnlocked);
		bw.Write (SaveGameData.bSmartPlayerUnlocked);
		bw.Write (SaveGameData.bBasicPlayerEquipped);
		bw.Write (SaveGameData.bStrongPlayerEquipped);
		bw.Write (SaveGameData.bSmartPlayerEquipped);

		//facebook info		
		bw.Write(SaveGameData.m_szFacebookID);
		// The Facebook ID string is written before the bonus flag, and Load reads them in the same
		// order.
		bw.Write(SaveGameData.bLoginFacebookBonusGiven);

		//Save Enemy Bosses AI memory values
		bw.Write (SaveGameData.m_nScroodlesErased);

		// Save summary stats
		bw.Write (SaveGameData.m_nPowerDoubleUsed);
		bw.Write (SaveGameData.m_nPowerFreezeUsed);
		bw.Write (SaveGameData.m_nPowerHealUsed);
		bw.Write (SaveGameData.m_nPowerDrainUsed);


		// The count comes first so that Load knows how many scores follow.
		bw.Write( SaveGameData.LevelScores.Count );
		for(int i=0; i<SaveGameData.LevelScores.Count; i++)
		{
		    // Each score is written as a four-byte integer.
		    bw.Write( SaveGameData.LevelScores[i] );
		}
	}
	
	/// <summary>
	/// Reads values in exactly the order and types that Save writes them, overwriting the current
	/// state as it goes.
	/// </summary>
	public static void Load(System.IO.BinaryReader br, int nVersion)
	{
		m_fXP = br.ReadSingle();
		// Reads the length-prefixed string written by Save.
		m_szBestWord = br.ReadString();
		m_nTotalRoundsPlayed = br.ReadInt32();
		m_fStat_MaxHealth = br.ReadSingle();
		m_fStat_Attack = br.ReadSingle();
		m_nPlayerLevel = br.ReadInt32();
		SaveGameData.iMaxLevelCompleted = br.ReadInt32();
		SaveGameData.m_nMaxWorldUnlocked = br.ReadInt32();
		SaveGameData.iLastLevelPlayed = br.ReadInt32();
		SaveGameData.m_nKeys = br.ReadInt32();
		SaveGameData.m_nStarsEarned = br.ReadInt32();
		SaveGameData.iLives = br.ReadInt32();
		SaveGameData.iCoinBonusesGiven = br.ReadInt32();
		// Matches the long written for m_LifeTimeStamp.
		m_LifeTimeStamp = br.ReadInt64();
		SaveGameData.iShuffles = br.ReadInt32();
		SaveGameData.iTimeRPGStat = br.ReadInt32();
		SaveGameData.iHealthRPGStat = br.ReadInt32();
		
		// Load powerups/ unlocked enemies
		SaveGameData.bSuperOctopusPreviewed = br.ReadBoolean();
		SaveGameData.bSuperBlinkerPreviewed = br.ReadBoolean();
		SaveGameData.bSuperFairyPreviewed = br.ReadBoolean();
		SaveGameData.bJigpirePreviewed = br.ReadBoolean();
		SaveGameData.bSlugPreviewed = br.ReadBoolean();
		SaveGameData.bLightningBoltPreviewed = br.ReadBoolean();
		SaveGameData.bBlobPreviewed = br.ReadBoolean();
		SaveGameData.bHealerPreviewed = br.ReadBoolean();
		SaveGameData.bMagicMirrorPreviewed = br.ReadBoolean();
		SaveGameData.bBatPreviewed = br.ReadBoolean();
		SaveGameData.bOctopusPreviewed = br.ReadBoolean();
		SaveGameData.bBasicPreviewed = br.ReadBoolean();
		SaveGameData.bClockPreviewed = br.ReadBoolean();
		SaveGameData.bMultieyePreviewed = br.ReadBoolean();
		SaveGameData.bTentaclePreviewed = br.ReadBoolean();
		SaveGameData.bPigPreviewed = br.ReadBoolean();
		SaveGameData.bGrimReaperPreviewed = br.ReadBoolean();
		SaveGameData.bVampirePreviewed = br.ReadBoolean();
		SaveGameData.bSpikeyShellPreviewed = br.ReadBoolean();
		SaveGameData.bGhostPreviewed = br.ReadBoolean();
		SaveGameData.bGhostRedPreviewed = br.ReadBoolean();
		SaveGameData.bGhostGreenPreviewed = br.ReadBoolean();
		SaveGameData.bGhostQueenPreviewed = br.ReadBoolean();
		SaveGameData.bSuperClockPreviewed = br.ReadBoolean();
		SaveGameData.bFastReaperPreviewed = br.ReadBoolean();
		SaveGameData.bLetterReaperPreviewed = br.ReadBoolean();
		SaveGameData.bNoteCardPreviewed = br.ReadBoolean();
		SaveGameData.bPostItYellowPreviewed = br.ReadBoolean();
		SaveGameData.bPostItGreenPreviewed = br.ReadBoolean();
		SaveGameData.bSuperTentaclePreviewed = br.ReadBoolean();
		SaveGameData.bWolfPreviewed = br.ReadBoolean();
		SaveGameData.bStrongEraserPreviewed = br.ReadBoolean();
		SaveGameData.bSmartEraserPreviewed = br.ReadBoolean();
		SaveGameData.bStaplerPreviewed = br.ReadBoolean();
		SaveGameData.bRolodexPreviewed = br.ReadBoolean();
		SaveGameData.bFrogPreviewed = br.ReadBoolean();
		SaveGameData.bJigglerPreviewed = br.ReadBoolean();
		SaveGameData.bStrongCupcakePreviewed = br.ReadBoolean();
		SaveGameData.bSmartCupcakePreviewed = br.ReadBoolean();
		SaveGameData.bPlayAdOnce = br.ReadBoolean();
		SaveGameData.bBakerPreviewed = br.ReadBoolean();
		
		// Load unlocked/equipped character data
		SaveGameData.bStrongPlayerUnlocked = br.ReadBoolean();
		SaveGameData.bSmartPlayerUnlocked = br.ReadBoolean();
		SaveGameData.bBasicPlayerEquipped = br.ReadBoolean();
		SaveGameData.bStrongPlayerEquipped = br.ReadBoolean();
		SaveGameData.bSmartPlayerEquipped = br.ReadBoolean();
	
		// Read before bLoginFacebookBonusGiven, matching the order in Save.
		SaveGameData.m_szFacebookID = br.ReadString();
		SaveGameData.bLoginFacebookBonusGiven = br.ReadBoolean();
	
		// Load Enemy Bosses AI memory values
		SaveGameData.m_nScroodlesErased = br.ReadInt32();

		// Load summary stats
		SaveGameData.m_nPowerDoubleUsed = br.ReadInt32();
		SaveGameData.m_nPowerFreezeUsed = br.ReadInt32();
		SaveGameData.m_nPowerHealUsed = br.ReadInt32();
		SaveGameData.m_nPowerDrainUsed = br.ReadInt32();


		int nNumLevels = br.ReadInt32 ();
		SaveGameData.LevelScores.Capacity = nNumLevels;
		// Logs a warning for an implausible count but still reads that many scores.
		if(nNumLevels > 256)
		{
			UnityEngine.Debug.LogWarning("LoadGame: Number of levels to be read is " + nNumLevels + " which is incorrect!");
		}
		for( int i=0; i<nNumLevels; i++)
		{
		    SaveGameData.LevelScores[i] = br.ReadInt32 ();
			// A score above 100000 is logged as suspicious but kept as read.
			if(SaveGameData.LevelScores[i] > 100000)
			{
				UnityEngine.Debug.LogWarning("LoadGame: Saved score "  + SaveGameData.LevelScores[i] + " for level " + i + " does not look right.");
			}
		}
	}
}
