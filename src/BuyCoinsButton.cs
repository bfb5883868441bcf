/*
 * Drives one coin-pack button. On Start it finds its price label by child name and points the
 * child UIButtonMessage at its own Purchase method. After an item is set, it shows that item's
 * localized price. Clicking shows a blocking collider and starts a Unibill purchase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuyCoinsButton : MonoBehaviour
{
	public GameObject BlockEverythingCollider;
	private UILabel lblNumCoins;
	private UILabel lblPrice;
	private PurchasableItem coinsItem;
	
	// Use this for initialization
	void Start ()
	{
		// FindChild searches direct children by name only; if the child is missing, the label
		// stays null and is skipped later.
		Transform numTx = transform.FindChild("CoinNumberLabel");
		if (numTx != null)
		{
			lblNumCoins = numTx.GetComponent<UILabel>();
		}
		
		Transform buyTx = transform.FindChild("BuyButton");
		
		if (buyTx != null)
		{
			Transform priceTx = buyTx.FindChild("CoinLabel");
		
			if (priceTx != null)
			{
				lblPrice = priceTx.GetComponent<UILabel>();
			}
		}

		UIButtonMessage buttonMessage = GetComponentInChildren<UIButtonMessage>();

		if (buttonMessage != null)
		{
			buttonMessage.target = gameObject;
			// The message calls Purchase by name, so renaming that method silently breaks the
			// click.
			buttonMessage.functionName = "Purchase";
		}

		// This covers an item set before Start ran, when the label references were still null.
		if (coinsItem != null)
		{
			UpdateDisplay();
		}
	}

	void Update () 
	{
	
	}

	public void SetUnibillItem(PurchasableItem item)
	{
		coinsItem = item;
		UpdateDisplay ();
	}

	void UpdateDisplay()
	{
		if (coinsItem == null)
		{
			return;
		}

		if (lblPrice != null)
		{
			string initialLabel = lblPrice.text;

			lblPrice.text = coinsItem.localizedPriceString;

			// If the store gives no price string, the label keeps its original text.
			if(lblPrice.text == null || lblPrice.text == string.Empty)
			{
				lblPrice.text = initialLabel;
			}
		}

	}

	void Purchase()
	{
		// False marks the purchase as pending; the BuyCoins purchase handlers set it back to true.
		PersistentData.bIsPurchaseDoneYet = false;

		Debug.Log ("Purchasing coins!");

		if(BlockEverythingCollider != null)
		{
			NGUITools.SetActive(BlockEverythingCollider, true);
		}

		Unibiller.initiatePurchase(coinsItem);
}
	
	 
	
	/// <summary>
	/// After 5 s, if the purchase is still pending, marks it done and hides the blocker.
	/// </summary>
	IEnumerator TurnOffBlockerFailsafe()
	{
		yield return new WaitForSeconds(5.0f);

		if (! PersistentData.bIsPurchaseDoneYet)
		{
			PersistentData.bIsPurchaseDoneYet = true;
			NGUITools.SetActive(BlockEverythingCollider, false);
		}
	}
}
