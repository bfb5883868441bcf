/***  Inventory

Standard item list for use in an inventory class.
Defines item slots, slot limit, and other constants.
Defines accessors for the inventory.

***/
using System.Collections.Generic;
using System;
using System.IO;
public static class Inventory 
{
	/// <summary>
	/// Upper bound for the coin count; Save and Load clamp it into 0 to this value.
	/// </summary>
	public const int kMaxAllowedCoins = 9999999;
	public const int kMaxInventorySlots = 100;
	/// <summary>
	/// Most loot spawns bTrySpawnLoot allows per calendar day.
	/// </summary>
	public const int kMaxDailyLootSpawn = 5;
	// Enumeration for item types
	public enum ItemType {
		/// <summary>
		/// none is -1 and key starts at 0, so chest is 1, weapon 2, armor 3, ring 4 and count 5;
		/// bUnLockChest relies on weapon through ring being consecutive.
		/// </summary>
		none = -1,
		key = 0,
		chest,
		weapon,
		armor,
		ring,
		count
	}
	
	/// <summary>
	/// Year and day of the last loot reset, read back by Load. Together with m_LootSpawnCount they
	/// limit loot to kMaxDailyLootSpawn per day.
	/// </summary>
	static int m_nLastPlayedDayOfYear = 0;
	static int m_nLastPlayedYear = 0;
	static int m_LootSpawnCount = 0;
	// Base class for an item
	public class ItemBase {
		// Constructor
		public ItemBase(ItemType type, string name)
		{
			m_type = type; m_name = name;
		}
		public ItemBase()
		{
		}
		
		//Item Base - define here and set up accessors here
		public ItemType m_type = ItemType.none;
		/// <summary>
		/// Marker name for an item not yet named; vReset restores it.
		/// </summary>
		public string m_name = "<NOT_SET>";
		public bool m_bEquipped = false;
		public float m_fAttackBonus = 0.0f;
		public int m_nMaxWordLenghtBonus = 0;
		public float m_fTimerBonus = 0.0f;
		public float m_fMaxHealthBonus = 0.0f;
		public float m_fCritBonus = 0.0f;
		public float m_fHealthPowerupBonus = 0.0f;
		public int m_nPowerupSlot = -1;
		public RPGSystem.ETilePowerUpType m_ePowerupType = RPGSystem.ETilePowerUpType.none;
		/// <summary>
		/// Puts every field back to its initializer value, so the object can be reused as another
		/// item.
		/// </summary>
		public void vReset()
		{
			m_type = ItemType.none;
			m_name = "<NOT_SET>";
			m_bEquipped = false;
			m_fAttackBonus = 0.0f;
			m_nMaxWordLenghtBonus = 0;
			m_fTimerBonus = 0.0f;
			m_fMaxHealthBonus = 0.0f;
			m_fCritBonus = 0.0f;
			m_fHealthPowerupBonus = 0.0f;
			m_nPowerupSlot = -1;
			m_ePowerupType = RPGSystem.ETilePowerUpType.none;
		}
	}
	
	// List of inventory items
	public static List<ItemBase> m_allItems = new List<ItemBase>();
	public static int m_nCoinCount = 0;



	// Used to initialize the default (NEW) inventory
	public static void vReset()
	{
		// Clears the list and coins, then adds twelve named test items: four weapons, four armor
		// and four rings.
		m_allItems.Clear ();
		m_nCoinCount = 0;
		ItemBase aNewItem = new ItemBase(ItemType.weapon, "Weapon 1 test");
		AddItem (aNewItem);
		aNewItem = new ItemBase(ItemType.weapon, "Weapon 2 test");
		AddItem (aNewItem);
		aNewItem = new ItemBase(ItemType.weapon, "Weapon 3 test");
		AddItem (aNewItem);
		aNewItem = new ItemBase(ItemType.weapon, "Weapon 4 test");
		AddItem (aNewItem);
		
		aNewItem = new ItemBase(ItemType.armor, "armor 1 test");
		AddItem (aNewItem);
		aNewItem = new ItemBase(ItemType.armor, "armor 2 test");
		AddItem (aNewItem);
		aNewItem = new ItemBase(ItemType.armor, "armor 3 test");
		AddItem (aNewItem);
		aNewItem = new ItemBase(ItemType.armor, "armor 4 test");
		AddItem (aNewItem);
		
		aNewItem = new ItemBase(ItemType.ring, "ring 1 test");
		AddItem (aNewItem);
		aNewItem = new ItemBase(ItemType.ring, "ring 2 test");
		AddItem (aNewItem);
		aNewItem = new ItemBase(ItemType.ring, "ring 3 test");
		AddItem (aNewItem);
		aNewItem = new ItemBase(ItemType.ring, "ring 4 test");
		AddItem (aNewItem);
	}



	// Test for full inv
	public static bool bIsInventoryFull()
	{
		return m_allItems.Count >= kMaxInventorySlots;
	}
	

	// Attempt to generate loot
	public static bool bTrySpawnLoot()
	{
			       // Resets the daily count when the year or the day of year is later than stored,
			       // e.g. stored day 40 and today 41.
			       if(m_nLastPlayedYear < DateTime.Now.Year || m_nLastPlayedDayOfYear < DateTime.Now.DayOfYear)
				{
					m_LootSpawnCount = 0;
					m_nLastPlayedYear = DateTime.Now.Year;
					m_nLastPlayedDayOfYear = DateTime.Now.DayOfYear;
				}
				// Needs free space, fewer than five spawns today and a random roll above 0.7, so
				// about three tries in ten pass. Only a success counts toward the limit.
				if(!bIsInventoryFull() && m_LootSpawnCount < kMaxDailyLootSpawn && UnityEngine.Random.Range(0.0f,1.0f) > 0.7f)
				{
				m_LootSpawnCount ++;
				return true;
				}
		return false;
	}
	

	// Locked chest function
	public static bool bAddLockedChest()
	{
		// Adds a chest named "Treasure" only while fewer than 100 slots are used.
		if( m_allItems.Count < kMaxInventorySlots )
		{
			m_allItems.Add(new ItemBase(ItemType.chest, "Treasure") );
			return true;
		}
		
		return false;
	}



	// Unlocks a chest and places a weapon item in its place
	public static bool bUnLockChest( ItemBase chestItem, ItemBase keyItem)
	{
		// Any other pair of types leaves both items unchanged and returns false.
		if( chestItem.m_type == ItemType.chest && keyItem.m_type == ItemType.key )
		{
			// The chest is changed in place, so after vReset it keeps the "<NOT_SET>" name and
			// zero bonuses.
			chestItem.vReset();
			// The int Random.Range excludes its top value, so this picks weapon, armor or ring (2
			// to 4); the switch keeps any other value from standing as the type.
			chestItem.m_type = (ItemType) UnityEngine.Random.Range((int)ItemType.weapon, (int)ItemType.count);
			
			switch( chestItem.m_type )
			{
			case ItemType.weapon:
			case ItemType.armor:
			case ItemType.ring:
				break;
			default:
				chestItem.m_type = ItemType.chest;
			break;
			}
			
			
			if( chestItem.m_type >= ItemType.weapon && chestItem.m_type < ItemType.count )
			{
				// On success only the key leaves the list; the chest's slot now holds the new
				// item.
				m_allItems.Remove(keyItem);
				return true;
			}
		}
			
		return false;
	}



	//Name another way to add an item
	private static void AddItem( ItemBase item )
	{
		m_allItems.Add (item);
	}



	// Accessor functions
	public static List<ItemBase> getItemList( ItemType itemType)
	{
		// Returns a new list of the matching items; the items are the same objects held in
		// m_allItems.
		List<ItemBase> anItemsList = new List<ItemBase>(); 
		foreach (ItemBase aItem in m_allItems) 
		{
			if (aItem.m_type == itemType)
			{
				anItemsList.Add(aItem);
			}
		}
		return anItemsList;
	}



	// Inventory saving
	public static void Save( System.IO.BinaryWriter bw )
	{
		// Layout: item count, clamped coins, current year, current day of year and loot count.
		// Then, for each item, its type, name, six bonus values, powerup slot and powerup type.
		// Load must read in this order.
		bw.Write(m_allItems.Count);
		if( m_nCoinCount < 0)
		m_nCoinCount = 0;
		if( m_nCoinCount > kMaxAllowedCoins)
		m_nCoinCount = kMaxAllowedCoins;
		bw.Write(m_nCoinCount);
		// The current date is written, not the stored one, so the next Load treats this day as the
		// last played day.
		int iDayOfYear = DateTime.Now.DayOfYear;
		int iYear = DateTime.Now.Year;
		if(m_nLastPlayedYear < iYear || m_nLastPlayedDayOfYear < iDayOfYear)
			m_LootSpawnCount = 0;
		bw.Write(iYear);
		bw.Write(iDayOfYear);
		bw.Write(m_LootSpawnCount);
		// m_bEquipped is not written, so loaded items come back unequipped.
		foreach( ItemBase item in m_allItems )
		{
			//write type
			bw.Write((int)item.m_type);
			//write name
			bw.Write(item.m_name);
			bw.Write(item.m_fAttackBonus);
			bw.Write(item.m_nMaxWordLenghtBonus);
			bw.Write(item.m_fTimerBonus);
			bw.Write(item.m_fMaxHealthBonus);
			bw.Write(item.m_fCritBonus);
			bw.Write(item.m_fHealthPowerupBonus);
			bw.Write(item.m_nPowerupSlot);
			bw.Write((int)item.m_ePowerupType);
		}
	}



	// Inventory loading
	public static void Load( System.IO.BinaryReader br )
	{
		//when loading, reset the inv
		vReset();
		// vReset adds test items, so the list is cleared again before the saved items are read.
		m_allItems.Clear();

	    int nCount = br.ReadInt32 ();
		m_nCoinCount = br.ReadInt32();
		if( m_nCoinCount < 0)
			m_nCoinCount = 0;
		if( m_nCoinCount > kMaxAllowedCoins)
			m_nCoinCount = kMaxAllowedCoins;

		m_nLastPlayedYear		= br.ReadInt32();
		m_nLastPlayedDayOfYear	= br.ReadInt32();
		m_LootSpawnCount		= br.ReadInt32();
		// A loot count saved on an earlier day is dropped on load.
		if(m_nLastPlayedYear < DateTime.Now.Year || m_nLastPlayedDayOfYear < DateTime.Now.DayOfYear)
			m_LootSpawnCount = 0;

		// nCount comes from the data, and each item reads its fields in the order Save writes
		// them.
		for( int i = 0; i < nCount; i++ )
		{
			ItemBase item = new Inventory.ItemBase();
			item.m_type = (ItemType)br.ReadInt32 ();
			item.m_name = br.ReadString ();
			item.m_fAttackBonus = br.ReadSingle();
			item.m_nMaxWordLenghtBonus = br.ReadInt32();
			item.m_fTimerBonus = br.ReadSingle();
			item.m_fMaxHealthBonus = br.ReadSingle();
			item.m_fCritBonus = br.ReadSingle();
			item.m_fHealthPowerupBonus = br.ReadSingle();
			item.m_nPowerupSlot = br.ReadInt32();
			item.m_ePowerupType = (RPGSystem.ETilePowerUpType)br.ReadInt32();
			m_allItems.Add(item);
		}

	}

}
