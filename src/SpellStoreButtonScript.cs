/*
 * Drives one spell entry in the store, chosen by setting the bomb, kunai, slowTime or shield flag.
 * Start gathers the holder's scripts, starts UpdateCosts to show the price, and polls OwnedCheck
 * every 0.25 s to replace the price with "Owned" once the spell is in ownedItems. A click on this
 * collider clears all four flags on the popup menu, then sets the flag and toggle for this spell
 * only if it is not owned, so an owned spell opens nothing. isItemBought maps a spell type to the
 * key shared by ownedItems and GetCost.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpellStoreButtonScript : MonoBehaviour {
	public GameObject mainCamera;
	public GameObject globalVarHolder;
	public GameObject popupMenu;
	public GameObject costText;

	private GameSceneScript gameSceneScript;
	public GlobalVarHolderScript globalVarScript;
	public SpellsDataScript spellScript;
	private StoreItemsScript storeItemScript;

	private tk2dTextMesh tk2dCostText;

	public bool bomb = false; //flag for popupmenu activation
	public bool kunai = false;
	public bool slowTime = false;
	public bool shield = false;

	// Use this for initialization
	void Start () {
		//get necessary scripts
		globalVarHolder = GameObject.FindGameObjectWithTag("GVH");
		globalVarScript = globalVarHolder.GetComponent<GlobalVarHolderScript>();
		spellScript = globalVarHolder.GetComponent<SpellsDataScript>();
		storeItemScript = globalVarHolder.GetComponent<StoreItemsScript>();

		tk2dCostText = costText.GetComponent<tk2dTextMesh>();

		StartCoroutine(UpdateCosts ());

		InvokeRepeating("OwnedCheck",0f, 0.25f);

	}

	/// <summary>
	/// GetCost returns -1 until the price is known, so each selected spell is polled every 0.1 s.
	/// If several flags are set the last one's price is shown, and with none set the text reads 0.
	/// </summary>
	IEnumerator UpdateCosts()
	{
		float cost = 0;

		//yield until all items have values
		if(bomb)
		{
			cost = storeItemScript.GetCost ("bomb");
			print ("bomb "+ bomb);
			while(cost ==-1)
			{
				cost = storeItemScript.GetCost ("bomb");
				yield return new WaitForSeconds(0.1f);
			}
		}

		if(kunai)
		{
			cost = storeItemScript.GetCost ("kunai");
			while(cost ==-1)
			{
				cost = storeItemScript.GetCost ("kunai");
				yield return new WaitForSeconds(0.1f);
			}
		}

		if(slowTime)
		{
			cost = storeItemScript.GetCost ("slow");
			while(cost ==-1)
			{
				cost = storeItemScript.GetCost ("slow");
				yield return new WaitForSeconds(0.1f);
			}
		}

		if(shield)
		{
			cost = storeItemScript.GetCost ("shield");
			while(cost ==-1)
			{
				cost = storeItemScript.GetCost ("shield");
				yield return new WaitForSeconds(0.1f);
			}
		}

		tk2dCostText.text = cost.ToString();
	}

	/// <summary>
	/// Only the last checked flag decides the result. Because this repeats, "Owned" is put back
	/// even if UpdateCosts writes the price later.
	/// </summary>
	public void OwnedCheck ()
	{
		bool match = false;
		if(bomb)
		{
			match = isItemBought(GameSceneScript.SpellType.Bomb);
		}

		if(kunai)
		{
			match = isItemBought(GameSceneScript.SpellType.Kunai);
		}

		if(slowTime)
		{
			match = isItemBought (GameSceneScript.SpellType.Slow);
		}

		if(shield)
		{
			match = isItemBought (GameSceneScript.SpellType.Shield);
		}

		if(match)
		{

			tk2dCostText.text = "Owned";
		}
	}

	public bool isItemBought(GameSceneScript.SpellType item)
	{
		string itemString = string.Empty;

		switch(item)
		{

		
		case GameSceneScript.SpellType.Bomb:
			itemString = "bomb";
			break;
		case GameSceneScript.SpellType.Kunai:
			itemString = "kunai";
			break;
		case GameSceneScript.SpellType.Shield:
			itemString = "shield";
			break;
		case GameSceneScript.SpellType.Slow:
			itemString = "slow";
			break;
		}
		
		return globalVarScript.ownedItems.Contains(itemString);
	}
	// Update is called once per frame
	void Update () {

		if(Input.GetMouseButtonDown(0))
		{
			//get mousedown input
			Ray ray = mainCamera.camera.ScreenPointToRay(Input.mousePosition);
			
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit))
			{
				// A click counts only when the first collider hit by the ray from the main camera
				// is this one, so anything in front blocks it.
				if(hit.collider == gameObject.collider)
				{
									
					PopupMenuScript popupScript = popupMenu.GetComponent<PopupMenuScript>();

					//check if item was bought
					popupScript.bomb = false;
					// Clearing every flag first leaves only this button's spell selected on the
					// shared popup.
					popupScript.kunai = false;
					popupScript.slowTime = false;
					popupScript.shield = false;

					if(bomb)
					{
						if(isItemBought(GameSceneScript.SpellType.Bomb)!= true)
						{
							print ("Cost of bomb: " + storeItemScript.GetCost("bomb"));

							popupScript.bomb = true;
							popupScript.toggle = true;
						}

					}

					if(kunai)
					{
						if(isItemBought(GameSceneScript.SpellType.Kunai)!=true)
						{
							
							print ("Cost of kunai: " + storeItemScript.GetCost("kunai"));
							
							popupScript.kunai = true;
							popupScript.toggle = true;
						}
					}

					if(slowTime)
					{
						if(isItemBought(GameSceneScript.SpellType.Slow)!=true)
						{
							print ("Cost of slow: " + storeItemScript.GetCost("slow"));
							
							popupScript.slowTime = true;
							popupScript.toggle = true;
						}
					}

					if(shield)
					{
						if(isItemBought(GameSceneScript.SpellType.Shield)!=true)
						{
							print ("Cost of shield: " + storeItemScript.GetCost("shield"));
							
							popupScript.shield = true;
							popupScript.toggle = true;
						}
					}

				}
			}
		}




	}
}
