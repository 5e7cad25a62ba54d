/*
 * Resumes the game after a request. When resume is set while the pause handler reports paused, the
 * pause menu is tweened away, the fader fades out and the request is cleared. When the tween ends,
 * ResumeGame clears paused, sets the timescale to 1, moves this object back to its Start position
 * and shows the pause button again.
 */
using UnityEngine;

public class ResumeTimerScript : MonoBehaviour {
	public bool resume;
	public float pauseMenuPos;
	
	public float timer;
	public float startTime = 3;
	public float resumeTime;
	
	private Vector3 defaultPos;
	
	public GameObject mainCamera;
	public GameObject gameScene;
	public GameObject pauseMenu;
	public GameObject pauseDisplay;
	public GameObject pauseButton;
	public Transform pauseFader;
	public PauseHandlerScript pauseHandlerScript;
	public tk2dTextMesh pauseText;
	
	double lastInterval;
	
	// Use this for initialization
	void Start () {
		if(mainCamera == null) {
			mainCamera = GameObject.Find("Main Camera");
		}
		
		pauseHandlerScript = gameScene.GetComponent<PauseHandlerScript>();
		
		pauseText = pauseDisplay.GetComponent<tk2dTextMesh>();
		defaultPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		// A request made while the game is not paused stays set until the next pause.
		if(resume && pauseHandlerScript.paused) {
			Vector3 movementVector = new Vector3(0, -5, pauseMenu.transform.position.z);
			// ignoretimescale lets this tween run at the paused timescale. The oncomplete callback
			// goes to pauseMenu, so this script has to sit on that object for ResumeGame to run.
			iTween.MoveTo(pauseMenu, iTween.Hash(
				"position", movementVector,
				"easetype", iTween.EaseType.easeInBack,
				"time", 0.5f,
				"oncomplete", "ResumeGame",
				"ignoretimescale", true));
			
			//Call Texture to come to front
			PauseFadeInScript script = pauseFader.GetComponent<PauseFadeInScript>();
			script.FadeOut();
			
			resume = false;
		}
	}
	
	private void MoveToDefaultPos() {
		transform.position = defaultPos;
	}
	
	private void ResumeGame() {
		pauseHandlerScript.paused = false;
		Time.timeScale = 1;
		
		MoveToDefaultPos();
		
		pauseButton.SetActive(true);
	}
}
