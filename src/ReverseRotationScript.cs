/*
 * Negates the Euler angles of the first child's first child once when time freezes and once more
 * when it resumes; oneSwitch records that the paused flip has been made.
 */
using UnityEngine;

public class ReverseRotationScript : MonoBehaviour {

    public bool oneSwitch = false;
	void Start () {
	
	}
	
	void LateUpdate () {
        if (Time.timeScale != 0.0f) {
            if (oneSwitch) {
                transform.GetChild(0).GetChild(0).eulerAngles *= -1;
            }
            oneSwitch = false;
        }
        else { //Time.timeScale == 0
            if (!oneSwitch) {
                transform.GetChild(0).GetChild(0).eulerAngles *= -1;
                oneSwitch = true;
            }
        }
	}
}
