/*
 * On a click that hits this object's collider, submits either the current score or the high score
 * from the global holder through PluginManager, as submitScore chooses.
 */
using UnityEngine;

public class ShowLeaderboardScript : MonoBehaviour {

	public enum SubmitScore {Score, HighScore};
	public SubmitScore submitScore;
	
	private int i;
	
	public Camera mainCamera;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Falls back to Camera.main whenever no camera is assigned, checked every frame.
		if(mainCamera == null) {
			mainCamera = Camera.main;
		}
	
		if(Input.GetMouseButtonDown(0)) {
			Ray myRay = mainCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Physics.Raycast(myRay, out hit) && hit.collider == gameObject.collider) {
				float scoreToSubmit = 0;
				if(submitScore == SubmitScore.Score) {
					scoreToSubmit = GameGlobals.GetGVH().score;
				}
				else {
					scoreToSubmit = GameGlobals.GetGVH().highScore;
				}
				PluginManager.ReturnInstance.LogInPlayGameCenterSubmitScore(scoreToSubmit);
			}
		}
	}
}
