/*
 * Adds 99 to the global money on every frame that the left button is held with its ray hitting
 * this collider, so a one-second hold at 60 frames per second adds 5940.
 */
using UnityEngine;

//FOR TESTING Purposes!!!
public class GiveMonehScript : MonoBehaviour {
	
	public GameObject globalVarHolder;
	
	public GameObject mainCamera;
	
	public GlobalVarHolderScript globalVarScript;
	
	// Use this for initialization
	void Start () {
		if(mainCamera == null) {
			mainCamera = GameObject.Find("Main Camera");
		}
		
		globalVarHolder = GameObject.FindGameObjectWithTag("GVH");
		globalVarScript = globalVarHolder.GetComponent<GlobalVarHolderScript>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButton(0)) {
			Ray ray = mainCamera.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Physics.Raycast(ray, out hit)) {
				if(hit.collider == gameObject.collider) {
					globalVarScript.money += 99;	
				}
			}
		}
	}
}
