/*
 * Runs scripted tutorial overlays during battle, choosing what to show from
 * SaveGameData.iLastLevelPlayed, the step counter m_currentStep and the powerup index iPowerup.
 * StartTutorial, EnemyTurnTutorial and InitialTutorialOnClick pick a message and start the
 * vInitialTutorial coroutine. That coroutine instantiates an overlay prefab, places it, raises a
 * highlighted object's NGUI depth and points the overlay's button message at this controller.
 * InitialTutorialOnClick removes the overlay, undoes the depth change, may chain the next message
 * or resume battle actions, then advances m_currentStep. On level 1, FirstTutorialTileClicked,
 * ProcessWord and ProcessAttack move the player through spelling THINK and attacking.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;

public class TutorialController : MonoBehaviour
{
	
	/// <summary>
	/// Advanced by InitialTutorialOnClick after each dispatch, and directly by the turn-number
	/// branch of StartTutorial and by EnemyTurnTutorial; branches compare it with 0, 1, 3 or 4.
	/// </summary>
	public int			m_currentStep				= 0;   //where we are in the step list for that tutorial.
	
	/// <summary>
	/// Set by iCheckForPowerupTutorial to 0 for none, or 1 to 5 for double damage, health, poison,
	/// drain and freeze; StartTutorial reads it only when no level branch before it matched.
	/// </summary>
	public int			iPowerup			= 0;   //powerup introduction tutorial
	//Tutorial character text helpers.
	public GameObject BadGuy_1;
	public GameObject tut1Button;
	public GameObject tut2Button;
	public GameObject tut3Button;
	public GameObject tut4Button;
	public GameObject enemyHealthStuff;
	public GameObject playerHealthStuff;

	public UILabel BadGuy_1_Label;
	
	public GameObject BadGuy_2a;
	public GameObject BadGuy_2b;
	public GameObject BadGuy_3a;
	public GameObject BadGuy_3c;
	public GameObject You;
	public GameObject YourHealth;
	public GameObject Arrow;
	public GameObject Arrow_2;
	public GameObject DarkenBackground;

	public GameObject playerTut, healthTut, battleTut, spellTut;
	public bool 		bFirstattackComplete;
	
	/// <summary>
	/// Object whose depth vInitialTutorial raised by 75, so InitialTutorialOnClick can lower it by
	/// the same amount; null when the current overlay highlights nothing.
	/// </summary>
	public GameObject m_PushBack_Gameobject;
	private bool 		bSecondTutorialAttackStart 	= false;
	private bool 		bTutorialBool3 				= false;
	public bool 		bIsTutorialLevel 			= false;
	public int 			iShuffleTutorialLevel;
	public int 			iTurnNumberTutorial;
	public int			iMultipleEnemiesTutorialLevel;
	public int 			iTimerTutorialLevel;
	
	public int  		iEnemySpellTutorialLevel;
	
	public int 			iAllTutorial;
	public int 			iDrainTutorial;
	public int 			iDoubleLetterTutorial;
	public int 			iDoubleWordTutorial;
	public int 			iTripleLetterTutorial;
	public int 			iTripleWordTutorial;
	public int 			iGrimReaperTutorial;
	public int 			iLetterImmunityTutorial;
	public int 			iLetterImmunityTutorial2;
	
	//to get powerup tutorials by level.
	public int 			iPowerupIntroLevel_DoubleDamage;
	public int 			iPowerupIntroLevel_Health;
	public int 			iPowerupIntroLevel_Poison;
	public int 			iPowerupIntroLevel_Vampire;
	public int 			iPowerupIntroLevel_Freeze;
	public int 			i_Powerup_Slot_3;
	public int 			i_Powerup_Slot_2;
	
	private BattleController		battleController;
	/// <summary>
	/// Returned by getCmp; reassigned in Start and again in every vInitialTutorial call by a
	/// scene-wide FindObjectOfType search.
	/// </summary>
	public static TutorialController 		m_TutorialController;
	
	public Transform Level1Diagram;
	public Transform Level1Diagram2;
	
	public GameObject				InitialTutorialPrefab;
	public GameObject				InitialTutorialPrefabClone;
	/// <summary>
	/// True while an overlay is up; cleared after a click on level 3 or later, and set from the
	/// same level comparison in SetTutorialLevels.
	/// </summary>
	public bool 					bTimerDeactive;
	
	public SFXPlayer				sfxPlayer;
	
	public GameObject				BlobTurnTut;
	
	
	/// <summary>
	/// Caches the tile spawner, the BattleController and the static reference;
	/// FirstTutorialTileClicked, the level-1 click branch and getCmp depend on these being set
	/// first.
	/// </summary>
	void  Start (){
		tileSpawner = GameObject.Find("TileSpawner");
		battleController = (BattleController)FindObjectOfType(typeof(BattleController));
		m_TutorialController = (TutorialController)FindObjectOfType(typeof(TutorialController));
	}	
	
	/// <summary>
	/// Shows the level-2 labels only when the last level played is exactly 2.
	/// </summary>
	public void SetTextHelpers2a(){
		if(SaveGameData.iLastLevelPlayed == 2)
		{
			NGUITools.SetActive(BadGuy_2a,true);
			NGUITools.SetActive(BadGuy_2b,true);
			NGUITools.SetActive(You, true);
			NGUITools.SetActive(YourHealth, true);
		}
		
	}
	
	/// <summary>
	/// Shows the level-3 labels only on level 3 and sets the opponent label's text, with a line
	/// break, on the shared BadGuy_1 helper.
	/// </summary>
	public void SetTextHelpers3a(){
		if(SaveGameData.iLastLevelPlayed == 3)
		{
			NGUITools.SetActive(BadGuy_1,true);
			NGUITools.SetActive(BadGuy_3a,true);
			NGUITools.SetActive(BadGuy_3c,true);
			BadGuy_1_Label.text = "Your\nOpponent";
			NGUITools.SetActive(You, true);
			NGUITools.SetActive(YourHealth, true);
		}
		
	}
	
	/// <summary>
	/// Hides every helper that either SetTextHelpers method can turn on, whatever the level.
	/// </summary>
	public void DisableTextHelpers(){
		NGUITools.SetActive(BadGuy_1,false);
		NGUITools.SetActive(You, false);
		NGUITools.SetActive(YourHealth, false);
		NGUITools.SetActive(BadGuy_2a,false);
		NGUITools.SetActive(BadGuy_2b,false);
		NGUITools.SetActive(BadGuy_3a,false);
		NGUITools.SetActive(BadGuy_3c,false);
	}
	
	/// <summary>
	/// Returns null until some instance has run Start or vInitialTutorial.
	/// </summary>
	public static TutorialController getCmp(){
		return m_TutorialController;
	}
	
	/// <summary>
	/// Fixed level numbers; any values set in the inspector are overwritten whenever
	/// iCheckForPowerupTutorial runs.
	/// </summary>
	private void SetPowerupTutorialLevels(){
		iPowerupIntroLevel_Health = 6;
		iPowerupIntroLevel_DoubleDamage = 8;
		iPowerupIntroLevel_Poison = 10;
		iPowerupIntroLevel_Vampire = 41;
		iPowerupIntroLevel_Freeze = 82;
		i_Powerup_Slot_2 = 21;
		i_Powerup_Slot_3 = 61;
	}
	
	/// <summary>
	/// Overwrites every tutorial level field and resets bIsTutorialLevel to false, so only
	/// SetTutorial can mark a level as the tutorial one. Levels may share a number: double-letter
	/// and enemy-spell both use 4, so both tutorials there share m_currentStep.
	/// </summary>
	private void SetTutorialLevels(){
		iInitialTutorialLevel 			= 1;
		iTimerTutorialLevel 			= 3;
		iTurnNumberTutorial 			= 2;
		iShuffleTutorialLevel 			= 6;
		iDoubleLetterTutorial 			= 4;
		iDoubleWordTutorial 			= 12;
		iEnemySpellTutorialLevel 		= 4;
		iAllTutorial 					= 16;
		iGrimReaperTutorial 			= 45;
		iLetterImmunityTutorial 		= 61;
		iLetterImmunityTutorial2 		= 62;
		iTripleLetterTutorial 			= 69;
		iDrainTutorial 					= 41;
		iTripleWordTutorial 			= 101;
		bIsTutorialLevel 				= false;
		
		// Example: level 2 gives 2 < 3, so the timer stays off; level 3 or later turns it on.
		if(SaveGameData.iLastLevelPlayed >= iTimerTutorialLevel)
		{
			bTimerDeactive = false;
		}
		else
		{
			bTimerDeactive = true;
		}
	}
	
	// Sets up local variables based on SaveGameData. Needs to be seperate from StartTutorial() to
	// check the state of bIsTutorialLevel before calling StartTutorial().
	public void SetTutorial(){
		// Only level 1 at step 0 counts; all four persisted tutorial flags are cleared, so
		// ProcessAttack treats the next attack as the first.
		SetTutorialLevels();
		if (SaveGameData.iLastLevelPlayed == iInitialTutorialLevel && m_currentStep == 0)
		{
			bIsTutorialLevel = true;
			PersistentData.bInitialTutorialCompleted = false;
			PersistentData.bTutorialPart1Complete = false;
			PersistentData.bTutorialPart2Complete = false;
			PersistentData.bTutorialPart3Complete = false;
		}
	}
	
	/// <summary>
	/// Branches are tested in order and the first match wins, so level/step branches take
	/// precedence over the iPowerup branches. Branches that show an overlay rely on
	/// vInitialTutorial to unpause the battle once it is built; with no match the battle is
	/// unpaused directly.
	/// </summary>
	public void StartTutorial(){
		bOnlyOnce = true;
		SetTutorialLevels();
		
		battleController = (BattleController)FindObjectOfType(typeof(BattleController));
		// The powerup branches highlight tilePool[5], so the pool needs at least six tiles.
		List<Tile> tilePool = TileSpawner.getCmp().getTilePool();
		
		if(SaveGameData.iLastLevelPlayed == iInitialTutorialLevel && m_currentStep == 0)
		{
			// Stored for the later level-1 click branches at steps 1 and 4, which use it without
			// looking it up again.
			enemySpawner = GameObject.Find("EnemySpawner");

			// The bracketed hex codes are NGUI colour tags switching the label between black and
			// red.
			string text = "[000000]Oh, it's you! You think you can compete against my Scroodles? I bet you can't even [ff0000]THINK[000000] up a word!";
			
			// A false UpperYesLowerNo would place the overlay low, but bOrMiddle true moves it to
			// the middle and swaps which darkening sprite is shown.
			StartCoroutine(vInitialTutorial(text, null, false, true , 0f, enemySpawner.gameObject, false, true, true, true, false));
		}
		else if(SaveGameData.iLastLevelPlayed == iShuffleTutorialLevel && m_currentStep == 0)
		{
			// With shuffle off, no overlay appears and this method does not unpause the battle.
			if(battleController != null
			  && battleController.bTurnOnShuffle)
			{	
				string text = "[000000]Don't worry about this tile down here, all it does is [ff0000]give you a new set of letters.[000000] Totally not handy. At all.";

				// Stays false for later overlays until the health-powerup branch sets it back to
				// true, so their own darkening stays hidden.
				bDarknessOn = false;
				
				Arrow.SetActive(true);
				// Fixed world position; InitialTutorialOnClick hides the arrow again.
				Arrow.transform.position = new Vector3(7.0f, -3.75f, 50.0f);
				
				StartCoroutine(vInitialTutorial(text, null, true, true , 0f, null, true, true, true, false, false));
			}
		}
		else if(SaveGameData.iLastLevelPlayed == iInitialTutorialLevel && m_currentStep == 3)
		{
			// Paused here and resumed at the end of vInitialTutorial once the overlay is set up.
			battleController.vPause(true);

			//create text screen: BIG word, rares, etc.
			string text = "[000000]Now [ff0000]it's the Scroodle's turn![000000] I hope he spells a [ff0000]BIG word[000000] with [ff0000]RARE letters[000000] for [ff0000]MORE points[000000]!";
			StartCoroutine(vInitialTutorial(text, null, false, true, 0f, null, false, true, true, false, false));
		}
		else if(SaveGameData.iLastLevelPlayed == iInitialTutorialLevel && m_currentStep == 4)
		{							
			//create text screen for some help before the timer starts...
			string text = "[000000]You learn fast! Ok, here are the rules -- [ff0000]spell words to try to erase my creations. Whoever runs out of health first loses![000000]";
			StartCoroutine(vInitialTutorial(text, null, false, true , 0f, null, true, true, true, true, false));
		}
		else if(SaveGameData.iLastLevelPlayed == iTimerTutorialLevel && m_currentStep == 0)
		{
			string text = "[000000]This is clearly too easy! I'm adding a [ff0000]TIMER.[000000] Spell a word before it runs out or you'll lose a turn.";
			StartCoroutine(vInitialTutorial(text, null, false, true, 0f, null, true, true, true, false, false));
			// The click handler blinks the wick back to dark grey on this level.
			battleController.wordWick.BlinkToColor(Color.red);
		}
		else if(SaveGameData.iLastLevelPlayed == iTurnNumberTutorial && m_currentStep == 0)
		{
			battleController.vPause(true);
			enemySpawner = GameObject.Find("EnemySpawner");
			string text = "[000000]Scroodles only take a turn when their [ff0000]TURN NUMBERS[000000] reach [ff0000]ZERO[000000].";
			StartCoroutine(vInitialTutorial(text, null, false, true, 0f, enemySpawner.gameObject, false, false, true, false, false));
			// Incremented now, so the click handler sees step 1, announces the stored enemy's
			// turn, then moves to step 2.
			m_currentStep++;
		}
		else if(SaveGameData.iLastLevelPlayed == iDoubleLetterTutorial && m_currentStep == 0)
		{					
			string text = "[000000]I'm bored. Time for a [ff0000]double letter square! [000000]Any letter used in this spot [ff0000]scores double.[000000]";
			// The highlighted LetterBox entry and the icon sprite name match the square being
			// introduced; later branches use entries 3 and 4.
			StartCoroutine(vInitialTutorial(text, "Box_DL", false, true, 0f, battleController.LetterBox[0].gameObject, true, true, true, false, false));
		}
		else if(SaveGameData.iLastLevelPlayed == iDoubleLetterTutorial && m_currentStep == 1)
		{
			string text = "[000000]Did you see that? He cast a [ff0000]magic spell![000000] [ff0000] I taught some Scroodles word magic. So, yeah, you should give up.[000000]";
			StartCoroutine(vInitialTutorial(text, "Box_DL", false, true, 0f, battleController.LetterBox[0].gameObject, true, true, true, false, false));
		}
		else if(SaveGameData.iLastLevelPlayed == iTripleLetterTutorial && m_currentStep == 0)
		{					
			//create text screen
			string text = "[000000]Time to take things up a notch! I'm adding a [ff0000]triple letter square[000000]. Any letter used in this spot [ff0000]scores triple.[000000]";
			StartCoroutine(vInitialTutorial(text, "Box_TL", false, true, 0f, battleController.LetterBox[0].gameObject, true, true, true, false, false));
		}
		else if(SaveGameData.iLastLevelPlayed == iTripleWordTutorial && m_currentStep == 0)
		{					
			string text = "[000000]Finally, the Triple Word square! At this point, you should probably just give up.";
			StartCoroutine(vInitialTutorial(text, "Box_TW", false, true, 0f, battleController.LetterBox[0].gameObject, true, true, true, false, false));
		}
		else if(SaveGameData.iLastLevelPlayed == iAllTutorial && m_currentStep == 0)
		{					
			//create text screen
			string text = "[000000]If you spell a word that covers this [ff0000]ALL square[000000], your word will damage all my creations at once.";
			StartCoroutine(vInitialTutorial(text, "Box_All",false, true, 0f, battleController.LetterBox[3].gameObject, true, true, true, false, false));
		}
		else if(SaveGameData.iLastLevelPlayed == iDoubleWordTutorial && m_currentStep == 0)
		{					
			//create text screen
			string text = "[000000]Hey Bozo, I added a [ff0000]double word square[000000]. If you spell a word that is long enough to cover the DW square, all the letters in the word [ff0000]score double[000000].";
			StartCoroutine(vInitialTutorial(text, "Box_DW",false, true  , 0f, battleController.LetterBox[4].gameObject, true, true, true, false, false));
		}
		else if(SaveGameData.iLastLevelPlayed == iGrimReaperTutorial && m_currentStep == 0)
		{					
			string text = "[000000]One of my finest creations! If this Scroodle takes a turn [ff0000]you will lose the match immediately![000000]";
			StartCoroutine(vInitialTutorial(text, null, false, true, 0f, null, false, true, true, false, false));
		}
		else if(SaveGameData.iLastLevelPlayed == iLetterImmunityTutorial && m_currentStep == 0)
		{					
			//create text explaining I'm immune to other letters
			string text = "[000000]Meet my newest creation: [ff0000]Letter Scroodles[000000].They are [ff0000]only vulnerable to words STARTING with a specific letter[000000].";
			StartCoroutine(vInitialTutorial(text, null, false, true, 0f, null, false, true, true, false, false));
		}
		else if(SaveGameData.iLastLevelPlayed == iLetterImmunityTutorial2 && m_currentStep == 0)
		{	
			string text = "[000000]More [ff0000]Letter Scroodles[000000]! Remember, they are only vulnerable to words [ff0000]STARTING with a specific letter[000000].";
			StartCoroutine(vInitialTutorial(text, null, false, true, 0f, null, false, true, true, false, false));
		}
		else if(iPowerup == 1)
		{
			// The same flag is also set and saved by iCheckForPowerupTutorial when it picks this
			// index.
			SaveGameData.b_Pow_Double_Complete = true;
			string text = "[000000]Drat, a [ff0000]power-up tile[000000]! Now that [ff0000]letter is worth double its normal points[000000]. But who wants double points? You should probably ignore it.";
			string spriteName = "Powerups_Swords";
			StartCoroutine(vInitialTutorial(text, spriteName, false, true , 0f, tilePool[5].gameObject, true, true, true, false, false));
		}
		else if(iPowerup == 2 && SaveGameData.m_nRoundsPlayed == 1)
		{
			SaveGameData.b_Pow_Health_Complete = true;
			string text = "[ff0000]Heart power-ups refill your health[000000]. Ignore them so my creations can use them! He-he-he.";
			
			bDarknessOn = true;
			
			string spriteName = "PowerupIcon_hearts";
			StartCoroutine(vInitialTutorial(text, spriteName, false, true , 0f, tilePool[5].gameObject, true, true, true, false, false));
		}
		else if(iPowerup == 3)
		{
			SaveGameData.b_Pow_Poison_Complete = true;
			string text = "[ff0000]Poison power-up tiles HURT YOU[000000]. So you should probably use them! He-he-he.";
			string spriteName = "PowerupIcon_Skull"; 
			StartCoroutine(vInitialTutorial(text, spriteName, false, true , 0f, tilePool[5].gameObject, true, true, true, false, false));
		}
		else if(iPowerup == 4 && SaveGameData.m_nRoundsPlayed == 1)
		{
			SaveGameData.b_Pow_Drain_Complete = true;
			string text = "[ff0000]Drain power-up tiles give you health while damaging the opponent.[000000]You're draining their health, like a twisted vampire. Gross!";
			string spriteName = "Vampire"; 
			StartCoroutine(vInitialTutorial(text, spriteName,false, true , 0f, tilePool[5].gameObject, true, true, true, false, false));
		}
				else if(iPowerup == 5)
		{
			SaveGameData.b_Pow_Freeze_Complete = true;
			string text = "[000000]Drat, [ff0000]freeze power-ups![000000] These power-ups will freeze a Scroodle causing it to [ff0000]skip its turn![000000]";
			string spriteName = "Snowflake"; 
			StartCoroutine(vInitialTutorial(text, spriteName , false, true , 0f, tilePool[5].gameObject, true, true, true, false, false));
		}		
		else
		{			
			battleController.vPause(false);
			
		}
	}
	
	/// <summary>
	/// When false, vInitialTutorial hides the overlay's own darkening sprite.
	/// </summary>
	bool bDarknessOn = true;
	/// <summary>
	/// When false, the "Wizard" sound is skipped; the level-1 step-1 click clears it and nothing
	/// here sets it back.
	/// </summary>
	bool bLaughActive = true;
	/// <summary>
	/// Coroutine that builds one overlay. It flags the battle as in tutorial, instantiates the
	/// prefab under this controller, positions it, raises the highlighted object's depth, waits
	/// 0.25 s, plays the text animation, fills text and icon, shows or hides the button, and
	/// finally unpauses the battle.
	/// </summary>
	public IEnumerator vInitialTutorial(string sDescription, string sSpriteName, bool bDarkBackground, bool bButtonActive, float fWaitTimeForButton, GameObject m_highlightedGameobject, bool UpperYesLowerNo, bool bStopTimer, bool bBlockerActive, bool bOrMiddle, bool bNoCharacter){
		battleController.inTutorial = true;
		battleController.inGameplay = false;
		
		if(!bNoCharacter && bLaughActive)
			sfxPlayer.PlayNamedSound("Wizard", 1.0f, false);
		
		bTimerDeactive = true;
		
		m_TutorialController = (TutorialController)FindObjectOfType(typeof(TutorialController));
		
		InitialTutorialPrefabClone = null;
		InitialTutorialPrefabClone = Instantiate(InitialTutorialPrefab) as GameObject;
		Tutorial m_tutorial = InitialTutorialPrefabClone.GetComponent<Tutorial>();
		
		InitialTutorialPrefabClone.gameObject.transform.parent = m_TutorialController.transform;
		
			// Upper puts the overlay at y 5.1; lower puts it at y -1.8 and shows the battle's
			// darkening instead of the overlay's.
			if(UpperYesLowerNo)
			{
				InitialTutorialPrefabClone.gameObject.transform.position = (new Vector3(-1.75f, 5.1f, 10.0f));
			}

			else
			{
				InitialTutorialPrefabClone.gameObject.transform.position = (new Vector3(-1.75f, -1.8f, 10.0f));
				battleController.DarkenSprite.gameObject.SetActive(true);
				m_tutorial.DarkenSprite.gameObject.SetActive(false);
			}
			
			// Applied after the upper/lower choice, so it overrides both positions with y 0.5.
			if(bOrMiddle)
			{
				InitialTutorialPrefabClone.gameObject.transform.position = (new Vector3(-1.75f, 0.5f, 10.0f));
				battleController.DarkenSprite.gameObject.SetActive(false);
				m_tutorial.DarkenSprite.gameObject.SetActive(true);
			}
		
			if(bNoCharacter)
			{
				m_tutorial.TutorialCharacter.enabled = false;
			}
		
		
		if(m_tutorial.blockercollider != null)
		{
			m_tutorial.blockercollider.enabled = true;
		}

		// Raising depth by 75 draws the target above the overlay; InitialTutorialOnClick subtracts
		// the same 75.
		if(m_highlightedGameobject != null)
		{
			m_PushBack_Gameobject = m_highlightedGameobject;
			NGUITools.AdjustDepth(m_PushBack_Gameobject, 75);
			
		}
		else
		{
			m_PushBack_Gameobject = null;
		}
		
		m_tutorial.TutorialCharacter.transform.gameObject.SetActive(true);
		
		
		// Applied before the delay, so the overlay never shows its darkening while bDarknessOn is
		// false.
		if(!bDarknessOn)
		{
			m_tutorial.DarkenSprite.gameObject.SetActive(false);
		}
		
		yield return new WaitForSeconds(0.25f);
		
		//Activate Character and text.
		m_tutorial.TutorialStuff.SetActive(true);
		m_tutorial.TutorialStuff.GetComponent<Animation>().Play();
		
		if(m_tutorial.blockercollider != null)
		{
			// The blocker was forced on before the delay and is set to the caller's choice only
			// afterwards.
			if(bBlockerActive)
			{
				m_tutorial.blockercollider.enabled = true;
			}
			else
			{
				m_tutorial.blockercollider.enabled = false;
			}
		}
		
		//set text & darken screen
		UILabel label = m_tutorial.Text;

		// With no button, the label is given a height of 275.
		if(!bButtonActive){
			label.height = 275;

		}

		label.text = sDescription;
		// True hides both darkening sprites, whichever one the placement code turned on.
		if(bDarkBackground)
		{
			battleController.DarkenSprite.gameObject.SetActive(false);
			m_tutorial.DarkenSprite.gameObject.SetActive(false);
		}
		
		// A null name disables the icon instead of leaving the prefab's default sprite.
		if(sSpriteName != null)
		{
			m_tutorial.Icon.spriteName = sSpriteName;
		}
		else
		{
			m_tutorial.Icon.enabled = false;
		}
		
		// On level 1 step 1 the arrow keeps the position FirstTutorialTileClicked last gave it; on
		// the turn-number level it is moved to a fixed point.
		if(m_currentStep == 1 && SaveGameData.iLastLevelPlayed == iInitialTutorialLevel){
			Arrow.SetActive(true);			
			NGUITools.AdjustDepth(Arrow, 75);
		}
		else if (SaveGameData.iLastLevelPlayed == iTurnNumberTutorial)
		{
			Arrow.SetActive(true);			
			NGUITools.AdjustDepth(Arrow, 75);
			Arrow.transform.position = new Vector3(1.1f, 3.0f, 50.0f);
		}
		
		GameObject button = m_tutorial.GetComponentInChildren<UIButton>().transform.gameObject;
		
		if(bButtonActive)
		{
			// Every caller here passes 0, so the button appears without extra delay.
			yield return new WaitForSeconds(fWaitTimeForButton);
			NGUITools.SetActive(button, true);
			UIButtonMessage buttonMessage = m_tutorial.GetComponentInChildren<UIButtonMessage>();
			// Routes the button's message to this controller's object.
			buttonMessage.target = m_TutorialController.gameObject;
			
			if (m_tutorial.blockercollider != null)
			{
				m_tutorial.blockercollider.enabled = true;
			}
		}
		
		else
		{
			NGUITools.SetActive(button, false);
			m_tutorial.blockercollider.enabled = false;
		}
		
		battleController.vPause(false);
	}
	
	/// <summary>
	/// Dismissal handler, also called by ProcessWord and ProcessAttack. Every branch tests the step
	/// value that was current before the increment at the end. Level 1 runs: step 0 shows the spell
	/// prompt, step 1 (after THINK) shows the tap prompt, step 2 (first attack) matches nothing,
	/// step 3 updates turn counters, step 4 starts the stored enemy's turn.
	/// </summary>
	public void InitialTutorialOnClick()
	{	
		battleController.inTutorial = false;
		battleController.inGameplay = true;
		
		if(InitialTutorialPrefabClone != null)
			DestroyImmediate(InitialTutorialPrefabClone, true);
		
		battleController.DarkenSprite.gameObject.SetActive(false);
		// From level 3 on, dismissing an overlay re-enables the word timer.
		if(SaveGameData.iLastLevelPlayed >= iTimerTutorialLevel){
			Debug.Log("Activate The Word Timer");
			Debug.Log("Last Level Played =" + SaveGameData.iLastLevelPlayed);
			Debug.Log("Timer Tutorial Level =" + iTimerTutorialLevel);
			
			bTimerDeactive = false;
			battleController.SetTimerShortCut();
		}
		if(Arrow != null){
			Arrow.SetActive(false);
		}
		if(Arrow_2 != null){
			Arrow_2.SetActive(false);
		}
		
		// Undoes the +75 depth from vInitialTutorial for the object highlighted by the overlay
		// being closed.
		if(m_PushBack_Gameobject != null)
		{
			NGUITools.AdjustDepth(m_PushBack_Gameobject, -75);
			
		}
		
		if(SaveGameData.iLastLevelPlayed == iInitialTutorialLevel && m_currentStep == 0)
		{
			string text = "[000000]Spell 'THINK.'";
			bDarknessOn = false;
			NGUITools.AdjustDepth(battleController.LetterTrayObject.gameObject, 50);
			// Shown with no button and no character, so this prompt is only moved past by the
			// correct word through ProcessWord.
			StartCoroutine(vInitialTutorial(text, null, false, false , 0f, tileSpawner.gameObject, true, true, false, false, true));
		}
		else if (SaveGameData.iLastLevelPlayed == iInitialTutorialLevel && m_currentStep == 3){
			
			PersistentData.bTutorialPart3Complete = true;
			battleController.UpdateStateTurnCounters();
		}
		else if (SaveGameData.iLastLevelPlayed == iInitialTutorialLevel && m_currentStep == 1)
		{
			bLaughActive = false;
			string text = "[000000]You're not as dumb as I thought! Well go ahead and [0000ff]tap the Scroodle to submit your word[000000].";
			StartCoroutine(vInitialTutorial(text, null, false, false , 0f, enemySpawner.gameObject, false, true, false, false, false));
			
			NGUITools.SetActive(Level1Diagram2.gameObject, true);
			// Reverses the +50 depth given to the letter tray at step 0.
			NGUITools.AdjustDepth(battleController.LetterTrayObject.gameObject, -50);
		}
		else if (SaveGameData.iLastLevelPlayed == iInitialTutorialLevel && m_currentStep == 4)
		{
			// Raises the enemies' depth by 100 before the stored enemy's turn begins.
			NGUITools.AdjustDepth(enemySpawner.gameObject, 100);
			battleController.StartEnemyTurn(battleController.StoredEnemy);
			NGUITools.SetActive(Level1Diagram.gameObject, true);
			
			PersistentData.bTutorialPart2Complete = true;
		}
		else if (SaveGameData.iLastLevelPlayed == iTurnNumberTutorial && m_currentStep == 1)
		{
			NGUITools.SetActive(Level1Diagram.gameObject, true);
			battleController.AnnounceEnemyTurn(battleController.StoredEnemy);
			battleController.vPause(false);
		}
		else if (SaveGameData.iLastLevelPlayed == iTimerTutorialLevel)
		{
			// Any step on this level blinks the wick back to dark grey (0.2, 0.2, 0.2).
			battleController.WordWick.BlinkToColor(new Color(0.2f, 0.2f, 0.2f, 1.0f));
		}
		else if (SaveGameData.iLastLevelPlayed == iEnemySpellTutorialLevel && m_currentStep == 1)
		{
			battleController.AnnounceEnemyTurn(battleController.StoredEnemy);
		}
		
		// Runs after every branch, including when none matched.
		m_currentStep++;
		Debug.Log("current step =" + m_currentStep);
	}
	
	/// <summary>
	/// Returns true only on level 4 at step 0, after starting the spell overlay and advancing to
	/// step 1; the click handler's step-1 branch then announces the stored enemy's turn. Returns
	/// false when no spell tutorial applies.
	/// </summary>
	public bool EnemyTurnTutorial()
	{
		if(SaveGameData.iLastLevelPlayed == iEnemySpellTutorialLevel && m_currentStep == 0)
		{		
			NGUITools.SetActive(spellTut, true);
				
			enemySpawner = GameObject.Find("EnemySpawner");
			
			string text = "[000000]Some Scroodle's can [0000ff]cast spells[000000]. For example, this Scroodle can speed up the timer!";
			StartCoroutine(vInitialTutorial(text, null, false, true , 0f, enemySpawner.gameObject, false, true, true, false, false));
			
			m_currentStep++;
			return true;
		}
		return false;
	}
	
	public bool EndLevelTutorial()
	{
		return false;
	}
	
	private bool m_bDone = true;
	public bool IsDone()
	{
		return m_bDone;
	}
	
	private bool bOnlyOnce = false;
	
	
	public int iInitialTutorialLevel = 1;
	public GameObject BlobTurnTut2;
	public GameObject BlobTurnTut3;
	
	private GameObject enemySpawner;
	private GameObject tileSpawner;
	/// <summary>
	/// Guides spelling THINK: the number of tiles already selected gives the expected letter (0 T,
	/// 1 H, 2 I, 3 N, 4 K). For the expected letter it moves the arrow 2 units above the next tile
	/// (pool indices 5, 2, 4, 0), or hides it after K, and returns false. Example: clicking T with
	/// nothing selected moves the arrow above tilePool[5]. Any other letter, or five or more
	/// selections, returns true.
	/// </summary>
	public bool FirstTutorialTileClicked(Tile tile)
	{
		List<Tile>	m_selectedTiles  = new List<Tile>();
		List<Tile>	tilePool = new List<Tile>();
		m_selectedTiles = battleController.m_selectedTiles;
		tilePool = TileSpawner.getCmp().getTilePool();
		
		// Compared as exact uppercase single letters.
		string letter = tile.letterLabel.text.ToString();
		
		if(m_selectedTiles.Count == 0)
		{
			if(letter == "T")
			{
				Arrow.transform.position = tilePool[5].gameObject.transform.position;
				Arrow.transform.position += new Vector3(0.0f,2.0f, 0.0f);
				Debug.Log("Selected T");
				return false;
			}
		}
		else if(m_selectedTiles.Count == 1)
		{
			if(letter == "H")
			{
				Arrow.transform.position = tilePool[2].gameObject.transform.position;
				Arrow.transform.position += new Vector3(0.0f,2.0f, 0.0f);
				Debug.Log("Selected H");
				return false;
			}	
		}
		else if(m_selectedTiles.Count == 2)
		{
			if(letter == "I")
			{
				Arrow.transform.position = tilePool[4].gameObject.transform.position;
				Arrow.transform.position += new Vector3(0.0f,2.0f, 0.0f);
				Debug.Log("Selected I");
				return false;
			}	
		}
		else if(m_selectedTiles.Count == 3)
		{
			if(letter == "N")
			{
				Arrow.transform.position = tilePool[0].gameObject.transform.position;
				Arrow.transform.position += new Vector3(0.0f,2.0f, 0.0f);
				Debug.Log("Selected N");
				return false;
			}	
		}
		else if(m_selectedTiles.Count == 4)
		{
			if(letter == "K")
			{
				Arrow.SetActive(false);
				Debug.Log("Selected K");
				return false;
			}	
		}
		
		return true;
	}
	
	//Only use by tutorial use Number #1
	public bool ProcessWord(string selectedWord) //checks word against the tutorial word
	{
		string word = "THINK";
		bool bCorrectWord = false;
		
		if(selectedWord == word)
		{
			bCorrectWord = true;
			InitialTutorialOnClick();
		}
		return bCorrectWord;
	}
	
	/// <summary>
	/// Acts once per tutorial start: it sets both completion flags, saves, and advances the
	/// sequence. Later calls only log until SetTutorial clears bTutorialPart1Complete again.
	/// </summary>
	public void ProcessAttack()
	{
		if(!PersistentData.bTutorialPart1Complete)
		{
			PersistentData.bTutorialPart1Complete = true;
			PersistentData.bInitialTutorialCompleted = true;
			SaveSystem.SaveGame();
			InitialTutorialOnClick();
		}
		
		else
		{
			Debug.Log("second Target Enemy!!!");
		}
		
		
	}
	
	/// <summary>
	/// Resets iPowerup, then takes the first unfinished powerup whose level matches, marks it
	/// complete and saves immediately, so each intro is picked once. Example: on level 6 with
	/// health unfinished, m_nRoundsPlayed 1 gives 2; m_nRoundsPlayed 2 gives 0. The five intro
	/// levels differ, so at most one branch can match.
	/// </summary>
	public int iCheckForPowerupTutorial()
	{
		SetPowerupTutorialLevels();
		
		iPowerup = 0;
		if(SaveGameData.iLastLevelPlayed == iPowerupIntroLevel_DoubleDamage
			&& SaveGameData.b_Pow_Double_Complete == false){
			iPowerup = 1;
			SaveGameData.b_Pow_Double_Complete = true;
			
			SaveSystem.SaveGame();
		}
		else if(SaveGameData.iLastLevelPlayed == iPowerupIntroLevel_Health
			&& SaveGameData.b_Pow_Health_Complete == false && SaveGameData.m_nRoundsPlayed == 1){
			iPowerup = 2;
			SaveGameData.b_Pow_Health_Complete = true;
			
			SaveSystem.SaveGame();
		}
		else if(SaveGameData.iLastLevelPlayed == iPowerupIntroLevel_Poison
			&& SaveGameData.b_Pow_Poison_Complete == false){
			iPowerup = 3;
			SaveGameData.b_Pow_Poison_Complete = true;
			
			SaveSystem.SaveGame();
		}
		else if(SaveGameData.iLastLevelPlayed == iPowerupIntroLevel_Vampire
			&& SaveGameData.b_Pow_Drain_Complete == false && SaveGameData.m_nRoundsPlayed == 1){
			iPowerup = 4;
			SaveGameData.b_Pow_Drain_Complete = true;
			
			SaveSystem.SaveGame();
		}
		else if(SaveGameData.iLastLevelPlayed == iPowerupIntroLevel_Freeze
			&& SaveGameData.b_Pow_Freeze_Complete == false){
			iPowerup = 5;
			SaveGameData.b_Pow_Freeze_Complete = true;
			
			SaveSystem.SaveGame();
		}
		
		return iPowerup;
	}

	
	private ArrayList m_steps = new ArrayList();	
}
