// Stand-in for the Unity player: its frame loop (Host, for the example program and the tests), Time, Input,
// Screen, Application, Resources, PlayerPrefs, Debug and WWW.EscapeURL.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float due, rate;
			public Invocation(MonoBehaviour owner, string method, float due, float rate)
			{
				this.owner = owner; this.method = method; this.due = due; this.rate = rate;
			}
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<Object> pendingDestroys = new List<Object>();
		internal static List<KeyValuePair<float, Object>> delayedDestroys = new List<KeyValuePair<float, Object>>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		static bool building;
		static object pendingLevel;
		static float fixedTime;
		static string prefsPath;

		public static List<string> Log = new List<string>();
		public static string LastUrl;

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) go.destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			objects.Clear(); components.Clear(); pendingDestroys.Clear(); delayedDestroys.Clear();
			invokes.Clear(); coroutines.Clear(); resources.Clear(); scenes.Clear(); Log.Clear();
			building = false; pendingLevel = null; fixedTime = 0f; prefsPath = null; LastUrl = null;
			Time.time = Time.realtimeSinceStartup = Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Input.Clear(); Input.mouseButton = false; Input.mousePosition = Vector3.zero;
			Screen.width = 1024; Screen.height = 768;
			PlayerPrefs.values.Clear();
			Application.loadedLevel = -1; Application.loadedLevelName = "";
			AudioListener.volume = 1f;
			foreach (Type t in typeof(Host).Assembly.GetTypes())
			{
				MethodInfo m = t.GetMethod("ResetState", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
				if (m != null && m.GetParameters().Length == 0) m.Invoke(null, null);
			}
		}

		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static void LoadScene(string name)
		{
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0) Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			else LoadScene(index);
		}

		public static void LoadScene(int index)
		{
			if (index < 0 || index >= scenes.Count)
			{
				Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (go.tr.parentT == null && !go.keep && !go.asset) Object.DestroyNow(go);
			pendingDestroys.Clear();
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			building = true;
			try { scenes[index].Value(); }
			finally { building = false; }
			foreach (GameObject go in objects.ToArray()) if (go.tr.parentT == null) AwakeTree(go);
		}

		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.asset = true;
			return go;
		}

		public static void AddResource(string path, Object o) { resources[path] = o; }

		public static string PrefsPath
		{
			get { return prefsPath; }
			set { prefsPath = value; PlayerPrefs.Load(); }
		}

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

		public static void MouseMove(float x, float y) { Input.mousePosition = new Vector3(x, y, 0f); }
		public static void MouseDown() { Input.mouseButton = true; Input.mouseDown = true; }
		public static void MouseUp() { Input.mouseButton = false; Input.mouseUp = true; }
		public static void KeyDown(KeyCode key) { Input.keys.Add(key); }

		public static void Select(GameObject go) { go.SendMessage("OnDrawGizmosSelected", null, SendMessageOptions.DontRequireReceiver); }

		public static void Quit()
		{
			foreach (Component c in components.ToArray())
				if (Live(c)) Call(c, "OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		public static void Run(float seconds, float realDt = 1f / 60f)
		{
			for (float t = 0f; t < seconds - 1e-4f; t += realDt) Step(realDt);
		}

		public static void Step(float realDt = 1f / 60f)
		{
			Time.realtimeSinceStartup += realDt;
			Time.deltaTime = realDt * Time.timeScale;
			Time.time += Time.deltaTime;

			foreach (Component c in components.ToArray())
				if (Live(c) && !c.started && ((Behaviour)c).enabled) { c.started = true; Call(c, "Start", null); }

			fixedTime += Time.deltaTime;
			while (fixedTime >= Time.fixedDeltaTime)
			{
				fixedTime -= Time.fixedDeltaTime;
				Physics.Simulate(Time.fixedDeltaTime);
			}

			RunMessage("Update");
			RunInvokes();
			foreach (Coroutine co in coroutines.ToArray()) if (!co.done) Advance(co);
			RunMessage("LateUpdate");

			foreach (KeyValuePair<float, Object> d in delayedDestroys.ToArray())
				if (d.Key <= Time.time) { delayedDestroys.Remove(d); pendingDestroys.Add(d.Value); }
			foreach (Object o in pendingDestroys.ToArray()) Object.DestroyNow(o);
			pendingDestroys.Clear();
			invokes.RemoveAll(i => i.owner.destroyed);
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);

			if (pendingLevel != null)
			{
				object level = pendingLevel;
				pendingLevel = null;
				if (level is int i) LoadScene(i); else LoadScene((string)level);
			}
			Input.Clear();
		}

		internal static void RequestLevel(object level)
		{
			if (level is string name ? scenes.Exists(s => s.Key == name) : (int)level >= 0 && (int)level < scenes.Count)
				pendingLevel = level;
			else
				Debug.LogError("Level '" + level + "' couldn't be loaded because it has not been added to the build settings.");
		}

		static bool Live(Component c)
		{
			return c is MonoBehaviour && !c.destroyed && c.gameObject.activeInHierarchy && c.gameObject.InScene;
		}

		static void RunMessage(string message)
		{
			foreach (Component c in components.ToArray())
				if (Live(c) && c.started && ((Behaviour)c).enabled) Call(c, message, null);
		}

		static void RunInvokes()
		{
			if (Time.timeScale <= 0f) return;
			foreach (Invocation inv in invokes.ToArray())
			{
				if (inv.owner.destroyed || inv.due > Time.time || !invokes.Contains(inv)) continue;
				if (inv.rate < 0f) invokes.Remove(inv); else inv.due += Math.Max(inv.rate, 1e-4f);
				Call(inv.owner, inv.method, null);
			}
		}

		internal static void Advance(Coroutine co)
		{
			if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
			if (co.waitUntil >= 0f && (Time.time < co.waitUntil || Time.timeScale <= 0f)) return;
			co.waitUntil = -1f;
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogError(e.ToString()); co.done = true; return; }
				if (!more) { co.stack.Pop(); continue; }
				if (top.Current is WaitForSeconds w) { co.waitUntil = Time.time + w.seconds; return; }
				if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
				return;
			}
			co.done = true;
		}

		internal static void StopCoroutinesIn(GameObject go)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner.transform.IsChildOf(go.transform)) co.done = true;
		}

		internal static void TryAwake(Component c)
		{
			if (building || c.awoken || !(c is MonoBehaviour) || !c.gameObject.InScene || !c.gameObject.activeInHierarchy) return;
			c.awoken = true;
			Call(c, "Awake", null);
		}

		internal static void AwakeTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) TryAwake(c);
			foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
		}

		// Calls a message by name (private too) on one component; false when it has no such method.
		internal static bool Call(Component c, string name, object arg)
		{
			Type type = c.GetType();
			string key = type.FullName + ":" + name;
			if (!methodCache.TryGetValue(key, out MethodInfo m))
			{
				for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (candidate.Name == name && candidate.GetParameters().Length <= 1) { m = candidate; break; }
				methodCache[key] = m;
			}
			if (m == null) return false;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				object result = m.Invoke(c, ps.Length == 0 ? null : new object[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
				if (result is IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
			}
			return true;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		/// <summary>
		/// Fixed at 0.02 and read-only in this stub, while Unity's fixedDeltaTime defaults to 0.02
		/// and can be set.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
	}

	/// <summary>
	/// Only these three keys exist here, while Unity's KeyCode lists every key and button.
	/// </summary>
	public enum KeyCode { None, Escape, Menu }

	public static class Input
	{
		internal static bool mouseButton, mouseDown, mouseUp;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only button 0 can ever read as pressed in this stub, while Unity also reports buttons 1
		/// and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseButton; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		internal static void Clear() { mouseDown = mouseUp = false; keys.Clear(); }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1024;
		public static int height { get; internal set; } = 768;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";
		public static void LoadLevel(int index) { Host.RequestLevel(index); }
		public static void LoadLevel(string name) { Host.RequestLevel(name); }
		public static void OpenURL(string url)
		{
			// Only records and logs the URL in this stub, while Unity opens it with the platform's
			// browser or handler.
			Host.LastUrl = url;
			Debug.Log("OpenURL: " + url);
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			return Host.resources.TryGetValue(path, out Object o) ? o : null;
		}
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			List<Object> found = new List<Object>();
			if (type == typeof(GameObject)) found.AddRange(Host.objects);
			else foreach (Component c in Host.components) if (type.IsInstanceOfType(c)) found.Add(c);
			return found.ToArray();
		}
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value ?? ""; }
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }

		// One line a key: type letter, tab, key, tab, value (text escaped so it stays on its line).
		public static void Save()
		{
			// With no PrefsPath set, Save keeps nothing in this stub, while Unity writes the prefs
			// to the platform's own store.
			if (Host.PrefsPath == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string value = kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
				lines.Add(type + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(value));
			}
			File.WriteAllLines(Host.PrefsPath, lines);
		}

		internal static void Load()
		{
			values.Clear();
			if (Host.PrefsPath == null || !File.Exists(Host.PrefsPath)) return;
			foreach (string line in File.ReadAllLines(Host.PrefsPath))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Uri.UnescapeDataString(parts[1]), value = Uri.UnescapeDataString(parts[2]);
				if (parts[0] == "i") values[key] = int.Parse(value);
				else if (parts[0] == "f") values[key] = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
				else values[key] = value;
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Write(message); }
		public static void LogError(object message) { Write("Error: " + message); }
		/// <summary>
		/// Both draw nothing in this stub, while Unity draws the line in the editor's Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }

		static void Write(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			Host.Log.Add(line);
			Console.Error.WriteLine(line);
		}
	}

	public static class WWW
	{
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}
}
