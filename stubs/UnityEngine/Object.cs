// Stand-in for Unity's engine (UnityEngine), which is not rebuilt: the scene's objects, their
// components and behaviours, with only the members this project calls. The scene is the list
// Engine.objects; a destroyed object compares equal to null, as in Unity.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		public static bool operator == (Object a, Object b) {
			if (!alive(a) || !alive(b)) return !alive(a) && !alive(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}
		public override bool Equals (object other) {
			return this == other as Object;
		}
		public override int GetHashCode () {
			return base.GetHashCode();
		}
		internal static bool alive (Object target) {
			return (object)target != null && !target.destroyed;
		}
		public override string ToString () {
			return name;
		}

		/// <summary>
		/// Takes the object out of the scene at once (Unity waits for the frame's end); the stand-in
		/// logs it so the host shows what was removed.
		/// </summary>
		public static void Destroy (Object target) {
			Debug.Log("Destroyed: " + target.name);
			target.destroy();
		}
		internal virtual void destroy () {
			destroyed = true;
		}

		/// <summary>
		/// Marks the object's root GameObject, given itself or through one of its components, to be
		/// kept when a level loads.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) {
			Component component = target as Component;
			GameObject gameObject = component != null ? component.gameObject : (GameObject)target;
			gameObject.persistent = true;
		}

		/// <summary>
		/// Copies a GameObject with its children and components into the scene; the copies are
		/// awoken once the whole copy stands.
		/// </summary>
		public static Object Instantiate (Object original) {
			List<Component> copies = new List<Component>();
			GameObject copy = ((GameObject)original).copy(null, copies);
			copy.name = original.name + "(Clone)";
			foreach (Component component in copies) {
				Engine.call(component, "Awake");
			}
			return copy;
		}

		public static T FindObjectOfType<T> () where T : Component {
			foreach (GameObject gameObject in Engine.objects) {
				T found = gameObject.GetComponent<T>();
				if (found != null && gameObject.activeInHierarchy) return found;
			}
			return null;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool persistent;
		public bool active = true;
		private Transform _transform;

		public GameObject (string name) {
			this.name = name;
			_transform = attach(new Transform());
			Engine.objects.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public static GameObject Find (string name) {
			foreach (GameObject gameObject in Engine.objects) {
				if (gameObject.name == name && gameObject.activeInHierarchy) return gameObject;
			}
			return null;
		}

		public void SetActiveRecursively (bool state) {
			active = state;
			foreach (Transform child in transform.children) {
				child.gameObject.SetActiveRecursively(state);
			}
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component component in components) {
				if (component is T) return (T)component;
			}
			return null;
		}

		/// <summary>
		/// This object's components of that type and its descendants', inactive ones only when
		/// includeInactive is set.
		/// </summary>
		public T[] GetComponentsInChildren<T> (bool includeInactive) where T : Component {
			List<T> found = new List<T>();
			collect(found, includeInactive);
			return found.ToArray();
		}
		private void collect<T> (List<T> found, bool includeInactive) where T : Component {
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component component in components) {
				if (component is T) found.Add((T)component);
			}
			foreach (Transform child in transform.children) {
				child.gameObject.collect(found, includeInactive);
			}
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = attach(new T());
			Engine.call(component, "Awake");
			return component;
		}
		private T attach<T> (T component) where T : Component {
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>
		/// Calls the method, whatever its access, on each behaviour of this object; Unity's error
		/// line when none has it.
		/// </summary>
		public void SendMessage (string methodName) {
			bool received = false;
			foreach (Component component in components.ToArray()) {
				if (component is MonoBehaviour && Engine.call(component, methodName)) received = true;
			}
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		internal GameObject copy (Transform parent, List<Component> copies) {
			GameObject copy = new GameObject(name);
			copy.active = active;
			copy.transform.setParent(parent);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			foreach (Component component in components) {
				if (component is Transform) continue;
				copies.Add(copy.attach(component.duplicate()));
			}
			foreach (Transform child in transform.children) {
				child.gameObject.copy(copy.transform, copies);
			}
			return copy;
		}

		internal override void destroy () {
			if (destroyed) return;
			destroyed = true;
			foreach (Transform child in transform.children.ToArray()) {
				child.gameObject.destroy();
			}
			foreach (Component component in components.ToArray()) {
				Engine.call(component, "OnDestroy");
				component.destroyed = true;
			}
			transform.setParent(null);
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object {
		private GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } internal set { _gameObject = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal virtual Component duplicate () {
			return (Component)MemberwiseClone();
		}

		internal override void destroy () {
			destroyed = true;
			gameObject.components.Remove(this);
		}

		public override string ToString () {
			return name + " (" + GetType().Name + ")";
		}
	}

	/// <summary>
	/// Position only: position is the parent's position plus localPosition (no rotation, no
	/// scaling of children).
	/// </summary>
	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		private Transform _parent;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

		/// <summary>
		/// Setting the parent keeps the world position, as in Unity.
		/// </summary>
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 world = position;
				setParent(value);
				position = world;
			}
		}
		internal void setParent (Transform value) {
			if (_parent != null) _parent.children.Remove(this);
			_parent = value;
			if (value != null) value.children.Add(this);
		}

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public Transform FindChild (string name) {
			foreach (Transform child in children) {
				if (child.name == name) return child;
			}
			return null;
		}
	}

	public class MonoBehaviour : Component {
		internal bool startCalled;

		public static void print (object message) {
			Debug.Log(message);
		}

		/// <summary>
		/// Runs the routine to its first yield; the frames resume it after that.
		/// </summary>
		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine coroutine = new Coroutine(this, routine);
			if (routine.MoveNext()) Engine.coroutines.Add(coroutine);
			return coroutine;
		}

		internal override Component duplicate () {
			MonoBehaviour copy = (MonoBehaviour)base.duplicate();
			copy.startCalled = false;
			return copy;
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;

		internal Coroutine (MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			this.routine = routine;
			frame = Engine.frameCount;
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	/// <summary>
	/// No sound is made: Play marks the source as playing.
	/// </summary>
	public class AudioSource : Component {
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}
	}

	public class Camera : Component {
		/// <summary>
		/// The first camera in the scene.
		/// </summary>
		public static Camera main {
			get { return Object.FindObjectOfType<Camera>(); }
		}
	}

	public class WaitForSeconds {
		public WaitForSeconds (float seconds) {
		}
	}

	public class ExecuteInEditMode : System.Attribute {
	}
}

namespace UnityEngine.UI {
}
