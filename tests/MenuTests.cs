using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static Vector3 Pos(string name) { return GameObject.Find(name).transform.position; }

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", got " + actual);
	}

	static void Store(int gold)
	{
		Unibiller.CreditBalance("gold", gold);
		Load("MenuScene");
		Scenes.Tap("StoreButton");
		Host.Run(0.1f);
	}

	// One GVH kept across loads, the doors slide 17 units aside, the analytics session starts.
	[Fact]
	public void MenuOpensWithOneGvhOpenDoorsAndAnalytics()
	{
		Load("MenuScene", 1.5f);
		GameObject gvh = GameObject.FindGameObjectWithTag("GVH");
		var doors = GameObject.FindObjectsOfType(typeof(OpeningScreenScript));
		Assert.Equal(2, doors.Length);
		foreach (OpeningScreenScript d in doors) Assert.Equal(d.goRight ? 25f : -25f, d.transform.position.x, 2);
		Assert.Contains("FlurryAgent: session started", Host.Log);
		Assert.Contains(Host.Log, l => l.StartsWith("Flurry Event: ") && l.EndsWith(" Start\""));
		Load("unibillDemo");
		Load("MenuScene");
		Assert.Single(GameObject.FindGameObjectsWithTag("GVH"));
		Assert.Same(gvh, GameObject.FindGameObjectWithTag("GVH"));
	}

	// Nav buttons move the panels and log their press (Play shrinks while held), a tapped tab comes forward, Play opens the tutorial once, then the game.
	[Fact]
	public void NavButtonsTabsAndPlay()
	{
		Load("MenuScene");
		string[] buttons = { "StoreButton", "StoreBack", "SettingsButton", "SettingsBack", "AchievementsButton", "AchievementsBack" };
		float[] ys = { 40, 0, 80, 0, 120, 0 };
		for (int i = 0; i < buttons.Length; i++)
		{
			Scenes.Tap(buttons[i]);
			Assert.Equal(ys[i], Pos("ScenesHandler").y);
			Assert.Single(Host.Log, "Flurry Event: \"MenuScene: " + buttons[i] + "\"");
		}
		Scenes.Tap("StoreButton");
		Scenes.Tap("SpellTab");
		Assert.Equal(-3f, Pos("SpellTab").z);
		Assert.Equal(3f, Pos("ShurikenTab").z);
		Scenes.Tap("ShurikenTab");
		Assert.Equal(0f, Pos("ShurikenTab").z);
		Assert.Equal(0f, Pos("SpellTab").z);

		Load("MenuScene");
		Transform play = GameObject.Find("Play").transform;
		Vector3 scale = play.localScale;
		Vector3 p = Scenes.ScreenPointOf(play.gameObject);
		Host.MouseMove(p.x, p.y);
		Host.MouseDown();
		Host.Step();
		Near(scale / 1.2f, play.localScale);
		Host.MouseUp();
		Host.Step();
		Assert.Equal("TutorialScene", Application.loadedLevelName);
		Assert.Single(Host.Log, "Flurry Event: \"MenuScene: Play\"");
		Load("MenuScene");
		Scenes.Tap("Play");
		Assert.Equal("GameScene", Application.loadedLevelName);
	}

	// Sound and music toggles flip settings, sprites and the music source; clear data takes 21 taps.
	[Fact]
	public void SettingsTogglesAndClearData()
	{
		Load("MenuScene");
		Scenes.Tap("SettingsButton");
		var music = GameObject.Find("Music").GetComponent<AudioSource>();
		foreach (bool on in new[] { false, true })
		{
			Scenes.Tap("SoundToggle");
			Scenes.Tap("MusicToggle");
			Assert.Equal(on, Gvh.sound);
			Assert.Equal(on, Gvh.music);
			Assert.Equal(on ? "SoundOn" : "SoundOff", GameObject.Find("SoundToggle").GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal(on ? "MusicOn" : "MusicOff", GameObject.Find("MusicToggle").GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal(on, music.enabled);
		}

		Gvh.score = 10; Gvh.highScore = 50;
		Gvh.ownedItems.Add("shuriken_02"); Gvh.equipThrownObj = "shuriken_02";
		for (int i = 0; i < 20; i++) Scenes.Tap("ClearData");
		Assert.Equal(10f, Gvh.score);
		Assert.Equal(50f, Gvh.highScore);
		Assert.Equal(2, Gvh.ownedItems.Count);
		Assert.Equal("shuriken_02", Gvh.equipThrownObj);
		Scenes.Tap("ClearData");
		Host.Run(0.1f);
		Assert.Equal(0f, Gvh.score);
		Assert.Equal(0f, Gvh.highScore);
		Assert.Empty(Gvh.ownedItems);
		Assert.Equal("", Gvh.equipThrownObj);
	}

	// A shuriken bought with enough gold is paid, owned and equipped; too little gold drops the not-enough display in and out.
	[Fact]
	public void StoreShurikenBuyAndNotEnough()
	{
		Store(1000);
		Scenes.Tap("StoreItem2");
		Host.Run(0.1f);
		Scenes.Tap("BuyConfirm");
		Host.Run(0.1f);
		Assert.Equal(800, Gold);
		Assert.Equal("shuriken_02", Gvh.equipThrownObj);
		Assert.Contains("shuriken_02", Gvh.ownedItems);
		Assert.Equal("Owned", Text("StoreItem2Cost"));

		Scenes.Tap("StoreItem4");
		Host.Run(0.1f);
		Scenes.Tap("BuyConfirm");
		Host.Run(0.7f);
		Vector3 item = Pos("StoreItem4");
		Near(item + new Vector3(0, 0, -10), Pos("NotEnoughDisplay"));
		Host.Run(2.5f);
		Near(item + new Vector3(0, -20, -10), Pos("NotEnoughDisplay"));
		Assert.Equal(800, Gold);
		Assert.Equal("shuriken_02", Gvh.equipThrownObj);
		Assert.DoesNotContain("shuriken_01", Gvh.ownedItems);
		Assert.Equal("1000", Text("StoreItem4Cost"));
	}

	// A spell button opens the popup with its name; buying takes the cost, marks it owned and counts it (a shield has no count), the equipped shuriken stays; the close button shuts it.
	[Fact]
	public void StoreSpellBuy()
	{
		Store(1000);
		Scenes.Tap("BombButton");
		Host.Run(0.1f);
		Assert.Equal(0f, GameObject.Find("SpellPopup").transform.localPosition.x, 3);
		Assert.Equal("Clay Bomb", Text("SpellName"));
		Scenes.Tap("SpellBuy");
		Host.Run(0.3f);
		Assert.Equal(500, Gold);
		Assert.Contains("bomb", Gvh.ownedItems);
		Assert.Equal("shuriken_03", Gvh.equipThrownObj);
		Assert.Equal("Owned", Text("BombCost"));
		Scenes.Tap("SpellClose");
		Assert.Equal(40f, GameObject.Find("SpellPopup").transform.localPosition.x, 3);
		Host.Run(3);
		Scenes.Tap("ShieldButton");
		Host.Run(0.1f);
		Scenes.Tap("SpellBuy");
		Host.Run(0.3f);
		Assert.Equal(350, Gold);
		Assert.Contains("shield", Gvh.ownedItems);
		var spells = Gvh.GetComponent<SpellsDataScript>();
		Assert.Equal(new[] { 1, 0 }, new[] { spells.bombAmount, spells.slowTimeAmount });
	}

	// Rule: the store list scrolls only between where it was placed and its limit (0 for four items).
	[Fact]
	public void StoreListStaysWithinItsScrollBounds()
	{
		Host.LoadScene("MenuScene");
		Transform list = GameObject.Find("StoreList").transform;
		list.localPosition = new Vector3(-8, -2, 0);
		Host.Run(0.5f);
		Scenes.Tap("StoreButton");
		Vector3 p = Scenes.ScreenPointOf(GameObject.Find("StoreItem1"));
		Host.MouseMove(p.x, p.y);
		Host.MouseDown();
		Host.Step();
		for (int i = 1; i <= 10; i++) { Host.MouseMove(p.x, p.y + 5 * i); Host.Step(); }
		Host.MouseUp();
		Host.Step();
		Assert.Equal(-2f, list.localPosition.y, 2);
	}

	// The test aids add 200 gold a tap and 99 money a held frame; the test button opens the purchase scene; packs go unpaid.
	[Fact]
	public void GoldAidsTestButtonAndUnpaidPacks()
	{
		Store(0);
		Scenes.Tap("GoldCoin");
		Scenes.Tap("GoldCoin");
		Host.Run(0.1f);
		Assert.Equal(400, Gold);
		Assert.Equal("400", Text("GoldText"));
		Vector3 p = Scenes.ScreenPointOf(GameObject.Find("GiveMoneh"));
		Host.MouseMove(p.x, p.y);
		Host.MouseDown();
		Host.Run(3f / 60f);
		Host.MouseUp();
		Host.Step();
		Assert.Equal(297f, Gvh.money);

		Scenes.Tap("StoreBack");
		Scenes.Tap("TestButton");
		Assert.Equal("unibillDemo", Application.loadedLevelName);
		Host.Run(0.1f);
		foreach (string pack in new[] { "SmallPack", "MediumPack", "HugePack" })
		{
			Scenes.Tap(pack);
			Assert.Contains(Host.Log, l => l.StartsWith("Unibiller: no store here") && l.EndsWith("." + pack.ToLower() + " went unpaid"));
		}
		Host.Run(0.1f);
		Assert.Equal(400, Gold);
		Assert.Equal("400", Text("GoldText"));
	}

	// Rule: a debit over the balance is refused and takes nothing (a spell bought with too little gold).
	[Fact]
	public void SpellOverBalanceIsRefused()
	{
		Store(499);
		Scenes.Tap("BombButton");
		Host.Run(0.1f);
		Scenes.Tap("SpellBuy");
		Host.Run(0.6f);
		Assert.Equal(499, Gold);
		Assert.DoesNotContain("bomb", Gvh.ownedItems);
		Assert.Equal("500", Text("BombCost"));
		Near(Pos("SpellBuy") + new Vector3(0, 0, -10), Pos("NotEnoughDisplay"));
	}

	// Selecting the ScriptFinder with search ticked prints the PluginSetupScript, once per tick.
	[Fact]
	public void ScriptFinderPrintsPluginSetup()
	{
		Load("MenuScene");
		GameObject finder = GameObject.Find("ScriptFinder");
		Host.Select(finder);
		Assert.Single(Host.Log, "PluginSetup (PluginSetupScript)");
		Host.Select(finder);
		Assert.Single(Host.Log, "PluginSetup (PluginSetupScript)");
		finder.GetComponent<ScriptFinder>().search = true;
		Host.Select(finder);
		Assert.Equal(2, Host.Log.FindAll(l => l == "PluginSetup (PluginSetupScript)").Count);
	}
}
