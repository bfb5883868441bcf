/*
 * Drives a computer-controlled enemy in a word battle: it counts down turns until it may act, then
 * either casts an ability or finds, scores and spells a word from the shared tile pool and submits
 * it against the player. TakeTurn seeds the candidate tiles and disallowed letters, then
 * UpdateTurn runs a state machine across frames. searchForWords matches dictionary words against
 * the tiles in batches, chooseWord groups the matches by score and picks one weighted by the
 * enemy's intelligence, selectTiles selects its tiles one per pick, and attack applies the damage.
 * A separately instantiated add-ons prefab holds the health bar, turn counter, speech bubbles and
 * selection controls, which Setup looks up by child path and the other methods show, hide or
 * animate. Update runs every frame regardless of turn, shaking the character after damage and
 * revealing the health bar once the battle controller asks for it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

/// <summary>
/// The turn flow leans on inherited members such as m_SelectedTiles, m_bTurnComplete,
/// m_ActiveAbility and Info. m_SelectedTiles holds the whole tile pool while searching and only the
/// chosen word's tiles after chooseWord.
/// </summary>
public class EnemySpawned : CharacterBase {
    /// <summary>
    /// Sibling component fetched in Setup; it receives the turn countdown and the damage and attack
    /// animations, and every use is null-checked.
    /// </summary>
    private EnemyPanel m_enemyPanel;

    /// <summary>
    /// One candidate word: the tiles that spell it, a cached AI score and flags for the power-ups
    /// among those tiles. The score and flags stay at their defaults until nGetLetterTileAIScore
    /// first runs on it.
    /// </summary>
    private class CTileWord {
        public int nScore;
        public bool bScoreSet = false;
        public bool bHasPoison = false;
        public bool bHasHealth = false;
        public bool bHasFreeze = false;
        public bool bHasDrain = false;
        public List<Tile> tiles = new List<Tile>();
    }

    /// <summary>
    /// Orders candidates by ascending AI score, so a list sorted with it keeps the best-scoring
    /// words at the end. Calling Compare fills in the score cache and power-up flags of both
    /// arguments as a side effect.
    /// </summary>
    private class TileComparer : IComparer<CTileWord> {
        public int Compare(CTileWord a, CTileWord b) {
            int scoreA = nGetLetterTileAIScore(a);
            int scoreB = nGetLetterTileAIScore(b);

            return scoreA - scoreB;
        }
    }

    private BattleController bc;

    /// <summary>
    /// Seconds between tile picks in selectTiles. At zero the pick timer never climbs back above
    /// zero, so one tile is picked per UpdateTurn call.
    /// </summary>
    private float selectLetterDelay = 0f;
    private float m_fLetterPickTimer = 0f;

    /// <summary>
    /// States of the turn machine in UpdateTurn. idle, damageReact and defeat do nothing there, and
    /// fadeOut has no case in the switch.
    /// </summary>
    private enum EnemyState { idle, searchForWords, chooseWord, selectTiles, attack, defeat, fadeOut, damageReact };

    private EnemyState m_eState = EnemyState.idle;

    /// <summary>
    /// Dictionary words allowed this turn. TakeTurn sets it to null, so the list is fetched again
    /// with that turn's disallowed letters the first time searchForWords runs.
    /// </summary>
    private List<string> m_allWords = null;

    /// <summary>
    /// Consumed and cleared by OnTurnCountDown, which then skips that turn's decrement.
    /// </summary>
    public bool bFreezeActive;

    /// <summary>
    /// Word chosen in chooseWord; selectTiles walks its tiles using m_nSelectingTileIndex.
    /// </summary>
    private CTileWord m_aAttackWord = null;
    /// <summary>
    /// Position in m_allWords reached by the batched search, carried over from frame to frame.
    /// </summary>
    private int m_nWordsSearchIndex = 0;
    /// <summary>
    /// Word budget per frame, so a large dictionary is scanned over several frames instead of
    /// stalling one.
    /// </summary>
    private int m_nWordsToSearchPerFrame = 1000;

    private int m_nSelectingTileIndex = 0;

    /// <summary>
    /// Every word the current tiles can spell, kept ascending by AI score through binary-search
    /// insertion.
    /// </summary>
    private List<CTileWord> m_aVailableWords = new List<CTileWord>();
    /// <summary>
    /// One representative word per distinct score, in ascending order; the intelligence roll picks
    /// an index into this list.
    /// </summary>
    private List<CTileWord> m_aTileScoreList = new List<CTileWord>();

    /// <summary>
    /// Alphabet letters with no matching tile in the pool, passed to the dictionary so it can leave
    /// out words that cannot be spelled.
    /// </summary>
    private string m_disallowedLetters;

    private TileComparer m_tileCompare = new TileComparer();
    private bool m_bDebugPaused;

    /// <summary>
    /// Remaining shake time; Update only shakes while this is positive.
    /// </summary>
    private float m_fShakeTimer = 0;
    /// <summary>
    /// Counts down to the next random offset and is refilled by m_fShakeSpeed, so offsets change at
    /// that interval rather than every frame.
    /// </summary>
    private float m_fShakeSpeedTimer = 0;
    /// <summary>
    /// Largest offset on each axis during a shake.
    /// </summary>
    private float m_fShakeAmount = 0;

    private float m_fShakeSpeed = 0;

    /// <summary>
    /// Base shake values that vApplyDamage scales by the damage taken.
    /// </summary>
    private float m_fDamageShakeAmount = 5.075f;
    private float m_fDamageShakeTime = 0.25f;
    private float m_fDamageShakeSpeed = .01f;

    /// <summary>
    /// One-shot guards so ComeAlive and BecomeDrawn set their animator parameters only once.
    /// </summary>
    private bool m_AnimatedAlive = false;
    private bool m_AnimateDrawn = false;

    /// <summary>
    /// Optional child named Character. When present, shaking moves it around its local origin
    /// instead of moving the whole enemy.
    /// </summary>
    private Transform m_CharacterTrans = null;

    private GameObject m_SpellingBubble = null;
    private GameObject m_AbilityBubble = null;
    private GameObject m_LetterBubble = null;
    private Transform m_EnemyTurnLabel = null;
    private Transform m_EraserShavings = null;
    private Transform m_TurnTutGameObject = null;
    private Transform m_TurnArrow = null;
    private UILabel m_HealthText = null;

    /// <summary>
    /// Rest position restored when a shake ends without a Character child; set in Setup and by
    /// HomePosition.
    /// </summary>
    private Vector3 m_vHomePosition;
    private GameObject m_Addons;

    /// <summary>
    /// Turns left before the enemy may act; TakeTurn ends the turn at once while this is positive.
    /// </summary>
    private int m_nAttackCountDown = 2;
    public int AttackCountDown { get { return m_nAttackCountDown; }
		// Every assignment, including += and -- elsewhere, pushes the value to the panel and to
		// the health bar's Action label. A count of 1 or less turns the label red and higher
		// counts turn it black.
		set 
		{ 
			m_nAttackCountDown = value; 
			
			if( m_enemyPanel != null )
			{
				m_enemyPanel.vSetTurnCountDown( m_nAttackCountDown );
			}
			
			if( m_Addons != null )
			{
				Transform actionTransform =  m_Addons.gameObject.transform.FindChild("HealthBar/Action");
				if( actionTransform )
				{
					UILabel actionLabel = actionTransform.GetComponent<UILabel>();
					if( actionLabel )
					{
						actionLabel.text = m_nAttackCountDown.ToString();
						
						if( m_nAttackCountDown <= 1 )
						{
							Color newColor;
							newColor.r=1;
							newColor.g=0;
							newColor.b=0;
							newColor.a=255;
							
							actionLabel.color = newColor;
						}
						else
						{
							Color newColor;
							newColor.r=0;
							newColor.g=0;
							newColor.b=0;
							newColor.a=255;
							
							actionLabel.color = newColor;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Goes through the property so both counters update; a negative value shortens the wait.
	/// </summary>
	public void vAddToCoolDown( int iAddToCoolDown )
	{
		AttackCountDown += iAddToCoolDown;
	}

    /// <summary>
    /// Dead enemies skip round bookkeeping. A countdown that has reached zero or below is refilled
    /// from Info.cooldown.
    /// </summary>
    public override void OnNewRound() {
        if (!IsAlive) { return; }

        base.OnNewRound();
        if (AttackCountDown <= 0) {
            AttackCountDown = this.Info.cooldown;
        }
    }

    /// <summary>
    /// Restores the full cooldown. Setup calls this after health is set, so a fresh enemy waits
    /// Info.cooldown turns.
    /// </summary>
    public override void Reset() {
        base.Reset();
        if (this.Info != null) {
            AttackCountDown = this.Info.cooldown;
        }
    }

    /// <summary>
    /// Sums tile scores with power-up adjustments and caches the result, so later calls return the
    /// cached value even if the tiles changed. Example: tiles scoring 2 and 3 with a 2x multiplier
    /// on the 3 give 2 + 3 + 3 = 8; a further poison tile worth 1 gives 8 + 1 - 8 = 1.
    /// </summary>
    private static int nGetLetterTileAIScore(CTileWord tileWord) {
        int score = 0;

        if (tileWord.bScoreSet) {
            return tileWord.nScore;
        }

        foreach (Tile tile in tileWord.tiles) {
            score += tile.score;

            // Health, freeze and drain raise the score and poison lowers it. The flags set here
            // feed the poison and health filters in chooseWord.
            if (tile.powerUpInfo != null) {
                switch (tile.powerUpInfo.eType) {
                    case RPGSystem.ETilePowerUpType.multiplier_2x:
                        score += tile.score;
                        break;
                    case RPGSystem.ETilePowerUpType.health:
                        score += 4;
                        tileWord.bHasHealth = true;
                        break;
                    case RPGSystem.ETilePowerUpType.poison:
                        score -= 8;
                        tileWord.bHasPoison = true;
                        break;
                    case RPGSystem.ETilePowerUpType.freeze:
                        score += 1;
                        tileWord.bHasFreeze = true;
                        break;
                    case RPGSystem.ETilePowerUpType.drain:
                        score += 3;
                        tileWord.bHasDrain = true;
                        break;
                    default:
                        break;
                }
            }
        }

        tileWord.nScore = score;
        tileWord.bScoreSet = true;

        return score;
    }

    /// <summary>
    /// Sums three uniform values in [-1, 1] for a bell-shaped spread in [-3, 3], then scales it.
    /// For example, mean 10 and stdev 2 give results between 4 and 16, clustered near 10.
    /// </summary>
    int nNormalizedRand(int mean, int stdev) {
        float x1 = UnityEngine.Random.Range(-1f, 1f) + UnityEngine.Random.Range(-1f, 1f) + UnityEngine.Random.Range(-1f, 1f);

        return (int)Math.Round(mean + x1 * stdev);
    }

    /// <summary>
    /// The add-ons prefab is created here, at the world origin, before Start, so that Setup can
    /// parent it under this enemy and search its children.
    /// </summary>
    void Awake() {
        var prefab = Resources.Load("Prefabs/Enemy_Addons");
        m_Addons = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);
    }

    /// <summary>
    /// Wires the add-ons to this enemy and hides their bubbles and overlays. Once Info is set, it
    /// also preloads sounds and sets health. Start calls this overload, so Info must already be
    /// assigned by then for the health and cooldown part to run.
    /// </summary>
    public override void Setup() {
        base.Setup();
        if (m_Addons)
        {
			m_Addons.transform.parent = transform;
			m_Addons.transform.localPosition = Vector3.zero;
			m_Addons.transform.localScale = new Vector3( 12.0f, 12.0f, 1.0f );
			m_HealthBar = m_Addons.GetComponentInChildren<HealthBar>();
			
			Transform wordBubblesTrans = m_Addons.transform.FindChild("WordBubbles");
			if( wordBubblesTrans )
			{
				Transform wordAttackTrans = wordBubblesTrans.FindChild("WordAttack");
				if( wordAttackTrans )
				{
					m_SpellingBubble = wordAttackTrans.gameObject;
					m_SpellingBubble.SetActive( false );				
				}
				
				Transform abilityTrans = wordBubblesTrans.FindChild("Ability");
				if( abilityTrans )
				{
					m_AbilityBubble = abilityTrans.gameObject;
					m_AbilityBubble.SetActive( false );				
				}
				
				Transform letterAttackTrans = wordBubblesTrans.FindChild("LetterAttack");
				if( letterAttackTrans )
				{
					m_LetterBubble = letterAttackTrans.gameObject;
					m_LetterBubble.SetActive( false );				
				}
			}
	
			DisableSelection();
			
			m_EnemyTurnLabel = m_Addons.transform.FindChild("EnemyTurnLabel");
			if( m_EnemyTurnLabel )
			{
				m_EnemyTurnLabel.gameObject.SetActive(false);
			}
			
			DisableSelection();
			
			m_EraserShavings = m_Addons.transform.FindChild("EraserShavings");
			if( m_EraserShavings )
			{
				m_EraserShavings.gameObject.SetActive(false);	
			}

			DisableSelection();
			
			DisableSelection();
			
			m_TurnArrow = m_Addons.transform.FindChild("TurnArrow");
			if( m_TurnArrow )
			{
				m_TurnArrow.gameObject.SetActive(false);	
			}
			
			DisableSelection();
		}
		
		// Read before the Info check, so shaking still works for an enemy without Info.
		m_CharacterTrans = transform.FindChild( "Character" );

		m_vHomePosition = transform.localPosition;

		// Without Info there is nothing to size or preload, and the method stops here.
		if (Info == null) { return; }

		//Preload sounds for the enemies
		SFXPlayer player = (SFXPlayer)FindObjectOfType(typeof(SFXPlayer));
		if (player)
		{
			if (Info.lettersound != null && Info.lettersound != string.Empty)
			{
				player.RequestPreload("Sounds/EnemySounds/" + Info.lettersound);
			}

			if (Info.wordsound != null && Info.wordsound != string.Empty)
			{
				player.RequestPreload("Sounds/EnemySounds/" + Info.wordsound);
			}
		}
        m_enemyPanel = this.GetComponent<EnemyPanel>();
		// Health must be set before Reset runs and before the bar is sized.
		MaxHealth = Info.health;
		Health = MaxHealth;
        Reset();
        SetupLetterImmunityLabel();
		if (m_HealthBar != null) {
			// Bar width grows linearly with max health: health 20 gives 0.2 + 20 × 0.0225 = 0.65.
			m_HealthBar.ScaleWidth( m_healthBarMinScale + MaxHealth * m_healthBarVariableScale );
		}
		
		// Update shows it again once the battle controller sets bTurnOnHealthBar.
		m_Addons.gameObject.transform.FindChild("HealthBar").gameObject.SetActive(false);//this is being toggled on and off again when it's Trolls turn
	}
	
	/// <summary>
	/// Writes the letter of each LetterImmunityEffect on this enemy into the child
	/// LetterImmunityLabel. For every other status effect it only logs a message.
	/// </summary>
	void SetupLetterImmunityLabel() {
		foreach (var effect in m_StatusEffects) {
			if (effect is LetterImmunityEffect) {
                LetterImmunityLabel letterImmunityText = GetComponentInChildren<LetterImmunityLabel>();
                if (letterImmunityText != null)
                {
                    letterImmunityText.text = (effect as LetterImmunityEffect).weaknessLetter.ToString();
                }
                else
                {
                    UnityEngine.Debug.Log("Letter Immunity text cannot be updated as LetterWeaknessLabel is null!");
                }
			}
            else
            {
                UnityEngine.Debug.Log("Letter Immunity text can't be updated because Enemy Panel is null!");
            }
		}
	}

    void Start() {
        Setup();
    }

    /// <summary>
    /// While set, chooseWord and selectTiles stand still; searchForWords keeps running.
    /// </summary>
    private void vDebugPause(bool bDebugPaused) {
        m_bDebugPaused = bDebugPaused;
    }

	/// <summary>
	/// Shared by all enemies; Setup combines them into the health bar width.
	/// </summary>
	private static float m_healthBarMinScale = 0.2f;
	private static float m_healthBarVariableScale = 0.0225f;//it ends up being 0.75 on the max
	
	/// <summary>
	/// The getter reads the live position, which includes a shake offset when there is no Character
	/// child. The setter also moves the rest point used to end a shake.
	/// </summary>
	public Vector3 HomePosition { get { return transform.localPosition; } set { transform.localPosition = value; m_vHomePosition = value; } }
	
	public void Update() {
		
		if( bc == null )
		{
			// Found lazily, because the controller may not exist yet when this enemy is set up.
			bc = (BattleController)FindObjectOfType( typeof(BattleController) );
		}
		
		// bPlayOnce makes this a one-time reveal per enemy.
		if( bPlayOnce && bc != null && bc.bTurnOnHealthBar )
		{
			m_Addons.gameObject.transform.FindChild("HealthBar").gameObject.SetActive(true);//this is being toggled on and off again when it's Trolls turn
			bPlayOnce = false;
		}
		
		float fDeltaTime = Time.deltaTime;
		// While the timer runs, each time the interval expires the character jumps to a random
		// offset of up to m_fShakeAmount on x and y around its rest point. On the frame the timer
		// runs out, it snaps back.
		if( m_fShakeTimer > 0 )
		{
			m_fShakeTimer -= fDeltaTime;
			m_fShakeSpeedTimer -= fDeltaTime;
			if( m_fShakeTimer > 0 )
			{
				if( m_fShakeSpeedTimer <= 0 )
				{
					// With a Character child the rest point is that child's local origin;
					// otherwise it is the enemy's home position.
					Vector3 shakePos = m_CharacterTrans ? Vector3.zero : m_vHomePosition;
					shakePos.x += m_fShakeAmount * UnityEngine.Random.Range( -1f, 1f );
					shakePos.y += m_fShakeAmount * UnityEngine.Random.Range( -1f, 1f );
					if( m_CharacterTrans )
					{
						m_CharacterTrans.localPosition = shakePos;
					}
					else
					{
						transform.localPosition = shakePos;
					}
					// Adding rather than assigning keeps the interval steady when a frame
					// overshoots it.
					m_fShakeSpeedTimer += m_fShakeSpeed;
				}
			}
			else
			{
				// This restore runs only on the frame in which the timer crosses zero.
				if( m_CharacterTrans )
				{
					m_CharacterTrans.localPosition = Vector3.zero;
				}
				else
				{
					transform.localPosition = m_vHomePosition;
				}
			}
		}
    }
	private bool bPlayOnce = true;
    /// <summary>
    /// Advances the current turn by one step per call; base.UpdateTurn runs first, and a completed
    /// turn does nothing.
    /// </summary>
    public override void UpdateTurn() {
        if (m_bTurnComplete) {
            return;
        }

        base.UpdateTurn();

        switch (m_eState) {
            case EnemyState.idle:
                break;
            case EnemyState.searchForWords:
                ShowEnemyTurnLabel(this.name);
                // Fetched once per turn: words of 3 to Info.maxWordLength letters that avoid the
                // disallowed letters. With no dictionary the list stays null, and every call logs
                // that no language is loaded.
                if (m_allWords == null) {
                    Stopwatch sw = new Stopwatch();
                    sw.Start();

                    int minWordLength = 3;
                    int maxWordLength = Info.maxWordLength;

                    if (TileSpawner.m_AIDictionary != null) {
                        m_allWords = TileSpawner.m_AIDictionary.GetWordList(minWordLength, maxWordLength, m_disallowedLetters);
                    }

                    sw.Stop();

                    UnityEngine.Debug.Log("Time to get all words: " + sw.ElapsedMilliseconds + " ms");
                }

                if (m_allWords != null) {
                    Stopwatch sw = new Stopwatch();
                    sw.Start();

                    // Stops at the per-frame budget or at the end of the list, whichever comes
                    // first; the index carries over to the next frame.
                    for (int i = 0; i < m_nWordsToSearchPerFrame && m_nWordsSearchIndex < m_allWords.Count; i++) {
                        string word = m_allWords[m_nWordsSearchIndex];

                        ++m_nWordsSearchIndex;

                        // A fresh copy for each word, so removing matched tiles only stops one
                        // tile from being used twice within the same word.
                        List<Tile> letterTiles = new List<Tile>(m_SelectedTiles);

                        CTileWord tileWord = new CTileWord();
                        // Greedy match: each letter takes the first unused tile with that letter.
                        // Letters with no tile are skipped, so the count check below decides
                        // whether the word can be spelled.
                        foreach (char letter in word) {
                            foreach (Tile thisTile in letterTiles) {
                                if (thisTile.letter == letter) {
                                    letterTiles.Remove(thisTile);
                                    tileWord.tiles.Add(thisTile);
                                    break;
                                }
                            }
                        }

                        // Every letter matched. Inserting at the binary-search position, or at the
                        // complement of a miss, keeps the list ascending by score, with equal
                        // scores placed beside their peers.
                        if (tileWord.tiles.Count == word.Length) {
                            int index = m_aVailableWords.BinarySearch(tileWord, m_tileCompare);

                            if (index < 0) {
                                index = ~index;
                            }

                            m_aVailableWords.Insert(index, tileWord);
                        }
                    }

                    // The search is done, and chooseWord runs on the next call.
                    if (m_nWordsSearchIndex >= m_allWords.Count) {
                        m_nSelectingTileIndex = 0;
                        m_eState = EnemyState.chooseWord;
                    }
                }
                else {
                    UnityEngine.Debug.Log("No language loaded for AI.");
                }
                break;
            case EnemyState.chooseWord:
                if (!m_bDebugPaused) {
                    Stopwatch sw = new Stopwatch();
                    sw.Start();

                    if (m_aVailableWords.Count > 0) {
                        // Partition the sorted tiles by score
                        var tileScorePartitions = new List<List<CTileWord>>();
                        // The list is ascending, so runs of equal score are contiguous and the
                        // partitions come out in ascending score order.
                        List<CTileWord> lastList = null;
                        int lastScore = 0;

                        for (int i = 0; i < m_aVailableWords.Count; ++i) {
                            if (!m_aVailableWords[i].bScoreSet) {
                                UnityEngine.Debug.Log("Score not set");
                            }

                            int score = m_aVailableWords[i].nScore;

                            if (lastList == null || score != lastScore) {
                                lastList = new List<CTileWord>();
                                tileScorePartitions.Add(lastList);
                                lastScore = score;
                            }

                            lastList.Add(m_aVailableWords[i]);
                        }

                        // Sort word lists first by containing removing any word with poison
                        // if there are other words in the partition.
                        for (int i = 0; i < tileScorePartitions.Count; ++i) {
                            // Only partitions holding more than one word are filtered. A partition
                            // whose words all carry poison ends up empty and is skipped below,
                            // while a lone poisoned word keeps its place.
                            if (tileScorePartitions[i].Count > 1) {
                                var tileWordsToRemove = new List<CTileWord>();

                                for (int j = 0; j < tileScorePartitions[i].Count; ++j) {
                                    if (tileScorePartitions[i][j].bHasPoison) {
                                        tileWordsToRemove.Add(tileScorePartitions[i][j]);
                                    }
                                }

                                foreach (CTileWord wordToRemove in tileWordsToRemove) {
                                    tileScorePartitions[i].Remove(wordToRemove);
                                }
                            }
                        }

                        m_aTileScoreList.Clear();

                        // For each equal score partition, first try to consolidate words with health
                        for (int i = 0; i < tileScorePartitions.Count; ++i) {
                            CTileWord tileWord = null;

                            // Remove all but one word with health, then choose it.
                            for (int j = 0; j < tileScorePartitions[i].Count; ++j) {
                                if (tileScorePartitions[i][j].bHasHealth && !tileScorePartitions[i][j].bHasPoison) {
                                    tileWord = tileScorePartitions[i][j];
                                    break;
                                }
                            }

                            // If there were no health powerups, pick one randomly.
                            if (tileWord == null && tileScorePartitions[i].Count > 0) {
                                int selectedTile = UnityEngine.Random.Range(0, tileScorePartitions[i].Count);
                                tileWord = tileScorePartitions[i][selectedTile];
                            }

                            // After this loop m_aTileScoreList holds at most one word per distinct
                            // score, still ascending, so a higher index means a stronger choice.
                            if (tileWord != null) {
                                m_aTileScoreList.Add(tileWord);
                            }
                        }

                        // Use intelligence as a linear chance for mapping the ai score
                        // choice to number from a pool of the highest scoring tile choices.
                        float fAIPercent = Info.intelligence / 100.0f;
                        // Target index. Intelligence 70 over 10 scores gives round(0.7 × 9) = 6;
                        // intelligence 100 targets the best word and intelligence 0 the worst.
                        int nChooseFromScore = (int)Math.Round(fAIPercent * (m_aTileScoreList.Count - 1));
                        if (nChooseFromScore >= m_aTileScoreList.Count) {
                            nChooseFromScore = (m_aTileScoreList.Count - 1);
                        }

                        // Lowest eligible index: (int)(10 × 0.3) = 3 in that example. Clamping
                        // keeps it at or below the target, so intelligence 0 leaves a pool holding
                        // only index 0.
                        int nPoolScoreMin = (int)((float)m_aTileScoreList.Count * (1 - fAIPercent));
                        if (nPoolScoreMin > nChooseFromScore) {
                            nPoolScoreMin = nChooseFromScore;
                        }

                        // Use a cubic ease in/out mapping to create an increasing likelihood of choosing 
                        // the current highest score to ensure the current choice
                        // is significantly weighted higher than the alternatives.
                        List<int> pool = new List<int>();
                        List<float> pool_options = new List<float>();
                        float fTotalChance;
                        float fHighChoice;

                        // The target index starts with weight 0.25.
                        fHighChoice = 0.25f;
                        pool.Add(nChooseFromScore);
                        pool_options.Add(0.25f);

                        float fRange = (float)(nChooseFromScore - nPoolScoreMin);

                        fTotalChance = fHighChoice;
                        // Each lower index gets a smoothstep weight of its distance from the
                        // bottom, scaled by 0.75. With target 6 and minimum 3 (range 3), index 3
                        // gets 0, index 4 about 0.19 and index 5 about 0.56, for a total of 1.0
                        // with index 6's 0.25.
                        while (nPoolScoreMin < nChooseFromScore) {
                            float fChance = 1 - ((nChooseFromScore - nPoolScoreMin) / fRange);
                            fChance = ((3 * fChance * fChance) - 2 * fChance * fChance * fChance);
                            fChance = fChance * 0.75f;

                            // insert into sorted chance
                            int index = pool_options.BinarySearch(fChance);
                            if (index < 0) {
                                index = ~index;
                            }

                            pool.Insert(index, nPoolScoreMin);
                            pool_options.Insert(index, fChance);

                            ++nPoolScoreMin;
                            fTotalChance += fChance;
                        }

                        // Roll a random value in range of the total accumulated chances in the pool
                        float fRandom = UnityEngine.Random.Range(0.0F, fTotalChance);
                        int nSelectedScore = pool[pool.Count - 1];

                        for (int i = 0; i < pool_options.Count; i++) {
                            fRandom -= pool_options[i];

                            if (fRandom <= 0) {
                                nSelectedScore = pool[i];
                                break;
                            }
                        }

                        // The selected pool value is an index into m_aTileScoreList, not a score.
                        int nSelectedTile = nSelectedScore;

                        m_aAttackWord = m_aTileScoreList[nSelectedTile];

                        // Steps down to lower-scoring words while the pick spells the last word
                        // played. Index 0 is kept even if it matches.
                        while (StatSystem.tilesToWord(m_aAttackWord.tiles) == bc.GetLastPlayedWord() && nSelectedTile > 0)
                        {
                            nSelectedTile--;
                            m_aAttackWord = m_aTileScoreList[nSelectedTile];
                        }
                        m_eState = EnemyState.selectTiles;
                        // From here m_SelectedTiles holds only the chosen word's tiles, which
                        // selectTiles and attack use.
                        m_SelectedTiles = m_aAttackWord.tiles;

                        sw.Stop();

                        UnityEngine.Debug.Log("Time to get choose a word: " + sw.ElapsedMilliseconds + " ms");
                    }
                    else {
                        // With no spellable word the enemy drops back to idle and never reaches
                        // selectTiles or attack this turn.
                        Overlay.instance.DebugMessage("No available words", 0);
                        UnityEngine.Debug.Log("No available words");
                        m_eState = EnemyState.idle;
                    }
                }
                break;
            case EnemyState.selectTiles:
                // The board slots are shown before any letter is placed.
                if (m_BattleController != null && !m_BattleController.bAreBoardSlotsVisible) {
                    m_BattleController.SetBoardSlotsVisible(true, 99);
                }

                if (!m_bDebugPaused) {
                    m_fLetterPickTimer -= Time.deltaTime;
                    if (m_fLetterPickTimer <= 0) {
                        m_fLetterPickTimer += selectLetterDelay;

                        // Once every tile has been picked, the word is submitted to the controller
                        // and shown in a bubble for two seconds; attack runs on the next call.
                        if (m_aAttackWord == null ||
                            m_nSelectingTileIndex >= m_aAttackWord.tiles.Count) {
                            // Show bubble on current team
                            WordAttackInfo wordInfo = new WordAttackInfo();
                            wordInfo.tiles = m_SelectedTiles;
                            wordInfo.word = StatSystem.tilesToWord(m_SelectedTiles);
                            wordInfo.damageTargets.Add(bc.Player);
                            bc.OnSubmitWord(wordInfo);

                            StartCoroutine(ShowWordBubble(wordInfo));
                            m_eState = EnemyState.attack;
                        }
                        else {
                            Tile letterTile = m_aAttackWord.tiles[m_nSelectingTileIndex];
                            m_nSelectingTileIndex++;

                            bc.SelectTile(letterTile);
                        }
                    }
                }
                break;
            case EnemyState.attack:
                // A fresh attack info is built from the same tiles. Drain and doubledamage,
                // checked in that order, replace the plain word attack and clear m_bTurnComplete
                // after Execute, undoing any completion flagged during it.
                WordAttackInfo attackInfo = new WordAttackInfo();
                attackInfo.tiles = m_SelectedTiles;
                attackInfo.word = StatSystem.tilesToWord(m_SelectedTiles);
                attackInfo.damageTargets.Add(bc.Player);

                if (Info.abilitiesList.Contains("drain")) {
                    m_ActiveAbility = new Drain(this, attackInfo);
                    m_ActiveAbility.Execute();
                    m_bTurnComplete = false;
                }
                else if (Info.abilitiesList.Contains("doubledamage")) {
                    m_ActiveAbility = new doubledamage(this, attackInfo);
                    m_ActiveAbility.Execute();
                    m_bTurnComplete = false;
                }
                else {
                    PerformWordAttack(attackInfo);
                }

                // Returning to idle lets the next TakeTurn start a new search.
                m_eState = EnemyState.idle;
                break;
            case EnemyState.damageReact:
                break;
            case EnemyState.defeat:
                break;
        }
    }

    /// <summary>
    /// Shows the bubble only if it exists and is hidden, so an overlapping call does not replay the
    /// sound; either way, the coroutine hides it after two seconds. The points label shows the
    /// saved running total, not this word's points.
    /// </summary>
    public IEnumerator ShowWordBubble(WordAttackInfo wordInfo) {
        if (this.m_SpellingBubble && !this.m_SpellingBubble.activeSelf) {
            if (Info.wordsound != null) {
                SFXPlayer player = FindObjectOfType(typeof(SFXPlayer)) as SFXPlayer;
                if (player) {
                    player.PlayNamedSound(Info.wordsound, 0.8f);
                }
                vPlayAttackAnim();
            }

            this.m_SpellingBubble.SetActive(true);
            UILabel theLabel = this.m_SpellingBubble.GetComponentInChildren<UILabel>();
            if (theLabel) {
                theLabel.text = wordInfo.word;
            }

            UILabel thePointsLabel = theLabel.gameObject.transform.FindChild("PointsLabel").gameObject.transform.GetComponent<UILabel>();
            if (thePointsLabel) {
                thePointsLabel.text = SaveGameData.m_nTotalPoints.ToString() + " Points"; 
            }
        }
        yield return new WaitForSeconds(2.0f);

        this.HideWordBubble();
    }

    public void HideWordBubble() {
        if (this.m_SpellingBubble) {
            this.m_SpellingBubble.SetActive(false);
        }
    }

    /// <summary>
    /// Same pattern as ShowWordBubble with a half-second display. The letter is shown upper-cased,
    /// the label shows the given points, and it shows even if the bubble is already active.
    /// </summary>
    public IEnumerator ShowLetterBubble(char letter, int points) {
        if (this.m_LetterBubble) {
            if (Info.lettersound != null) {
                SFXPlayer player = FindObjectOfType(typeof(SFXPlayer)) as SFXPlayer;
                if (player) {
                    player.PlayNamedSound(Info.lettersound, 0.8f);
                }
            }

            this.m_LetterBubble.SetActive(true);
            UILabel theLabel = this.m_LetterBubble.GetComponentInChildren<UILabel>();
            if (theLabel) {
                theLabel.text = Char.ToUpper(letter).ToString();
            }

            UILabel thePointsLabel = theLabel.gameObject.transform.FindChild("PointsLabel").gameObject.transform.GetComponent<UILabel>();
            if (thePointsLabel) {
                thePointsLabel.text = points.ToString();
            }
        }
        yield return new WaitForSeconds(0.5f);

        this.HideLetterBubble();
    }

    public void HideLetterBubble() {
        if (this.m_LetterBubble) {
            NGUITools.SetActive(this.m_LetterBubble, false);
        }
    }

    /// <summary>
    /// Stays visible until HideAbilityBubble, which OnTurnEnd calls.
    /// </summary>
    public void ShowAbilityBubble(string ability) {
        if (this.m_AbilityBubble) {
            this.m_AbilityBubble.SetActive(true);
            UILabel theLabel = this.m_AbilityBubble.GetComponentInChildren<UILabel>();
            if (theLabel) {
                theLabel.text = ability;
            }
        }
    }

    public void HideAbilityBubble() {
        if (this.m_AbilityBubble) {
            this.m_AbilityBubble.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the given name followed by 's TURN; searchForWords calls this on every step with the
    /// game object's name.
    /// </summary>
    public void ShowEnemyTurnLabel(string enemyName) {
        if (this.m_EnemyTurnLabel) {
			this.m_EnemyTurnLabel.gameObject.SetActive(true);
            UILabel theLabel = this.m_EnemyTurnLabel.GetComponentInChildren<UILabel>();
            if (theLabel) {
                theLabel.text = enemyName + "'s TURN";
            }
        }
    }
    public void HideEnemyTurnLabel() {
        if (this.m_EnemyTurnLabel) {
            this.m_EnemyTurnLabel.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Restarts any shake in progress. The interval timer starts full, so the first offset appears
    /// after fShakeSpeed seconds.
    /// </summary>
    public void vStartShake( float fShake, float fShakeTime, float fShakeSpeed )
    {
        m_fShakeTimer = fShakeTime;
        m_fShakeAmount = fShake;
        m_fShakeSpeed = fShakeSpeed;
        m_fShakeSpeedTimer = m_fShakeSpeed;
    }
    /// <summary>
    /// Update restores the rest position only while the timer is positive at the start of a frame,
    /// so this stops the motion without moving the character back.
    /// </summary>
    public void vStopShake()
    {
        m_fShakeTimer = 0;
        m_fShakeAmount = 0;
    }

    /// <summary>
    /// Counts the defeat and reports progress toward three achievements as a percentage of 100, 200
    /// and 300 defeats; 50 defeats report 50, 25 and about 16.7. It then shows eraser shavings,
    /// hides the health bar, plays the death effect at the bar's position, ends status effects tied
    /// to this enemy and cleans up.
    /// </summary>
    public override void OnDeath() {
        base.OnDeath();
        SaveGameData.m_nScroodlesErased++;
        Achievements.UpdateAchievementProgress("remover", (((float)SaveGameData.m_nScroodlesErased)/(100f)) * 100f);
        Achievements.UpdateAchievementProgress("de_inker", (((float)SaveGameData.m_nScroodlesErased) / (200f)) * 100f);
        Achievements.UpdateAchievementProgress("eraserator", (((float)SaveGameData.m_nScroodlesErased) / (300f)) * 100f);

        if ( m_EraserShavings ) {
            m_EraserShavings.gameObject.SetActive(true);
        }
        m_eState = EnemyState.defeat;
		if( m_HealthBar ) {
			m_HealthBar.vSetPanelFade( 0.0f );
			m_HealthBar.gameObject.SetActive( false );
		}
        if (m_HealthBar) {
            VFXPlayer.getCmp().vDeathVFX(m_HealthBar.gameObject.transform.position);
        }

        // A speed-up effect on the player is ended only when this enemy cast it.
        if (this.bc != null && this.bc.Player != null && this.bc.Player.HasStatusEffect(typeof(WordWickSpeedupEffect))) {
            WordWickSpeedupEffect effect = (WordWickSpeedupEffect)this.bc.Player.GetStatusEffectOfType(typeof(WordWickSpeedupEffect));

            if (effect != null && effect.caster == this) {
                effect.OnStop();
                effect.isDone = true;
            }
        }

        if (HasStatusEffect(typeof(ConfusionStatusEffect))) {
            ConfusionStatusEffect effect = (ConfusionStatusEffect)this.GetStatusEffectOfType(typeof(ConfusionStatusEffect));
			effect.OnStop();
			effect.isDone = true;
        }
		
		if (HasStatusEffect(typeof(InkStatusEffect))) {
			InkStatusEffect effect = (InkStatusEffect)this.GetStatusEffectOfType(typeof(InkStatusEffect));
			effect.OnStop();
			effect.isDone = true;
		}

        CleanupStatusEffects();
    }

    public override void vApplyDamage(SDamageInfo damageInfo) {
        // Damage to a dead enemy is ignored, so no shake or animation plays.
        if (!IsAlive) {return;} //don't take more damage if you are dead already
        
        base.vApplyDamage(damageInfo);
        if( m_enemyPanel) {
            m_enemyPanel.vPlayDamageAnim();
        }
        // Shake size and length scale with damage: 6 damage gives multiplier 2, so an offset of
        // about 10.15 for 0.5 seconds, while the interval stays fixed.
        var shakeMultiplier = damageInfo.fDamage / 3; // Standard damage match is 3 letters which is perfect matching, expect to take about 10% of the shake spread

        vStartShake(m_fDamageShakeAmount * shakeMultiplier, m_fDamageShakeTime * shakeMultiplier, m_fDamageShakeSpeed);
    }

    /// <summary>
    /// Clears the search state so the next TakeTurn starts from scratch.
    /// </summary>
    public override void OnTurnTimeout() {
		UnityEngine.Debug.Log("vTurnTimeOut " + gameObject.name);
        UnityEngine.Debug.Log("Enemy Round time out??");

        base.OnTurnTimeout();
        m_eState = EnemyState.idle;

        m_aVailableWords.Clear();
        m_nWordsSearchIndex = 0;
        m_aAttackWord = null;
    }

    /// <summary>
    /// Returns the first usable ability in a fixed priority order, or null so that TakeTurn falls
    /// back to searching for a word. Each candidate after summon is considered only when nothing
    /// earlier was chosen.
    /// </summary>
    public Ability PickAbility() {
		Ability ability = null;
		
		if( Info.customData.ContainsKey("summonCharacter") )
		{
			string summonCharacter = Info.customData["summonCharacter"];
			int chance = 100;
			bool canSummonCharacter = true;
			if( Info.customData.ContainsKey("summonChance") )
			{
				// TryParse sets chance to 0 when the text is not a number.
				Int32.TryParse( Info.customData["summonChance"], out chance );
			}
			if( chance < 100 )
			{
				// The roll runs from 0 to 99 and summoning is blocked when it exceeds chance, so
				// chance 30 allows rolls 0 to 30, that is 31 of 100. A chance of 100 or more skips
				// the roll.
				int roll = globalRandom.random.Next( ) % 100;
				if( roll > chance )
				{
					canSummonCharacter = false;
				}
			}
			
			if( canSummonCharacter )
			{
				Summon summon = new Summon(this);
				summon.SummonCharacter = summonCharacter;
				if (summon.CanExecute()) {
					ability = summon;
				}
			}
		}
		
        // Instant death is taken without a CanExecute check.
        if (ability == null && this.Info.abilitiesList.Contains("instant_death")) {
            InstantDeath instantDeath = new InstantDeath(this, this.bc.Player);
            ability = instantDeath;
        }

        if (ability == null && this.Info.abilitiesList.Contains("duplicate"))
        {
            Duplicate duplicate = new Duplicate(this);
            if (duplicate.CanExecute())
            {
                ability = duplicate;
            }
        }

        if (ability == null && this.Info.abilitiesList.Contains("speed_up"))
        {
            SpeedUp speedUp = new SpeedUp(this);
            if (speedUp.CanExecute())
            {
                ability = speedUp;
            }
        }

        // Targets are all living enemies, this one included, passed through the ability's Info
        // dictionary before CanExecute.
        if (ability == null && this.Info.abilitiesList.Contains("heal_all")) {
            HealAll heal = new HealAll(this);
            List<CharacterBase> healTargets = new List<CharacterBase>();

            foreach (CharacterBase target in this.bc.Enemies) {
                if (target.IsAlive) {
                    healTargets.Add(target);
                }
            }
            
            heal.Info.Add("targets", healTargets);

            if (heal.CanExecute()) {
                ability = heal;
            }
        }

        // Same as heal_all, but this enemy is left out of the targets.
        if (ability == null && this.Info.abilitiesList.Contains("heal_other")) {
            HealOther heal = new HealOther(this);
            List<CharacterBase> healTargets = new List<CharacterBase>();
            
            foreach (CharacterBase target in this.bc.Enemies) {
                if (target != this && target.IsAlive) { // Not current character
                    healTargets.Add(target);
                }
            }

            heal.Info.Add("targets", healTargets);

            if (heal.CanExecute()) {
                ability = heal;
            }
		}

		if (ability == null && this.Info.abilitiesList.Contains("letter_immunity_roulette")) {
            var roulette = new LetterImmunityRoulette(this);
            if (roulette.CanExecute()) {
                ability = roulette;
            }
		}

		if (ability == null && this.Info.abilitiesList.Contains("confuse")) {
			var confusion = new Confusion(this);
			if (confusion.CanExecute()) {
				ability = confusion;
			} else {
				UnityEngine.Debug.Log("Cannot cast 'Confusion'!");
			}
        }

        if (ability == null && this.Info.abilitiesList.Contains("super_confuse")) {
            var superConfuse = new SuperConfusion(this);
            if (superConfuse.CanExecute()) {
                ability = superConfuse;
            } else {
                UnityEngine.Debug.Log("Cannot cast 'Super Confusion'!");
            }
        }
		
		if (ability == null && this.Info.abilitiesList.Contains("ink")) {
			var ink = new Ink(this);
			if (ink.CanExecute()) {
				ability = ink;
			} else {
				UnityEngine.Debug.Log("Cannot cast 'Ink'!");
			}
		}

        if (ability == null && this.Info.abilitiesList.Contains("super_ink")) {
            var superInk = new SuperInk(this);
            if (superInk.CanExecute()) {
                ability = superInk;
            } else {
                UnityEngine.Debug.Log("Cannot cast 'Super Ink'!");
            }
        }

        return ability;
    }

    /// <summary>
    /// Starts the enemy's turn. While the countdown is positive the turn ends at once. Otherwise,
    /// from idle, it prepares the tile set and either executes an ability right away or enters
    /// searchForWords for UpdateTurn.
    /// </summary>
    public override void TakeTurn() {
        base.TakeTurn();

        if (!this.IsAlive) {
            return;
        }
        if (this.AttackCountDown > 0) {
            EndTurn();
            return;
        }

        m_BattleController.SetLetterTilesVisible( true );
		
        if (m_eState == EnemyState.idle) {
            // Candidates and the word list are cleared each turn, since the tile pool changes
            // between turns.
            m_aVailableWords.Clear();

            m_allWords = null;

            // Starts from the full uppercase alphabet and removes each letter found in the pool; a
            // repeated pool letter finds nothing left to remove.
            m_disallowedLetters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            string tileLetters = string.Empty;
            List<Tile> tilePool = TileSpawner.getCmp().getTilePool();
            // Pool tiles are appended to m_SelectedTiles, which the search copies for every word.
            foreach (Tile tile in tilePool) {
                this.m_SelectedTiles.Add(tile);
                tileLetters += tile.letter;
            }

            foreach (char letter in tileLetters) {
                int index = m_disallowedLetters.IndexOf(letter);
                if (index >= 0) {
                    m_disallowedLetters = m_disallowedLetters.Remove(index, 1);
                }
            }

            m_nWordsSearchIndex = 0;
            m_aAttackWord = null;

            m_ActiveAbility = this.PickAbility();

            if (m_ActiveAbility == null) {
                m_eState = EnemyState.searchForWords;
            }
            else {
                m_ActiveAbility.Execute();
                // Word-style abilities play the attack animation; others play the spell animation.
                if (!(m_ActiveAbility is WordAttack) && !(m_ActiveAbility is Drain))
                {
                    vPlaySpellAnim();
                }
                else
                {
                    vPlayAttackAnim();
                }
			}
        } else {
            // A turn that starts while a search or attack is still running does not restart it.
            UnityEngine.Debug.Log("Enemy not in idle state.  m_eState = " + m_eState);
        }
	}

    /// <summary>
    /// Clears the turn's candidates and undoes the panel's double size from the attack animation
    /// before the base turn end.
    /// </summary>
    public override void OnTurnEnd() {
        m_aTileScoreList.Clear();
        m_aAttackWord = null;
        m_aVailableWords.Clear();
        if( m_enemyPanel ) {
            m_enemyPanel.transform.localScale = new Vector3( 1, 1, 1 );
        }
        HideAbilityBubble();
        HideEnemyTurnLabel();
        base.OnTurnEnd();
    }

    /// <summary>
    /// Doubles the panel's size for the attack; OnTurnEnd sets it back to 1.
    /// </summary>
    public override void vPlayAttackAnim() {
        base.vPlayAttackAnim();
        if( m_enemyPanel ) {
            m_enemyPanel.transform.localScale = new Vector3(2, 2, 2);
            m_enemyPanel.vPlayAttackAnim();
        }
    }

    /// <summary>
    /// Does not call the base implementation; it only drives the panel.
    /// </summary>
    public override void vPlayIdleAnim() {
        if( m_enemyPanel ) {
            m_enemyPanel.vPlayIdleAnim();
            m_enemyPanel.vStopShake();
        }
    }

    /// <summary>
    /// The guard is set even with no animator, so a later call does nothing.
    /// </summary>
    public void BecomeDrawn() {
        if (m_AnimateDrawn) {
            return;
        }
        if (m_Animator) {
            m_Animator.SetBool("Drawn", true);
        }
        m_AnimateDrawn = true;
    }

    public void ComeAlive() {
        if (m_AnimatedAlive) {
            return;
        }
        if (m_Animator) {
            m_Animator.SetTrigger("Alive");
        }
        m_AnimatedAlive = true;
    }

    /// <summary>
    /// Shows the selection marker and routes taps on the add-ons button to the battle controller's
    /// TargetEnemy1 to TargetEnemy3, by this enemy's position in bc.Enemies. Any other position,
    /// including not found, leaves the function name as it was.
    /// </summary>
    public void EnableSelection() {
        if (m_Addons) {
            m_Addons.gameObject.transform.FindChild("Selection").gameObject.SetActive(true);
        }

        if( m_enemyPanel ) {
            base.SendMessage("vHighlightForSelection", true );
        }
        UIButtonMessage enemyTouchMessage = m_Addons.GetComponentInChildren<UIButtonMessage>();

        if (enemyTouchMessage != null && this.bc != null) {
            enemyTouchMessage.target = this.bc.gameObject;
            int nEnemyNumber = this.bc.Enemies.IndexOf(this);
            switch (nEnemyNumber) {
                case 0: enemyTouchMessage.functionName = "TargetEnemy1";
                    break;
                case 1: enemyTouchMessage.functionName = "TargetEnemy2";
                    break;
                case 2: enemyTouchMessage.functionName = "TargetEnemy3";
                    break;
            }
        }
    }
	
	/// <summary>
	/// Replaces the stop-touch trigger's press handlers with a single one that calls
	/// TouchedStopTouch on the battle controller.
	/// </summary>
	public void EnableStopTouch()
	{
		if (m_Addons) {
            m_Addons.gameObject.transform.FindChild("StopTouch").gameObject.SetActive(true);
			
			UIEventTrigger stopTouchEvent = m_Addons.GetComponentInChildren<UIEventTrigger>();
			if( stopTouchEvent != null && bc != null )
			{
				List<EventDelegate> newEvent = new List<EventDelegate>();
                EventDelegate eventDelegate = new EventDelegate();
                eventDelegate.target = bc;
                eventDelegate.methodName = "TouchedStopTouch";
                newEvent.Add(eventDelegate);
				stopTouchEvent.onPress = newEvent;
			}
		}
	}
	
	public void DisableStopTouch()
	{
		m_Addons.gameObject.transform.FindChild("StopTouch").gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Setup calls this several times while wiring the add-ons; repeat calls only hide the same
	/// marker again.
	/// </summary>
	public void DisableSelection() {
        if (m_Addons) {
            m_Addons.gameObject.transform.FindChild("Selection").gameObject.SetActive(false);
        }

        if( m_enemyPanel ) {
            base.SendMessage("vHighlightForSelection", false );
        }
    }

    public override bool IsPlayer() {
        return false;
    }

	/// <summary>
	/// Uses an empty custom-info dictionary, so no immunity letter is set.
	/// </summary>
	public void Setup( CharacterBaseInfo info ) { Setup(info, new Dictionary<string, object>()); }

	/// <summary>
	/// Assigns Info and, for letter-immunity enemies, applies a LetterImmunityEffect. Its letter
	/// comes from customInfo's immunity_letter when given, which must hold a boxed char.
	/// </summary>
	public void Setup( CharacterBaseInfo info, Dictionary<string, object> customInfo ) {
        base.Setup();
		this.Info = info;
        if (Info.abilitiesList.Contains("letter_immunity") || Info.abilitiesList.Contains("letter_immunity_roulette")) {
            LetterImmunityEffect idleEffect = new LetterImmunityEffect();
            if (customInfo.ContainsKey("immunity_letter")) {
                idleEffect.weaknessLetter = (char)customInfo["immunity_letter"];
            }

            this.ApplyStatusEffect(this, idleEffect);
        }
	}
	
    /// <summary>
    /// Starts the freeze animation on the turn counter; OnTurnCountDown shatters it the next time
    /// it runs with bFreezeActive set.
    /// </summary>
    public void FreezeTheEnemyTurnNumber()
    {
        Transform actionBGTransform = m_Addons.transform.FindChild("HealthBar/ActionBG/FreezeElement");
        if (actionBGTransform)
        {
            Animator actionBGAnimator = actionBGTransform.GetComponent<Animator>();
            if (actionBGAnimator)
            {
                actionBGAnimator.SetBool("freezeon", true);
                UnityEngine.Debug.Log("");
            }
            else
            {
                UnityEngine.Debug.Log("can't find animator");
            }
        }
        else
        {
            UnityEngine.Debug.Log("can't find freeze traform");
        }
    }

    /// <summary>
    /// Counts down one turn. A frozen enemy loses the freeze instead of a turn. Otherwise the
    /// counter background and label grow by 1.6, and a coroutine decrements the count half a second
    /// later and shrinks them back.
    /// </summary>
    public override void OnTurnCountDown() {
        if (AttackCountDown > 0) {
            if (bFreezeActive)
            {
                Transform actionBGTransform = m_Addons.transform.FindChild("HealthBar/ActionBG/FreezeElement");
                if (actionBGTransform)
                {
                    Animator actionBGAnimator = actionBGTransform.GetComponent<Animator>();
                    if (actionBGAnimator)
                    {
                        actionBGAnimator.SetBool("freezeon", false);
                        actionBGAnimator.SetTrigger("shatter");
                    }
                }
                bFreezeActive = false;
                return;
            }
			if( m_Addons ) {
				Transform actionBGTransform =  m_Addons.transform.Find("HealthBar/ActionBG");
				if( actionBGTransform ) {
					iTween.ScaleBy(actionBGTransform.gameObject, new Vector3(1.6f,1.6f,1.6f), 0.5f);
					Transform actionLabelTransform =  m_Addons.gameObject.transform.FindChild("HealthBar/Action");
					if( actionLabelTransform ) {
						iTween.ScaleBy(actionLabelTransform.gameObject, new Vector3(1.6f,1.6f,1.6f), 0.1f);
                        this.StartCoroutine(ScaleBackDownActionBG(actionBGTransform.gameObject, actionLabelTransform.gameObject));
					}
				}
				else {
					UnityEngine.Debug.Log("Action BG not found for enemy turn rotation animation.");
				}
			}
            // The decrement is still pending in the coroutine, so the count is above zero here and
            // the turn ends.
            if (AttackCountDown > 0) {
                    EndTurn();
                    return;
            }
		}
	}

    /// <summary>
    /// Scaling by 0.625, the reciprocal of 1.6, restores the original size after the enlargement in
    /// OnTurnCountDown; the decrement happens between the two waits.
    /// </summary>
    IEnumerator ScaleBackDownActionBG(GameObject actionBG, GameObject hbAction){
        yield return new WaitForSeconds(0.5f);
        iTween.RotateBy(actionBG.gameObject, new Vector3(0f,0f,1f), 1f);
        AttackCountDown--;
		yield return new WaitForSeconds(1.0f);
        iTween.ScaleBy(actionBG.gameObject, new Vector3(0.625f,0.625f,0.625f), 0.5f);
        iTween.ScaleBy(hbAction.gameObject, new Vector3(0.625f,0.625f,0.625f), 0.5f);
        if ( m_TurnTutGameObject ) {
		    m_TurnTutGameObject.gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// Hides the turn arrow and the turn label after 1.9 seconds.
	/// </summary>
	IEnumerator TurnOffArrow(){
		yield return new WaitForSeconds(1.9f);
		m_TurnArrow.gameObject.SetActive(false);
        HideEnemyTurnLabel();
	}

    /// <summary>
    /// Mirrors the bubble group horizontally so the bubbles point the other way, then mirrors each
    /// bubble's Label back so its text still reads left to right. Calling it twice restores the
    /// original layout.
    /// </summary>
    public void FlipWordBubbles() {
        Transform wordBubblesTransform = m_Addons.transform.FindChild("WordBubbles");
        if( wordBubblesTransform ) {

            wordBubblesTransform.localScale = new Vector3( wordBubblesTransform.localScale.x * -1.0f, wordBubblesTransform.localScale.y, wordBubblesTransform.localScale.z );

            Transform wordAttackTransform = wordBubblesTransform.FindChild("WordAttack");
            if( wordAttackTransform ) {
                Transform wordAttackLabelTransform = wordAttackTransform.FindChild("Label");
                if( wordAttackLabelTransform ) {
                    wordAttackLabelTransform.localScale = new Vector3( wordAttackLabelTransform.localScale.x * -1.0f, wordAttackLabelTransform.localScale.y, wordAttackLabelTransform.localScale.z );					
                }
            }
			
			Transform letterAttackTransform = wordBubblesTransform.FindChild("LetterAttack");
			if( letterAttackTransform ) {
				Transform letterAttackLabelTransform = letterAttackTransform.FindChild("Label");
				if( letterAttackLabelTransform ) {
					letterAttackLabelTransform.localScale = new Vector3( letterAttackLabelTransform.localScale.x * -1.0f, letterAttackLabelTransform.localScale.y, letterAttackLabelTransform.localScale.z );					
				}
			}
			
			
			Transform abilityTransform = wordBubblesTransform.FindChild("Ability");
			if( abilityTransform ) {
				Transform abilityLabelTransform = abilityTransform.FindChild("Label");
				if( abilityLabelTransform ) {
					abilityLabelTransform.localScale = new Vector3( abilityLabelTransform.localScale.x * -1.0f, abilityLabelTransform.localScale.y, abilityLabelTransform.localScale.z );					
				}
			}
        }
    }

    public override void OnEnterBattle(BattleController bc) {
        base.OnEnterBattle(bc);
    }
}
