/*
 * Builds and refreshes the row of letter tiles for a battle. A weighted letter pool is filled once
 * from the serialized key/count lists and split into vowels and consonants. Each draw usually
 * starts from a dictionary word that fits a vowel cap and is padded from a shuffled copy of that
 * pool. vGenerateTiles resizes the tile pool and redraws until the letters have a vowel and pass
 * CanMakeWords. It then writes letters and scores into the tiles and reveals them one by one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TileSpawner : MonoBehaviour
{
	class CTileInfo
	{
		public char letter;
		public int score;
		public CTileInfo(char _letter, int _score)
		{
			letter = _letter;
			score = _score;
		}
	}

	/// <summary>
	/// Keeps vowels and consonants in separate lists and routes each char with bIsCharacterVowel.
	/// Index-based calls name the list through bVowel, so an index only has meaning within that
	/// list.
	/// </summary>
	public class CLetterPoolList
	{
		public List<char> m_consonantsPool;
		public List<char> m_vowelsPool;

		public CLetterPoolList(CLetterPoolList other)
		{
			// Copies both lists, so drawing from the copy leaves the source pool intact.
			m_consonantsPool = new List<char>(other.m_consonantsPool);
			m_vowelsPool = new List<char>(other.m_vowelsPool);
		}

		public CLetterPoolList()
		{
			m_consonantsPool = new List<char>();
			m_vowelsPool = new List<char>();
		}

		public void Add(char letter) {
			if(bIsCharacterVowel(letter)) {
				m_vowelsPool.Add(letter);
			}
			else {
				m_consonantsPool.Add(letter);
			}
		}

		public void Clear() {
			m_vowelsPool.Clear();
			m_consonantsPool.Clear();
		}

		public bool Contains(char letter) {
			if(bIsCharacterVowel(letter)) {
				return m_vowelsPool.Contains(letter);
			}
			else {
				return m_consonantsPool.Contains(letter);
			}
		}

		/// <summary>
		/// Returns the size of whichever list the letter is routed to.
		/// </summary>
		public int Count(char letter) {
			if(bIsCharacterVowel(letter)) {
				return m_vowelsPool.Count;
			}
			else {
				return m_consonantsPool.Count;
			}
		}

		public int Count(bool bVowel) {
			if(bVowel) {
				return m_vowelsPool.Count;
			}
			else {
				return m_consonantsPool.Count;
			}
		}

		public void Shuffle() {
			m_vowelsPool.Shuffle();
			m_consonantsPool.Shuffle();
		}

		public void Remove(char character) {
			if(bIsCharacterVowel(character)) {
				m_vowelsPool.Remove(character);
			}
			else {
				m_consonantsPool.Remove(character);
			}
		}

		public void RemoveAt(int index, bool bVowel) {
			if(bVowel) {
				m_vowelsPool.RemoveAt(index);
			}
			else {
				m_consonantsPool.RemoveAt(index);
			}
		}

		public void Insert(int index, char character) {
			if(bIsCharacterVowel(character)) {
				m_vowelsPool.Insert(index, character);
			}
			else {
				m_consonantsPool.Insert(index, character);
			}
		}

		public char nGetLetter(int index, bool bVowel) {
			if(bVowel) {
				return m_vowelsPool[index];
			}
			return m_consonantsPool[index];
		}

		public int IndexOf(char character) {
			if(bIsCharacterVowel(character)) {
				return m_vowelsPool.IndexOf(character);
			}
			return m_consonantsPool.IndexOf(character);
		}
	}

	public enum TileType
	{
		none = -1,
		wood,
		stone1,
		stone2,
		stone3,
		max
	}


	/// <summary>
	/// Cached after the first successful FindObjectOfType; while no spawner is found, each getCmp
	/// call searches again.
	/// </summary>
	private static TileSpawner m_tileSpawnerCmp = null;
	
	private List <string> 			m_RandomWordList = null;
	private WordGameDictionary		m_Dictionary = null;	
	
	public static WordGameDictionary m_playerDictionary;		
	public static WordGameDictionary m_AIDictionary;		

	public int poolMultiplier = 1;
	public int minVowels = 2;
	public int maxVowels = 5;
	public float tileSpaceX = 250f;
	private bool bFirstAttack = false;
	private bool bSecondAttack = false;
	static private GameObject m_tileSpawnerObject = null;
	static public GameObject getGameObject()
	{
		if(m_tileSpawnerObject == null)
			m_tileSpawnerObject = getCmp().gameObject;
		return m_tileSpawnerObject;
	}

	static public TileSpawner getCmp()
	{
		if(m_tileSpawnerCmp == null)
		{
			m_tileSpawnerCmp = FindObjectOfType(typeof(TileSpawner)) as TileSpawner;
		}
		
		return m_tileSpawnerCmp;
	}
	
	/// <summary>
	/// Only A, E, I, O and U in either case count as vowels; every other char, Y included, is
	/// treated as a consonant.
	/// </summary>
	static public bool bIsCharacterVowel(char character)
	{
		bool bIsVowel = false;
		switch(character)
		{
		case 'A':
		case 'E':
		case 'I':
		case 'O':
		case 'U':
		case 'a':
		case 'e':
		case 'i':
		case 'o':
		case 'u':
			bIsVowel = true;
			break;
		}
		
		return bIsVowel;
	}


	[SerializeField][HideInInspector] int mCount = 0;
	
	/// <summary>
	/// Resizes the parallel mKeys/mValues lists to the given length. It trims from the end, or
	/// appends entries whose key is a one-char string of '\0' with count 0; negative values are
	/// ignored. For example, 26 entries set to 28 gain two such entries.
	/// </summary>
	public int letterDistributionCount
	{
		get { return mCount; }
		set
		{
			if (value < 0) return;
			
			int count = mKeys.Count;
			
			if (count > value)
			{
				// Remove excess values
				for (int i = count - 1; i >= value; --i)
				{
					mKeys.RemoveAt(i);
					mValues.RemoveAt(i);
				}
			}
			else if (count < value)
			{
				// Add additional values
				for (int i = count; i < value; ++i)
				{
					mKeys.Add(System.Convert.ToString('\0'));
					mValues.Add(0);
				}
			}
			
			mCount = value;
		}
	}
	
	[SerializeField][HideInInspector] List<string> mKeys = new List<string>();
	[SerializeField][HideInInspector] List<int> mValues = new List<int>();
	
	// Needed by Custom Property Drawers.
	public List<string> serializedKeys { get { return mKeys; } }
	public List<int> serializedValues { get { return mValues; } }



	/// <summary>
	/// Fills in 26 letter/count pairs totalling 197 letters: 84 vowels (A 18, E 24, I 18, O 16, U
	/// 8) and 113 consonants.
	/// </summary>
	public void setDefaultCharacterSet()
	{
		mCount = 52;
		mKeys.Clear();
		mValues.Clear();

		mKeys.Add("A"); mValues.Add(18);
		mKeys.Add("B"); mValues.Add(4);
		mKeys.Add("C"); mValues.Add(4);
		mKeys.Add("D"); mValues.Add(8);
		mKeys.Add("E"); mValues.Add(24);
		mKeys.Add("F"); mValues.Add(4);
		mKeys.Add("G"); mValues.Add(6);
		mKeys.Add("H"); mValues.Add(4);
		mKeys.Add("I"); mValues.Add(18);
		mKeys.Add("J"); mValues.Add(2);
		mKeys.Add("K"); mValues.Add(2);
		mKeys.Add("L"); mValues.Add(8);
		mKeys.Add("M"); mValues.Add(4);
		mKeys.Add("N"); mValues.Add(12);
		mKeys.Add("O"); mValues.Add(16);
		mKeys.Add("P"); mValues.Add(4);
		mKeys.Add("Q"); mValues.Add(3);
		mKeys.Add("R"); mValues.Add(12);
		mKeys.Add("S"); mValues.Add(8);
		mKeys.Add("T"); mValues.Add(12);
		mKeys.Add("U"); mValues.Add(8);
		mKeys.Add("V"); mValues.Add(4);
		mKeys.Add("W"); mValues.Add(4);
		mKeys.Add("X"); mValues.Add(2);
		mKeys.Add("Y"); mValues.Add(4);
		mKeys.Add("Z"); mValues.Add(2);
	}

	CLetterPoolList getCharacterListFromTilePool()
	{
		CLetterPoolList clist = new CLetterPoolList();
		
		foreach(Tile  tile in m_tilePool)
		{
			clist.Add(tile.letter);
		}
		
		clist.Shuffle();

		return clist;
	}

	public void HideAllLetters(bool Hide)
	{
		if(m_tilePool != null)
		{
			if(Hide == true)
			{
				foreach(Tile tile in m_tilePool)
				{
					tile.vSetBorder(false);
				}
			}
			else
			{
				foreach(Tile tile in m_tilePool)
				{
					tile.vSetBorder(true);
				}
			}
		}
	}

	List<char> getRandomLetterList(int nLetterCount)
	{
		CLetterPoolList clist = null;


		List<char> list = new List<char>();
		// Random.Range with ints excludes its upper bound, so the +1 makes the cap inclusive:
		// minVowels 2 and maxVowels 5 give a cap from 2 to 5.
		int maxVowels = UnityEngine.Random.Range(minVowels, this.maxVowels + 1);
		string szWord = null;
		int vowelCount = 0;
		int consonantCount = 0;
		int tryCount = 0;
		// The list is refilled and shuffled from m_Dictionary only when it is empty, so words are
		// used up without repeats until it runs out.
		if(m_RandomWordList == null || m_RandomWordList.Count == 0)
		{
			m_RandomWordList = m_Dictionary.GetWordList(3, 3, string.Empty);
			if(m_RandomWordList != null)
			{
				m_RandomWordList.Shuffle();
			}
			else
			{	
				Debug.Log("NULL random word list");
			}
		}

		// Each try takes the front word off the list and matches it against a fresh pool copy,
		// removing each matched letter so that a repeated letter needs a repeated copy. A letter
		// missing from the pool pushes vowelCount past the cap, which rejects the word. Tries stop
		// at the first accepted word or when the list is empty.
		do
		{
			szWord = m_RandomWordList[0];
			m_RandomWordList.RemoveAt(0);
			
			vowelCount = 0;
			consonantCount = 0;
			clist = new CLetterPoolList(m_letterPool);
			clist.Shuffle();
			foreach (char  ch in szWord)
			{
				bool bIsVowel = bIsCharacterVowel(ch);
				if(bIsVowel == true)
					vowelCount++;
				else
				{
					consonantCount++;
				}
				
				int index = clist.IndexOf(ch);

				if(index == -1) // NO MATCH IN DICTIONARY
				{
					vowelCount = maxVowels+1;
					break;
				}
				
				clist.RemoveAt(index, bIsVowel);
			}

			tryCount++;
		}
		while(vowelCount > maxVowels && m_RandomWordList.Count > 0);
		
		// An accepted word's letters go in first and use up that many slots. Otherwise the draw
		// starts over from a clean pool with no vowels counted.
		if(szWord != null && vowelCount <= maxVowels)
		{
			foreach (char  ch in szWord)
			{
				list.Add(ch);
				nLetterCount--;
			}
		}
		else
		{
			Debug.Log("Random word not found!!");
			vowelCount = 0;
			clist = new CLetterPoolList(m_letterPool);
		}
		
		// What remains of the cap becomes the number of extra vowels. For example, cap 4,
		// nLetterCount 8 and a word with 1 vowel and 2 consonants leave 5 slots. Those become 3
		// vowels, then 2 consonants, for 8 letters in all.
		maxVowels-= vowelCount;
		
		clist.Shuffle();
		for(int i = 0 ; i < maxVowels ; i++)
		{
			list.Add(clist.nGetLetter(0, true));
			clist.RemoveAt(0, true);
			nLetterCount--;
		}

		for(int i = 0 ; i < nLetterCount ; i++)
		{
			list.Add(clist.nGetLetter(0, false));
			clist.RemoveAt(0, false);
		}
		list.Shuffle();

		// Until the initial tutorial is completed, the computed list is thrown away. This
		// spawner's first call returns the first fixed eight-letter set, and every later call
		// returns the second.
		if(PersistentData.bInitialTutorialCompleted ==false)
		{
			if(bFirstAttack == false)
			{
				bFirstAttack = true;
				List<char>newlist = new List<char>();
				string szNewLetterSet1 = "KXIXNHXT";
				foreach (char c in szNewLetterSet1)
				{
					newlist.Add(c);
				}
				return newlist;
			}
			else
			{
				List<char>newlist = new List<char>();
				string szNewLetterSet1 = "ONREDWGV";
				foreach (char c in szNewLetterSet1)
				{
					newlist.Add(c);
				}
				return newlist;
			}
		}

		return list;
	}
	

	/// <summary>
	/// Gives each letter a value regardless of case; any char outside A to Z scores 0. For example,
	/// 'q' scores 6.
	/// </summary>
	public int nGetLetterScore(char letter)
	{
		int score = 0;
		char upperChar = System.Char.ToUpper(letter);
		switch(upperChar)
		{
		case 'A': score = 1;
			break;
		case 'B': score = 3;
			break;
		case 'C': score = 3;
			break;
		case 'D': score = 2;
			break;
		case 'E': score = 1;
			break;
		case 'F': score = 4;
			break;
		case 'G': score = 2;
			break;
		case 'H': score = 4;
			break;
		case 'I': score = 1;
			break;
		case 'J': score = 5;
			break;
		case 'K': score = 5;
			break;
		case 'L': score = 1;
			break;
		case 'M': score = 3;
			break;
		case 'N': score = 1;
			break;
		case 'O': score = 1;
			break;
		case 'P': score = 3;
			break;
		case 'Q': score = 6;
			break;
		case 'R': score = 1;
			break;
		case 'S': score = 1;
			break;
		case 'T': score = 1;
			break;
		case 'U': score = 1;
			break;
		case 'V': score = 4;
			break;
		case 'W': score = 4;
			break;
		case 'X': score = 5;
			break;
		case 'Y': score = 4;
			break;
		case 'Z': score = 5;
			break;
		}
		
		return score;
	}


	public void vDestroyTilePool()
	{
		if(m_tilePool != null)
		{
			for(int i = 0 ; i < m_tilePool.Count ; i++)
			{
				Tile tile = m_tilePool[i];
				tile.vReset();
			}
		}
	}
	
	private List<Tile> m_tilePool = null;

	private CLetterPoolList m_letterPool = null;
	
	/// <summary>
	/// Sized by TileType.max (4) and indexed by the tile type that LevelSetup reports.
	/// </summary>
	public GameObject[] tilePreFabs = new GameObject[(int)TileType.max];
	private void InitLetterPool()
	{
		// Built only once, from the first character of each key repeated by its count, so later
		// changes to the distribution never reach an existing pool.
		if(m_letterPool == null)
		{
			m_letterPool = null;
			m_letterPool = new CLetterPoolList();

			for(int i = 0 ; i < mKeys.Count ; i++)
			{
				for(int j = 0 ; j < mValues[i] ; j++)
				{
					m_letterPool.Add(mKeys[i][0]);
				}
			}
		}
	}

	public void vGenerateTilePool(int nCount)
	{	
		StartCoroutine(vGenerateTiles(nCount));
	}

	private bool bBoxDisplayOnlyOnce = false;
	/// <summary>
	/// Letters and scores are assigned before the first yield, so they are in place when
	/// StartCoroutine returns. The reveal that follows spends 0.1 s per tile.
	/// </summary>
	public IEnumerator vGenerateTiles(int nCount)
	{
		BattleController battleController = FindObjectOfType(typeof(BattleController)) as BattleController;
		// After one completed run, the board slots for the current pool are all shown at once
		// instead of one per revealed tile.
		if(bBoxDisplayOnlyOnce == true)
			battleController.SetBoardSlotsVisible(true, m_tilePool.Count);
		vLoadDictionary();

		InitLetterPool();

		// Resizes the pool to nCount. The first call creates nCount tiles; later calls add the
		// difference, or reset and drop the surplus from the front. For example, 8 tiles with
		// nCount 6 reset and remove tiles 0 and 1.
		int nNewTileCount = nCount;
		if(m_tilePool == null)
			m_tilePool = new List<Tile>();
		else
			nNewTileCount = nCount - m_tilePool.Count;
		
		if(nNewTileCount > 0)
		{
			for(int i = 0 ; i < nNewTileCount ; i++)
			{
				GameObject newTileObj = Instantiate(tilePreFabs[(int)LevelSetup.eGetTileType()], Vector3.zero, Quaternion.identity) as GameObject;
				newTileObj.name = "Tile{"+i+"}";
				newTileObj.transform.parent = this.transform;
				newTileObj.transform.localScale = new Vector3(1, 1, 1);
				Tile newTileCmp = newTileObj.GetComponent<Tile>();
				newTileCmp.letter = 'A';
				newTileCmp.score = 0;
				m_tilePool.Add(newTileCmp);
			}
		}
		else if(nNewTileCount < 0)
		{
			int nRemoveCount = nNewTileCount * -1;
			for(int i = 0 ; i < nRemoveCount ; i++)
			{
				m_tilePool[i].vReset();
			}
			m_tilePool.RemoveRange(0, nRemoveCount);
		}

		m_letterPool.Shuffle();

		List<char> letterList = GenerateLetterList(nCount, battleController);
		

		
		// Draws repeat until the set has an uppercase vowel and CanMakeWords succeeds, with no
		// limit on the number of tries.
		while (!(HasVowels(letterList) && CanMakeWords(letterList)))
		{
			letterList = GenerateLetterList(nCount, battleController);
		}
		

		for (int i = 0; i < m_tilePool.Count; ++i)
		{
			Tile tileCmp = m_tilePool[i];

			tileCmp.enabled = true;
			tileCmp.setLetter(letterList[i]);
			tileCmp.setScore(nGetLetterScore(letterList[i]));
		}


		int kTileWidth = 1;
		int kOffsetX = 0;
		int nTileCnt = 0;
		int iboxcount = 1;
		float fTileXPos = 0f;

		foreach(Tile tile in m_tilePool)
		{
			tile.gameObject.SetActive(false);
			
		}

		foreach(Tile tile in m_tilePool)
		{
			yield return new WaitForSeconds(0.1f);
			tile.gameObject.SetActive(true);
			if(bBoxDisplayOnlyOnce == false)
				battleController.SetBoardSlotsVisible(true, (iboxcount+nTileCnt));
			
			battleController.sfxPlayer.PlayNamedSound("Piano_" + (iboxcount+nTileCnt), 1.0f, false);
			fTileXPos += kOffsetX;
			tile.transform.localPosition = new Vector3(fTileXPos, 0f, 0f);
			// Each tile sits kTileWidth + tileSpaceX to the right of the one before, so the
			// default of 250 gives x positions of 0, 251, 502 and so on.
			fTileXPos += kTileWidth + tileSpaceX;
			
			tile.vReset();
			nTileCnt++;
		}
		bBoxDisplayOnlyOnce = true;
	}

	/// <summary>
	/// Removes each letter of the set from the alphabet, one occurrence per letter, and calls
	/// GetWordList on the AI dictionary with 3, 8 and the leftover letters. Any non-empty result
	/// counts as success; for example, CAT leaves a 23-letter alphabet.
	/// </summary>
	private bool CanMakeWords(List<char> letterList)
	{
		string alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

		string letters = string.Empty;

		foreach(char letter in letterList)
			letters += letter;

		foreach(char letter in letters)
		{
			int index = alphabet.IndexOf(letter);

			if(index > -1)
				alphabet = alphabet.Remove(index, 1);
		}
		
		List<string> wordList = m_AIDictionary.GetWordList(3, 8, alphabet);
		if (wordList != null && wordList.Count > 0) {
			return true;
		}
		else
		{
			Debug.LogError("CanMakeWords: Dictionary does not have words!");
		}

		return false;
	}

	/// <summary>
	/// Checks only uppercase A, E, I, O and U, unlike bIsCharacterVowel.
	/// </summary>
	private bool HasVowels(List<char> letterList)
	{
		string alphabet = "AEIOU";

		foreach (char letter in letterList)
		{
			if (alphabet.IndexOf(letter) != -1)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Immunity letters overwrite the first positions of the drawn list, one each, and any beyond
	/// the list's length are dropped.
	/// </summary>
	private List<char> GenerateLetterList(int nCount, BattleController battleController)
	{
		List<char> letterList = getRandomLetterList(nCount);

		List<char> immunities = GetLetterImmunities(battleController);
		
		if (immunities != null && immunities.Count > 0)
		{
			for (int i = 0; i < immunities.Count; i++)
			{

				if (i < letterList.Count)
				{
					letterList[i] = immunities[i];
				}
				
			}
			
		}
		return letterList;
	}

	public void		vSetDictionary(WordGameDictionary dictionary)
	{
		m_Dictionary = dictionary;
	}

	public List<Tile> getTilePool()
	{
		return m_tilePool;
	}

	/// <summary>
	/// Both dictionaries are static, so they load once and are shared by every spawner.
	/// m_Dictionary is always pointed at the AI dictionary, replacing whatever vSetDictionary set.
	/// </summary>
	void vLoadDictionary()
	{

		if (m_playerDictionary == null)
		{
			m_playerDictionary = new WordGameDictionary();
			m_playerDictionary.vLoad("wgrpgAI-3-8");
		}		
		
		if(m_AIDictionary == null)
		{
			m_AIDictionary = new WordGameDictionary();
			m_AIDictionary.vLoad("NewAIDictionary");
		}

		m_Dictionary = m_AIDictionary;
	} 

	void Start()
	{
		vLoadDictionary();
	}

	/// <summary>
	/// Gathers the distinct weaknessLetter of each living enemy that has a LetterImmunityEffect.
	/// Returns an empty list, not null, when none apply.
	/// </summary>
	List<char> GetLetterImmunities (BattleController battleController)
	{
		List<char> weaknesses = new List<char>();
		
		foreach (CharacterBase enemy in battleController.Enemies)
		{
			if (enemy.IsAlive && enemy.HasStatusEffect(typeof(LetterImmunityEffect)))
			{
				LetterImmunityEffect statusEffect = (LetterImmunityEffect)enemy.GetStatusEffectOfType(typeof(LetterImmunityEffect));
				
				if (!weaknesses.Contains(statusEffect.weaknessLetter))
				{
					weaknesses.Add(statusEffect.weaknessLetter);
				}
			}
		}
		return weaknesses;
	}
}
