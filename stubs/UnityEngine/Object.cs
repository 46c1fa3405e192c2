// Stand-in for Unity 4's UnityEngine object model (Object, Component, GameObject, Transform, MonoBehaviour):
// only the members the game's scripts call, plus what the host (Engine) needs to run frames. Not the engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) {
			return o != null && !o.destroyed;
		}

		public static void Destroy (Object obj) {
			Destroy(obj, 0f);
		}

		// Unity destroys at the end of the frame, or t scaled seconds later.
		public static void Destroy (Object obj, float t) {
			if (obj) Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be copied here, and a component passed as original throws on
			// the cast; Unity also accepts a component and copies its object.
			GameObject copy = ((GameObject)original).Copy(null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal Component Clone () {
			// This makes a shallow copy, so references to other objects keep pointing at the
			// originals; Unity's Instantiate redirects references within the copied hierarchy to
			// their copies.
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add(c);
			c.Resume();
			return c;
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.roots.Add(this);
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Rigidbody rigidbody {
			get { return GetComponent<Rigidbody>(); }
		}

		public void SetActive (bool value) {
			// This only sets the flag; Unity also calls OnEnable or OnDisable on the object's
			// scripts.
			active = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			// No Awake or OnEnable is called here; Unity calls both at once on a new script of an
			// active object.
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components)
				if (c is T) return (T)c;
			return null;
		}

		public T[] GetComponents<T> () where T : Component {
			return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();
		}

		// Components on this object and its active descendants, as Unity's default (includeInactive false).
		public T[] GetComponentsInChildren<T> () where T : Component {
			List<T> found = new List<T>();
			if (activeInHierarchy) {
				foreach (Component c in components)
					if (c is T) found.Add((T)c);
				foreach (Transform child in transform.children)
					found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		internal GameObject Copy (Transform parent) {
			GameObject copy = new GameObject(name) { tag = tag, active = active };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components) {
				if (c is Transform) continue;
				Component dup = c.Clone();
				dup.gameObject = copy;
				if (dup is MonoBehaviour) ((MonoBehaviour)dup).started = false;
				copy.components.Add(dup);
			}
			foreach (Transform child in transform.children)
				child.gameObject.Copy(copy.transform);
			return copy;
		}

		internal void MarkDestroyed () {
			destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			foreach (Transform child in transform.children) child.gameObject.MarkDestroyed();
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform == null) Engine.roots.Remove(gameObject);
				else parentTransform.children.Remove(this);
				parentTransform = value;
				if (value == null) Engine.roots.Add(gameObject);
				else value.children.Add(this);
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index) {
			return children[index];
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		// Unity 4: turns about the local axis; the angle is in radians.
		public void RotateAroundLocal (Vector3 axis, float angle) {
			localRotation = localRotation * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis);
		}
	}
}
