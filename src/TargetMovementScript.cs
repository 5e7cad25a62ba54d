/*
 * Moves a target in a repeating cycle between a hidden sleep position and its starting position.
 * When the target is down and nothing is pending, it records the time and sets the shared popup
 * flag. delay seconds later it starts rising, stays up for popupDuration times a random factor,
 * and then sinks again. Rising and sinking are per-frame Lerp steps that end once the position
 * matches the goal. Targets with a walk direction also walk walkDist out on every other popup and
 * back on the next, and they stay up until the walk ends; the Animator's pop, hit and walk bools
 * follow this state.
 */
using UnityEngine;

public class TargetMovementScript : MonoBehaviour {

    public bool isSuicideZombie = false;
    public float lastPopupToggle;
    public float zPopDist;
    public float xPopDist;
    public float moveInc;
    public float popupDuration = 6;
    public float delay = 1;             //how much time between a popup "signal" and actually up
    public float go;
    public float yPopDist = 10;
    public float walkDist;
    public float walkSpeed;
    private float random;   // this up period's factor of popupDuration

    public Vector3 originPos;
    public Vector3 originSleep;

    public bool pop = false;
    public bool sleep = false;
    public bool manReset = false;
    public bool isUp = false;
    public bool willGo = false;
    public bool hit;
    public bool walkLeft;
    public bool walkRight;
    public bool walkForward;
    public bool walking = false;
    public bool walkedToggle = false;

    public Animator selfAnim;
    public EnvAnimationScript envAnimScript;
    public TargetLifeScript lifeScript;
    
	void Start () {
        // The up position is wherever the object stands when Start runs.
        originPos = transform.position;
        // Sleep position is the origin less the pop distances, where the object starts.
        originSleep = transform.position - Vector3.right * xPopDist + Vector3.down * yPopDist - Vector3.forward * zPopDist;
        isUp = false;
        // Moves the object down to its sleep position, where it stays hidden until the first
        // popup.
        transform.Translate(  - xPopDist, - yPopDist,  - zPopDist);
        lastPopupToggle += Random.Range( - 1, 2);
        selfAnim = transform.GetChild(0).GetChild(0).GetComponent<Animator>();
        selfAnim.SetBool("pop", false);
        envAnimScript = gameObject.GetComponent<EnvAnimationScript>();
        lifeScript = gameObject.GetComponent<TargetLifeScript>();
	}
    void Update() {
        // manReset forces an immediate descent; with isUp cleared, the scheduling check further
        // down arms the next popup in the same frame unless one is already pending.
        if (manReset){
            manReset = false;
            lastPopupToggle = Time.time + 2;
            pop = false;
            sleep = true;
            isUp = false;
        }
        // Vector3 equality in Unity is approximate, so these checks end a Lerp once the target is
        // within a tiny distance of its goal.
        if (pop && transform.position == originPos){
            pop = false;
        }
        if (sleep && transform.position == originSleep){
            sleep = false;
        }
        // While walking sideways x is free, so rising or sinking ends as soon as y and z reach the
        // goal.
        if (walkLeft || walkRight){
            if (pop){
                if (transform.position == new Vector3(transform.position.x, originPos.y, originPos.z)){
                    pop = false;
                }
            }
        }
        if (walkLeft || walkRight){
            if (sleep){
                if (transform.position == new Vector3(transform.position.x, originSleep.y, originSleep.z)){
                    sleep = false;
                }
            }
        }
        if (pop){
            float xWalking = originPos.x;   // if not walking, set to this X
            if (walking){
                xWalking = transform.position.x;    // if walking, don't change X DEPRECIATED (BC OF FORWARD LEFT RIGHT)
            }
            // Each frame covers moveInc × deltaTime of the remaining distance: moveInc 5 at 60
            // frames a second is about 8 percent, and a factor of 1 or more snaps straight to the
            // goal.
            transform.position = Vector3.Lerp(transform.position, new Vector3(xWalking, originPos.y, originPos.z), moveInc * Time.deltaTime);
        }
        if (sleep){
            // Sideways walkers sink where they stand, while other targets also slide back to the
            // sleep x.
            float xWalking = transform.position.x;
            if (!walkLeft && !walkRight){       //if not walking, then sleep in pos
                xWalking = originSleep.x;
            }
            transform.position = Vector3.Lerp(transform.position, new Vector3(xWalking, originSleep.y, originSleep.z), moveInc * Time.deltaTime);
        }
        // hit is raised from outside and lasts one frame: the Animator's hit bool is true for that
        // frame and false on the next.
        if (hit){
            selfAnim.SetBool("hit", true);
            // Hitting a suicide zombie costs the player a life through the GameSceneScript on the
            // main camera.
            if (isSuicideZombie) {
                GameSceneScript gs = Camera.main.gameObject.GetComponent<GameSceneScript>();
                if (gs) {
                    gs.LoseLife();
                }
                else {
                    Debug.LogError("Can't find GameSceneScript on MainCamera");
                }
            }
            hit = false;
        }
        else{
            selfAnim.SetBool("hit", false);
        }
        #region walking
        if (walking){
            selfAnim.SetBool("walk", true);
            if (walkLeft){
                // When walkedToggle is true the target walks out to walkDist from the origin, and
                // when false it walks back; each leg ends within 1 unit of its goal because Lerp
                // only approaches it. Example: with origin x 0 and walkDist 10, walking left stops
                // once x is -9 or less.
                if (walkedToggle){
                    transform.position = Vector3.Lerp(transform.position, new Vector3(originPos.x - walkDist, originPos.y, originPos.z), walkSpeed * Time.deltaTime);
                    if (transform.position.x <= originPos.x - walkDist + 1){        // + 1 for buffer
                        walking = false;
                    }
                }
                else{
                    transform.position = Vector3.Lerp(transform.position, new Vector3(originPos.x, originPos.y, originPos.z), walkSpeed * Time.deltaTime);
                    if (transform.position.x >= originPos.x - 1){        // - 1 for buffer
                        walking = false;
                    }
                }
            }
            else if (walkRight){
                if (walkedToggle){
                    transform.position = Vector3.Lerp(transform.position, new Vector3(originPos.x + walkDist, originPos.y, originPos.z), walkSpeed * Time.deltaTime);
                    if (transform.position.x >= originPos.x + walkDist - 1){        // - 1 for buffer
                        walking = false;
                    }
                }
                else{
                    transform.position = Vector3.Lerp(transform.position, new Vector3(originPos.x, originPos.y, originPos.z), walkSpeed * Time.deltaTime);
                    if (transform.position.x <= originPos.x + 1){        // + 1 for buffer
                        walking = false;
                    }
                }
            }
            else if (walkForward){
                if (walkedToggle){
                    transform.position = Vector3.Lerp(transform.position, new Vector3(originPos.x, originPos.y, originPos.z - walkDist), walkSpeed * Time.deltaTime);
                    if (transform.position.z <= originPos.z - walkDist + 1){        //<= since decreasing
                        walking = false;
                    }
                }
                else{
                    transform.position = Vector3.Lerp(transform.position, new Vector3(originPos.x, originPos.y, originPos.z), walkSpeed * Time.deltaTime);
                    if (transform.position.z >= originPos.z - 1){        // >= since increasing
                        walking = false;
                    }
                }
            }
        }
        else {
            selfAnim.SetBool("walk", false);
        }
        #endregion
        // Example: popupDuration 6 and a factor of 2 keep the target up for 12 seconds; a walk
        // still under way holds it up longer.
        if (isUp && (Time.time - lastPopupToggle >= popupDuration * random) && !walking){
            lastPopupToggle = Time.time;
            pop = false;
            sleep = true;
            isUp = false;
            selfAnim.SetBool("pop", false);
            envAnimScript.objPop = false;
        }
        // Arms the next popup: go marks the moment, and envAnimScript.objPop stays true from here
        // until the target is sent down.
        if (!isUp && !willGo){
            go = Time.time;     // just set it, then goes down there
            willGo = true;
            envAnimScript.objPop = true;
        }
        // lastPopupToggle restarts here, so the up time is counted from the moment rising begins.
        if((Time.time - go >= delay) && willGo){
            lastPopupToggle = Time.time;
            // Each up period lasts 0.5 to 4 times popupDuration, rolled once as it starts.
            random = Random.Range(0.5f, 4f);
            pop = true;
            sleep = false;
            isUp = true;
            selfAnim.SetBool("pop", true);
            willGo = false;
            if (walkLeft || walkRight || walkForward){
                walking = true;
            }
            
            // Flipped on every popup, so a walking target alternates between walking out and
            // walking back.
            if (walkedToggle){
                walkedToggle = false;
            }
            else if(!walkedToggle) {
                walkedToggle = true;
            }
        }
    }


}
