/*
 * Player-controlled combatant. On Start it sets up base state, resets health from the equipped
 * character type and finds its health bar among direct children. During the player's turn, clicked
 * tiles build an ordered selection. Choosing an enemy turns that selection into a word attack on
 * it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Player : CharacterBase
{
	public SFXPlayer sfxPlayer;
	public UILabel healthLabel;
	public UILabel maxhealthLabel;
	
	public override void Setup()
	{
		base.Setup();
		
		Reset();
		// Searches only when no health bar is assigned and takes the first direct child that has
		// one.
		if(m_HealthBar == null )
		{
			foreach( Transform child in transform )
			{
				m_HealthBar = child.gameObject.GetComponent<HealthBar>();
				if( m_HealthBar != null )
					break;
			}
		}
	}
	// Use this for initialization
	void Start ()
	{
		Setup();
	}
	
	// Update is called once per frame
	void Update ()
	{
		healthLabel.text = string.Empty + Health.ToString();
		
	}

	public override void Reset()
	{
		base.Reset();
		// The first set flag wins: basic 25, strong 30, smart 20, or 25 with none, plus the health
		// stat. For example, strong with a stat of 5 gives 35.
		if(SaveGameData.bBasicPlayerEquipped)
		Info.health = 25f + SaveGameData.iHealthRPGStat;
		else if (SaveGameData.bStrongPlayerEquipped)
		Info.health = 30f + SaveGameData.iHealthRPGStat;
		else if (SaveGameData.bSmartPlayerEquipped)
		Info.health = 20f + SaveGameData.iHealthRPGStat;
		else
		Info.health = 25f + SaveGameData.iHealthRPGStat;
		MaxHealth = Info.health;
		Health = MaxHealth;
		maxhealthLabel.text = MaxHealth.ToString();
		
	}

	public void vDebugPause(bool bPause)
	{
	}
	public override bool IsPlayer()
	{
		return true;
	}

	public override void OnTurnTimeout()
	{
		base.OnTurnTimeout();
	}
	
	public override void OnDeath()
	{
		base.OnDeath();
		//stop any coroutines running as this is probably the ultimate status effect
		foreach(StatusEffect effect in m_StatusEffects)
		{
			effect.OnStop();
		}
		m_StatusEffects.Clear();
	}
	public void OnTileClicked( Tile tile )
	{
		// Clicks are ignored outside the player's turn or while an ability runs.
		if( m_BattleController.m_RoundInfo.turnOwner != this )
		{
			return;
		}
		
		if( m_ActiveAbility != null )
		{
			return; //don't allow tile selection when performing actions
		}
		
		int index = m_SelectedTiles.IndexOf(tile);
		// Clicking an already selected tile cuts the selection at it, e.g. with A, B, C, D
		// selected, clicking B leaves only A. The tiles are gathered first so m_SelectedTiles is
		// not changed while it is being indexed.
		if( index != -1 )
		{
			List<Tile> tilesToRemove = new List<Tile>();
			//remove this tile and all the tiles after it
			
			for( int i = index; i < m_SelectedTiles.Count;i ++ )
			{
				tilesToRemove.Add(m_SelectedTiles[i]);
			}
			
			foreach( Tile removeTile in tilesToRemove )
			{
				//remove tiles
				m_SelectedTiles.Remove(removeTile);
				m_BattleController.DeSelectTile(removeTile);
			}
		}
		else
		{
			//select tile
			m_SelectedTiles.Add(tile);
			m_BattleController.SelectTile(tile);
		}
	}

	public void resetSelectedTiles()
	{
		m_SelectedTiles.Clear();
	}
		
	public void OnEnemySelected( CharacterBase cbEnemy )
	{
		WordAttackInfo wordAttack = new WordAttackInfo();
		// The attack uses the selection list itself, not a copy.
		wordAttack.tiles = m_SelectedTiles;
		wordAttack.word = StatSystem.tilesToWord( m_SelectedTiles );
		wordAttack.damageTargets.Add(cbEnemy);
		PerformWordAttack( wordAttack );
	}
}
