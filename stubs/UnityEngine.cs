// Stand-in for the Unity engine (UnityEngine), the host that the scripts run on; it is not
// rebuilt. Objects, components, the frame loop, scenes, time, input, saved preferences and logging:
// only what src/ and example/ call. Engine.Frame, Application.scenes and Input.held are the
// stand-in's own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		internal virtual bool alive => true;
		// False for null and for what is destroyed, as the engine's objects are.
		public static implicit operator bool(Object o) => (object)o != null && o.alive;
		public override string ToString() => name;

		/// <summary>
		/// Copies only the GameObject's own components, not its children, and the copy is active
		/// even when the original is not; Unity clones the whole hierarchy and keeps the active
		/// state.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			var source = original as GameObject;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var c in source.components.Skip(1))
				copy.components.Add(c.CopyTo(copy));
			return copy as T;
		}
		/// <summary>
		/// Removes the object and its children at once and ignores components; Unity destroys at
		/// the end of the frame and can also destroy a single component.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj is GameObject g && g)
				g.Remove();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true, destroyed;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		internal override bool alive => !destroyed;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) { active = value; }
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
		/// <summary>
		/// An undefined tag gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);
		internal void Remove() {
			destroyed = true;
			Engine.objects.Remove(this);
			foreach (var child in transform.children.ToList())
				child.gameObject.Remove();
			transform.parent = null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		internal override bool alive => gameObject;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		internal Component CopyTo(GameObject owner) {
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			c.awoken = c.started = false;
			return c;
		}
	}

	/// <summary>
	/// World position and rotation; moving a parent moves its children.
	/// </summary>
	public class Transform : Component {
		Vector3 worldPosition;
		Quaternion worldRotation = Quaternion.identity;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position {
			get => worldPosition;
			set {
				var delta = value - worldPosition;
				worldPosition = value;
				// Children follow a change of position only; setting rotation leaves them where
				// they are, while in Unity a parent's rotation turns its children about it.
				foreach (var child in children)
					child.position += delta;
			}
		}
		public Quaternion rotation { get => worldRotation; set => worldRotation = value.normalized; }
		public Quaternion localRotation {
			get => parent != null ? Quaternion.Inverse(parent.rotation) * rotation : rotation;
			set => rotation = parent != null ? parent.rotation * value : value;
		}
		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
		public Transform root => parent != null ? parent.root : this;
		public Vector3 forward => rotation * Vector3.forward;
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public void LookAt(Vector3 point) { rotation = Quaternion.LookRotation(point - position); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Engine.clock + time)); }
		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>
	/// The frame loop: each call of Frame is one frame of 0.02 s of game time.
	/// </summary>
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour script, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		internal static double clock;
		internal static int? pendingScene;

		internal static List<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();
		internal static List<MonoBehaviour> Scripts() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		public static void Frame() {
			foreach (var s in Scripts().Where(s => !s.awoken)) {
				s.awoken = true;
				Send(s, "Awake");
			}
			foreach (var s in Scripts().Where(s => !s.started && s.enabled)) {
				s.started = true;
				Send(s, "Start");
			}
			if (Time.timeScale > 0) {
				Each("FixedUpdate");
				Physics.Contacts();
			}
			Each("Update");
			clock += Time.deltaTime;
			foreach (var due in invokes.Where(i => i.due <= clock + 1e-6).ToList()) {
				invokes.Remove(due);
				if (due.script)
					Send(due.script, due.method);
			}
			Each("LateUpdate");
			if (pendingScene is int scene) {
				pendingScene = null;
				Load(scene);
			}
		}

		static void Each(string method) {
			foreach (var s in Scripts())
				if (s && s.enabled && s.started && s.gameObject.activeInHierarchy)
					Send(s, method);
		}

		/// <summary>
		/// Calls a script's message method if it has one; what it throws is printed and play goes on.
		/// </summary>
		internal static void Send(MonoBehaviour script, string method, params object[] args) {
			try {
				script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
			} catch (TargetInvocationException e) {
				Console.WriteLine(e.InnerException.GetType().Name + " in " + script.GetType().Name + "." + method + ": " + e.InnerException.Message);
			}
		}

		internal static void Load(int index) {
			foreach (var g in objects.ToList())
				Object.Destroy(g);
			invokes.Clear();
			Application.loadedLevel = index;
			Application.scenes[index].build();
			Console.WriteLine("Loaded scene " + index + " " + Application.scenes[index].name);
		}
	}

	public static class Application {
		/// <summary>
		/// The build's scenes by index, each with the code that builds it; the host fills it.
		/// </summary>
		public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		public static int loadedLevel;
		public static void LoadLevel(int index) { Engine.pendingScene = index; }
		public static void LoadLevel(string name) { LoadLevel(scenes.FindIndex(s => s.name == name)); }
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// A fixed 0.02 s scaled by timeScale; Unity's value follows the real frame time.
		/// </summary>
		public static float deltaTime => 0.02f * timeScale;
	}

	/// <summary>
	/// Kept in PlayerPrefs.txt in the working folder, one key=value a line.
	/// </summary>
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values;
		static Dictionary<string, int> Values => values ??= File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static int GetInt(string key) => Values.TryGetValue(key, out var value) ? value : 0;
		public static void SetInt(string key, int value) {
			Values[key] = value;
			Save();
		}
		public static void DeleteAll() {
			Values.Clear();
			Save();
		}
		static void Save() { File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value)); }
	}

	public static class QualitySettings {
		static int level;
		public static void SetQualityLevel(int index) {
			level = index;
			Debug.Log("Quality level " + index);
		}
		public static int GetQualityLevel() => level;
	}

	public static class Input {
		/// <summary>
		/// The keys that the host holds down this frame.
		/// </summary>
		public static readonly HashSet<string> held = new HashSet<string>();
		public static bool GetKey(string name) => held.Contains(name);
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		/// <summary>
		/// The attribute does nothing here; in Unity it adds the required component when the script
		/// is added.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class Renderer : Behaviour { }

	public class LineRenderer : Renderer {
		public Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
	}

	/// <summary>
	/// Keeps its parameters and the state last played; it plays no clips.
	/// </summary>
	public class Animator : Behaviour {
		public Dictionary<string, object> parameters = new Dictionary<string, object>();
		public string state;
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && (bool)value;
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetTrigger(string name) { parameters[name] = true; }
		public void Play(string stateName) { state = stateName; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
	}

	public struct AnimatorStateInfo {
		readonly string state;
		internal AnimatorStateInfo(string state) { this.state = state; }
		public bool IsName(string name) => state == name;
	}
}
