/*
 * Loads a scene when a press and its release both hit this object's collider. The press sets
 * wasDown. On release, TutorialScene loads on the first play of scene 1 or when
 * alwaysStartTutorial is set; otherwise destScene loads by index.
 */
using UnityEngine;

public class ScreenNavButtonScript : MonoBehaviour {

	public int destScene;
	public bool wasDown;
	
	public bool alwaysStartTutorial;
	public GameObject mainCamera;
	private GameObject globalVarHolder;
	private GlobalVarHolderScript gvh;
	
	// Use this for initialization
	void Start () {
		if(mainCamera == null) {
			mainCamera = GameObject.Find("Main Camera");
		}
		globalVarHolder = GameObject.FindGameObjectWithTag("GVH");
		gvh = globalVarHolder.GetComponent<GlobalVarHolderScript>();
	}
	
	// Update is called once per frame
	void Update () {
		//If Mouse Button is PRESSED
		
		if(Input.GetMouseButtonDown(0)) {
			Ray ray = mainCamera.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			// A press whose ray hits nothing leaves wasDown as it was.
			if(Physics.Raycast(ray, out hit)) {
				if(hit.collider == gameObject.collider) {
					wasDown = true;
				} else {
					wasDown = false;
				}
			}
		}
		//If Mouse Button is RELEASED:
		if(Input.GetMouseButtonUp(0) && wasDown) {
			Ray ray = mainCamera.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Physics.Raycast(ray, out hit)) {
				if(hit.collider == gameObject.collider) {
					// isFirstTime is cleared before loading, so the redirect happens once. For
					// example, destScene 1 goes to the tutorial on the first play and to scene 1
					// after that.
					if((gvh.isFirstTime && destScene == 1) || alwaysStartTutorial) {
						gvh.isFirstTime = false;
						Application.LoadLevel("TutorialScene");
					} else {
						Application.LoadLevel(destScene);
						wasDown = false;
					}
				}
			}
		}
	}
}
