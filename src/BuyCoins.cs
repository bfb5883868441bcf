/*
 * Connects the coin shop to Unibill. On Start it initialises the biller if needed. Once the biller
 * is ready, it gives each child BuyCoinsButton a consumable item and subscribes to the purchase
 * events. On success or failure it sets PersistentData.bIsPurchaseDoneYet and hides the blocking
 * collider. A completed purchase is also saved to Parse for a logged-in user, and the coin display
 * is refreshed.
 */
using UnityEngine;
using Unibill;

public class BuyCoins : MonoBehaviour
{
	public GameObject BlockEverythingCollider;
	
	// Use this for initialization
	void Start ()
	{
		if (!Unibiller.Initialised)
		{
			// The handler is subscribed before Initialise is called so the ready callback cannot
			// be missed.
			Unibiller.onBillerReady += BillerReady;
			Unibiller.Initialise();
		}
		else
		{
			LoadIAPOptions();
		}
	}

	void BillerReady (UnibillState state)
	{
		// Any state other than CRITICAL_ERROR, including warnings, goes on to load the items.
		if (state != UnibillState.CRITICAL_ERROR)
		{
			LoadIAPOptions();
		}
	}

	void LoadIAPOptions()
	{
		int nNumIAPs = Unibiller.AllConsumablePurchasableItems.Length;

		BuyCoinsButton[] buyCoinButtons = GetComponentsInChildren<BuyCoinsButton>();
		int nNumCoinButtons = buyCoinButtons.Length;
		
		// Buttons and items are paired by index. If there are more buttons than items, no button
		// gets an item: for example, 4 buttons and 3 items leave all 4 unset.
		if (nNumCoinButtons <= nNumIAPs)
		{
			for (int i=0; i<nNumCoinButtons; i++)
			{
				buyCoinButtons[i].SetUnibillItem(Unibiller.AllConsumablePurchasableItems[i]);
			}
		}


		Unibiller.onPurchaseCompleteEvent += PurchaseCompleted;
		Unibiller.onPurchaseFailed += HandleonPurchaseFailed;
	}

	void HandleonPurchaseFailed(PurchaseFailedEvent obj)
	{
		// Marking the purchase done tells the button's failsafe that the blocker no longer needs
		// forcing off.
		PersistentData.bIsPurchaseDoneYet = true;
		Close ();
	}

	// Update is called once per frame
	void Update () {
	
	}

	void PurchaseCompleted(PurchaseEvent e)
	{
		PersistentData.bIsPurchaseDoneYet = true;
     	// The purchase is recorded only for a logged-in Parse user. Neither SaveAsync is awaited,
     	// and their results are not checked here.
     	if (Parse.ParseUser.CurrentUser != null)
        {
            var purchaseObject = Parse.ParseObject.Create("Purchase");
			
            purchaseObject["user"] = Parse.ParseUser.CurrentUser;
			purchaseObject["name"] = e.PurchasedItem.name;
			purchaseObject["price"] = e.PurchasedItem.priceInLocalCurrency.ToString();
            if (e.PurchasedItem.localizedPriceString != null)
            {
				purchaseObject["localizedPriceString"] = e.PurchasedItem.localizedPriceString;
            }
            if (e.PurchasedItem.isoCurrencySymbol != null)
            {
                purchaseObject["currency"] = e.PurchasedItem.isoCurrencySymbol;
            }

			purchaseObject.SaveAsync();

            Parse.ParseUser.CurrentUser["isPaidUser"] = true;
            Parse.ParseUser.CurrentUser.SaveAsync();
		}
		
		// Any Coins component in the scene is refreshed; if there is none, nothing happens.
		Coins coinsScript = GameObject.FindObjectOfType<Coins>();
		if (coinsScript != null)
		{
			coinsScript.RefreshCoinsDisplay();
		}
		
		if(BlockEverythingCollider != null)
		{
			NGUITools.SetActive(BlockEverythingCollider, false);
		}
	}
	
	void Close()
	{
		Coins coinsScript = FindObjectOfType<Coins>();
		if (coinsScript != null)
		{
		}

		if(BlockEverythingCollider != null)
		{
			NGUITools.SetActive(BlockEverythingCollider, false);
		}
	}
}
