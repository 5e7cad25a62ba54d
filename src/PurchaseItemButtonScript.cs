/*
 * On a left click whose main-camera ray first hits this object's collider, asks the UnibillScript
 * found beside GlobalVarHolderScript on the GVH-tagged object to buy PurchaseItem.
 */
using UnityEngine;

public class PurchaseItemButtonScript : MonoBehaviour {

	public UnibillScript.Items PurchaseItem;
	private GameObject globalVarHolder;
	private GlobalVarHolderScript gvh;
	private UnibillScript moneyScript;
	
	// Use this for initialization
	void Start () {
		globalVarHolder = GameObject.FindGameObjectWithTag("GVH");
		// Without a GVH object, moneyScript stays null and clicks do nothing.
		if(globalVarHolder) {
			gvh = globalVarHolder.GetComponent<GlobalVarHolderScript>();
			moneyScript = gvh.GetComponent<UnibillScript> ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			Ray myRay = Camera.main.ScreenPointToRay(Input.mousePosition);			
			RaycastHit hit;

			if (Physics.Raycast (myRay, out hit) && hit.collider == gameObject.collider) {
				if(moneyScript) moneyScript.PurchaseItem(PurchaseItem);
			}
				
		}
	}
}
