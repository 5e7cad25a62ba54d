/*
 * Keeps a pool of zombie instances under this object; a zombie counts as free when its parent is
 * this transform, so GetZombie hands out free ones, callers reparent them to take them out, and
 * PoolZombie reparents them back.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZombiePoolScript : MonoBehaviour {
	
	public Transform ZombiePrefab;
	public int initialZombies = 10;
	
	private List<Transform> zombiePool;
	
	// Use this for initialization
	void Awake () {
		zombiePool = new List<Transform>();
		// Filled in Awake, so the pool exists before any Start runs.
		AddZombies(initialZombies);
	}
	
	private void AddZombies(int num)
	{
		for(int i=0; i<num; i++)
		{
			Transform nextZombie = Instantiate(ZombiePrefab) as Transform;
			nextZombie.gameObject.SetActive(false);
			nextZombie.parent = transform;
			zombiePool.Add(nextZombie);
		}
	}
	
	public void PoolZombie(Transform zombie)
	{
		iTween.Stop(zombie.gameObject);
		zombie.gameObject.SetActive(false);
		zombie.position = Vector3.zero;
		// Reparenting here is what makes the zombie free again for GetZombie.
		zombie.parent = transform;
	}
	
	public void PoolZombie(GameObject zombie)
	{
		PoolZombie(zombie.transform);
	}

	public Transform GetZombie(bool returnActive = false)
	{
		foreach(Transform zomb in zombiePool)
		{
			if(zomb.parent == transform)
			{
				if(returnActive)
				{
					zomb.gameObject.SetActive(true);
				}
				// It stays parented to the pool, so another call returns the same zombie unless
				// the caller reparents it, as SpawnZombie does.
				return zomb;
			}
		}
		//Add more
		AddZombies(1);
		// Makes one new free zombie; the recursive call then finds it, so it ends after one extra
		// level.
		return GetZombie(returnActive);
	}

	//Used to get all active zombies in scene
	public List<Transform> GetActiveZombies()
	{
		List<Transform> activeZoms = new List<Transform>();
		foreach(Transform zomb in zombiePool)
		{
			if(zomb.gameObject.activeSelf)
			{	
				activeZoms.Add(zomb);
			}
		}
		return activeZoms;
	}

	//Gets the number of zombies active in scene
	public int numZombiesActive(ZombieScript.ZombieType type = ZombieScript.ZombieType.Normal)
	{
		ZombieScript zScript;
		int numActive = 0;
		foreach(Transform zomb in zombiePool)
		{
			if(zomb.gameObject.activeSelf)
			{	
				zScript = zomb.gameObject.GetComponent<ZombieScript>();
				// Counts only active zombies of the given type, Normal by default; each pooled
				// object needs a ZombieScript.
				if(zScript.zombieType == type)
					numActive++;
			}
		}
		return numActive;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
