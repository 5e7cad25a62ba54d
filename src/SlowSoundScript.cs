/*
 * Plays a pitch-sweeping sound for the slow effect. PlaySlowSound starts it at pitch 4 and tweens
 * it down to 0.4 over half a second. A coroutine then waits the given length, tweens volume to 1
 * and pitch back to 4 over 0.8 s, and stops the sound 0.9 s later.
 */
using UnityEngine;
using System.Collections;

public class SlowSoundScript : MonoBehaviour {

	private AudioSource audio;
	public float slowLength;
	
	// Use this for initialization
	void Start () {
		audio = gameObject.audio;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void PlaySlowSound(float slowLength) {
		audio.pitch = 4.0f;
		audio.Play();
		
		iTween.AudioTo(gameObject, iTween.Hash("pitch", .4f, "easetype", iTween.EaseType.easeInSine, "time", .5f));
		StartCoroutine(StopPlaying(slowLength));
	}
	
	IEnumerator StopPlaying(float slowLength) {
		yield return new WaitForSeconds(slowLength);
		iTween.AudioTo(gameObject, 1, 4.0f, 0.8f);
		yield return new WaitForSeconds(0.9f);
		audio.Stop();
	}
}
