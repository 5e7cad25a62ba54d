/*
 * Holds references to the camera and the shared variables object, but has no logic.
 */
using UnityEngine;

public class AndroidPostOrShowScript : MonoBehaviour {
	public GameObject mainCamera;
	
	public GameObject globalVarHolder;
	public GlobalVarHolderScript globalVarScript;
}
