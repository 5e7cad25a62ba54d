using UnityEngine;

public class TestButtonScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{	
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hitInfo;

			if(Physics.Raycast(ray, out hitInfo))
			{
				// Only a tap whose raycast hits this object's own collider loads the purchase demo
				// scene.
				if(hitInfo.collider == gameObject.collider)
				{
					Application.LoadLevel("unibillDemo");
				}
			}
		}
	}
	
}
