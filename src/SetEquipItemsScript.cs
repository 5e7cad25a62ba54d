/*
 * Keeps the ThrowingScript on this object using the equipped throwable. Every frame it loads the
 * prefab named by the holder's equipThrownObj from Resources under Prefabs/Shurikens and assigns
 * it, so an equip change takes effect on the next frame.
 */
using UnityEngine;

public class SetEquipItemsScript : MonoBehaviour {

	public GameObject globalVarHolder;
	public GlobalVarHolderScript globalVarScript;
	
	public ThrowingScript throwScript;
	
	// Use this for initialization
	void Start () {
		globalVarHolder = GameObject.FindGameObjectWithTag("GVH");
		globalVarScript = globalVarHolder.GetComponent<GlobalVarHolderScript>();
		
		throwScript = gameObject.GetComponent<ThrowingScript>();
	}
	
	// Update is called once per frame
	void Update () {
	
		// A name with no matching resource yields null, which is assigned as it is.
		GameObject weaponObj = Resources.Load("Prefabs/Shurikens/" + globalVarScript.equipThrownObj) as GameObject;
		
		throwScript.shurikenPrefab = weaponObj;
	}
}
