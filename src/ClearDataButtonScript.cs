/*
 * Wipes saved progress after repeated clicks on this object. The first 20 hits only count up. Each
 * hit after that zeroes the score, high score, money and lives, deletes the saved preferences, and
 * clears the equipped item and the owned list.
 */
using UnityEngine;

public class ClearDataButtonScript : MonoBehaviour {

	public GameObject globalVarHolder;
	
	public GameObject mainCamera;
	
	public GlobalVarHolderScript globalVarScript;
	
	private int numPressed = 0;
	
	// Use this for initialization
	void Start () {
		if(mainCamera == null) {
			mainCamera = GameObject.Find("Main Camera");
		}
		
		globalVarHolder = GameObject.FindGameObjectWithTag("GVH");
		globalVarScript = globalVarHolder.GetComponent<GlobalVarHolderScript>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)) {
			Ray ray = mainCamera.camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Physics.Raycast(ray, out hit)) {
				if(hit.collider == gameObject.collider) {
					// numPressed is never reset, so once it reaches 20 every further click clears
					// again.
					if(numPressed >= 20) {
						globalVarScript.score = 0;
						globalVarScript.highScore = 0;
						globalVarScript.money = 0;
						globalVarScript.livesLeft = 0;
						PlayerPrefs.SetFloat("hScore", 0);
						PlayerPrefs.SetFloat("money", 0);
						PlayerPrefs.SetString("equipThrownObj", string.Empty);
						PlayerPrefs.DeleteAll();
						globalVarScript.equipThrownObj = string.Empty;
						globalVarScript.ownedItems.Clear();
						for( int i = 0; i <= PlayerPrefs.GetFloat("numOwned"); i++) {
							PlayerPrefs.DeleteKey("Item" + i);
						}
					} else {
						numPressed += 1;
					}
				}
			}
		}
	}
}
