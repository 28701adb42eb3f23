// A plain stand-in for the Unity engine (UnityEngine), not the engine: only the members the game's
// scripts call, enough for them to run here. Scenes and prefabs are not written: what they held is
// made on demand as blank placeholders (see EngineHost).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		string objName = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }

		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object other) { return ReferenceEquals (this, other) || (other == null && destroyed); }
		public override int GetHashCode () { return base.GetHashCode (); }
		public override string ToString () { return name; }

		public static T Instantiate<T> (T original, Transform parent) where T : Object { return (T)EngineHost.Clone (original, parent, null); }
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			return (T)EngineHost.Clone (original, parent, position);
		}

		public static void Destroy (Object obj) { EngineHost.Destroy (obj); }
		public static void DontDestroyOnLoad (Object target) { EngineHost.Keep (target); }
		public static T FindObjectOfType<T> () where T : Object
		{
			return EngineHost.AllObjects ().SelectMany (g => g.components).OfType<T> ().FirstOrDefault ();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool placeholder, asset, kept, selfActive = true;
		public string tag = "Untagged";

		public GameObject (string name) : this (name, false, null) { }

		internal GameObject (string name, bool placeholder, Transform parent)
		{
			this.name = name;
			this.placeholder = placeholder;
			Transform t = placeholder ? new RectTransform () : new Transform ();
			t.go = this;
			components.Add (t);
			if (parent != null) {
				asset = parent.gameObject.asset;
				t.SetParent (parent, false);
			} else if (!asset) EngineHost.roots.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy { get { return selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only the flag changes here, while Unity also calls OnEnable or OnDisable on the object's
		/// scripts.
		/// </summary>
		public void SetActive (bool value) { selfActive = value; }

		public T GetComponent<T> () { return (T)(object)GetComponent (typeof(T)); }
		public Component GetComponent (Type type)
		{
			Component c = components.FirstOrDefault (type.IsInstanceOfType);
			// A placeholder gains a missing concrete component when one is asked for, while
			// Unity's GetComponent returns null.
			if (c == null && placeholder && !type.IsAbstract && typeof(Component).IsAssignableFrom (type)) c = AddComponent (type);
			return c;
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }
		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type, true);
			c.go = this;
			components.Add (c);
			EngineHost.FillReferences (c);
			EngineHost.Awake (c);
			return c;
		}
		public T GetComponentInChildren<T> ()
		{
			T found = GetComponentsInChildren<T> ().FirstOrDefault ();
			return found != null ? found : GetComponent<T> ();
		}
		public T[] GetComponentsInChildren<T> ()
		{
			return EngineHost.Walk (this, true).SelectMany (g => g.components).OfType<T> ().ToArray ();
		}

		public static GameObject Find (string name) { return EngineHost.Find (name); }
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return EngineHost.AllObjects ().Where (g => g.tag == tag).ToArray ();
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T> () { return go.GetComponent<T> (); }
		public T GetComponentInChildren<T> () { return go.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () { return go.GetComponentsInChildren<T> (); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal float waitUntil;
		internal int resumeFrame;
		internal Coroutine waitFor;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = this };
			co.stack.Push (routine);
			EngineHost.coroutines.Add (co);
			EngineHost.Resume (co);
			return co;
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent { get { return parentT; } }
		public int childCount { get { return children.Count; } }
		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }
		public Transform GetChild (int index) { return children [index]; }

		public Vector3 position {
			// Parent positions are just summed, ignoring the parents' rotation and scale, which
			// Unity applies.
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}

		public void SetParent (Transform p) { SetParent (p, true); }
		public void SetParent (Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			if (parentT != null) parentT.children.Remove (this);
			else EngineHost.roots.Remove (go);
			parentT = p;
			if (p != null) p.children.Add (this);
			else if (!go.asset) EngineHost.roots.Add (go);
			if (worldPositionStays) position = world;
		}
		public void SetSiblingIndex (int index)
		{
			if (parentT == null) return;
			parentT.children.Remove (this);
			parentT.children.Insert (Math.Min (Math.Max (index, 0), parentT.children.Count), this);
		}
		public void SetPositionAndRotation (Vector3 position, Quaternion rotation)
		{
			this.position = position;
			localEulerAngles = new Vector3 (); // identity is the only rotation there is
		}
		public void Rotate (Vector3 eulers) { localEulerAngles = localEulerAngles + eulers; }

		public Transform Find (string path)
		{
			Transform t = this;
			foreach (string part in path.Split ('/')) {
				Transform next = t.children.FirstOrDefault (c => c.name == part);
				// Under a placeholder, a missing step of the path is created as a new placeholder
				// child, while Unity's Find returns null.
				if (next == null && t.go.placeholder) next = new GameObject (part, true, t).transform;
				if (next == null) return null;
				t = next;
			}
			return t;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta = new Vector2 (100, 100);
		public Vector2 pivot = new Vector2 (0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2 (0.5f, 0.5f);
		/// <summary>
		/// The size comes from sizeDelta alone, while in Unity stretched anchors also add part of
		/// the parent's size.
		/// </summary>
		public Rect rect { get { return new Rect { width = sizeDelta.x, height = sizeDelta.y }; } }
	}

	public static class RectTransformUtility
	{
		public static bool ScreenPointToWorldPointInRectangle (RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			// Always returns true and uses the screen x and y as world coordinates, while Unity
			// projects through the camera and can return false.
			worldPoint = new Vector3 (screenPoint.x, screenPoint.y, rect.position.z);
			return true;
		}
	}

	public class Camera : Behaviour { }

	public sealed class Sprite : Object { }
	public sealed class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// No sound plays, and isPlaying stays true until Stop, even for a clip that does not loop,
		/// which Unity clears when the clip ends.
		/// </summary>
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object> ();

		public static Object Load (string path) { return Load (path, typeof(GameObject)); }
		public static T Load<T> (string path) where T : Object { return (T)Load (path, typeof(T)); }
		public static Object Load (string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.Name + ":" + path;
			Object asset;
			// A missing asset is never null here: a GameObject path gives a placeholder prefab and
			// any other type a fresh instance, while Unity returns null.
			if (!loaded.TryGetValue (key, out asset)) {
				if (systemTypeInstance == typeof(GameObject)) {
					GameObject go = new GameObject (path.Substring (path.LastIndexOf ('/') + 1), true, null);
					EngineHost.roots.Remove (go);
					go.asset = true;
					// The prefab holds the game's script <Name>OC; SoundRolesNames holds SoundRoleNameViewOC.
					Type script = EngineHost.GameScript ((go.name == "SoundRolesNames" ? "SoundRoleNameView" : go.name) + "OC");
					if (script != null) go.AddComponent (script);
					asset = go;
				} else {
					asset = (Object)Activator.CreateInstance (systemTypeInstance, true);
					asset.name = path;
				}
				loaded [key] = asset;
			}
			return asset;
		}
	}

	public static class Debug
	{
		public static void Log (object message) { Console.Error.WriteLine (message); }
		public static void LogError (object message) { Console.Error.WriteLine (message); }
	}

	public static class Time
	{
		internal static float now;
		public static float time { get { return now; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 768 by 1024, unlike Unity, which reports the actual display or window size.
		/// </summary>
		public static int width { get { return 768; } }
		public static int height { get { return 1024; } }
	}

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string persistentDataPath { get { return Directory.GetCurrentDirectory (); } }
		public static string streamingAssetsPath { get { return Path.Combine (AppContext.BaseDirectory, "StreamingAssets"); } }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values are kept in this JSON file in the working directory, not in the platform store
		/// Unity uses.
		/// </summary>
		const string FileName = "PlayerPrefs.json";

		class Store
		{
			public Dictionary<string, int> ints = new Dictionary<string, int> ();
			public Dictionary<string, float> floats = new Dictionary<string, float> ();
			public Dictionary<string, string> strings = new Dictionary<string, string> ();
		}
		static Store store;

		static Store Prefs {
			get {
				if (store == null) store = File.Exists (FileName) ? JsonUtility.FromJson<Store> (File.ReadAllText (FileName)) : new Store ();
				return store;
			}
		}
		internal static void Forget () { store = null; }

		public static int GetInt (string key) { int v; return Prefs.ints.TryGetValue (key, out v) ? v : 0; }
		public static float GetFloat (string key) { float v; return Prefs.floats.TryGetValue (key, out v) ? v : 0; }
		public static string GetString (string key) { string v; return Prefs.strings.TryGetValue (key, out v) ? v : string.Empty; }
		public static void SetInt (string key, int value) { Prefs.ints [key] = value; }
		public static void SetString (string key, string value) { Prefs.strings [key] = value; }
		public static void Save () { File.WriteAllText (FileName, JsonSerializer.Serialize (Prefs, new JsonSerializerOptions { IncludeFields = true })); }
	}

	public static class JsonUtility
	{
		public static T FromJson<T> (string json)
		{
			if (!json.TrimStart ().StartsWith ("{")) throw new ArgumentException ("JSON must represent an object type.");
			return JsonSerializer.Deserialize<T> (json, new JsonSerializerOptions { IncludeFields = true });
		}
	}

	public static class Random
	{
		/// <summary>
		/// System.Random gives different sequences than Unity's generator for the same seed.
		/// </summary>
		static System.Random rng = new System.Random ();
		public static void InitState (int seed) { rng = new System.Random (seed); }
		public static int Range (int minInclusive, int maxExclusive)
		{
			return maxExclusive <= minInclusive ? minInclusive : rng.Next (minInclusive, maxExclusive);
		}
		public static float Range (float minInclusive, float maxInclusive)
		{
			return minInclusive + (float)rng.NextDouble () * (maxInclusive - minInclusive);
		}
	}

	public static class Mathf
	{
		public static float Sqrt (float f) { return (float)Math.Sqrt (f); }
	}
}
