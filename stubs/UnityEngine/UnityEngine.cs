// A plain stand-in for the Unity engine: only the members that the game's scripts call, with no
// physics and no rendering. Engine is the host's side: it loads levels and plays frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Destruction is immediate in this stub, removing the object from lookups and calling
		/// OnDestroy inside this call, while Unity delays it to the end of the frame; a destroyed
		/// object here also does not compare equal to null, as it does in Unity.
		/// </summary>
		public static void Destroy (Object o) {
			if (o == null || o.destroyed) return;
			o.destroyed = true;
			GameObject g = o as GameObject;
			if (g == null) {
				Component c = (Component)o;
				c.gameObject.components.Remove(c);
				Engine.Send(c, "OnDestroy");
				return;
			}
			foreach (Transform child in g.transform.children.ToArray()) Destroy(child.gameObject);
			foreach (Component c in g.components.ToArray()) Destroy(c);
			g.transform.parent = null;
			Engine.objects.Remove(g);
		}

		public static void DontDestroyOnLoad (Object o) {
			GameObject g = o as GameObject ?? ((Component)o).gameObject;
			g.kept = true;
		}

		public static T[] FindObjectsOfType<T> () where T : Component {
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		public static T FindObjectOfType<T> () where T : Component {
			return FindObjectsOfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine (string method) {
			StartCoroutine((IEnumerator)GetType().GetMethod(method, Engine.messages).Invoke(this, null));
		}

		public void StartCoroutine (IEnumerator routine) {
			Engine.Routine r = new Engine.Routine { owner = this, steps = routine };
			if (r.Step()) Engine.routines.Add(r);
		}

		/// <summary>
		/// Writes to standard error here, where Unity sends the message to its console through
		/// Debug.Log.
		/// </summary>
		public static void print (object message) {
			Console.Error.WriteLine(message);
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool kept;
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		/// <summary>
		/// Only the flag changes in this stub; Unity also calls OnDisable or OnEnable on the
		/// object's behaviours.
		/// </summary>
		public void SetActive (bool value) {
			active = value;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Unity calls Awake and OnEnable on the new component before AddComponent returns; this
		/// stub only attaches it.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		Transform up;
		public Vector3 position;
		public Quaternion rotation;

		public Transform parent {
			get { return up; }
			set {
				if (up != null) up.children.Remove(this);
				up = value;
				if (up != null) up.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform FindChild (string name) {
			return children.FirstOrDefault(c => c.gameObject.name == name);
		}

		/// <summary>
		/// The angles are added straight onto the stored values, while Unity composes the turn with
		/// the current rotation.
		/// </summary>
		public void Rotate (float x, float y, float z) {
			rotation = new Quaternion(rotation.x + x, rotation.y + y, rotation.z + z);
		}

		public void Translate (Vector3 v) {
			Translate(v.x, v.y, v.z);
		}

		public void Translate (float x, float y, float z) {
			position = new Vector3(position.x + x, position.y + y, position.z + z);
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public override string ToString () { return string.Format("({0:0.##}, {1:0.##})", x, y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 down = new Vector3(0, -1, 0);
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator * (Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
		public override string ToString () { return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	/// <summary>Plain Euler angles in degrees: the scripts turn about one axis at a time.</summary>
	public struct Quaternion {
		public float x, y, z;
		public Quaternion (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString () { return new Vector3(x, y, z).ToString(); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Time {
		public static float time;
		public static float deltaTime;
	}

	public static class Input {
		internal static HashSet<string> held = new HashSet<string>();
		public static bool GetKey (string name) { return held.Contains(name); }
		public static bool GetMouseButton (int button) { return held.Contains("mouse" + button); }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range (int min, int max) { return random.Next(min, max); }
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) { return Math.Min(Math.Max(value, min), max); }
	}

	public static class Application {
		public static void LoadLevel (int level) { Engine.pending = level; }
		public static void Quit () { Engine.quit = true; }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;

		/// <summary>No physics: a unit mass, so each force adds to the velocity over the frame.</summary>
		public void AddForce (Vector2 force) {
			velocity = new Vector2(velocity.x + force.x * Time.deltaTime, velocity.y + force.y * Time.deltaTime);
		}
	}

	public class HingeJoint2D : Component { }
	public class Sprite : Object { }
	public class MeshRenderer : Component { }
	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}
	public class TextMesh : Component { public string text; }
	public class AudioSource : Component { public bool mute; }

	/// <summary>The player loop, run by the host with a fixed time step.</summary>
	public static class Engine {
		public const float step = 0.02f;
		public static List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static List<Routine> routines = new List<Routine>();
		internal static int? pending;
		internal const BindingFlags messages = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static Action<int> build;
		static int frame;

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float until;
			public int frame;

			public bool Step () {
				if (!steps.MoveNext()) return false;
				WaitForSeconds wait = steps.Current as WaitForSeconds;
				until = wait == null ? 0 : Time.time + wait.seconds;
				frame = Engine.frame;
				return true;
			}
		}

		/// <summary>Clears everything, then asks for the level that the first frame loads.</summary>
		public static void Begin (Action<int> builder, int level) {
			foreach (GameObject g in objects.ToArray()) Object.Destroy(g);
			routines.Clear();
			Input.held.Clear();
			build = builder;
			pending = level;
			quit = false;
			frame = 0;
			Time.time = 0;
			Time.deltaTime = step;
		}

		public static void Play (float seconds, params string[] keys) {
			Input.held.UnionWith(keys);
			for (int i = (int)Math.Round(seconds / step); i > 0 && !quit; i--) Frame();
			Input.held.Clear();
		}

		public static void Frame () {
			frame++;
			Time.time = frame * step;
			if (pending != null) {
				int level = pending.Value;
				pending = null;
				foreach (GameObject g in objects.ToArray()) if (!g.kept) Object.Destroy(g);
				build(level);
				foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>()) Send(b, "OnLevelWasLoaded");
			}
			MonoBehaviour[] all = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (MonoBehaviour b in all) {
				if (b.started || b.destroyed || !b.gameObject.activeInHierarchy) continue;
				b.started = true;
				Send(b, "Start");
			}
			foreach (MonoBehaviour b in all) if (b.started && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "Update");
			foreach (Routine r in routines.ToArray()) {
				if (r.owner.destroyed || (frame > r.frame && Time.time >= r.until && !r.Step())) routines.Remove(r);
			}
		}

		/// <summary>A click on an object, as the mouse over it would give.</summary>
		public static void Click (GameObject g) {
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray()) Send(b, "OnMouseDown");
		}

		internal static void Send (object o, string message) {
			MethodInfo m = o.GetType().GetMethod(message, messages);
			if (m != null) m.Invoke(o, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
