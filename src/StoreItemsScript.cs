/*
 * Holds shop item data as string lists, one public field per item, filled in Start; GetCost finds
 * an item's list by reflection from its field name and parses the first entry as the price.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreItemsScript : MonoBehaviour {

	public List<string> itemNames;

	public List<string> shuriken_01;
	public List<string> shuriken_02;
	public List<string> shuriken_03;
	public List<string> shuriken_04;
	public List<string> shuriken_05;
	public List<string> shuriken_06;
	public List<string> shuriken_07;
	public List<string> shuriken_08;

	public List<string> shield;
	public List<string> slow;

	public List<string> kunai;
	public List<string> bomb;
	
	// Use this for initialization
	void Start () {
		// Each name here must match a public List<string> field exactly, since GetCost looks
		// fields up by this text.
		itemNames = new List<string>() {
			"shield",
			"slow",
			"kunai",
			"bomb",
			
			"shuriken_03",
			"shuriken_02",
			"shuriken_04",
			"shuriken_01"
		};
		
		// Each list holds a price, a kind and a display name; only index 0 is read, as the cost.
		shield = new List<string>() {
			"150",
			"Active",
			"Shield",
		};
		slow = new List<string>() {
			"200",
			"Active",
			"Slow",
		};
		
		kunai = new List<string>() {
			"300",
			"Thrown",
			"Kunai",
		};
		bomb = new List<string>() {
			"500",
			"Thrown",
			"Clay Bomb",
		};
		
		shuriken_03 = new List<string>() {
			"0",
			"Thrown",
			"Shuriken",
		};
		shuriken_02 = new List<string>() {
			"200",
			"Thrown",
			"Tri-Blade",
		};
		shuriken_04 = new List<string>() {
			"500",
			"Thrown",
			"Shredder",
		};
		shuriken_01 = new List<string>() {
			"1000",
			"Thrown",
			"Crescent",
		};
	}


	public float GetCost(string item)
	{
		// Reflection maps the name to a field, so GetCost("kunai") reads the kunai list and
		// returns 300.
		List<string> itemData = (List<string>)GetType().GetField(item).GetValue(this);
		print("GetCost(" + item + ")");
		print(itemData);
		foreach(string entry in itemData)
		{
			print(entry);
		}
		float cost;
		try
		{
			// TryParse leaves cost at 0 when the text is not a number; an empty list throws at
			// index 0 and gives -1.
			float.TryParse(itemData[0], out cost);
		}
		catch(System.ArgumentOutOfRangeException)
		{
			cost = -1.0f;
		}
		return cost;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
