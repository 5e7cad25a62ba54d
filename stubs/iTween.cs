// Stand-in for the iTween tweening plug-in: each static call adds an iTween component to the object;
// it tweens a position (or path), scale, value, colour, punch rotation or audio level in its Update,
// sends its callbacks to the object by name and removes itself when done. Only what the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInSine, easeInOutSine, easeInOutCubic, easeInOutQuart, easeOutExpo, easeInOutExpo,
		easeInBack, easeOutBack, easeOutBounce, easeInOutBounce }
	public enum LoopType { none, pingPong }

	public string type, _name;
	public bool isRunning;

	Hashtable args;
	bool done, realTime, back;
	float time, wait, elapsed, lastTime;
	EaseType ease;
	LoopType loop;
	Vector3[] path; float[] dist;          // move: points and cumulative lengths
	Vector3 from3, to3, amount;            // scale / punch
	Color fromC, toC; float fromF, toF;    // value / colour
	Renderer[] rends; Color[] rendFrom;    // colour
	Quaternion rest;                       // punch
	AudioSource source; float vol0, vol1, pitch0, pitch1;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		// An odd trailing argument is dropped here without a message; iTween's Hash logs an error
		// and returns null for an odd count.
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	/// <summary>
	/// Empty in this stub; iTween's Init prepares the object so that its first tween starts without
	/// a hitch.
	/// </summary>
	public static void Init(GameObject target) { }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, "scale", Hash("scale", scale, "time", time)); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, "color", args); }
	public static void PunchRotation(GameObject target, Hashtable args) { Launch(target, "punch", args); }
	public static void AudioTo(GameObject target, Hashtable args) { Launch(target, "audio", args); }
	public static void AudioTo(GameObject target, float volume, float pitch, float time)
	{
		AudioTo(target, Hash("volume", volume, "pitch", pitch, "time", time));
	}

	public static void Stop(GameObject target) { Stop(target, null); }
	public static void Stop(GameObject target, string type)
	{
		foreach (iTween t in target.GetComponents<iTween>())
			if (type == null || type.ToLowerInvariant().StartsWith(t.type)) t.Kill();
	}

	static void Launch(GameObject target, string type, Hashtable args)
	{
		args = Copy(args ?? new Hashtable());
		iTween t = target.AddComponent<iTween>();
		t.type = type;
		t.args = args;
		t._name = args["name"] as string;
		t.time = FloatArg(args, "time", 1f);
		t.wait = FloatArg(args, "delay", 0f);
		// Only an EaseType value is accepted here, and a name given as a string fails the cast;
		// iTween also takes ease and loop types given as strings.
		t.ease = args["easetype"] != null ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		t.loop = args["looptype"] != null ? (LoopType)args["looptype"] : LoopType.none;
		t.realTime = args["ignoretimescale"] is bool b && b;
		t.lastTime = t.realTime ? Time.realtimeSinceStartup : Time.time;
		if (t.wait <= 0) t.Begin();
	}

	static Hashtable Copy(Hashtable h)
	{
		Hashtable c = new Hashtable(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry d in h) c[d.Key] = d.Value;
		return c;
	}

	static float FloatArg(Hashtable h, string key, float def) { return h[key] != null ? Convert.ToSingle(h[key]) : def; }

	void Kill()
	{
		if (done) return;
		done = true;
		isRunning = false;
		Destroy(this);
	}

	// The tween begins (after its delay): it replaces a running one of its kind and takes its start values.
	void Begin()
	{
		if (type != "value")
			foreach (iTween o in gameObject.GetComponents<iTween>())
				if (!ReferenceEquals(o, this) && o.isRunning && o.type == type) o.Kill();
		isRunning = true;
		switch (type)
		{
			case "move":
				List<Vector3> pts = new List<Vector3>();
				if (args["path"] is Vector3[] given) pts.AddRange(given); else pts.Add((Vector3)args["position"]);
				if (pts.Count == 0 || pts[0] != transform.position) pts.Insert(0, transform.position);
				path = pts.ToArray();
				dist = new float[path.Length];
				// Cumulative straight-line lengths, so this stub moves along straight segments
				// between the points, where iTween moves along a curved spline through them.
				for (int i = 1; i < path.Length; i++) dist[i] = dist[i - 1] + Vector3.Distance(path[i - 1], path[i]);
				if (args["speed"] != null) time = dist[dist.Length - 1] / FloatArg(args, "speed", 1f);
				break;
			case "scale": from3 = transform.localScale; to3 = (Vector3)args["scale"]; break;
			case "value":
				object f = args["from"], t = args["to"];
				if (f is Color) { fromC = (Color)f; toC = (Color)t; }
				else { fromF = Convert.ToSingle(f); toF = Convert.ToSingle(t); }
				break;
			case "color":
				toC = (Color)args["color"];
				rends = args["includechildren"] is bool inc && !inc
					? (renderer != null ? new[] { renderer } : new Renderer[0])
					: gameObject.GetComponentsInChildren<Renderer>();
				rendFrom = Array.ConvertAll(rends, r => r.material.color);
				break;
			case "punch": rest = transform.localRotation; amount = (Vector3)args["amount"]; break;
			case "audio":
				source = audio;
				if (source == null) break;
				vol0 = source.volume; pitch0 = source.pitch;
				vol1 = FloatArg(args, "volume", vol0); pitch1 = FloatArg(args, "pitch", pitch0);
				break;
		}
		if (args["onstart"] is string os) gameObject.SendMessage(os, SendMessageOptions.DontRequireReceiver);
	}

	void Update()
	{
		if (done) return;
		float now = realTime ? Time.realtimeSinceStartup : Time.time;
		// Scaled time steps by deltaTime; the stamp only keeps the frame the tween was made in from counting.
		float dt = realTime ? now - lastTime : (now == lastTime ? 0f : Time.deltaTime);
		lastTime = now;
		if (!isRunning)
		{
			wait -= dt;
			if (wait > 0) return;
			dt = -wait;
			Begin();
			if (done) return;
		}
		elapsed += dt;
		if (loop != LoopType.none && time > 0)
			while (elapsed >= time) { elapsed -= time; back = !back; }
		float p = time > 0 ? Mathf.Min(elapsed / time, 1f) : 1f;
		Apply(back ? 1f - p : p);
		if (p >= 1f && loop == LoopType.none)
		{
			done = true;
			isRunning = false;
			// Only the method name is used here: any oncompletetarget or oncompleteparams is
			// ignored, where iTween sends the call to that target with those parameters.
			if (args["oncomplete"] is string oc) gameObject.SendMessage(oc, SendMessageOptions.DontRequireReceiver);
			Destroy(this);
		}
	}

	void Apply(float p)
	{
		float u = p <= 0 ? 0 : p >= 1 ? 1 : Ease(ease, p);
		switch (type)
		{
			case "move": transform.position = PathAt(u * dist[dist.Length - 1]); break;
			case "scale": transform.localScale = Lerp(from3, to3, u); break;
			case "value":
				if (!(args["onupdate"] is string ou)) break;
				object v = args["from"] is Color ? Lerp(fromC, toC, u) : fromF + (toF - fromF) * u;
				gameObject.SendMessage(ou, v, SendMessageOptions.DontRequireReceiver);
				break;
			case "color":
				for (int i = 0; i < rends.Length; i++) if (rends[i] != null) rends[i].material.color = Lerp(rendFrom[i], toC, u);
				break;
			case "punch":
				// A decaying swing around the rest rotation: sin over three periods, damped to 0 at the end.
				float k = p >= 1 ? 0 : Mathf.Sin(p * Mathf.PI * 6f) * (1 - p) * (1 - p);
				transform.localRotation = rest * Quaternion.Euler(amount.x * k, amount.y * k, amount.z * k);
				break;
			case "audio":
				if (source == null) break;
				source.volume = vol0 + (vol1 - vol0) * u;
				source.pitch = pitch0 + (pitch1 - pitch0) * u;
				break;
		}
	}

	// Point at distance d along the straight segments; beyond either end (overshooting eases) the end segment goes on.
	Vector3 PathAt(float d)
	{
		if (path.Length == 1) return path[0];
		int i = 1;
		while (i < path.Length - 1 && d > dist[i]) i++;
		float seg = dist[i] - dist[i - 1];
		return seg > 0 ? Lerp(path[i - 1], path[i], (d - dist[i - 1]) / seg) : path[i];
	}

	static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t); }
	static Color Lerp(Color a, Color b, float t) { return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t); }

	// Robert Penner's easing curves, t in [0, 1].
	static float Ease(EaseType e, float t)
	{
		const float c1 = 1.70158f, c3 = c1 + 1f;
		switch (e)
		{
			case EaseType.easeInSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
			case EaseType.easeInOutSine: return -((float)Math.Cos(Math.PI * t) - 1f) / 2f;
			case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow(2 - 2 * t, 3) / 2f;
			case EaseType.easeInOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - (float)Math.Pow(2 - 2 * t, 4) / 2f;
			case EaseType.easeOutExpo: return 1f - (float)Math.Pow(2, -10 * t);
			case EaseType.easeInOutExpo: return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2f : (2f - (float)Math.Pow(2, 10 - 20 * t)) / 2f;
			case EaseType.easeInBack: return c3 * t * t * t - c1 * t * t;
			case EaseType.easeOutBack: return 1f + c3 * (t - 1) * (t - 1) * (t - 1) + c1 * (t - 1) * (t - 1);
			case EaseType.easeOutBounce:
				const float n = 7.5625f, d = 2.75f;
				if (t < 1 / d) return n * t * t;
				if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
				if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
				t -= 2.625f / d; return n * t * t + 0.984375f;
			case EaseType.easeInOutBounce: return t < 0.5f ? (1f - Ease(EaseType.easeOutBounce, 1 - 2 * t)) / 2f : (1f + Ease(EaseType.easeOutBounce, 2 * t - 1)) / 2f;
			default: return t;
		}
	}
}
