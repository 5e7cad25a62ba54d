using UnityEngine;

public class SpawnToScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Draws in the editor a line from the parent to this point, with a sphere marking the point.
	/// </summary>
	public void OnDrawGizmos() {
	
		Color c = Color.red;
		c.a = 0.4f;
		
		Gizmos.color = c;
		Gizmos.DrawLine(transform.parent.position, transform.position);
		Gizmos.DrawSphere(transform.position, 0.5f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
