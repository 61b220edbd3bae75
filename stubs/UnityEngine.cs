// Stand-in for the Unity engine (UnityEngine): game objects, components, behaviours and the frame
// loop, with simulated time. Host is the stand-in's own entry: it does what Play does in the editor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
		/// <summary>
		/// Results follow the order objects were made and components added; Unity does not
		/// guarantee an order.
		/// </summary>
		public static T[] FindObjectsOfType<T>() => Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		public static void DontDestroyOnLoad(Component target) => Host.kept.Add(target.gameObject);
	}

	public class GameObject : Object {
		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when the tag is not defined.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform;
		internal List<Component> components = new();
		public GameObject(string name = "New Game Object") {
			this.name = name;
			Host.objects.Add(this);
			transform = AddComponent<Transform>();
		}
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activeSelf = value;

		// As the serializer does, fills a script's null lists, arrays, strings and [Serializable]
		// classes, then runs Awake.
		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			if (c is MonoBehaviour b) {
				foreach (FieldInfo f in typeof(T).GetFields().Where(f => f.GetValue(c) == null)) {
					Type t = f.FieldType;
					if (t == typeof(string)) f.SetValue(c, "");
					else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
					else if (t.IsGenericType || t.IsDefined(typeof(SerializableAttribute), false) && !t.IsSubclassOf(typeof(Delegate))) f.SetValue(c, Activator.CreateInstance(t));
				}
				// Awake runs even on an inactive object here; Unity waits until the object becomes
				// active.
				b.Call("Awake");
			}
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => activeInHierarchy ? components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray() : new T[0];
		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
		public void SendMessage(string methodName, object value) {
			// A missing method is skipped silently; Unity's SendMessage logs an error by default
			// when no receiver exists.
			if (activeInHierarchy) foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList()) b.Call(methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
	}

	// Children follow their parent by offset; they do not turn or scale with it.
	public class Transform : Component {
		Vector3 local;
		Transform up;
		internal List<Transform> children = new();
		public Quaternion rotation = Quaternion.identity;
		public Vector3 position {
			get => up == null ? local : up.position + local;
			set => local = up == null ? value : value - up.position;
		}
		public Transform parent {
			get => up;
			set { Vector3 p = position; up?.children.Remove(this); up = value; up?.children.Add(this); position = p; }
		}
		public Transform root => up == null ? this : up.root;
		public Vector3 forward => rotation * Vector3.forward;
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void Invoke(string methodName, float time) => Host.Resume(Later(methodName, time));
		IEnumerator Later(string methodName, float time) {
			yield return new WaitForSeconds(time);
			Call(methodName);
		}
		public void StartCoroutine(string methodName, object value = null) => StartCoroutine((IEnumerator)Call(methodName, value));
		public void StartCoroutine(IEnumerator routine) => Host.Resume(routine);
		internal object Call(string methodName, object value = null) {
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class WaitForSeconds {
		internal double due;
		public WaitForSeconds(float seconds) => due = Host.now + seconds;
	}

	public class WaitForEndOfFrame {
	}

	public static class Time {
		public static float deltaTime;
		public static float time => (float)Host.now;
		/// <summary>
		/// This is simulated time here, not wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup => (float)Host.now;
	}

	// The mouse button is a state that the caller sets between frames; Down and Up are true on the
	// frame after it changed.
	public static class Input {
		public static bool mouse;
		internal static bool was;
		public static bool GetMouseButton(int button) => mouse;
		public static bool GetMouseButtonDown(int button) => mouse && !was;
		public static bool GetMouseButtonUp(int button) => !mouse && was;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class HideInInspector : Attribute {
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) { }
	}

	// Stand-in only: the scene's objects and the frame loop, in Unity's order.
	public static class Host {
		internal static List<GameObject> objects = new();
		internal static HashSet<GameObject> kept = new();
		static List<(IEnumerator r, object y, int f)> waits = new();
		static HashSet<(BoxCollider, BoxCollider)> touching = new();
		internal static double now;
		static int frame;

		public static void Reset() {
			objects.Clear(); kept.Clear(); waits.Clear(); touching.Clear();
			now = frame = 0;
			Input.mouse = Input.was = false;
			SceneManagement.SceneManager.sceneLoaded = null;
		}

		public static void Run(float seconds) {
			for (int i = (int)Math.Round(seconds / 0.02); i > 0; i--) Frame();
		}

		public static void Frame(float dt = 0.02f) {
			frame++;
			now += dt;
			Time.deltaTime = dt;
			foreach (MonoBehaviour b in Live().Where(b => !b.started)) {
				b.started = true;
				if (b.Call("Start") is IEnumerator r) b.StartCoroutine(r);
			}
			Send("FixedUpdate");
			foreach (Rigidbody r in Object.FindObjectsOfType<Rigidbody>()) r.transform.position += r.velocity * dt;
			Triggers();
			Send("Update");
			Wake(w => w.y == null ? w.f < frame : w.y is WaitForSeconds s && s.due <= now + 1e-5);
			Send("LateUpdate");
			Wake(w => w.y is WaitForEndOfFrame);
			Input.was = Input.mouse;
		}

		static List<MonoBehaviour> Live() => Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToList();

		static void Send(string message) {
			foreach (MonoBehaviour b in Live().Where(b => b.started)) if (b.enabled && b.gameObject.activeInHierarchy) b.Call(message);
		}

		internal static void Resume(IEnumerator routine) {
			if (routine.MoveNext()) waits.Add((routine, routine.Current, frame));
		}

		static void Wake(Func<(IEnumerator r, object y, int f), bool> due) {
			foreach (var w in waits.Where(due).ToList()) {
				waits.Remove(w);
				Resume(w.r);
			}
		}

		// Box colliders whose world boxes overlap, one of them a trigger: Enter once, Stay while they
		// overlap, Exit when apart, sent to both objects with the other collider.
		static void Triggers() {
			BoxCollider[] all = Object.FindObjectsOfType<BoxCollider>();
			var now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
					if ((all[i].isTrigger || all[j].isTrigger) && all[i].Overlaps(all[j])) now.Add((all[i], all[j]));
			foreach (var p in now) Touch(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var p in touching.Except(now)) Touch(p, "OnTriggerExit");
			touching = now;
		}

		static void Touch((BoxCollider a, BoxCollider b) p, string message) {
			p.a.gameObject.SendMessage(message, p.b);
			p.b.gameObject.SendMessage(message, p.a);
		}
	}
}
