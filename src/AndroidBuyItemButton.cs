using UnityEngine;

public class AndroidBuyItemButton : MonoBehaviour
{
	public int productId;
	public GameObject mainCamera;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();

			// A click counts only when the ray's first hit is this object's own collider.
			if (Physics.Raycast(ray, out hit) && hit.collider == gameObject.collider)
			{
				
			}
		}
	}
}
