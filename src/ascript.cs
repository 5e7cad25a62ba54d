using UnityEngine;

/// <summary>
/// Caches this object's text mesh at Start.
/// </summary>
public class ascript : MonoBehaviour {
	public tk2dTextMesh textThis;
	// Use this for initialization
	void Start () {
	textThis = GetComponent<tk2dTextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
