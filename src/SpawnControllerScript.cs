/*
 * Decides when and where zombies spawn. Start sorts the children of Spawner into default, back and
 * front lists by the type each ZombieSpawnerScript reports, then polls UpdateSpawner every half
 * second outside the tutorial. A spawn happens only while the gate is open and fewer
 * "target"-tagged objects exist than 3 plus the level. Each spawn closes the gate, reopens it
 * after a random delay that shrinks with level, and gives the bonus and mini-boss checks their
 * only chance to run. Update only counts down the bonus timer.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnControllerScript : MonoBehaviour {
	public enum SpawnerType {Default, Back, Front, All};
	
	public Transform targetHolder;
	
	private List<Transform> DefaultSpawners;
	private List<Transform> BackSpawners;
	private List<Transform> FrontSpawners;
	private List<Transform> AllSpawners;
	public Transform Spawner;
	
	private bool readyToSpawn = true;
    private int baseLine;
	
	private int bombBossLastSpawned;
	public int bombBossStart = 5;
	public int bombBossIter = 5;
	
	private bool spawnBonusZombie;
	private float bonusZombieTimer = 10.0f;
	
	private bool bombBossSpawned;
	
	public GameObject zombiePool;
	private ZombiePoolScript zPool;
	private ZombieSpawnerScript lastSpawner;
	
	private int maxTargets;
	public GameObject globalVarHolder;
	private GlobalVarHolderScript gvh;
	
	// Use this for initialization
    void Awake() {
        baseLine = targetHolder.childCount;
    }

	void Start () {
		AllSpawners = new List<Transform>();
		BackSpawners = new List<Transform>();
		FrontSpawners = new List<Transform>();
		DefaultSpawners = new List<Transform>();
		
		globalVarHolder = GameObject.FindGameObjectWithTag("GVH");
		gvh = globalVarHolder.GetComponent<GlobalVarHolderScript>();
		
		zPool = zombiePool.GetComponent<ZombiePoolScript>();
		
		foreach(Transform spawn in Spawner) {
			AllSpawners.Add(spawn);
		}
		
		maxTargets = 3;
		// Spawners reporting All stay only in AllSpawners.
		foreach (Transform spawn in AllSpawners) {
			SpawnerType type = GetSpawnerType(spawn);
			switch(type) {
			case SpawnerType.Default:
				DefaultSpawners.Add(spawn);
				break;
			case SpawnerType.Back:
				BackSpawners.Add(spawn);
				break;
			case SpawnerType.Front:
				FrontSpawners.Add(spawn);
				break;
			}
		}
		
		if(!gvh.isTutorial)
			InvokeRepeating("UpdateSpawnerDefault", 0, 0.5f);
	}
	
	SpawnerType GetSpawnerType(Transform spawner) {
		return spawner.GetComponent<ZombieSpawnerScript>().GetSpawnerType();
	}
	
	void UpdateSpawnerDefault() {
		// Checked on every tick, so turning the tutorial flag on later pauses polled spawning.
		// SpawnZombie does not check it.
		if(gvh.isTutorial) return;
		UpdateSpawner();
	}
	
	public void SpawnZombie(ZombieScript.ZombieType zType = ZombieScript.ZombieType.Normal) {
		UpdateSpawner(zType);
	}
	
	public void UpdateSpawner(ZombieScript.ZombieType zType = ZombieScript.ZombieType.Normal) {
		GameObject[] tars = GameObject.FindGameObjectsWithTag("target");
		int targets = tars.Length;
		
		// With no targets left, the gate reopens at once, so a cleared field never waits out the
		// random delay.
		if(targets < 1) readyToSpawn = true;
		if(!readyToSpawn) return;
		
		int level = gvh.GetLevel();
		// Example: at level 4, up to 7 targets may be alive before spawning stops.
		maxTargets = 3 + level;
		
		if(targets < maxTargets) {
			ZombieSpawnerScript spawner = GetRandomSpawner(SpawnerType.Default);
			// Harmless and Cant_Move zombies take a front spawner instead, after the default pick
			// has already updated lastSpawner.
			if(zType == ZombieScript.ZombieType.Harmless || zType == ZombieScript.ZombieType.Cant_Move) {
				spawner = GetRandomSpawner(SpawnerType.Front);
			}
			spawner.SpawnZombie();
			
			//DONT ALLOW SPAWNING TILL THE NEXT CHECK HAPPENS
			readyToSpawn = false;
			
			float max = 10f;
			// Example: level 6 gives dif 2, so the gate reopens after 0.5 to 8 seconds. From level
			// 29, 29/3 = 9.67 clamps to 9.5, so max is 0.5 and the delay is always 0.5.
			float dif = Mathf.Clamp((float)level/3, 0f, 9.5f);	// No more often than 0.5 secs
			max -= dif;
			
			Invoke("SpawnReady", Random.Range(0.5f, max));
			SpawnBonusZombie();
			SpawnBossZombieCheck();
		}
	}
	
	void SpawnBossZombieCheck() {
		int level = gvh.GetLevel();
		int modLevel = gvh.GetLevel() - bombBossStart;
		if(level == bombBossStart+1 || modLevel % bombBossIter == 1) {
			bombBossSpawned = false;
		}
		
		// With the defaults (start 5, step 5), the first mini-boss comes on the first spawn at
		// level 5 or above and records that level. Later ones need the level to exceed the
		// recorded one by more than the step, for example 5, 11, 17.
		if(level >= bombBossStart && bombBossLastSpawned < bombBossStart) {
			bombBossLastSpawned = level;
			SpawnMiniBoss();
		}
		
		if(bombBossLastSpawned + bombBossIter < level) {
			bombBossLastSpawned = level;
			SpawnMiniBoss();
		}
	}
	
	void SpawnMiniBoss() {
		ZombieSpawnerScript spawner = GetRandomSpawner(SpawnerType.Default);
		print ("Spawn BOSS ZOMBIE! at " + spawner);
		spawner.SpawnZombie(ZombieScript.ZombieType.MiniBoss_Bomb);
	}
	
	void SpawnBonusZombie() {
		// The timer is only tested on spawn ticks. The int overload of Random.Range gives a whole
		// 5 to 14 seconds, and the timer resets even when the cap of 4 active bonus zombies blocks
		// the spawn.
		if(bonusZombieTimer <= 0) {
			bonusZombieTimer = Random.Range(5,15);
			ZombieSpawnerScript spawner = GetRandomSpawner(SpawnerType.Back);
			if(zPool.numZombiesActive(ZombieScript.ZombieType.Bonus) < 4)
				spawner.SpawnZombie(ZombieScript.ZombieType.Bonus);
		}
	}
	
	void SpawnReady() {
		readyToSpawn = true;
	}
	
	private ZombieSpawnerScript GetRandomSpawner(SpawnerType type = SpawnerType.Default) {
		List<Transform> currList = null;
		
		switch(type) {
		case SpawnerType.Default:
			currList = DefaultSpawners;
			break;
		case SpawnerType.Back:
			currList = BackSpawners;
			break;
		case SpawnerType.Front:
			currList = FrontSpawners;
			break;
		case SpawnerType.All:
			currList = AllSpawners;
			break;
		}
		
		if(currList == null) {
			print ("GetRandomSpawner returned null!");
			return null;
		}
		
		ZombieSpawnerScript spawner = null;
		// An empty list yields null.
		if(currList.Count > 0) {
			do {
				int rand = Random.Range(0, currList.Count);
				spawner = currList[rand].GetComponent<ZombieSpawnerScript>();
			}while(spawner == lastSpawner && currList.Count > 1);
			lastSpawner = spawner;
		}
		return spawner;
	}
	
	public class Difficulty {
	}
	
	// Update is called once per frame
	void Update () {
		// Stops once at or below zero; SpawnBonusZombie resets it.
		if(bonusZombieTimer > 0) {
			bonusZombieTimer -= Time.deltaTime;
		}
	}
}
