/*
 * Gives a button a pressed look and logs an optional analytics event. A click that hits the
 * collider logs the event and shrinks the button. The start scale comes back on release, or while
 * the button is held and the ray hits some other collider.
 */
using UnityEngine;

public class ButtonEffectScript : MonoBehaviour {

	public bool enlarge = true;
	
	public Vector3 startScale;
	public GameObject mainCamera;
	public string flurryLogEvent;
	
	private FlurryScript flurry;

	// Use this for initialization
	void Start () {
		if(mainCamera == null) {
			mainCamera = GameObject.FindGameObjectWithTag("GUICam");
		}
		// The scale is captured once in Start, so any later scale change is replaced by this value
		// on release.
		startScale = transform.localScale;
		flurry = GameGlobals.getFlurryScript();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)) {
			Ray ray = mainCamera.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Physics.Raycast(ray, out hit)) {
				if(hit.collider == gameObject.collider) {
					// An empty event name skips logging.
					if(flurryLogEvent != string.Empty) {
						GameGlobals.getFlurryScript().LogEvent(flurryLogEvent);	
					}
					PressBack();
				}
			}
		}
		else if(Input.GetMouseButtonUp(0)) {
			{
				transform.localScale = startScale;
			}
		}
		else if(Input.GetMouseButton(0)) {
			Ray ray = mainCamera.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Physics.Raycast(ray, out hit)) {
				if(hit.collider != gameObject.collider) {
					transform.localScale = startScale;
				}
			}
		}
	}
	
	public void PressBack() {
		if(enlarge) {
			// The button shrinks by dividing by 1.2, so a scale of 1.2 becomes 1.
			transform.localScale = startScale / 1.2f;
		}
	}
}
