/*
 * Controls one pooled enemy. InitZombie picks a random child body and sets HP and a move budget by
 * type, while SetPath or UpdateMoverAndGo hand it a waypoint list that MoveToPath plays with
 * iTween. CheckForCollision runs every 0.25 s and acts only while the zombie stands still. Near an
 * "AttackPlayer" object it costs lives and destroys itself; near a new "Movers" object it takes a
 * random path from that mover's PathTriggerScript and spends one move. The zombie faces the main
 * camera every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZombieScript : MonoBehaviour
{
    public SpawnPoint spawnPoint;
    public SpawnPosition spawnPos;
    public ZombieType zombieType;
    public List<Vector3> path = null;

    public Animator selfAnim;
    public EnvAnimationScript envAnimScript;
    
    public TargetLifeScript lifeScript;

    public bool moving;

    public float speed = 9;

    /// <summary>
    /// Tag lookups happen once in Start, so movers or attack objects added later are never checked.
    /// </summary>
    GameObject[] zombieMovers;
    GameObject[] attackPlayerObjects;

    /// <summary>
    /// Filled in Start before InitZombie runs; its count bounds the random body choice.
    /// </summary>
    List<Transform> children = new List<Transform>();

    public enum ZombieType
    {
        Normal,
        Suicide,
        Bonus,
        MiniBoss_Bomb,
        Harmless,
        Cant_Move
    };

    Transform currentMover;

    GameSceneScript gameScene;

    /// <summary>
    /// Moves still allowed: -1 means unlimited, since UpdateMoverAndGo only decrements positive
    /// values and only 0 stops it.
    /// </summary>
    int movesLeft = -1;

    public GameObject globalVarHolder;
    GlobalVarHolderScript gvh;
    ZombiePoolScript zombiePool;

    public delegate void ZombieDeathHandler(GameObject zombie);
    /// <summary>
    /// Static, so subscribers hear the deaths of every zombie; ZombieDeathEvent skips the call when
    /// none are attached.
    /// </summary>
    public static event ZombieDeathHandler onZombieDeath;

    // Use this for initialization
    void Start()
    {
        zombieMovers = GameObject.FindGameObjectsWithTag("Movers");
        attackPlayerObjects = GameObject.FindGameObjectsWithTag("AttackPlayer");

        InvokeRepeating("CheckForCollision", 0, 0.25f);


        gameScene = Camera.main.GetComponent<GameSceneScript>();

        foreach(Transform child in transform)
        {
            this.children.Add(child);
        }

        envAnimScript = this.gameObject.GetComponent<EnvAnimationScript>();
        lifeScript = this.gameObject.GetComponent<TargetLifeScript>();

        // Start always uses life 1.
        InitZombie(1, zombieType);

        // Start calls InitZombie before these lookups, so InitZombie must not rely on gvh or
        // zombiePool; the Suicide case reaches the level through GameGlobals instead.
        globalVarHolder = GameObject.FindGameObjectWithTag("GVH");
        gvh = globalVarHolder.GetComponent<GlobalVarHolderScript>();
        zombiePool = gvh.GetZombiePool().GetComponent<ZombiePoolScript>();
    }

    public void ZombieDeathEvent()
    {
        if (onZombieDeath != null)
            onZombieDeath(this.gameObject);
    }

    void initVisuals()
    {

    }

    /// <summary>
    /// Resets a pooled zombie: picks one random child body, restores scale and colour, sets HP and
    /// move budget by type, and clears any path and the mover it last left.
    /// </summary>
    public void InitZombie(int life = 1, ZombieType zType = ZombieType.Normal)
    {
        zombieType = zType;
        moving = false;

        TargetLifeScript lifeScript = this.transform.GetComponent<TargetLifeScript>();

        this.transform.localScale = new Vector3(1f, 1f, 1f);

        //select random child
        int selection = UnityEngine.Random.Range(0, this.children.Count);

        //turn off all children
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }

        // The index comes from the cached count, so removing children after Start could put it out
        // of range.
        Transform zombieChild = this.transform.GetChild(selection);
        zombieChild.gameObject.SetActive(true);

        selfAnim = zombieChild.GetChild(0).GetComponent<Animator>();
        ZombieAccessoriesScript accessories = zombieChild.GetComponent<ZombieAccessoriesScript>();
        // Dynamite is hidden on every reset and shown again only for MiniBoss_Bomb.
        accessories.dynamite.SetActive(false);

        switch (zType)
        {
            case ZombieType.Normal:
                movesLeft = -1;
                lifeScript.SetHP(life);
                break;
            case ZombieType.Bonus:
                movesLeft = 3;
                // Integer division runs before rounding: life 12 gives 2, and life 3 gives 0,
                // which is clamped up to 1.
                int bonusZombieLife = Mathf.Clamp(Mathf.RoundToInt(life / 5), 1, 100);
                lifeScript.SetHP(bonusZombieLife);
                break;
            case ZombieType.Suicide:
                // Level 5 gives 1, which is raised to 2 moves; level 9 gives 5; level 20 is capped
                // at 10.
                movesLeft = Mathf.Clamp((GameGlobals.GetGVH().GetLevel() - 4), 2, 10);
                lifeScript.SetHP(1);
                break;
            // MiniBoss_Bomb, Harmless and Cant_Move leave movesLeft as it was before this call.
            case ZombieType.MiniBoss_Bomb:
                lifeScript.SetHP(life * 2);
                float val = 1.8f;
                Vector3 scaleVec = new Vector3(val, val, val);
                iTween.ScaleTo(this.gameObject, scaleVec, 3.0f);

                accessories.dynamite.SetActive(true);
                break;
            case ZombieType.Harmless:
                lifeScript.SetHP(life);
                break;
            case ZombieType.Cant_Move:
                lifeScript.SetHP(life);
                break;
            default:
                break;
        }
        lifeScript.InitZombie(zType);

        ColorSetterScript colorSetter = zombieChild.GetComponent<ColorSetterScript>();
        colorSetter.ResetColor();

        this.gameObject.SetActive(true);
        // Resets walking and drops any path and mover, so the next mover met counts as new.
        selfAnim.SetBool("walk", false);
        path = null;
        currentMover = null;
    }

    public Transform GetActiveZombie()
    {
        print("GetActiveZombie");
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf)
            {
                print("GetActiveZombie: " + child.name);
                return child;
            }
        }
        return null;
    }

    public void SetPath(List<Vector3> newPath, bool startMoving = true, bool initial = false, float delay = 0)
    {
        path = newPath;
        if (startMoving)
            MoveToPath(initial, delay);
    }

    public void MoveToPath(bool initial = false, float delay = 0)
    {
        // With no path set this does nothing, and moving keeps its value.
        if (path == null)
            return;

        moving = true;

        // Prepends the current position so the iTween path starts where the zombie stands; this
        // changes the caller's list as well.
        path.Insert(0, this.transform.position);

        if (initial)
        {
            // The first move, with initial set, takes a fixed 1 s and runs even for Cant_Move.
            iTween.MoveTo(this.gameObject, iTween.Hash("name", "zombie", "time", 1.0f, "delay", delay, "onstart", "PopJump", "oncomplete", "FinishedMoving", "path", path.ToArray()));
        }
        else
        {
            if (zombieType == ZombieType.Cant_Move)
                return;

            print("Moving (" + zombieType + ")");
            // Later moves go at the set speed, with one of six easings picked at random.
            iTween.EaseType[] types = { iTween.EaseType.easeInOutCubic, iTween.EaseType.easeInOutSine, iTween.EaseType.easeInOutBounce, 
                                    iTween.EaseType.easeInOutQuart, iTween.EaseType.easeInOutExpo, iTween.EaseType.linear};

            int myRand = UnityEngine.Random.Range(0, types.Length);
            iTween.EaseType myType = types[myRand];

            iTween.MoveTo(this.gameObject, iTween.Hash("name", "zombie", "speed", speed, "path", path.ToArray(),
                    "delay", delay, "oncomplete", "FinishedMoving", "onstart", "PopJump", "easetype", myType));
        }
    }

    /// <summary>
    /// iTween calls this method and FinishedMoving by name through the onstart and oncomplete keys,
    /// so renaming them breaks the link.
    /// </summary>
    private void PopJump()
    {
        selfAnim.SetBool("pop", true);
        selfAnim.SetBool("walk", true);
    }

    private void StartWalking()
    {
        selfAnim.SetBool("walk", true);
    }

    private void FinishedMoving()
    {
        moving = false;
        path = null;
        selfAnim.SetBool("walk", false);
    }

    private void CheckForCollision()
    {
        // Player
        foreach (GameObject g in attackPlayerObjects)
        {
            // Within 3 units of an attack object, a MiniBoss_Bomb costs 3 lives and any other type
            // costs 1, and then the target is destroyed.
            if (Vector3.Distance(this.transform.position, g.transform.position) < 3 && !moving)
            {
                if (zombieType == ZombieType.MiniBoss_Bomb)
                    gameScene.LoseLife(3);
                else
                    gameScene.LoseLife(1);
                TargetLifeScript lifeScript = this.transform.GetComponent<TargetLifeScript>();
                lifeScript.DestroyTarget();

            }
        }

        foreach (GameObject g in zombieMovers)
        {
            if (Vector3.Distance(this.transform.position, g.transform.position) < 5 && !moving)
            {
                // A zombie that is out of moves is destroyed at the next mover it stops near.
                if (movesLeft == 0)
                {
                    TargetLifeScript lifeScript = this.transform.GetComponent<TargetLifeScript>();
                    lifeScript.DestroyTarget();
                    return;
                }

                // The mover last used is skipped, so standing near it again starts no new path;
                // InitZombie clears it, so after a reset any mover counts.
                if (currentMover == null)
                {
                    UpdateMoverAndGo(g.transform);
                }
                else if (g.transform != currentMover)
                {
                    UpdateMoverAndGo(g.transform);
                }
            }
        }
    }

    public void UpdateMoverAndGo(Transform mover)
    {
        // A Bonus zombie starts with 3, so it takes three new paths from movers, and stopping near
        // a fourth destroys it.
        if (movesLeft > 0)
            movesLeft -= 1;
        else if (movesLeft == 0)
        {
            print("No Moves Left! Returning out of UpdateMoverAndGo...");
            return;
        }

        currentMover = mover;
        PathTriggerScript ptScript = currentMover.GetComponent<PathTriggerScript>();
        if (zombieType != ZombieType.Harmless)
            path = ptScript.GetRandomPath(PathTriggerScript.PathType.All);
        else
            path = ptScript.GetRandomPath(PathTriggerScript.PathType.DontAttackPlayer);

        MoveToPath();
    }

    void OnDrawGizmos()
    {
        // Editor-only drawing: a red 3-unit sphere marks a MiniBoss_Bomb, and yellow lines trace
        // the remaining path from the current position.
        if (zombieType == ZombieType.MiniBoss_Bomb)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(transform.position, 3f);
        }

        Gizmos.color = Color.yellow;
        if (path == null)
            return;
        if (path.Count == 0)
            return;
        Gizmos.DrawLine(transform.position, path[0]);
        for (int i = 0; i < path.Count; i++)
        {
            if (i + 1 < path.Count)
            {
                Gizmos.DrawLine(path[i], path[i + 1]);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Turns the whole object toward the main camera every frame, billboard style.
        transform.LookAt(Camera.main.transform.position);
    }

    public enum SpawnPoint
    {
        Doors,
        TrapDoor,
        BackDeckLeft,
        BackDeckRight,
        MidCannon,
        ForwardCannon
    };

    public enum SpawnPosition
    {
        Left,
        Right
    }
}
