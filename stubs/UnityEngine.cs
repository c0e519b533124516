// A plain stand-in for the Unity engine: only the members that the game's scripts call, and the
// frame loop with which the host (example/) plays its scenes. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum KeyCode { Escape }
	public enum RuntimePlatform { Android, IPhonePlayer }

	public class RequireComponent : Attribute { public RequireComponent (Type type) { } }
	public class ExecuteInEditMode : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu (string menu) { } }

	public class Object {
		public string name;
		/// <summary>
		/// Only a null reference converts to false in this stub; Unity's operator also gives false
		/// for an object that has been destroyed.
		/// </summary>
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null); }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		public List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public void SetActive (bool value) { activeSelf = value; }
		public T GetComponent<T> () where T : class { return components.OfType<T> ().FirstOrDefault (); }
		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}
		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy); }

		// Calls the method of that name, public or not, on each behaviour of this object that has it.
		public void SendMessage (string method, object value = null) {
			// A method that no behaviour has is skipped silently in this stub, whereas Unity's
			// SendMessage by default logs an error when a message has no receiver.
			foreach (Behaviour b in components.OfType<Behaviour> ().ToList ()) {
				Engine.Call (b, method, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }
		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T> (); }
		// This object's components first, then those of its children, depth first.
		public T[] GetComponentsInChildren<T> () where T : class {
			// Inactive children are searched as well, unlike Unity, whose GetComponentsInChildren
			// without arguments skips inactive objects.
			var found = new List<T> (gameObject.components.OfType<T> ());
			foreach (Transform child in transform.children) {
				found.AddRange (child.GetComponentsInChildren<T> ());
			}
			return found.ToArray ();
		}
	}

	public class Transform : Component {
		/// <summary>
		/// Position is stored per object and ignores the parent, so moving a parent leaves its
		/// children where they are; in Unity, position is in world space and children move with
		/// their parent.
		/// </summary>
		public Vector3 position, eulerAngles;
		public Vector3 localScale = Vector3.one;
		public List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null) value.children.Add (this);
			}
		}
		public Transform GetChild (int index) { return children[index]; }
		public int GetChildCount () { return children.Count; }
		public Vector3 TransformDirection (Vector3 direction) { return Quaternion.Euler (eulerAngles.x, eulerAngles.y, eulerAngles.z) * direction; }
		public void Rotate (float x, float y, float z) {
			eulerAngles = new Vector3 (Mathf.Repeat (eulerAngles.x + x, 360), Mathf.Repeat (eulerAngles.y + y, 360), Mathf.Repeat (eulerAngles.z + z, 360));
		}
		public void LookAt (Transform target) {
			Vector3 d = target.position - position;
			float flat = (float)Math.Sqrt (d.x * d.x + d.z * d.z);
			eulerAngles = new Vector3 (Mathf.Repeat (-(float)Math.Atan2 (d.y, flat) * Mathf.Rad2Deg, 360), Mathf.Repeat ((float)Math.Atan2 (d.x, d.z) * Mathf.Rad2Deg, 360), 0);
		}
	}

	public class Behaviour : Component { }
	public class MonoBehaviour : Behaviour {
		public void StartCoroutine (IEnumerator routine) { Engine.Resume (routine); }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2 (0, 0); } }
		public static Vector2 ClampMagnitude (Vector2 v, float max) {
			float length = (float)Math.Sqrt (v.x * v.x + v.y * v.y);
			return length > max ? new Vector2 (v.x * max / length, v.y * max / length) : v;
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public static Vector3 down { get { return new Vector3 (0, -1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3 (a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator / (Vector3 a, float f) { return new Vector3 (a.x / f, a.y / f, a.z / f); }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 MoveTowards (Vector3 from, Vector3 to, float step) {
			float left = Distance (from, to);
			return left <= step || left == 0 ? to : from + (to - from) * (step / left);
		}
		public override string ToString () { return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	// Holds its Euler angles in degrees and turns a vector about z, then x, then y, as Unity does.
	public struct Quaternion {
		Vector3 angles;
		public static Quaternion Euler (float x, float y, float z) { return new Quaternion { angles = new Vector3 (x, y, z) }; }
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			double z = q.angles.z * Mathf.Deg2Rad, x = q.angles.x * Mathf.Deg2Rad, y = q.angles.y * Mathf.Deg2Rad;
			v = new Vector3 ((float)(v.x * Math.Cos (z) - v.y * Math.Sin (z)), (float)(v.x * Math.Sin (z) + v.y * Math.Cos (z)), v.z);
			v = new Vector3 (v.x, (float)(v.y * Math.Cos (x) - v.z * Math.Sin (x)), (float)(v.y * Math.Sin (x) + v.z * Math.Cos (x)));
			return new Vector3 ((float)(v.x * Math.Cos (y) + v.z * Math.Sin (y)), v.y, (float)(-v.x * Math.Sin (y) + v.z * Math.Cos (y)));
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color magenta { get { return new Color (1, 0, 1, 1); } }
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Floor (float f) { return (float)Math.Floor (f); }
		public static float Repeat (float t, float length) { return t - Floor (t / length) * length; }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Clamp (t, 0, 1); }
		public static float LerpAngle (float a, float b, float t) {
			float delta = Repeat (b - a, 360);
			return Lerp (a, a + (delta > 180 ? delta - 360 : delta), t);
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// A fixed 1/30 s multiplied by the scale, where Unity uses the measured length of the last
		/// frame.
		/// </summary>
		public static float deltaTime { get { return Engine.frameTime * timeScale; } }
	}

	// The host presses keys and buttons by name for one frame, and puts a finger on the screen.
	public static class Input {
		public static HashSet<string> pressed = new HashSet<string> ();
		public static bool fingerDown;
		public static Vector3 mousePosition;
		public static bool GetKeyDown (KeyCode key) { return pressed.Contains (key.ToString ()); }
		public static bool GetButtonDown (string button) { return pressed.Contains (button); }
		public static bool GetMouseButton (int button) { return button == 0 && fingerDown; }
	}

	// Kept as key=value lines in a file in the working folder, written at each change.
	public static class PlayerPrefs {
		public const string file = "PlayerPrefs.txt";
		public static Dictionary<string, int> Load () {
			return File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1])) : new Dictionary<string, int> ();
		}
		public static bool HasKey (string key) { return Load ().ContainsKey (key); }
		public static int GetInt (string key) { int value; return Load ().TryGetValue (key, out value) ? value : 0; }
		public static void SetInt (string key, int value) {
			var prefs = Load ();
			prefs[key] = value;
			File.WriteAllLines (file, prefs.Select (p => p.Key + "=" + p.Value));
		}
		/// <summary>
		/// Empty here because SetInt has already written the file; in Unity, Save is what writes
		/// changed preferences to disk.
		/// </summary>
		public static void Save () { }
	}

	public static class Application {
		/// <summary>
		/// Always Android in this stub, whatever machine runs it.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static void LoadLevel (string name) { Engine.nextScene = name; }
		public static void OpenURL (string url) { Console.WriteLine ("OpenURL " + url); }
		public static void Quit () { Engine.quitting = true; }
	}

	public static class Debug {
		public static void Log (object message) { Console.Error.WriteLine (message); }
		public static void DrawLine (Vector3 start, Vector3 end, Color color) { Console.Error.WriteLine ("DrawLine " + start + " " + end); }
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class Animation : Behaviour {
		public string clip;
		public void Play (string name) { clip = name; }
		public void Stop (string name) { if (clip == name) clip = null; }
	}

	public class Animator : Behaviour { }
	public class Rigidbody : Component { public bool isKinematic; }
	public class Collider : Component { }
	public class BoxCollider : Collider { }

	public class CharacterController : Collider {
		public bool isGrounded;
		public void SimpleMove (Vector3 speed) { Move (new Vector3 (speed.x, 0, speed.z) * Time.deltaTime); }
		public void Move (Vector3 motion) {
			Vector3 p = transform.position + motion;
			// The floor is the plane y = 0 whatever colliders exist, unlike Unity's controller,
			// which is stopped by colliders.
			transform.position = new Vector3 (p.x, Math.Max (p.y, 0), p.z);
			isGrounded = p.y <= 0;
		}
	}

	public struct RaycastHit {
		public Transform transform;
		public float distance;
	}

	public static class Physics {
		// Each active BoxCollider is a box at its object's position, of its localScale's size.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (GameObject o in Engine.objects.Where (o => o.activeInHierarchy && o.GetComponent<BoxCollider> () != null)) {
				Vector3 c = o.transform.position, s = o.transform.localScale / 2;
				float[] from = { origin.x - c.x, origin.y - c.y, origin.z - c.z }, dir = { direction.x, direction.y, direction.z }, half = { s.x, s.y, s.z };
				// Boxes are axis-aligned and ignore rotation, and because near starts at 0, a ray
				// that starts inside a box hits it at distance 0; Unity's Raycast does not report
				// a collider that contains the ray's origin.
				float near = 0, far = maxDistance;
				for (int i = 0; i < 3; i++) {
					if (dir[i] == 0) {
						if (Math.Abs (from[i]) > half[i]) far = -1;
						continue;
					}
					float a = (-half[i] - from[i]) / dir[i], b = (half[i] - from[i]) / dir[i];
					near = Math.Max (near, Math.Min (a, b));
					far = Math.Min (far, Math.Max (a, b));
				}
				if (near <= far && near < hit.distance) hit = new RaycastHit { transform = o.transform, distance = near };
			}
			return hit.transform != null;
		}
	}

	// Drives straight toward its destination at its speed, once a frame; a kinematic Rigidbody on
	// its object holds it still.
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		public Vector3 destination;
		public void SetDestination (Vector3 target) { destination = target; }
		void Update () {
			if (rigidbody && rigidbody.isKinematic) return;
			// A straight line at full speed with no path, acceleration or stopping distance,
			// unlike Unity's agent, which follows a navmesh path and accelerates.
			transform.position = Vector3.MoveTowards (transform.position, destination, speed * Time.deltaTime);
		}
	}

	// The frame loop and the open scene; the host names a builder for each scene.
	public static class Engine {
		public static float frameTime = 1f / 30;
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static List<GameObject> objects = new List<GameObject> ();
		public static string scene, nextScene;
		public static bool quitting, ended;
		static HashSet<Behaviour> started = new HashSet<Behaviour> ();
		static List<KeyValuePair<IEnumerator, double>> routines = new List<KeyValuePair<IEnumerator, double>> ();
		static double clock;

		public static void Load (string name) {
			objects.Clear ();
			started.Clear ();
			routines.Clear ();
			scene = name;
			nextScene = null;
			scenes[name] ();
		}

		public static void Call (Behaviour b, string method, object value) {
			MethodInfo m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke (b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : new[] { value }, null);
		}

		// Runs the routine to its next yield; a WaitForSeconds resumes it when that much scaled time has passed.
		public static void Resume (IEnumerator routine) {
			if (routine.MoveNext ()) {
				var wait = routine.Current as WaitForSeconds;
				routines.Add (new KeyValuePair<IEnumerator, double> (routine, clock + (wait == null ? 0 : wait.seconds)));
			}
		}

		static void Each (string method) {
			foreach (GameObject o in objects.ToList ()) {
				foreach (Behaviour b in o.components.OfType<Behaviour> ().ToList ()) {
					if (!o.activeInHierarchy) break;
					if (method != "Start" || started.Add (b)) Call (b, method, null);
				}
			}
		}

		// Plays one frame; true when a new scene opened at its end.
		public static bool Frame () {
			Each ("Start");
			Each ("Update");
			Each ("LateUpdate");
			clock += Time.deltaTime;
			foreach (var r in routines.ToList ()) {
				if (r.Value <= clock && routines.Remove (r)) Resume (r.Key);
			}
			Input.pressed.Clear ();
			if (quitting && !ended) {
				foreach (GameObject o in objects.Where (o => o.activeInHierarchy).ToList ()) o.SendMessage ("OnApplicationQuit");
				ended = true;
			}
			if (nextScene == null || ended) return false;
			Load (nextScene);
			return true;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : MonoBehaviour { public string text = ""; }
	// onClick is what the scene wires the button to.
	public class Button : MonoBehaviour { public Action onClick; }
}
