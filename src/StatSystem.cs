/*
 * Resolves a single tile attack and supplies the per-level tables. vDoAttack looks at the tile's
 * power-up, if any, and either applies an effect to the attacker or applies an effect and damage
 * to the target, counting player uses toward achievements in SaveGameData. DoDamage applies the
 * raw damageAmount and plays a hit effect. The static table m_aLevelInfo, indexed from 0, provides
 * XP thresholds and the random ranges for health and attack gains.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StatSystem : MonoBehaviour 
{
#region CLASS_DEFINITION
	/// <summary>
	/// One row of the level table: an XP value and the minimum and maximum health and attack gains
	/// rolled for that level.
	/// </summary>
	public class PlayerLevelInfo
	{
        public float fXP;
        public float fHealthGain_Min;
        public float fHealthGain_Max;
        public float fAttackGain_Min;
        public float fAttackGain_Max;

        public PlayerLevelInfo(float _fXP, float _fHealthGain_Min, float _fHealthGain_Max, float _fAttackGain_Min, float _fAttackGain_Max)
        {
            fXP = _fXP;
            fHealthGain_Min = _fHealthGain_Min;
            fHealthGain_Max = _fHealthGain_Max;
            fAttackGain_Min = _fAttackGain_Min;
            fAttackGain_Max = _fAttackGain_Max;
        }
	}
#endregion


#region CONSTANTS
    /// <summary>
    /// Equals the number of rows in m_aLevelInfo, which valid indexes 0 through 39 rely on.
    /// </summary>
    public const int knMaxPlayerLevels = 40;
	public const float knLevelXP_1		= 100.0f;
	public const float knLevelXP_2		= 300.0f;
    public const float knLevelXP_3      = 600.0f;
    public const float knLevelXP_4      = 1000.0f;
    public const float knLevelXP_5      = 1500.0f;
    public const float knLevelXP_6      = 2000.0f;
    public const float knLevelXP_7      = 2500.0f;
    public const float knLevelXP_8      = 3000.0f;
    public const float knLevelXP_9      = 3500.0f;
    public const float knLevelXP_10     = 4000.0f;
    public const float knLevelXP_11     = 4500.0f;
    public const float knLevelXP_12     = 5000.0f;
    public const float knLevelXP_13     = 5500.0f;
    public const float knLevelXP_14     = 6000.0f;
    public const float knLevelXP_15     = 6500.0f;
    public const float knLevelXP_16     = 7000.0f;
    public const float knLevelXP_17     = 7500.0f;
    public const float knLevelXP_18     = 8000.0f;
    public const float knLevelXP_19     = 8500.0f;
    public const float knLevelXP_20     = 9000.0f;
    public const float knLevelXP_21     = 9500.0f;
    public const float knLevelXP_22     = 10000.0f;
    public const float knLevelXP_23     = 10500.0f;
    public const float knLevelXP_24     = 11000.0f;
    public const float knLevelXP_25     = 11500.0f;
    public const float knLevelXP_26     = 12000.0f;
    public const float knLevelXP_27     = 12500.0f;
    public const float knLevelXP_28     = 13000.0f;
    public const float knLevelXP_29     = 13500.0f;
    public const float knLevelXP_30     = 14000.0f;
    public const float knLevelXP_31     = 14500.0f;
    public const float knLevelXP_32     = 15000.0f;
    public const float knLevelXP_33     = 15500.0f;
    public const float knLevelXP_34     = 16000.0f;
    public const float knLevelXP_35     = 16500.0f;
    public const float knLevelXP_36     = 17000.0f;
    public const float knLevelXP_37     = 17500.0f;
    public const float knLevelXP_38     = 18000.0f;
    public const float knLevelXP_39     = 18500.0f;
    public const float knLevelXP_40     = 19000.0f;
	
	/// <summary>
	/// Thresholds rise by 100, 200, 300 and 400 for the first rows, then by 500 per row. Health
	/// gain is exactly 1 for the first three rows and 1 to 3 after that, and attack gain is 0 in
	/// every row.
	/// </summary>
	public static PlayerLevelInfo[] m_aLevelInfo = {
													new PlayerLevelInfo(	knLevelXP_1,	1.0f, 1.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(	knLevelXP_2,	1.0f, 1.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_3,    1.0f, 1.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_4,    1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_5,    1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_6,    1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_7,    1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_8,    1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_9,    1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_10,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_11,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_12,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_13,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_14,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_15,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_16,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_17,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_18,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_19,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_20,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_21,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_22,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_23,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_24,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_25,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_26,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_27,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_28,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_29,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_30,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_31,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_32,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_33,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_34,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_35,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_36,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_37,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_38,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_39,   1.0f, 3.0f, 0.0f, 0.0f),
													new PlayerLevelInfo(    knLevelXP_40,   1.0f, 3.0f, 0.0f, 0.0f)
													};
#endregion
	
	private bool bUsedOnce = false;
	/// <summary>
	/// Returns the word score unchanged, ignoring both characters' stats.
	/// </summary>
	private float fComputeDamageDelt(CharacterBaseInfo attackerInfo, CharacterBaseInfo targetInfo, int wordScore)
	{
		return (float)wordScore;
	}

	
	/// <summary>
	/// Always returns 0, whatever stats are passed.
	/// </summary>
	public static float fGetDamageCausedByTurnTimeOut(CharacterBaseInfo statsInfo)
	{
		return 0.0f;
	}

	/// <summary>
	/// At most one power-up is collected, so only the tile's own power-up is examined. On
	/// attacker-side tiles (health and poison) and on freeze tiles, DoDamage is not called, so the
	/// target takes no damage. Target-side types that the switch does not name also deal no damage;
	/// only tiles without a power-up reach the plain DoDamage path.
	/// </summary>
	public void vDoAttack(SingleTileAttackInfo attackInfo)
	{
		List<RPGSystem.SPowerUpInfo> activePowerEffects = new List<RPGSystem.SPowerUpInfo>();
		if (attackInfo.theTile.powerUpInfo != null)
		{
			RPGSystem.SPowerUpInfo powerInfo = attackInfo.theTile.powerUpInfo;
			if(powerInfo != null && powerInfo.eType != RPGSystem.ETilePowerUpType.none)
			{
				activePowerEffects.Add(powerInfo);
			}
		}

		//effects on the attacker
		if(activePowerEffects.Count > 0 && activePowerEffects[0].applyToAttacker) {
			CharacterBase attackerChar = attackInfo.attacker;  
			switch(activePowerEffects[0].eType)
			{
			case RPGSystem.ETilePowerUpType.health:
			{
				// A non-player heals a quarter of max health with a floor of 4: max 10 gives 2.5,
				// raised to 4, and max 40 gives 10. The player always heals 6.
				float healAmount = attackerChar.MaxHealth / 4.0f;

				Debug.Log ("HealthBoost");

				if(attackerChar.IsPlayer())
				{
					SaveGameData.m_nPowerHealUsed ++;
					// Progress is the use count over 25 as a percentage, so 5 uses report 20 and
					// 25 uses report 100.
					Achievements.UpdateAchievementProgress("healer", SaveGameData.m_nPowerHealUsed / 25.0f * 100.0f);
					// Override for player to a fixed amount.
					healAmount = 6.0f;
				}
				else if (healAmount < 4.0f)
				{
					healAmount = 4.0f;
				}

				attackerChar.vAddHealth(healAmount);
				break;
			}
			case RPGSystem.ETilePowerUpType.poison:
			{
				// Rounded up, so max health 12 gives 2.4, which becomes 3 damage, and any positive
				// max health costs at least 1.
				float damageAmount = Mathf.Ceil(attackerChar.MaxHealth / 5.0f);

				Debug.Log ("Poison");
				
				attackerChar.vAddHealth(-damageAmount);
				break;
			}

			}
		}
		//attack on opposite
		else if(activePowerEffects.Count > 0 && !activePowerEffects[0].applyToAttacker) {
			CharacterBase attackerChar = attackInfo.attacker;
			switch(activePowerEffects[0].eType)
			{
			case RPGSystem.ETilePowerUpType.drain:
				if(attackerChar.IsPlayer())		// only count the player when this tile is stepped upon
				{

					SaveGameData.m_nPowerDrainUsed ++;
					Achievements.UpdateAchievementProgress("vampire", SaveGameData.m_nPowerDrainUsed / 25.0f * 100.0f);
				}

				// The attacker heals by the full damage amount before the same amount is dealt to
				// the target.
				attackerChar.vAddHealth(attackInfo.damageAmount);
				Debug.Log ("Drain");
				DoDamage(attackInfo);
				break;
			case RPGSystem.ETilePowerUpType.freeze:
			{
				Debug.Log ("Freeze");
				// The freeze applies only when the target has an EnemySpawned component; otherwise
				// nothing happens and the player's use is not counted.
				EnemySpawned enemyChar = attackInfo.target.GetComponent<EnemySpawned>();
				if(enemyChar !=null)
				{
					if(attackerChar.IsPlayer())		// only count the player when this tile is stepped upon
					{
						
						SaveGameData.m_nPowerFreezeUsed ++;
						Achievements.UpdateAchievementProgress("ice_cold", SaveGameData.m_nPowerFreezeUsed / 25.0f * 100.0f);
					}

					enemyChar.bFreezeActive = true;
					enemyChar.FreezeTheEnemyTurnNumber ();
				}
				break;
			}
			case RPGSystem.ETilePowerUpType.multiplier_2x:
				if(attackerChar.IsPlayer())		// only count the player when this tile is stepped upon
				{
					
					SaveGameData.m_nPowerDoubleUsed ++;
					Achievements.UpdateAchievementProgress("buffer", SaveGameData.m_nPowerDoubleUsed / 25.0f * 100.0f);
				}

				// Deals attackInfo.damageAmount exactly as received; this branch does not scale
				// it.
				DoDamage(attackInfo);
				break;



			}
		}
		else
		{
			
			DoDamage(attackInfo);
		}
	}
	
	/// <summary>
	/// The word score is used directly as damage, and the hit effect plays at the target's position
	/// after the damage is applied.
	/// </summary>
	private void DoDamage(SingleTileAttackInfo attackInfo)
	{
		float damageDelt = 0.0f;
		CharacterBase attackee = attackInfo.target;
		
		damageDelt = (float)attackInfo.damageAmount;		// Just apply the raw word score.
		
		SDamageInfo damageInfo = new SDamageInfo();
		damageInfo.fDamage = damageDelt;

		attackee.vApplyDamage(damageInfo);
		
		
		
		VFXPlayer.getCmp().vHitEffect(attackee.transform.position);
	}
	
	/// <summary>
	/// Starts from null, so an empty list returns null, while concatenating with null turns the
	/// first letter into a normal string.
	/// </summary>
	public static string tilesToWord(List<Tile> tileList)
	{
		string word = null;
		
		foreach(Tile t in tileList)
		{
			word += t.letter;
		}
		
		return word;
	}

    /// <summary>
    /// nPlayerLevel is a zero-based row index, so 0 through 39 are valid and 40 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static float fGetTotalXPForLevel(int nPlayerLevel)
    {
        return m_aLevelInfo[nPlayerLevel].fXP;
    }

    /// <summary>
    /// Unity's float Random.Range includes both ends, so the first three rows always return 1 and
    /// later rows return a value from 1 to 3.
    /// </summary>
    public static float fRollForHealth(int nPlayerLevel)
    {
        return UnityEngine.Random.Range(m_aLevelInfo[nPlayerLevel].fHealthGain_Min, m_aLevelInfo[nPlayerLevel].fHealthGain_Max);
    }

    /// <summary>
    /// Every row has a 0 to 0 attack range, so this currently always returns 0.
    /// </summary>
    public static float fRollForAttack(int nPlayerLevel)
    {
        return UnityEngine.Random.Range(m_aLevelInfo[nPlayerLevel].fAttackGain_Min, m_aLevelInfo[nPlayerLevel].fAttackGain_Max);
    }
}
