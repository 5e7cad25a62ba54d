/*
 * Toggles a popup menu when a click's ray first hits this collider. A click also clears isActive.
 */
using UnityEngine;

public class MoveScreenScript : MonoBehaviour {
	
		
		public bool doHardValue = false;
		public bool hardValue;
		
		//Camera
		public GameObject mainCamera;
		
		//Access this screen to fire it
		public GameObject screen;
		public PopupMenuScript screenScript;
		
		public bool isActive;
		
		
		// Use this for initialization
		void Start () {
			if(mainCamera == null) {
				mainCamera = GameObject.Find("Main Camera");
			}
			screenScript = screen.GetComponent<PopupMenuScript>();
		}
		
		// Update is called once per frame
		void Update () {
			if(Input.GetMouseButtonDown(0)) {
				Ray ray = mainCamera.camera.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
			
				if(Physics.Raycast(ray, out hit)) {
					if(hit.collider == gameObject.collider) {
						isActive = false;
						PressBack();
					}
				}
			}
		}
		
		public void PressBack() {
		if(doHardValue) {
			// With doHardValue set, a true hardValue toggles only when toggleInt is 1 and a false
			// one only when it is -1, so repeated presses cannot push the popup past the chosen
			// side.
			if(hardValue && screenScript.toggleInt == 1) {
				screenScript.toggle = true;
			}
			if(!hardValue && screenScript.toggleInt == -1) {
				screenScript.toggle = true;
			}
		} else {
			screenScript.toggle = true;
		}
	}

}
