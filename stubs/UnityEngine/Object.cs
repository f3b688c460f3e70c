// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// MonoBehaviour, Transform), written from how the scripts in src/ call it. Driver.cs runs it.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		/// <summary>Set at the end of the frame that Destroy was called in.</summary>
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>A destroyed object compares equal to null, as in Unity.</summary>
		public static bool operator == (Object a, Object b)
		{
			bool aliveA = !ReferenceEquals (a, null) && !a.destroyed;
			bool aliveB = !ReferenceEquals (b, null) && !b.destroyed;
			return aliveA && aliveB ? ReferenceEquals (a, b) : aliveA == aliveB;
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object other)
		{
			return ReferenceEquals (this, other);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		/// <summary>
		/// Copies the whole object of original with its children and components, points the copy's
		/// references into the original at the copy, makes it live and returns the copy of original.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject root = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object> (ReferenceEqualityComparer.Instance);
			GameObject copy = root.Copy (map);
			copy.name = root.name + "(Clone)";
			foreach (Object made in map.Values) {
				if (made is Component && !(made is Transform))
					Remap (made, map);
			}
			// The rotation argument is ignored in this stub, unlike Unity, which gives the copy
			// that rotation; here the copy keeps the original's eulerAngles.
			copy.transform.position = position;
			Driver.Add (copy);
			return map [original];
		}

		static void Remap (Object made, Dictionary<Object, Object> map)
		{
			for (System.Type type = made.GetType (); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					Object target;
					if (field.GetValue (made) is Object value && map.TryGetValue (value, out target))
						field.SetValue (made, target);
				}
			}
		}

		/// <summary>Removes a GameObject with its children, or one component, at the end of the frame.</summary>
		public static void Destroy (Object obj)
		{
			if (obj == null)
				return;
			Driver.doomed.Add (obj);
			if (obj is GameObject) {
				foreach (GameObject gameObject in Driver.Tree ((GameObject)obj))
					gameObject.dying = true;
			}
		}

		internal Object CloneFields ()
		{
			return (Object)MemberwiseClone ();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool live;
		/// <summary>Destroy was called on it or a parent: its coroutines and invokes stop at once.</summary>
		internal bool dying;
		bool active = true;

		public GameObject (string name) : this (name, true)
		{
		}

		GameObject (string name, bool inScene)
		{
			this.name = name;
			AddComponent<Transform> ();
			if (inScene) {
				live = true;
				Driver.objects.Add (this);
			}
		}

		public Transform transform { get { return (Transform)components [0]; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T> () where T : Component, new()
		{
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (System.Type type)
		{
			// Awake and OnEnable are not sent here. Unity sends them at once when the object is
			// active, while in this stub they come with the next Driver frame, or with Driver.Add
			// for a copy.
			Component component = (Component)System.Activator.CreateInstance (type);
			component.owner = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component component in components) {
				if (component is T)
					return (T)component;
			}
			return null;
		}

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (live && was != activeInHierarchy)
				Driver.Activate (this, value);
		}

		internal GameObject Copy (Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject (name, false);
			copy.active = active;
			map [this] = copy;
			map [transform] = copy.transform;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.eulerAngles = transform.eulerAngles;
			foreach (Component component in components) {
				if (component is Transform)
					continue;
				Component made = (Component)component.CloneFields ();
				made.owner = copy;
				if (made is MonoBehaviour)
					((MonoBehaviour)made).awoken = ((MonoBehaviour)made).started = false;
				copy.components.Add (made);
				map [component] = made;
			}
			foreach (Transform child in transform.children)
				copy.transform.Adopt (child.gameObject.Copy (map).transform);
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }

		public Transform transform { get { return owner.transform; } }

		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T> () where T : Component
		{
			return owner.GetComponent<T> ();
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }

		public Camera camera { get { return GetComponent<Camera> (); } }

		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken;
		internal bool started;

		/// <summary>Runs the routine up to its first yield now, the rest in later frames.</summary>
		public void StartCoroutine (IEnumerator routine)
		{
			Driver.Resume (new Driver.Routine { owner = this, steps = routine });
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Driver.invokes.Add (new Driver.Invoke { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke (string methodName)
		{
			Driver.invokes.RemoveAll (i => i.owner == this && i.method == methodName);
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Vector3 localPosition { get; set; }

		public Vector3 eulerAngles { get; set; }

		/// <summary>Children follow their parent's position.</summary>
		public Vector3 position {
			// Only the parent's position is added, unlike Unity, where the parent's rotation and
			// scale also turn and scale the child's offset.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 keep = position;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				if (value != null)
					value.children.Add (this);
				parentTransform = value;
				position = keep;
			}
		}

		internal void Adopt (Transform child)
		{
			child.parentTransform = this;
			children.Add (child);
		}

		public void Translate (Vector3 translation)
		{
			// Moves along world axes in this stub, unlike Unity's Translate, which by default
			// moves along the object's own rotated axes.
			position = position + translation;
		}
	}
}
