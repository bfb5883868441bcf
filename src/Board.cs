/*
 * Collects the BoardSlot children once in Awake and treats their order as positions, so slot i
 * lines up with the i-th tile of a played word. LoadPowers clears every slot before assigning
 * level powers by index. ApplyPowers reads those powers back: letter bonuses go to tileSpecials
 * keyed by tile, and every other power goes to wordSpecials.
 */
using UnityEngine;
using System.Collections.Generic;

public class Board : MonoBehaviour 
{	
	List<GameObject> m_Slots = new List<GameObject>();

	public List<GameObject> Slots
	{
		get { return m_Slots; }
	}
	
	// Use this for initialization
	void Awake () 
	{
		BoardSlot[] slots = this.transform.GetComponentsInChildren<BoardSlot>();
		
		foreach (BoardSlot slot in slots)
		{
			m_Slots.Add(slot.gameObject);
		}
	}

	public bool ShouldDoAllAttack(int lengthOfWord)
	{
		for (int i = 0; i < lengthOfWord; i++)
		{
			BoardSlot slot = m_Slots[i].GetComponent<BoardSlot>();
			
			if (slot && slot.BoardPower == BoardPower.AttackAll)
			{
				return true;
			}
		}
		return false;
	}

	public void ApplyPowers(WordAttackInfo info)
	{
		// Both collections are cleared so that calling ApplyPowers again on the same info starts
		// from nothing.
		info.wordSpecials.Clear();
		info.tileSpecials.Clear();
		
		for (int i = 0; i < info.tiles.Count; i++)
		{
			Tile tile = info.tiles[i];
			
			BoardSlot slot = m_Slots[i].GetComponent<BoardSlot>();
			
			if (slot)
			{
				BoardPower power = slot.BoardPower;
				
				if (power != BoardPower.None)
				{
					if (power == BoardPower.DoubleLetter || power == BoardPower.TripleLetter)
					{
						info.tileSpecials.Add(tile, power);
					}
					else
					{
						info.wordSpecials.Add(power);
						
						// AttackAll replaces the targets with all enemies only when the first
						// current target is not the player.
						if (power == BoardPower.AttackAll && !info.damageTargets[0].IsPlayer())
						{
							BattleController battleController = FindObjectOfType(typeof(BattleController)) as BattleController;
							info.damageTargets = battleController.Enemies;
						}
					}
				}
			}
		}
	}

	public void ResetPowers()
	{
		foreach (GameObject boardSlot in m_Slots)
		{
			BoardSlot slotCmp = boardSlot.GetComponent<BoardSlot>();
			
			if(slotCmp != null)
			{
				slotCmp.ResetSpecials();
			}
		}
	}

	public void LoadPowers(LevelInfo info)
	{
		ResetPowers();

		for (int i = 0; i < m_Slots.Count; i++)
		{
			if (info.boardPowers.ContainsKey(i))
			{
				BoardSlot slotCmp = m_Slots[i].GetComponent<BoardSlot>();

				if(slotCmp != null)
				{
					slotCmp.ActivateBoardPower(info.boardPowers[i]);
				}
			}
		}
	}
}
