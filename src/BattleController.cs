/*
 * Runs a turn-based word battle scene: it sets up the equipped player character and the spawned
 * enemies, plays the intro and tutorial sequences, and then drives a state machine through player
 * turns, enemy turn countdowns, enemy turns and the end-of-level report. Update is the only driver
 * of the state machine. It does nothing while paused, and while any letter tile is still sliding
 * it only animates tiles, so state logic waits for tiles to settle. The player builds a word by
 * selecting tiles, which move into board slots in selection order and are re-scored for slot
 * multipliers and checked against a dictionary. A valid word enables enemy targeting, and a
 * submitted word's score is recorded in SaveGameData. The single field m_fStateTimer serves as the
 * Waiting countdown, the per-turn word timer and the end-of-level delay, depending on the current
 * state.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using Random = UnityEngine.Random;
using Object = UnityEngine.Object;

[AddComponentMenu("WordGame/BattleController")]
public class BattleController : MonoBehaviour {

	public float turnDelay = 2.0f;
	/// <summary>
	/// Horizontal distance between enemy home positions, in the enemy spawner's local units;
	/// ArrangeEnemies uses half of it for two enemies and the full value for three.
	/// </summary>
	public const float kSpawnSeparation = 525.0f;

	public GameObject      FPS;
	public GameObject playerCharacter;
	public GameObject BasicEraser;
	public GameObject SmartEraser;
	public GameObject StrongEraser;
	public GameObject AllSelection;
	public GameObject letterTrayObject;
	public GameObject TimerObject;
	public GameObject PauseButton;
	public GameObject YourHealthLabelNonTut;
	public GameObject YouLabelNonTut;
	public GameObject BuyShufflesTut;
	public UISprite   RetryArrow;
	public UISprite   RetryTile;
	public UILabel Restartlabel;
	public BoxCollider RetryCollider;
	/// <summary>
	/// While true, OnEnterState ignores every state change, so state values still advance but none
	/// of their setup (start button, labels, enemy queue) runs; the first-level tutorial holds this
	/// until TutButtonOnClick4 clears it.
	/// </summary>
	private bool bPauseStates;

	public GameObject EnemyArea;
	public UILabel ValidWordInfo;
	public VFXPlayer vfxPlayer;
	public SFXPlayer sfxPlayer;
	public UISprite FlairWords;
	public UIButton StartButton;
	public ShuffleController shuffleScript;
	public HealthBar healthBar; 
	public WordWick wordWick;
	public UISprite StartArrow;

	public float fMaxTurnTime;
	/// <summary>
	/// Shared countdown whose meaning depends on the state: seconds left before Waiting switches to
	/// m_eQueuedState, seconds left in the current word turn, or the delay checked at the end of
	/// EndLevel.
	/// </summary>
	private float m_fStateTimer;
	
	public bool   m_bonusActive;
	/// <summary>
	/// Minimum number of selected tiles for a tile bonus to stay active; CheckWord clears
	/// m_bonusActive when a valid word is shorter than this.
	/// </summary>
	public int    i_bonusLength = 1;
	
	public bool   bTurnOnHealthBar;
	public UIPanel UI_Root;

	public bool   m_PowerUpPhaseComplete;
	/// <summary>
	/// False until the first StartGameplayGo finishes; together with nRoundNumber == 1 it marks the
	/// one-time intro, so the Ready and Set animations play only once per battle.
	/// </summary>
	public bool   bDoOnce;
	public GameObject ShuffleTile;

	public bool   bTurnOnShuffle = true;
	public SpriteRenderer DarkenSprite;

	public UILabel    TurnLabel;
	public Transform  ReadyTiles;
	public Transform  SetTiles;
	public Transform  GoTiles;
	public Transform  R_Tile;
	public Transform  E_Tile;
	public Transform  A_Tile;
	public Transform  D_Tile;
	public Transform  Y_Tile;
	public Transform  S_Tile;
	public Transform  E2_Tile;
	public Transform  T_Tile;
	public Transform  S2_Tile;
	public Transform  P_Tile;
	public Transform  E3_Tile;
	public Transform  L_Tile;
	public Transform  L2_Tile;
	public UILabel  ShuffleLabel;

	private BattleControllerUIInfo           m_UIInfo = new BattleControllerUIInfo();
	public BattleControllerBattleInfo        m_BattleInfo = new BattleControllerBattleInfo();
	private BattleControllerLevelInfo        m_LevelInfo = new BattleControllerLevelInfo();
	public BattleControllerRoundInfo         m_RoundInfo = new BattleControllerRoundInfo();

	private GamePlayState                    m_eGamePlayState;
	/// <summary>
	/// State entered when a Waiting countdown runs out; UpdateStateTurnCounters also sets it to
	/// TurnCounters so that the pause after the countdowns leads back there.
	/// </summary>
	private GamePlayState                    m_eQueuedState = GamePlayState.PlayerTurn;


	private bool                             m_bPaused;
	/// <summary>
	/// False while any tile may still be moving; Update then calls only UpdateTiles, which sets it
	/// back to true once every transition has reached its end.
	/// </summary>
	private bool                             m_bTilesPositioned;
	private bool                             m_bValidWord;
	private int                              m_nLootCnt;
	public  bool                             resetBoardAfterEachTurn = true;
	public  bool                             displayUnityGUI = true;

	/// <summary>
	/// Selected tiles in spelling order; index i of this list is placed in board slot i, so order
	/// decides both the word and which slot multiplier each letter gets.
	/// </summary>
	public List<Tile>                        m_selectedTiles = new List<Tile>();

	private Color		                     m_ValidWordTileColor = new Color(0.0f, 0.4f, 1.0f ,1.0f);
	public static Color                      m_NormalTileColor = new Color( 1.0f, 1.0f, 1.0f ,1.0f );
	private bool                             m_bChooseUIEnabled = true;
	/// <summary>
	/// One sprite per letter slot shown under the word; SetBoardSlotsVisible walks these in order.
	/// </summary>
	public UISprite[]                        LetterBox = new UISprite[8];

	private TutorialController  m_tutorialController;
	private PowerUp             m_powerupController;	
	public UILabel WordScoreLabel; 
	public TileSpawner TileSpawnerObject;

	/// <summary>
	/// Level set through QueueLevel before the scene runs; when present, its board powers are
	/// loaded into the board at the start of each round.
	/// </summary>
	private static LevelInfo m_QueuedLevel = null;
	public  Board LetterTrayObject;
	public UIPanel PanPause;
	public AARManager AAR;

	public bool bPlayOnce = false; 

	private bool bPlayTutorialOnce = false;

	/// <summary>
	/// Set when a player's word timer hits zero, so the timeout is handled once per turn; cleared
	/// when an enemy owns the turn.
	/// </summary>
	public bool bRanOutOfTime = false;
	public bool inPause = false;
	public bool inAAR = false;
	public bool inBuyShuffles = false;
	public bool inOutOfHealth = false;
	public bool inGetLives = false;
	public bool inLivesPrompt = false;
	public bool inGetCoins = false;
	public bool inHealthCongrats = false;
	public bool inTutorial = false;
	public bool inGameplay = true;		
	public bool bPlayerWon;		

	public Lives lives;
	public Coins coins;
	public CharacterBase StoredEnemy;
	/// <summary>
	/// True for one second while an invalid-word message is shown, which blocks repeated messages
	/// and buzzers from fast taps.
	/// </summary>
	private bool BuzzerActive = false;
	private bool bShuffleActive = false;
	public bool bAreBoardSlotsVisible;
	/// <summary>
	/// True only between the start button being shown and StartNewRound; while true, pressing
	/// shuffle with no shuffles left opens the buy screen.
	/// </summary>
	private bool bBuyallowed = false;

	/// <summary>
	/// The word timer seconds at which music starts to speed up, the seconds over which it ramps,
	/// and the final playback speed.
	/// </summary>
	private float musicSpeedupThreshold = 8f;
	private float musicSpeedupFade = 4f;
	private float musicSpeedupSpeed = 1.5f;
	/// <summary>
	/// Makes only the first PlayerTurn entry delay the start button by 0.4 seconds; later entries
	/// show it at once.
	/// </summary>
	private bool OnlyWaitOnce = true;

	private bool bDeleteTutOnce = true;
	private bool bFrameRateActive;
	public PowerUp PowerupController {
		get { return m_powerupController; }
	}

	public bool WordTimerEnabled {
		get { return m_BattleInfo.wordTimerEnabled; } 
		set { m_BattleInfo.wordTimerEnabled = value; }
	}

	public WordWick WordWick {
		get { return m_UIInfo.wordWick; }
	}

	public CharacterBase Player {
		get { return m_BattleInfo.Player; }
	}

	public List<CharacterBase> Enemies {
		get { return m_BattleInfo.Enemies; }
	}

	public Board Board {
		get { return m_BattleInfo.board; }
	}

	/// <summary>
	/// Chooses the player character by a fixed priority: basic, then strong, then smart, and falls
	/// back to basic when no flag is set. The shuffle tile is shown only past level 4 and off level
	/// 1. With no shuffles left, the buy button replaces the tile. It also caches the word wick,
	/// tutorial controller, power-up component, scene manager and board for later use, and points
	/// the tile spawner at the AI dictionary.
	/// </summary>
	private void Awake() {		
		SaveGameData.vResetCurrentRoundData();

		/////EQUIPPING
		if (SaveGameData.bBasicPlayerEquipped)
		{
			NGUITools.SetActive(BasicEraser, true);
			playerCharacter = BasicEraser;
		}
		else if (SaveGameData.bStrongPlayerEquipped)
		{
			NGUITools.SetActive(StrongEraser, true);
			playerCharacter = StrongEraser;
		}
		else if (SaveGameData.bSmartPlayerEquipped)
		{
			NGUITools.SetActive(SmartEraser, true);
			playerCharacter = SmartEraser;
		}
		else
		{
			NGUITools.SetActive(BasicEraser, true);
			playerCharacter = BasicEraser;
		}

		// Example: max level completed 5 on level 3 with zero shuffles shows the purple buy button
		// and hides the shuffle tile; on level 1, or with max level 4, neither is changed.
		if (SaveGameData.iMaxLevelCompleted > 4 && bTurnOnShuffle && PersistentData.iCurrentLevel != 1)
		{
			if (SaveGameData.iShuffles  < 1)
			{
				NGUITools.SetActive(shuffleScript.BuyShufflesPurpleButtonGameobject, true);
				NGUITools.SetActive(ShuffleTile, false);
			}
			else
			{
				NGUITools.SetActive(ShuffleTile, true);
				NGUITools.SetActive(shuffleScript.BuyShufflesPurpleButtonGameobject, false);
			}
		}
		SetBoardSlotsVisible(false);
		// Initialize singletons.
		if ( EnemyLibrary.IsLoaded() == false ) {
			EnemyLibrary.Initialize();
		}

		// Cache important components.
		GameObject wordWickParent = GameObject.Find("WordWick");
		if (wordWickParent != null) {
			m_UIInfo.wordWick = wordWickParent.GetComponent< WordWick >();
		}
		GameObject tutorial = GameObject.Find("TutorialController");
		if (tutorial != null) {
			m_tutorialController = tutorial.GetComponent<TutorialController>();
		}
		m_powerupController = GetComponent< PowerUp >();

		WordScoreLabel.gameObject.SetActive(false);

		Application.targetFrameRate = 60;

		TileSpawner.getCmp().vSetDictionary(TileSpawner.m_AIDictionary);
	    m_UIInfo.guiManager = this.GetComponent<NGUISceneManager>();
	    m_BattleInfo.board = (Board)FindObjectOfType(typeof(Board));

	}

	/// <summary>
	/// Adds the player to the character list first and then each spawned enemy, so the enemies are
	/// positioned as they arrive. It then queues PlayerTurn behind a 1 second Waiting state.
	/// </summary>
	private void Start() {
		SetMaxTurnTime();
		ShuffleLabel.text = SaveGameData.iShuffles.ToString();
		Player player = (Player)FindObjectOfType( typeof( Player ) );
		m_BattleInfo.Characters.Add( player );

		EnemySpawner enemySpawner = (EnemySpawner)FindObjectOfType( typeof( EnemySpawner ) );

		foreach ( CharacterBase enemy in enemySpawner.Enemies ) {
			AddEnemyBasic( enemy );
		}
		// With more than one enemy, the last one flips its word bubbles, so the rightmost enemy's
		// bubbles face the other way.
		if (Enemies.Count > 1)
		{
			

			(Enemies[Enemies.Count - 1] as EnemySpawned).FlipWordBubbles();

		}

		m_eQueuedState = GamePlayState.PlayerTurn;
		RequestGameplayState( GamePlayState.Waiting, 1.0f );

		// Max level completed 2 to 4 shows the health reminder labels, and above 5 with no
		// shuffles shows the buy-shuffles reminder; with exactly 5 neither appears.
		if (SaveGameData.iMaxLevelCompleted < 5 && SaveGameData.iMaxLevelCompleted > 1 && PersistentData.iCurrentLevel != 1)
		{
			StartCoroutine(ReinforceHealth());
		}
		if (SaveGameData.iMaxLevelCompleted > 5 && SaveGameData.iShuffles  < 1 && PersistentData.iCurrentLevel !=1)
		{
			StartCoroutine(ReinforceShuffles());
		}
		// On the first level, bPauseStates is set before the queued PlayerTurn fires, so that
		// entry has no effect until the tutorial finishes.
		if (SaveGameData.iLastLevelPlayed <= 1)
		{
			bPauseStates = true;
			StartCoroutine(DrawTutorials());
		}
	}

////////////TUTORIALS//////////////

	private IEnumerator DrawTutorials() {
		bPauseStates = true;
		
		NGUITools.SetActive(letterTrayObject, false);
		NGUITools.SetActive(TimerObject.gameObject, false);
		NGUITools.SetActive(PauseButton.gameObject, false);
		NGUITools.SetActive(playerCharacter.gameObject, false);
		NGUITools.SetActive(healthBar.gameObject, false);

		yield return new WaitForSeconds(0.2f);

		foreach (CharacterBase cb in Enemies)
		{
			(cb as EnemySpawned).BecomeDrawn();
		}
		yield return new WaitForSeconds(1.0f);
		if (Enemies != null)
		{
			foreach (CharacterBase cb in Enemies)
			{
				(cb as EnemySpawned).ComeAlive();
			}
		}

		yield return new WaitForSeconds(1.0f);
		NGUITools.SetActive(m_tutorialController.BadGuy_1, true);
		yield return new WaitForSeconds(1.5f);
		NGUITools.SetActive(m_tutorialController.tut1Button, true);
	}

	public void TutButtonOnClick()
	{
		StartCoroutine(YouTut());
	}

	/// <summary>
	/// Hides the enemy callout and shows the equipped player before the player callout appears;
	/// only the basic branch also updates playerCharacter.
	/// </summary>
	private IEnumerator YouTut() {
		NGUITools.SetActive(m_tutorialController.BadGuy_1, false);
		if (SaveGameData.bBasicPlayerEquipped)
		{
			NGUITools.SetActive(BasicEraser, true);
			playerCharacter = BasicEraser;
		}
		else if (SaveGameData.bSmartPlayerEquipped)
		{
			NGUITools.SetActive(SmartEraser, true);
		}
		else if (SaveGameData.bStrongPlayerEquipped)
		{
			NGUITools.SetActive(StrongEraser, true);
		}
		yield return new WaitForSeconds(1.5f);
		NGUITools.SetActive(m_tutorialController.playerTut, true);

		yield return new WaitForSeconds(1.25f);
		NGUITools.SetActive(m_tutorialController.tut2Button, true);
	}

	public void TutButtonOnClick2()
	{
		StartCoroutine(HealthTut());
	}

	/// <summary>
	/// Sets bTurnOnHealthBar and then reveals the health callout, the health bar and its labels one
	/// after another, 1 to 1.25 seconds apart.
	/// </summary>
	private IEnumerator HealthTut()
	{
		NGUITools.SetActive(m_tutorialController.playerTut, false);
		bTurnOnHealthBar = true;
		yield return new WaitForSeconds(1.0f);
		NGUITools.SetActive(m_tutorialController.healthTut, true);
		yield return new WaitForSeconds(1.25f);
		NGUITools.SetActive(healthBar.gameObject, true);
		yield return new WaitForSeconds(1.25f);
		NGUITools.SetActive(m_tutorialController.playerHealthStuff, true);
		yield return new WaitForSeconds(1.25f);
		NGUITools.SetActive(m_tutorialController.tut3Button, true);
	}

	public void TutButtonOnClick3()
	{
		StartCoroutine(BattleTut());
	}

	private IEnumerator BattleTut()
	{
		NGUITools.SetActive(m_tutorialController.healthTut, false);
		NGUITools.SetActive(m_tutorialController.battleTut, true);
		yield return new WaitForSeconds(1.5f);
		NGUITools.SetActive(m_tutorialController.tut4Button, true);
	}

	/// <summary>
	/// Last tutorial step: restores the tray and timer, then clears bPauseStates before requesting
	/// PlayerTurn, so this time the state's setup actually runs and the start button appears.
	/// </summary>
	public void TutButtonOnClick4()
	{
		NGUITools.SetActive(m_tutorialController.battleTut, false);
		NGUITools.SetActive(letterTrayObject, true);
		NGUITools.SetActive(TimerObject.gameObject, true);
		bPauseStates = false;
		RequestGameplayState(GamePlayState.PlayerTurn);
	}

	private IEnumerator ReinforceHealth()
	{
		yield return new WaitForSeconds(0.75f);
		NGUITools.SetActive(YouLabelNonTut, true);
		NGUITools.SetActive(YourHealthLabelNonTut, true);
	}
	private IEnumerator ReinforceShuffles()
	{
		yield return new WaitForSeconds(0.75f);
		NGUITools.SetActive(BuyShufflesTut, true);
	}

////////////TUTORIALS//////////////
	public void AddEnemyBasic(CharacterBase character) {
		m_BattleInfo.Characters.Add( character );
		character.OnEnterBattle( this );
		ArrangeEnemies();
	}

	/// <summary>
	/// After a mid-battle addition, a new enemy at the end of the list gets flipped bubbles. If
	/// there were two enemies before, the one at index 1 is flipped again, since it is no longer
	/// the last.
	/// </summary>
	public void AddEnemyDuringBattle(CharacterBase character) {
		int previousCount = Enemies.Count;
		AddEnemyBasic( character );
		if (Enemies.IndexOf(character) == Enemies.Count - 1) {
			(character as EnemySpawned).FlipWordBubbles();
			if (previousCount == 2) {
				(Enemies[1] as EnemySpawned).FlipWordBubbles();
			}
		}
	}

	/// <summary>
	/// Swaps the new character into the old one's list slot, so battle order is kept, and destroys
	/// the old object. An old character that is not in the list is ignored, apart from re-arranging
	/// the enemies.
	/// </summary>
	public void ReplaceEnemy(CharacterBase oldChar, CharacterBase character) {
		if ( m_BattleInfo.Characters.Contains( oldChar  ) ) {
			int index = m_BattleInfo.Characters.IndexOf( oldChar );
			m_BattleInfo.Characters[index] = character;
			Destroy(oldChar.gameObject);
			if (Enemies.IndexOf(character) == (Enemies.Count - 1)) {
				(character as EnemySpawned).FlipWordBubbles();
			}
		}
		ArrangeEnemies();
	}

	/// <summary>
	/// Re-parents every enemy under the spawner, scales it to 0.3 and resets its home to the
	/// spawner's origin. It then spreads two enemies to -262.5 and +262.5, or three to -525, 0 and
	/// +525. The middle enemy keeps the origin from the first loop. Nothing is done when no spawner
	/// exists.
	/// </summary>
	public void ArrangeEnemies() {

		EnemySpawner enemySpawner = (EnemySpawner)FindObjectOfType( typeof( EnemySpawner ) );
		if (enemySpawner == null)
		{
		  return;
		}

		int i;
		for (i = 0; i < Enemies.Count; ++i)
		{
		  Enemies[i].transform.parent = enemySpawner.gameObject.transform;
		  (Enemies[i] as EnemySpawned).HomePosition = Vector3.zero;
		  Enemies[i].transform.localScale = new Vector3(0.3f, 0.3f, 1f);
		}
		if (Enemies.Count > 1)
		{
		  if (Enemies.Count == 2)
		  {
		    (Enemies[0] as EnemySpawned).HomePosition = new Vector3(kSpawnSeparation / -2, 0f, 0f);
		    (Enemies[1] as EnemySpawned).HomePosition = new Vector3(kSpawnSeparation / 2, 0f, 0f);
		  }
		  else if (Enemies.Count == 3)
		  {
		    (Enemies[0] as EnemySpawned).HomePosition = new Vector3(kSpawnSeparation / -1, 0f, 0f);
		    (Enemies[2] as EnemySpawned).HomePosition = new Vector3(kSpawnSeparation, 0f, 0f);
		  }
		}
 	}

	private void SetMaxTurnTime() {
		fMaxTurnTime = PersistentData.maxTurnTime;
	}

	public static void QueueLevel( LevelInfo info ) {
		m_QueuedLevel = info;
	}

	private void EnableLetterBoxForCharacter( CharacterBase cb ) {
    }
	

	/// <summary>
	/// Changes state and sets the state timer; with Waiting, the timer is the delay before
	/// m_eQueuedState is entered.
	/// </summary>
	public void RequestGameplayState( GamePlayState state, float timer) {
		OnExitState( m_eGamePlayState );
		m_eGamePlayState = state;
		m_fStateTimer = timer;
		OnEnterState( m_eGamePlayState );
	}

	/// <summary>
	/// Same as the timed overload but zeroes the timer; the word timer is set later, in
	/// StartTurnForCharacter.
	/// </summary>
	public void RequestGameplayState( GamePlayState state ) {
		OnExitState( m_eGamePlayState );
		m_eGamePlayState = state;
		m_fStateTimer = 0f;
		OnEnterState( m_eGamePlayState );
	}

	private void OnExitState( GamePlayState state ) {
	}

	/// <summary>
	/// Does the one-time setup for a newly entered state; Waiting and AfterActionReport need none
	/// here because Update polls them each frame.
	/// </summary>
	private void OnEnterState( GamePlayState state ) {
		if (bPauseStates) return;
		switch (state) 
		{
		case GamePlayState.PlayerTurn:
			{
				m_RoundInfo.turnOwner = null;

				m_RoundInfo.queuedTurnOwners.Clear();
				SetLetterTilesVisible(false);
				EnableStartButton();
				SetBoardSlotsVisible(false, 99);
				TurnLabel.gameObject.SetActive(true);
				// The round label counts player turns finished so far, since OnCharacterTurnEnd
				// increments m_nRoundsPlayed only on player turns; after two player turns this
				// shows ROUND 3.
				TurnLabel.text = "[000000]ROUND " + (SaveGameData.m_nRoundsPlayed + 1).ToString();
				break;
			}
		case GamePlayState.TurnCounters:
			{
				SetBoardSlotsVisible(false, 99);
				SetLetterTilesVisible(false);
				TurnLabel.gameObject.SetActive(true);
				TurnLabel.text = "Their Turn!";
				if (SaveGameData.iLastLevelPlayed == 2 && m_RoundInfo.nRoundNumber < 3)
				{
					NGUITools.SetActive(m_tutorialController.BlobTurnTut, true);
				}
				break;
			}
		// Queues every living enemy in list order and starts the first; an enemy that dies before
		// its turn is dropped later by GetNextReadyCharacter.
		case GamePlayState.EnemiesTurn:
			{
				SetBoardSlotsVisible(true, 99);
				TurnLabel.gameObject.SetActive(false);
				m_RoundInfo.turnOwner = null;
				m_RoundInfo.queuedTurnOwners.Clear();
				foreach ( CharacterBase enemy in Enemies ) {
					if ( enemy.IsAlive ) {
						m_RoundInfo.queuedTurnOwners.Add( enemy );
					}
				}
				if (m_RoundInfo.queuedTurnOwners.Count > 0) {
					StartTurnForCharacter( m_RoundInfo.queuedTurnOwners[0] );
				}
				break;
			}
		}
	}

	/// <summary>
	/// The first call delays the button by 0.4 seconds through WaitASec; later calls show it
	/// immediately and also hide the enemy touch area.
	/// </summary>
	private void EnableStartButton()
	{
		if (OnlyWaitOnce)
		{
			OnlyWaitOnce = false;
			StartCoroutine(WaitASec());
		}
		else
		{
			TurnOnButton();		
			NGUITools.SetActive(EnemyArea, false);
		}
	}

	IEnumerator WaitASec()
	{
		yield return new WaitForSeconds(0.4f);

		TurnOnButton();
	}

	/// <summary>
	/// Opening the round also allows the buy-shuffles shortcut in ShuffleTiles until StartNewRound
	/// clears it.
	/// </summary>
	private void TurnOnButton()
	{
		bBuyallowed = true;

		StartButton.transform.gameObject.SetActive(true);
		StartButton.isEnabled = true;
		StartButton.GetComponentInChildren<UILabel> ().enabled = true;
		StartButton.GetComponent<BoxCollider> ().enabled = true;
		StartArrow.enabled = true;
	}

	/// <summary>
	/// Animates a just-selected tile into the board slot matching its position in m_selectedTiles,
	/// so the tile must already be added to that list. It plays a rising piano note by word length
	/// and clears m_bTilesPositioned so Update runs the move.
	/// </summary>
	private void MoveTileToTray(Tile tile)
	{
		///////IN TUTORIAL
		if (SaveGameData.iLastLevelPlayed == m_tutorialController.iInitialTutorialLevel)
		{
			NGUITools.SetActive(m_tutorialController.Level1Diagram.gameObject, false);
			// On the first tutorial level, the remove-a-tile hint shows once, during round 2 of a
			// player turn.
			if (m_RoundInfo.turnOwner.IsPlayer() && bDeleteTutOnce && m_RoundInfo.nRoundNumber == 2)
			{
				NGUITools.SetActive(ValidWordInfo.gameObject, true);
				ValidWordInfo.text = "Made a mistake? Tap a tile to remove it.";
				bDeleteTutOnce = false;
			}
		}
		else if (SaveGameData.iLastLevelPlayed == 2)
		{
			NGUITools.SetActive(m_tutorialController.Level1Diagram.gameObject, false); 
		}

		var newLocalPosition = new Vector3( 0.0f, 0.0f, 0.0f );
		float delay = 0.17f;

		if(m_BattleInfo.board != null) {
			// Slot index is word length minus one; e.g. the third selected tile goes to slot 2.
			// The slot's world position is converted into the tile spawner's local space because
			// tiles are moved through localPosition.
			newLocalPosition = m_BattleInfo.board.Slots[m_selectedTiles.Count - 1].transform.position;
	
			newLocalPosition = TileSpawner.getGameObject().transform.InverseTransformPoint(newLocalPosition);
			// Pulls the tile 2 units toward the camera so it sits in front of the slot sprite.
			newLocalPosition.z -= 2f;

			if (m_selectedTiles.Count == 1){
				sfxPlayer.PlayNamedSound("Piano_1", 1.0f);
			}else if (m_selectedTiles.Count == 2){
				sfxPlayer.PlayNamedSound("Piano_2", 1.0f);
			}else if (m_selectedTiles.Count == 3){
				sfxPlayer.PlayNamedSound("Piano_3", 1.0f);
			}else if (m_selectedTiles.Count == 4){
				sfxPlayer.PlayNamedSound("Piano_4", 1.0f);
			}else if (m_selectedTiles.Count == 5){
				sfxPlayer.PlayNamedSound("Piano_5", 1.0f);
			}else if (m_selectedTiles.Count == 6){
				sfxPlayer.PlayNamedSound("Piano_6", 1.0f);
			}else if (m_selectedTiles.Count == 7){
				sfxPlayer.PlayNamedSound("Piano_7", 1.0f);
			}else if (m_selectedTiles.Count >= 8){
				sfxPlayer.PlayNamedSound("Piano_8", 1.0f);
			}
			
			if (m_bonusActive && tile.BonusSprite != null)
			{
				NGUITools.SetActive(tile.BonusSprite.gameObject, true);
			}
		} else {
			// Without a board, just place the tile above its home position.
			newLocalPosition = tile.homePosition;
			newLocalPosition.y += 1f;
		}

		tile.targetPos = newLocalPosition;
		tile.startPos = tile.transform.localPosition;
		tile.transitionTimer = 0.0f;

		if ( m_RoundInfo.turnOwner.IsPlayer() == true ) {
			tile.transitionTotalTime = 0.25f ;
		} else {
			tile.transitionTotalTime = 0.25f;
		}

		tile.fLerpValue = 0.0f;

		// Shrinks the tile to 0.925 over the same time it takes to slide, so both finish together.
		iTween.ScaleTo(tile.gameObject, new Vector3(0.925f, 0.925f, 0.925f), tile.transitionTotalTime);
		m_bTilesPositioned = false;
		tile.isInPlay = true;
		EvaluateTileBonuses();
	}

	/// <summary>
	/// Sends a tile back to its home position over 0.15 seconds and restores its standard look
	/// unless it carries a power-up. It turns the sparkles on, and the callers ResetSelection and
	/// DeSelectTile switch them off afterward.
	/// </summary>
	private void MoveTileToBoard(Tile tile)
	{
		///////IN TUTORIAL
		if (SaveGameData.iLastLevelPlayed == m_tutorialController.iInitialTutorialLevel)
		{
			NGUITools.SetActive(ValidWordInfo.gameObject, false);
		}

		NGUITools.SetActive(tile.sparkleFront, true);
		NGUITools.SetActive(tile.sparkleBack, true);
		if (tile.powerUpInfo == null)
		{
			tile.vSetTileColor("tile_standard");		
		}
		if (tile.BonusSprite != null)
		{
			NGUITools.SetActive(tile.BonusSprite.gameObject, false);
		}

        tile.targetPos = tile.homePosition;

        tile.startPos = tile.transform.localPosition;
        tile.transitionTimer = 0.0f;
        tile.transitionTotalTime = 0.15f;

        tile.fLerpValue = 0.0f;
			m_bTilesPositioned = false;

		iTween.ScaleTo(tile.gameObject, new Vector3(1f, 1f, 1f), tile.transitionTotalTime);
		tile.isInPlay = false;
		EvaluateTileBonuses();
	}

	/// <summary>
	/// Puts a tile home instantly: with fLerpValue 1 and zero transition time, UpdateTiles leaves
	/// it alone.
	/// </summary>
	public void SnapTileToBoard(Tile tile) {
		if (tile.powerUpInfo == null)
		{
			tile.vSetTileColor("tile_standard");
			NGUITools.SetActive(tile.sparkleFront, false);
			NGUITools.SetActive(tile.sparkleBack, false);

		}
		if (tile.BonusSprite != null)
		{
			NGUITools.SetActive(tile.BonusSprite.gameObject, false);
		}
		tile.transform.localPosition = tile.homePosition;
		tile.transform.localScale = Vector3.one;
		tile.targetPos = tile.homePosition;
		tile.startPos = tile.targetPos;
		tile.transitionTimer = 0.0f;
		tile.transitionTotalTime = 0.0f;
		tile.fLerpValue = 1.0f;
		tile.isInPlay = false;
		EvaluateTileBonuses();
	}

	/// <summary>
	/// Clears the multiplier display on every pooled tile, then recomputes it for the selected
	/// tiles from the slots they occupy. A tile's shown multiplier is the product of all word
	/// multipliers on the word and its own letter multiplier. Example: DoubleWord under tile 0 and
	/// TripleLetter under tile 2 give tile 0 a 2, tile 1 a 2 and tile 2 a 6; multipliers of 1 are
	/// not shown.
	/// </summary>
	private void EvaluateTileBonuses()
	{
		List<Tile> pool = TileSpawner.getCmp().getTilePool();
		if (pool != null) {
			foreach (Tile letter in pool) {
					TileMultipliers multi = letter.gameObject.GetComponentInChildren<TileMultipliers>();
					if (multi)
					{
					multi.ClearMultipliers();
					}
			}
		}
		if(this.Board) {
			int wordMultiplier = 1;
			var slots = this.Board.Slots;

			// First apply any word multipliers. This needs to happen
			// first, independently, so that letter multipliers do not offset
			// word multipliers in word slots order.
			for(int i = 0; i < m_selectedTiles.Count; i++) {
				BoardPower slotBoardPower = slots[i].GetComponent< BoardSlot >().BoardPower;
				if (slotBoardPower != BoardPower.None) {
				if(slotBoardPower == BoardPower.DoubleWord) {
					wordMultiplier *= 2;
				} else if(slotBoardPower == BoardPower.TripleWord) {
					wordMultiplier *= 3;
				}
			}
		}
			
			// Apply the letter multipliers, in tandem with any word multipliers.
			for(int i = 0; i < m_selectedTiles.Count; i++) {
				int letterMultiplier = wordMultiplier;
			BoardPower slotBoardPower = slots[i].GetComponent< BoardSlot >().BoardPower;
				if (slotBoardPower != BoardPower.None) {
				if(slotBoardPower == BoardPower.DoubleLetter) {
					letterMultiplier *= 2;
				} else if(slotBoardPower == BoardPower.TripleLetter) {
					letterMultiplier *= 3;
				}
			}
		
				// Tiles whose total is 1 keep the cleared state from the first loop.
				if(letterMultiplier > 1) {
					TileMultipliers multi = m_selectedTiles[i].gameObject.GetComponentInChildren<TileMultipliers>();

					if (multi)
					{
						multi.SetTileMultiplier(letterMultiplier);
					}
					else
					{
						Debug.LogWarning("Tile Multiplier not found on Tile!");
					}
				}
			}
		} else {
			Debug.LogWarning ("Evaluate Tile Bonuses: Battle Controller cannot find the board!");
		}
}

	/// <summary>
	/// Requires a turn owner; the player's words are checked against the player dictionary and
	/// enemy words against the AI dictionary.
	/// </summary>
	public bool IsValidWord( string word )
	{
		// Return true iff the word given is valid against the battle controller's
		// dictionary file.
		if ( m_RoundInfo.turnOwner.IsPlayer() == true )
		{
			return TileSpawner.m_playerDictionary.bCheckWord( word );
		}
		return TileSpawner.m_AIDictionary.bCheckWord( word );
	}

	/// <summary>
	/// Builds the word from the selected tiles' letters in selection order and decides validity;
	/// fewer than 3 tiles is never valid. Valid words, and any word while an enemy owns the turn,
	/// get highlighted: blue with sparkles for the player, red for enemies. Tiles with a power-up
	/// keep their own colour. Otherwise highlighting is removed. The start button is always
	/// disabled at the end.
	/// </summary>
	private void CheckWord()
	{ // Given the selected tiles, determine whether they spell out a word.
		m_bValidWord = false;
		
		if ( m_RoundInfo.turnOwner )
		{
			if ( m_selectedTiles.Count >= 3 ) {
        // Generate the string corresponding to these tiles.
				string sWord = string.Empty;
				foreach ( Tile t in m_selectedTiles ) 
				{
					sWord += t.letter;
				}


                // Check if these letters are a valid word.
								if ( !PersistentData.bTutorialPart1Complete ) {
                m_bValidWord = m_tutorialController.ProcessWord(sWord);
								} else {
									m_bValidWord = IsValidWord(sWord);
								}
				// Enemy words take the highlight branch even when the dictionary check fails,
				// while m_bValidWord keeps the real result.
				if ( m_bValidWord == true || m_RoundInfo.turnOwner.IsPlayer() == false ) 
				{
					///////IN TUTORIAL
					if (SaveGameData.iLastLevelPlayed == m_tutorialController.iInitialTutorialLevel &&
							m_RoundInfo.turnOwner.IsPlayer())
					{
						NGUITools.SetActive(m_tutorialController.Level1Diagram2.gameObject, true);
						NGUITools.SetActive(ValidWordInfo.gameObject, false);
					}
	
					if (m_selectedTiles.Count < i_bonusLength)
					{
						m_bonusActive = false;
					}

					// Targeting is enabled here for any highlighted word, but SelectTile and
					// DeSelectTile call EnableChooseEnemyUI again right after, enabling it only
					// for a valid player word.
					EnableChooseEnemyUI( true );

					foreach ( Tile t in m_selectedTiles ) 
					{
						if (m_bonusActive && t.BonusSprite != null)
						{
							NGUITools.SetActive(t.BonusSprite.gameObject, true);
						}
						
						if ( m_RoundInfo.turnOwner.IsPlayer() ) {
							if(t.powerUpInfo == null) { // Make sure we don't highlight the tile if it has a power-up on it.
 t.vSetTileColor("tile_blue");
							}
							NGUITools.SetActive(t.sparkleFront, true);
							NGUITools.SetActive(t.sparkleBack, true);
						} else {
							if(t.powerUpInfo == null) { // Make sure we don't highlight the tile if it has a power-up on it.
								t.vSetTileColor("tile_red");
							}
						}
					}
				} else {
					///////IN TUTORIAL
					if (SaveGameData.iLastLevelPlayed == m_tutorialController.iInitialTutorialLevel &&
							m_RoundInfo.turnOwner.IsPlayer())
					{
						NGUITools.SetActive(m_tutorialController.Level1Diagram2.gameObject, false);
					}
					foreach ( Tile t in m_selectedTiles ) 
					{
						if (t.BonusSprite != null)
						{
							NGUITools.SetActive(t.BonusSprite.gameObject, false);
						}
						NGUITools.SetActive(t.sparkleFront, false);
						NGUITools.SetActive(t.sparkleBack, false);
						if(t.powerUpInfo == null) {
							t.vSetTileColor("tile_standard"); // Make sure we don't highlight the tile if it has a power-up on it.
						}
					}
				}
			} else {
				///////IN TUTORIAL
				if (SaveGameData.iLastLevelPlayed == m_tutorialController.iInitialTutorialLevel &&
						m_RoundInfo.turnOwner.IsPlayer())
				{
					NGUITools.SetActive(m_tutorialController.Level1Diagram2.gameObject, false);
				}
				foreach ( Tile t in m_selectedTiles ) 
				{
					if (t.BonusSprite != null)
					{
						NGUITools.SetActive(t.BonusSprite.gameObject, false);
					}
					NGUITools.SetActive(t.sparkleFront, false);
					NGUITools.SetActive(t.sparkleBack, false);
					if(t.powerUpInfo == null) {
						t.vSetTileColor("tile_standard"); // Make sure we don't highlight the tile if it has a power-up on it.
					}
				}
			}
		} else {
			foreach ( Tile t in m_selectedTiles ) 
			{
				NGUITools.SetActive(t.sparkleFront, false);
				NGUITools.SetActive(t.sparkleBack, false);
				if(t.powerUpInfo == null) {
					t.vSetTileColor("tile_standard"); // Make sure we don't highlight the tile if it has a power-up on it.
					if (t.BonusSprite != null)
					{
						NGUITools.SetActive(t.BonusSprite.gameObject, false);
					}
				}
			}
		}

		DisableButton();
	}

	private void DisableButton()
	{
		StartButton.GetComponent<BoxCollider>().enabled = false;
		StartButton.isEnabled = false;
		StartButton.GetComponentInChildren<UILabel> ().enabled = false;
		StartArrow.enabled = false;
	}

	/// <summary>
	/// Called to open a round: locks the buy shortcut, allows shuffling, and runs OnNewRound on
	/// living characters. It queues only the player, since enemies are queued later by
	/// UpdateStateRoundActive. The intro animation then starts.
	/// </summary>
	public void StartNewRound()
	{
		bBuyallowed = false;
		bShuffleActive = true;
		sfxPlayer.PlayNamedSound("Tap", 0.2f);
		DisableButton();

        // increment roundNumber 
		m_RoundInfo.nRoundNumber++;

		m_RoundInfo.queuedTurnOwners.Clear();
		foreach ( CharacterBase c in m_BattleInfo.Characters ) {
			if ( c.IsAlive ) {
				c.OnNewRound();
			}
		}
 
        // Let the player go first.
		m_RoundInfo.queuedTurnOwners.Add(this.Player);

    ///////IN TUTORIAL
		if (SaveGameData.iLastLevelPlayed == 2)
		{
			NGUITools.SetActive(m_tutorialController.BlobTurnTut, false);
		}

		StartCoroutine(ReadySetSpellInTray());
}

	/// <summary>
	/// Plays the round intro and then prepares the board. Update is paused at the start; the first
	/// round of the battle adds the Ready and Set letter animations and enemy drawing, while later
	/// rounds only wake the enemies. Every round shows the final word animation. Then it loads
	/// queued board powers, regenerates the tile pool sized from the board slot count, clears the
	/// selection and restarts power-up generation.
	/// </summary>
	public IEnumerator ReadySetSpellInTray() {
		
		if (m_RoundInfo.nRoundNumber == 1 && !bDoOnce)
		{
			sfxPlayer.PlayNamedSound("Marker", 0.05f);
			yield return new WaitForSeconds(0.15f);
			wordWick.gameObject.SetActive(true);
		}
		
		vPause (true);
		
		if (m_RoundInfo.nRoundNumber == 1 && !bDoOnce)
		{
			TurnLabel.gameObject.SetActive(false);
			///////IN TUTORIAL
			m_tutorialController.DisableTextHelpers();
			yield return new WaitForSeconds(0.25f);

			foreach (CharacterBase cb in Enemies)
			{
				(cb as EnemySpawned).BecomeDrawn();
			}
			sfxPlayer.PlayNamedSound("ReadySetSound", 0.5f);
			NGUITools.SetActive(YouLabelNonTut, false);
			NGUITools.SetActive(YourHealthLabelNonTut, false);
			NGUITools.SetActive(BuyShufflesTut, false);
			ReadyTiles.gameObject.SetActive(true);
			R_Tile.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.1f);
			E_Tile.gameObject.SetActive(true);			
			yield return new WaitForSeconds(0.1f);
			A_Tile.gameObject.SetActive(true);			
			yield return new WaitForSeconds(0.1f);
			D_Tile.gameObject.SetActive(true);			
			yield return new WaitForSeconds(0.1f);
			Y_Tile.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.75f);
			foreach (CharacterBase cb in Enemies)
			{
				(cb as EnemySpawned).ComeAlive();
			}
			ReadyTiles.gameObject.SetActive(false);

			SetTiles.gameObject.SetActive(true);
			S_Tile.gameObject.SetActive(true);
		    sfxPlayer.PlayNamedSound("ReadySetSound", 0.5f);
			yield return new WaitForSeconds(0.1f);
			E2_Tile.gameObject.SetActive(true);			
			yield return new WaitForSeconds(0.1f);
			T_Tile.gameObject.SetActive(true);			
			yield return new WaitForSeconds(0.75f);
			bTurnOnHealthBar = true;
		}
		else {
			foreach (CharacterBase cb in Enemies)
			{
				(cb as EnemySpawned).ComeAlive();
			}
		}

		TurnLabel.gameObject.SetActive(false);

		SetTiles.gameObject.SetActive(false);
		GoTiles.gameObject.SetActive(true);
		S2_Tile.gameObject.SetActive(true);
		sfxPlayer.PlayNamedSound("GoSound", 0.5f);

		yield return new WaitForSeconds(0.1f);
		P_Tile.gameObject.SetActive(true);			
		yield return new WaitForSeconds(0.1f);
		E3_Tile.gameObject.SetActive(true);			
		yield return new WaitForSeconds(0.1f);
		L_Tile.gameObject.SetActive(true);			
		yield return new WaitForSeconds(0.1f);
		L2_Tile.gameObject.SetActive(true);			


		yield return new WaitForSeconds(1f);
		
		if (m_RoundInfo.nRoundNumber == 1 && !bDoOnce)
		{
			healthBar.gameObject.SetActive(true);
		}
		GoTiles.gameObject.SetActive(false);
		S2_Tile.gameObject.SetActive(false);
		P_Tile.gameObject.SetActive(false);
		E3_Tile.gameObject.SetActive(false);
		L_Tile.gameObject.SetActive(false);
		L2_Tile.gameObject.SetActive(false);
		GoTiles.gameObject.SetActive(false);		
		m_tutorialController.SetTutorial();
		if (m_QueuedLevel != null)
		{
			m_BattleInfo.board.LoadPowers(m_QueuedLevel);
		}
		// A fresh pool replaces the previous round's tiles, so ResetSelection must follow to send
		// any remembered selection home and clear it.
		TileSpawner.getCmp().vGenerateTilePool(m_BattleInfo.board.Slots.Count);
		ResetSelection();

		m_powerupController.vStartGeneratingPowerups();

		// Re-applied after the new pool exists, because those status effects act on tiles.
		StartCoroutine(ReapplyTileStatusEffects());
	}
	
/// <summary>
/// After 2 seconds, restarts Confusion and Ink on every enemy that has them so they act on the
/// current tiles.
/// </summary>
public IEnumerator ReapplyTileStatusEffects() {
		yield return new WaitForSeconds(2.0f);
    foreach (var enemy in this.Enemies) {
      if (enemy.HasStatusEffect (typeof(ConfusionStatusEffect))) {
        UnityEngine.Debug.Log("An Enemy has Confusion turned on.");
        var confusion = (ConfusionStatusEffect) enemy.GetStatusEffectOfType (typeof(ConfusionStatusEffect));
        confusion.OnStart ();
      }
      if (enemy.HasStatusEffect (typeof(InkStatusEffect))) {
        UnityEngine.Debug.Log ("An Enemy has Ink turned on.");
        var ink = (InkStatusEffect)enemy.GetStatusEffectOfType (typeof(InkStatusEffect));
        ink.OnStart ();
      }
    }
  }

	public void StartGameplay() {
		StartCoroutine(StartGameplayGo());
	}
	
	/// <summary>
	/// Starts the tutorial hook, waits 0.1 seconds (1 second on the first intro round), marks the
	/// intro as done and starts the turn of the first living queued character, normally the player.
	/// </summary>
	private IEnumerator StartGameplayGo() {
		m_tutorialController.StartTutorial();
		yield return new WaitForSeconds (0.1f);
		if (m_RoundInfo.nRoundNumber == 1 && !bDoOnce)
		{
			yield return new WaitForSeconds (0.9f);
		}
		bDoOnce = true;
		if ( GetNextReadyCharacter() ) {
			StartTurnForCharacter( GetNextReadyCharacter() );
		}
	}

	/// <summary>
	/// Handles the shuffle button. Before a round starts with no shuffles, it opens the buy screen.
	/// During the player's own turn, after the word animation, it shuffles if one is owned or opens
	/// the buy screen otherwise. In all other cases it only buzzes. A 1.5 second cooldown limits
	/// shuffles, and a 1 second cooldown limits buzzers.
	/// </summary>
	public void ShuffleTiles()
	{
		if (bBuyallowed && SaveGameData.iShuffles < 1)
		{
			vPause(true);
			shuffleScript.EnterGetShuffles();
		}
		else if (m_RoundInfo.turnOwner != null)
		{
			if (bShuffleActive && m_eGamePlayState == GamePlayState.PlayerTurn && m_RoundInfo.turnOwner.IsPlayer())
			{
				if (bShuffleOnceAndWait)
				{
					if (SaveGameData.iShuffles > 0)
					{
						StartCoroutine(ShuffleOnce());
					}
					else
					{
						vPause(true);
						shuffleScript.EnterGetShuffles();
					}
				}
				else if (bPlaySoundAndWait)
				{
					StartCoroutine(PlayBuzzerThenWait1Second());	
				}

			}
			else if (bPlaySoundAndWait)
			{
				StartCoroutine(PlayBuzzerThenWait1Second());
			}
		}
		else if (bPlaySoundAndWait)
		{
			StartCoroutine(PlayBuzzerThenWait1Second());
		}
	}

	IEnumerator PlayBuzzerThenWait1Second()
	{
		sfxPlayer.PlayNamedSound("Buzzer", 1.0f);
		bPlaySoundAndWait = false;
		yield return new WaitForSeconds(1f);
		bPlaySoundAndWait = true;
	}

	/// <summary>
	/// Shuffle cooldown flag; ShuffleOnce clears it and restores it 1.5 seconds later.
	/// </summary>
	bool bShuffleOnceAndWait = true;
	bool bPlaySoundAndWait = true;
	/// <summary>
	/// Spends one shuffle and regenerates the whole tile pool, after clearing both this selection
	/// and the turn owner's own selection so no stale tile stays referenced. It then swaps the
	/// shuffle tile for the buy button when none are left.
	/// </summary>
	private IEnumerator ShuffleOnce()
	{
		EnableChooseEnemyUI( false );
		bShuffleOnceAndWait= false;
		SaveGameData.iShuffles--;
		ShuffleLabel.text = SaveGameData.iShuffles.ToString();
		ResetSelection();
		m_RoundInfo.turnOwner.resetSelectedTiles();
		TileSpawner.getCmp().vGenerateTilePool(m_BattleInfo.board.Slots.Count);
		m_powerupController.vStartGeneratingPowerups();
		StartCoroutine(ReapplyTileStatusEffects());
		if (SaveGameData.iShuffles < 1)
		{
			NGUITools.SetActive(shuffleScript.BuyShufflesPurpleButtonGameobject, true);
			NGUITools.SetActive(ShuffleTile, false);
		}
		else
		{
			NGUITools.SetActive(ShuffleTile, true);
			NGUITools.SetActive(shuffleScript.BuyShufflesPurpleButtonGameobject, false);
		}
		yield return new WaitForSeconds(1.5f);
		bShuffleOnceAndWait = true;

	}

	/// <summary>
	/// Advances every moving tile along its start-to-target path with a smoothstep ease, 3f² - 2f³,
	/// so movement starts and ends slowly. Example: halfway through the time gives 0.5 of the
	/// distance, a quarter of the time gives about 0.156. A tile that reaches the end gets zero
	/// transition time and is skipped afterwards; m_bTilesPositioned stays true only if no tile is
	/// still short of its target.
	/// </summary>
	private void UpdateTiles() {
		var pool = TileSpawner.getCmp().getTilePool();
		m_bTilesPositioned = true;
		if (pool != null) {
			foreach ( Tile t in pool ) {
				if ( t.transitionTotalTime > 0.0f ) {
					t.transitionTimer += Time.deltaTime;
					float f = t.transitionTimer / t.transitionTotalTime;
					if ( f > 1.0f ) {
						f = 1.0f;
						t.transitionTotalTime = 0.0f;
					} else if ( f < 0.0f ) {
						f = 0.0f;
					}

					if ( f < 1.0f ) {
						m_bTilesPositioned = false;
					}

					t.fLerpValue = 3.0f * f * f - 2.0f * f * f * f;
					if ( t.fLerpValue > 1.0f ) {
						t.fLerpValue = 1.0f;
					} else if ( t.fLerpValue < 0.0f ) {
						t.fLerpValue = 0.0f;
					}
					t.transform.localPosition = Vector3.Lerp( t.startPos, t.targetPos, t.fLerpValue );
				}
			}
		}
	}

	private void UpdateStateTutorialForcedWordWick() {
	}

	/// <summary>
	/// Counts down only a positive timer, so Waiting entered with zero stays idle until some other
	/// call changes the state.
	/// </summary>
	private void UpdateStateWaiting() {
		if ( m_fStateTimer > 0.0f ) {
			m_fStateTimer -= Time.deltaTime;
			if ( m_fStateTimer <= 0.0f ) {
				RequestGameplayState( m_eQueuedState );
			}
		}
	}

	/// <summary>
	/// Starts the end-of-level sequence once, however many frames the report state lasts.
	/// </summary>
	private void UpdateStateAfterActionReport() {

		if (bPlayOnce == false)
		{
			bPlayOnce = true;
			sfxPlayer.StopMusic();
			StartCoroutine(EndLevel());
		}
		
	}

	/// <summary>
	/// Plays the win or fail outro and then shows the report. A win raises the highest completed
	/// level when this level is higher, flags the unlock and shows a random flair word. The wait
	/// lasts for the win clip minus half a second, or 3 seconds without a clip. A loss waits 0.5
	/// seconds. It then saves, records the winner and, on a loss, takes a life before showing the
	/// report.
	/// </summary>
	private IEnumerator EndLevel() {
		NGUITools.SetActive(EnemyArea, false);
		if ( m_BattleInfo.winner == this.Player) {
			if (SaveGameData.iLastLevelPlayed > SaveGameData.iMaxLevelCompleted)
			{
				SaveGameData.iMaxLevelCompleted = SaveGameData.iLastLevelPlayed;
				PersistentData.bLevelWasJustUnlocked = true;
			}
			FlairWords.gameObject.SetActive(true);
											
			// Random.Range with integers excludes 7, so 0 to 2 give awesome, 3 and 4 magnificent,
			// 5 and 6 outstanding.
			int irand = Random.Range(0, 7);
			if (irand == 1) {
				FlairWords.spriteName = "flairwords_awesome";
			} else if (irand == 2) {
				FlairWords.spriteName = "flairwords_awesome";
			} else if (irand == 3) {
				FlairWords.spriteName = "flairwords_magnificent";
			} else if (irand == 4) {
				FlairWords.spriteName = "flairwords_magnificent";
			} else if (irand == 5) {
				FlairWords.spriteName = "flairwords_outstanding";
			} else if (irand == 6) {
				FlairWords.spriteName = "flairwords_outstanding";
			} else {
				FlairWords.spriteName = "flairwords_awesome";
			}
			vfxPlayer.vStartFireworks();

			float OutroWinLength = 3f;

			AudioSource src = sfxPlayer.PlayNamedSound("Win", 0.2f);
			if (src != null){
				OutroWinLength = src.clip.length - 0.5f;
			}

			yield return new WaitForSeconds(OutroWinLength);
			NGUITools.SetActive(AAR.pan_ReportCard.gameObject, true);
			yield return new WaitForSeconds(0.01f);
		} else {//player didn't win
			sfxPlayer.PlayNamedSound("Fail", 0.3f);
			float OutroFailLength = 0.5f;
			yield return new WaitForSeconds(OutroFailLength);
		}

		// Only one frame's time is subtracted here, so the save and report run only if the timer
		// was already at or below that amount, such as the zero it has after a timed-out or
		// finished turn.
		m_fStateTimer -= Time.deltaTime;
		if ( m_fStateTimer <= 0.0f ) {
			SaveSystem.SaveGame();
			
			// Clear the timer.
			m_fStateTimer = 0.0f;
			if ( m_BattleInfo.winner == this.Player) {
				bPlayerWon = true;
				AAR.vShowAARScreen(true);
			} else {
				LivesController.LoseALife();
				AAR.vShowAARScreen(false);
			}
		} 
	}

	/// <summary>
	/// Any pending loot count tries to add a locked chest; a chest pauses play in Waiting for 3
	/// seconds with a message, and the count is cleared either way.
	/// </summary>
	private void CheckLoot() {
		if ( m_nLootCnt > 0 ) {
			if ( Inventory.bAddLockedChest() ) {
				RequestGameplayState( GamePlayState.Waiting, 3.0f );
				NGUITools.SetActive(TurnLabel.gameObject, true);
				TurnLabel.text = "You found a treasure chest!";

			}
			m_nLootCnt = 0;
		}
	}
/// <summary>
/// Runs each queued enemy's attack countdown, one enemy per frame, removing it from the queue.
/// After the last one it plays a sound and waits 2.5 seconds, then comes back here through
/// m_eQueuedState. With the queue empty, it then requests EnemiesTurn. Example with two enemies:
/// frame 1 counts A, frame 2 counts B and starts the wait, then TurnCounters again, then
/// EnemiesTurn. Before tutorial part 3 is complete, it only starts the tutorial once.
/// </summary>
public void UpdateStateTurnCounters()
	{
		if (PersistentData.bTutorialPart3Complete)
		{
			if (m_RoundInfo.queuedTurnOwners.Count > 0) {
				//turn on everything after the tutorial...
				if (bPlayTutorialOnce)
				{
					m_bPaused = false;
					bPauseStates = false;
				}

				m_RoundInfo.queuedTurnOwners[ 0 ].OnTurnCountDown();
				m_RoundInfo.queuedTurnOwners.RemoveAt( 0 );
					m_eQueuedState = GamePlayState.TurnCounters; 

					if (m_RoundInfo.queuedTurnOwners.Count == 0)
					{
						sfxPlayer.PlayNamedSound("Turn_Update", 1.0f);		
						RequestGameplayState( GamePlayState.Waiting, 2.5f );
					}
			} else {
				RequestGameplayState( GamePlayState.EnemiesTurn );
			}
		}
		else if (!bPlayTutorialOnce)
		{
			m_tutorialController.StartTutorial();
			bPlayTutorialOnce = true;
		}
	}

/// <summary>
/// Per-frame logic for a player or enemy turn: updates the owner, runs the word timer while it is
/// not attacking, and handles timeout. When the owner reports its turn complete, it ends that turn
/// and checks for a winner. It then starts the next queued character, queues the enemies for
/// countdowns after the player's turn, or ends the round and returns to PlayerTurn after the
/// enemies' turn. A winner leads to the report state.
/// </summary>
public void UpdateStateRoundActive() {
	if ( m_RoundInfo.turnOwner != null ) {
			if (!m_RoundInfo.turnOwner.IsPlayer() && bRanOutOfTime == true)
			{
				bRanOutOfTime = false;
			}
			m_RoundInfo.turnOwner.UpdateTurn();

			if ( !m_RoundInfo.turnOwner.IsAttacking() && m_BattleInfo.wordTimerEnabled ) {
				// Update the turn timer.
				m_fStateTimer -= Time.deltaTime;
				if ( m_UIInfo.wordWick ) {
					m_UIInfo.wordWick.setFill( m_fStateTimer / fMaxTurnTime );
				}
				if (m_fStateTimer <= musicSpeedupThreshold) {
					if(m_fStateTimer >= (musicSpeedupThreshold - musicSpeedupFade)) {
						// Music ramps linearly from normal to musicSpeedupSpeed while the timer
						// falls from 8 to 4 seconds; at 6 seconds, linearAmount is 0.5 and speed
						// is 1.25. Below 4 seconds it stays at 1.5.
						float linearAmount = 1f - (m_fStateTimer - (musicSpeedupThreshold - musicSpeedupFade)) / musicSpeedupFade;
						sfxPlayer.SpeedUpMusic( 1f + (linearAmount * (musicSpeedupSpeed - 1f)));
					} else {
						sfxPlayer.SpeedUpMusic(musicSpeedupSpeed);
					}
				}

				// Timeout clears the selection and targeting, blocks shuffling and lets the owner
				// handle the lost turn; bRanOutOfTime keeps this from repeating while the timer
				// stays below zero.
				if (m_fStateTimer <= 0.0f && bRanOutOfTime == false) {
					bShuffleActive = false;
					EnableChooseEnemyUI ( false );

					SetBoardSlotsVisible(false, 99);
					
					ResetSelection();

					TurnLabel.gameObject.SetActive(true);
					TurnLabel.text = "TIME'S UP!";
					m_UIInfo.wordWick.setFill( 1.0f );

					sfxPlayer.PlayNamedSound("Buzzer", 1.0f);
					bRanOutOfTime = true;
					
					m_RoundInfo.turnOwner.OnTurnTimeout();
				}
			}

			if ( m_RoundInfo.turnOwner.IsTurnComplete() ) {
				OnCharacterTurnEnd();
				CheckForWinner();
				if ( m_BattleInfo.winner == null ) {
					CharacterBase next = GetNextReadyCharacter();
					if ( next != null ) {
						StartTurnForCharacter( next );
					} else {
						if ( m_eGamePlayState == GamePlayState.EnemiesTurn ) {
							OnRoundEnd();
							RequestGameplayState( GamePlayState.PlayerTurn );
						} else {
							// Compile the turn owners for the now-displayed "enemies".
							m_RoundInfo.queuedTurnOwners.Clear();
							foreach ( CharacterBase enemy in Enemies ) {
								if ( enemy.IsAlive ) {
									m_RoundInfo.queuedTurnOwners.Add( enemy );
								}
							}

							RequestGameplayState( GamePlayState.TurnCounters );
						}
					}
				} else {
					OnWin( m_BattleInfo.winner );
					RequestGameplayState ( GamePlayState.AfterActionReport );
				}
			}
		}
	}

	/// <summary>
	/// After a 2 second pause, starts the next living queued character, or ends the round and
	/// returns to PlayerTurn when none is left.
	/// </summary>
	public IEnumerator WaitForTurnAnimation() {
		yield return new WaitForSeconds (2.0f);
	
		CharacterBase next = GetNextReadyCharacter();
		if ( next != null ) {
			StartTurnForCharacter( next );
		} else {
			OnRoundEnd();
			RequestGameplayState( GamePlayState.PlayerTurn );				
		}

	}
	/// <summary>
	/// Sets the winner: if the player is dead, the first living enemy in list order wins, and if
	/// none is alive the winner stays null; if the player lives and no enemy does, the player wins.
	/// </summary>
	private void CheckForWinner() {
		if ( !this.Player.IsAlive ) {
            foreach (CharacterBase enemy in this.Enemies) {
                if (enemy.IsAlive == true) {
                    m_BattleInfo.winner = enemy;
                    break;
                }
            }
        } else {
            bool bEnemiesAlive = false;
			foreach ( CharacterBase enemy in Enemies ) {
				if ( enemy.IsAlive ) {
                    bEnemiesAlive = true;
					break;
				}
			}
            if (bEnemiesAlive == false) {
                m_BattleInfo.winner = this.Player;
            }
        }
	}

	/// <summary>
	/// Escape is handled first, even while paused. The flags are tested in a fixed order and only
	/// the first true one acts, so e.g. the pause screen wins over a buy-shuffles screen.
	/// </summary>
	private void Update() {
		// Check for the global GUI hotkeys.

		if ( Input.GetKeyDown( KeyCode.Escape ) ) 
		{
			if (inPause == true)
			{
				OnClickTogglePause();
				AAR.LoadMapPause();
			}
			else if (inOutOfHealth == true)
			{
				AAR.LoadMapPause();
			}
			else if (inGameplay == true)
			{
				OnClickTogglePause();
			}
			else if (inLivesPrompt == true)
			{
				AAR.TurnOffCongratsScreen();
			}
			else if (inGetLives == true)
			{
				lives.ExitGetLives();
				
			}
			else if (inGetCoins == true)
			{
				coins.ExitGetCoins() ;
				
			}
			else if (inHealthCongrats == true)
			{
				AAR.TurnOffCongratsScreen();
			}
			else if (inTutorial == true)
			{
				m_tutorialController.InitialTutorialOnClick();
			}
			else if (inBuyShuffles == true)
			{
				shuffleScript.ExitGetShuffles(true);
			}
			else if (inAAR == true)
			{
				AAR.LoadMap();
			}
		}

		// Paused frames skip both tile movement and state logic; while tiles are moving, only
		// movement runs.
		if ( m_bPaused ) return;

        if ( m_bTilesPositioned == false ) {
		    UpdateTiles();
        } else {
			switch ( m_eGamePlayState ) {
				case GamePlayState.PlayerTurn:
				case GamePlayState.EnemiesTurn:
					UpdateStateRoundActive();
									break;
				case GamePlayState.TurnCounters:
									UpdateStateTurnCounters();
									break;
				case GamePlayState.Waiting:
									UpdateStateWaiting();
									break;
				case GamePlayState.AfterActionReport:
									UpdateStateAfterActionReport();
									break;
				}
			}
	}

	public void TargetEnemy1() {
		if ( !PersistentData.bInitialTutorialCompleted ) {
			m_tutorialController.ProcessAttack();
		}
		TargetEnemy( 0 );
	}

	public void TargetEnemy2() {
		TargetEnemy( 1 );
	}

	public void TargetEnemy3() {
		TargetEnemy( 2 );
	}

	/// <summary>
	/// The index matches the order of m_BattleInfo.Enemies; the turn owner is cast to Player, so
	/// this is only valid during the player's turn.
	/// </summary>
	private void TargetEnemy( int index ) {
		((Player)m_RoundInfo.turnOwner).OnEnemySelected( m_BattleInfo.Enemies[index] );
		EnableChooseEnemyUI ( false );
	}

	/// <summary>
	/// Drops dead characters first, so the returned character, when not null, is alive; the
	/// character stays queued until its turn actually starts.
	/// </summary>
	public CharacterBase GetNextReadyCharacter() {
		RemoveDeadCharactersFromQueue();

		if ( m_RoundInfo.queuedTurnOwners.Count > 0 ) {
			return m_RoundInfo.queuedTurnOwners[ 0 ];
		}

		return null;
	}

	public void RemoveDeadCharactersFromQueue() {
		if ( m_RoundInfo.queuedTurnOwners.Count == 0 ) {
			return;
		}

		// Dead entries are collected and removed afterwards, because removing from a List during
		// its own foreach throws.
		List< CharacterBase > deadGuys = new List<CharacterBase>();

		foreach ( CharacterBase q in m_RoundInfo.queuedTurnOwners ) {
			if ( !q.IsAlive ) {
				deadGuys.Add( q );
			}
		}

		foreach ( CharacterBase d in deadGuys ) {
			m_RoundInfo.queuedTurnOwners.Remove( d );
		}
	}

	/// <summary>
	/// Makes a living character the turn owner. An enemy on its final attack countdown is announced
	/// first and play is paused; its TakeTurn and removal from the queue wait for StartEnemyTurn.
	/// Anyone else acts and is dequeued immediately. The word timer is turned off while the
	/// tutorial says so; otherwise it is refilled to fMaxTurnTime.
	/// </summary>
	public void StartTurnForCharacter( CharacterBase character ) {
		if ( !character.IsAlive ) {
			Debug.LogWarning( "Dead character cannot take a turn!" );
				return;
		}

		m_RoundInfo.turnOwner = character;
		
		if (m_RoundInfo.turnOwner.IsPlayer() == false && ((EnemySpawned)m_RoundInfo.turnOwner).AttackCountDown == 1) {
			AnnounceEnemyTurn( m_RoundInfo.turnOwner );
			vPause( true );
		} else {
        m_RoundInfo.turnOwner.TakeTurn();
        m_RoundInfo.queuedTurnOwners.Remove( character );
		}

        if(m_tutorialController.bTimerDeactive == true) {
            WordTimerEnabled = false;
            Debug.Log("turn off word timer");
        } else {
            WordTimerEnabled = true;
            Debug.Log("turn on word timer");
		}

		if ( m_BattleInfo.wordTimerEnabled ) {
            m_fStateTimer = fMaxTurnTime;
		}

        EnableLetterBoxForCharacter( character );

		m_nLootCnt = 0;
		m_bValidWord = false;
  }

	/// <summary>
	/// Applies the same timer on/off rule and refill as StartTurnForCharacter without starting a
	/// turn.
	/// </summary>
	public void SetTimerShortCut () {
		if(m_tutorialController.bTimerDeactive == true) {
			WordTimerEnabled = false;
		} else {
			WordTimerEnabled = true;
		}
		
		if ( m_BattleInfo.wordTimerEnabled ) {
			m_fStateTimer = fMaxTurnTime;
		}
	}

	/// <summary>
	/// Unpauses and runs StartTurnForCharacter again for the current owner.
	/// </summary>
	public void AnnounceEnemyShortcut()
	{
			vPause( false );
		StartTurnForCharacter( m_RoundInfo.turnOwner );
	}
	/// <summary>
	/// Remembers the announced enemy; unless the tutorial takes over, its turn starts after a 0.5
	/// second delay.
	/// </summary>
	public void AnnounceEnemyTurn(CharacterBase enemy) {
		StoredEnemy = enemy;
		///////IN TUTORIAL
		if (!m_tutorialController.EnemyTurnTutorial())
		{
			StartCoroutine(StartEnemyAnnouncementGo(enemy));
		}
	}
	
	/// <summary>
	/// The tutorial is asked again after the delay, so a tutorial that starts meanwhile can still
	/// hold the turn.
	/// </summary>
	public IEnumerator StartEnemyAnnouncementGo(CharacterBase enemy) {
		StoredEnemy = enemy;
		yield return new WaitForSeconds(0.5f);

		///////IN TUTORIAL
		if (!m_tutorialController.EnemyTurnTutorial())
		{
			StartEnemyTurn(enemy);
		}
	}

	/// <summary>
	/// Acts for the current turn owner, which StartTurnForCharacter set to this enemy, and then
	/// dequeues the enemy.
	/// </summary>
	public void StartEnemyTurn(CharacterBase enemy) {
		vPause( false );
		m_RoundInfo.turnOwner.TakeTurn();
		m_RoundInfo.queuedTurnOwners.Remove( enemy );
	}

	/// <summary>
	/// Counts the finished turn toward m_nRoundsPlayed only when the player owned it, resets music
	/// speed, notifies every character, refills the wick and sends selected tiles home.
	/// </summary>
	public void OnCharacterTurnEnd() {
		if (m_RoundInfo.turnOwner.IsPlayer() ) {
			SaveGameData.m_nRoundsPlayed++;
		}

		foreach ( CharacterBase c in m_BattleInfo.Characters ) {
			if ( c != null ) {
				this.sfxPlayer.SpeedUpMusic(1.0f);
				c.OnAnyCharacterTurnCompleted();
			}
		}

		if ( m_UIInfo.wordWick ) {
              m_UIInfo.wordWick.setFill( 1.0f );
		}

		ResetSelection();
	}
		
	private float fGetCombinedEnemyHealth()
	{
		float combinedHealth = 0f;
		foreach ( CharacterBase c in m_BattleInfo.Enemies )
		{
			combinedHealth += c.Health;
		}
		return combinedHealth;
	}

	/// <summary>
	/// Deselects and sends home every selected tile, strips its highlight and sparkles, then
	/// empties the list and clears multiplier displays.
	/// </summary>
	public void ResetSelection() {
		m_bValidWord = false;
		foreach ( Tile t in m_selectedTiles ) {
			t.SelectTile( false );
			MoveTileToBoard( t );
			t.vSetTileColor("tile_standard");
			NGUITools.SetActive(t.sparkleFront, false);
			NGUITools.SetActive(t.sparkleBack, false);
		}

		m_selectedTiles.Clear();
		EvaluateTileBonuses();
	}

	/// <summary>
	/// Adds the tile before moving it, because MoveTileToTray picks the slot from the list length.
	/// Targeting is enabled only for a valid word during the player's turn.
	/// </summary>
	public void SelectTile(Tile tile) {
		tile.SelectTile( true );
		m_selectedTiles.Add( tile );

		MoveTileToTray( tile );
		CheckWord();
		EnableChooseEnemyUI( m_RoundInfo.turnOwner.IsPlayer() && m_bValidWord );
	}

	/// <summary>
	/// Returns one tile home and revalidates; the other selected tiles keep their slots.
	/// </summary>
	public void DeSelectTile(Tile tile) {
		tile.SelectTile( false );
		m_selectedTiles.Remove(tile);
		MoveTileToBoard( tile );
		NGUITools.SetActive(tile.sparkleFront, false);
		NGUITools.SetActive(tile.sparkleBack, false);
		if(tile.powerUpInfo == null) { // Make sure we don't highlight the tile if it has a power-up on it.
			tile.vSetTileColor("tile_standard");
		}
		CheckWord();
        EnableChooseEnemyUI( m_RoundInfo.turnOwner.IsPlayer() && m_bValidWord );
	}

	/// <summary>
	/// Ignores taps while paused. The first tutorial part may consume a tap. Otherwise the tap is
	/// forwarded only when the player owns the turn.
	/// </summary>
	public void OnTileClick( Tile tile ) {
		if ( m_bPaused ) return;

		///////IN TUTORIAL
		if (!PersistentData.bTutorialPart1Complete)
		{
			if (m_tutorialController.FirstTutorialTileClicked(tile))
				return;
		}

		if ( m_RoundInfo.turnOwner == m_BattleInfo.Player ) {
			var player = m_RoundInfo.turnOwner as Player;
			player.OnTileClicked( tile );
		}
	}

	/// <summary>
	/// Clears the winner and turn owner, resets every character and the selection, then goes back
	/// to PlayerTurn through a 1 second Waiting. Setting m_eQueuedState after the request still
	/// works, because it is read only when the countdown ends.
	/// </summary>
	public void OnRestartMatch() {
		m_UIInfo.guiManager = this.GetComponent< NGUISceneManager >();

		UI_Root.enabled = true; // Reset the UI view.

        // Reset the battle.
		m_BattleInfo.winner = null;
		m_RoundInfo.turnOwner = null;
		foreach ( CharacterBase character in m_BattleInfo.Characters ) {
			character.Reset();
		}

        // Reset the tile selection.
		ResetSelection();

        // Transition to the first ready player state.
		RequestGameplayState( GamePlayState.Waiting, 1.0f );
		m_eQueuedState = GamePlayState.PlayerTurn;

        // Disable the UI.
		EnableChooseEnemyUI( false );
	}

	/// <summary>
	/// Taps on the enemy area during the player's turn explain why targeting is unavailable, unless
	/// a message is already showing.
	/// </summary>
	public void TouchedEnemyArea () {
		if(m_RoundInfo.turnOwner != null )
		{
			if (BuzzerActive == false && m_RoundInfo.turnOwner.IsPlayer())
			{
				StartCoroutine(NotValidWordMessage(false));
			}
		}
		else
		{
			Debug.Log("Round Info is Null!");
		}
	}

	public void TouchedStopTouch () {
		if(m_RoundInfo.turnOwner != null && BuzzerActive == false && m_RoundInfo.turnOwner.IsPlayer()) {
			StartCoroutine(NotValidWordMessage(true));
		}
	}
	/// <summary>
	/// Shows one reason when tiles are selected. Letter immunity is checked first, then fewer than
	/// 3 letters, otherwise a word missing from the dictionary. It buzzes and locks further
	/// messages for 1 second.
	/// </summary>
	private IEnumerator NotValidWordMessage(bool IsLetterImmunityCharacter)
	{
		if (m_selectedTiles != null && m_selectedTiles.Count > 0)
		{
			NGUITools.SetActive(ValidWordInfo.gameObject, true);
			if (IsLetterImmunityCharacter) {
				ValidWordInfo.text = "WORD STARTS WITH WRONG LETTER";
			} else if (m_selectedTiles.Count < 3) {
	            ValidWordInfo.text = "MUST USE AT LEAST 3 LETTERS";
	        } else {
	            ValidWordInfo.text = "WORD NOT IN DICTIONARY";
	        }

			sfxPlayer.PlayNamedSound("Buzzer", 1.0f);

			BuzzerActive = true;
			yield return new WaitForSeconds(1f);
			BuzzerActive = false;
			NGUITools.SetActive(ValidWordInfo.gameObject, false);
		}
	}

	/// <summary>
	/// Always disables every enemy's selection and the all-target button first. When enabling, it
	/// shows the all-target button if the board calls for an all attack on this word length.
	/// Otherwise it makes each living enemy selectable, or touch-blocked when the selected tiles
	/// cannot target it. When disabling during the player's turn, the enemy touch area is shown
	/// only while tiles are selected, so taps give feedback.
	/// </summary>
	public void EnableChooseEnemyUI( bool bEnable ) {
		m_bChooseUIEnabled = bEnable;
		foreach ( CharacterBase character in m_BattleInfo.Enemies ) {
			( (EnemySpawned)character ).DisableSelection();
		}

		NGUITools.SetActive(AllSelection, false);

  		if( bEnable == true ) {
			NGUITools.SetActive(EnemyArea, false);
			if (this.Board.ShouldDoAllAttack(m_selectedTiles.Count)) {
				NGUITools.SetActive(AllSelection, true);
	
			} else {

				foreach ( CharacterBase character in m_BattleInfo.Enemies ) {
					if ( character.IsAlive && character.CanTargetWithTiles(m_selectedTiles) )
					{
						(character as EnemySpawned).DisableStopTouch();
						(character as EnemySpawned).EnableSelection();
					}
					else if (character.IsAlive == true && !character.CanTargetWithTiles(m_selectedTiles))
					{
						(character as EnemySpawned).EnableStopTouch();
					}
					
				}
			}
      } else {
				if(m_RoundInfo.turnOwner != null && m_RoundInfo.turnOwner.IsPlayer() == true && m_selectedTiles != null) {
				if (m_selectedTiles.Count > 0)//only when touched to select word
				{
					NGUITools.SetActive(EnemyArea, true);
				}
				else
				{
					NGUITools.SetActive(EnemyArea, false);
				}

			}
			foreach ( CharacterBase enemy in m_BattleInfo.Enemies ) {
					(enemy as EnemySpawned).DisableSelection();
				}

    }
	}

	/// <summary>
	/// Records the word, applies board powers, and scores it. Each tile score is doubled or tripled
	/// by its letter special, and the sum is doubled and/or tripled by word specials. Example:
	/// tiles 1, 3 and 2 with DoubleLetter on the 3 give 1+6+2 = 9, and DoubleWord makes 18; with
	/// both word specials the factor is 6.
	/// </summary>
	public void OnSubmitWord( WordAttackInfo info ) {

		bShuffleActive = false;
		NGUITools.SetActive(EnemyArea, false);

		m_BattleInfo.lastPlayedWord = info.word;
  		if ( m_RoundInfo.turnOwner.IsPlayer() ) {
    		m_BattleInfo.lastHumanWord = info.word;
  		}

		///////IN TUTORIAL
		if (SaveGameData.iLastLevelPlayed == m_tutorialController.iInitialTutorialLevel)
		{
			NGUITools.SetActive(m_tutorialController.Level1Diagram2.gameObject, false);
		}
		if (this.Board) {
    		this.Board.ApplyPowers( info );
  		}

		int intScore = 0;
		foreach ( Tile t in info.tiles ) {
			int score = t.score;

			if ( info.tileSpecials.ContainsKey( t ) ) {
				if ( info.tileSpecials[ t ] == BoardPower.DoubleLetter ) {
					score *= 2;
				} else if ( info.tileSpecials[ t ] == BoardPower.TripleLetter ) {
					score *= 3;
				}
			}
			
			intScore += score;
			// Lifetime points grow by letter scores before word multipliers; the word-multiplied
			// score goes only to m_nTotalPoints below.
			SaveGameData.m_iTotalPoints += score;
	  	}
		
		if ( info.wordSpecials.Contains( BoardPower.DoubleWord ) ) {
			intScore *= 2;
		}
		if ( info.wordSpecials.Contains( BoardPower.TripleWord ) ) {
			intScore *= 3;
		}
		// Holds only this word's score, replacing the previous word's.
		SaveGameData.m_nTotalPoints = intScore;


		if (m_RoundInfo.turnOwner.IsPlayer())
		{
			if (intScore >= 15)
            {
                Achievements.GrantAchievement("knock_out");
            }
            if (info.tiles.Count == 7)
            {
                Achievements.GrantAchievement("lucky_seven");
            }
            else if (info.tiles.Count == 8)
            {
                Achievements.GrantAchievement("bingo");
            }

            // Ties also replace the best word, so the latest word with an equal score is kept.
            if(intScore >= SaveGameData.m_iBestWordScore)
            {
                SaveGameData.m_iBestWordScore = intScore;
                SaveGameData.m_szBestWord = info.word;
            }
        }
    }

	public void StoreWordScore()
	{

	}

	/// <summary>
	/// Pausing stops Update's tile and state logic and ignores tile taps; coroutines keep running.
	/// </summary>
	public void vPause( bool bPause ) {
		m_bPaused = bPause;
	}

	/// <summary>
	/// Toggles the pause screen and the lives panel. Retry is enabled only with more than one life.
	/// Every character is notified of the new pause flag through vDebugPause. On unpause, the
	/// panels are hidden 0.3 seconds later so the closing animation can play.
	/// </summary>
	void OnClickTogglePause() {
		Animator PauseAnim = PanPause.GetComponent< Animator >();
		if (m_bPaused) {
			vPause( false );
			inPause = false;
			inGameplay = true;
			PauseAnim.Play("Back");
			StartCoroutine(TurnOffPauseScreen());
			
		} else {
			inPause = true;
			inGameplay = false;
			sfxPlayer.PlayNamedSound("Popup", 0.8f);
			vPause( true );
			NGUITools.SetActive(PanPause.gameObject, true);
			NGUITools.SetActive(AAR.pan_Lives.gameObject, true);
			if (SaveGameData.iLives > 1)
			{
				Restartlabel.text = "Restarting costs a life";
				RetryArrow.enabled = true;
				RetryCollider.enabled = true;
				Color ArrowColor = new Color(RetryArrow.color.r, RetryArrow.color.g, RetryArrow.color.b, 255f);

				Color ArrowRetryColor = new Color(237f / 255f, 174f / 255f, 69f / 255f, 1f);
				RetryArrow.color = ArrowColor;
				RetryTile.color = ArrowRetryColor;

				RetryCollider.enabled = true;
			}
			PauseAnim.Play("Forward");
		}
		
		foreach ( CharacterBase c in m_BattleInfo.Characters ) {
			if ( c ) {
				c.gameObject.SendMessage( "vDebugPause", m_bPaused );
			}
		}
	}

	IEnumerator TurnOffPauseScreen()
	{
		yield return new WaitForSeconds(0.3f);
		NGUITools.SetActive(PanPause.gameObject, false);
		NGUITools.SetActive(AAR.pan_Lives.gameObject, false);
	}

	private void OnRoundEnd() {
		foreach ( CharacterBase c in m_BattleInfo.Characters ) {
			c.OnRoundEnd();
		}
	}

	public void SetWordWickEnabled( bool Enable ) {
		m_UIInfo.wordWick.enableParts( Enable );
	}

	public void RequestTurnForActivePlayer() {
		StartTurnForCharacter( m_RoundInfo.turnOwner );
	}

	public string GetLastPlayedWord() {
		return m_BattleInfo.lastPlayedWord;
	}
	public string GetLastHumanWord() {
		return m_BattleInfo.lastHumanWord;
	}

	/// <summary>
	/// Saves the result and par info: par is the sum of each enemy's par rounds, and rounds under
	/// par is that sum minus player turns taken. E.g. par 3 and 4 with 5 turns gives 2; taking more
	/// turns than par gives a negative value.
	/// </summary>
	public void OnWin( CharacterBase character ) {
		SaveGameData.m_bPlayerWon = character.IsPlayer();

		int parRounds = 0;
		foreach (CharacterBase ch in Enemies)
		{
			parRounds += (ch as EnemySpawned).Info.parrounds;
		}

		SaveGameData.m_fPlayerEndHealth = this.Player.Health;
		SaveGameData.m_iNumRoundsUnderPar = parRounds - SaveGameData.m_nRoundsPlayed;
		SaveSystem.SaveGame();
  }
	
	/// <summary>
	/// Sets visibility of the first nMaxWordLength letter boxes and hides the rest; the default of
	/// 99 covers every box in LetterBox.
	/// </summary>
	public void SetBoardSlotsVisible(bool bVisible, int nMaxWordLength = 99)
	{
		bAreBoardSlotsVisible = bVisible;
		int i = 0;
		foreach (UISprite tile in LetterBox)
			{
				if (i < nMaxWordLength)
				{
					tile.enabled = bVisible;
					tile.GetComponentInChildren<UILabel> ().enabled = bVisible;
				}
				else
				{
					tile.enabled = false;
					tile.GetComponentInChildren<UILabel> ().enabled = false;
					
				}
				i++;
			}
	}

	/// <summary>
	/// Activates or deactivates every tile in the current pool; without a pool nothing changes.
	/// </summary>
	public void SetLetterTilesVisible(bool bVisible)
	{
		List<Tile> pool = TileSpawner.getCmp().getTilePool();
		if (pool != null) {
			foreach (Tile letter in pool) {
				letter.gameObject.SetActive(bVisible);
			}
		}
	}

	public void StartButtonSwitchAnim()
	{          
		StartButton.GetComponent<Animation>().Play("StartLoop");
	}

	/// <summary>
	/// Toggles the frame rate display, keeping bFrameRateActive in step with the object's active
	/// state.
	/// </summary>
	public void FrameRateToggle() {
	 	if(!bFrameRateActive) {
			bFrameRateActive = true;
			NGUITools.SetActive(FPS.gameObject, true);
		} else {
			bFrameRateActive = false;
			NGUITools.SetActive(FPS.gameObject, false);
		}
	}

	/// <summary>
	/// States polled by Update: Waiting counts down to m_eQueuedState, PlayerTurn and EnemiesTurn
	/// run turns, TurnCounters runs enemy countdowns, AfterActionReport ends the level.
	/// </summary>
	public enum GamePlayState {
		Waiting = 0,
		PlayerTurn = 1,
		TurnCounters = 2,
		EnemiesTurn = 3,
		AfterActionReport = 4,
	};
}
