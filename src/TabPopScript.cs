/*
 * Moves a tab 3 units lower in z when it is clicked, and back to its rest depth when another
 * object tagged Tab is clicked.
 */
using UnityEngine;

public class TabPopScript : MonoBehaviour {
	
	public float origZ;
	public bool front;
	public GameObject mainCamera;
	// Use this for initialization
	void Start () {
		origZ = transform.position.z;
		if(front)
		{
			// A front tab rests 3 units higher, so at z 10 it rests at 13 and comes to 10 when
			// clicked; other tabs go from 10 to 7.
			origZ += 3.0f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{	
			Ray ray = mainCamera.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hitInfo;

			if(Physics.Raycast(ray, out hitInfo))
			{
				if(hitInfo.collider == gameObject.collider)
				{
					transform.position = new Vector3(transform.position.x,transform.position.y, origZ + -3.0f);
				}
				else if(hitInfo.transform.tag == "Tab")
				{
					transform.position = new Vector3(transform.position.x,transform.position.y, origZ);
				}
			}
		}
	}
	
}
