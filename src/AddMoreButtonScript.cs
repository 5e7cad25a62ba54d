/*
 * Lets a store button buy one unit of a spell item when clicked. A controller calls SetItem to
 * choose which of the four item flags is set. Each frame Update counts down the confirm timer,
 * marks the item owned once the shared owned list holds its prefab name, and looks up the flagged
 * item's price. When a click's ray hits this button's own collider, it spends the gold, updates
 * the matching entry in the spell data and calls BuyItem to slide in the confirm display;
 * otherwise NotEnoughGold slides in the other display.
 */
using UnityEngine;
using System.Collections.Generic;

public class AddMoreButtonScript : MonoBehaviour {
	
	public bool buy;
	public bool upgrade;
	public List<string> itemData;
	
	//Item Name to be set by a Controller
	private string _itemPrefabName;
	public string itemPrefabName2;
	
	public bool bomb;
	public bool kunai;
	public bool shield;
	public bool slowTime;
	public bool thisItemOwned;
	
	public GameSceneScript.SpellType SpellType;
	
	public GameObject mainCamera;
	public GameObject globalVarHolder;
	public GameObject confirmDisplay;
	public GameObject notEnoughDisplay;
	public GlobalVarHolderScript globalVarScript;
	public SpellsDataScript spellDataScript;
	public StoreItemsScript storeItemScript;
	private UnibillScript moneyScript;
	public float cost;
	
	public float confirmTimer;
	
	public string itemRealName;
	
	public string itemPrefabName {
		get {
			return _itemPrefabName;
		}
		set {
			_itemPrefabName = value;
		}
	}
	
	void Start () {
		if(mainCamera == null) {
			mainCamera = GameObject.Find("Main Camera");
		}
		
		
		// The holder tagged GVH is looked up without a check, and all the references below are
		// read from it.
		globalVarHolder = GameObject.FindGameObjectWithTag("GVH");
		
		globalVarScript = globalVarHolder.GetComponent<GlobalVarHolderScript>();
		spellDataScript = globalVarHolder.GetComponent<SpellsDataScript>();
		
		// Gold is read from the component on the same object as the global variable script.
		moneyScript = globalVarScript.GetComponent<UnibillScript>();
		
		storeItemScript = globalVarHolder.GetComponent<StoreItemsScript>();
	}
	
	void Update () {
		
		//Confirm Timer
		if (confirmTimer > 0) {
			confirmTimer -= Time.deltaTime;
		}
		
		// The owned flag is only ever set to true, here or in BuyItem, so once the name is in the
		// owned list it stays on.
		if(itemPrefabName != "$itemPrefabName" &&
			itemPrefabName != string.Empty &&
			itemPrefabName != null &&
			globalVarScript.ownedItems.Contains(itemPrefabName) ) {
			thisItemOwned = true;
		}
		
		// This local price hides the public cost field and defaults to 500 when no flag is set. If
		// several flags were set, the last match in the order bomb, kunai, slow, shield would win.
		float cost = 500;
		if(bomb) {
			cost = storeItemScript.GetCost("bomb");
		}
		if(kunai) {
			cost = storeItemScript.GetCost("kunai");
		}
		if(slowTime) {
			cost = storeItemScript.GetCost("slow");
		}
		if(shield) {
			cost = storeItemScript.GetCost("shield");
		}
		
		// A click counts only when the first collider hit by the ray from the main camera is this
		// button's.
		if(Input.GetMouseButtonDown(0)) {
			Ray ray = mainCamera.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Physics.Raycast(ray, out hit)) {
				if(hit.collider == gameObject.collider) {
					float gold = moneyScript.GetGold();
					print ("Cost: " + cost);
					// Any hit that fails this test goes to the not-enough display, including when
					// buy is false. For example, with a cost of 500, a gold of 600 buys and a gold
					// of 400 does not. The return value of UseGold is only printed.
					if(buy && gold >= cost) {
						print ("UseGold: " + moneyScript.UseGold((int)cost));
						if(bomb) {
							spellDataScript.bombAmount += 1;
							BuyItem(GameSceneScript.SpellType.Bomb);	
						}
						if(kunai) {
							spellDataScript.kunaiAmount += 1;
							BuyItem(GameSceneScript.SpellType.Kunai);	
						}
						if(slowTime) {
							spellDataScript.slowTimeAmount += 1;
							BuyItem(GameSceneScript.SpellType.Slow);	
						}
						if(shield) {
							spellDataScript.shieldBought = true;
							BuyItem(GameSceneScript.SpellType.Shield);	
						}
					} else {
							print ("Not Enough Gold");
							NotEnoughGold();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// All four flags are cleared before one is set, so after a matching case exactly one is true.
	/// A value outside these cases leaves all four false and keeps the previous itemPrefabName2.
	/// </summary>
	public void SetItem(GameSceneScript.SpellType item) {
		shield = bomb = kunai = slowTime = false;
		switch(item) {
		case GameSceneScript.SpellType.Bomb:
			itemPrefabName2 = "bomb";
			bomb = true;
			break;
		case GameSceneScript.SpellType.Kunai:
			itemPrefabName2 = "kunai";
			kunai = true;
			break;
		case GameSceneScript.SpellType.Shield:
			itemPrefabName2 = "shield";
			shield = true;
			break;
		case GameSceneScript.SpellType.Slow:
			itemPrefabName2 = "slow";
			slowTime = true;
			break;
		}
	}
	
	/// <summary>
	/// Places the display 20 units above the button, offset by -10 on z, then tweens it down onto
	/// the button over half a second. The display script is given a point 20 units below the button
	/// as its end point.
	/// </summary>
	private void NotEnoughGold () {
		float zDepth = -10;
		Vector3 startPos = new Vector3(transform.position.x, transform.position.y + 20, transform.position.z + zDepth);
		Vector3 endPos = new Vector3(transform.position.x, transform.position.y, transform.position.z + zDepth);
		notEnoughDisplay.transform.position = startPos;
		iTween.MoveTo(notEnoughDisplay, iTween.Hash("time", 0.5f,
			"position", endPos));
		
		ConfirmationDisplayScript script = notEnoughDisplay.GetComponent<ConfirmationDisplayScript>();
		
		Vector3 displayMoveEnd = new Vector3(transform.position.x, transform.position.y - 20, transform.position.z + zDepth);
		script.SetMoveEnd(displayMoveEnd);
	}
	
	/// <summary>
	/// The name is added even when already owned, so the list can hold duplicates.
	/// </summary>
	private void BuyItem(GameSceneScript.SpellType type) {
		// This records the name chosen by SetItem, not the itemPrefabName property that Update
		// checks.
		print ("Buying " + itemPrefabName2);
		globalVarScript.ownedItems.Add(itemPrefabName2);
		thisItemOwned = true;
		
		// This is the same slide-in as NotEnoughGold, applied to the confirm display.
		float zDepth = -10;
		Vector3 startPos = new Vector3(transform.position.x, transform.position.y + 20, transform.position.z + zDepth);
		Vector3 endPos = new Vector3(transform.position.x, transform.position.y, transform.position.z + zDepth);
		confirmDisplay.transform.position = startPos;
		iTween.MoveTo(confirmDisplay, iTween.Hash("time", 0.5f,
			"position", endPos));
		
		ConfirmationDisplayScript script = confirmDisplay.GetComponent<ConfirmationDisplayScript>();
		
		Vector3 displayMoveEnd = new Vector3(transform.position.x, transform.position.y - 20, transform.position.z + zDepth);
		script.SetMoveEnd(displayMoveEnd);
	}
}
