/*
 * Each frame, enables or disables this object's AudioSource to match the music flag on the shared
 * variables object, found through the GVH tag in Start.
 */
using UnityEngine;

public class AudioToggleScript : MonoBehaviour {
	public GameObject globalVarHolder;
	public GlobalVarHolderScript globalVarScript;
	
	public AudioSource music;
	
	// Use this for initialization
	void Start() {
		globalVarHolder = GameObject.FindGameObjectWithTag("GVH");
		globalVarScript = globalVarHolder.GetComponent<GlobalVarHolderScript>();
		music = gameObject.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update() {
		if (globalVarScript.music) { music.enabled = true; }
		else { music.enabled = false; }
	}
}
