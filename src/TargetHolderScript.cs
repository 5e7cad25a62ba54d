using UnityEngine;

/// <summary>
/// Empty marker component; spawned zombies are parented under its object.
/// </summary>
public class TargetHolderScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
