using UnityEngine;

public class WaterScript : MonoBehaviour {
	
	public float offsetHorizontal;
	public float offsetVertical;
	
	// Use this for initialization
	void Start () {
		iTween.Init(gameObject);
		
		//Water goes left and right
		Vector3 horizontalTranslate = new Vector3(transform.position.x + 8.0f, transform.position.y, transform.position.z);
		// Slides 8 units right and back every 4 s forever; the delay offsets neighbouring water
		// pieces so they do not move in step.
		iTween.MoveTo(gameObject, iTween.Hash("position", horizontalTranslate, "time", 4f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInOutSine, "delay",offsetHorizontal));
		
		// Requires at least one child, or GetChild throws.
		Transform innerContents = transform.GetChild(0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
