/*
 * Handles the three ways out of the locked-world screen: spending keys or asking online friends
 * for one, paying coins, or being sent to collect more stars. Each path calls the shared
 * front-end's WorldUnlockedPopUp with its own code: 2 for keys, 3 for coins and 1 for stars. The
 * key and coin paths also hide all five world unlock buttons, worlds 2 through 6.
 */
using UnityEngine;
using Facebook;
public class UnlockWorld : MonoBehaviour
{
	public GameObject BuyCoinsScreen;
	public GameObject UnlockWorldScreen;
	
    public GameObject StarLabels;
    public GameObject StarUnlockButton;
    public GameObject UnlockHint;
	
    public Coins coinScript;
	public FrontEndUI frontEndScript;
	
	public void AskFacebookFriends()
	{
        // Three keys is the threshold. With fewer keys and no Facebook login, the call does
        // nothing at all.
        if(SaveGameData.m_nKeys >= 3)
        {
            frontEndScript.TurnOnUnlockWorldScreen();
            frontEndScript.WorldUnlockedPopUp(2);
            NGUITools.SetActive(UnlockWorldScreen, false);
            NGUITools.SetActive(frontEndScript.World2UnlockButton, false);
            NGUITools.SetActive(frontEndScript.World3UnlockButton, false);
            NGUITools.SetActive(frontEndScript.World4UnlockButton, false);
            NGUITools.SetActive(frontEndScript.World5UnlockButton, false);
            NGUITools.SetActive(frontEndScript.World6UnlockButton, false);
            
        }
        else if(FB.IsLoggedIn)
        {
            // The key request's result is only logged, by FacebookDialogCallback.
            FB.AppRequest("Could you help me out by giving me a key?!", Facebook.OGActionType.AskFor, WordGameSocial.KeyObjectId, null, null, null, WordGameSocial.KeyRequestData,  "Will you give me a key?", FacebookDialogCallback);
        }
	}
	public void FacebookDialogCallback(FBResult response)
	{
		Debug.Log(response.Text);
	}
	public void SkipPayment()
	{
		decimal currentCoins = Unibiller.GetCurrencyBalance("coins");
		
		// With too few coins nothing is debited, and the buy-coins screen opens instead.
		if(currentCoins >= PersistentData.iUnlockWorldCoinPrice)
		{
			//world unlocked yay!
			Debug.Log("Hooray! You have enough coins!");
			Unibiller.DebitBalance("coins", PersistentData.iUnlockWorldCoinPrice);
            // The debit has already happened by this point, so a missing coinScript only leaves
            // the shown total stale.
            if(coinScript!=null)
            {
                coinScript.RefreshCoinsDisplay();
            }
            else
            {
                Debug.LogError("Can't refresh coin display. CoinScript not set.");
            }
			frontEndScript.WorldUnlockedPopUp(3);
            NGUITools.SetActive(frontEndScript.World2UnlockButton, false);
            NGUITools.SetActive(frontEndScript.World3UnlockButton, false);
            NGUITools.SetActive(frontEndScript.World4UnlockButton, false);
            NGUITools.SetActive(frontEndScript.World5UnlockButton, false);
            NGUITools.SetActive(frontEndScript.World6UnlockButton, false);
		}
		else
		{
			NGUITools.SetActive(BuyCoinsScreen, true);
		}
	}
	public void CollectMoreStars()
	{
		frontEndScript.WorldUnlockedPopUp(1);
	}
}
