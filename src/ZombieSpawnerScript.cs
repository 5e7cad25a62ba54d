using UnityEngine;
using System.Collections.Generic;

public class ZombieSpawnerScript : MonoBehaviour {
	
	public Transform zombiePool;
	public Transform SpawnToPos;
	public Transform targetHolder;
	public Animator envAnim;
	public SpawnControllerScript.SpawnerType spawnerType;

	private GameObject globalVarHolder;
	private GlobalVarHolderScript globalVarScript;

	private float closeDoorTimer  = -1.0f;
	
	// Use this for initialization
	void Start () {
		globalVarHolder = GameObject.FindGameObjectWithTag("GVH");
		globalVarScript = globalVarHolder.GetComponent<GlobalVarHolderScript>();

	}
	
	public SpawnControllerScript.SpawnerType GetSpawnerType()
	{
		return spawnerType;
	}

	//Close the spawner door after some time
	// Update is called once per frame
	void Update () {
		// The timer counts down from 5 after a spawn; -1 means idle.
		if(closeDoorTimer > 0.0f)
		{
			closeDoorTimer -= Time.deltaTime;
		}
		// Once below zero the door close is sent every frame, since the timer stays between -1 and
		// 0.
		if(closeDoorTimer > -1.0f && closeDoorTimer < 0.0f)
		{
			// Tutorial spawns leave the door open.
			if(envAnim && !globalVarScript.isTutorial)
			{
				envAnim.SetBool("pop", false);
			}
		}

	}


	//Show some debug cubes
	public void OnDrawGizmos()
	{
		Color objectColor = Color.red;
		objectColor.a = 0.4f;
		Gizmos.color = objectColor;
		
		//Cube
		Vector3 cubeSize = Vector3.one * 5.0f;
		Vector3 pos = transform.position;
		// Lifts the 5-unit cube by half its height so it sits on the spawner's position.
		pos.y += cubeSize.y / 2.0f;
		Gizmos.DrawWireCube(pos, cubeSize);
	
	}


	//Spawn a specific zombie type
	public void SpawnZombie(ZombieScript.ZombieType zType = ZombieScript.ZombieType.Normal)
	{
		//Get a pooled zombie
		ZombiePoolScript zpScript = zombiePool.GetComponent<ZombiePoolScript>();
		Transform zombie = zpScript.GetZombie(false);
		zombie.position = transform.position;
		// Moving off the pool parent marks the zombie as taken for GetZombie.
		zombie.parent = targetHolder;
		
		//Initalize aspects of zomb
		ZombieScript zScript = zombie.GetComponent<ZombieScript>();
		// Health grows with level at half rate, at least 1; level 7 gives 3.
		int life = globalVarScript.GetLevel() / 2;
		if(life < 1)
		{
			life = 1;
		}
		zScript.InitZombie(life, zType);
		

		if(envAnim)
		{
			envAnim.SetBool("pop", true);
		}
		
		//Create some path to go to
		List<Vector3> spawnPath = new List<Vector3>();
		spawnPath.Add(SpawnToPos.position);
		zScript.SetPath(spawnPath, true, true, 1.0f);
		// Restarts the countdown so repeated spawns keep the door open.
		closeDoorTimer = 5.0f; //Close door after 5 seconds
	}
	
	//Used to close spawner door
	public void CloseDoor()
	{
		
	}
	
	//Used to Start Movement for Spawner
	public void StartMovement()
	{
	}
	
}
