using UnityEngine;

//Script For The INVISIBLE RESUME Button \\
public class ResumeButtonScript : MonoBehaviour {
	
	public GameObject mainCamera;
	public GameObject pauseMenu;
	public GameObject pauseButton;
	public ResumeTimerScript resumeScript;

	private FlurryScript flurry;
	
	// Use this for initialization
	void Start () {
		if(mainCamera == null) {
			mainCamera = GameObject.Find("Main Camera");
		}
		
		resumeScript = pauseMenu.GetComponent<ResumeTimerScript>();
		flurry = GameGlobals.getFlurryScript();
	}
	
	// Update is called once per frame
	void Update () {
		//If pressed:
		if(Input.GetMouseButtonDown(0)) {
			Ray ray = mainCamera.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Physics.Raycast(ray, out hit)) {
				if(hit.collider == gameObject.collider) {
					//Call The Resume Timer Script and Tell it to Count down from 3 Seconds
					resumeScript.resume = true;
				}
			}
		}
		
		//Short-Circuit AND Operator
		// An iTween component on the parent means the pause menu is still moving, so the keys are
		// ignored until it stops.
		bool menuMoving = transform.parent.GetComponent<iTween>() != null;
		// Keys only resume when the pause button is hidden, i.e. while paused, and no resume is
		// already pending.
		if(!pauseButton.activeSelf && !resumeScript.resume && !menuMoving) {
			if( Input.GetKeyDown(KeyCode.Menu) ) {
				flurry.LogEvent("GameScene: Paused with \"Menu\" Button");
				resumeScript.resume = true;
			}
			if( Input.GetKeyDown(KeyCode.Escape) ) {
				flurry.LogEvent("GameScene: Paused with \"Back\" Button");
				resumeScript.resume = true;
			}
		}
	}
}
