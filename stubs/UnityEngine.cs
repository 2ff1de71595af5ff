// Stand-in for the Unity engine, which these machines lack: only what the game's scripts call, and a
// frame loop (Engine) that plays the engine's part. No physics, rendering or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum SendMessageOptions { DontRequireReceiver }

	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) => o != null && !o.destroyed;

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			// Unity copies the whole hierarchy and keeps the original's active state, but this
			// stub copies only the original's own components, shallowly, and the clone is always
			// active.
			var copy = new GameObject(original.name + "(Clone)");
			(copy.transform.position, copy.transform.rotation, copy.transform.localScale) = (position, rotation, original.transform.localScale);
			foreach (var c in original.components.Skip(1))
				copy.Add((Component)c.MemberwiseClone());
			return copy;
		}

		public static void Destroy (GameObject obj, float t = 0) {
			// Unity destroys at the end of the current frame, but here removal waits for the next
			// Frame call, since that call skips timers set in the current frame.
			Engine.Later(null, t, () => {
				Engine.objects.Remove(obj);
				foreach (Object o in obj.components.Append<Object>(obj))
					o.destroyed = true;
			});
		}

		public static Object FindObjectOfType (Type type) => Engine.Live.SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf { get; private set; } = true;
		public void SetActive (bool value) => activeSelf = value;
		public T AddComponent<T> () where T : Component, new() => (T)Add(new T());
		public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();
		public void SendMessage (string methodName, SendMessageOptions options) => components.ToList().ForEach(c => Engine.Call(c, methodName));
		public static GameObject FindGameObjectWithTag (string tag) => Engine.Live.FirstOrDefault(o => o.tag == tag);

		// As the engine's serializer does: public arrays start empty, then Awake runs.
		internal Component Add (Component c) {
			c.gameObject = this;
			components.Add(c);
			foreach (var f in c.GetType().GetFields().Where(f => f.FieldType.IsArray && f.GetValue(c) == null))
				f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			// Awake runs here even on an inactive object, whereas Unity delays it until the object
			// is first activated.
			Engine.Call(c, "Awake");
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T>();
		public void SendMessage (string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);

		public Component GetComponentInChildren (Type type) => gameObject.components.Concat(Engine.Live.Where(o => o.transform.parent == transform)
			.Select(o => o.transform.GetComponentInChildren(type))).FirstOrDefault(type.IsInstanceOfType);
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;
	}

	public class MonoBehaviour : Component {
		internal bool started;
		public void StartCoroutine (IEnumerator routine) => Engine.Step(this, routine);
		public void StopCoroutine (IEnumerator routine) => Engine.timers.RemoveAll(t => t.Routine == routine);
		public void Invoke (string methodName, float time) => Engine.Later(this, time, () => Engine.Call(this, methodName));
	}

	// The engine's part: one Frame call runs one frame.
	public static class Engine {
		internal record Timer (float At, int Frame, Object Owner, Action Run, object Routine);
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Timer> timers = new List<Timer>();
		static int frame;

		/// <summary>
		/// Only activeSelf counts here, whereas Unity also treats children of inactive parents as
		/// inactive.
		/// </summary>
		internal static IEnumerable<GameObject> Live => objects.Where(o => o.activeSelf);
		static void Log (Exception e) => Debug.Log(e.GetType().Name + ": " + e.Message);

		internal static void Later (Object owner, float t, Action run, object routine = null) => timers.Add(new Timer(Time.time + t, frame, owner, run, routine));

		internal static void Call (object target, string method) {
			try {
				target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
			} catch (TargetInvocationException e) {
				Log(e.InnerException);
			}
		}

		// Runs a coroutine up to its next yield; it goes on after its wait, or the next frame.
		internal static void Step (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext())
				Later(owner, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => Step(owner, routine), routine);
		}

		public static void Frame () {
			frame++;
			Time.time += Time.deltaTime * Time.timeScale;
			foreach (var b in Live.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList()) {
				if (!b)
					continue;
				if (!b.started) {
					b.started = true;
					Call(b, "Start");
				}
				Call(b, "Update");
			}
			// Destroy calls, the only ones with no owner, come last.
			foreach (var t in timers.Where(t => t.Frame < frame && t.At <= Time.time + 1e-4f).OrderBy(t => t.Owner == null).ToList()) {
				timers.Remove(t);
				try {
					if (t.Owner == null || t.Owner)
						t.Run();
				} catch (Exception e) {
					Log(e);
				}
			}
		}

		public static void Run (float seconds) {
			for (int n = (int)Math.Round(seconds / Time.deltaTime); n > 0; n--)
				Frame();
		}

		public static void Clear () {
			objects.Clear();
			timers.Clear();
			Time.time = 0;
			Time.timeScale = 1;
		}
	}

	public record WaitForSeconds (float seconds);

	public class Rigidbody : Component {
		public bool useGravity = true;
		public bool isKinematic;
		public float mass = 1;
		public Vector3 force; // the stand-in's sum of AddForce calls
		public void AddForce (Vector3 force) => this.force = this.force + force;
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public bool isPlaying { get; private set; }
		public float volume = 1;
		public float pitch = 1;
		public void Play () => isPlaying = true;
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) => Debug.Log("Sound " + clip.name);
	}

	public class Animator : Component {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool (string name, bool value) => bools[name] = value;
		public bool GetBool (string name) => bools.GetValueOrDefault(name);
	}

	public record struct Vector3 (float x, float y, float z) {
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator / (Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
	}

	public record struct Quaternion (float x, float y, float z, float w);

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range (int min, int max) => random.Next(min, max);
		public static float Range (float min, float max) => min + (float)random.NextDouble() * (max - min);

		public static Quaternion rotation { get {
			var half = Range(0f, MathF.PI); // a turn about the vertical axis
			return new Quaternion(0, MathF.Sin(half), 0, MathF.Cos(half));
		} }
	}

	/// <summary>
	/// deltaTime here stays 0.02 whatever timeScale is, whereas Unity's varies per frame and
	/// becomes 0 at timeScale 0.
	/// </summary>
	public static class Time { public static float time, deltaTime = 0.02f, timeScale = 1; }
	public static class Physics { public static Vector3 gravity = new Vector3(0, -9.81f, 0); }
	public static class Debug { public static void Log (object message) => Console.WriteLine(message); }
}

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text;
	}
}
