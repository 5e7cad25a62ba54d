using UnityEngine;

/// <summary>
/// Shows or hides all direct children together.
/// </summary>
public class ShieldDisplayScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	public void Activate(bool active) {
		foreach(Transform child in transform) {
			child.gameObject.SetActive(active);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
