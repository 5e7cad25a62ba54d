// Stand-in for Unity's rendering, animation and audio components: data only, nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		public Material(string name) { this.name = name; }
		public Material(Material source) { name = source.name; color = source.color; }
	}

	public class Mesh : Object { }

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		Material shared = new Material("Default-Material");
		bool instanced;
		public bool enabled = true;

		// As in Unity, the first use of `material` gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				// The copy keeps the shared material's name, while Unity appends " (Instance)" to
				// it.
				if (!instanced) { shared = new Material(shared); instanced = true; }
				return shared;
			}
			set { shared = value; instanced = true; }
		}

		internal override void OnCloned() { instanced = false; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TrailRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
		internal override void OnCloned() { bools = new Dictionary<string, bool>(bools); }
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f;
		public float volume = 1f;
		float playingUntil = -1f;

		public bool isPlaying { get { return enabled && clip != null && Time.realtimeSinceStartup < playingUntil; } }
		public void Play()
		{
			if (enabled && clip != null) playingUntil = Time.realtimeSinceStartup + clip.length / Mathf.Max(Mathf.Abs(pitch), 0.01f);
		}
		public void Stop() { playingUntil = -1f; }
		/// <summary>
		/// This does nothing and leaves isPlaying alone, whereas Unity plays the clip once over
		/// whatever the source is playing.
		/// </summary>
		public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) { }

		internal override void OnCloned() { playingUntil = -1f; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}
