/*
 * Stops game time while paused is true; once paused is false, setting doUnPause restores normal
 * speed a single time.
 */
using UnityEngine;

public class PauseHandlerScript : MonoBehaviour {

    public bool paused;
    public bool doUnPause;
	void Start () {
	}
	
    // Update is called once per frame
    void Update() {
        if (paused) {
            Time.timeScale = 0.0f;
        }
        else if (doUnPause) {
            Time.timeScale = 1f;
            doUnPause = false;
        }
    }
}
