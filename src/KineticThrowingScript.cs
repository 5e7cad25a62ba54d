/*
 * Turns a press and release of the pointer into a thrown projectile. A press calls SwipeStart,
 * which moves the shooter under the pointer and raycasts through the GUI camera; only a press on
 * the swipe starting area's collider sets swiping. A later release calls SwipeFinish if the game
 * is not paused and not on cooldown. SwipeFinish aims the shooter, spawns the chosen weapon at the
 * shooter base and pushes it harder the sooner the release follows the press. It then starts the
 * cooldown and raises onShootEvent. A weapon chosen through setWeapon is used for one throw only,
 * after which weaponType goes back to Shuriken.
 */
using UnityEngine;

public class KineticThrowingScript : MonoBehaviour {

    public float throwForce = 400f;				// Base velocity of Projectiles
    public float cooldownLength = 1;
    private bool onCooldown = false;
    public Transform shooter;
    public Vector3 swipeOrigin = new Vector3();
    public GameObject topLeft;
    public GameObject topRight;
    public GameObject bottomLeft;
    public GameObject bottomRight;
    public GameObject guiCamera;						//You need to determine which camera is the GUICamera in inspector
    public GameObject swipeStartingArea;				//link to a plane that is on the bottom most third of the screen
    public GameObject projectileHolder;					//holds the projectiles in heirarchy
    public GameObject shurikenPrefab;
    public GameObject kunaiPrefab;
    public GameObject bombPrefab;
    private Vector3 swipingExitPoint;
    public GameSceneScript.SpellType weaponType;
    public float lastThrow;
    public float timeScreenTouched;
	private bool swiping = false;
	private bool inSwipingArea = false;
	private GameSceneScript gameScene;
	private GlobalVarHolderScript globalVarScript;
	public GameObject globalVarHolder;

    // DELEGATES
    public delegate void ShootEventHandler();
    /// <summary>
    /// Static, so it is shared by every instance; subscribers are called after each throw, once the
    /// projectile has been spawned and pushed.
    /// </summary>
    public static event ShootEventHandler onShootEvent;

    /// <summary>
    /// Treats a time scale of exactly zero as paused, which is the value PauseHandlerScript sets.
    /// </summary>
    bool NotPaused() {
        return !(Time.timeScale == 0);
    }
    /// <summary>
    /// Relies on gameScene, which Start fills from this GameObject, so calling this before Start
    /// has run fails.
    /// </summary>
    public void setWeapon(GameSceneScript.SpellType type) {
        weaponType = type;
        gameScene.activateWeapon(type);
    }
    /// <summary>
    /// Maps x linearly from min..max onto a..b without clamping; for example scale(0.2125, 0.025,
    /// 0.4, 2, 0.5) gives 1.25, and an x below min lands beyond a.
    /// </summary>
    float scale(float x, float min, float max, float a, float b) {
        return (b - a) * (x - min) / (max - min) + a;
    }
    /// <summary>
    /// Missing inspector links are only logged, so a later swipe can still fail on them;
    /// globalVarHolder is always replaced by the object tagged GVH.
    /// </summary>
    void Start() {
		gameScene = GetComponent<GameSceneScript>();
        globalVarHolder = GameObject.FindGameObjectWithTag("GVH");
        globalVarScript = globalVarHolder.GetComponent<GlobalVarHolderScript>();
        if (!guiCamera)
            Debug.LogError("GuiCamera not linked to KineticThrowingScript");
		if(!swipeStartingArea)
			Debug.LogError("SwipeStartingArea not linked to KineticThrowingScript");
		if(!shurikenPrefab)
			Debug.LogError("ShurikenPrefab not linked to KineticThrowingScript");
		if(!projectileHolder)
			Debug.LogError("ProjectileHolder not linked to KineticThrowingScript");
        
        // Places swipeOrigin 1.5 units below and 1 unit ahead of this object in world space.
        swipeOrigin.Set(transform.position.x, transform.position.y - 1.5f, transform.position.z + 1);
    }
    public bool isSwiping() {
        return swiping;
    }

    void SwipeStart() {
        Vector3 point = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1f);
        Vector3 fromScreenPt = Camera.main.ScreenToWorldPoint(point);
        // The shooter goes to the world point one unit in front of the main camera under the
        // pointer, moved half a unit down and 0.2 along world z.
        Vector3 offSet = new Vector3(0, -.5f, .2f);
        fromScreenPt += offSet;
        shooter.position = fromScreenPt;
        Ray ray = guiCamera.camera.ScreenPointToRay(Input.mousePosition);
        Debug.DrawRay(ray.origin, ray.direction, Color.red, 1);   //Debug
        RaycastHit hit;
        // Cleared before the raycast so that a press outside the swipe area, or one that hits
        // nothing, cannot lead to a throw.
        swiping = false;
        if (Physics.Raycast(ray, out hit)) {
            if (hit.collider == swipeStartingArea.collider) {
                timeScreenTouched = Time.time;
                swiping = true;
				inSwipingArea = true;
            }
        }
    }
	
	void SwipeFinish(){

        // Aims at the world point three units in front of the main camera under the release point,
        // nudged slightly down.
        Vector3 point = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 3);
        Vector3 targetScreenPt = Camera.main.ScreenToWorldPoint(point);
        Vector3 offSet = new Vector3(0, -.45f, 0);
        targetScreenPt += offSet;
        shooter.LookAt(targetScreenPt);
        lastThrow = Time.time;
        swiping = false;
        // The shuriken prefab is fetched again on every throw, so whatever is equipped replaces
        // the inspector value.
        shurikenPrefab = globalVarScript.GetEquippedShuriken();
        GameObject shuriken;
        // Any weapon type without a case below throws the shuriken.
        GameObject weaponPrefab = shurikenPrefab;
        switch (weaponType) {
            case GameSceneScript.SpellType.Shuriken:
                weaponPrefab = shurikenPrefab;
                break;
            case GameSceneScript.SpellType.Bomb:
                weaponPrefab = bombPrefab;
                break;
            case GameSceneScript.SpellType.Kunai:
                weaponPrefab = kunaiPrefab;
                break;
        }
        ShooterScript shooterScript = shooter.GetComponent<ShooterScript>();
        Transform shooterBase = shooterScript.GetShooterBase();
        shuriken = Instantiate(weaponPrefab, shooterBase.position, shooterBase.rotation) as GameObject;

        Vector3 throwVector = Vector3.forward;
        if (weaponType != GameSceneScript.SpellType.Kunai) {
            float power = throwForce;
            if (weaponType == GameSceneScript.SpellType.Bomb) {
                power *= 0.5f;
            }
            // The multiplier is 2 for a release 0.025 s after the press and 0.5 at 0.4 s, and it
            // never drops below 0.5; a quicker release goes slightly above 2. Example: with
            // throwForce 400 and a 0.2125 s hold, the push is 400 × 1.25 = 500 forward, while a
            // bomb starts from half the base, giving 250.
            throwVector = Vector3.forward * (power * Mathf.Max(scale((Time.time - timeScreenTouched), 0.025f, 0.4f, 2f, 0.5f), 0.5f));
        }
        else {
            // A kunai ignores hold time and gets a fixed forward force with no lift.
            throwVector = Vector3.forward * 500;
        }
        shuriken.rigidbody.AddRelativeForce(throwVector);
        if (weaponType != GameSceneScript.SpellType.Kunai)
            shuriken.rigidbody.AddRelativeForce(0, (throwVector.z / 9.0f), 0);
        FlurryScript flurry = GameGlobals.getFlurryScript();
        if (flurry) {
            flurry.LogEvent("GameScene: Throwing " + shuriken.name);
        }

        weaponType = GameSceneScript.SpellType.Shuriken;
        shuriken.rigidbody.AddRelativeTorque(Vector3.up * 2000);  //spin
        shuriken.rigidbody.AddRelativeTorque(0, 0, 0);                      //set how it'll spin...
        shuriken.transform.parent = projectileHolder.transform;
        // While on cooldown, releases are ignored; swiping stays true until the next press, so that
        // press decides whether its release throws.
        onCooldown = true;
        // ResetCooldown is called by name after cooldownLength seconds, so renaming that method
        // stops the cooldown from ever ending.
        Invoke("ResetCooldown", cooldownLength);
        if (onShootEvent != null)
            onShootEvent();
    }
    void ResetCooldown() {
        onCooldown = false;
    }
	void Update(){
		if(Input.GetMouseButtonDown(0) && NotPaused()){
			SwipeStart();
		}
        else if (swiping && Input.GetMouseButtonUp(0) && NotPaused() && !onCooldown) {
            SwipeFinish();
		}
	}

    /// <summary>
    /// Acts once per swipe. SwipeStart sets inSwipingArea, and this clears it the first time the
    /// pointer is found off the swipe area; a ray that hits nothing also counts. It then stores the
    /// world point five units deep under the pointer and moves the object named Cube1 there.
    /// </summary>
    void hasSwipeLeft() {
        Ray ray = guiCamera.camera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        Physics.Raycast(ray, out hit);
        if (!(hit.collider == swipeStartingArea.collider) && inSwipingArea) {       //they move off the touch panel (inSwipingArea)
            //get the position from where they leave
            inSwipingArea = false;
            Vector3 point = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 5f);
            swipingExitPoint = Camera.main.ScreenToWorldPoint(point);
            Transform exitMarker = GameObject.Find("Cube1").transform;
            exitMarker.position = swipingExitPoint;
        }
    }
}
