// Stand-in for the Flurry analytics agent: each call writes a line to the log; nothing is sent.
using UnityEngine;

public class FlurryAgent
{
	public void onStartSession(string apiKey) { Debug.Log("FlurryAgent: session started"); }
	public void onPageView() { Debug.Log("FlurryAgent: page view"); }
	public void logEvent(string eventId) { Debug.Log("FlurryAgent: event \"" + eventId + "\""); }
	public void onEndSession() { Debug.Log("FlurryAgent: session ended"); }
}
