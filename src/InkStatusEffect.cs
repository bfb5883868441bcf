/*
 * Marks a random number of tiles in the shared tile pool as inked, skipping confused tiles, when
 * the effect starts, and clears the ink flag on every tile when it stops.
 */
using UnityEngine;
using System.Collections.Generic;

public class InkStatusEffect : StatusEffect
{
	public int minTiles = 1;
	public int maxTiles = 1;

	public InkStatusEffect()
	{
	}

	public override void OnStart()
	{
		Debug.Log ("Applying Ink status effect.");

		var tilePool = TileSpawner.getCmp().getTilePool();

		// Integer Random.Range excludes the upper bound, so the +1 makes maxTiles reachable.
		int randomNumberOfTiles = Random.Range (minTiles, maxTiles + 1);
		var indices = new List<int>();
		int freeTiles = tilePool.FindAll(tile => tile.tileAnimator.GetBool("ConfuseActive") == false).Count;

		// Stopping at freeTiles keeps the redraw loop from spinning once every tile that is not
		// confused has been picked.
		for (int i = 0; i < randomNumberOfTiles && i < freeTiles; i++)
		{
			int randomIndex = Random.Range(0, tilePool.Count);
			while (indices.Contains(randomIndex) || tilePool[randomIndex].tileAnimator.GetBool("ConfuseActive") == true)
				randomIndex = Random.Range(0, tilePool.Count);
			
			Debug.Log ("Applying 'Ink' to tile " + randomIndex);
			tilePool[randomIndex].vActivateInkOnTile();
			indices.Add (randomIndex);
		}
	}
	
	public override void OnStop()
	{
		Debug.Log ("Stopping Ink status effect.");
		var tilePool = TileSpawner.getCmp().getTilePool();
		
		foreach (var tile in tilePool)
		{
			tile.vDeactivateInkOnTile();
		}
	}
}
