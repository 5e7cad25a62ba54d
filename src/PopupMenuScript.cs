/*
 * Slides a popup menu sideways on request and, when actuallyDoShit is set, fills it with one
 * spell's name and amount. Setting toggle moves the menu by menuMoveDist times toggleInt and then
 * flips toggleInt. The amount display and every child button under buttonHolder are told each
 * frame which spell to show.
 */
using UnityEngine;

public class PopupMenuScript : MonoBehaviour {

	public float menuMoveDist;
	public int toggleInt;
	
	public bool bomb;
	public bool kunai;
	public bool slowTime;
	public bool toggle;
	public bool shield;
	public bool actuallyDoShit;
	public string itemName;
	
	public GameObject buttonHolder;
	public GameObject nameDisplay;
	public GameObject descDisplay;
	public GameObject amountDisplay;
	
	//Global Variable Object
	public GameObject globalVarHolder;
	public GlobalVarHolderScript globalVarScript;
	public SpellsDataScript spellScript;
	public SpellAmountDisplay amountDisplayScript;
	public GameSceneScript.SpellType spellType;
	
	public tk2dTextMesh nameText;
	public tk2dTextMesh descText;
	
	void Start() {
		if(actuallyDoShit) {
			globalVarHolder = GameObject.FindGameObjectWithTag("GVH");
			globalVarScript = globalVarHolder.GetComponent<GlobalVarHolderScript>();
			spellScript = globalVarHolder.GetComponent<SpellsDataScript>();
			
			nameText = nameDisplay.GetComponent<tk2dTextMesh>();
			descText = descDisplay.GetComponent<tk2dTextMesh>();
			
			amountDisplayScript = amountDisplay.GetComponent<SpellAmountDisplay>();
		}
		// toggleInt starts at -1 and replaces any Inspector value, which is the side
		// MoveScreenScript's checks compare against.
		toggleInt = -1;
	}
	
	void Update() {	
		//UnToggle
		if(toggle) {
				toggle = false;
			//NOT RESPONSIVE TO PASUE!
			transform.Translate(toggleInt * menuMoveDist, 0, 0);
			toggleInt *= -1;
		}
		
		//If not actually text, don't bother continuing!
		if(actuallyDoShit) {
			// All four flags are cleared first so only the one chosen below is shown.
			amountDisplayScript.bomb = false;
			amountDisplayScript.kunai = false;
			amountDisplayScript.slowTime = false;
			amountDisplayScript.shield = false;
			// Only one of bomb, kunai and slowTime is taken, but shield is checked on its own and
			// replaces the name if it is also set.
			if(bomb) {
				amountDisplayScript.bomb = true;
				itemName = spellScript.bombName;
				nameText.text = spellScript.bombName;
			} else if(kunai) {
				amountDisplayScript.kunai = true;
				itemName = spellScript.kunaiName;
				nameText.text = spellScript.kunaiName;
			} else if(slowTime) {
				amountDisplayScript.slowTime = true;
				itemName = spellScript.slowTimeName;
				nameText.text = spellScript.slowTimeName;
			}
			
			if(shield) {
				amountDisplayScript.shield = true;
				itemName = spellScript.shieldName;
				nameText.text = spellScript.shieldName;
			}
			
			//List and Transform allow For Each Loops on Child Objects
			foreach(Transform t in buttonHolder.transform) {
				// Each child must carry an AddMoreButtonScript, because it is used below without a
				// check.
				AddMoreButtonScript buttonScript = t.GetComponent<AddMoreButtonScript>();
				
				// spellType sets the button's item first, and any flag set below then replaces it,
				// with the last of bomb, kunai, slow and shield winning.
				switch(spellType) {
				case GameSceneScript.SpellType.Bomb:
					buttonScript.SetItem(GameSceneScript.SpellType.Bomb);	
					break;
				case GameSceneScript.SpellType.Shield:
					print ("Shield!");
					buttonScript.SetItem(GameSceneScript.SpellType.Shield);
					break;
				case GameSceneScript.SpellType.Slow:
					print ("Slow!");
					buttonScript.SetItem(GameSceneScript.SpellType.Slow);
					break;
				case GameSceneScript.SpellType.Kunai:
					print ("Kunai!");
					buttonScript.SetItem(GameSceneScript.SpellType.Kunai);
					break;
				}
				
				if(bomb) {
					buttonScript.SetItem(GameSceneScript.SpellType.Bomb);	
				}
				if(kunai) {
					buttonScript.SetItem(GameSceneScript.SpellType.Kunai);
				}
				if(slowTime) {
					buttonScript.SetItem(GameSceneScript.SpellType.Slow);
				}
				if(shield) {
					buttonScript.SetItem(GameSceneScript.SpellType.Shield);
				}
			}
		}
	}
}
