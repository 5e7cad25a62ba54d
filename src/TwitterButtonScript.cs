using UnityEngine;


/// <summary>
/// Twitter button script. When tapped, opens a tweet page so the user can share
/// the game or their score. Used the URL scheme described here:
/// https://dev.twitter.com/docs/intents
/// </summary>
public class TwitterButtonScript : MonoBehaviour 
{
	GameObject globalVarHolder;
	GlobalVarHolderScript gvh;

	public Camera mainCamera;
	public bool isMainScreen = true;

	private const string TWITTER_ADDRESS = "http://twitter.com/intent/tweet";
	private const string TWEET_LANGUAGE = "en"; // 'en' for english(default)


	// Use this for initialization
	void Start () {
		globalVarHolder = GameObject.FindGameObjectWithTag("GVH");
		gvh = globalVarHolder.GetComponent<GlobalVarHolderScript>();


		// Falls back to the scene's main camera when none is set in the inspector.
		if(mainCamera == null)
		{
			mainCamera = Camera.main;
		}
	}
	

	// Update is called once per frame
	void Update () 
	{
		if(Input.GetMouseButtonDown(0))
		{	
			Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hitInfo;
			
			// Only a tap on this button's own collider shares.
			if(Physics.Raycast(ray, out hitInfo))
			{
				if(hitInfo.collider == gameObject.collider)
				{
					ShareToTwitter ();
				}
			}
		}
	}
	
	// Share to twitter
	void ShareToTwitter ()
	{
		print ("SharingToTwitter");
		string subject;

		// The main screen shares a generic message; other screens include the score held in the
		// global variable holder.
		if(isMainScreen)
		{
			subject = "I'm playing Ninjas Vs Zombies and its Awesome!";
		}
		else
		{
			subject = "Just got " + gvh.score + " in Ninjas vs Pirates Android. Beat that!";
		}
		// Both values are URL-escaped so spaces and punctuation survive in the query string.
		Application.OpenURL(TWITTER_ADDRESS + 
		                    "?text=" + WWW.EscapeURL(subject) + 
		                    "&lang=" + WWW.EscapeURL(TWEET_LANGUAGE));
	}
}
