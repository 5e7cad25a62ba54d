/*
 * Pauses the game from the on-screen button, the Menu key or the Escape key, and logs an analytics
 * event for each. Pause plays the sound and flips the pause handler's flag. When pausing, it also
 * tweens the pause menu in, fades in the fader and deactivates this button.
 */
using UnityEngine;

//Script For The VISIBLE PAUSE Button \\

public class PauseButtonScript : MonoBehaviour {
	
	public GameObject pauseMenu;
	public float pauseMenuPos;
	
	public GameObject mainCamera;
	public GameObject gameScene;
	public Transform pauseFader;
	public PauseHandlerScript pauseHandlerScript;

	private FlurryScript flurry;
	
	// Use this for initialization
	void Start () {
		if(mainCamera == null) {
			mainCamera = GameObject.Find("Main Camera");
		}
		
		pauseHandlerScript = gameScene.GetComponent<PauseHandlerScript>();
		flurry = GameGlobals.getFlurryScript();
	}
	
	// Update is called once per frame
	void Update () {
		//If pressed:
		if(Input.GetMouseButtonDown(0)) {
			Ray ray = mainCamera.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Physics.Raycast(ray, out hit)) {
				// A click is ignored while the timescale is zero.
				if(hit.collider == gameObject.collider && Time.timeScale != 0) {
					Pause();
					flurry.LogEvent("GameScene: Pause Button");
				}
			}
		}
		// The keys count only while this object is active.
		if( Input.GetKeyDown(KeyCode.Menu) && gameObject.activeSelf ) {
			flurry.LogEvent("GameScene: Paused with \"Menu\" Button");
			Pause();
		}
		if( Input.GetKeyDown(KeyCode.Escape) && gameObject.activeSelf ) {
			flurry.LogEvent("GameScene: Paused with \"Back\" Button");
			Pause();
		}
	}
	
	private void Pause() {
		audio.Play();
		
		// Unpausing only sets the handler's flags, and the menu is not moved here.
		if(pauseHandlerScript.paused) {
			pauseHandlerScript.paused = false;
			pauseHandlerScript.doUnPause = true;
		} else {
			pauseHandlerScript.paused = true;
			
			Vector3 movementVector = new Vector3(0, 15, pauseMenu.transform.position.z);
			// ignoretimescale lets this tween run even when the timescale is zero.
			iTween.MoveTo(pauseMenu, iTween.Hash("time", 0.6f,
				"easetype", iTween.EaseType.easeOutBack,
				"position", movementVector,
				"ignoretimescale", true));
			
			//Bring Fader to Front
			PauseFadeInScript script = pauseFader.GetComponent<PauseFadeInScript>();
			script.FadeIn();
			
			gameObject.SetActive( false );
		}
	}
}
