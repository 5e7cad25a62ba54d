/*
 * Makes sure a GVH-tagged object exists by instantiating gvhPrefab at the origin when none is
 * found.
 */
using UnityEngine;

public class SpawnGVHScript : MonoBehaviour {

	public GameObject gvhPrefab;
	
	/// <summary>
	/// Runs in Awake so the object is there before other scripts look it up in Start.
	/// </summary>
	void Awake() {
		GameObject gvh = GameObject.FindGameObjectWithTag("GVH");
		if(gvh == null) {
			GameObject newGVH = Instantiate(gvhPrefab, Vector3.zero, transform.rotation) as GameObject;
			newGVH.name = "GlobalVarHolder";
		}
	}
	
	void Update () {
	
	}
}
