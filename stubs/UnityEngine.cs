// Stand-in for the Unity 4 engine (UnityEngine), not the engine itself: just enough of its object
// model, frame loop, coroutines, input, orthographic raycast, PlayerPrefs and scene loading for the
// scripts in src/ to run, with only the members that src/ and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public override string ToString() { return "(" + x.ToString("0.###") + ", " + y.ToString("0.###") + ", " + z.ToString("0.###") + ")"; }
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public class Object {
		public string name;

		// A copy of the object and its components, at the given spot.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.SetActive(source.activeSelf);
			copy.transform.localPosition = position;
			copy.transform.localScale = source.transform.localScale;
			// Only this object's own components are copied, each shallowly with MemberwiseClone;
			// Unity also copies the children.
			foreach (Component c in source.components.Where(c => !(c is Transform))) {
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour) ((MonoBehaviour)clone).started = false;
				copy.components.Add(clone);
			}
			return copy;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public GameObject gameObject { get { return this; } }
		// Active when it and all its parents are.
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { activeSelf = value; }
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		// Calls the named method, public or private, on each behaviour of this object.
		public void SendMessage(string methodName, object value = null) {
			// A name no behaviour has is ignored silently here; Unity's default SendMessage logs
			// an error when nothing receives it.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
		}
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
		/// <summary>
		/// An undefined tag gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public Camera camera { get { return gameObject.GetComponent<Camera>(); } }
	}

	public class Transform : Component {
		public Vector3 localPosition, eulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;
		/// <summary>
		/// Only the parent's position is added; Unity also applies the parent's rotation and scale.
		/// </summary>
		public Vector3 position { get { return parent == null ? localPosition : parent.position + localPosition; } }
		public void Rotate(float x, float y, float z) { eulerAngles = eulerAngles + new Vector3(x, y, z); }
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { Engine.Run(this, null, routine); }
		public void StartCoroutine(string methodName) { Engine.Run(this, methodName, (IEnumerator)Method(methodName).Invoke(this, null)); }
		public void StopCoroutine(string methodName) { Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName); }

		MethodInfo Method(string name) { return GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic); }
		internal void Call(string name, object value = null) {
			MethodInfo m = Method(name);
			if (m != null) m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// The player's side of the engine: the scenes of the build, the objects of the loaded one and the frame.
	public static class Engine {
		internal class Routine { public MonoBehaviour owner; public string name; public IEnumerator body; public double resumeAt; }

		public const float frameLength = 0.02f;
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static double now, levelStart;
		static int requested = -1;

		internal static void Request(int index) { requested = index; }

		// Runs the coroutine up to its first wait.
		internal static void Run(MonoBehaviour owner, string name, IEnumerator body) {
			Routine r = new Routine { owner = owner, name = name, body = body };
			if (Step(r)) routines.Add(r);
		}
		static bool Step(Routine r) {
			if (!r.body.MoveNext()) return false;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.resumeAt = now + (wait == null ? 0 : wait.seconds);
			return true;
		}

		static List<MonoBehaviour> Behaviours() {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		public static void Frame() {
			if (requested >= 0) Load();
			// Every frame is a fixed 0.02 s scaled by timeScale, unlike Unity, whose deltaTime is
			// the measured frame time.
			Time.deltaTime = frameLength * Time.timeScale;
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.started) continue;
				b.started = true;
				b.Call("Start");
			}
			foreach (MonoBehaviour b in Behaviours()) if (b.started) b.Call("Update");
			foreach (Routine r in routines.ToList()) {
				if (!routines.Contains(r)) continue;
				if (!r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (now >= r.resumeAt - 1e-6 && !Step(r)) routines.Remove(r);
			}
			now += Time.deltaTime;
			Input.mouseDown = false;
			Input.keyDown = KeyCode.None;
		}

		static void Load() {
			int index = requested;
			requested = -1;
			if (!scenes.ContainsKey(index)) {
				Debug.Log("Level '" + index + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			objects.Clear();
			routines.Clear();
			Application.loadedLevel = index;
			levelStart = now;
			scenes[index]();
		}

		// OnApplicationQuit on each behaviour, then the prefs are written.
		public static void Quit() {
			foreach (MonoBehaviour b in Behaviours()) b.Call("OnApplicationQuit");
			PlayerPrefs.Save();
		}
	}

	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, Android }

	public static class Application {
		public static RuntimePlatform platform;
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(int index) { Engine.Request(index); }
		public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL " + url); }
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
		public static float timeSinceLevelLoad { get { return (float)(Engine.now - Engine.levelStart); } }
	}

	public static class Screen {
		public static int width = 800, height = 480;
	}

	public enum KeyCode { None, Escape }

	// Set by the start for one frame.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseDown;
		public static KeyCode keyDown;
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
	}

	// Kept as plain key=value lines in the file that the start names.
	public static class PlayerPrefs {
		static string file;
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static void Load(string path) {
			file = path;
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path)) {
				string[] pair = line.Split('=');
				if (pair.Length == 2) values[pair[0]] = int.Parse(pair[1]);
			}
		}
		public static int GetInt(string key, int defaultValue = 0) {
			int value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void Save() {
			File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public class Collider : Component { }

	public class Camera : Component {
		public static Camera main { get { GameObject o = GameObject.FindGameObjectWithTag("MainCamera"); return o == null ? null : o.GetComponent<Camera>(); } }
		// Orthographic: screen x,y is world x,y.
		public Ray ScreenPointToRay(Vector3 position) { return new Ray { origin = new Vector3(position.x, position.y, transform.position.z) }; }
	}

	public static class Physics {
		// The nearest active collider whose box, position plus or minus half its scale, holds the point.
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = new RaycastHit();
			foreach (Collider c in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Collider>()).Where(c => c != null)) {
				Vector3 p = c.transform.position, s = c.transform.localScale;
				// Only x and y are tested against a box taken from the scale; the collider's
				// shape, the ray's direction and z are ignored, unlike Unity's physics raycast.
				if (Math.Abs(ray.origin.x - p.x) > Math.Abs(s.x) / 2 || Math.Abs(ray.origin.y - p.y) > Math.Abs(s.y) / 2) continue;
				if (hit.collider == null || p.z < hit.collider.transform.position.z) hit.collider = c;
			}
			return hit.collider != null;
		}
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("AudioSource.PlayOneShot " + clip.name); }
	}

	// The device-side Java plug-ins: each call prints its class, method and arguments.
	public class AndroidJavaObject {
		protected readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }
		public void Call(string methodName, params object[] args) {
			Console.WriteLine("AndroidJavaObject " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }
		/// <summary>
		/// No Java method is called: this returns a new object with the class's own name, whereas
		/// Unity returns the result of the static Java method.
		/// </summary>
		public T CallStatic<T>(string methodName) where T : AndroidJavaObject { return (T)new AndroidJavaObject(className); }
	}
}
