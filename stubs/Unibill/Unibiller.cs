// Stand-in for Unibill 1.x/2.x (Unibiller, PurchasableItem, namespace Unibill): billing answers unpaid (every purchase fails); the virtual currency is a real balance in PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using Unibill;
using UnityEngine;

namespace Unibill
{
    public class PurchaseEvent
    {
        internal PurchaseEvent(PurchasableItem item) { PurchasedItem = item; }
        public PurchasableItem PurchasedItem { get; private set; }
    }

    public class PurchaseFailedEvent
    {
        internal PurchaseFailedEvent(PurchasableItem item) { PurchasedItem = item; }
        public PurchasableItem PurchasedItem { get; private set; }
    }

    // Only the parameter type of Unibiller.Initialise.
    public class ProductDefinition
    {
    }
}

public enum UnibillState
{
    SUCCESS,
    SUCCESS_WITH_ERRORS,
    CRITICAL_ERROR
}

public class PurchasableItem
{
    public string Id { get; internal set; }
    public string name { get; internal set; }
    public decimal priceInLocalCurrency { get; internal set; }
    public string localizedPriceString { get; internal set; }
    public string isoCurrencySymbol { get; internal set; }
}

// Items come from stubs/Unibill/items.json beside the program; balances are kept in PlayerPrefs
// under "Unibill.currency.<id>" as invariant decimal strings.
public static class Unibiller
{
    static PurchasableItem[] items = new PurchasableItem[0];

    public static event Action<UnibillState> onBillerReady;
#pragma warning disable 0067 // never raised: nothing is ever paid
    public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
#pragma warning restore 0067
    public static event Action<PurchaseFailedEvent> onPurchaseFailed;

    public static bool Initialised { get; private set; }

    public static PurchasableItem[] AllConsumablePurchasableItems
    {
        get { return items; }
    }

    public static void Initialise(List<ProductDefinition> runtimeProducts = null)
    {
        string path = Path.Combine(AppContext.BaseDirectory, "stubs", "Unibill", "items.json");
        if (!File.Exists(path)) path = Path.Combine(AppContext.BaseDirectory, "Unibill", "items.json");
        UnibillState state = UnibillState.SUCCESS;
        try
        {
            List<PurchasableItem> list = new List<PurchasableItem>();
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
                foreach (JsonElement e in doc.RootElement.GetProperty("items").EnumerateArray())
                {
                    PurchasableItem item = new PurchasableItem();
                    item.Id = e.GetProperty("id").GetString();
                    item.name = e.GetProperty("name").GetString();
                    item.priceInLocalCurrency = e.GetProperty("price").GetDecimal();
                    item.localizedPriceString = e.GetProperty("localizedPriceString").GetString();
                    item.isoCurrencySymbol = e.GetProperty("isoCurrencySymbol").GetString();
                    list.Add(item);
                }
            items = list.ToArray();
            Initialised = true;
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("Unibill: cannot read " + path + ": " + e.Message);
            state = UnibillState.CRITICAL_ERROR;
        }
        if (onBillerReady != null) onBillerReady(state);
    }

    // Billing answers unpaid: the purchase fails at once and nothing is credited.
    public static void initiatePurchase(PurchasableItem purchasable, string developerPayload = "")
    {
        UnityEngine.Debug.Log("Unibill: purchase of " + (purchasable == null ? "nothing" : purchasable.Id) + " failed (no billing here)");
        if (onPurchaseFailed != null) onPurchaseFailed(new PurchaseFailedEvent(purchasable));
    }

    public static decimal GetCurrencyBalance(string currencyIdentifier)
    {
        decimal balance;
        string stored = PlayerPrefs.GetString(Key(currencyIdentifier), "0");
        return decimal.TryParse(stored, NumberStyles.Number, CultureInfo.InvariantCulture, out balance) ? balance : 0m;
    }

    public static void CreditBalance(string currencyIdentifier, decimal amount)
    {
        SetBalance(currencyIdentifier, GetCurrencyBalance(currencyIdentifier) + amount);
    }

    // False, and no change, when the balance is short.
    public static bool DebitBalance(string currencyIdentifier, decimal amount)
    {
        decimal balance = GetCurrencyBalance(currencyIdentifier);
        if (balance < amount) return false;
        SetBalance(currencyIdentifier, balance - amount);
        return true;
    }

    static string Key(string currencyIdentifier)
    {
        return "Unibill.currency." + currencyIdentifier;
    }

    static void SetBalance(string currencyIdentifier, decimal balance)
    {
        PlayerPrefs.SetString(Key(currencyIdentifier), balance.ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.Save();
    }
}
