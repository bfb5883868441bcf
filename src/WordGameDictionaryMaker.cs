/*
 * At Start, builds the binary dictionary file that WordGameDictionary.vLoad reads. It splits an
 * assigned text asset into words and upper-cases each one. It groups the words by hash and writes
 * the groups to a file under the project's Resources folder. Save writes the version, then the
 * bucket count, then each bucket in ascending hash order with a one-byte count and its strings.
 * The version and hash function must match the reader's, or the file is ignored or lookups miss.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class WordGameDictionaryMaker : MonoBehaviour
{
	public const int kVersion = 1101;
	
	public TextAsset wordList;

	private string[] splitWords;

	/// <summary>
	/// Maps each hash to every word that produced it. A word repeated in the input is added again
	/// each time.
	/// </summary>
	private Dictionary<uint, List<string>> m_WordExportDB = new Dictionary<uint, List<string>>();






	//---------------------------------------------------------------------
	// Public Functions
	//--------------------------------------------------------------------	

	public static uint HashString(string szString)
	{
		const uint FNV1_32_INIT = 0x811c9dc5;
		const uint FNV1_32_PRIME = 0x01000193;
		uint hash = FNV1_32_INIT;

		for (int i = 0; i < szString.Length; i++)
		{
			hash *= FNV1_32_PRIME;
			hash ^= szString[i];
			hash += 1; // you better not be hashing '\0'
		}
		return hash;
	}


	public void Start()
	{
		// With no text asset assigned, Start does nothing and no file is written.
		if (wordList != null)
		{
			Debug.Log("Loading Words from CSV...");

			LoadFromWordList();

			if (splitWords != null)
			{
				Debug.Log("Loaded "+splitWords.Length + " Words..");
				Debug.Log("Processing hash lists...");
				ProcessWords();
				Debug.Log("Finished processing hash lists.");
				Debug.Log("Saving to file..");
				Save("NewAIDictionary.bytes");
				Debug.Log("Finished writing to file..");
			}
			else
			{
				Debug.LogError("Dictionary Maker could not load CSV words!");
			}
		}
	}

	#region Save / Load
	
	/// <summary>
	/// Saves our data as a file in our resources folder.
	/// </summary>
	void Save(string setFileName)
	{
		// In the editor, Application.dataPath is the project's Assets folder.
		string filePath = Application.dataPath + "/Resources/" + setFileName;
		
		MemoryStream DictionaryStream = new MemoryStream();
		BinaryWriter DictionaryWriter = new BinaryWriter(DictionaryStream);
		
		DictionaryWriter.Write(kVersion);

		int numHashEntries = m_WordExportDB.Keys.Count;
		DictionaryWriter.Write(numHashEntries);

		// SortedSet yields keys in ascending order, which is the order the reader's binary search
		// needs.
		foreach (uint k in new SortedSet<uint>(m_WordExportDB.Keys))
		{
			DictionaryWriter.Write(k);
			// Written as one byte to match the reader's ReadByte.
			DictionaryWriter.Write((byte)(m_WordExportDB[k].Count));
			foreach (string szWord in m_WordExportDB[k])
			{
				DictionaryWriter.Write(szWord);
			}
		}

		//End Writing
		DictionaryStream.Seek(0, SeekOrigin.Begin);
		
		// FileMode.Create replaces any existing file of the same name.
		FileStream outFileStream = new FileStream(filePath, FileMode.Create);
		DictionaryStream.WriteTo(outFileStream);
		outFileStream.Close();
		DictionaryStream.Close();
		DictionaryWriter.Close();
	}
	
	#endregion

	/// <summary>
	/// Loads our data..
	/// </summary>
	public void LoadFromWordList()
	{
		// Splits on every comma and every space. For "CAT, DOG", splitting would give "CAT", "",
		// "DOG", and RemoveEmptyEntries drops the empty piece between the comma and the space.
		splitWords = wordList.text.Split(", ".ToCharArray(),System.StringSplitOptions.RemoveEmptyEntries);
	}

	/// <summary>
	/// Processes the loaded words.
	/// </summary>
	void ProcessWords()
	{
		if (splitWords == null) return;

		foreach(string szWord in splitWords)
		{
			AddWord(szWord.ToUpper());
		}
	}

	public void AddWord(string word)
	{
		// Uses the same hash as the reader, on a word that ProcessWords has already upper-cased.
		uint hash = HashString(word);
		if (m_WordExportDB.ContainsKey(hash))
		{
			m_WordExportDB[hash].Add(word);
		}
		else
		{
			List<string> newList = new List<string>();
			newList.Add(word);
			m_WordExportDB.Add(hash, newList);
		}

	}




}
