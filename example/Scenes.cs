// The host's part of the Unity editor: the game's six scenes built in code (as its scene files laid
// them out), the prefabs and the blank placeholder resources the scripts load, and input helpers
// (tap, swipe, aim) that the example program and the tests share.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Spell = GameSceneScript.SpellType;

public static class Scenes
{
	public static GameObject GvhPrefab, ZombiePrefab, KunaiPrefab, BombPrefab, HitPrefab, SmokePrefab, ExplosionPrefab, AchvPopPrefab;
	public static GameObject[] Shurikens = new GameObject[4];
	public const int HudLayer = 8;

	static readonly List<GameObject> made = new List<GameObject>();

	// ---------------------------------------------------------------- registration

	/// <summary>Builds the prefabs and resources and registers the six scenes in build order.</summary>
	public static void Register()
	{
		made.Clear();
		Prefabs();
		Serialize();
		Scene("MenuScene", Menu);
		Scene("GameScene", () => Play(false));
		Scene("GameOverScene", GameOver);
		Scene("TutorialScene", () => Play(true));
		Scene("unibillDemo", UnibillDemo);
		Scene("TargetScene", Target);
	}

	static void Scene(string name, Action build)
	{
		Host.AddScene(name, () => { made.Clear(); build(); Serialize(); });
	}

	// What Unity's scene and prefab files give every script: public strings, lists and arrays are
	// never null after loading (empty when the inspector left them so).
	static void Serialize()
	{
		foreach (GameObject g in made)
			foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>())
				foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					if (f.GetValue(mb) != null || f.IsInitOnly) continue;
					Type t = f.FieldType;
					if (t == typeof(string)) f.SetValue(mb, "");
					else if (t.IsArray) f.SetValue(mb, Array.CreateInstance(t.GetElementType(), 0));
					else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(mb, Activator.CreateInstance(t));
				}
		made.Clear();
	}

	// ---------------------------------------------------------------- small builders

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		made.Add(g);
		return g;
	}

	static GameObject Asset(string name)
	{
		var g = Host.Prefab(name);
		made.Add(g);
		return g;
	}

	static GameObject Box(GameObject g, float sx, float sy, float sz = 0.5f, int layer = 0)
	{
		g.AddComponent<BoxCollider>().size = new Vector3(sx, sy, sz);
		g.layer = layer;
		return g;
	}

	static GameObject Button(string name, GameObject parent, float x, float y, float sx = 4, float sy = 1.5f)
	{
		return Box(Obj(name, parent, x, y), sx, sy);
	}

	static tk2dTextMesh Text(string name, GameObject parent, float x, float y, string text = "")
	{
		var t = Obj(name, parent, x, y).AddComponent<tk2dTextMesh>();
		t.text = text;
		return t;
	}

	static AudioClip Clip(string name, float length = 0.5f) { return new AudioClip(name, length); }

	static GameObject MainCamera(float x, float y, float z)
	{
		var g = Obj("Main Camera", null, x, y, z);
		g.tag = "MainCamera";
		g.AddComponent<Camera>();
		return g;
	}

	// Common to every scene: the GUI camera (orthographic, far from the world so that the HUD's
	// colliders never sit in the main camera's rays) and the GVH spawner.
	static GameObject GuiCameraAndGvh()
	{
		var g = Obj("GUI Camera", null, 1000, 0, -10);
		g.tag = "GUICam";
		var c = g.AddComponent<Camera>();
		c.orthographic = true;
		c.orthographicSize = 10;
		Obj("SpawnGVH").AddComponent<SpawnGVHScript>().gvhPrefab = GvhPrefab;
		return g;
	}

	static Transform[] Doors(float x, float y, float z)
	{
		var left = Obj("OpeningScreen", null, x - 8, y, z);
		left.AddComponent<OpeningScreenScript>();
		var right = Obj("OpeningScreen", null, x + 8, y, z);
		right.AddComponent<OpeningScreenScript>().goRight = true;
		return new[] { left.transform, right.transform };
	}

	static void SoundPlayer()
	{
		var g = Obj("SoundPlayer");
		for (int i = 0; i < 4; i++) g.AddComponent<AudioSource>();
		var sp = g.AddComponent<SoundPlayerScript>();
		foreach (FieldInfo f in typeof(SoundPlayerScript).GetFields())
			if (f.FieldType == typeof(AudioClip)) f.SetValue(sp, Clip(f.Name));
	}

	static void Effect(GameObject button, string flurryEvent)
	{
		var effect = button.AddComponent<ButtonEffectScript>();
		effect.flurryLogEvent = flurryEvent;
		// The editor links the camera that sees the menu; left empty, the script falls back to the GUI camera.
		effect.mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
	}

	static GameObject ScreenNav(string name, GameObject parent, float x, float y, int dest)
	{
		var b = Button(name, parent, x, y);
		b.AddComponent<ScreenNavButtonScript>().destScene = dest;
		return b;
	}

	// ---------------------------------------------------------------- prefabs and resources

	static void Prefabs()
	{
		HitPrefab = Asset("ShurikenHit");
		HitPrefab.AddComponent<ShurikenHitScript>();
		Obj("Sparks", HitPrefab); Obj("Flash", HitPrefab);
		SmokePrefab = Asset("SmokePuff");
		ExplosionPrefab = Asset("Explosion");
		AchvPopPrefab = Asset("AchvPop");
		AchvPopPrefab.transform.position = new Vector3(0, 14, -5);
		AchvPopPrefab.AddComponent<AchvPopScript>();
		AchvPopPrefab.AddComponent<tk2dTextMesh>();

		GvhPrefab = Asset("GlobalVarHolder");
		GvhPrefab.tag = "GVH";
		GvhPrefab.AddComponent<GlobalVarHolderScript>();
		GvhPrefab.AddComponent<UnibillScript>();
		GvhPrefab.AddComponent<StoreItemsScript>();
		GvhPrefab.AddComponent<SpellsDataScript>();
		GvhPrefab.AddComponent<AchievementsScript>();
		GvhPrefab.AddComponent<AchievementHandlerScript>().achvPopPrefab = AchvPopPrefab;
		GvhPrefab.AddComponent<FlurryScript>();

		// Zombie: two bodies, one picked at random per spawn; each body's first child holds the Animator.
		var z = ZombiePrefab = Asset("Zombie");
		z.tag = "target";
		z.AddComponent<BoxCollider>().center = new Vector3(0, 1.25f, 0);
		z.GetComponent<BoxCollider>().size = new Vector3(2, 2.5f, 1.5f);
		z.AddComponent<AudioSource>();
		z.AddComponent<ZombieScript>();
		var life = z.AddComponent<TargetLifeScript>();
		life.smokePuffPrefab = SmokePrefab;
		life.explosionPrefab = ExplosionPrefab;
		z.AddComponent<EnvAnimationScript>();
		for (int i = 1; i <= 2; i++)
		{
			var body = Obj("Body" + i, z);
			Obj("Model", body).AddComponent<Animator>();
			body.AddComponent<ZombieAccessoriesScript>().dynamite = Obj("Dynamite", body);
			body.AddComponent<ColorSetterScript>();
			body.AddComponent<Renderer>();
		}

		for (int i = 0; i < Shurikens.Length; i++)
		{
			string name = "shuriken_0" + (i + 1);
			Shurikens[i] = Projectile(name, Spell.Shuriken, false);
			Host.AddResource("Prefabs/Shurikens/" + name, Shurikens[i]);
			var mesh = Asset(name + "_mesh");
			mesh.AddComponent<MeshFilter>().mesh = new Mesh();
			Host.AddResource("Models/Shurikens/" + name + "_mesh", mesh);
		}
		KunaiPrefab = Projectile("Kunai", Spell.Kunai, true);
		BombPrefab = Projectile("Bomb", Spell.Bomb, false);
		BombPrefab.GetComponent<ThrownObjScript>().expRadius = 5;
		BombPrefab.AddComponent<RandomSpinScript>().spinMulti = 1;

		Host.AddResource("Materials/ThrownObjMats/shurikensBlank_mat", new Material("shurikensBlank_mat"));
		Host.AddResource("Materials/ThrownObjMats/shurikens_mat", new Material("shurikens_mat"));
		foreach (string s in new[] { "Zombie1", "ZombiePirate", "Button" }) Host.AddResource("Sounds/" + s, Clip(s));
	}

	// A thrown weapon: no gravity; light, so that a swipe's force makes it fly fast and straight.
	static GameObject Projectile(string name, Spell type, bool trigger)
	{
		var p = Asset(name);
		var rb = p.AddComponent<Rigidbody>();
		rb.useGravity = false;
		rb.mass = 0.2f;
		var sc = p.AddComponent<SphereCollider>();
		sc.radius = 0.3f;
		sc.isTrigger = trigger;
		var t = p.AddComponent<ThrownObjScript>();
		t.weaponType = type;
		t.ShurikenHitPrefab = HitPrefab.transform;
		t.explosionSprite = ExplosionPrefab;
		p.AddComponent<TrailRenderer>();
		var mesh = Obj("Mesh", p);
		mesh.AddComponent<MeshFilter>().mesh = new Mesh();
		mesh.AddComponent<Renderer>();
		p.AddComponent<TimedDeathScript>().lifeDur = 4;
		return p;
	}

	// ---------------------------------------------------------------- 0 MenuScene

	// The main camera looks at four panels held by the ScenesHandler; the handler moves up by
	// physicalSceneInc per panel index, and panel i sits at -physicalSceneInc * i in it, so the
	// selected panel is at y = 0 in front of the camera.
	static void Menu()
	{
		var cam = MainCamera(0, 0, -20);
		cam.camera.orthographic = true;
		cam.camera.orthographicSize = 11.5f;
		GuiCameraAndGvh();
		Doors(0, 0, -5);
		var water = Obj("WaterContainer", null, 0, -10, 5);
		water.AddComponent<WaterContainerScript>();
		var w = Obj("Water", water, -4, 0, 0);
		w.AddComponent<WaterScript>();
		Obj("WaterWaves", w);

		var handler = Obj("ScenesHandler");
		handler.AddComponent<ScenesHandlerScript>().physicalSceneInc = 40;
		var main = Obj("MainPanel", handler);
		var store = Obj("StorePanel", handler, 0, -40);
		var settings = Obj("SettingsPanel", handler, 0, -80);
		var achv = Obj("AchievementsPanel", handler, 0, -120);
		Action<string, GameObject, float, float, int> nav = (name, panel, x, y, dest) =>
		{
			var b = Button(name, panel, x, y);
			var s = b.AddComponent<BasicNavButtonScript>();
			s.destScene = dest;
			s.scenesHandler = handler;
			Effect(b, "MenuScene: " + name);
		};

		// Main panel
		Effect(ScreenNav("Play", main, 0, 5, 1), "MenuScene: Play");
		nav("StoreButton", main, -7, 0, 1);
		nav("SettingsButton", main, 0, 0, 2);
		nav("AchievementsButton", main, 7, 0, 3);
		var tw = Button("Twitter", main, -7, -5);
		tw.AddComponent<TwitterButtonScript>().isMainScreen = true;
		Effect(tw, "MenuScene: Twitter");
		var fb = Button("Facebook", main, 0, -5);
		fb.AddComponent<AndroidFacebookScript>().share = true;
		Effect(fb, "MenuScene: Facebook");
		Button("TestButton", main, 7, -5).AddComponent<TestButtonScript>();

		// Store panel
		nav("StoreBack", store, -12, 9, 0);
		Text("GoldText", store, 6, 9).gameObject.AddComponent<BasicDisplayScript>().money = true;
		var coin = Obj("GoldCoin", store, 11, 9);
		coin.AddComponent<SphereCollider>().radius = 1;
		var cr = coin.AddComponent<RotatableDisplayObjectScript>();
		cr.giveMoney = true;
		cr.mainCamera = cam;
		cr.rotateMulti = 10;
		Button("GiveMoneh", store, 11, 6, 2).AddComponent<GiveMonehScript>();
		for (int i = 0; i < 2; i++)
		{
			var tab = Button(i == 0 ? "ShurikenTab" : "SpellTab", store, -10 + 5 * i, 6.5f);
			tab.tag = "Tab";
			var tp = tab.AddComponent<TabPopScript>();
			tp.front = i == 0;
			tp.mainCamera = cam;
		}
		var display = Box(Obj("ItemDisplay", store), 3, 3);
		display.AddComponent<MeshFilter>();
		display.AddComponent<Renderer>();
		var dr = display.AddComponent<RotatableDisplayObjectScript>();
		dr.mainCamera = cam;
		dr.rotateMulti = 10;
		var notEnough = Obj("NotEnoughDisplay", store, 0, 30, -10);
		notEnough.AddComponent<ConfirmationDisplayScript>();
		notEnough.AddComponent<tk2dTextMesh>().text = "Not enough gold!";
		var bought = Obj("PurchasedDisplay", store, 0, 30, -10);
		bought.AddComponent<ConfirmationDisplayScript>();
		bought.AddComponent<tk2dTextMesh>().text = "Purchased!";

		// Buy popup (slides in from x = 40 when a store item that isn't owned is tapped)
		var buyPopup = Obj("BuyPopup", store, 40, 0, -2);
		buyPopup.AddComponent<PopupMenuScript>().menuMoveDist = 40;
		var confirm = Button("BuyConfirm", buyPopup, 0, -4);
		var bs = confirm.AddComponent<BuyShurkyScript>();
		bs.screen = buyPopup;
		bs.mainCamera = cam;

		var list = Obj("StoreList", store, -8, 0);
		var ls = list.AddComponent<StoreListScript>();
		ls.mainCamera = cam;
		ls.scrollIterationSize = 2;
		ls.scrollMulti = 1;
		for (int i = 1; i <= 4; i++)
		{
			var b = Button("StoreItem" + i, list, 0, 5 - 2 * i, 5, 1.6f);
			var s = b.AddComponent<StoreButtonScript>();
			s.mainCamera = cam;
			s.objectDisplay = display;
			s.buyConfirmButton = confirm;
			s.notEnoughDisplay = notEnough;
			b.AddComponent<tk2dSprite>();
			b.AddComponent<Renderer>();
			Text(b.name + "Cost", Text(b.name + "Text", b, 0, 0).gameObject, 2, 0);
		}

		// Spell popup (slides in from x = 40 when a spell not owned is tapped)
		var sp = Obj("SpellPopup", store, 40, 0, -2);
		var pm = sp.AddComponent<PopupMenuScript>();
		pm.menuMoveDist = 40;
		pm.actuallyDoShit = true;
		pm.nameDisplay = Text("SpellName", sp, 0, 4).gameObject;
		pm.descDisplay = Text("SpellDesc", sp, 0, 2.5f).gameObject;
		pm.amountDisplay = Text("SpellAmount", sp, 0, 1).gameObject;
		pm.amountDisplay.AddComponent<SpellAmountDisplay>();
		pm.buttonHolder = Obj("SpellButtonHolder", sp, 0, -2);
		var more = Button("SpellBuy", pm.buttonHolder, 0, 0).AddComponent<AddMoreButtonScript>();
		more.buy = true;
		more.confirmDisplay = bought;
		more.notEnoughDisplay = notEnough;
		Button("SpellClose", sp, 5, 4, 1.5f).AddComponent<MoveScreenScript>().screen = sp;
		string[] spells = { "Bomb", "Kunai", "Slow", "Shield" };
		for (int i = 0; i < 4; i++)
		{
			var b = Button(spells[i] + "Button", store, 6, 3 - 2 * i, 4, 1.6f);
			var s = b.AddComponent<SpellStoreButtonScript>();
			s.mainCamera = cam;
			s.popupMenu = sp;
			s.costText = Text(spells[i] + "Cost", b, 2, 0).gameObject;
			s.bomb = i == 0; s.kunai = i == 1; s.slowTime = i == 2; s.shield = i == 3;
		}

		// Settings panel
		nav("SettingsBack", settings, -12, 9, 0);
		for (int i = 0; i < 2; i++)
		{
			string kind = i == 0 ? "Sound" : "Music";
			var b = Button(kind + "Toggle", settings, -4 + 8 * i, 3, 3, 3);
			b.AddComponent<SpriteRenderer>();
			var t = b.AddComponent<ToggleSettingScript>();
			t.toggleType = i == 0 ? ToggleSettingScript.ToggleType.Sound : ToggleSettingScript.ToggleType.Music;
			t.onSprite = new Sprite(kind + "On");
			t.offSprite = new Sprite(kind + "Off");
			t.mainCamera = cam;
		}
		var music = Obj("Music", settings, 0, -8);
		music.AddComponent<AudioSource>().clip = Clip("MenuMusic", 120);
		music.AddComponent<AudioToggleScript>();
		Button("ClearData", settings, 0, -4).AddComponent<ClearDataButtonScript>();

		// Achievements panel: three lines, each a text whose child tagged SelectableChild shows the reward
		nav("AchievementsBack", achv, -12, 9, 0);
		var al = Obj("AchvList", achv);
		al.AddComponent<AchvListDisplay>();
		for (int i = 1; i <= 3; i++)
		{
			var line = Text("AchvLine" + i, Obj("AchvLine" + i + "Holder", al, -4, 8 - 4 * i), 0, 0);
			Text("AchvLine" + i + "Reward", line.gameObject, 10, 0).gameObject.tag = "SelectableChild";
		}

		Obj("ScriptFinder").AddComponent<ScriptFinder>().search = true;
		var plugin = Obj("PluginSetup");
		plugin.AddComponent<PluginSetupScript>();
		plugin.SetActive(false);
	}

	// ---------------------------------------------------------------- 1 GameScene, 3 TutorialScene

	// The world: main camera at (0, 5, -20) looking along +z; zombies walk on y = 0 from spawners at
	// the back (z 30..36) to movers at z 24 and z 10, then on to the player at z = -12. The pool sits
	// at the origin, the player and the movers well away from it.
	static void Play(bool tutorial)
	{
		var cam = MainCamera(0, 5, -20);
		var gui = GuiCameraAndGvh();
		var gs = cam.AddComponent<GameSceneScript>();
		gs.isTutorial = tutorial;
		var kt = cam.AddComponent<KineticThrowingScript>();
		cam.AddComponent<PauseHandlerScript>();

		// HUD, seen by the GUI camera at x = 1000 (ortho size 10: x 986.7..1013.3, y -10..10)
		var overlay = Obj("OverlayDisplay", null, 1000, 0, 5);
		overlay.AddComponent<Renderer>();
		overlay.AddComponent<OverlayDisplayScript>();
		var shield = Obj("ShieldDisplay", null, 1000, 0, 3);
		shield.AddComponent<ShieldDisplayScript>();
		Obj("ShieldBubble", shield).SetActive(false);
		Obj("ShieldGlow", shield).SetActive(false);
		var slow = Obj("SlowSound");
		slow.AddComponent<AudioSource>().clip = Clip("SlowTime", 5);
		gs.damageDisplay = overlay.transform;
		gs.shieldDisplay = shield.transform;
		gs.slowSoundScript = slow.AddComponent<SlowSoundScript>();

		var shooter = Obj("Shooter", null, 0, 4, -19);
		var ss = shooter.AddComponent<ShooterScript>();
		ss.shooterBase = Obj("ShooterBase", shooter).transform;
		ss.shooterExit = Obj("ShooterExit", shooter, 0, 0, 1).transform;
		kt.shooter = shooter.transform;
		kt.guiCamera = gui;
		kt.swipeStartingArea = Box(Obj("SwipeArea", null, 1000, -6.67f, 0), 26.7f, 6.67f, 0.1f, HudLayer);
		kt.projectileHolder = Obj("ProjectileHolder");
		kt.topLeft = Obj("TopLeft", null, -15, 16, 0);
		kt.topRight = Obj("TopRight", null, 15, 16, 0);
		kt.bottomLeft = Obj("BottomLeft", null, -15, -6, 0);
		kt.bottomRight = Obj("BottomRight", null, 15, -6, 0);
		kt.shurikenPrefab = Shurikens[2];
		kt.kunaiPrefab = KunaiPrefab;
		kt.bombPrefab = BombPrefab;
		SoundPlayer();

		string[] names = { "Bomb", "Kunai", "Slow", "Shield" };
		Spell[] types = { Spell.Bomb, Spell.Kunai, Spell.Slow, Spell.Shield };
		for (int i = 0; i < 4; i++)
		{
			var b = Box(Obj(names[i] + "Spell", null, 1011.5f, 8 - 3 * i, -1), 2, 2, 0.2f, HudLayer);
			b.AddComponent<Renderer>();
			var su = b.AddComponent<SpellUseScript>();
			su.spellType = types[i];
			su.mainCamera = cam;
			su.cameraTwo = gui;
			if (tutorial) b.AddComponent<TutorialModifyScript>().applySetting = TutorialModifyScript.ApplySetting.HideObject;
			Text(names[i] + "Cooldown", b, -1.5f, 0).gameObject.AddComponent<SpellCooldownScript>().spellType = types[i];
		}
		var lives = Obj("Lives", null, 988, 9).AddComponent<LivesScript>();
		lives.hearts = new Transform[3];
		for (int i = 0; i < 3; i++) lives.hearts[i] = Obj("Heart" + (i + 1), lives.gameObject, 1.5f * i, 0).transform;
		Text("ScoreText", null, 1000, 9).gameObject.AddComponent<BasicDisplayScript>();

		// Pause: the button and the menu are seen by the main camera (their scripts cast from it), on
		// the HUD layer so projectiles pass them. The menu rests at y = -5 (out of view) and comes to y = 15.
		var fader = Obj("PauseFader", null, 1000, 0, 4);
		fader.AddComponent<Renderer>();
		fader.AddComponent<PauseFadeInScript>();
		var pause = Box(Obj("PauseButton", null, -5, 8.5f, -12), 1, 1, 0.2f, HudLayer);
		pause.AddComponent<AudioSource>().clip = Clip("Pause");
		var menu = Obj("PauseMenu", null, 0, -5, 0);
		var rt = menu.AddComponent<ResumeTimerScript>();
		rt.gameScene = cam;
		rt.pauseMenu = menu;
		rt.pauseDisplay = Text("PauseText", menu, 0, 0, "Paused").gameObject;
		rt.pauseButton = pause;
		rt.pauseFader = fader.transform;
		var resume = Box(Obj("ResumeButton", menu, 0, -3, 0), 6, 2, 0.2f, HudLayer).AddComponent<ResumeButtonScript>();
		resume.pauseMenu = menu;
		resume.pauseButton = pause;
		var pb = pause.AddComponent<PauseButtonScript>();
		pb.pauseMenu = menu;
		pb.gameScene = cam;
		pb.pauseFader = fader.transform;
		var doors = Doors(1000, 0, -5);

		var ball = Obj("CannonBall", null, -9, 7, 12);
		ball.tag = "CannonBall";
		ball.AddComponent<SphereCollider>().radius = 1.2f;
		ball.AddComponent<CannonBallController>().explosionPrefab = ExplosionPrefab;
		Box(Obj("Wall", null, 0, 10, 45), 200, 100, 1);

		// Movers and paths: each mover has a path back out that avoids the player (Harmless zombies
		// need one), and the mid movers one to the player.
		var player = Obj("Player", null, 0, 0, -12);
		player.tag = "AttackPlayer";
		var backL = Mover("MoverBackL", -8, 24); var backR = Mover("MoverBackR", 8, 24);
		var midL = Mover("MoverMidL", -6, 10); var midR = Mover("MoverMidR", 6, 10);
		Path(backL, midL, false); Path(backL, midR, false);
		Path(backR, midR, false); Path(backR, midL, false);
		Path(midL, player, true); Path(midL, backL, false);
		Path(midR, player, true); Path(midR, backR, false);

		var pool = Obj("ZombiePool");
		pool.AddComponent<ZombiePoolScript>().ZombiePrefab = ZombiePrefab.transform;
		var holder = Obj("TargetHolder");
		holder.AddComponent<TargetHolderScript>();
		var spawner = Obj("Spawner");
		Func<string, float, float, SpawnControllerScript.SpawnerType, float, float, Transform> spawn = (name, x, z, type, tx, tz) =>
		{
			var s = Obj(name, spawner, x, 0, z);
			var zs = s.AddComponent<ZombieSpawnerScript>();
			zs.zombiePool = pool.transform;
			zs.targetHolder = holder.transform;
			zs.spawnerType = type;
			var to = Obj(name + "To", s);
			to.transform.position = new Vector3(tx, 0, tz);
			to.AddComponent<SpawnToScript>();
			zs.SpawnToPos = to.transform;
			return s.transform;
		};
		var front1 = spawn("SpawnerFront1", -10, 14, SpawnControllerScript.SpawnerType.Front, -6, 11);
		var front2 = spawn("SpawnerFront2", 10, 14, SpawnControllerScript.SpawnerType.Front, 6, 11);
		if (!tutorial)
		{
			spawn("SpawnerDefault1", -12, 30, SpawnControllerScript.SpawnerType.Default, -8, 25);
			spawn("SpawnerDefault2", 12, 30, SpawnControllerScript.SpawnerType.Default, 8, 25);
			spawn("SpawnerBack", 0, 36, SpawnControllerScript.SpawnerType.Back, 7, 26);
			var sc = Obj("SpawnController").AddComponent<SpawnControllerScript>();
			sc.targetHolder = holder.transform;
			sc.Spawner = spawner.transform;
			sc.zombiePool = pool;
		}
		else
		{
			var dialogue = Text("Dialogue", null, 1000, 5);
			dialogue.gameObject.AddComponent<DialogueHandlerScript>();
			var hand = Obj("Hand", null, 1000, -8, -1);
			hand.AddComponent<Renderer>();
			hand.AddComponent<HandScript>();
			var th = Obj("TutorialHandler").AddComponent<TutorialHandlerScript>();
			th.dialogue = dialogue.transform;
			th.tutorialHand = hand.transform;
			th.zombieSpawners = new[] { front1, front2 };
			th.doors = doors;
		}
	}

	static GameObject Mover(string name, float x, float z)
	{
		var m = Obj(name, null, x, 0, z);
		m.tag = "Movers";
		m.AddComponent<PathTriggerScript>();
		return m;
	}

	static void Path(GameObject from, GameObject to, bool attacksPlayer)
	{
		var p = Obj(from.name + "To" + to.name, from).AddComponent<PathScript>();
		p.paths = new[] { to.transform };
		p.AttacksPlayer = attacksPlayer;
	}

	// ---------------------------------------------------------------- 2 GameOverScene

	static void GameOver()
	{
		MainCamera(0, 0, -20);
		GuiCameraAndGvh();
		Doors(0, 0, -5);
		Obj("GameOver").AddComponent<GameOverScript>();
		string[] texts = { "ScoreText", "HighScoreText", "MoneyEarntText", "GoldText" };
		for (int i = 0; i < 4; i++)
		{
			var d = Text(texts[i], null, -9 + 6 * i, 8).gameObject.AddComponent<BasicDisplayScript>();
			d.highScore = i == 1; d.moneyEarnt = i == 2; d.money = i == 3;
		}
		Button("SubmitScore", null, -7, 2).AddComponent<ShowLeaderboardScript>().submitScore = ShowLeaderboardScript.SubmitScore.Score;
		Button("SubmitHighScore", null, 0, 2).AddComponent<ShowLeaderboardScript>().submitScore = ShowLeaderboardScript.SubmitScore.HighScore;
		Button("Twitter", null, 7, 2).AddComponent<TwitterButtonScript>().isMainScreen = false;
		ScreenNav("MenuButton", null, -5, -5, 0);
		ScreenNav("RetryButton", null, 5, -5, 1);
	}

	// ---------------------------------------------------------------- 4 unibillDemo

	static void UnibillDemo()
	{
		MainCamera(0, 0, -20);
		GuiCameraAndGvh();
		var packs = new[] { UnibillScript.Items.SmallPack, UnibillScript.Items.MediumPack, UnibillScript.Items.HugePack };
		for (int i = 0; i < 3; i++)
			Button(packs[i].ToString(), null, -7 + 7 * i, 2).AddComponent<PurchaseItemButtonScript>().PurchaseItem = packs[i];
		Text("GoldText", null, 0, 7).gameObject.AddComponent<BasicDisplayScript>().money = true;
		ScreenNav("BackButton", null, 0, -5, 0);
	}

	// ---------------------------------------------------------------- 5 TargetScene

	// The older thrower: a swipe starting on SwipeStart (lower part of the GUI camera's view) and
	// released over the backdrop throws at the point of the plane z = 0 under the release point,
	// where three pop-up targets stand.
	static void Target()
	{
		var cam = MainCamera(0, 5, -20);
		var gui = GuiCameraAndGvh();
		var ts = cam.AddComponent<ThrowingScript>();
		ts.throwForce = 400;
		ts.projectedWidth = 30.8f;
		ts.projectedHeight = 23.1f;
		ts.projectedLocation = new Vector3(0, 3.5f, 0);
		ts.throwMaxFreq = 0.3f;
		ts.shurikenPrefab = Shurikens[2];
		ts.bombPrefab = BombPrefab;
		ts.projectileHolder = Obj("ProjectileHolder");
		ts.guiCamera = gui;
		ts.swipeStartObj = Box(Obj("SwipeStart", null, 1000, -7, 0), 26.7f, 6, 0.1f, HudLayer);
		Box(Obj("Backdrop", null, 1000, 0, 1), 26.7f, 20, 0.1f, HudLayer);
		cam.AddComponent<SetEquipItemsScript>();
		SoundPlayer();
		var pool = Obj("ZombiePool");
		var zp = pool.AddComponent<ZombiePoolScript>();
		zp.ZombiePrefab = ZombiePrefab.transform;
		zp.initialZombies = 3;
		Box(Obj("Wall", null, 0, 10, 45), 200, 100, 1);
		for (int i = 0; i < 3; i++)
		{
			var t = (GameObject)UnityEngine.Object.Instantiate(ZombiePrefab, new Vector3(-8 + 8 * i, 1, 0), Quaternion.identity);
			t.name = "Target" + (i + 1);
			var tm = t.AddComponent<TargetMovementScript>();
			tm.moveInc = 5;
			tm.popupDuration = 6;
			// The third target walks left and back on alternate pops.
			tm.walkLeft = i == 2;
			tm.walkDist = 4;
			tm.walkSpeed = 2;
			t.AddComponent<ReverseRotationScript>();
			made.Add(t);
		}
	}

	// ---------------------------------------------------------------- input helpers (example and tests)

	/// <summary>
	/// The screen point where a camera sees go's collider (its centre) and the ray from there hits that
	/// collider first. Cameras are tried in order: prefer (if given), the main camera, then the others
	/// (the GUI camera); in these layouts each tappable object is seen only by the camera its script casts
	/// from (the HUD by the GUI camera at x = 1000, everything else by the main camera).
	/// </summary>
	public static Vector3 ScreenPointOf(GameObject go, Camera prefer = null)
	{
		Collider col = go.collider;
		Vector3 c = go.transform.position;
		if (col is BoxCollider b) c = go.transform.TransformPoint(b.center);
		if (col is SphereCollider s) c = go.transform.TransformPoint(s.center);
		var cams = new List<Camera>();
		if (prefer != null) cams.Add(prefer);
		if (Camera.main != null && !cams.Contains(Camera.main)) cams.Add(Camera.main);
		foreach (Camera k in UnityEngine.Object.FindObjectsOfType(typeof(Camera))) if (!cams.Contains(k)) cams.Add(k);
		foreach (Camera k in cams)
		{
			Vector3 p = k.WorldToScreenPoint(c);
			if (p.z <= 0 || p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height) continue;
			p.z = 0;
			RaycastHit hit;
			if (col == null || Physics.Raycast(k.ScreenPointToRay(p), out hit) && hit.collider == col) return p;
		}
		throw new InvalidOperationException("no camera hits " + go.name + " first");
	}

	/// <summary>Presses and releases the mouse over the active object of that name, a frame apart.</summary>
	public static Vector3 Tap(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) throw new ArgumentException("no active object named " + name);
		return Tap(ScreenPointOf(go));
	}

	public static Vector3 Tap(Vector3 p)
	{
		Host.MouseMove(p.x, p.y);
		Host.MouseDown();
		Host.Step();
		Host.MouseUp();
		Host.Step();
		return p;
	}

	/// <summary>Presses at (x1, y1), moves evenly and releases at (x2, y2) seconds later.</summary>
	public static void Swipe(float x1, float y1, float x2, float y2, float seconds = 0.2f)
	{
		const float dt = 1f / 60f;
		Host.MouseMove(x1, y1);
		Host.MouseDown();
		Host.Step(dt);
		for (float t = dt; t < seconds - 1e-4f; t += dt)
		{
			Host.MouseMove(x1 + (x2 - x1) * t / seconds, y1 + (y2 - y1) * t / seconds);
			Host.Step(dt);
		}
		Host.MouseMove(x2, y2);
		Host.MouseUp();
		Host.Step(dt);
	}

	/// <summary>
	/// The swipe (x1, y1, x2, y2) whose throw by KineticThrowingScript flies through the world point
	/// target: it starts in the swipe area (bottom middle of the screen); the shooter sits 1 unit in
	/// front of the camera under the press, looks at the release point 3 units in front, and a shuriken
	/// or bomb gets an extra upward push of 1/9 of its forward one (a kunai none), which the aim allows for.
	/// </summary>
	public static float[] AimSwipe(Vector3 target, bool kunai = false)
	{
		Camera cam = Camera.main;
		Transform ct = cam.transform;
		float x1 = Screen.width / 2f, y1 = Screen.height / 8f;
		Vector3 a = cam.ScreenToWorldPoint(new Vector3(x1, y1, 1)) + new Vector3(0, -0.5f, 0.2f);
		Vector3 u = (target - a).normalized, d = u;
		if (!kunai)
		{
			Vector3 n = (Vector3.up - Vector3.Dot(Vector3.up, u) * u).normalized;
			float th = (float)Math.Atan(1.0 / 9.0);
			d = u * Mathf.Cos(th) - n * Mathf.Sin(th);
		}
		float s = (3 - Vector3.Dot(a - ct.position, ct.forward)) / Vector3.Dot(d, ct.forward);
		Vector3 p = cam.WorldToScreenPoint(a + d * s + new Vector3(0, 0.45f, 0));
		return new[] { x1, y1, p.x, p.y };
	}

	/// <summary>The centre of the zombie's (or any object's) box collider in the world.</summary>
	public static Vector3 CentreOf(GameObject go)
	{
		var b = go.GetComponent<BoxCollider>();
		return b != null ? go.transform.TransformPoint(b.center) : go.transform.position;
	}

	/// <summary>Throws at the object with KineticThrowingScript's weapon of the moment (GameScene, TutorialScene).</summary>
	public static void ThrowAt(GameObject target, float seconds = 0.1f)
	{
		var kt = Camera.main.GetComponent<KineticThrowingScript>();
		float[] s = AimSwipe(CentreOf(target), kt != null && kt.weaponType == Spell.Kunai);
		Swipe(s[0], s[1], s[2], s[3], seconds);
	}
}
