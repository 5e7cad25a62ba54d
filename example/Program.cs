// The example host: loads the menu and plays the game from typed commands, one per line on standard
// input, until end of input or `quit`. The commands' output goes to standard output; the game's own
// log (print, Debug.Log) goes to standard error.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Runs the game from typed commands: it registers the scenes, loads scene 0 and runs it for half a
/// second, then reads standard input until it ends or a line says quit. Each non-blank line that
/// doesn't start with # is split on spaces and handed to Command. The first word picks the action,
/// and the remaining words are rejoined as one argument. An exception from a command is printed as
/// an error line, and the loop carries on. After the loop, Host.Quit runs and a closing line about
/// PlayerPrefs is printed.
/// </summary>
static class Program
{
	const string Help = "commands: tap NAME | swipe X1 Y1 X2 Y2 [SECONDS] | key Escape|Menu | wait SECONDS | show | load SCENE | select NAME | quit";

	static void Main()
	{
		// Sets the invariant culture on the current and default threads, so number parsing and the
		// "F0"/"F2" output read and write "0.5" whatever the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Host.PrefsPath = "PlayerPrefs.txt";
		Scenes.Register();
		Host.LoadScene(0);
		Host.Run(0.5f);
		Console.WriteLine(Application.loadedLevelName + " loaded. " + Help);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// RemoveEmptyEntries drops the empty pieces left by repeated spaces, so "tap   Play"
			// still yields exactly two words.
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			if (words[0] == "quit") break;
			// Words after the first are rejoined with single spaces, so a name containing spaces,
			// such as "Main Camera", reaches tap or select whole.
			try { Command(words, string.Join(" ", words, 1, words.Length - 1)); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		}
		Host.Quit();
		Console.WriteLine("quit: PlayerPrefs saved to PlayerPrefs.txt");
	}

	/// <summary>
	/// Unparsable text throws FormatException, which the loop in Main reports as an error line.
	/// </summary>
	static float ParseFloat(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Command(string[] words, string rest)
	{
		switch (words[0])
		{
			case "tap":
				Vector3 p = Scenes.Tap(rest);
				Console.WriteLine("tapped " + rest + " at (" + p.x.ToString("F0") + ", " + p.y.ToString("F0") + ")");
				break;
			case "swipe":
				// Fewer than four numbers throws IndexOutOfRangeException, reported as an error.
				// When no fifth number is given, the swipe lasts 0.2 seconds.
				Scenes.Swipe(ParseFloat(words[1]), ParseFloat(words[2]), ParseFloat(words[3]), ParseFloat(words[4]), words.Length > 5 ? ParseFloat(words[5]) : 0.2f);
				Console.WriteLine("swiped");
				break;
			case "key":
				// Enum.Parse is case-sensitive here, so "escape" fails while "Escape" works. One
				// Host.Step follows the press.
				Host.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), rest));
				Host.Step();
				Console.WriteLine("pressed " + rest);
				break;
			case "wait":
				Host.Run(ParseFloat(rest));
				Console.WriteLine("waited " + rest + " s, now in " + Application.loadedLevelName);
				break;
			case "load":
				int index;
				// A number loads by build index, and any other text loads by name. Afterwards the
				// loaded index or name is compared, so for "load 3" anything other than
				// loadedLevel 3 becomes a "no scene" error.
				bool byIndex = int.TryParse(rest, out index);
				if (byIndex) Host.LoadScene(index); else Host.LoadScene(rest);
				if (byIndex ? Application.loadedLevel != index : Application.loadedLevelName != rest) throw new ArgumentException("no scene " + rest);
				Host.Run(0.1f);
				Console.WriteLine("loaded " + Application.loadedLevelName);
				break;
			case "select":
				GameObject go = GameObject.Find(rest);
				// GameObject.Find only returns active objects, so hidden ones can't be selected.
				if (go == null) throw new ArgumentException("no active object named " + rest);
				Host.Select(go);
				Console.WriteLine("selected " + rest);
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine(Help);
				break;
		}
	}

	static void Show()
	{
		Console.WriteLine("scene: " + Application.loadedLevelName + "  time: " + Time.time.ToString("F2") + "  timeScale: " + Time.timeScale);
		// The level, money, spell and goal lines print only while a GVH-tagged holder exists.
		GameObject g = GameObject.FindGameObjectWithTag("GVH");
		if (g != null)
		{
			var gvh = g.GetComponent<GlobalVarHolderScript>();
			Console.WriteLine("level: " + gvh.GetLevel() + "  score: " + gvh.score + "  lives: " + gvh.livesLeft + "  high score: " + gvh.highScore
				+ "  money: " + gvh.money + "  gold: " + g.GetComponent<UnibillScript>().GetGold() + "  money earned: " + gvh.moneyEarnt);
			Console.WriteLine("owned: [" + string.Join(", ", gvh.ownedItems) + "]  equipped: " + gvh.equipThrownObj
				+ "  sound: " + gvh.sound + "  music: " + gvh.music + "  first time: " + gvh.isFirstTime + "  debugText: " + gvh.debugText);
			var spells = g.GetComponent<SpellsDataScript>();
			Console.WriteLine("spells: bomb " + spells.bombAmount + ", kunai " + spells.kunaiAmount + ", slow " + spells.slowTimeAmount);
			var ah = g.GetComponent<AchievementHandlerScript>();
			var data = new[] { ah.achv1Data, ah.achv2Data, ah.achv3Data };
			// Prints at most three goals, skipping any whose data list has fewer than three
			// entries; a goal is shown as entry 2, then entry 0/entry 1.
			for (int i = 0; i < ah.activeAchvs.Count && i < 3; i++)
				if (data[i].Count >= 3) Console.WriteLine("goal " + ah.activeAchvs[i] + ": " + data[i][2] + " " + data[i][0] + "/" + data[i][1]);
		}
		foreach (tk2dTextMesh t in UnityEngine.Object.FindObjectsOfType(typeof(tk2dTextMesh)))
			Console.WriteLine("text " + t.name + ": " + t.text);
		// kt is null without a main camera or thrower. Zombies then get no aim hint, while
		// cannonballs are still aimed as a non-kunai throw.
		var kt = Camera.main != null ? Camera.main.GetComponent<KineticThrowingScript>() : null;
		foreach (ZombieScript z in UnityEngine.Object.FindObjectsOfType(typeof(ZombieScript)))
		{
			Vector3 c = Scenes.CentreOf(z.gameObject), p = Camera.main.WorldToScreenPoint(c);
			string line = "zombie " + z.name + "#" + z.GetInstanceID() + ": " + z.zombieType + " hp " + z.GetComponent<TargetLifeScript>().hp
				+ " at (" + p.x.ToString("F0") + ", " + p.y.ToString("F0") + ")";
			if (kt != null)
			{
				float[] s = Scenes.AimSwipe(c, kt.weaponType == GameSceneScript.SpellType.Kunai);
				// Each hint is written as the arguments of a swipe command ending in a 0.1-second
				// duration, ready to type back in.
				line += "  aim: swipe " + string.Join(" ", Array.ConvertAll(s, v => v.ToString("F0"))) + " 0.1";
			}
			Console.WriteLine(line);
		}
		foreach (GameObject ball in GameObject.FindGameObjectsWithTag("CannonBall"))
		{
			Vector3 p = Camera.main.WorldToScreenPoint(ball.transform.position);
			float[] s = Scenes.AimSwipe(ball.transform.position, kt != null && kt.weaponType == GameSceneScript.SpellType.Kunai);
			Console.WriteLine("cannonball " + ball.name + " at (" + p.x.ToString("F0") + ", " + p.y.ToString("F0") + ")  aim: swipe "
				+ string.Join(" ", Array.ConvertAll(s, v => v.ToString("F0"))) + " 0.1");
		}
		Console.WriteLine("last URL: " + (Host.LastUrl ?? "none") + "  scores submitted: [" + string.Join(", ", PluginManager.ReturnInstance.SubmittedScores) + "]");
	}
}
