using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The global holder (tagged GVH) kept across scenes: the round's score and lives, the saved high
/// score, money and store items, the settings and the difficulty level.
/// </summary>
public class GlobalVarHolderScript : MonoBehaviour {

	public float score;
	public float livesLeft;
	public float highScore;
	public float money;
	public float moneyEarnt;

	public bool isTutorial;
	public bool isFirstTime = true;
	public bool sound = true;
	public bool music = true;

	public string debugText;

	public string equipThrownObj;
	public List<string> ownedItems = new List<string>();

	// The free shuriken (cost "0" in StoreItemsScript), owned and equipped from the first start.
	private const string freeShuriken = "shuriken_03";

	private int level;
	private Transform zombiePool;

	// Loaded in Awake so the other scripts' Start can read the saved values.
	void Awake () {
		DontDestroyOnLoad(gameObject);

		highScore = PlayerPrefs.GetFloat("hScore");
		money = PlayerPrefs.GetFloat("money");
		equipThrownObj = PlayerPrefs.GetString("equipThrownObj");

		ownedItems.Clear();
		int numOwned = (int)PlayerPrefs.GetFloat("numOwned");
		for(int i = 0; i < numOwned; i++) {
			ownedItems.Add(PlayerPrefs.GetString("Item" + i));
		}

		EquipFreeShuriken();
	}

	// Update is called once per frame
	void Update () {
		SavePrefs();
	}

	void EquipFreeShuriken () {
		if(equipThrownObj == null || equipThrownObj == string.Empty) {
			equipThrownObj = freeShuriken;
		}
		if(!ownedItems.Contains(freeShuriken)) {
			ownedItems.Add(freeShuriken);
		}
	}

	// Writes every frame, as SpellsDataScript does, so any change is kept.
	void SavePrefs () {
		PlayerPrefs.SetFloat("hScore", highScore);
		PlayerPrefs.SetFloat("money", money);
		PlayerPrefs.SetString("equipThrownObj", equipThrownObj);
		PlayerPrefs.SetFloat("numOwned", ownedItems.Count);
		for(int i = 0; i < ownedItems.Count; i++) {
			PlayerPrefs.SetString("Item" + i, ownedItems[i]);
		}
	}

	public void ResetLevel () {
		level = 0;
	}

	public void IncrementLevel () {
		level += 1;
	}

	public int GetLevel () {
		return level;
	}

	/// <summary>
	/// The current scene's zombie pool, or null if the scene has none.
	/// </summary>
	public Transform GetZombiePool () {
		if(zombiePool == null) {
			Object[] pools = FindObjectsOfType(typeof(ZombiePoolScript));
			if(pools.Length > 0) {
				zombiePool = ((ZombiePoolScript)pools[0]).transform;
			}
		}
		return zombiePool;
	}

	public GameObject GetEquippedShuriken () {
		GameObject prefab = Resources.Load("Prefabs/Shurikens/" + equipThrownObj) as GameObject;
		// Nothing equipped (cleared data), or an item with no shuriken prefab, throws the free shuriken.
		if(prefab == null) {
			prefab = Resources.Load("Prefabs/Shurikens/" + freeShuriken) as GameObject;
		}
		return prefab;
	}

	public bool isSpellOwned (GameSceneScript.SpellType type) {
		switch(type) {
		case GameSceneScript.SpellType.Bomb:
			return ownedItems.Contains("bomb");
		case GameSceneScript.SpellType.Kunai:
			return ownedItems.Contains("kunai");
		case GameSceneScript.SpellType.Shield:
			return ownedItems.Contains("shield");
		case GameSceneScript.SpellType.Slow:
			return ownedItems.Contains("slow");
		default:
			return true;
		}
	}

	/// <summary>
	/// Ends the round: its score is paid in gold, the high score is raised if beaten and saved,
	/// and the round's goals start again.
	/// </summary>
	public void AwardMoney () {
		moneyEarnt = score;
		GetComponent<UnibillScript>().GiftGold((int)moneyEarnt);

		if(score > highScore) {
			highScore = score;
		}
		SavePrefs();
		PlayerPrefs.Save();

		GetComponent<AchievementHandlerScript>().EndRound();
	}
}
