using UnityEngine;

/// <summary>
/// Gives the rigidbody one spin at start, with equal torque on every axis, scaled by spinMulti.
/// </summary>
public class RandomSpinScript : MonoBehaviour {

	public float spinMulti;
	
	// Use this for initialization
	void Start () {
		rigidbody.AddTorque(10*spinMulti, 10*spinMulti, 10*spinMulti);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
