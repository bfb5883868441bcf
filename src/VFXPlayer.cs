/*
 * Spawns pooled particle effects for tile pickups, hits, deaths and a fireworks show. Every effect
 * is fetched through CFX_SpawnSystem.GetNextObject, and only once CFX_SpawnSystem.AllObjectsLoaded
 * is true; before that, every call silently does nothing. Most methods move the effect one unit
 * toward negative z from the given point. Where a tile is given, they parent the effect to it so
 * the effect moves with the tile. Other scripts reach the instance through getCmp, and sounds go
 * through the assigned sfxPlayer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VFXPlayer : MonoBehaviour 
{
	public GameObject PickupHeartVFX;
	public GameObject PickupSkullVFX;
	public GameObject CartoonFightVFX;
	public GameObject PickupDiamondVFX;
	
	public GameObject BatCloudVFX;
	
	public GameObject Fireworks_Red;
	public GameObject Fireworks_Blue;
	public GameObject Fireworks_Green;
	
	public GameObject HitVFX;
	public GameObject Explosion;
	public GameObject DeathVFX;
	
	public GameObject DrainVFX;
	public GameObject SteamVFX;
	
	public SFXPlayer sfxPlayer;

	/// <summary>
	/// Holds the result of the scene search done by getCmp.
	/// </summary>
	private static VFXPlayer m_vfxPlayer = null;
	public static VFXPlayer getCmp()
	{
        // The search runs on first use, and again whenever the cached reference reads as null, as
        // it does after the instance is destroyed.
        if (m_vfxPlayer == null)
        {
            m_vfxPlayer = (VFXPlayer)FindObjectOfType(typeof(VFXPlayer));
        }
        return m_vfxPlayer;
    }

	public void vPickupHeart1(Vector3 vPosition, GameObject tile)
	{		
		if(CFX_SpawnSystem.AllObjectsLoaded)
		{
			GameObject HeartObject = CFX_SpawnSystem.GetNextObject(PickupHeartVFX, true);

			vPosition.z -= 1;
			
			HeartObject.transform.position = vPosition;
			// A null tile is allowed here and leaves the heart unparented; PlayNamedEffect relies
			// on this.
			if(tile!=null)
			{
				HeartObject.transform.parent = tile.gameObject.transform;
			}
		}

	}
	
	public void vDeathVFX(Vector3 vPosition)
	{
		if(CFX_SpawnSystem.AllObjectsLoaded)
		{
			StartCoroutine(StartDeath(vPosition));
		}
	}
	
	IEnumerator StartDeath(Vector3 vPosition)
	{
		GameObject DeathVFXCopy = CFX_SpawnSystem.GetNextObject(DeathVFX, true);
		
		// The death effect sits one unit higher as well as one unit lower on z than the given
		// point, and it plays the "Erase" sound.
		vPosition.z-=1;
		vPosition.y+=1;
		DeathVFXCopy.transform.position = vPosition;
		sfxPlayer.PlayNamedSound("Erase");
		yield return new WaitForSeconds(0.1f);	
		
	}
	
	public void vPickupSkull1(Vector3 vPosition, GameObject tile)
	{		
		
		if(CFX_SpawnSystem.AllObjectsLoaded)
		{
			GameObject SkullObject = CFX_SpawnSystem.GetNextObject(PickupSkullVFX, true);
			
			vPosition.z -= 1;
			 
			SkullObject.transform.position = vPosition;
			// Unlike the heart and steam effects, this one reads tile without a check, so callers
			// must pass a tile.
			SkullObject.transform.parent = tile.gameObject.transform;
		}
				
	}
	
	public void vSteamVFX(Vector3 vPosition, GameObject tile)
	{		
		
		if(CFX_SpawnSystem.AllObjectsLoaded)
		{
			GameObject SteamVFXObject = CFX_SpawnSystem.GetNextObject(SteamVFX, true);
			vPosition.z -= 1;
			
			SteamVFXObject.transform.position = vPosition;
			if(tile != null)
			{
				SteamVFXObject.transform.parent = tile.gameObject.transform;
			}
		}

	}
	
	public void vCartoonFight(Vector3 vPosition, GameObject tile)
	{		
		
		if(CFX_SpawnSystem.AllObjectsLoaded)
		{
			GameObject CartoonHitObject = CFX_SpawnSystem.GetNextObject(CartoonFightVFX, true);
			
			vPosition.z -= 1;
			
			CartoonHitObject.transform.position = vPosition;
			// A tile is required here too, as in vPickupSkull1.
			CartoonHitObject.transform.parent = tile.gameObject.transform;
		}

		
	}

	
	public void vBatCloud(Vector3 vPosition, GameObject tile)
	{
		
		if(CFX_SpawnSystem.AllObjectsLoaded)
		{
			GameObject BatCloud = CFX_SpawnSystem.GetNextObject(BatCloudVFX, true);
		
			vPosition.z -= 1;
			
			BatCloud.transform.position = vPosition;
			BatCloud.transform.parent = tile.gameObject.transform;
		}
		
	}
    
    public void PlayNamedEffect(string effectName, Vector3 position)
    {
        // Names other than "Heal", "Drain" and "Steam" are ignored. Heal and Steam pass a null
        // tile, which only those two effects accept.
        if (effectName == "Heal")
        {
            vPickupHeart1(position, null);
        }
        else if (effectName == "Drain")
        {
            Drain(position);
        }
        else if (effectName == "Steam")
        {
            vSteamVFX(position, null);
        }
    }
	public void vDiamondPickup(Vector3 vPosition, GameObject tile)
	{
		
		if(CFX_SpawnSystem.AllObjectsLoaded)
		{
			GameObject DiamondObject = CFX_SpawnSystem.GetNextObject(PickupDiamondVFX, true);
			vPosition.z -= 1;
			DiamondObject.transform.position = vPosition;
			DiamondObject.transform.parent = tile.gameObject.transform;
		}
		
		
	}
	
	public void vHitEffect(Vector3 vPosition)
	{
		
		if(CFX_SpawnSystem.AllObjectsLoaded)
		{
		}
	}
	
	
	public void Drain(Vector3 pos)
	{
		
		if(CFX_SpawnSystem.AllObjectsLoaded)
		{

			GameObject DrainVFXObject = CFX_SpawnSystem.GetNextObject(DrainVFX, true);
			// The drain effect keeps the exact position given, with no z offset and no parent.
			DrainVFXObject.transform.position = pos;
		}
		
	
		
	}
	
	public void vStartFireworks()
	{
		StartCoroutine(StartFireworks());
	}
	 public IEnumerator StartFireworks()
	 {
		// If the pool is not loaded yet, the coroutine ends at once with no fireworks.
		if(CFX_SpawnSystem.AllObjectsLoaded)
		{

			// Seven bursts play 0.5 seconds apart, so the last one starts 3 seconds after the
			// first. Each sits at z 22 with fixed x and y and plays its own firework sound.
			GameObject RedFireworkCopy = CFX_SpawnSystem.GetNextObject(Fireworks_Red, true);
			sfxPlayer.PlayNamedSound("Firework", 0.05f);
			RedFireworkCopy.transform.position = new Vector3(-1, 2, 22);
			
			yield return new WaitForSeconds(0.5f);
			
			sfxPlayer.PlayNamedSound("Firework", 0.05f);
			GameObject BlueFireworkCopy = CFX_SpawnSystem.GetNextObject(Fireworks_Blue, true);
			BlueFireworkCopy.transform.position = new Vector3(9, 3, 22);
			
			yield return new WaitForSeconds(0.5f);
			
			sfxPlayer.PlayNamedSound("Firework", 0.05f);
			GameObject GreenFireworkCopy = CFX_SpawnSystem.GetNextObject(Fireworks_Green, true);
			GreenFireworkCopy.transform.position = new Vector3(4, 1, 22);
			
			yield return new WaitForSeconds(0.5f);
			
			sfxPlayer.PlayNamedSound("Firework", 0.05f);
			GameObject BlueFireworkCopy1 = CFX_SpawnSystem.GetNextObject(Fireworks_Blue, true);
			BlueFireworkCopy1.transform.position = new Vector3(2, 6, 22);

			
			yield return new WaitForSeconds(0.5f);
			
			sfxPlayer.PlayNamedSound("Firework", 0.05f);
			GameObject RedFireworkCopy1 = CFX_SpawnSystem.GetNextObject(Fireworks_Red, true);
			RedFireworkCopy1.transform.position = new Vector3(-5, 5, 22);

			
			yield return new WaitForSeconds(0.5f);
			
			sfxPlayer.PlayNamedSound("Firework", 0.05f);
			GameObject GreenFireworkCopy1 = CFX_SpawnSystem.GetNextObject(Fireworks_Green, true);
			GreenFireworkCopy1.transform.position = new Vector3(7, -3, 22);

			
			yield return new WaitForSeconds(0.5f);
			
			sfxPlayer.PlayNamedSound("Firework", 0.05f);
			GameObject BlueFireworkCopy2 = CFX_SpawnSystem.GetNextObject(Fireworks_Blue, true);
			BlueFireworkCopy2.transform.position = new Vector3(-1, 4, 22);	
		}
	}	
	
}
