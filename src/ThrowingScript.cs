/*
 * Turns a press on swipeStartObj followed by a quick release into a thrown shuriken or bomb, and
 * runs timed spells. Each Update first starts or ends a spell from the public spell flags. It then
 * handles mouse-down, which arms the throw through a GUI-camera raycast, and mouse-up, which
 * spawns the projectile below and ahead of this object and pushes it toward a point mapped from
 * the release position. hasSwiped, swipeStartTime and swipeOrigin carry the press over to the
 * release.
 */
using UnityEngine;

public class ThrowingScript : MonoBehaviour
{
    public float throwForce;

    // Projected Finger
    public float projectedWidth;
    public float projectedHeight;

    public float spellStartTime = 0.0f;
    public float spellDuration = 0.0f;

    /// <summary>
    /// Minimum number of seconds between throws, compared against lastThrow.
    /// </summary>
    public float throwMaxFreq = 0.0f;

    public float lastThrow = 0.0f;

    public float swipeStartTime;

    public bool bombSpell = false;
    public bool kunaiSpell = false;
    public bool slowTimeSpell = false;
    public bool usingSpell = false;

    public GameObject shurikenPrefab;
    public GameObject bombPrefab;

    public GameObject projectileHolder;

    public GameObject swipeStartObj;

    public GameObject guiCamera;

    public Vector3 swipeOrigin;
    public Vector3 swipeDest;

    public Vector3 projectedLocation;

    public bool hasSwiped = false;

    void Start()
    {
        lastThrow = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (!usingSpell)
        {
            // The first frame on which any spell flag is seen true starts the timer.
            if (this.bombSpell || this.kunaiSpell || this.slowTimeSpell)
            {
                this.spellStartTime = Time.time;
                // Pushing the start later stretches slow time to 1.5 times spellDuration: with 4 s
                // it lasts until 6 s after the start.
                if (this.slowTimeSpell)
                    this.spellStartTime += this.spellDuration / 2.0f;
                this.usingSpell = true;
            }
        }

        if (usingSpell && (Time.time - this.spellStartTime) <= this.spellDuration)
        {
            if (this.bombSpell)
            {

            }
            else if (this.kunaiSpell)
            {
                // During a kunai spell the swipe is re-armed every frame, so any release whose ray
                // hits a collider other than swipeStartObj throws, with no press on the start
                // object.
                hasSwiped = true;

                swipeOrigin = new Vector3(this.transform.position.x, this.transform.position.y - 1.5f, this.transform.position.z + 1.0f);
                swipeStartTime = Time.time;

            }
            else if (this.slowTimeSpell)
            {
                Time.timeScale = 0.5f;
            } 
        }
        else // Deactivate Spells
        {
            // With no spell active this branch runs every frame, so Time.timeScale is forced back
            // to 1 on each frame.
            this.usingSpell = false;
            bombSpell = false;
            kunaiSpell = false;
            slowTimeSpell = false;
            Time.timeScale = 1.0f;
        }

        // Touch Shurikens
        if (Input.GetMouseButtonDown(0))
        {
            if (Time.timeScale != 0.0f)
            {
                Ray ray = guiCamera.camera.ScreenPointToRay(Input.mousePosition);
                Debug.DrawRay(ray.origin, ray.direction, Color.red, 1.0f);
                RaycastHit hit;

                if (Physics.Raycast(ray, out hit))
                {
                    // Only a press on swipeStartObj arms a throw; the origin is 1.5 below and 1
                    // ahead of this object.
                    if (hit.collider == swipeStartObj.collider)
                    {
                        hasSwiped = true;

                        swipeStartTime = Time.time;

                        swipeOrigin = new Vector3(this.transform.position.x, this.transform.position.y - 1.5f, this.transform.position.z + 1.0f);
                    }
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            // A slower drag, or a release with no armed press, throws nothing and leaves hasSwiped
            // as it was.
            if (hasSwiped && ((Time.time - swipeStartTime) <= .4f))
            {
                if (Time.timeScale != 0.0f)
                {
                    if ((Time.time - lastThrow) >= throwMaxFreq)
                    {
                        Ray ray = guiCamera.camera.ScreenPointToRay(Input.mousePosition);
                        Debug.DrawRay(ray.origin, ray.direction, Color.red, 1.0f);
                        RaycastHit hit;

                        if (Physics.Raycast(ray, out hit))
                        {
                            if (hit.collider == null || hit.collider != swipeStartObj.collider)
                            {
                                this.lastThrow = Time.time;
                                this.hasSwiped = false;
                                GameObject thrownObj = this.shurikenPrefab;
                                // A bomb spell is spent on one throw and clears both flags, so the
                                // next throw is a shuriken.
                                if (this.bombSpell)
                                {
                                    thrownObj = this.bombPrefab;
                                    this.bombSpell = false;
                                    this.usingSpell = false;
                                }
                                GameObject projectile = Instantiate(thrownObj, swipeOrigin, this.transform.rotation) as GameObject;
                                projectile.name = "Shuriken";

                                swipeDest = Input.mousePosition;
                                //Added Offset for center of phone
                                Vector2 swipeCenterOffset = new Vector2(Input.mousePosition.x - (Screen.width / 2), Input.mousePosition.y - (Screen.height / 2));
                                float swipeX = 1.0f;
                                float swipeY = 1.0f;

                                if (swipeCenterOffset.x < 0)
                                    swipeX = -1.0f;
                                if (swipeCenterOffset.y < 0)
                                    swipeY = -1.0f;
                                // Together these steps reduce to projectedLocation.x + offset.x *
                                // (projectedWidth / 2) / (Screen.width / 2), and likewise for y
                                // plus 1.5: on an 800-wide screen, a release at x 600 with
                                // projectedWidth 10 aims 2.5 right. A release exactly at the
                                // centre gives infinity here and 0 below.
                                Vector2 swipeMidOffset = new Vector2((Screen.width / 2) * swipeX / swipeCenterOffset.x,
                                    (Screen.height / 2) * swipeY / swipeCenterOffset.y);

                                Vector3 projectedFinger = new Vector3(((projectedWidth / 2) * swipeX / (swipeMidOffset.x))
                                    + projectedLocation.x, ((projectedHeight / 2) * swipeY / (swipeMidOffset.y))
                                    + 1.5f + projectedLocation.y, projectedLocation.z
                                    );
                                // The projectile faces the mapped point, so the forward force
                                // below sends it there; the torque about its up axis spins it.
                                projectile.transform.LookAt(projectedFinger);

                                projectile.rigidbody.AddRelativeForce(Vector3.forward * throwForce);
                                projectile.rigidbody.AddRelativeTorque(Vector3.up * 2000f);
                                projectile.rigidbody.AddRelativeTorque(0.0f, 0.0f, 0.0f);

                                projectile.transform.parent = projectileHolder.transform;
                            }

                        }
                    }
                }
            }

        }

    }
}
