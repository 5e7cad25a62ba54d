using UnityEngine;

/// <summary>
/// Exposes the base and exit transforms set in the inspector.
/// </summary>
public class ShooterScript : MonoBehaviour {

	public Transform shooterBase;
	public Transform shooterExit;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public Transform GetShooterBase() {
		return shooterBase;
	}
	
	public Transform GetShooterExit() {
		return shooterExit;
	}
}
