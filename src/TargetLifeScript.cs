/*
 * Keeps a zombie target's hit points, score value and sounds, and ends the target when its hit
 * points run out. InitZombie sets the score for the zombie type and may schedule repeating growls.
 * DamageTarget subtracts damage, plays a hit sound, and shakes and flashes the active child. At
 * zero hit points the target adds its score, leaves a smoke puff or a boss explosion, returns to
 * the zombie pool, cancels its growls and raises ZombieScript's death event. Killing a
 * MiniBoss_Bomb also deals a lethal hit to every active zombie in the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class TargetLifeScript : MonoBehaviour {
    public GameObject globalVarHolder;
    public GameObject scoreAddedDisplay;
    public GameObject smokePuffPrefab;
    public GameObject explosionPrefab;
    public TargetMovementScript targetMoveScript;
    public GlobalVarHolderScript globalVarScript;
    public EnvAnimationScript envAnimScript;
    private SoundPlayerScript soundPlayer;
    public float bonusScoreMultiplier = 10;
    public float scoreAwardedDefault = 5;
    private float scoreAwarded;
    public float timeShownText = 0;
    private Transform ZombiePool;
    private ZombiePoolScript poolScript;
    private ZombieScript.ZombieType zombieType;
    public tk2dTextMesh scoreAddedText;

    /// <summary>
    /// Set this through SetHP rather than alone: scoring and boss damage are based on initialHP,
    /// which stays 0 until SetHP runs.
    /// </summary>
    public int hp = 1;
    private int initialHP;
    public bool isAlive;
    public Animator selfAnim;
    public Quaternion defaultRotation;

    public bool isUp;

    private ZombieScript.ZombieType GetZombieType() {
        return zombieType;
    }
	/// <summary>
	/// The pool is looked up here, so DamageTarget and DestroyTarget need Start to have run first.
	/// </summary>
	void Start () {
        globalVarHolder = GameObject.FindGameObjectWithTag("GVH");
        scoreAwarded = scoreAwardedDefault;
        isAlive = true;
        targetMoveScript = gameObject.GetComponent<TargetMovementScript>();
        globalVarScript = globalVarHolder.GetComponent<GlobalVarHolderScript>();
        envAnimScript = gameObject.GetComponent<EnvAnimationScript>();
        soundPlayer = GameGlobals.GetSoundPlayer();
        initPools();
    }
    public void SetHP(int newHP) {
        hp = newHP;
        initialHP = newHP;
    }
    public void InitZombie(ZombieScript.ZombieType type = ZombieScript.ZombieType.Normal) {
        zombieType = type;
        switch (type) {
            case ZombieScript.ZombieType.Normal:
                scoreAwarded = scoreAwardedDefault;
                break;
            case ZombieScript.ZombieType.Bonus:
                // Example: with the defaults of 5 and 10, a bonus zombie is worth 50 for each
                // starting hit point.
                scoreAwarded = scoreAwardedDefault * bonusScoreMultiplier;
                break;
            case ZombieScript.ZombieType.Suicide:
                scoreAwarded = 0;
                break;
            case ZombieScript.ZombieType.MiniBoss_Bomb:
                scoreAwarded = scoreAwardedDefault * bonusScoreMultiplier;
                // Integer Random.Range excludes its maximum, so the first growl comes after 1
                // second and then repeats every 5 to 29 seconds.
                InvokeRepeating("PlayGrowlSoundBoss", Random.Range(1, 2), Random.Range(5, 30));
                break;

        }
        // A one in four chance adds ordinary growls, and a boss can get both kinds.
        if(Random.Range(0, 4) == 1)
            InvokeRepeating("PlayGrowlSound", Random.Range(1, 2), Random.Range(5, 30));
    }
    public void DestroyTarget() {
        if (zombieType == ZombieScript.ZombieType.MiniBoss_Bomb) {
            // Either effect appears 5 units above the target and 3 units back along z, and is
            // destroyed after 5 seconds.
            GameObject explosionObj = Instantiate(explosionPrefab, new Vector3(transform.position.x, transform.position.y + 5, transform.position.z - 3), explosionPrefab.transform.rotation) as GameObject;
            
            explosionObj.SetActive(true);
            Destroy(explosionObj, 5);
            soundPlayer.PlaySound(soundPlayer.aBossExplosion);
        }
        else {
            GameObject smokeObj = Instantiate(smokePuffPrefab, new Vector3(transform.position.x, transform.position.y + 5, transform.position.z - 3), smokePuffPrefab.transform.rotation) as GameObject;
            smokeObj.name = "Smoke";
            smokeObj.SetActive(true);
            Destroy(smokeObj, 5);
            AudioClip pirateSound = Resources.Load("Sounds/ZombiePirate") as AudioClip;
            audio.PlayOneShot(pirateSound);
        }
        //set invisible
        poolScript.PoolZombie(gameObject);
        // CancelInvoke stops every repeating growl set up by InitZombie, so a pooled zombie stays
        // silent until it is initialised again.
        CancelInvoke(); // Cancels sound emissions.
        gameObject.GetComponent<ZombieScript>().ZombieDeathEvent(); // ZOMBIE DEATH EVENT.
    }
    /// <summary>
    /// Returns the first child that is active in itself, or null when no child is.
    /// </summary>
    public Transform GetActiveChild() {
        foreach (Transform c in transform){
            if (c.gameObject.activeSelf){
                return c;
            }
        }
        return null;
    }
    public void DamageTarget(int damage = 1) {
        // A target already dead (a second hit, or a boss chain reaching it twice) is not killed again.
        if (hp <= 0) return;
        Transform activeChild = GetActiveChild();
        if (activeChild) {
            selfAnim = activeChild.GetChild(0).GetComponent<Animator>();
        }
        if (zombieType == ZombieScript.ZombieType.MiniBoss_Bomb){
            // The branch is picked by exact value: only a hit equal to bombDamage or knifeDamage
            // uses a share of initialHP, and bombDamage is tested first.
            if (damage == GameGlobals.bombDamage) {
                // Boss damage is a share of starting HP, rounded up: a bomb takes half, a knife 80
                // percent, so two bombs or two knives kill.
                hp -= Mathf.CeilToInt(initialHP * 0.5f);
            }
            else if (damage == GameGlobals.knifeDamage) {
                // Example: with initialHP 5, a bomb hit takes 3 and a knife hit takes 4, leaving 2
                // or 1, so a second hit of either kind kills.
                hp -= Mathf.CeilToInt(initialHP * 0.8f);
            }
            else {
                hp -= damage;
            }
        }
        else {
            hp -= damage;
        }
        if (hp <= 0){
            // Score is added before the target is pooled and its death event is raised.
            AwardCoins();
            DestroyTarget();
            if (zombieType == ZombieScript.ZombieType.MiniBoss_Bomb){
                List<Transform> activeZombies = poolScript.GetActiveZombies();
                foreach (Transform zombie in activeZombies){
                    TargetLifeScript tls = zombie.GetComponent<TargetLifeScript>();
                    // Each of these zombies runs its own full death, score and effects included,
                    // and a boss among them spreads the chain further.
                    tls.DamageTarget(999); // Ensure kill.
                }
            }
        }
        // Runs on the killing hit too; ShowDamage then only clears tweens.
        PlayHitSound();
        ShowDamage();
    }
    void PlayGrowlSoundBoss() {
        int array_index = Random.Range(0, 3);
        float pitch = Random.Range(1f, 1.3f);
        switch (array_index) {
            case 0:
                soundPlayer.PlaySound(soundPlayer.aBossZombie01, pitch, 0.3f);
                break;
            case 1:
                soundPlayer.PlaySound(soundPlayer.aBossZombie02, pitch, 0.3f);
                break;
            case 2:
                soundPlayer.PlaySound(soundPlayer.aBossZombie03, pitch, 0.3f);
                break;
        }
    }
    void PlayGrowlSound() {
        int array_index = Random.Range(0,3);
        float pitch = Random.Range(1f, 1.5f);
        switch (array_index) {
            case 0:
                soundPlayer.PlaySound(soundPlayer.aZombieGeneric01, pitch, 0.1f);
                break;
            case 1:
                soundPlayer.PlaySound(soundPlayer.aZombieGeneric02, pitch, 0.1f);
                break;
            case 2:
                soundPlayer.PlaySound(soundPlayer.aZombieGeneric03, pitch, 0.9f);
                break;
        }
    }
    void PlayHitSound() {
        int array_index = Random.Range(0, 3);
        float pitch = Random.Range(1f, 1.5f);
        switch (array_index) {
            case 0:
                soundPlayer.PlaySound(soundPlayer.aZombieHit01, pitch, 1);
                break;
            case 1:
                soundPlayer.PlaySound(soundPlayer.aZombieHit02, pitch, 1);
                break;
            case 2:
                soundPlayer.PlaySound(soundPlayer.aZombieHit03, pitch, 1);
                break;
        }
    }
    /// <summary>
    /// Score is starting hit points times the per-type value, for example 3 × 50 = 150 for a bonus
    /// zombie with 3 HP; a suicide zombie adds nothing.
    /// </summary>
    void AwardCoins() {
        float points = initialHP * scoreAwarded;
        globalVarScript.score += points;
    }
    void ShowDamage(){
        Transform activeChild = GetActiveChild();
        Vector3 punch = new Vector3(-60f, 30, 0);
        // Earlier punch and colour tweens are removed first, so rapid hits restart the effect
        // instead of stacking it.
        Component[] tweens = activeChild.GetComponents(typeof(iTween));
        foreach (iTween tween in tweens)
            Destroy(tween);
        ColorSetterScript colorSetter = activeChild.GetComponent<ColorSetterScript>();
        colorSetter.DeleteAllTweens();
        if (hp <= 0){
            return;
        }
        // Rotation is reset before the punch so that each shake starts from rest.
        activeChild.localRotation = Quaternion.identity;
        iTween.PunchRotation(activeChild.gameObject, iTween.Hash("time", 1f, "amount", punch));
        Color redish = new Color(1f, 0.5f, 0.5f);
        // The flash goes from white to light red in 0.05 s, then after a 0.2 s delay fades back to
        // white over 0.3 s. Both tweens call UpdateZombieColor by name, so renaming that method
        // stops the flash.
        iTween.ValueTo(base.gameObject, iTween.Hash("time", 0.05f, "from", Color.white, "to", redish, "onupdate", "UpdateZombieColor"));
        iTween.ValueTo(base.gameObject, iTween.Hash("time", 0.3f, "from", redish, "to", Color.white, "delay", 0.2f, "onupdate", "UpdateZombieColor"));
    }
    /// <summary>
    /// Applies each tweened colour to whichever child is active at that moment.
    /// </summary>
    void UpdateZombieColor(Color newColor){
        Transform activeChild = GetActiveChild();
        ColorSetterScript colorSetter = activeChild.GetComponent<ColorSetterScript>();
        colorSetter.SetColor(newColor);
    }

    private void initPools() {
        ZombiePool = globalVarScript.GetZombiePool();
        poolScript = ZombiePool.GetComponent<ZombiePoolScript>();
    }
	
	void Update () {
        // Mirrors the popup flag of EnvAnimationScript, which TargetMovementScript sets.
        isUp = envAnimScript.objPop;
        // Integer Random.Range(0, 999) gives 0 to 998, so about one frame in 999 plays a groan,
        // and groans come more often at higher frame rates.
        if(Random.Range(0, 999) == 1)
        {
            int chance = Random.Range(0, 5);
            if(chance >= 0)
            {
                AudioClip Zombie1 = Resources.Load("Sounds/Zombie1") as AudioClip;
                audio.PlayOneShot(Zombie1);
            }
            else
            {
                AudioClip Zombie2 = Resources.Load("Sounds/ZombiePirate") as AudioClip;
                audio.PlayOneShot(Zombie2);
            }
        }
    }
}
