// Stand-in for the Unibill in-app billing plug-in: it is ready at once, keeps virtual currency
// balances in PlayerPrefs, and has no store, so a purchase is logged as unpaid and never completes.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Gives the biller's ready state, whose only value here is SUCCESS; the balance methods store each
/// currency as an invariant-culture decimal string under its own PlayerPrefs key, reading
/// unparsable text as zero.
/// </summary>
public enum UnibillState { SUCCESS }

public class PurchasableItem
{
	public string Id { get; private set; }
	public PurchasableItem(string id) { Id = id; }
}

public class PurchaseEvent
{
	public PurchasableItem PurchasedItem { get; private set; }
	public PurchaseEvent(PurchasableItem item) { PurchasedItem = item; }
}

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
#pragma warning disable 0067, 0414 // never raised: there is no store to complete a purchase
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
#pragma warning restore 0067, 0414

	public static void Initialise()
	{
		if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
	}

	public static decimal GetCurrencyBalance(string currencyId)
	{
		decimal d;
		return decimal.TryParse(PlayerPrefs.GetString(Key(currencyId)), NumberStyles.Number, CultureInfo.InvariantCulture, out d) ? d : 0m;
	}

	public static void CreditBalance(string currencyId, decimal amount)
	{
		SetBalance(currencyId, GetCurrencyBalance(currencyId) + amount);
	}

	public static bool DebitBalance(string currencyId, decimal amount)
	{
		decimal balance = GetCurrencyBalance(currencyId);
		if (amount > balance) return false;
		SetBalance(currencyId, balance - amount);
		return true;
	}

	public static void initiatePurchase(string purchasableId, string developerPayload)
	{
		Debug.Log("Unibiller: no store here, the purchase of " + purchasableId + " went unpaid");
	}

	static string Key(string currencyId) { return "Unibill.currency." + currencyId; }

	static void SetBalance(string currencyId, decimal balance)
	{
		PlayerPrefs.SetString(Key(currencyId), balance.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
	}

	internal static void ResetState()
	{
		onBillerReady = null;
		onPurchaseCompleteEvent = null;
	}
}
