/*
 * Builds a static lookup of enemy stats keyed by enemy id. Initialize loads the Monsters
 * collection from CodexManager.Project once. For each entry it maps the fields onto a
 * CharacterBaseInfo and expands two string fields into lists and dictionaries. GetEnemyInfo then
 * serves records by id. Cleanup empties the table and clears the loaded flag so the next
 * Initialize reloads it. ReadEnemyInfo fills the same table from an XML element with per-attribute
 * parsing.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using WyrmTale;

/// <summary>
/// Field defaults apply to any value the loader doesn't supply, for example health 1 and parrounds
/// 5.
/// </summary>
public class CharacterBaseInfo 
{
	public string id = string.Empty;
	public string title = string.Empty;
	public string prefab = string.Empty;
	public string description = string.Empty;
	public float attack = 1.0f;
	public float defense = 1.0f;
	public float intelligence = 1.0f;
	public float health = 1.0f;
	public int cooldown = 1;
	public int keys = 1;
	public int exp = 1;
	public int parrounds = 5;
	public int maxWordLength = 5;
	public string wordsound = "Enemy_Basic_Word";
	public string lettersound = "Enemy_Blob_Letter";
	public string abilities = string.Empty;
	public string custom = string.Empty;

	/// <summary>
	/// Derived by the loader: customData comes from the JSON in custom, and abilitiesList from the
	/// delimited abilities string.
	/// </summary>
	public Dictionary<string, string> customData = new Dictionary<string, string>();
	public List<string> abilitiesList = new List<string>();
}

public static class EnemyLibrary 
{
	private static Dictionary<string, CharacterBaseInfo> m_EnemyDB = new Dictionary<string, CharacterBaseInfo>();
	private static bool m_bLoaded = false;

	public static void Initialize()
	{
		if (m_bLoaded)
			return;	

		LoadCodexData();
		// Set only after loading returns, so a loading exception leaves the flag false. An absent
		// project still counts as loaded.
		m_bLoaded = true;
	}

    // I realized that my format of enemy data, which consisted of a Codex collection with Codex entries, was closer to JSON serialization than it was to XML serialization, so instead of taking the original path I decided to go with this approach. It would take me considerable time to trace down and fix what made XML serialization so difficult.
	private static void LoadCodexData()
	{
		if (CodexManager.Project != null)
		{
			CodexCollection Monsters = CodexManager.Project["Monsters"] as CodexCollection;
			if (Monsters != null)
			{
				// Each id is added with Dictionary.Add, so a duplicate id throws and stops the
				// rest of the load.
				foreach (var pair in Monsters.Entries)
				{
					CodexCollection.CodexEntry entry = pair.Value;

					CharacterBaseInfo cbi = new CharacterBaseInfo();
					CodexUtility.AutoMapToObject(entry, cbi, true);

					// Splits on commas and semicolons and drops empty pieces, so "fire,,ice;"
					// yields fire and ice.
					string[] abilities = cbi.abilities.Split(",;".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					if (abilities != null && abilities.Length > 0)
					{
						foreach (string ability in abilities)
						{
							cbi.abilitiesList.Add(ability);
						}
					}

					if (cbi.custom != null && cbi.custom != string.Empty)
					{
                        Debug.Log("Character has custom data: " + cbi.custom);
						// interpret the JSON string
                        JSON json = new JSON();
                        json.serialized = cbi.custom;
						foreach (string key in json.fields.Keys)
						{
							// Each JSON value is stored as its string form, and a repeated key
							// overwrites the earlier value.
							cbi.customData[key] = json[key].ToString();
							Debug.Log("Custom Data: " + key + " is " + cbi.customData[key]);
						}
					}

					// incorporate cbi into the enemy database
					m_EnemyDB.Add(cbi.id, cbi);
				}
			}

		}
    }

    private static void ReadEnemyInfo(XmlElement elem)
    {
        try
        {
            CharacterBaseInfo info = new CharacterBaseInfo();
            info.id = elem.Attributes["id"].Value;
            info.title = elem.Attributes["name"].Value;
            // Added before the optional attributes are parsed; later assignments still reach it
            // because the dictionary holds this same object.
            m_EnemyDB.Add(info.id, info);

            if (elem.HasAttribute("attack"))
            {
                // On a failed parse, TryParse writes 0 into the field, replacing its default.
                float.TryParse(elem.Attributes["attack"].Value, out info.attack);
            }
            if (elem.HasAttribute("defense"))
            {
                float.TryParse(elem.Attributes["defense"].Value, out info.defense);
            }
            if (elem.HasAttribute("intelligence"))
            {
                float.TryParse(elem.Attributes["intelligence"].Value, out info.intelligence);
            }
            if (elem.HasAttribute("health"))
            {
                float.TryParse(elem.Attributes["health"].Value, out info.health);
            }
            if (elem.HasAttribute("cooldown"))
            {
                int.TryParse(elem.Attributes["cooldown"].Value, out info.cooldown);
            }
            if (elem.HasAttribute("experience"))
            {
                int.TryParse(elem.Attributes["experience"].Value, out info.exp);
            }
            if (elem.HasAttribute("keys"))
            {
                int.TryParse(elem.Attributes["keys"].Value, out info.keys);
            }
            if (elem.HasAttribute("parRounds"))
            {
                int.TryParse(elem.Attributes["parRounds"].Value, out info.parrounds);
            }
            if (elem.HasAttribute("maxWordLength"))
            {
                int.TryParse(elem.Attributes["maxWordLength"].Value, out info.maxWordLength);
            }
            if (elem.HasAttribute("prefab"))
            {
                info.prefab = elem.Attributes["prefab"].Value;
            }
            if (elem.HasAttribute("abilities"))
            {
                string abilities = elem.Attributes["abilities"].Value;
                string[] abil = abilities.Split(",;".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (abil != null && abil.Length > 0)
                {
                    foreach (string ability in abil)
                    {
                        info.abilitiesList.Add(ability);
                    }
                }
            }
            // Every attribute of a customData child element becomes a key and value pair.
            if (elem["customData"] != null)
            {
                XmlElement customNode = elem["customData"];

                foreach (XmlAttribute attr in customNode.Attributes)
                {
                    info.customData[attr.Name] = attr.Value;
                }
            }
        }
		catch
		{
            Debug.LogError("Enemy Library failed to load enemy info for enemy: " + elem.Attributes["id"]);
		}
	}
	
	/// <summary>
	/// Clearing m_bLoaded lets a later Initialize reload from the codex.
	/// </summary>
	public static void Cleanup()
	{
		m_EnemyDB.Clear();
		m_bLoaded = false;
	}

	/// <summary>
	/// Returns null for an unknown id; a null id makes ContainsKey throw.
	/// </summary>
	public static CharacterBaseInfo GetEnemyInfo(string enemyId)
	{
		if (m_EnemyDB == null)
		{
            Debug.Log("no enemy db");
			return null;
		}
		if (m_EnemyDB.ContainsKey(enemyId))
		{
			return m_EnemyDB[enemyId];
		}

		return null;
	}

    public static bool IsLoaded()
    {
        return m_bLoaded;
    }
}
