using UnityEngine;

public class TutorialModifyScript : MonoBehaviour {

	public enum ApplySetting { None, HideObject, HideRenderer };
	public ApplySetting applySetting;

	// Use this for initialization
	void Awake () 
	{
		switch (applySetting) 
		{
		case ApplySetting.None:
			break;
		// Applied in Awake so the object is hidden before any Start runs.
		case ApplySetting.HideObject:
			gameObject.SetActive(false);
			break;
		// HideRenderer currently changes nothing.
		case ApplySetting.HideRenderer:
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
