/*
 * Prepares a battle by loading one level's data and queuing its first wave of enemies for
 * spawning.
 */
using RPGSystem;
using UnityEngine;

public static class LevelSetup
{
    public enum LevelType { ladder, challange, boss };
    static TileSpawner.TileType m_eTileType;

    public static void vSetupForPlayerLevel(LevelType levelType, int nLevelNumber, int nPlayerLevel)
    {
        // The library is loaded lazily on first use.
        if (!LevelLibrary.IsLoaded()) { LevelLibrary.Initialize(); }

        Random.seed = System.DateTime.Now.Millisecond;
        EnemySpawner.ClearSpawnInfo();
        // Levels are always read from world 0, indexed by nLevelNumber.
        LevelInfo scriptableLevel = LevelLibrary.GetWorldInfo(0).levels[nLevelNumber];
        BattleController.QueueLevel(scriptableLevel);

        // Only waves[0] is queued here, after earlier spawn info has been cleared.
        for (int i = 0; i < scriptableLevel.waves[0].enemies.Count; i++)
        {
            EnemySpawner.AddSpawnInfo(scriptableLevel.waves[0].enemies[i]);
        }

        // The tile type is set to wood whatever the arguments.
        m_eTileType = TileSpawner.TileType.wood;
    }

    public static TileSpawner.TileType eGetTileType() { return m_eTileType; }
}
