/*
 * Finds the shared variables object and the main camera in Start. On each mouse press it casts a
 * ray from the camera, and if that ray hits this object's collider it writes a message including
 * share into debugText. completionHandler also writes any non-null error there.
 */
using UnityEngine;

public class AndroidFacebookScript : MonoBehaviour
{
	public bool share;
	public bool post;
	public GameObject mainCamera;
	
	public GameObject globalVarHolder;
	public GlobalVarHolderScript globalVarScript;
	
	// Use this for initialization
	void Start()
	{
		globalVarHolder = GameObject.FindGameObjectWithTag("GVH");
		globalVarScript = globalVarHolder.GetComponent<GlobalVarHolderScript>();
		if (mainCamera == null)
		{
			mainCamera = GameObject.Find("Main Camera");
		}
	}
	
	private void completionHandler(string error, object result)
	{
		if (error != null)
		{
			globalVarScript.debugText = error;
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = mainCamera.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();

			if (Physics.Raycast(ray, out hit) && hit.collider == gameObject.collider)
			{
				globalVarScript.debugText = ("Hit gonna init, share is " + share + ".....");
			}
		}
	}
}
