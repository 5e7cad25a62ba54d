/*
 * Drives a thrown weapon after launch. On a collision or trigger it damages objects with the
 * target tag, explodes cannonballs and, for bombs, damages every target collider within expRadius;
 * a hit on a non-target resets the "Miss" achievement entries. Once a non-kunai weapon hits,
 * killSelf and hitTime mark it and the next Update destroys it, while kunai are never flagged. The
 * "GVH" holder found in Start supplies the achievement data, and GameGlobals supplies the sound
 * player.
 */
using UnityEngine;

public class ThrownObjScript : MonoBehaviour
{
    public GameSceneScript.SpellType weaponType;
    public GameObject globalVarHolder;

    //Prefabs
    public GameObject explosionSprite;
    public Transform ShurikenHitPrefab;

    public string targetTag = "target";

    public float spawnTime = 0.0f;
    public float speedUpDelay = 0.0f;
    public float speedUpMulti = 0.0f;
    public float expRadius = 0.0f;

    public float hitTime = 0.0f;

    public bool hasInc = false;
    public bool killSelf = false;

    public TargetLifeScript targetLifeScript;
    public GlobalVarHolderScript globalVarScript;

    public AudioClip bombNoise;

    private SoundPlayerScript soundPlayer;

    void Start()
    {
        globalVarHolder = GameObject.FindGameObjectWithTag("GVH");
        globalVarScript = globalVarHolder.GetComponent<GlobalVarHolderScript>();
        this.spawnTime = Time.time;
        // IgnoreLayerCollision applies to the whole scene, not just this object: no collisions
        // between this layer and layer 8.
        Physics.IgnoreLayerCollision(this.gameObject.layer, 8);

        soundPlayer = GameGlobals.GetSoundPlayer();
        soundPlayer.PlaySound(soundPlayer.aShurikenThrow, 1.0f, 1.0f);
    }

    void Update()
    {
        if (this.weaponType == GameSceneScript.SpellType.Kunai)
        {
        }

        if (this.killSelf)
        {
            // hitTime is set to Time.time together with killSelf, so this holds on the first
            // Update after the hit.
            if ((Time.time - this.hitTime) >= 0.0f)
            {
                Destroy(this.gameObject);
            }
        }


        // hasInc becomes true once speedUpDelay seconds have passed since spawnTime, and it stays
        // true.
        if (!hasInc)
        {
            if ((Time.time - this.spawnTime) >= this.speedUpDelay)
            {
                hasInc = true;
            }
        }
    }

    void OnCollisionEnter(Collision col)
    {
        // This guard stops a second hit from counting between the hit and the destroy on the next
        // Update.
        if (!this.killSelf)
        {
            if (col.transform.CompareTag(this.targetTag))
            {
                // isAlive is cleared before DamageTarget is called, and a direct collision does 1
                // damage whatever the weapon.
                this.targetLifeScript = col.transform.GetComponent<TargetLifeScript>();
                if (this.targetLifeScript)
                {
                    this.targetLifeScript.isAlive = false;
                    this.targetLifeScript.DamageTarget(1);

                    Debug.Log("ASJKFALDFJ" + col.transform);

                    Instantiate(ShurikenHitPrefab, transform.position, ShurikenHitPrefab.rotation);

                    soundPlayer.PlaySound(soundPlayer.aWeaponHitZombie, 0.5f, 0.2f);
                }
            }
            else //not zombie
            {
                // Hitting anything not tagged as a target writes "0" into slot 0 of each
                // achievement whose slot 2 contains "Miss".
                AchievementHandlerScript achMan = globalVarHolder.GetComponent<AchievementHandlerScript>();

                if (achMan.achv1Data[2].Contains("Miss"))
                {
                    achMan.achv1Data[0] = "0";
                }

                if (achMan.achv2Data[2].Contains("Miss"))
                {
                    achMan.achv2Data[0] = "0";
                }

                if (achMan.achv3Data[2].Contains("Miss"))
                {
                    achMan.achv3Data[0] = "0";                
                }
                
                soundPlayer.PlaySound(soundPlayer.aWeaponHitWall, 0.2f, 0.2f);
            }

            switch (this.weaponType)
            {
                case GameSceneScript.SpellType.Bomb:
                    // A bomb explodes wherever it lands; a cannonball it touches is also exploded
                    // directly.
                    BombExplode();
                    if (col.transform.CompareTag("CannonBall"))
                    {
                        CannonBallController cbController = col.transform.GetComponent<CannonBallController>();
                        cbController.Explode(true);
                        Instantiate(ShurikenHitPrefab, transform.position, ShurikenHitPrefab.rotation);
                    }
                    break;
                case GameSceneScript.SpellType.Shuriken:
                    if (col.transform.CompareTag("CannonBall"))
                    {
                        
                        killSelf = true;
                        CannonBallController cbController = col.transform.GetComponent<CannonBallController>();
                        cbController.Explode(true);
                        Instantiate(ShurikenHitPrefab, transform.position, ShurikenHitPrefab.rotation);

                        soundPlayer.PlaySound(soundPlayer.aWeaponHitMetal, 1.0f, 1.0f);
                    }
                    
                    break;
                case GameSceneScript.SpellType.Kunai:
                    
                    break;
                default:
                    break;
            }


            // Bombs stay solid and visible until destroyed. Other non-kunai weapons are frozen at
            // once and lose their collider, first child and trail, so nothing more registers
            // before the next Update removes them. Kunai keep moving.
            if (this.weaponType == GameSceneScript.SpellType.Bomb)
            {
                this.killSelf = true;
                this.hitTime = Time.time;
            }
            else if (this.weaponType == GameSceneScript.SpellType.Kunai)
            {

            }
            else
            {
                this.killSelf = true;
                this.hitTime = Time.time;
                this.collider.enabled = false;
                this.rigidbody.isKinematic = true;
                // Needs at least one child and a TrailRenderer on this object, or these lines
                // throw.
                this.transform.GetChild(0).gameObject.SetActive(false);
                this.GetComponent<TrailRenderer>().enabled = false;
            }

        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (!this.killSelf)
        {
            if (other.transform.CompareTag(this.targetTag))
            {
                this.targetLifeScript = other.transform.GetComponent<TargetLifeScript>();
                if (this.targetLifeScript)
                {
                    this.targetLifeScript.isAlive = false;
                    // Trigger hits use GameGlobals.knifeDamage instead of the fixed 1 used for
                    // collisions.
                    this.targetLifeScript.DamageTarget(GameGlobals.knifeDamage);
                    Instantiate(ShurikenHitPrefab, transform.position, ShurikenHitPrefab.rotation);
                }
            }
        }

        // Kunai explode cannonballs even after killSelf, because this check sits outside the
        // guard.
        if (this.weaponType == GameSceneScript.SpellType.Kunai)
        {
            if (other.transform.CompareTag("CannonBall"))
            {
                CannonBallController cbController = other.transform.GetComponent<CannonBallController>();
                cbController.Explode(true);
                Instantiate(ShurikenHitPrefab, transform.position, ShurikenHitPrefab.rotation);
            }
        }
    }

    void BombExplode()
    {
        // Clear Area
        Collider[] col;
        Vector3 explodePos = this.transform.position;

        soundPlayer.PlaySound(soundPlayer.aBomb, 1.0f, 1.0f);
        
        // Non-target colliders inside the radius (the bomb's own, walls, floor) reset the "Miss"
        // achievements only while no target is hit: not after a direct hit or once the blast
        // has reached one.
        col = Physics.OverlapSphere(explodePos, expRadius);

        foreach (Collider hit in col)
        {
            // Every collider with the target tag inside the sphere takes GameGlobals.bombDamage
            // and gets a hit effect at its own position.
            if (hit.transform.CompareTag(this.targetTag))
            {
                this.targetLifeScript = hit.transform.GetComponent<TargetLifeScript>();
                this.targetLifeScript.isAlive = false;
                this.targetLifeScript.DamageTarget(GameGlobals.bombDamage);
                Instantiate(ShurikenHitPrefab, hit.transform.position, ShurikenHitPrefab.rotation);
            } else if (this.targetLifeScript == null) {
                Debug.Log("Shoop");
                
                AchievementHandlerScript achMan = globalVarHolder.GetComponent<AchievementHandlerScript>();

                if (achMan.achv1Data[2].Contains("Miss"))
                {
                    achMan.achv1Data[0] = "0";
                }

                if (achMan.achv2Data[2].Contains("Miss"))
                {
                    achMan.achv2Data[0] = "0";
                }

                if (achMan.achv3Data[2].Contains("Miss"))
                {
                    achMan.achv3Data[0] = "0";
                }
            }
        }

        GameObject explosionObj = Instantiate(explosionSprite, this.transform.position, explosionSprite.transform.rotation) as GameObject;
        explosionObj.name = "Explosion";
        explosionObj.SetActive(true);

        // The explosion effect is spawned active and removed after 5 s, independent of when the
        // bomb itself is destroyed.
        Destroy(explosionObj, 5.0f);
    }
}
