// Stand-in for the game engine's scene services: colliders and rays, the camera, touch input,
// screen, time, application and level loading, preferences, logging and resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>
		/// The box is axis-aligned and ignores the object's rotation, while an engine collider
		/// turns with its transform.
		/// </summary>
		internal virtual void Box(out Vector3 min, out Vector3 max)
		{
			Vector3 half = transform.lossyScale * 0.5f;
			min = transform.position - Abs(half);
			max = transform.position + Abs(half);
		}

		protected static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

		internal bool Overlaps(Collider other)
		{
			Vector3 aMin, aMax, bMin, bMax;
			Box(out aMin, out aMax);
			other.Box(out bMin, out bMax);
			return aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y && aMin.z < bMax.z && bMin.z < aMax.z;
		}

		/// <summary>The ray against this collider's box, within the distance.</summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 min, max;
			Box(out min, out max);
			// Because tNear starts at 0, a ray whose origin is inside the box hits at distance 0,
			// whereas engine raycasts do not report a collider that contains the ray's origin.
			float tNear = 0f, tFar = distance;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z };
			float[] hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				tNear = Math.Max(tNear, Math.Min(t1, t2));
				tFar = Math.Min(tFar, Math.Max(t1, t2));
				if (tNear > tFar) return false;
			}
			hitInfo.distance = tNear;
			hitInfo.point = ray.origin + ray.direction * tNear;
			hitInfo.collider = this;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void Box(out Vector3 min, out Vector3 max)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(center, scale);
			Vector3 half = Abs(Vector3.Scale(size, scale)) * 0.5f;
			min = c - half;
			max = c + half;
		}
	}

	/// <summary>An orthographic camera: screen and world points agree for the current Screen size.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled) return cam;
				}
				return null;
			}
		}

		float viewHeight { get { return orthographicSize * 2f; } }
		float viewWidth { get { return viewHeight * rect.width * Screen.width / (rect.height * Screen.height); } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float vx = (p.x - c.x) / viewWidth + 0.5f;
			float vy = (p.y - c.y) / viewHeight + 0.5f;
			return new Vector3((rect.x + vx * rect.width) * Screen.width, (rect.y + vy * rect.height) * Screen.height, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 c = transform.position;
			float vx = (s.x / Screen.width - rect.x) / rect.width;
			float vy = (s.y / Screen.height - rect.y) / rect.height;
			return new Vector3(c.x + (vx - 0.5f) * viewWidth, c.y + (vy - 0.5f) * viewHeight, c.z + s.z);
		}

		public Ray ScreenPointToRay(Vector3 s)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0f)), Vector3.forward);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>The touches and tilt that the host sets for one frame.</summary>
	public static class Input
	{
		public static int touchCount { get { return Engine.touches.Length; } }
		public static Touch GetTouch(int index) { return Engine.touches[index]; }
		public static Vector3 acceleration { get { return Engine.acceleration; } }
	}

	public static class Screen
	{
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 1136;
	}

	/// <summary>A frame is 0.02 s times timeScale.</summary>
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;

		internal static void Reset()
		{
			time = 0f;
			deltaTime = 0f;
			timeScale = 1f;
		}

		internal static void BeginFrame()
		{
			deltaTime = fixedDeltaTime * timeScale;
			time += deltaTime;
		}
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		/// <summary>
		/// Always LinuxPlayer, whatever the machine runs, while the engine reports the platform it
		/// actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		/// <summary>The folder named by GAME_DATA, or "gamedata" in the working folder.</summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA") ?? "gamedata");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		/// <summary>At the end of the frame the scene goes, but for the kept objects, and the level is built.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		public static void LoadLevel(int index) { LoadLevel(Engine.levels[index]); }
	}

	/// <summary>Kept in a file in persistentDataPath, so a second start sees what the first saved.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;

		static string file { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		internal static void Reload() { prefs = null; }

		static Dictionary<string, string> store
		{
			get
			{
				if (prefs == null)
					prefs = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
				return prefs;
			}
		}

		static string Get(string key, char type)
		{
			string v;
			return store.TryGetValue(key, out v) && v.Length > 1 && v[0] == type ? v.Substring(2) : null;
		}

		static void Set(string key, char type, string value)
		{
			store[key] = type + ":" + value;
			// Every set writes the whole file at once, while the engine keeps changes in memory
			// until Save or quit.
			Save();
		}

		public static bool HasKey(string key) { return store.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, 's', value); }
		public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(store)); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.output("" + message); }
		public static void LogWarning(object message) { Engine.output("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
	}

	/// <summary>The PNGs under Resources/&lt;path&gt; next to the build output, each a Texture2D named after its file.</summary>
	public static class Resources
	{
		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", path.Trim('/'));
			List<Object> list = new List<Object>();
			if (!Directory.Exists(dir) || !systemTypeInstance.IsAssignableFrom(typeof(Texture2D))) return list.ToArray();
			string[] files = Directory.GetFiles(dir, "*.png");
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string f in files)
			{
				Texture2D tex = new Texture2D(2, 2);
				tex.LoadImage(File.ReadAllBytes(f));
				tex.name = Path.GetFileNameWithoutExtension(f);
				list.Add(tex);
			}
			return list.ToArray();
		}
	}
}
