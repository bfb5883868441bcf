/*
 * Spawns enemies from a static list of wave entries that other code fills through ClearSpawnInfo
 * and AddSpawnInfo before this component's Awake runs. Each named entry known to the enemy library
 * gets its prefab instantiated, set up and stored in Enemies.
 */
using UnityEngine;

using System.Collections.Generic;

public class EnemySpawner : MonoBehaviour {
	/// <summary>
	/// Static, so it is shared by every spawner and kept across scene loads until cleared.
	/// </summary>
	private static List<WaveEnemyInfo> m_SpawnList = new List<WaveEnemyInfo>();
	
	private List<CharacterBase> m_Enemies = new List<CharacterBase>();
	public List<CharacterBase> Enemies { get { return m_Enemies; } }
	
	public static void ClearSpawnInfo()
	{
		m_SpawnList.Clear ();
	}
	
	public static void AddSpawnInfo( WaveEnemyInfo enemyInfo )
	{
		m_SpawnList.Add( enemyInfo );
	}
	
	/// <summary>
	/// Skips entries with no name or unknown to the library; the return value is the number of list
	/// entries, not the number spawned.
	/// </summary>
	int SpawnEnemies()
	{
		for (int i = 0; i < m_SpawnList.Count; i++) 
		{
			string enemyName = m_SpawnList[i].name;
			if(enemyName != null)
			{
				CharacterBaseInfo enemyInfo = EnemyLibrary.GetEnemyInfo( enemyName );
				if(enemyInfo == null )
					continue;
				
				//now instantiate the enemy!
				Object prefab = Resources.Load("Prefabs/Enemies/" + enemyInfo.prefab );
				// Resources.Load looks for Prefabs/Enemies/ plus the enemy's prefab name; a
				// missing prefab gives null and is only logged.
				GameObject pgo = prefab != null ? (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity) : null;
				if(pgo != null)
				{
					pgo.name = enemyInfo.title;
					EnemySpawned em = pgo.GetComponent<EnemySpawned>();
					em.Setup(enemyInfo,m_SpawnList[i].customSetup);
					m_Enemies.Add(em);
				}
				else
				{
					Debug.Log("Failed to spawn enemy of type: " + enemyInfo.title);
				}
			}
		}
		return m_SpawnList.Count;
	}
	
	void Awake()
	{
		//load enemy library
		if( !EnemyLibrary.IsLoaded() )
			EnemyLibrary.Initialize();
		
		SpawnEnemies();
		
		if( Enemies.Count == 0 )
		{
			Debug.Log("Spawning default enemy");
		}
	}
}
