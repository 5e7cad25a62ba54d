using UnityEngine;

/// <summary>
/// Editor helper that prints the first PluginSetupScript found, including inactive ones.
/// </summary>
public class ScriptFinder : MonoBehaviour {

	public bool search;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnDrawGizmosSelected() {
		if(search) {
			
			// Throws if no PluginSetupScript instance exists, since index 0 is read directly.
			print(Resources.FindObjectsOfTypeAll(typeof(PluginSetupScript))[0]);
			// Resets the flag so the search runs only once for each tick of the checkbox.
			search = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
