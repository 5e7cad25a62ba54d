/*
 * Runs an analytics session across the app's lifecycle: Start creates the agent, opens a session
 * and logs a start event; pausing ends the session and resuming reopens it; quitting logs a close
 * event and ends it. Each of these is skipped when the key equals EDITOR.
 */
using UnityEngine;

public class FlurryScript : MonoBehaviour {

	private FlurryAgent _FlurryAgent;

	private string EDITOR 				= "x";
	private string FLURRY_API 			= "YOUR_FLURRY_API_KEY";

	void Start()
	{
		if(this.FLURRY_API != this.EDITOR)
		{
			this._FlurryAgent = new FlurryAgent ();
			this._FlurryAgent.onStartSession (FLURRY_API);
			
			LogEvent("Ninja vs. Zombies Start");
			
			this._FlurryAgent.onPageView ();
		}
	}
	
	public void LogEvent(string eventID)
	{
		if (eventID == string.Empty)
		{
			return;
		}
		
		print("Flurry Event: \"" + eventID + "\"");
		
		// The null check also covers calls made before Start has created the agent.
		if(this.FLURRY_API != this.EDITOR && this._FlurryAgent != null)
		{
			this._FlurryAgent.logEvent(eventID);
		}	
	}
	
	void Update()
	{
	}

	void OnApplicationPause(bool pauseStatus)
	{
		if(this.FLURRY_API == this.EDITOR || this._FlurryAgent == null)
		{
			return;
		}
		
		if (pauseStatus) 
		{
			this._FlurryAgent.onEndSession();
		} 
		else 
		{
			this._FlurryAgent.onStartSession (FLURRY_API);
		}
	}
	
	void OnApplicationQuit()
	{
		if(this.FLURRY_API != this.EDITOR)
		{
			LogEvent("Ninja vs. Zombies Closed");
			
			this._FlurryAgent.onEndSession();
		}
	}
}
