// Stand-in for the games-service plug-in (sign-in and leaderboard): there is no sign-in here, so a
// submitted score is only logged and kept in SubmittedScores.
using System.Collections.Generic;
using UnityEngine;

public class PluginManager
{
	static PluginManager instance;

	public static PluginManager ReturnInstance
	{
		get { if (instance == null) instance = new PluginManager(); return instance; }
	}

	public List<float> SubmittedScores = new List<float>();

	public void LogInPlayGameCenterSubmitScore(float score)
	{
		Debug.Log("PluginManager: no sign-in here; score " + score + " kept, not submitted");
		SubmittedScores.Add(score);
	}

	internal static void ResetState() { instance = null; }
}
