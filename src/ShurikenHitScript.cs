using UnityEngine;
using System.Collections.Generic;

public class ShurikenHitScript : MonoBehaviour {

	private List<Transform> ParticleList;
	
	/// <summary>
	/// Children are hidden in Awake and only shown in Start, so the particles all begin together
	/// once the object starts.
	/// </summary>
	void Awake() {
		ParticleList = new List<Transform>();
		foreach(Transform trans in transform) {
			ParticleList.Add(trans);
			trans.gameObject.SetActive(false);
		}
	}

	// Use this for initialization
	void Start () {
		foreach(Transform trans in ParticleList) {
			trans.gameObject.SetActive(true);
		}
		// The hit effect removes itself after 3 seconds.
		Destroy(gameObject, 3);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
