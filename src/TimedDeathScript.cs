using UnityEngine;

public class TimedDeathScript : MonoBehaviour {

	public float spawnTime;
	public float lifeDur;

	// Use this for initialization
	void Start () {
		// Lifetime is measured from Start, not from when the object was instantiated.
		spawnTime = Time.time;
	}

	// Update is called once per frame
	void Update () {
		// A lifeDur of zero or less removes the object on its first frame.
		if(Time.time - spawnTime >= lifeDur)
		{
			Destroy(gameObject);
		}
	}
}
