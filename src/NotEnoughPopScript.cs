/*
 * Setting pop shows the renderer and plays the sound, then hides the renderer after duration
 * seconds of game time.
 */
using UnityEngine;

public class NotEnoughPopScript : MonoBehaviour {
	
	public float duration;
	public float startPop;
	
	public bool pop;
	
	void Start () {
	
	}
	
	void Update () {
		
		if(pop) {
			startPop = Time.time;
			renderer.enabled = true;
			pop = false;
			gameObject.GetComponent<AudioSource>().Play();
		}
		
		if ((Time.time - startPop) >= duration && renderer.enabled) {
			renderer.enabled = false;
		}
	}
}
