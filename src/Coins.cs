/*
 * Shows the player's "coins" balance from Unibiller and opens or closes the get-coins panel.
 * Opening or closing also switches the screen-state flags on whichever of frontend or
 * battlecontroller is assigned. Entering clears the battle result flags. Exiting sets the
 * after-action flag if the player won, otherwise the out-of-health flag. CongratsCoins closes the
 * panel, fills the shared congratulation popup, plays a sound and refreshes the balance.
 */
using UnityEngine;
using System.Collections;

public class Coins : MonoBehaviour {

	public UILabel CoinDisplay;
	public Transform GetCoinsTransform;
	public UIPanel pan_GetCoins;
	public UISprite CongratsSprite;
	public Animator CoinAnimator;
	public FrontEndUI frontend;
	public BattleController battlecontroller;
	public UILabel CongratsTitleText;
	public UILabel CongratsBodyText;
	public UILabel CongratsButtonText;
	public GameObject CongratsGameobject;
	public GameObject CoinCongratsButtonGameobject;
	public SFXPlayer sfxPlayer;

	// Use this for initialization
	void Start () {
		// Initialise is only called when Unibiller reports it is not yet set up; either way the
		// label is filled straight after.
		if(Unibiller.Initialised)
		{
			RefreshCoinsDisplay();
		}
		else
		{
			Unibiller.Initialise();
			RefreshCoinsDisplay();
		}
	}
	
	public void RefreshCoinsDisplay()
	{
		Debug.Log("Refreshing coins display.");
		if(CoinDisplay)
		{
			decimal coinBalance = Unibiller.GetCurrencyBalance("coins");
			Debug.Log("You have " + coinBalance.ToString() + " coins.");
			CoinDisplay.text = coinBalance.ToString();
		}
		else
		{
			Debug.LogError("CoinDisplay not found in RefreshCoinsDisplay()");
		}
		if(CoinAnimator)
		{
			CoinAnimator.SetBool("CoinAnim", true);
		}
	}
	/// <summary>
	/// Only reads the balance for the label and fires the animation trigger; the balance itself is
	/// not changed here.
	/// </summary>
	public void GiveFiveCoins()
	{
			CoinAnimator.SetTrigger("Five_Coins");
			decimal coinBalance = Unibiller.GetCurrencyBalance("coins");
			CoinDisplay.text = coinBalance.ToString();
	}
	public void EnterGetCoins()
	{
		NGUITools.SetActive(pan_GetCoins.gameObject, true);
		// frontend takes priority; the battlecontroller flags are touched only when no frontend is
		// assigned.
		if(frontend != null)
		{
			frontend.inBuyCoins = true;
			frontend.InMap = false;
		}
		else if(battlecontroller != null)
		{
			battlecontroller.inGetCoins = true;
			battlecontroller.inAAR = false;
			battlecontroller.inOutOfHealth = false;
		}
	}
	
	public void ExitGetCoins()
	{
		if(frontend != null)
		{
			frontend.inBuyCoins = false;
			frontend.InMap = true;
		}
		else if(battlecontroller != null)
		{
			battlecontroller.inGetCoins = false;
			// Returns a battle to the after-action screen if the player won, otherwise to the
			// out-of-health screen.
			if(battlecontroller.bPlayerWon)
				battlecontroller.inAAR = true;
			else
				battlecontroller.inOutOfHealth = true;
		}
		NGUITools.SetActive(pan_GetCoins.gameObject, false);
	}
	public void CongratsCoins()
	{
		ExitGetCoins ();
		NGUITools.SetActive(CongratsGameobject, true);
		if (CoinCongratsButtonGameobject != null) {		
			NGUITools.SetActive(CoinCongratsButtonGameobject, true);
		}
		CongratsTitleText.text = "YOU GOT COINS";
		CongratsBodyText.text = "You got more coins? No Way!";
		CongratsButtonText.text = "OK";
		StartCoroutine (PlaySoundOnce());
		RefreshCoinsDisplay();
	}
	/// <summary>
	/// Cleared while a PlaySoundOnce wait is running, so repeated calls within that second play the
	/// sound only once.
	/// </summary>
	bool bOnce = true;
	
	IEnumerator PlaySoundOnce(){
		
		if (bOnce) {
			bOnce = false;
			sfxPlayer.PlayNamedSound("CashRegister");
		}
		// WaitForSeconds counts scaled time, so the flag comes back after one second of game time.
		yield return new WaitForSeconds(1f);
		bOnce = true;
	}

	public void BuyOption1()
	{
	}
	public void BuyOption2()
	{
	}
	public void BuyOption3()
	{
	}
	public void BuyOption4()
	{
	}
	public void BuyOption5()
	{
	}

}
