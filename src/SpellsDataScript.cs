/*
 * Holds spell prices, display names and owned counts. Start overwrites the prices and names with
 * fixed values and loads the three counts from PlayerPrefs, which returns 0 for a missing key.
 * Update writes the counts back every frame, so any change other scripts make to them is saved.
 */
using UnityEngine;

public class SpellsDataScript : MonoBehaviour {

	public int bombAmount;
	public int kunaiAmount;
	public int slowTimeAmount;
	
	public bool shieldBought;
	public bool bombBought;
	public bool kunaiBought;
	public bool slowBought;
	
	public float bombCost;
	public float kunaiCost;
	public float slowTimeCost;
	
	public float upgradeCostMulti;
	
	public string bombName;
	public string kunaiName;
	public string slowTimeName;
	public string shieldName;
	
	// Use this for initialization
	void Start () {
		bombCost = 100.0f;
		kunaiCost = 200.0f;
		slowTimeCost = 250.0f;
		
		bombName = "Clay Bomb";
		kunaiName = "Piercing Kunai";
		slowTimeName = "Slow Time";
		shieldName = "Shield";
		
		upgradeCostMulti = 1.5f;
		
		// Loading in Start comes before this component's first Update write, so saved counts are
		// not replaced by the starting values.
		bombAmount = PlayerPrefs.GetInt("bombAmount");
		kunaiAmount = PlayerPrefs.GetInt("kunaiAmount");
		slowTimeAmount = PlayerPrefs.GetInt("slowTimeAmount");
	}
	
	// Update is called once per frame
	void Update () {
		PlayerPrefs.SetInt("bombAmount", bombAmount);
		PlayerPrefs.SetInt("kunaiAmount", kunaiAmount);
		PlayerPrefs.SetInt("slowTimeAmount", slowTimeAmount);
	}
}
