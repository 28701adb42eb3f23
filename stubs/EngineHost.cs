// Host side of the plain Unity engine stand-in (not a Unity API): it steps the world at a fixed
// 1/30 s (Start before the first Update, Update, coroutines, tweens, then the frame's Destroys,
// then a pending scene load), makes blank placeholders for the unwritten scenes and prefabs, and
// resets the whole world for tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	public static class EngineHost
	{
		public const float FrameTime = 1f / 30f;
		/// <summary>Exceptions the engine caught in Awake, Start, Update and coroutines, as Unity logs them.</summary>
		public static readonly List<Exception> errors = new List<Exception> ();
		public static string CurrentScene { get; private set; }
		internal static int frame;

		internal static readonly List<GameObject> roots = new List<GameObject> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal static readonly List<Object> toDestroy = new List<Object> ();
		internal static string pendingScene;

		/// <summary>Every root object of the world, kept ones first as they were made.</summary>
		public static IEnumerable<GameObject> Roots { get { return roots.ToList (); } }

		/// <summary>Runs one frame.</summary>
		public static void Step ()
		{
			frame++;
			Time.now += FrameTime;
			List<MonoBehaviour> behaviours = AllObjects ().SelectMany (g => g.components).OfType<MonoBehaviour> ().ToList ();
			foreach (MonoBehaviour b in behaviours) {
				if (!b.started && b.enabled && !b.destroyed) {
					b.started = true;
					object r = Call (b, "Start");
					if (r is IEnumerator) b.StartCoroutine ((IEnumerator)r);
				}
			}
			foreach (MonoBehaviour b in behaviours) {
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call (b, "Update");
			}
			foreach (Coroutine co in coroutines.ToList ()) {
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) {
					coroutines.Remove (co);
				} else if (co.resumeFrame <= frame && co.waitUntil <= Time.now + 0.0001f && (co.waitFor == null || co.waitFor.done)) {
					co.waitFor = null;
					Resume (co);
				}
			}
			DG.Tweening.DOTween.Tick (FrameTime);
			foreach (Object o in toDestroy.ToList ()) DestroyNow (o);
			toDestroy.Clear ();
			if (pendingScene != null) {
				string scene = pendingScene;
				pendingScene = null;
				LoadNow (scene);
			}
		}

		/// <summary>Runs frames for the given seconds of engine time.</summary>
		public static void Run (float seconds)
		{
			for (int i = 0; i < Math.Ceiling (seconds / FrameTime - 0.001f); i++) Step ();
		}

		/// <summary>Empties the world: every object, coroutine, tween, loaded asset, the clock and the PlayerPrefs held in memory.</summary>
		public static void Reset ()
		{
			foreach (GameObject g in roots.ToList ()) DestroyNow (g);
			roots.Clear ();
			coroutines.Clear ();
			toDestroy.Clear ();
			errors.Clear ();
			Resources.loaded.Clear ();
			DG.Tweening.DOTween.Clear ();
			PlayerPrefs.Forget ();
			pendingScene = null;
			CurrentScene = null;
			Time.now = 0;
			frame = 0;
		}

		static void LoadNow (string scene)
		{
			foreach (GameObject g in roots.Where (r => !r.kept).ToList ()) DestroyNow (g);
			CurrentScene = scene;
			// Unity's scene load builds the scene's saved objects, but this makes only a blank
			// View placeholder and a Controller. The Controller gets the MonoBehaviour named after
			// the scene plus "SC", if the game has one. Kept roots stay, as DontDestroyOnLoad
			// objects do in Unity.
			new GameObject ("View", true, null);
			GameObject controller = new GameObject ("Controller");
			Type sc = GameScript (scene + "SC");
			if (sc != null) controller.AddComponent (sc);
		}

		/// <summary>The game's MonoBehaviour of that name, or null when there is none.</summary>
		internal static Type GameScript (string name)
		{
			Type t = AppDomain.CurrentDomain.GetAssemblies ().Select (a => a.GetType (name)).FirstOrDefault (a => a != null);
			return t != null && typeof(MonoBehaviour).IsAssignableFrom (t) ? t : null;
		}

		internal static void Resume (Coroutine co)
		{
			try {
				while (co.stack.Count > 0) {
					IEnumerator top = co.stack.Peek ();
					if (!top.MoveNext ()) {
						co.stack.Pop ();
						continue;
					}
					object current = top.Current;
					co.resumeFrame = frame + 1;
					if (current is IEnumerator) {
						co.stack.Push ((IEnumerator)current);
						continue;
					}
					if (current is Coroutine) co.waitFor = (Coroutine)current;
					else if (current is WaitForSeconds) co.waitUntil = Time.now + ((WaitForSeconds)current).seconds;
					return;
				}
			} catch (Exception e) {
				Caught (e);
			}
			co.done = true;
			coroutines.Remove (co);
		}

		static object Call (Component c, string method)
		{
			MethodInfo m = null;
			for (Type t = c.GetType (); t != null && m == null; t = t.BaseType) {
				m = t.GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			}
			if (m == null) return null;
			try {
				return m.Invoke (c, null);
			} catch (TargetInvocationException e) {
				Caught (e.InnerException);
				return null;
			}
		}

		static void Caught (Exception e)
		{
			errors.Add (e);
			Debug.LogError (e);
		}

		internal static void Awake (Component c)
		{
			if (c is MonoBehaviour && !c.go.asset) Call (c, "Awake");
		}

		// References a prefab holds deeper than a direct child, by script and field: GoodsChoose's list is
		// its scroll view's content, so that a cell's third parent is the panel, as GoodsOC takes it.
		static readonly Dictionary<string, string> nested = new Dictionary<string, string> { { "GoodsChooseOC.content", "Viewport/content" } };

		/// <summary>Fills each null public Component or GameObject field of a game component with a placeholder child named after it.</summary>
		internal static void FillReferences (Component c)
		{
			if (c.GetType ().Assembly == typeof(EngineHost).Assembly) return;
			foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
				bool isObject = f.FieldType == typeof(GameObject);
				if ((!isObject && !typeof(Component).IsAssignableFrom (f.FieldType)) || f.GetValue (c) != null) continue;
				string path;
				GameObject child = nested.TryGetValue (c.GetType ().Name + "." + f.Name, out path) ? c.transform.Find (path).gameObject : new GameObject (f.Name, true, c.transform);
				f.SetValue (c, isObject ? (object)child : child.GetComponent (f.FieldType));
			}
		}

		internal static void Keep (Object target)
		{
			GameObject g = target as GameObject ?? ((Component)target).gameObject;
			while (g.transform.parent != null) g = g.transform.parent.gameObject;
			g.kept = true;
		}

		internal static void Destroy (Object obj)
		{
			if (obj == null) return;
			if (obj is Transform) {
				Debug.LogError ("Can't destroy Transform component of '" + obj.name + "'. Destroy the game object instead.");
				return;
			}
			toDestroy.Add (obj);
		}

		/// <summary>
		/// No OnDestroy is called here, whereas Unity calls it on each destroyed MonoBehaviour that
		/// had been active.
		/// </summary>
		static void DestroyNow (Object obj)
		{
			if (obj.destroyed) return;
			GameObject g = obj as GameObject;
			if (g == null) {
				Component c = (Component)obj;
				c.go.components.Remove (c);
				c.destroyed = true;
				return;
			}
			foreach (Transform child in g.transform.children.ToList ()) DestroyNow (child.go);
			if (g.transform.parent != null) g.transform.parent.children.Remove (g.transform);
			roots.Remove (g);
			foreach (Component c in g.components) c.destroyed = true;
			g.destroyed = true;
		}

		/// <summary>The active objects of the world, depth first.</summary>
		internal static IEnumerable<GameObject> AllObjects ()
		{
			return roots.ToList ().SelectMany (r => Walk (r, true));
		}

		internal static IEnumerable<GameObject> Walk (GameObject g, bool activeOnly)
		{
			if (activeOnly && !g.activeInHierarchy) yield break;
			yield return g;
			foreach (Transform child in g.transform.children.ToList ()) {
				foreach (GameObject d in Walk (child.go, activeOnly)) yield return d;
			}
		}

		internal static GameObject Find (string name)
		{
			if (name.Contains ("/")) {
				int cut = name.IndexOf ('/');
				GameObject root = roots.FirstOrDefault (r => r.name == name.Substring (0, cut) && r.activeSelf);
				Transform t = root == null ? null : root.transform.Find (name.Substring (cut + 1));
				return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
			}
			return AllObjects ().FirstOrDefault (g => g.name == name);
		}

		internal static Object Clone (Object original, Transform parent, Vector3? position)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy = CloneTree (source, source.name + "(Clone)", map);
			foreach (KeyValuePair<Object, Object> pair in map.ToList ()) {
				if (pair.Key is Component) CopyFields ((Component)pair.Key, (Component)pair.Value, map);
			}
			copy.transform.SetParent (parent, false);
			if (position.HasValue) copy.transform.position = position.Value;
			// Awake runs on every component of the copy, including components on inactive objects.
			// Unity instead waits to call Awake on an inactive object until it is activated.
			foreach (GameObject g in Walk (copy, false).ToList ()) {
				foreach (Component c in g.components.ToList ()) Awake (c);
			}
			return map [original];
		}

		static GameObject CloneTree (GameObject source, string name, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject (name, source.placeholder, null);
			roots.Remove (copy);
			copy.selfActive = source.selfActive;
			copy.tag = source.tag;
			map [source] = copy;
			map [source.transform] = copy.transform;
			foreach (Component c in source.components.Skip (1)) {
				Component cc = (Component)Activator.CreateInstance (c.GetType (), true);
				cc.go = copy;
				copy.components.Add (cc);
				map [c] = cc;
			}
			foreach (Transform child in source.transform.children) {
				CloneTree (child.go, child.name, map).transform.SetParent (copy.transform, false);
			}
			return copy;
		}

		static void CopyFields (Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType (); t != typeof(Component); t = t.BaseType) {
				bool engineType = t.Assembly == typeof(EngineHost).Assembly;
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if ((!engineType && !f.IsPublic) || f.IsInitOnly || f.DeclaringType == typeof(Transform) && f.Name == "parentT") continue;
					if (f.DeclaringType == typeof(MonoBehaviour)) continue;
					object value = f.GetValue (from);
					Object o = value as Object;
					if (o != null && map.ContainsKey (o)) value = map [o];
					if (value is UnityEvent || (value != null && f.FieldType.BaseType != null && f.FieldType.BaseType.IsGenericType
						&& f.FieldType.BaseType.GetGenericTypeDefinition () == typeof(UnityEvent<>))) {
						value = Activator.CreateInstance (f.FieldType);
					}
					f.SetValue (to, value);
				}
			}
		}
	}
}
