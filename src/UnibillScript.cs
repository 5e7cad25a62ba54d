using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Contains all the logic for
/// managing products.
/// </summary>

public class UnibillScript : MonoBehaviour
{
	
	public enum Items
	{
		SmallPack,
		MediumPack,
		HugePack
	}
	
	private const string SMALLPACK = "com.welverio.nvz.smallpack",
	MEDIUMPACK = "com.welverio.nvz.mediumpack",
	HUGEPACK = "com.welverio.nvz.hugepack";
	
	// local cache
	private static Dictionary<string, int> purchaseCounts;
	

	
	void Awake()
	{
		// Handlers are attached before Initialise so the ready and purchase events raised by it
		// are not missed.
		Unibiller.onBillerReady += onInitialised;
		Unibiller.onPurchaseCompleteEvent += onPurchased;
		Unibiller.Initialise();
		// This handler is added after Initialise, so it may not see a ready event raised during
		// that call.
		Unibiller.onBillerReady += (UnibillState state) => { 
			print("onBillerReady : " +  state); 
		};
	}
	
	private void onInitialised(UnibillState result)
	{
		print("Unibiller Initialised: " + result);
	}

	/// <summary>
	/// Returns the biller's result, so callers must check it before granting the item.
	/// </summary>
	public bool UseGold(int gold)
	{
		return Unibiller.DebitBalance("gold", gold);
	}
	
	void Update()
	{
		
	}

	/// <summary>
	/// Raises the purchase complete event. Determines
	/// what specific item was purchased
	/// </summary>
	/// <param name='e'>
	/// The purchase event.
	/// </param>
	void onPurchased(PurchaseEvent e)
	{
		print(e.PurchasedItem.Id + " Purchased");

		// The product ids must match the constants passed to initiatePurchase below.
		switch (e.PurchasedItem.Id)
		{
		case SMALLPACK:
			break;
		case MEDIUMPACK:
			break;
		case HUGEPACK:
			break;
		}
	}

	/// <summary>
	/// Purchases an item given an enumerator argument.
	/// </summary>
	/// <param name='item'>
	/// the enumerator corresponding to a specific item.
	/// </param>
	public void PurchaseItem(Items item)
	{
		switch(item)
		{
		case Items.SmallPack:
			Unibiller.initiatePurchase(SMALLPACK, string.Empty);
			break;
		case Items.MediumPack:
			Unibiller.initiatePurchase(MEDIUMPACK, string.Empty);
			break;
		case Items.HugePack:
			Unibiller.initiatePurchase(HUGEPACK, string.Empty);
			break;
		}
	}

	/// <summary>
	/// Gets the amount of gold the player has.
	/// </summary>
	/// <returns>
	/// returns the amount of gold.
	/// </returns>
	public int GetGold()
	{
		// The decimal balance is truncated to an int.
		return (int) Unibiller.GetCurrencyBalance("gold"); 
	}

	/// <summary>
	/// Gifts the gold to the player. Used for testing purposes.
	/// </summary>
	/// <param name='gold'>
	/// The amount of gold the player wants.
	/// </param>
	public void GiftGold(int gold)
	{
		// Credits the biller's gold currency directly with no purchase.
		Unibiller.CreditBalance("gold", gold);
	}
	

}
