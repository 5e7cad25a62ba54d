/*
 * Lets the player spin a display object by dragging. A press on its collider starts rotating, each
 * dragged frame turns it by the mouse's world-space movement times rotateMulti, and release stops
 * it. Otherwise it turns slowly about y. With giveMoney set, each press also credits 200 gold
 * through Unibiller.
 */
using UnityEngine;

public class RotatableDisplayObjectScript : MonoBehaviour {

	public float rotateMulti;
	public Vector3 lastMousePos;
	public bool rotating;
	public bool giveMoney;
	public GameObject mainCamera;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetMouseButtonDown (0)) {
			Ray myRay = mainCamera.camera.ScreenPointToRay(Input.mousePosition);			
			RaycastHit hit;

			if (Physics.Raycast (myRay, out hit) && hit.collider == gameObject.collider) {
				rotating = true;
				if(giveMoney) Unibiller.CreditBalance("gold", 200);
			}
		}
		if (Input.GetMouseButtonUp(0)) {
			rotating = false;
			lastMousePos = Vector3.zero;
		}
		
		if(rotating) {
			Vector3 mouseWorldPos = mainCamera.camera.ScreenToWorldPoint(Input.mousePosition);
				
			// Vector3.zero marks "no previous sample", so the first dragged frame only records the
			// position. Example: a move of (0.1, 0.2) with rotateMulti 100 turns 20 degrees about
			// x and -10 about y.
			if(lastMousePos != Vector3.zero) {
			
				Vector3 diff = mouseWorldPos - lastMousePos;
				transform.Rotate(diff.y * rotateMulti, -diff.x*rotateMulti, 0);
			}
			
			
			lastMousePos = mouseWorldPos;
		}
		else {
			this.transform.Rotate(0, 0.07f * rotateMulti, 0);
		}
	}
}
