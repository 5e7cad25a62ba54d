/*
 * Runs one entry of the thrown-object store. itemPrefabName names a field on StoreItemsScript that
 * is read by reflection as a string list holding the cost at index 0. Each frame, Update refreshes
 * ownership and price. A press and release on this collider previews the item's mesh, then either
 * hands the purchase to the confirm button's BuyShurkyScript or equips an owned item. When buy is
 * set, it spends gold through UnibillScript or shows the not-enough-gold display. The equipped
 * entry is tinted green.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class StoreButtonScript : MonoBehaviour {

	public string itemPrefabName;
	public string itemRealName;
	public bool thisItemOwned;
	public List <string> itemData;
	public bool wasDown;
	public bool buy;

	public GameObject globalVarHolder;
	public GameObject mainCamera;
	public GameObject objectDisplay;	//Display for mesh name
	public GameObject buyConfirmButton;
	public GameObject notEnoughDisplay;

	public StoreItemsScript storeItemScript;

	public GlobalVarHolderScript globalVarScript;			//for equipping object funcitionality
	private UnibillScript moneyScript;

	public tk2dSprite sprite;
	public tk2dTextMesh displayText;
	public tk2dTextMesh displayCostText;
	// Use this for initialization
	void Start () {

		globalVarHolder = GameObject.FindGameObjectWithTag("GVH");
		storeItemScript= globalVarHolder.GetComponent<StoreItemsScript>();
		globalVarScript= globalVarHolder.GetComponent<GlobalVarHolderScript>();
		moneyScript = globalVarScript.GetComponent<UnibillScript>();
		sprite = gameObject.GetComponent<tk2dSprite>();	//get sprite on this gameobject
		displayText = transform.GetChild(0).GetComponent<tk2dTextMesh>();
		displayCostText= transform.GetChild(0).GetChild(0).GetComponent<tk2dTextMesh> ();

		buy = false;
	
	}
	
	// Update is called once per frame
	void Update () {

		if(itemPrefabName != "$itemPrefabName" && itemPrefabName!=string.Empty && itemPrefabName != null)	//Check if name is there. Prevents null mesh
		{

			// Within this class ownership only turns true, here or after a purchase, and is never
			// reset.
			if(globalVarScript.ownedItems.Contains (itemPrefabName))
			{
				thisItemOwned = true;

			}

			// GetField needs a public field named exactly itemPrefabName. A cost that fails to
			// parse shows as 0; for example, "150" shows 150.
			itemData = (List<string>)storeItemScript.GetType().GetField(itemPrefabName).GetValue(storeItemScript); //Cast item generic type to list String
			
			float cost;
			float.TryParse (itemData[0], out cost);
			
			displayCostText.text = cost.ToString();
		}

		if(Input.GetMouseButtonDown(0))
		{
			//get mousedown input
			Ray ray = mainCamera.camera.ScreenPointToRay(Input.mousePosition);
			
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit))
			{
				// A press that hits no collider leaves wasDown as it was, and a hit elsewhere
				// clears it, so a press that starts off this button cannot trigger it on release.
				if(hit.collider == gameObject.collider)
				{
					wasDown = true;
				}
				else
				{
					wasDown =false;
				}
			}
		}

		if(Input.GetMouseButtonUp(0) && wasDown)
		{
			wasDown = false;
			//get mousedown input
			Ray ray = mainCamera.camera.ScreenPointToRay(Input.mousePosition);
			
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit))
			{
				if(hit.collider == gameObject.collider)
				{
	
					
					
					//load to model display
					itemData = (List<string>)storeItemScript.GetType().GetField(itemPrefabName).GetValue(storeItemScript); //Cast item generic type to list String
					
					if(objectDisplay!=null)
					{
						// The mesh comes from Resources at Models/Shurikens/<name>_mesh, and the
						// blank material is used until ownership is checked below.
						GameObject itemMesh = Resources.Load ("Models/Shurikens/"+itemPrefabName+"_mesh") as GameObject;
						objectDisplay.GetComponent<MeshFilter>().mesh = itemMesh.GetComponent<MeshFilter>().mesh;
						objectDisplay.renderer.material = (Resources.Load("Materials/ThrownObjMats/shurikensBlank_mat") as Material);
					}

					if(!thisItemOwned)
					{
						//activate confirm purchase and change cost text display
						BuyShurkyScript buyShurkyScript = buyConfirmButton.GetComponent<BuyShurkyScript>();
						buyShurkyScript.originButton = gameObject;
						buyShurkyScript.fireLazors = true;

					}
					
					else
					{
						globalVarScript.equipThrownObj = itemPrefabName;
						if(objectDisplay!=null)
							objectDisplay.renderer.material = (Resources.Load("Materials/ThrownObjMats/shurikens_mat") as Material);
					}

				}
			}
		}

		if(buy)
		{
			//buy this item or show purchase error
			print ("Not enough Gold!");
						
			float cost = storeItemScript.GetCost(itemPrefabName);
			float goldVal = moneyScript.GetGold();
			
			print ("*Cost of "+itemPrefabName+": "+cost);
			
			// Example: 200 gold against a 150 cost spends 150 and equips the item, while 100 gold
			// shows NotEnoughGold. UseGold gets the cost truncated to an int.
			if(goldVal>=cost)
			{
				//purchased
				print ("UseGold: " + moneyScript.UseGold((int)cost));
				globalVarScript.equipThrownObj = itemPrefabName;
				globalVarScript.ownedItems.Add(itemPrefabName);
				thisItemOwned= true;
				
				objectDisplay.renderer.material = (Resources.Load ("Materials/ThrownObjMats/shurikens_mat") as Material);
			}
			else
			{
				NotEnoughGold();
			}

			// Cleared after one attempt, so each time buy is set there is exactly one purchase
			// try.
			buy = false;
		}

		// Runs after the price is written this frame, so owned items always read "Owned".
		if(thisItemOwned)
		{
			displayCostText.text = "Owned";
		}

		if(globalVarScript.equipThrownObj == itemPrefabName)
		{
			renderer.material.color = Color.green;
		}

		else
		{
			renderer.material.color = Color.white;
		}

	}

	/// <summary>
	/// Drops the display in 0.5 s from 20 units above this button to its level, 10 units off on z,
	/// and tells ConfirmationDisplayScript to end its later move 20 units below.
	/// </summary>
	void NotEnoughGold()
	{
		float offset = -10.0f;
		//move notEnoughDisplay
		Vector3 startPos;
		Vector3 endPos;
		startPos = new Vector3(transform.position.x, transform.position.y +20f, transform.position.z + offset);
		endPos = new Vector3 (transform.position.x, transform.position.y, transform.position.z + offset);
		notEnoughDisplay.transform.position = startPos;

		iTween.MoveTo(notEnoughDisplay, iTween.Hash("time", .5f, "position", endPos));

		ConfirmationDisplayScript confirmationScript = notEnoughDisplay.GetComponent<ConfirmationDisplayScript>();

		Vector3 moveEndDisplay = new Vector3(transform.position.x, transform.position.y-20f, transform.position.z + offset);

		confirmationScript.SetMoveEnd(moveEndDisplay);

	}
}
