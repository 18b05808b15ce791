// Stand-in for the game engine's player loop: it keeps the scene's objects, sends the script
// messages by name (Awake, Start, FixedUpdate, Update, Invoke, triggers), destroys at the end of
// the frame and loads levels through the scene builders that the host registers.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public class Invocation
		{
			public string method;
			public float due;
			public float repeat;
		}

		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		/// <summary>The host's scene builders by name; levels gives their build index.</summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<string> levels = new List<string>();
		public static string loadedLevel = "";
		public static string pendingLevel;
		/// <summary>While set, new objects are prefabs: not in the scene, no messages.</summary>
		public static bool buildingPrefab;
		/// <summary>While a scene is built, Awake waits until all of its objects are there.</summary>
		static bool loading;
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;
		public static int exceptions;
		public static Action<string> output = Console.WriteLine;

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static HashSet<KeyValuePair<Collider, Collider>> overlapping = new HashSet<KeyValuePair<Collider, Collider>>();

		/// <summary>Clears the scene, the clock, the input and the loaded preferences.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			destroyQueue.Clear();
			overlapping.Clear();
			pendingLevel = null;
			loadedLevel = "";
			touches = new Touch[0];
			acceleration = Vector3.zero;
			exceptions = 0;
			Time.Reset();
			PlayerPrefs.Reload();
		}

		public static GameObject Prefab(Func<GameObject> build)
		{
			buildingPrefab = true;
			try { return build(); }
			finally { buildingPrefab = false; }
		}

		public static void Load(string name)
		{
			output("loaded " + name);
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.dontDestroy) DestroyNow(go);
			loadedLevel = name;
			Action build;
			loading = true;
			try
			{
				if (scenes.TryGetValue(name, out build)) build();
				else output("scene " + name + " is not in this project: it loads empty");
			}
			finally { loading = false; }
			foreach (GameObject go in objects.ToArray()) AwakePending(go);
		}

		public static void Frame()
		{
			Time.BeginFrame();
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			List<Behaviour> ticked = new List<Behaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (c is MonoBehaviour mb) live.Add(mb);
					else if (c is Behaviour b) ticked.Add(b);
				}
			}
			foreach (MonoBehaviour mb in live)
				if (Runs(mb) && !mb.started) { mb.started = true; Call(mb, "Start"); }
			// FixedUpdate runs once a frame here, and only while timeScale is above zero. Unity
			// instead runs it at fixed time steps, which can mean none, one or several calls in
			// one frame.
			if (Time.timeScale > 0f)
			{
				foreach (MonoBehaviour mb in live)
					if (Runs(mb) && mb.started) Call(mb, "FixedUpdate");
				Triggers();
			}
			foreach (MonoBehaviour mb in live)
				if (Runs(mb) && mb.started) Call(mb, "Update");
			foreach (Behaviour b in ticked)
				if (Runs(b)) b.EngineTick();
			foreach (MonoBehaviour mb in live)
			{
				foreach (Invocation inv in mb.invokes.ToArray())
				{
					if (inv.due > Time.time || mb.destroyed || !mb.gameObject.activeInHierarchy || !mb.invokes.Contains(inv)) continue;
					if (inv.repeat < 0f) mb.invokes.Remove(inv);
					else inv.due += inv.repeat;
					Call(mb, inv.method);
				}
			}
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
			{
				if (d.Value > Time.time) continue;
				destroyQueue.Remove(d);
				DestroyNow(d.Key);
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		static bool Runs(Behaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		static void Triggers()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider col && col.enabled) all.Add(col);
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			List<KeyValuePair<Collider, Collider>> entered = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// Here a pair needs only one trigger and two different objects. Unity also
					// needs a Rigidbody on one side before it sends trigger messages. Unity also
					// sends OnTriggerStay and OnTriggerExit, which this stub never sends.
					if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
					now.Add(pair);
					if (!overlapping.Contains(pair)) entered.Add(pair);
				}
			}
			overlapping = now;
			foreach (KeyValuePair<Collider, Collider> p in entered)
			{
				SendMessage(p.Key.gameObject, "OnTriggerEnter", p.Value);
				SendMessage(p.Value.gameObject, "OnTriggerEnter", p.Key);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (o is Component c)
			{
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		internal static void Awake(Component c)
		{
			if (c is MonoBehaviour mb && !loading && !mb.awoken && c.gameObject.activeInHierarchy)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
		}

		internal static void AwakePending(GameObject go)
		{
			if (loading || go.isAsset || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) Awake(c);
			foreach (Transform child in go.transform.children.ToArray()) AwakePending(child.gameObject);
		}

		/// <summary>Copies the object, its children and its components; references inside the copied tree point at the copies.</summary>
		internal static Object Clone(Object original, Vector3? position)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasPrefab = buildingPrefab;
			buildingPrefab = false;
			GameObject copy = CloneTree(src, null, map);
			buildingPrefab = wasPrefab;
			foreach (Object o in map.Values)
				if (o is MonoBehaviour) Remap(o, map);
			if (position.HasValue) copy.transform.position = position.Value;
			AwakePending(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelfFlag = src.activeSelfFlag;
			map[src] = go;
			map[src.transform] = go.transform;
			if (parent != null) go.transform.parent = parent;
			go.transform.CopyFrom(src.transform);
			MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)memberwise.Invoke(c, null);
				copy.gameObject = go;
				copy.OnCloned(c);
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static void Remap(Object target, Dictionary<Object, Object> map)
		{
			for (Type t = target.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(target);
					Object mapped;
					if (value is Object o && map.TryGetValue(o, out mapped)) f.SetValue(target, mapped);
					else if (value is Array arr)
					{
						Array copy = (Array)arr.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out mapped)) copy.SetValue(mapped, i);
						f.SetValue(target, copy);
					}
				}
			}
		}

		/// <summary>The message to each script of the object, as the UI camera and physics send them.</summary>
		public static void SendMessage(GameObject go, string method, params object[] args)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Call(c, method, args);
		}

		/// <summary>The message to every script of every active object (application pause and quit).</summary>
		public static void Broadcast(string method, params object[] args)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy) SendMessage(go, method, args);
		}

		/// <summary>Calls a script's method by name, private ones included; an exception is logged as the engine logs it.</summary>
		public static bool Call(object target, string method, params object[] args)
		{
			string key = target.GetType().FullName + ":" + method + ":" + args.Length;
			MethodInfo mi;
			if (!methods.TryGetValue(key, out mi))
			{
				for (Type t = target.GetType(); t != null && mi == null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == method && m.GetParameters().Length == args.Length) { mi = m; break; }
				methods[key] = mi;
			}
			if (mi == null) return false;
			try
			{
				mi.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				exceptions++;
				Exception inner = e.InnerException ?? e;
				output(inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
			}
			return true;
		}
	}
}
