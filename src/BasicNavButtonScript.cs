/*
 * When a click's ray from the main camera first hits this object's collider, the scene handler's
 * current scene number is set to destScene. Nothing here loads a scene itself.
 */
using UnityEngine;


// General Button Script \\
public class BasicNavButtonScript : MonoBehaviour {
	//Assign in EDITOR!
	public int destScene;
	/// <summary>
	/// This must be assigned in the editor, because Start reads its script without a check.
	/// </summary>
	public GameObject scenesHandler;
	//Camera
	public GameObject mainCamera;
	public ScenesHandlerScript scenesHandlerScript;
	
	void Start () {
		if(mainCamera == null) {
			mainCamera = GameObject.Find("Main Camera");
		}
		scenesHandlerScript = scenesHandler.GetComponent<ScenesHandlerScript>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)) {
			Ray ray = mainCamera.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Physics.Raycast(ray, out hit)) {
				if(hit.collider == gameObject.collider) {
					scenesHandlerScript.currentScene = destScene;
				}
			}
		}
	}
}
