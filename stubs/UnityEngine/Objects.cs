// Stand-in for the Unity engine: objects, components and transforms, with no editor and no drawing.
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		// As in Unity, a destroyed object compares equal to null.
		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		// The clone of a prefab (an inactive GameObject) joins the scene.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var clone = ((GameObject)original).Clone(null);
			clone.name += "(Clone)";
			clone.SetActive(true);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object o) {
			if (o is GameObject g && Alive(g)) Host.pending.Add(g);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public void SetActive(bool value) { active = value; }
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public T GetComponent<T>() where T : Component => components.Find(c => c is T) as T;
		public T AddComponent<T>() where T : Component, new() => Add(new T());
		T Add<T>(T c) where T : Component {
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();

		public static GameObject Find(string name) {
			foreach (var g in Host.Live()) if (g.name == name) return g;
			return null;
		}

		internal GameObject Clone(Transform parent) {
			var g = new GameObject(name) { tag = tag, active = active };
			g.transform.localPosition = transform.localPosition;
			g.transform.localRotation = transform.localRotation;
			g.transform.localScale = transform.localScale;
			g.transform.Attach(parent);
			foreach (var c in components) if (!(c is Transform)) g.Add(c.Copy());
			foreach (var child in transform.children) child.gameObject.Clone(g.transform);
			return g;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();
		public Animation animation => GetComponent<Animation>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		internal Component Copy() => (Component)MemberwiseClone();
	}

	public class MonoBehaviour : Component { }

	// Position and rotation are kept relative to the parent, so the children follow its moves.
	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }

		public void SetParent(Transform p) {
			Vector3 at = position;
			Quaternion turn = rotation;
			parent?.children.Remove(this);
			Attach(p);
			position = at;
			rotation = turn;
		}
		internal void Attach(Transform p) {
			parent = p;
			p?.children.Add(this);
		}

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : parent.rotation.Inverse * (value - parent.position);
		}
		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : parent.rotation.Inverse * value;
		}
		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		public Vector3 up => rotation * new Vector3(0, 1, 0);

		public Transform Find(string path) {
			Transform t = this;
			foreach (var part in path.Split('/')) t = t?.children.Find(c => c.name == part);
			return t;
		}
		public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public void LookAt(Vector3 point, Vector3 worldUp) { rotation = Quaternion.LookRotation(point - position, worldUp); }
	}
}
