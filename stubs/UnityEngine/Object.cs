// Stand-in for the Unity engine, not the engine: objects, components and the messages and
// coroutines that Engine runs for them, with only the members that src/ and the start call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) {
			return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		static bool Alive(Object o) {
			return (object)o != null && !o.destroyed;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject)original).Copy(original.name + "(Clone)");
			// Only the position is set; the rotation is ignored, unlike Unity.
			copy.transform.position = position;
			Engine.Enable(copy);
			return copy;
		}

		public static void Destroy(Object obj) {
			GameObject gameObject = (GameObject)obj;
			Engine.Disable(gameObject);
			gameObject.transform.SetParent(null);
			// Destruction happens at once here, unlike Unity, which destroys after the current
			// frame's updates, so the object compares equal to null only then.
			foreach (Component component in gameObject.GetComponentsInChildren())
				component.destroyed = component.gameObject.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object {
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool kept;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.roots.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Component AddComponent(System.Type type) {
			Component component = (Component)System.Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		internal IEnumerable<Component> GetComponentsInChildren() {
			return components.Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren()));
		}

		public void SetActive(bool value) {
			if (value == activeSelf) return;
			if (!value) Engine.Disable(this);
			activeSelf = value;
			if (value) Engine.Enable(this);
		}

		public static GameObject Find(string name) {
			return Engine.All<Transform>().Select(transform => transform.gameObject).FirstOrDefault(gameObject => gameObject.name == name);
		}

		internal GameObject Copy(string name) {
			GameObject copy = new GameObject(name);
			copy.activeSelf = activeSelf;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			foreach (Component component in components.Where(component => !(component is Transform))) {
				// MemberwiseClone copies fields shallowly, so references to the original's
				// children still point there; Unity remaps such references to the copy.
				Component clone = component.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in transform.children)
				child.gameObject.Copy(child.gameObject.name).transform.SetParent(copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		internal Component Clone() {
			return (Component)MemberwiseClone();
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal Transform parent;
		internal List<Transform> children = new List<Transform>();

		public void SetParent(Transform newParent) {
			if ((object)parent != null) parent.children.Remove(this);
			else Engine.roots.Remove(gameObject);
			parent = newParent;
			if ((object)parent != null) parent.children.Add(this);
		}

		public Transform Find(string name) {
			return children.FirstOrDefault(child => child.gameObject.name == name);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake, started, on;

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		float until;

		internal void Step() {
			try {
				done = !routine.MoveNext();
			} catch (System.Exception e) {
				Debug.Log(e);
				done = true;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			until = Time.time + (wait == null ? 0 : wait.seconds);
		}

		internal bool Ready(bool endOfFrame) {
			if (routine.Current is WaitForEndOfFrame) return endOfFrame;
			if (routine.Current is Coroutine) return !endOfFrame && ((Coroutine)routine.Current).done;
			return !endOfFrame && Time.time > until;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame {
	}
}
