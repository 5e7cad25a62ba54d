using UnityEngine;

public class AchvPopScript : MonoBehaviour {
	public Vector3 origPos;
	public float startTime;
	
	// Use this for initialization
	void Start() {
		origPos = transform.position;
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update() {
		// Each frame closes about 1.5 × deltaTime of the gap, e.g. 0.1 of 4 units at 60 fps; x is
		// forced to 0.
		if (transform.position.y != origPos.y - 4) {
			transform.position = new Vector3 (0, Mathf.Lerp(transform.position.y, origPos.y - 4, Time.deltaTime * 1.5f), transform.position.z);
		}
		
		// The pop-up is removed 4 seconds after Start, whether or not it has reached the target.
		if (Time.time - startTime >= 4) {
			Destroy(gameObject);
		}
	}
}
