/*
 * End-to-end play tests that drive the game's scenes through a stepped host and check their rules:
 * the tutorial, round spawning and lives, throws and scoring, spells, pause, game-over payout,
 * achievements, target practice and hit rules. The shared helpers advance simulated time in 1/30 s
 * frames until a condition holds, or until a time limit runs out. They create zombies through
 * named spawner objects, and `Arena` turns off automatic spawning first. Assertions read state
 * through the `Gvh` globals, texts and colours looked up by object name, and the host log parsed
 * by `Thrown`.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using ZT = ZombieScript.ZombieType;

public class PlayTests : GameTest
{
	/// <summary>
	/// Steps the host 1/30 s at a time until `done` holds or about `max` seconds of simulated time
	/// have passed, then checks `done` once more so the result matches the final state; with `max`
	/// 1 that is roughly 30 frames.
	/// </summary>
	static bool Until(Func<bool> done, float max = 20)
	{
		for (float t = 0; t < max && !done(); t += 1 / 30f) Host.Step(1 / 30f);
		return done();
	}

	/// <summary>
	/// Uses Unity's tag lookup, which returns only active objects, so killed zombies that have been
	/// deactivated drop out of the result.
	/// </summary>
	static GameObject[] Zombies() { return GameObject.FindGameObjectsWithTag("target"); }

	static GameSceneScript Scene { get { return Camera.main.GetComponent<GameSceneScript>(); } }

	/// <summary>
	/// Throws up to 8 times, waiting up to 1 s after each, and stops as soon as the zombie is
	/// inactive; it reports nothing, so callers assert the kill themselves.
	/// </summary>
	static void Kill(GameObject z)
	{
		for (int i = 0; i < 8 && z.activeSelf; i++) { Scenes.ThrowAt(z); Until(() => !z.activeSelf, 1); }
	}

	/// <summary>
	/// Switching off SpawnController leaves only the zombies a test spawns itself; the half second
	/// lets the scene settle first.
	/// </summary>
	static void Arena()
	{
		Host.LoadScene("GameScene");
		GameObject.Find("SpawnController").SetActive(false);
		Host.Run(0.5f);
	}

	/// <summary>
	/// One step lets the spawn take effect; the newest child of TargetHolder is then taken to be
	/// the zombie just made.
	/// </summary>
	static GameObject Spawn(string spawner, ZT type)
	{
		GameObject.Find(spawner).GetComponent<ZombieSpawnerScript>().SpawnZombie(type);
		Host.Step();
		Transform h = GameObject.Find("TargetHolder").transform;
		return h.GetChild(h.childCount - 1).gameObject;
	}

	static Color ColorOf(string name) { return GameObject.Find(name).renderer.material.color; }

	/// <summary>
	/// Keeps only the thrown object's name, in log order; for example `Flurry Event: "GameScene:
	/// Throwing shuriken_01(Clone)"` yields `shuriken_01(Clone)`.
	/// </summary>
	static string[] Thrown()
	{
		const string prefix = "Flurry Event: \"GameScene: Throwing ";
		return Host.Log.Where(l => l.StartsWith(prefix)).Select(l => l.Substring(prefix.Length).TrimEnd('"')).ToArray();
	}

	[Fact] // The tutorial's lines, throws and kills lead into the game
	public void Tutorial_TeachesThrowingAndKillingThenOpensTheGame()
	{
		Load("TutorialScene");
		Assert.StartsWith("Welcome to ", Text("Dialogue"));
		Host.Run(3, 1 / 30f);
		Assert.Equal("Lets start with throwing your shurikens.", Text("Dialogue"));
		Host.Run(3, 1 / 30f);
		Assert.Equal("Tap and swipe the screen to throw!", Text("Dialogue"));
		Host.Run(4, 1 / 30f);
		Assert.NotNull(GameObject.Find("Hand"));
		// The swipe runs from the bottom centre of the screen upward; the hand hint stays after
		// one throw and is gone after the second.
		Scenes.Swipe(512, 96, 512, 500, 0.1f);
		Host.Run(1.1f, 1 / 30f);
		Assert.NotNull(GameObject.Find("Hand"));
		Scenes.Swipe(512, 96, 512, 500, 0.1f);
		Host.Run(0.5f, 1 / 30f);
		Assert.Null(GameObject.Find("Hand"));
		Assert.StartsWith("Good Job!", Text("Dialogue"));
		// Two waves of two zombies each, the first `Cant_Move` and the second `Harmless`, must
		// each be killed before the next dialogue.
		foreach (var kind in new[] { ZT.Cant_Move, ZT.Harmless })
		{
			Assert.True(Until(() => Zombies().Length == 2));
			Host.Run(2.5f, 1 / 30f);
			foreach (var z in Zombies()) { Assert.Equal(kind, z.GetComponent<ZombieScript>().zombieType); Kill(z); Assert.False(z.activeSelf); }
		}
		Assert.True(Until(() => Text("Dialogue") == "Alright! That was easy enough."));
		Assert.True(Until(() => Text("Dialogue") == "It's time to move on to the real deal."));
		var door = GameObject.Find("OpeningScreen").transform;
		// The opening screen slides to within about 8 units of x 1000 while the tutorial scene is
		// still loaded; the scene switch follows within 2 s.
		Assert.True(Until(() => Mathf.Abs(door.position.x - 1000) < 8.01f));
		Assert.Equal("TutorialScene", Application.loadedLevelName);
		Assert.True(Until(() => Application.loadedLevelName == "GameScene", 2));
		Assert.False(Gvh.isTutorial);
	}

	[Fact] // Zombies spawn while fewer than 3 + level are out and walk; one at the player costs a life and a heart; no lives ends the round
	public void Round_ZombiesSpawnUpToTheCapAndWalkToThePlayerUntilTheGameIsOver()
	{
		Load("GameScene");
		// Three stationary zombies fill part of the cap before automatic spawning adds Normal
		// ones.
		for (int i = 0; i < 3; i++) Spawn("SpawnerFront" + (i % 2 + 1), ZT.Cant_Move);
		// `lastNormal` starts at 1, so the first Normal zombie is not counted or checked; only a
		// later rise in the Normal count is tested against the previous frame's total.
		int lastNormal = 1, lastTotal = 4, spawns = 0;
		bool atMover = false;
		Func<bool, bool> watch = done =>
		{
			var zs = Zombies();
			var normal = zs.Where(z => z.GetComponent<ZombieScript>().zombieType == ZT.Normal).ToArray();
			// The total before the new spawn must be at most 2 + level; at level 1 that means at
			// most 3, i.e. fewer than 4.
			if (normal.Length > lastNormal) { Assert.InRange(lastTotal, 0, 2 + Gvh.GetLevel()); spawns++; }
			lastNormal = normal.Length;
			lastTotal = zs.Length;
			// A Normal zombie standing exactly on a Movers-tagged object shows it has walked its
			// route.
			atMover |= normal.Any(z => GameObject.FindGameObjectsWithTag("Movers").Any(m => m.transform.position == z.transform.position));
			return done;
		};
		Assert.True(Until(() => watch(Scene.livesLeft < 3), 30));
		Assert.True(atMover);
		Assert.Equal(2, Scene.livesLeft);
		// One more frame lets the heart display catch up with the lost life.
		Host.Step();
		Assert.NotNull(GameObject.Find("Heart2"));
		Assert.Null(GameObject.Find("Heart3"));
		Assert.True(Until(() => watch(Scene.livesLeft <= 0), 60));
		Assert.True(spawns > 2);
		Host.Step();
		Assert.Null(GameObject.Find("Heart1"));
		var door = GameObject.Find("OpeningScreen").transform;
		Assert.True(Until(() => Mathf.Abs(door.position.x - 1000) < 8.01f, 4));
		Assert.Equal(Color.white, ColorOf("OverlayDisplay"));
		Assert.True(Until(() => Application.loadedLevelName == "GameOverScene", 2));
	}

	[Fact] // A swipe throws the equipped shuriken; hits flash and kill for points; a wall hit resets only the no-miss goal
	public void Throw_HitsFlashThenKillForPoints_AWallResetsOnlyTheNoMissGoal()
	{
		Arena();
		Gvh.equipThrownObj = "shuriken_01";
		var z = Spawn("SpawnerFront1", ZT.Cant_Move);
		var life = z.GetComponent<TargetLifeScript>();
		// Two hit points let the first hit land without killing, so the flash can be observed.
		life.hp = 2;
		Scenes.ThrowAt(z);
		Assert.Equal(new[] { "shuriken_01(Clone)" }, Thrown());
		Assert.True(Until(() => life.hp == 1, 1));
		var body = z.GetComponentInChildren<ColorSetterScript>().GetComponent<Renderer>();
		Host.Run(0.1f);
		// The body colour is tinted at 0.1 s after the hit and back to white by 0.7 s.
		Assert.NotEqual(Color.white, body.material.color);
		Host.Run(0.6f);
		Assert.Equal(Color.white, body.material.color);
		// Even a `Cant_Move` zombie walks to its spawner's `To` point before the second throw.
		Assert.True(Until(() => z.transform.position == GameObject.Find("SpawnerFront1To").transform.position, 2));
		Scenes.ThrowAt(z);
		Assert.True(Until(() => !z.activeSelf, 1));
		Assert.Equal("ZombiePool", z.transform.parent.name);
		Assert.Equal("5", Text("ScoreText"));
		var goals = Gvh.GetComponent<AchievementHandlerScript>();
		// The achievement counters are score 5, one kill and one hit without a miss.
		Assert.Equal(new[] { "5", "1", "1" }, new[] { goals.achv1Data[0], goals.achv2Data[0], goals.achv3Data[0] });
		Host.Run(1);
		Scenes.ThrowAt(GameObject.Find("Wall"));
		Host.Run(1);
		Assert.Equal(new[] { "5", "1", "0" }, new[] { goals.achv1Data[0], goals.achv2Data[0], goals.achv3Data[0] });

		// Sounds: when every source is busy one is added, and it is reused once idle.
		Host.Run(3);
		var sound = GameObject.Find("SoundPlayer").GetComponent<SoundPlayerScript>();
		int sources = sound.GetComponents<AudioSource>().Length;
		// Ten-second clips keep every existing source busy, so the first bomb sound needs a new
		// source.
		for (int i = 0; i < sources; i++) sound.PlaySound(new AudioClip("long", 10));
		sound.PlaySound(sound.aBomb);
		Host.Run(1);
		// After 1 s the added source must be idle again, so this play reuses it and the count
		// grows by one, not two.
		sound.PlaySound(sound.aBomb);
		Assert.Equal(sources + 1, sound.GetComponents<AudioSource>().Length);
	}

	[Fact] // Bomb blast and kunai pierce, each for one throw; slow halves time; cooldowns grey and count; unowned stays off
	public void Spells_ArmOneThrowOrSlowTime_CoolDown_UnownedStaysDisabled()
	{
		Arena();
		Gvh.ownedItems.AddRange(new[] { "bomb", "kunai", "slow" });
		var a = Spawn("SpawnerFront1", ZT.Cant_Move);
		var b = Spawn("SpawnerFront2", ZT.Cant_Move);
		Host.Run(2.5f, 1 / 30f);
		// Placing b 3 units behind a along z puts it inside the bomb's blast.
		b.transform.position = a.transform.position + new Vector3(0, 0, 3);
		Scenes.Tap("BombSpell");
		Assert.Equal(Color.grey, ColorOf("BombSpell"));
		Assert.Equal("5", Text("BombCooldown"));
		Scenes.ThrowAt(a);
		Assert.True(Until(() => !a.activeSelf && !b.activeSelf, 2));
		// Both blast kills count toward the no-miss goal.
		Assert.Equal("2", Gvh.GetComponent<AchievementHandlerScript>().achv3Data[0]);
		Assert.True(Until(() => Text("BombCooldown") == "2", 4));
		Assert.Equal(Color.grey, ColorOf("BombSpell"));
		Scenes.ThrowAt(GameObject.Find("Wall"));
		Assert.True(Until(() => Text("BombCooldown") == "" && ColorOf("BombSpell") == Color.white, 3));

		a = Spawn("SpawnerFront1", ZT.Cant_Move);
		b = Spawn("SpawnerFront2", ZT.Cant_Move);
		Host.Run(2.5f, 1 / 30f);
		// The throw origin is estimated from the swipe's start point at screen (512, 96); b is
		// placed 4 units past a along that line so one kunai passes through both.
		Vector3 from = Camera.main.ScreenToWorldPoint(new Vector3(512, 96, 1)) + new Vector3(0, -0.5f, 0.2f);
		b.transform.position = a.transform.position + (Scenes.CentreOf(a) - from).normalized * 4;
		Scenes.Tap("KunaiSpell");
		Assert.Equal(Color.grey, ColorOf("KunaiSpell"));
		Scenes.ThrowAt(a);
		Assert.True(Until(() => !a.activeSelf && !b.activeSelf, 2));
		Host.Run(1);
		Scenes.ThrowAt(GameObject.Find("Wall"));
		// Each spell changes only the next throw, after which the equipped shuriken_03 is thrown
		// again.
		Assert.Equal(new[] { "Bomb(Clone)", "shuriken_03(Clone)", "Kunai(Clone)", "shuriken_03(Clone)" }, Thrown());
		// Four kills at 5 points each.
		Assert.Equal("20", Text("ScoreText"));

		Scenes.Tap("SlowSpell");
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal("20", Text("SlowCooldown"));
		Assert.Equal(Color.grey, ColorOf("SlowSpell"));
		// Slow time lasts between 5.8 and 6.1 s of host time.
		Host.Run(5.8f);
		Assert.Equal(0.5f, Time.timeScale);
		Host.Run(0.3f);
		Assert.Equal(1f, Time.timeScale);
		// Shield was not added to `ownedItems`, so its button stays grey and its collider stays
		// off, and it cannot be tapped.
		Assert.Equal(Color.grey, ColorOf("ShieldSpell"));
		Assert.False(GameObject.Find("ShieldSpell").collider.enabled);
	}

	[Fact] // A thrown shuriken bursts a cannonball
	public void CannonBall_HitByAThrow_ExplodesAndIsGone()
	{
		Arena();
		Scenes.ThrowAt(GameObject.Find("CannonBall"));
		Assert.True(Until(() => GameObject.Find("CannonBall") == null, 1));
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
	}

	[Fact] // The pause button and Escape stop time; resume by button or key once the menu has left
	public void Pause_ButtonOrEscape_StopsTime_ResumeBringsItBack()
	{
		Load("GameScene");
		var menu = GameObject.Find("PauseMenu").transform;
		// The first pass uses the pause and resume buttons; the second uses the Escape key for
		// both.
		for (int i = 0; i < 2; i++)
		{
			if (i == 0) Scenes.Tap("PauseButton");
			else { Host.KeyDown(KeyCode.Escape); Host.Step(); Host.Step(); }
			Assert.Equal(0f, Time.timeScale);
			Assert.Null(GameObject.Find("PauseButton"));
			Host.Run(0.7f);
			// After 0.7 s the menu is in place at y 15 and the fader is at half alpha.
			Assert.Equal(15f, menu.position.y, 2);
			Assert.Equal(0.5f, ColorOf("PauseFader").a, 2);
			if (i == 0) Scenes.Tap("ResumeButton");
			else { Host.KeyDown(KeyCode.Escape); Host.Step(); Host.Step(); }
			Host.Run(0.3f);
			// Time stays stopped for 0.3 s after resuming while the menu leaves, and runs again by
			// 0.6 s.
			Assert.Equal(0f, Time.timeScale);
			Host.Run(0.3f);
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(-5f, menu.position.y, 2);
			Assert.Equal(0f, ColorOf("PauseFader").a, 2);
			Assert.NotNull(GameObject.Find("PauseButton"));
		}
	}

	static void Round(float score)
	{
		Load("GameScene");
		Gvh.score = score;
		Gvh.isFirstTime = false;
		// With one life left, the first zombie to reach the player ends the round; 90 s allows
		// time for one to arrive.
		Scene.livesLeft = 1;
		Assert.True(Until(() => Application.loadedLevelName == "GameOverScene", 90));
		Host.Run(1);
	}

	[Fact] // The score is paid once, a beaten high score survives a restart, texts, leaderboard, tweet, buttons
	public void GameOver_PaysTheScoreOnce_KeepsTheHighScore_SubmitsTweetsAndGoesOn()
	{
		// A temporary prefs file holds the high score and gold across the simulated restart below.
		string file = Path.GetTempFileName();
		try
		{
			Host.PrefsPath = file;
			PlayerPrefs.SetFloat("hScore", 100);
			Round(120);
			// 120 beats the stored 100, so it becomes the high score; gold starts from the 120
			// earned.
			Assert.Equal(new[] { "120", "120", "120", "120" }, new[] { "ScoreText", "HighScoreText", "MoneyEarntText", "GoldText" }.Select(Text));
			Host.Run(2);
			Assert.Equal(120, Gold);
			Scenes.Tap("Twitter");
			Assert.StartsWith("http://twitter.com/intent/tweet?text=Just+got+120+in+", Host.LastUrl);
			Scenes.Tap("MenuButton");
			Host.Step();
			Assert.Equal("MenuScene", Application.loadedLevelName);

			// Quitting and resetting the host, then pointing it at the same prefs file, acts as a
			// restart of the game.
			Host.Quit();
			Host.Reset();
			Scenes.Register();
			Host.PrefsPath = file;
			Round(50);
			// The high score of 120 is kept, and gold becomes 120 + 50 = 170.
			Assert.Equal(new[] { "50", "120", "50", "170" }, new[] { "ScoreText", "HighScoreText", "MoneyEarntText", "GoldText" }.Select(Text));
			Scenes.Tap("SubmitScore");
			Scenes.Tap("SubmitHighScore");
			Assert.Equal(new[] { 50f, 120f }, PluginManager.ReturnInstance.SubmittedScores);
			Scenes.Tap("RetryButton");
			Host.Step();
			Assert.Equal("GameScene", Application.loadedLevelName);
		}
		finally { File.Delete(file); }
	}

	[Fact] // The goals list, kills advancing the kill goals, a finished goal's gold and pop-up
	public void Achievements_ListedWithReward_KillsAdvance_DoneGoalPaysAndPops()
	{
		Load("MenuScene");
		Assert.Equal(new[] { "Score Over 750 Points.", "Kill 15 Zombies.", "Kill 3 Zombies Without Missing." }, new[] { "AchvLine1", "AchvLine2", "AchvLine3" }.Select(Text));
		Assert.Equal("500g", Text("AchvLine2Reward"));
		Arena();
		var goals = Gvh.GetComponent<AchievementHandlerScript>();
		// Three kills with no misses advance the kill goal and the no-miss goal together; the
		// third kill completes the no-miss goal, which pays 500 gold and shows its pop-up.
		for (int i = 1; i <= 3; i++)
		{
			Assert.Null(GameObject.Find("AchvPop(Clone)"));
			var z = Spawn("SpawnerFront" + (i % 2 + 1), ZT.Cant_Move);
			Host.Run(2.2f, 1 / 30f);
			Kill(z);
			Host.Step();
			Assert.Equal(i.ToString(), goals.achv2Data[0]);
			Assert.Equal(i.ToString(), goals.achv3Data[0]);
			Assert.Equal(i < 3 ? 0 : 500, Gold);
		}
		Assert.Equal("Kill 3 Zombies Without Missing.", GameObject.Find("AchvPop(Clone)").GetComponent<tk2dTextMesh>().text);
	}

	[Fact] // Target practice: targets rise, fall and walk; a quick swipe throws the equipped prefab; a hit target goes down
	public void TargetPractice_TargetsPopAndWalk_AQuickSwipeThrowsTheEquippedShuriken()
	{
		Host.LoadScene("TargetScene");
		var t1 = GameObject.Find("Target1").transform;
		var walker = GameObject.Find("Target3").GetComponent<TargetMovementScript>();
		Gvh.equipThrownObj = "shuriken_01";
		Host.Step();
		// Targets start hidden at y -9.
		Assert.Equal(-9f, t1.position.y, 2);
		Assert.True(Until(() => walker.transform.position.x < 5.5f, 4));
		Assert.True(Until(() => t1.position.y > 0.9f, 4));
		// The model keeps its facing while time runs (the thrower here holds timeScale at 1).
		Transform model = t1.GetChild(0).GetChild(0);
		Vector3 facing = model.forward;
		Host.Step();
		Assert.True((model.forward - facing).magnitude < 0.05f);
		// An up period lasts 0.5 to 4 times popupDuration (6 s), one roll a period: the first periods
		// of the two standing targets are not both short.
		var standing = new[] { t1.GetComponent<TargetMovementScript>(), GameObject.Find("Target2").GetComponent<TargetMovementScript>() };
		// A `since` value of -1 means the target has not risen yet, and a `period` of 0 means its
		// first up period has not ended.
		float[] since = { -1, -1 }, period = { 0, 0 };
		Assert.True(Until(() =>
		{
			for (int i = 0; i < 2; i++)
			{
				if (standing[i].isUp && since[i] < 0) since[i] = Time.time;
				if (!standing[i].isUp && since[i] >= 0 && period[i] == 0) period[i] = Time.time - since[i];
			}
			return period[0] > 0 && period[1] > 0;
		}, 30));
		Assert.True(Mathf.Max(period[0], period[1]) > standing[0].popupDuration);
		Assert.True(Until(() => !standing[0].isUp, 30));
		Assert.True(Until(() => standing[0].isUp, 4));
		Assert.True(Until(() => t1.position.y > 0.9f, 4));
		Scenes.Swipe(512, 50, 246, 293, 0.1f);
		var thrown = GameObject.Find("ProjectileHolder").transform.GetChild(0);
		// The thrown projectile shares its mesh with the first entry of `Scenes.Shurikens`.
		Assert.Same(Scenes.Shurikens[0].GetComponentInChildren<MeshFilter>().mesh, thrown.GetComponentInChildren<MeshFilter>().mesh);
		Assert.True(Until(() => !t1.gameObject.activeSelf, 1));
	}

	[Fact] // Rules: a shielded hit costs nothing, one bigger than the lives left ends the round; a boss kill takes every zombie once; a suicide zombie spawns
	public void Hits_ShieldTakesNothing_TooFewLivesEndTheRound_ABossKillTakesEveryZombieOnce()
	{
		Arena();
		Gvh.ownedItems.Add("shield");
		var player = GameObject.Find("Player").transform;
		Scene.livesLeft = 2;
		var z = Spawn("SpawnerFront1", ZT.Normal);
		// The shield is used only once the Normal zombie is within 8 units of the player.
		Assert.True(Until(() => Vector3.Distance(z.transform.position, player.position) < 8, 60));
		Scenes.Tap("ShieldSpell");
		Assert.True(Until(() => !z.activeSelf, 3));
		// The shielded hit removes the zombie without costing a life.
		Assert.Equal(2, Scene.livesLeft);
		var boss = Spawn("SpawnerFront1", ZT.MiniBoss_Bomb);
		Assert.True(Until(() => !boss.activeSelf, 60));
		// The mini-boss's hit is bigger than the 2 lives left, so the round ends.
		Assert.True(Scene.livesLeft <= 0);
		Assert.True(Until(() => Application.loadedLevelName == "GameOverScene", 5));

		Arena();
		var goals = Gvh.GetComponent<AchievementHandlerScript>();
		// A baseline is recorded, because the kill count carries over from earlier play.
		int kills = int.Parse(goals.achv2Data[0]);
		boss = Spawn("SpawnerFront1", ZT.MiniBoss_Bomb);
		Spawn("SpawnerBack", ZT.MiniBoss_Bomb);
		Spawn("SpawnerFront2", ZT.Normal);
		Assert.Equal(ZT.Suicide, Spawn("SpawnerDefault1", ZT.Suicide).GetComponent<ZombieScript>().zombieType);
		Assert.Equal(4, Zombies().Length);
		Kill(boss);
		Assert.Empty(Zombies());
		// Killing the boss removes all four zombies, and each one, the boss included, counts
		// exactly once toward the kill goal.
		Assert.Equal((kills + 4).ToString(), goals.achv2Data[0]);
	}
}
