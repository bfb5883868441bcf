/*
 * Plain data holders for a battle: its board, characters, winner and recent words; the world and
 * level; and the turn-owner queue and round number.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleControllerBattleInfo {
    public Board board;
    public CharacterBase winner;
    public string lastHumanWord=string.Empty;
    public string lastPlayedWord = string.Empty;
    public bool wordTimerEnabled=true;
    public List<CharacterBase> m_Characters=new List<CharacterBase>();
    public List<CharacterBase> Characters {get{return m_Characters;}}
    /// <summary>
    /// Returns whatever is at index 0, so an empty list throws.
    /// </summary>
    public CharacterBase Player { get { return m_Characters[0]; } }
    /// <summary>
    /// Builds a new list on each read, skipping nulls and characters whose IsPlayer() is true.
    /// </summary>
    public List<CharacterBase> Enemies { get { var enemies=new List<CharacterBase>(); foreach(var c in m_Characters){if(c!=null&&!c.IsPlayer()){enemies.Add(c);}} return enemies;} }
};
public class BattleControllerLevelInfo {
    private int currentWave;
    public int world;
    public int level;
};
public class BattleControllerRoundInfo {
    public List<CharacterBase> queuedTurnOwners=new List<CharacterBase>();
    public CharacterBase turnOwner;
    public int nRoundNumber;
};
