/*
 * Shows one number from the shared global variables as text. The number is chosen by which flag is
 * set, checked in order: high score, money earnt, gold, lives left, and score when no flag is set.
 * Start also tweens a private counter from 0 up to the score over 3 seconds through ScoreUpdate,
 * while Update rebuilds the text each frame.
 */
using UnityEngine;

public class BasicDisplayScript : MonoBehaviour
{
	public AnimationCurve displayCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
	public float displayData;
	public string displayString;
	
	public bool highScore;
	public bool money;
	public bool moneyEarnt;
	public bool timeLeft;
	
	private int scoreDisplay;
	
	//Global Var Script
	public GameObject globalVarHolder;
	public tk2dTextMesh displayText;
	public GlobalVarHolderScript globalVarScript;
	
	void Start()
	{
		//Assign Global Variables to Scripts
		globalVarHolder = GameObject.FindGameObjectWithTag( "GVH" );
		
		globalVarScript = globalVarHolder.GetComponent<GlobalVarHolderScript>();
		
		displayText = gameObject.GetComponent<tk2dTextMesh>();
		
		//Animate Score Going Up
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f,
			"to", globalVarScript.score,
			"onupdate", "ScoreUpdate",
			"time", 3f));
	}
	
	/// <summary>
	/// The tween calls this with each interpolated value, and the cast truncates, so 2.9 becomes 2.
	/// </summary>
	void ScoreUpdate(float newScore) {
		scoreDisplay = (int)newScore;
	}
	
	void Update()
	{
		displayString = string.Empty;
		
		// Display Data Assignment \\
		if(highScore) {
				displayData = globalVarScript.highScore;
		}
		else if( moneyEarnt ) {
				displayData = globalVarScript.moneyEarnt;
		}
		else if( money ) {
			// The gold component is fetched again from the global object every frame.
			UnibillScript moneyScript = globalVarScript.GetComponent<UnibillScript>();
			displayData = moneyScript.GetGold();
		}
		else if( timeLeft ) {
			displayData = globalVarScript.livesLeft;
			displayString = string.Empty;
		}
		else {
				displayData = globalVarScript.score;
		}
		// The ###0 format rounds to a whole number and keeps at least one digit, so 0 shows as 0
		// and 12.6 shows as 13.
		displayText.text = string.Format("{0:###0}", displayData) + displayString;
	}
}
