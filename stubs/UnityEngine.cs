// Stand-in for the Unity engine (UnityEngine), which no registry serves. It is not the engine: it
// holds only the members that the scripts in src/ call, plus the few that the host program needs to
// build scenes and run frames (Engine, Resources.Register, GetComponents, SendMessage), and it keeps
// the rules of Unity's that the scripts rely on. Nothing is drawn or played: what a person would see
// or hear is kept in fields that the host program and the tests read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {

	public class Object {
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in Unity, a destroyed object tests false, like null.
		public static implicit operator bool(Object obj) { return obj is not null && !obj.destroyed; }

		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Destroy(obj, 0); }

		// Called again before the object is gone, it keeps the first time.
		public static void Destroy(Object obj, float t) {
			// The cast means destroying a component throws InvalidCastException here, unlike
			// Unity, which removes just that component.
			Engine.doomed.TryAdd((GameObject)obj, Time.time + t);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
			clone.components.Clear();
			foreach (Component component in source.components) {
				// Components are copied field by field with MemberwiseClone, so the clone shares
				// any referenced objects and arrays; Unity instead copies a serialized copy of the
				// prefab.
				Component copy = component.Copy();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			clone.transform = clone.GetComponent<Transform>();
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public Transform transform;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public GameObject gameObject { get { return this; } }

		// Like Unity, a new object goes into the loaded scene.
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

		public void SetActive(bool value) { activeSelf = value; }

		public void SendMessage(string methodName) {
			bool received = false;
			foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>()) {
				received |= Engine.Invoke(behaviour, methodName);
			}
			if (!received) {
				Console.WriteLine("SendMessage " + methodName + " has no receiver on " + name);
			}
		}

		// The look-ups see active objects only.
		public static GameObject Find(string name) { return Engine.Active().FirstOrDefault(go => go.name == name); }

		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Active().Where(go => go.tag == tag).ToArray(); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component {
		internal bool started;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		// About the local axes, as Unity's default Space.Self.
		public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers); }

		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
	}

	// There is no navmesh: the agent moves its transform straight toward its destination.
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		public Vector3 destination { get; private set; }

		public bool SetDestination(Vector3 target) {
			destination = target;
			return true;
		}

		void Start() { destination = transform.position; }

		void Update() {
			Vector3 gap = destination - transform.position;
			float step = speed * Time.deltaTime;
			transform.position = gap.magnitude <= step ? destination : transform.position + gap.normalized * step;
		}
	}

	public class Animation : Behaviour {
		public string playing { get; private set; }

		/// <summary>
		/// The fade length is ignored and the clip counts as playing at once, unlike Unity, which
		/// blends over that time.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { playing = animation; }
	}

	public class AudioSource : Behaviour {
		public bool mute;
		public AudioClip lastPlayed { get; private set; }
		public int oneShots { get; private set; }

		public void PlayOneShot(AudioClip clip) { lastPlayed = clip; oneShots++; }
	}

	public class AudioClip : Object {
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { return magnitude > 1E-05f ? this / magnitude : new Vector3(); } }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }

		public static Vector3 Cross(Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	// Unity's rotation rules are the usual quaternion maths, which System.Numerics does.
	public struct Quaternion {
		public float x, y, z, w;

		Quaternion(N.Quaternion q) {
			x = q.X;
			y = q.Y;
			z = q.Z;
			w = q.W;
		}

		N.Quaternion numerics { get { return new N.Quaternion(x, y, z, w); } }

		public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

		// Unity turns about z, then x, then y: roll, pitch, yaw.
		public static Quaternion Euler(Vector3 euler) {
			float radians = (float)Math.PI / 180f;
			return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(euler.y * radians, euler.x * radians, euler.z * radians));
		}

		public static Quaternion LookRotation(Vector3 forward) {
			Vector3 f = forward.normalized;
			if (f.magnitude == 0) {
				return identity;
			}
			Vector3 right = Vector3.Cross(Vector3.up, f).normalized;
			Vector3 up = Vector3.Cross(f, right);
			return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(
				right.x, right.y, right.z, 0, up.x, up.y, up.z, 0, f.x, f.y, f.z, 0, 0, 0, 0, 1)));
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
			return new Quaternion(N.Quaternion.Lerp(a.numerics, b.numerics, Math.Clamp(t, 0f, 1f)));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.numerics * b.numerics); }

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			N.Vector3 turned = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), q.numerics);
			return new Vector3(turned.X, turned.Y, turned.Z);
		}

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F3}, {1:F3}, {2:F3}, {3:F3})", x, y, z, w); }
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b) {
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1;
		}

		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color black { get { return new Color(0, 0, 0); } }

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public enum KeyCode { Escape }

	// What the player holds or presses during the next frame; the host fills it.
	public static class Input {
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static readonly HashSet<string> buttons = new HashSet<string>();

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }

		public static bool GetButtonDown(string buttonName) { return buttons.Contains(buttonName); }
	}

	public static class Time {
		/// <summary>
		/// Every frame is a fixed 1/60 s here, unlike Unity, which measures the real frame time.
		/// </summary>
		public static float deltaTime { get { return 1f / 60f; } }
		public static float time { get { return Engine.frame / 60f; } }
	}

	public static class Random {
		static readonly System.Random generator = new System.Random();

		// The maximum is excluded.
		public static int Range(int min, int max) { return generator.Next(min, max); }
	}

	// Kept for the life of the process.
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static string GetString(string key) { return values.GetValueOrDefault(key) as string ?? ""; }

		public static void SetString(string key, string value) { values[key] = value; }

		public static int GetInt(string key) { return values.GetValueOrDefault(key) as int? ?? 0; }

		public static void SetInt(string key, int value) { values[key] = value; }

		public static void Save() {
		}
	}

	public static class Resources {
		static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

		// A prefab is kept out of the scene.
		public static void Register(GameObject prefab) {
			Engine.objects.Remove(prefab);
			prefabs[prefab.name] = prefab;
		}

		/// <summary>
		/// The type argument is ignored and only registered prefabs are found by name, unlike
		/// Unity, which loads from Resources folders and filters by type.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance) { return prefabs.GetValueOrDefault(path); }
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get { return Engine.levels[loadedLevel]; } }

		// The scene is replaced at the end of the frame.
		public static void LoadLevel(int index) { Engine.pending = index; }

		public static void LoadLevel(string name) { LoadLevel(Array.IndexOf(Engine.levels, name)); }

		/// <summary>
		/// Returns nothing and loads at the end of the frame like LoadLevel, unlike Unity, which
		/// loads in the background and returns an AsyncOperation.
		/// </summary>
		public static void LoadLevelAsync(int index) { LoadLevel(index); }

		public static void OpenURL(string url) { Console.WriteLine("open URL: " + url); }

		public static void Quit() {
			Console.WriteLine("quit");
			Engine.quit = true;
		}
	}

	public static class Gizmos {
		public static Color color;

		public static void DrawSphere(Vector3 center, float radius) {
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "gizmo: sphere at {0} radius {1} {2}", center, radius, color));
		}
	}

	// The host's side: the loaded scene's objects, the frame loop and scene loads.
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static readonly Dictionary<GameObject, float> doomed = new Dictionary<GameObject, float>();
		internal static string[] levels;
		internal static int pending = -1;
		static readonly List<Routine> coroutines = new List<Routine>();
		static Action<string> build;
		internal static int frame;

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float at;
		}

		// Starts the process afresh and loads scene 0; buildLevel makes a scene's objects by its name.
		public static void Boot(string[] levelNames, Action<string> buildLevel) {
			levels = levelNames;
			build = buildLevel;
			frame = 0;
			quit = false;
			PlayerPrefs.values.Clear();
			Input.keys.Clear();
			Input.buttons.Clear();
			Load(0);
		}

		public static void Frame() {
			List<Behaviour> live = Behaviours();
			foreach (Behaviour behaviour in live) {
				if (!behaviour.started && Live(behaviour)) {
					behaviour.started = true;
					Invoke(behaviour, "Start");
				}
			}
			live = live.FindAll(behaviour => behaviour.started);
			Call(live, "Update");
			foreach (Routine routine in coroutines.ToList()) {
				if (routine.frame < frame && Time.time >= routine.at && Live(routine.owner)) {
					Step(routine);
				}
			}
			Call(live, "LateUpdate");
			// FixedUpdate runs once per frame after LateUpdate, unlike Unity, which runs it on a
			// fixed timestep before Update.
			Call(live, "FixedUpdate");
			foreach (GameObject go in doomed.Where(pair => pair.Value <= Time.time).Select(pair => pair.Key).ToList()) {
				objects.Remove(go);
				doomed.Remove(go);
				Drop(go);
			}
			Input.keys.Clear();
			Input.buttons.Clear();
			frame++;
			if (pending >= 0) {
				Load(pending);
			}
		}

		// Calls a message such as OnDrawGizmos on every active object's behaviours.
		public static void Call(string method) { Call(Behaviours(), method); }

		internal static List<GameObject> Active() { return objects.FindAll(go => go.activeSelf); }

		internal static bool Invoke(Behaviour behaviour, string method) {
			MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			found?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
			return found != null;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Routine routine = new Routine { owner = owner, body = body };
			coroutines.Add(routine);
			Step(routine);
		}

		static void Step(Routine routine) {
			if (!routine.body.MoveNext()) {
				coroutines.Remove(routine);
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.frame = frame;
			routine.at = Time.time + (wait == null ? 0 : wait.seconds);
		}

		static List<Behaviour> Behaviours() { return Active().SelectMany(go => go.components.OfType<Behaviour>()).ToList(); }

		static bool Live(Behaviour behaviour) { return behaviour && behaviour.gameObject.activeSelf; }

		static void Call(List<Behaviour> behaviours, string method) {
			foreach (Behaviour behaviour in behaviours) {
				if (Live(behaviour)) {
					Invoke(behaviour, method);
				}
			}
		}

		static void Drop(GameObject go) {
			go.destroyed = true;
			go.components.ForEach(component => component.destroyed = true);
		}

		// Static fields survive; every object of the old scene is dropped.
		static void Load(int index) {
			objects.ForEach(Drop);
			objects.Clear();
			doomed.Clear();
			coroutines.Clear();
			pending = -1;
			Application.loadedLevel = index;
			Console.WriteLine("scene: " + levels[index]);
			build(levels[index]);
		}
	}
}
