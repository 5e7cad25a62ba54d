using UnityEngine;

//Using this class to manage all singleton objects in the game.
//Could be expaned for all game settings
public class GameGlobals : MonoBehaviour
{
	/// <summary>
	/// Cached lookups. Each one is searched for on first use and kept afterwards. A destroyed
	/// object reads as null in Unity, so the next call searches again.
	/// </summary>
	private static GlobalVarHolderScript gvh = null;
	private static SoundPlayerScript soundPlayer = null;
	private static GameSceneScript gameSceneScript = null;
	private static OverlayDisplayScript overlayScript = null;
	private static FlurryScript flurryScript = null;

	public static int knifeDamage = 200;
	public static int bombDamage = 100;
	public static float submitScore;									//score to submit into online leaderboard
	// Use this for initialization
	void Start ()
	{

	}

	/// <summary>
	/// Throws if no object tagged "GVH" exists in the scene.
	/// </summary>
	public static GlobalVarHolderScript GetGVH()
	{
		if (gvh == null)
		{
			GameObject GVH = GameObject.FindGameObjectWithTag("GVH");
			gvh = GVH.GetComponent<GlobalVarHolderScript>();
		}
		return gvh;
	}

	public static FlurryScript getFlurryScript()
	{
		if(flurryScript == null)
		{
			flurryScript = GameGlobals.GetGVH().GetComponent<FlurryScript>();
		}

		return flurryScript;
	}

	public static SoundPlayerScript GetSoundPlayer()
	{
		if (soundPlayer == null)
		{
			GameObject sound = GameObject.Find("SoundPlayer");
			soundPlayer = sound.GetComponent<SoundPlayerScript>();
		}
		return soundPlayer;
	}

	public static GameSceneScript GetGameSceneScript()
	{
		if (gameSceneScript == null)
		{
			// Needs the main camera, meaning the camera tagged MainCamera, to carry
			// GameSceneScript.
			gameSceneScript = Camera.main.GetComponent<GameSceneScript>();
		}
		return gameSceneScript;
	}

	public static OverlayDisplayScript GetOverlayDisplayScript()
	{
		if (overlayScript == null)
		{
			GameObject overlay = GameObject.Find("OverlayDisplay");
			overlayScript = overlay.GetComponent<OverlayDisplayScript>();
		}
		return overlayScript;
	}
	// Update is called once per frame
	void Update ()
	{

	}
}
