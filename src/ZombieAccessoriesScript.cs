using UnityEngine;

//Script used to manage a zombie's accessories
public class ZombieAccessoriesScript : MonoBehaviour {
	
	/// <summary>
	/// Set in the inspector; no logic here uses it.
	/// </summary>
	public GameObject dynamite;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
