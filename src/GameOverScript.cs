/*
 * On start, finds the GVH-tagged object and has its GlobalVarHolderScript award money once.
 */
using UnityEngine;

public class GameOverScript : MonoBehaviour {

	// Use this for initialization
	void Start () {

		GameObject globalVarHolder = GameObject.FindGameObjectWithTag("GVH");
		GlobalVarHolderScript globalVarScript = globalVarHolder.GetComponent<GlobalVarHolderScript>();
		globalVarScript.AwardMoney();
	}
}
