using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scrollable store list. It fills its direct children from the item names and clamps the drag
/// between startPosY and a limit based on how many items are shown.
/// </summary>
public class StoreListScript : MonoBehaviour {

	public int scrollIteration;
	public float scrollIterationSize;
	public float scrollLimit;
	public float startPosY;
	public float scrollMulti;

	public bool updateList = false;
	public bool scrollin;

	public Vector3 lastMousePos;

	public GameObject globalVarHolder;
	public GameObject mainCamera;

	public StoreItemsScript storeItemScript;
	// Use this for initialization
	void Start ()
	{
		globalVarHolder = GameObject.FindGameObjectWithTag("GVH");
		storeItemScript = globalVarHolder.GetComponent<StoreItemsScript>();

		startPosY = transform.localPosition.y;

		updateList = true;
	}
	
	// Update is called once per frame
	void Update () {

		if(updateList == true)
		{
			// Names before index 4 are not listed, so child n shows itemNames[n + 4]. Children
			// with no matching name are hidden.
			int itemNo = 4;		//skip very the first items
			scrollIteration = 0;
			foreach (Transform storeItem in transform)  //Go throught all children of this parent. Not child of child etc...
			{
				if(storeItemScript.itemNames.Count <=itemNo)
				{
					storeItem.gameObject.SetActive(false);
				}

				else
				{
					scrollIteration ++;
					

					//get iTem names
					string itemName = storeItemScript.itemNames[itemNo];
					
					// Same reflection rule as the store buttons: element 2 of the item's list is
					// its display name.
					List <string> item = (List<string>)storeItemScript.GetType().GetField(itemName).GetValue(storeItemScript);	//Cast item generic type to list string

					//edit display text
					tk2dTextMesh displayText = storeItem.GetChild(0).GetComponent<tk2dTextMesh>();
					displayText.text = item[2];	//Get item name
					
					//edit prefab name
					StoreButtonScript storeButtonScript = storeItem.GetComponent<StoreButtonScript>();
					storeButtonScript.itemPrefabName = itemName;				//tell each store button item what item they are
					
					storeItem.gameObject.SetActive(true);
				}
				itemNo ++;
			}

			updateList = false;
		}

		//Update Scroll position
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = mainCamera.camera.ScreenPointToRay(Input.mousePosition);
			
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit))
			{
				if(hit.collider == gameObject.collider || hit.collider.transform.parent == transform)
				{
					scrollin = true;
				}
			}
		}

		if(scrollin)
		{

			Vector3 worldMousePos = mainCamera.camera.ScreenToWorldPoint(Input.mousePosition);
			// A zero lastMousePos marks the first frame of a drag, so no jump is applied.
			// LateUpdate resets it on release.
			if(lastMousePos!=Vector3.zero)		//TO prevent warping at the beginning of dragging. BONUS: THIS IS THE SECRET TO SMOOTH SCROLLING!!
			{
				Vector3 deltaMousePos = worldMousePos - lastMousePos;

				transform.Translate(0.0f, deltaMousePos.y * scrollMulti,0.0f , Space.World);

				//disable store button colliders when mouse moved to scroll.
				if(deltaMousePos.y > 0.1f || deltaMousePos.y < -0.1f)
				{
					foreach (Transform storeItem in transform)
					{
						storeItem.collider.enabled = false;
					}
				}
			
			}
			lastMousePos = worldMousePos;
	
		}
		else
		{
			foreach (Transform storeItem in transform)
			{
				storeItem.collider.enabled = true;
			}
		}
		//hard code scroll limits
		scrollLimit = (scrollIteration - 1) * scrollIterationSize;
		scrollLimit -= scrollIterationSize * 3.0f;			//3 items stay at top of the items
		scrollLimit = Mathf.Max(scrollLimit, 0);			// a short list does not scroll

		if(transform.localPosition.y > startPosY + scrollLimit)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, startPosY + scrollLimit, transform.localPosition.z);
		}

		else if(transform.localPosition.y < (startPosY))
		{
			transform.localPosition = new Vector3(transform.localPosition.x,startPosY, transform.localPosition.z);
		}
	}

	/// <summary>
	/// Runs in LateUpdate, so Update has finished this frame's drag before scrolling stops.
	/// </summary>
	void LateUpdate()
	{
		if(Input.GetMouseButtonUp(0))
		{	
			scrollin = false;
			lastMousePos = Vector3.zero;
		}
	}
}
