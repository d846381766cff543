// A plain stand-in for the Unity engine, not Unity itself: only the members that src/ and example/ call,
// written from those callers, and the player loop (Player) that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Unlike Unity, this stub ignores the rotation argument and copies no children. The clone
		/// always starts active, while Unity gives it the original's active state.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components) {
				copy.components.Add(c.CopyTo(copy));
			}
			return copy;
		}
		public static void Destroy(GameObject obj) { obj.destroyed = true; }
	}

	public class GameObject : Object {
		// Every object here is UI, so its transform is a RectTransform.
		public readonly Transform transform = new RectTransform();
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) {
			this.name = name;
			Player.scene.Add(this);
		}
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public void SetActive(bool value) { activeSelf = value; }
		public static GameObject Find(string name) { return Player.scene.FirstOrDefault(o => o.activeSelf && o.name == name); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		internal Component CopyTo(GameObject owner) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}
	public class Behaviour : Component { }
	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) { Player.StartCoroutine(this, routine); }
	}

	public class Transform {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;

		/// <summary>
		/// Unity stores the rotation as a quaternion and reads eulerAngles back in 0 to 360
		/// degrees. This stub only adds raw degrees, so z can go negative.
		/// </summary>
		public void Rotate(float x, float y, float z) { eulerAngles = new Vector3(eulerAngles.x + x, eulerAngles.y + y, eulerAngles.z + z); }
	}
	public class RectTransform : Transform { }

	public class AudioSource : Behaviour {
		/// <summary>
		/// Writes a line to the console instead of playing a clip as Unity does.
		/// </summary>
		public void Play() { Console.WriteLine(gameObject.name + ": play"); }
	}

#pragma warning disable 660, 661
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
			float distance = (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
			if (distance <= maxDistanceDelta || distance == 0) return target;
			float k = maxDistanceDelta / distance;
			return new Vector3(current.x + dx * k, current.y + dy * k, current.z + dz * k);
		}
		// Equal when closer than 0.00001, as floats drift.
		public static bool operator ==(Vector3 a, Vector3 b) {
			float dx = a.x - b.x, dy = a.y - b.y, dz = a.z - b.z;
			return dx * dx + dy * dy + dz * dz < 1e-10f;
		}
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}
#pragma warning restore 660, 661

	public struct Quaternion {
		public static Quaternion identity;
	}

	public static class Time {
		public static float deltaTime;
	}

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) { }
	}
	public class TooltipAttribute : Attribute {
		public TooltipAttribute(string tooltip) { }
	}

	// Kept in PlayerPrefs.json in the working directory, so the next run finds the last save as on a device.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.json";
		static Dictionary<string, string> keys;

		static Dictionary<string, string> Keys() {
			if (keys == null) {
				keys = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
			}
			return keys;
		}
		static void Write() { File.WriteAllText(file, JsonSerializer.Serialize(keys)); }
		public static bool HasKey(string key) { return Keys().ContainsKey(key); }
		public static string GetString(string key) { return Keys().TryGetValue(key, out string value) ? value : ""; }
		public static void SetString(string key, string value) { Keys()[key] = value; Write(); }
		public static void DeleteAll() { Keys().Clear(); Write(); }
	}

	public static class JsonUtility {
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
	}

	// The player loop that Unity runs, for the host to drive: not a Unity API.
	public static class Player {
		public static readonly List<GameObject> scene = new List<GameObject>();
		public static int sceneIndex = -1;
		// Set by the host: builds scene N's objects and fills their fields, as the scene file would.
		public static Action<int> build;
		static double time;
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double resumeAt;
		}

		public static void Load(int index) {
			scene.Clear();
			started.Clear();
			routines.Clear();
			SceneManagement.SceneManager.next = -1;
			sceneIndex = index;
			build(index);
			Send("Awake", new object[0]);
		}

		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			time += deltaTime;
			foreach (MonoBehaviour b in Behaviours()) {
				if (started.Add(b)) Call(b, "Start", BindingFlags.NonPublic, new object[0]);
			}
			foreach (MonoBehaviour b in Behaviours()) Call(b, "Update", BindingFlags.NonPublic, new object[0]);
			// A wait of infinity never ends.
			foreach (Routine r in routines.ToArray()) {
				if (time >= r.resumeAt - 1e-6 && !r.owner.gameObject.destroyed) Step(r);
			}
			scene.RemoveAll(o => o.destroyed);
			routines.RemoveAll(r => r.owner.gameObject.destroyed);
			if (SceneManagement.SceneManager.next >= 0) Load(SceneManagement.SceneManager.next);
		}

		// Calls the method on each component of the active objects that has it; returns how many had it.
		public static int Send(string method, object[] args, bool publicOnly = false) {
			BindingFlags access = publicOnly ? BindingFlags.DeclaredOnly : BindingFlags.NonPublic;
			return Behaviours().Count(b => Call(b, method, access, args));
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps) {
			Routine r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r) {
			if (r.steps.MoveNext()) {
				WaitForSeconds wait = r.steps.Current as WaitForSeconds;
				r.resumeAt = time + (wait != null ? wait.seconds : 0);
			} else {
				routines.Remove(r);
			}
		}

		static MonoBehaviour[] Behaviours() {
			return scene.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
		}

		static bool Call(MonoBehaviour b, string method, BindingFlags access, object[] args) {
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | access);
			if (m == null || m.GetParameters().Length != args.Length) return false;
			m.Invoke(b, args);
			return true;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}
	public class Image : Component {
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		internal static int next = -1;
		// The switch happens at the end of the frame.
		public static void LoadScene(int sceneBuildIndex) { next = sceneBuildIndex; }
	}
}
