/*
 * Loops a hint animation: a hand fades in, rises 7 units and fades out, then starts over from its
 * start position.
 */
using UnityEngine;

public class HandScript : MonoBehaviour {

	private Color transparent = Color.white;

	Vector3 startPos;
	Vector3 endPos;
	
	private Color defaultChildColour;
	private GameObject child;	
	
	// Use this for initialization
	void Start () {
		transparent.a = 0f;
		startPos = transform.position;
		endPos = transform.position;
		endPos.y +=7;

		transform.renderer.material.color = transparent;
	}
	
	public void AnimateHand()
	{
		InvokeRepeating("MoveHand", 0.0f,0.1f);
	}
	
	/// <summary>
	/// Called every 0.1 s. While an iTween component from the last cycle is still on the object it
	/// waits, so each cycle starts only after the previous one ends.
	/// </summary>
	private void MoveHand()
	{

		
		if(gameObject.GetComponent<iTween>() != null)
		{
			//dont animate
			return;
		}

		transform.renderer.material.color = transparent;
		transform.position = startPos;
		
		float time = 0.5f;
		float delay = 1.0f;							//Initial delay
		
		// Timeline: fade in from 1.0 to 1.5 s, rise until 2.25 s, fade out until 2.5 s.
		iTween.ColorTo(gameObject, iTween.Hash("color", Color.white, "time", time, "delay", delay, "includechildren", false) );
		
		delay += time;
		
		time = 0.75f;
		iTween.MoveTo(gameObject, iTween.Hash("position", endPos, "time", time, "delay", delay));
		
		delay += time;
		
		time = 0.25f;
		iTween.ColorTo(gameObject, iTween.Hash("color", transparent, "time", time, "delay", delay));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
