/*
 * Shows up to three hearts from SaveGameData.iLives, refreshed every frame after
 * LivesController.UpdateLives, and runs the buy-lives panel. BuyLives spends coins through
 * Unibiller to refill lives to the maximum, then closes the panel and shows the shared
 * congratulation popup. Without enough coins it opens the get-coins screen on CoinScript instead.
 * Entering and leaving the panel set the screen flags on frontEndUI, or on battleController when
 * no front end is assigned, and play the panel animation forward or backward.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Lives : MonoBehaviour {

	public UISprite Heart1;
	public UISprite Heart2;
	public UISprite Heart3;

	public UISprite Heart1_Empty;
	public UISprite Heart2_Empty;
	public UISprite Heart3_Empty;

	public UIPanel pan_BuyLives;
	public Transform BuyLivesTransform;
	public Coins CoinScript;
	public Animator BuyLifeScreen;
	public Animation ShowScreen;
	public UILabel CongratsTitleText;
	public UILabel CongratsBodyText;
	public UILabel CongratsButtonText;
	public GameObject CongratsGameobject;
	public GameObject CongratsButtonGameobject;
	public SFXPlayer sfxPlayer;
	public UIButton BuyLivesButton;
	public UISprite BuyLivesCoin;
	public FrontEndUI frontEndUI;
	public BattleController battleController;


	// Use this for initialization
	void Start () {
		if (Heart1_Empty != null) {
			// Empty hearts are drawn at 70% opacity.
			Heart1_Empty.color = new Color(1, 1, 1, .7f);
		}
		if (Heart2_Empty != null) {
			Heart2_Empty.color = new Color(1, 1, 1, .7f);
		}
		if (Heart3_Empty != null) {
			Heart3_Empty.color = new Color(1, 1, 1, .7f);
		}
		UpdateHeartsDisplay();
	}

	// Update is called once per frame
	void Update () {
		LivesController.UpdateLives();
		UpdateHeartsDisplay();
	}

	public void UpdateHeartsDisplay()
	{
		// Three or more lives show every full heart and disable the buy button with a grey coin.
		// Each lower count swaps one more full heart for an empty one and enables the button. A
		// negative count matches no branch and leaves the display as it was.
		if(SaveGameData.iLives >= 3)
		{
			Heart1.enabled = true;
			Heart2.enabled = true;
			Heart3.enabled = true;

			Heart1_Empty.enabled = false;
			Heart2_Empty.enabled = false;
			Heart3_Empty.enabled = false;

			// The buy button is optional, but the coin sprite is used whenever the button is set.
			if (BuyLivesButton != null) {
				BuyLivesButton.isEnabled = false;
				BuyLivesCoin.color = new Color(.4f, .4f, .4f);
			}

		}
		else if(SaveGameData.iLives >= 2)
		{
			Heart1.enabled = true;
			Heart2.enabled = true;
			Heart3.enabled = false;

			Heart1_Empty.enabled = false;
			Heart2_Empty.enabled = false;
			Heart3_Empty.enabled = true;

			if(BuyLivesButton != null)
			{
				BuyLivesButton.isEnabled = true;
				BuyLivesCoin.color = new Color(1, 1 ,1);
			}
		}
		else if(SaveGameData.iLives >= 1)
		{
			Heart1.enabled = true;
			Heart2.enabled = false;
			Heart3.enabled = false;
			
			Heart1_Empty.enabled = false;
			Heart2_Empty.enabled = true;
			Heart3_Empty.enabled = true;
			
			if(BuyLivesButton != null)
			{
				BuyLivesButton.isEnabled = true;
				BuyLivesCoin.color = new Color(1, 1 ,1);
			}

		}
		else if(SaveGameData.iLives == 0)
		{
			Heart1.enabled = false;
			Heart2.enabled = false;
			Heart3.enabled = false;
			
			Heart1_Empty.enabled = true;
			Heart2_Empty.enabled = true;
			Heart3_Empty.enabled = true;

			if(BuyLivesButton != null)
			{
				BuyLivesButton.isEnabled = true;
				BuyLivesCoin.color = new Color(1, 1 ,1);
			}
		}
	}



	public void BuyLives()
	{
		decimal coinBalance = Unibiller.GetCurrencyBalance("coins");
		// Needs both enough coins and lives below the maximum; at full lives it falls to the else
		// branch and opens the coin screen.
		if( coinBalance >= PersistentData.iLifeRefillCoinPrice && SaveGameData.iLives < PersistentData.iMaxLives )
		{
			Unibiller.DebitBalance("coins", PersistentData.iLifeRefillCoinPrice);
			// Refills to the maximum for one price, e.g. one life with a maximum of 3 becomes 3.
			SaveGameData.iLives = PersistentData.iMaxLives;
			if(CoinScript != null)
			{
				CoinScript.RefreshCoinsDisplay();
			}
			else
			{
				Debug.LogError("Can't refresh coin display. CoinScript not set.");
			}
			UpdateHeartsDisplay();
			// ExitGetLives starts a coroutine, so the popup appears while the panel is still
			// animating out.
			ExitGetLives();
			CongratsHearts();
		}
		else
		{
			//failed to return lives, take to get coins screen
			CoinScript.EnterGetCoins();
		}


	}
	public void CongratsHearts()
	{
		NGUITools.SetActive(CongratsGameobject, true);
		if (CongratsButtonGameobject != null) {		
			NGUITools.SetActive(CongratsButtonGameobject, true);
		}
		CongratsTitleText.text = "YOU GOT LIVES";
		CongratsBodyText.text = "Shoot, you refilled your Lives! You're more annoying than a silent 'K' in a Spelling Bee. Whatever, my Scroodles are ready!";
		CongratsButtonText.text = "OK";
		sfxPlayer.PlayNamedSound("Heal");
	}
	public void ExitGetLives()
	{
		StartCoroutine(ExitLivesScreenGo());
	}
	//Exit Get Lives Animated
	public IEnumerator ExitLivesScreenGo() {
		if(frontEndUI != null)
		{
			frontEndUI.inGetLives = false;
			frontEndUI.InMap = true;
		}
		else if(battleController != null)
		{
			battleController.inGetLives = false;
			// Returns a battle to the after-action screen if the player won, otherwise to the
			// out-of-health screen.
			if(battleController.bPlayerWon)
				battleController.inAAR = true;
			else
				battleController.inOutOfHealth = true;
		}
		// The panel is hidden half a second later so the backward animation can play;
		// WaitForSeconds counts scaled time.
		BuyLifeScreen.Play("AddLivesAnimBackwards");
		yield return new WaitForSeconds(.5f);
		NGUITools.SetActive(pan_BuyLives.gameObject, false );
		
	}
	//Enter Get Lives Animated
	public void EnterGetLives()
	{
		if(frontEndUI != null)
		{
			frontEndUI.inGetLives = true;
			frontEndUI.InMap = false;
		}
		else if(battleController != null)
		{
			battleController.inGetLives = true;
			battleController.inAAR = false;
			battleController.inOutOfHealth = false;
		}
		
		NGUITools.SetActive(pan_BuyLives.gameObject, true);
		
		BuyLifeScreen.Play("AddLivesAnim");
	}
}
