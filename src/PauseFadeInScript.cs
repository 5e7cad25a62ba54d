/*
 * Fades a pause overlay between clear and half-transparent black. FadeIn and FadeOut each start a
 * 0.5 s iTween that ignores time scale, so it still runs while the game is paused. The tween calls
 * UpdateColor by name on each step and finishTransition when it is done. While the transitioning
 * flag is set, any further fade request is dropped, not queued.
 */
using UnityEngine;

public class PauseFadeInScript : MonoBehaviour {

	private tk2dSprite spriteScript;
	private Color dimColor;
	private Color objColor;
	private bool transitioning;
	
	// Use this for initialization
	void Start () {
		dimColor = new Color(0,0,0,0.5f);
		
		renderer.material.color = Color.clear;
		renderer.enabled = true;
	}
	
	public void FadeIn() {
		if(transitioning) return;
		transitioning = true;
		iTween.ValueTo(gameObject, iTween.Hash("from", Color.clear, "to", dimColor, "onupdate", "UpdateColor", "time", 0.5f, "ignoretimescale", true, "oncomplete", "finishTransition"));
	}
	
	void finishTransition() {
		transitioning = false;
	}
	
	/// <summary>
	/// Keep this name, since iTween reaches it through the "onupdate" string.
	/// </summary>
	public void UpdateColor(Color newColor) {
		renderer.material.color = newColor;
	}
	
	public void FadeOut() {
		print ("Fading Out");
		if(transitioning) return;
		transitioning = true;
		print ("fadeout");
		iTween.ValueTo(gameObject, iTween.Hash("from", dimColor, "to", Color.clear, "onupdate", "UpdateColor", "time", 0.5f, "ignoretimescale", true, "oncomplete", "finishTransition"));
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
