using UnityEngine;

/// <summary>
/// Confirm button of a buy popup: on release it marks the origin store button to buy and toggles
/// the popup.
/// </summary>
public class BuyShurkyScript : MonoBehaviour {

	public bool fireLazors;
	public GameObject originButton;
	public GameObject mainCamera;
	
	//Access popup screen to fire it
	public GameObject screen;
	public PopupMenuScript screenScript;
	
	// Use this for initialization
	void Start () {
		screenScript = screen.GetComponent<PopupMenuScript>();
	}
	
	// Update is called once per frame
	void Update () {
		// Toggles the popup once from outside code, then clears the flag so it does not toggle
		// again.
		if(fireLazors) {
			screenScript.toggle = true;
			fireLazors = false;
		}
		
		if(Input.GetMouseButtonUp(0)) {
			Ray ray = mainCamera.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Physics.Raycast(ray, out hit)) {
				if(hit.collider == gameObject.collider) {
					//Pass the Buy Bool over!
					StoreButtonScript button = originButton.GetComponent<StoreButtonScript>();
					button.buy = true;
					screenScript.toggle = true;
				}
			}
		}
	}
}
