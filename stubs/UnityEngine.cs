// Stand-in for the Unity engine (not rebuilt): the members the scripts call, and the player loop
// (Engine) that the host drives one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SocialPlatforms { }

namespace UnityEngine
{
	public class Object
	{
		public string name;
		/// <summary>
		/// Only a null reference counts as false here, while Unity also treats a destroyed object
		/// as false.
		/// </summary>
		public static implicit operator bool(Object o) => o != null;
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf = true;
		public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); all.Add(this); }
		public GameObject gameObject => this;
		public bool active => activeInHierarchy;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only sets the flag, unlike Unity, which also calls OnEnable or OnDisable on the object's
		/// behaviours.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		internal Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		// Like Unity's, it leaves out inactive objects.
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			if (!gameObject.activeInHierarchy) return new T[0];
			return gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
		}
	}

	// A position is the parent's plus the local one; there is no rotation or scale in the hierarchy.
	public class Transform : Component
	{
		Transform parentTransform;
		Vector3 local;
		internal List<Transform> children = new List<Transform>();
		public Quaternion rotation = new Quaternion(0, 0, 0, 1);
		/// <summary>
		/// Unlike Unity, null throws here and the old parent keeps this transform among its
		/// children; the local offset is kept, so the world position moves, where Unity keeps the
		/// world position.
		/// </summary>
		public Transform parent { get => parentTransform; set { parentTransform = value; value.children.Add(this); } }
		public Vector3 position
		{
			get => parent == null ? local : parent.position + local;
			set => local = parent == null ? value : value - parent.position;
		}
	}

	/// <summary>
	/// A plain field: switching it calls neither OnEnable nor OnDisable, as Unity would.
	/// </summary>
	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;
		public static void print(object message) => Debug.Log(message);
		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Call(methodName));
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
		public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName, time));
		IEnumerator Later(string methodName, float time) { yield return new WaitForSeconds(time); Call(methodName); }
		internal object Call(string method, params object[] args) =>
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
	}

	// The player loop: each frame wakes new behaviours (Awake, OnEnable), starts them, updates the enabled
	// ones on active objects, then resumes the coroutines whose time has come.
	public static class Engine
	{
		public const float FrameTime = 1 / 64f;
		static int frame;
		static List<(MonoBehaviour owner, IEnumerator routine, double at, int frame)> waiting = new();

		public static void Clear() { GameObject.all.Clear(); waiting.Clear(); }

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				waiting.Add((owner, routine, Time.now + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
		}

		public static void Frame()
		{
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.now += Time.deltaTime;
			var live = GameObject.all.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (var b in live.Where(b => !b.awake)) { b.awake = true; b.Call("Awake"); b.Call("OnEnable"); }
			foreach (var b in live.Where(b => b.enabled && !b.started)) { b.started = true; b.Call("Start"); }
			foreach (var b in live.Where(b => b.enabled && b.gameObject.activeInHierarchy)) b.Call("Update");
			foreach (var c in waiting.Where(c => c.frame < frame && Time.now >= c.at).ToList()) { waiting.Remove(c); Resume(c.owner, c.routine); }
		}
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color = new Color { a = 1 };
		public Rect GetScreenRect()
		{
			var p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : Behaviour { public string text; public int fontSize; }
	// Plays nothing: this machine has no sound device.
	public class AudioSource : Behaviour { public AudioClip clip; public void Play() { } }
	public class AudioClip : Object { public float length; }
	public static class AudioListener { public static float volume = 1; }
	public class Collider : Component { }
	public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public struct Color { public float r, g, b, a; }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
		public override string ToString() => FormattableString.Invariant($"({x:0.###}, {y:0.###}, {z:0.###})");
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			var q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
			float n = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}
		public override string ToString() => FormattableString.Invariant($"({x:0.###}, {y:0.###}, {z:0.###}, {w:0.###})");
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector3 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		public override string ToString() => FormattableString.Invariant($"({x:0.#}, {y:0.#}, {width:0.#}, {height:0.#})");
	}

	public static class Time
	{
		public static float deltaTime, timeScale = 1;
		internal static double now;
	}

	/// <summary>
	/// Fixed at 1280 by 720, where Unity reports the real screen size.
	/// </summary>
	public static class Screen { public static int width = 1280, height = 720; }

	/// <summary>
	/// Only two keys exist here, where Unity's KeyCode has many.
	/// </summary>
	public enum KeyCode { None, Escape }

	// The host holds the button down, or a key, for the one frame of a tap or a key press.
	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool mouseDown;
		internal static KeyCode key;
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetKeyDown(KeyCode code) => code == key;
	}

	// No scene is loaded and nothing is opened: each call prints what it was asked.
	public static class Application
	{
		public static void LoadLevel(string name) => Console.WriteLine("LoadLevel " + name);
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
		public static void Quit() => Console.WriteLine("Quit");
	}

	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

	// Plain key=value lines in PlayerPrefs.txt in the working directory, read on each use and written on each set.
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, string> Read()
		{
			var prefs = new Dictionary<string, string>();
			if (File.Exists(FileName))
				foreach (var line in File.ReadAllLines(FileName))
					if (line.IndexOf('=') is var i and > 0) prefs[line[..i]] = line[(i + 1)..];
			return prefs;
		}
		public static bool HasKey(string key) => Read().ContainsKey(key);
		public static string GetString(string key) => Read().TryGetValue(key, out var value) ? value : "";
		public static int GetInt(string key) => int.TryParse(GetString(key), out var i) ? i : 0;
		public static void SetString(string key, string value)
		{
			var prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(FileName, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class WWW { public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s); }
}
