/*
 * Slides a door object 17 units sideways when the scene starts and can slide it back; Start resets
 * the time scale and records the home position before opening.
 */
using UnityEngine;

public class OpeningScreenScript : MonoBehaviour {
    public bool goRight = false;

    private bool isTutorial = false;

    private Vector3 defaultPos;
    
    void Start()
    {
        Time.timeScale = 1.0f;
        defaultPos = this.transform.position;
        MoveDoor();
    }

    public void MoveDoor(bool open=true)
    {
        Vector3 dest = this.transform.position;
        if (open)
        {
            if (this.goRight)
            {
                dest.x += 17f;
            }
            else
            {
                dest.x -= 17f;
            }
        }
        else
        {
            dest = this.defaultPos;
        }

        // ignoretimescale keeps the 1.2 s tween running even while Time.timeScale is 0.
        iTween.MoveTo(this.gameObject, iTween.Hash("position", dest, "time", 1.2f, "easetype", iTween.EaseType.easeInSine, "ignoretimescale", true));
    }

    void Update()
    {
    }
}
