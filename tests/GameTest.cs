// Shared set-up for the tests: a fresh engine with the example's scenes registered, PlayerPrefs in memory.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected GameTest()
	{
		Host.Reset();
		Scenes.Register();
	}

	// Opens a scene as the player reaches it and lets its doors and Start run.
	protected static void Load(string scene, float seconds = 0.5f)
	{
		Host.LoadScene(scene);
		Host.Run(seconds);
	}

	protected static GlobalVarHolderScript Gvh
	{
		get { return GameObject.FindGameObjectWithTag("GVH").GetComponent<GlobalVarHolderScript>(); }
	}

	protected static int Gold
	{
		get { return Gvh.GetComponent<UnibillScript>().GetGold(); }
	}

	protected static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<tk2dTextMesh>().text;
	}
}
