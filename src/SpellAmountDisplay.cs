using UnityEngine;

/// <summary>
/// Shows the owned count of the flagged spell; with no flag set the last value stays on screen.
/// </summary>
public class SpellAmountDisplay : MonoBehaviour
{
	public float displayData;
	public string displayString;
	
	public bool bomb;
	public bool kunai;
	public bool slowTime;
	public bool shield;
	
	//Global Var Script
	public GameObject globalVarHolder;
	public tk2dTextMesh displayText;
	public SpellsDataScript spellDataScript;
	
	// Use this for initialization
	void Start()
	{
		//Assign Global Variables to Scripts
		globalVarHolder = GameObject.FindGameObjectWithTag( "GVH" );		
		spellDataScript = globalVarHolder.GetComponent<SpellsDataScript>();
		
		displayText = gameObject.GetComponent<tk2dTextMesh>();
	}
	
	// Update is called once per frame
	void Update()
	{
		displayString = string.Empty;
		
		// Display Data Assignment \\
		if( bomb ) {
				displayData = spellDataScript.bombAmount;
		}
		else if( kunai ) {
				displayData = spellDataScript.kunaiAmount;
		}
		else if( slowTime ) {
			// Shield has no case here, so a shield-only display keeps the previous value.
			displayData = spellDataScript.slowTimeAmount;
		}
		displayText.text = string.Format("{0:###0}", displayData) + displayString;
	}
}
