/*
 * Shows the remaining cooldown of one spell as text each frame, read from the main camera's
 * GameSceneScript.
 */
using UnityEngine;

public class SpellCooldownScript : MonoBehaviour {

	public GameSceneScript.SpellType spellType;
	public tk2dTextMesh displayText;
	
	public SpellsDataScript spellDataScript;
	public GameObject globalVarHolder;
	private float timeLeft;
	private GameSceneScript gameScene;
	
	private string displayString;
	
	// Use this for initialization
	void Start () {
		globalVarHolder = GameObject.FindGameObjectWithTag("GVH");
		spellDataScript = globalVarHolder.GetComponent<SpellsDataScript>();
		gameScene = Camera.main.GetComponent<GameSceneScript>();
		displayText = gameObject.GetComponent<tk2dTextMesh> ();
	}
	
	// Update is called once per frame
	void Update () {
		timeLeft = gameScene.getCoolDown(spellType);
		displayString = string.Empty;
		// Example: 3.7 shows "4", exactly 1 shows "1.0", 0.64 shows "0.6", and zero or less leaves
		// the text empty.
		if(timeLeft > 1) {
			displayString = timeLeft.ToString("f0");
		}
		else if(timeLeft > 0) {
			displayString = timeLeft.ToString("f1");
		}
		displayText.text = displayString;
	}
}
