/*
 * Plain data for levels. A level is a list of waves, each wave lists enemies by name, and each
 * level carries star score thresholds and board powers keyed by int.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaveEnemyInfo
{
    public string name;
	/// <summary>
	/// Holds per-enemy setup values keyed by name, empty unless filled in.
	/// </summary>
	public Dictionary<string, object> customSetup = new Dictionary<string, object>();
    public WaveEnemyInfo(string enemyName)
    {
        this.name = enemyName;
    }
}
public class WaveInfo
{
	public List<WaveEnemyInfo> enemies = new List<WaveEnemyInfo>();
}

public class LevelInfo
{
	public List<WaveInfo> waves = new List<WaveInfo>();
	public List<int> scoreForStars = new List<int>();
	public Dictionary<int, BoardPower> boardPowers = new Dictionary<int, BoardPower>();

	/// <summary>
	/// Starts with no waves; only the score thresholds are filled.
	/// </summary>
	public LevelInfo()
	{
		InitScoreForStars();
	}
	/// <summary>
	/// The one-, two- and three-enemy constructors all put their enemies into a single wave, in
	/// argument order.
	/// </summary>
	public LevelInfo(string singleEnemy)
	{
		var wave = new WaveInfo();
		wave.enemies.Add(new WaveEnemyInfo(singleEnemy));
		this.waves.Add(wave);
		InitScoreForStars();
	}
	public LevelInfo(string enemy1, string enemy2)
	{
		var wave = new WaveInfo();
		wave.enemies.Add(new WaveEnemyInfo(enemy1));
		wave.enemies.Add(new WaveEnemyInfo(enemy2));
		this.waves.Add(wave);
		InitScoreForStars();
	}
	public LevelInfo(string enemy1, string enemy2, string enemy3)
	{
		var wave = new WaveInfo();
		wave.enemies.Add(new WaveEnemyInfo(enemy1));
		wave.enemies.Add(new WaveEnemyInfo(enemy2));
		wave.enemies.Add(new WaveEnemyInfo(enemy3));
		this.waves.Add(wave);
		InitScoreForStars();
	}

	/// <summary>
	/// Clears first, so repeated calls always leave exactly three ascending thresholds: 0, 3300 and
	/// 4000.
	/// </summary>
	public void InitScoreForStars()
	{
		scoreForStars.Clear();
		scoreForStars.Add(0);
		scoreForStars.Add(3300);
		scoreForStars.Add(4000);
	}
}

public class WorldInfo
{
	public List<LevelInfo> levels = new List<LevelInfo>();
}
