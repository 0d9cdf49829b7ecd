// Stand-in for the Unity engine's objects and frame loop, not the engine: only what the scripts
// call, plus what a host needs to build a scene in code (new GameObject, AddComponent, SetParent)
// and to run it (Input.mousePosition, Input.mouseHeld, Engine.Frame). Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static void Destroy(Object obj) {
			if (obj is GameObject g) {
				g.Remove();
			} else if (obj is Component c) {
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		// A component keeps its whole object.
		public static void DontDestroyOnLoad(Object target) {
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}

		// The copy has the original's components, field for field; children are not copied.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in original.components.Where(c => !(c is Transform))) {
				Component clone = (Component)c.MemberwiseClone();
				clone.started = false;
				copy.Attach(clone);
			}
			return copy;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			components.Add(transform);
			transform.gameObject = this;
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		Component AddComponent(Type type) {
			foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent>(true)) {
				if (!components.Any(required.type.IsInstanceOfType)) {
					AddComponent(required.type);
				}
			}
			return Attach((Component)Activator.CreateInstance(type));
		}

		internal Component Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			c.Call("Awake");
			if (c is Behaviour b && b.enabled && activeInHierarchy) {
				b.Call("OnEnable");
			}
			return c;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) {
				Notify(value);
			}
		}

		void Notify(bool on) {
			foreach (Behaviour b in components.OfType<Behaviour>().Where(b => b.enabled).ToList()) {
				b.Call(on ? "OnEnable" : "OnDisable");
			}
			foreach (Transform child in transform.children.Where(t => t.gameObject.activeSelf).ToList()) {
				child.gameObject.Notify(on);
			}
		}

		public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			bool received = false;
			foreach (Component c in components.ToList()) {
				received |= c.Call(methodName);
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}

		internal void Remove() {
			Engine.objects.Remove(this);
			transform.parent?.children.Remove(this.transform);
			components.ForEach(c => c.destroyed = true);
			transform.children.ToList().ForEach(t => t.gameObject.Remove());
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		internal bool started, destroyed;

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		// Calls a method with no parameters by name, private ones too, as Unity calls its messages.
		internal bool Call(string method) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
			return m != null;
		}
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Quaternion rotation;
		public Vector3 localScale { get; set; } = Vector3.one;

		// Positions count the parent's position only: transforms here are neither turned nor scaled.
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 InverseTransformPoint(Vector3 point) {
			return point - position;
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public void SetParent(Transform p) {
			Vector3 world = position;
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
			position = world;
		}
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled {
			get { return on; }
			set {
				bool changed = on != value;
				on = value;
				if (changed && gameObject.activeInHierarchy) {
					Call(value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke(string methodName, float time) {
			Engine.Schedule(this, time, () => { Call(methodName); return -1; });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.Schedule(this, time, () => { Call(methodName); return repeatRate; });
		}

		// Runs to the first yield at once; a WaitForSeconds resumes it that much later.
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) {
				Engine.Schedule(this, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => { StartCoroutine(routine); return -1; });
			}
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public enum SendMessageOptions {
		RequireReceiver,
		DontRequireReceiver
	}

	/// <summary>
	/// The host's side of the stand-in: the live objects and one call that runs a frame.
	/// </summary>
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(MonoBehaviour owner, float due, Func<float> run)> timers = new List<(MonoBehaviour, float, Func<float>)>();
		static bool wasHeld;
		static GameObject pressed;

		internal static void Schedule(MonoBehaviour owner, float delay, Func<float> run) {
			timers.Add((owner, Time.time + delay, run));
		}

		static List<MonoBehaviour> Live() {
			return objects.ToList().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
		}

		static bool Runs(MonoBehaviour b) {
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// One frame: mouse events, Start once, Update, the Invokes and coroutines that are due,
		/// then OnGUI.
		/// </summary>
		public static void Frame(float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Mouse();
			foreach (MonoBehaviour b in Live().Where(b => !b.started)) {
				if (Runs(b)) {
					b.started = true;
					b.Call("Start");
				}
			}
			foreach (MonoBehaviour b in Live().Where(b => b.started)) {
				if (Runs(b)) {
					b.Call("Update");
				}
			}
			foreach (var t in timers.Where(t => t.due <= Time.time).ToList()) {
				timers.Remove(t);
				float again = t.owner.destroyed ? -1 : t.run();
				if (again >= 0) {
					timers.Add((t.owner, t.due + again, t.run));
				}
			}
			foreach (MonoBehaviour b in Live()) {
				if (Runs(b)) {
					b.Call("OnGUI");
				}
			}
		}

		// Down goes to the enabled Collider2D under the pointer; up goes to the same object, and
		// counts as a button when the pointer is still over it.
		static void Mouse() {
			Camera camera = Camera.main;
			if (camera == null) {
				return;
			}
			Vector2 p = camera.ScreenToWorldPoint(Input.mousePosition);
			GameObject hit = objects.LastOrDefault(g => g.activeInHierarchy && g.components.OfType<Collider2D>().Any(c => c.enabled && c.OverlapPoint(p)));
			if (Input.mouseHeld && !wasHeld && hit != null) {
				pressed = hit;
				hit.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			}
			if (!Input.mouseHeld && wasHeld && pressed != null) {
				pressed.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
				if (hit == pressed) {
					pressed.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
				}
				pressed = null;
			}
			wasHeld = Input.mouseHeld;
		}

		/// <summary>
		/// An empty scene at time 0, with the pointer up and no saved settings.
		/// </summary>
		public static void Clear() {
			objects.ToList().ForEach(g => g.Remove());
			timers.Clear();
			pressed = null;
			wasHeld = Input.mouseHeld = false;
			Input.mousePosition = Vector3.zero;
			Time.time = 0;
			Time.timeScale = 1;
			PlayerPrefs.ints.Clear();
			Application.loadedLevelName = null;
		}
	}
}
