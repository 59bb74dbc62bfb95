// Stand-in for the Unity engine (not Unity's code). Engine is not part of Unity's API: it is the small entry
// through which the console host and the tests play Unity's part (load a scene, run frames, feed input).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static readonly object NoValue = new object();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static int loading;
		static int frameCount;

		internal static GameObject Root(Object o)
		{
			Transform t = (o as GameObject ?? ((Component)o).gameObject).transform;
			while (!ReferenceEquals(t.parent, null)) t = t.parent;
			return t.gameObject;
		}

		internal static IEnumerable<GameObject> Scene() { return objects.Where(g => g.live).ToList(); }

		static IEnumerable<GameObject> Tree(GameObject root)
		{
			yield return root;
			foreach (Transform c in root.transform.children.ToList())
				foreach (GameObject g in Tree(c.gameObject)) yield return g;
		}

		/// <summary>A prefab: an object kept outside the scene, seen by nothing until it is instantiated.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject g = new GameObject(name);
			g.prefab = true;
			return g;
		}

		/// <summary>Builds a scene: Awake waits until the whole scene is made, as when Unity loads one.</summary>
		public static void LoadScene(Action build)
		{
			loading++;
			try { build(); }
			finally { loading--; }
			foreach (GameObject g in Scene().Where(g => ReferenceEquals(g.transform.parent, null))) Wake(g);
		}

		/// <summary>Unloads the scene, and the prefabs it came with: all but what DontDestroyOnLoad keeps.</summary>
		public static void Clear()
		{
			foreach (GameObject g in objects.Where(g => !g.destroyed && !Root(g).persistent).ToList()) Kill(g);
			objects.RemoveAll(g => g.destroyed);
		}

		/// <summary>Forgets everything, the kept managers and the time too (for tests).</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects) Kill(g);
			objects.Clear();
			coroutines.Clear();
			doomed.Clear();
			touching.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			Input.Clear();
			Application.requestedLevel = null;
		}

		internal static void Wake(GameObject root)
		{
			if (loading > 0 || !root.live) return;
			foreach (GameObject g in Tree(root))
			{
				if (!g.activeInHierarchy) continue;
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (mb.awoken) continue;
					mb.awoken = true;
					Guard(mb, "Awake");
				}
			}
		}

		static bool Running(Component c) { return !c.destroyed && c.gameObject.live && c.gameObject.activeInHierarchy; }

		/// <summary>One frame of 1/60 s: Start, triggers, Update, coroutines, OnGUI, then the destroys that are due.</summary>
		public static void Frame()
		{
			frameCount++;
			Time.time += Time.deltaTime;
			Input.NextFrame();
			List<MonoBehaviour> all = Scene().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour mb in all)
				if (Running(mb) && mb.enabled && mb.awoken && !mb.started) { mb.started = true; Guard(mb, "Start"); }
			Physics2D.Step();
			foreach (MonoBehaviour mb in all)
				if (Running(mb) && mb.enabled && mb.started) Guard(mb, "Update");
			foreach (Coroutine co in coroutines.ToList())
				if (co.lastFrame < frameCount && Time.time + 1e-4f >= co.wakeAt) Step(co);
			foreach (MonoBehaviour mb in all)
				if (Running(mb) && mb.enabled && mb.started) Guard(mb, "OnGUI");
			foreach (KeyValuePair<Object, float> d in doomed.ToList())
			{
				if (d.Value > Time.time + 1e-4f) continue;
				doomed.Remove(d);
				if (d.Key is GameObject g) Kill(g);
				else if (d.Key is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
			}
			objects.RemoveAll(g => g.destroyed);
		}

		/// <summary>Sends OnApplicationPause to every behaviour, as when the app is left (true) or shown again (false).</summary>
		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in Scene().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
				Guard(mb, "OnApplicationPause", paused);
		}

		static void Kill(GameObject root)
		{
			foreach (GameObject g in Tree(root))
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			coroutines.RemoveAll(co => co.owner.destroyed);
		}

		internal static void DestroyLater(Object obj, float t)
		{
			if (obj) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		// A script's exception is logged and play goes on, as in Unity.
		static void Guard(MonoBehaviour mb, string method, object value = null)
		{
			try { Call(mb, method, value ?? NoValue); }
			catch (Exception e) { Debug.LogError(mb.GetType().Name + "." + method + ": " + e); }
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Calls the method of that name whatever its access; false when the behaviour has none.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object value)
		{
			Type type = mb.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[(type, name)] = m;
			}
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value == NoValue ? null : value };
			try { object r = m.Invoke(mb, args); if (r is IEnumerator it) StartCoroutine(mb, it); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			return true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.lastFrame = frameCount;
			if (!Running(co.owner)) { coroutines.Remove(co); return; }
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogError("coroutine of " + co.owner.GetType().Name + ": " + e); more = false; }
			if (!more) { coroutines.Remove(co); return; }
			WaitForSeconds w = co.routine.Current as WaitForSeconds;
			// Only WaitForSeconds delays a coroutine here; anything else yielded, a nested
			// IEnumerator or Coroutine included, resumes it on the next frame, where Unity waits
			// for a nested one to finish.
			co.wakeAt = Time.time + (w == null ? 0 : w.seconds);
		}

		internal static IEnumerable<Collider2D> Colliders()
		{
			return Scene().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
		}

		// Each pair that starts to overlap gets OnTriggerEnter2D on both sides.
		internal static void Touch(List<Collider2D> colliders)
		{
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if (colliders[i].Overlaps(colliders[j])) now.Add((colliders[i], colliders[j]));
			HashSet<(Collider2D, Collider2D)> before = touching;
			touching = now;
			foreach ((Collider2D a, Collider2D b) in now)
			{
				// Unlike Unity, only entry is sent: no OnTriggerStay2D or OnTriggerExit2D, and a
				// pair counts without either side having a Rigidbody2D, which Unity requires.
				if (before.Contains((a, b))) continue;
				Enter(a, b);
				Enter(b, a);
			}
		}

		static void Enter(Collider2D self, Collider2D other)
		{
			if (!self.enabled || !Running(self)) return;
			foreach (MonoBehaviour mb in self.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (Running(mb)) Guard(mb, "OnTriggerEnter2D", other);
		}

		/// <summary>Instantiate: copies the hierarchy; fields that pointed inside the original point inside the copy.</summary>
		internal static T Clone<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy;
			loading++;
			try { copy = Copy(src, map); }
			finally { loading--; }
			foreach (KeyValuePair<object, object> pair in map.ToList())
			{
				if (!(pair.Key is Component from) || from is Transform) continue;
				// Unlike Unity's Instantiate, only public fields are copied, not private
				// [SerializeField] ones, and a value that is neither an array nor a reference into
				// the copied hierarchy, such as a List, is shared with the original rather than
				// copied.
				for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
						if (!f.IsInitOnly && !f.IsNotSerialized) f.SetValue(pair.Value, Remap(f.GetValue(from), map));
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Wake(copy);
			return (T)map[original];
		}

		static GameObject Copy(GameObject src, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name) { tag = src.tag, active = src.active };
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localScale = src.transform.localScale;
			g.transform.rotation = src.transform.rotation;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				g.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject cg = Copy(child.gameObject, map);
				cg.transform.parent = g.transform;
				cg.transform.localPosition = child.localPosition;
			}
			return g;
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value != null && map.TryGetValue(value, out object mapped)) return mapped;
			if (value is Array a)
			{
				Array b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
				return b;
			}
			return value;
		}
	}
}
