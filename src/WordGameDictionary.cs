/*
 * Loads a binary word list whose words are grouped into buckets, each keyed by a 32-bit hash of
 * the upper-case word, and answers whether a given word is in it. vLoad reads a version number,
 * then a bucket count, then each bucket's hash, one-byte word count and strings. It then sorts the
 * buckets by hash. bCheckWord hashes the upper-cased query and binary-searches the buckets by
 * hash. It then compares case-insensitively inside the matching bucket. GetWordList scans every
 * word to build a list filtered by length and letters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class WordGameDictionary
{
	public const int kVersion = 1101;
	public List<CWordEntry> m_allWords = new List<CWordEntry>();

	public WordGameDictionary()
	{
	}

	/// <summary>
	/// Orders entries by hash alone. Sort and BinarySearch must both use this comparer for lookups
	/// to land on the right bucket.
	/// </summary>
	private static WordEntryComparer m_WordEntryCompare = new WordEntryComparer();

	//---------------------------------------------------------------------
	// Load from file
	//---------------------------------------------------------------------
	public void vLoad(string setfileName)
	{
		TextAsset aiAsset = Resources.Load(setfileName) as TextAsset;
		
		if (aiAsset == null)
		{
			Debug.Log("Failed to load resource file ");
		}
		else
		{
			MemoryStream aiStream = new MemoryStream(aiAsset.bytes);
			BinaryReader DictionaryReader = new BinaryReader(aiStream);
			// The list is cleared only after the asset loads, so a missing resource leaves any
			// earlier words in place.
			m_allWords.Clear();
			
			int version = DictionaryReader.ReadInt32();
			// If the version differs, the list stays empty and every later check returns false.
			if (version == kVersion)
			{
				int nNumWordEntries = DictionaryReader.ReadInt32();
				
				for (int i = 0; i < nNumWordEntries; i++)
				{
					CWordEntry currentEntry = new CWordEntry();
					currentEntry.m_hash = DictionaryReader.ReadUInt32();
					// The count is a single byte, so a bucket holds at most 255 words.
					int numWords = DictionaryReader.ReadByte();
					for (int j = 0; j < numWords; j++)
					{
						currentEntry.m_szWordList.Add(DictionaryReader.ReadString());
					}
					m_allWords.Add(currentEntry);
				}
				// bCheckWord's BinarySearch relies on this order, whatever order the file uses.
				m_allWords.Sort(m_WordEntryCompare);
			}
			
			DictionaryReader.Close();
			aiStream.Close();
		}
	}

	public bool bCheckWord(string checkWord)
	{
		// The probe entry holds only the upper-cased word. Because m_hash starts at 0,
		// vSetBaseWord also computes its hash, which is all the comparer looks at.
		CWordEntry findCWordEntry = new CWordEntry();

		findCWordEntry.vSetBaseWord(checkWord);

		int found = m_allWords.BinarySearch(findCWordEntry, m_WordEntryCompare);

		if (found >= 0)
		{
			foreach (string entry in m_allWords[found].m_szWordList)
			{
				// A case-insensitive match, so a query of "cat" finds a stored "CAT". Upper-casing
				// before hashing is what brings any casing to the right bucket.
				if (string.Compare(entry,checkWord,true) == 0)
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Checks every word linearly, without using the hash or the sort order.
	/// </summary>
	public bool bCheckWord_Slow(string checkWord)
	{
		foreach (CWordEntry currEntry in m_allWords)
		{
			foreach (string entry in currEntry.m_szWordList)
			{
				if (string.Compare(entry, checkWord, true) == 0)
				{
					return true;
				}
			}
		}

		return false;
	}


	//---------------------------------------------------------------------
	// Access an allowable word list
	//---------------------------------------------------------------------

	public List<string> GetWordList(int nMinLength, int nMaxLength, string disallowedLetters = "")
	{
		// Both length bounds are inclusive. For example, min 3 and max 5 keeps CAT and HOUSE but
		// drops AT.
		List<string> retList = new List<string>();

		foreach (CWordEntry currEntry in m_allWords)
		{
			foreach (string entry in currEntry.m_szWordList)
			{
				if (entry.Length >= nMinLength && entry.Length <= nMaxLength)
				{
					bool bWordOk = true;
					foreach (char letter in entry)
					{
						// IndexOf(char) matches exact characters. Words built by the maker are
						// upper-case, so lower-case disallowed letters never match them. The
						// default empty string allows every word.
						if (disallowedLetters.IndexOf(letter) >= 0)
						{
							bWordOk = false;
							break;
						}
					}
					if (bWordOk)
					{
						retList.Add(entry);
					}

				}
			}
		}

		return retList;
	}

	/// <summary>
	/// A bucket of words that share one hash value.
	/// </summary>
	public class CWordEntry
	{
		public uint m_hash;
		public List<string> m_szWordList = new List<string>();

		public CWordEntry()
		{

		}
		//--------------------------------------------------------------
		// Public functions
		//--------------------------------------------------------------
		public static uint HashString(string szString)
		{
			// FNV-1 32-bit start value and prime, plus an extra +1 per character. An empty string
			// hashes to the start value. The maker's HashString must match this exactly, or
			// lookups miss.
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
		
		
		public void vSetBaseWord(string szWordBase)
		{
			// Upper-casing matches the ToUpper the maker applies before hashing each word.
			szWordBase = szWordBase.ToUpper();
			
			m_szWordList.Add(szWordBase);

			// The hash is set only on the first call, so later calls add words without changing
			// the key.
			if (m_hash == 0)
			{
				m_hash = HashString(szWordBase);
			}
		}



	}

	private class WordEntryComparer : IComparer<CWordEntry>
	{
		public WordEntryComparer()
		{

		}
		//--------------------------------------------------------------
		// Public functions
		//--------------------------------------------------------------
		public int Compare(CWordEntry a, CWordEntry b)
		{
			// CompareTo on uint orders hashes above int.MaxValue correctly.
			return a.m_hash.CompareTo(b.m_hash);
		}

	}
}
