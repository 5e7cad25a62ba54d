using UnityEngine;

/// <summary>
/// Moves this object vertically to the slot of the current scene.
/// </summary>
public class ScenesHandlerScript : MonoBehaviour {

	public float physicalSceneInc;
	public int currentScene;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = transform.position;

		// Runs every frame, so currentScene 3 with inc 20 holds Y at 60 and overrides any other Y
		// change.
		transform.position = new Vector3(pos.x, physicalSceneInc * currentScene, pos.z);
	}
}
