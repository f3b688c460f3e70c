// Stand-in for the Unity engine's player loop: the host (example/ and tests/) calls Driver to run
// frames of game time and to press, move and release the mouse and press keys. Each frame it
// wakes new objects, starts them, steps the physics, sends Update, runs invokes, coroutines and
// iTween moves, then removes what was destroyed (OnDestroy to its woken scripts), as Unity does
// for the calls the scripts make.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Driver
	{
		/// <summary>Game time of one frame, in seconds; Unity's fixed physics step is the same.</summary>
		public const float Step = 0.02f;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float due;
		}

		internal class Invoke
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
			public float rate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Object> doomed = new List<Object> ();
		internal static readonly List<Invoke> invokes = new List<Invoke> ();
		static readonly List<Routine> routines = new List<Routine> ();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
		static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode> ();
		static GameObject pressed;

		/// <summary>Sounds played since the host last cleared the list.</summary>
		public static readonly List<string> Sounds = new List<string> ();

		/// <summary>Set by Application.Quit.</summary>
		public static bool Quit { get; internal set; }

		/// <summary>The live objects of the scene, in the order they were made.</summary>
		public static IReadOnlyList<GameObject> Objects { get { return objects; } }

		/// <summary>Forgets the whole scene and its time, as a restart of the game does.</summary>
		public static void Reset ()
		{
			objects.Clear ();
			doomed.Clear ();
			invokes.Clear ();
			routines.Clear ();
			keysDown.Clear ();
			keysNext.Clear ();
			Sounds.Clear ();
			pressed = null;
			Quit = false;
			Time.time = 0f;
			Time.timeScale = 1f;
			Input.mousePosition = new Vector3 (0f, 0f, 0f);
			PlayerPrefs.Forget ();
			iTween.Clear ();
			UmengController.Instance.Started = false;
		}

		/// <summary>Takes a host-built object out of the scene: an asset, not live until copied.</summary>
		public static GameObject Asset (GameObject root)
		{
			foreach (GameObject gameObject in Tree (root)) {
				gameObject.live = false;
				objects.Remove (gameObject);
			}
			return root;
		}

		public static void Frame ()
		{
			Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (KeyCode key in keysNext)
				keysDown.Add (key);
			keysNext.Clear ();
			Wake (objects.ToList ());
			List<MonoBehaviour> starting;
			while ((starting = Behaviours ().Where (b => !b.started).ToList ()).Count > 0) {
				foreach (MonoBehaviour behaviour in starting) {
					behaviour.started = true;
					Send (behaviour, "Start");
				}
			}
			Rigidbody.Simulate (Time.deltaTime);
			foreach (MonoBehaviour behaviour in Behaviours ().ToList ()) {
				if (Running (behaviour))
					Send (behaviour, "Update");
			}
			foreach (Invoke invoke in invokes.ToList ()) {
				if (Invoking (invoke)) {
					invoke.due += invoke.rate;
					Send (invoke.owner, invoke.method);
				}
			}
			foreach (Routine routine in routines.Where (r => Time.time >= r.due).ToList ()) {
				routines.Remove (routine);
				Resume (routine);
			}
			iTween.Advance (Time.deltaTime);
			keysDown.Clear ();
			Sweep ();
		}

		/// <summary>Presses the mouse at a screen point: OnMouseDown goes to the nearest collider there.</summary>
		public static void Press (Vector3 screenPoint)
		{
			Input.mousePosition = screenPoint;
			pressed = Hit (screenPoint);
			if (pressed != null)
				SendAll (pressed, "OnMouseDown");
		}

		public static void Move (Vector3 screenPoint)
		{
			Input.mousePosition = screenPoint;
		}

		/// <summary>Releases the mouse: OnMouseUp to the pressed object, OnMouseUpAsButton if still over it.</summary>
		public static void Release ()
		{
			GameObject was = pressed;
			pressed = null;
			if (was == null)
				return;
			SendAll (was, "OnMouseUp");
			if (Hit (Input.mousePosition) == was)
				SendAll (was, "OnMouseUpAsButton");
		}

		/// <summary>Input.GetKeyDown answers true for this key during the next frame.</summary>
		public static void PressKey (KeyCode key)
		{
			keysNext.Add (key);
		}

		static GameObject Hit (Vector3 screenPoint)
		{
			Vector3 point = Camera.main.ScreenToWorldPoint (screenPoint);
			BoxCollider nearest = null;
			foreach (BoxCollider collider in BoxCollider.Active ()) {
				if (collider.Contains (point) && (nearest == null || collider.Front < nearest.Front))
					nearest = collider;
			}
			return nearest == null ? null : nearest.gameObject;
		}

		internal static IEnumerable<GameObject> Tree (GameObject root)
		{
			yield return root;
			foreach (Transform child in root.transform.children.ToList ()) {
				foreach (GameObject gameObject in Tree (child.gameObject))
					yield return gameObject;
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours ()
		{
			foreach (GameObject gameObject in objects.ToList ()) {
				if (!gameObject.activeInHierarchy)
					continue;
				foreach (Component component in gameObject.components.ToList ()) {
					if (component is MonoBehaviour && ((MonoBehaviour)component).awoken)
						yield return (MonoBehaviour)component;
				}
			}
		}

		static bool Running (MonoBehaviour behaviour)
		{
			return behaviour != null && behaviour.started && behaviour.gameObject.live && behaviour.gameObject.activeInHierarchy;
		}

		static bool Invoking (Invoke invoke)
		{
			return Running (invoke.owner) && !invoke.owner.gameObject.dying && Time.time >= invoke.due && invokes.Contains (invoke);
		}

		/// <summary>Makes a copy live: Awake and OnEnable now when active, Start before its first Update.</summary>
		internal static void Add (GameObject root)
		{
			foreach (GameObject gameObject in Tree (root)) {
				gameObject.live = true;
				objects.Add (gameObject);
			}
			Wake (Tree (root).ToList ());
		}

		/// <summary>Awake and OnEnable to the scripts of the active objects that were never woken.</summary>
		static void Wake (List<GameObject> gameObjects)
		{
			foreach (GameObject gameObject in gameObjects) {
				if (!gameObject.activeInHierarchy)
					continue;
				foreach (Component component in gameObject.components.ToList ()) {
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour != null && !behaviour.awoken) {
						behaviour.awoken = true;
						Send (behaviour, "Awake");
						Send (behaviour, "OnEnable");
					}
				}
			}
		}

		/// <summary>OnEnable or OnDisable to the woken scripts of root and of its active children.</summary>
		internal static void Activate (GameObject root, bool on)
		{
			foreach (GameObject gameObject in Lit (root)) {
				foreach (Component component in gameObject.components.ToList ()) {
					if (component is MonoBehaviour && ((MonoBehaviour)component).awoken)
						Send ((MonoBehaviour)component, on ? "OnEnable" : "OnDisable");
				}
			}
			if (on)
				Wake (Tree (root).ToList ());
		}

		static IEnumerable<GameObject> Lit (GameObject root)
		{
			yield return root;
			foreach (Transform child in root.transform.children.ToList ()) {
				if (child.gameObject.activeSelf) {
					foreach (GameObject gameObject in Lit (child.gameObject))
						yield return gameObject;
				}
			}
		}

		internal static void Resume (Routine routine)
		{
			if (routine.owner.gameObject.dying || !routine.owner.gameObject.activeInHierarchy || !routine.steps.MoveNext ())
				return;
			WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
			routine.due = wait == null ? Time.time : Time.time + wait.seconds;
			routines.Add (routine);
		}

		static void Sweep ()
		{
			foreach (Object obj in doomed.ToList ()) {
				if (obj.destroyed)
					continue;
				GameObject gameObject = obj as GameObject;
				if (gameObject != null) {
					if (gameObject.activeInHierarchy)
						Activate (gameObject, false);
					foreach (GameObject gone in Tree (gameObject).ToList ()) {
						foreach (Component component in gone.components) {
							if (component is MonoBehaviour && ((MonoBehaviour)component).awoken)
								Send ((MonoBehaviour)component, "OnDestroy");
							component.destroyed = true;
						}
						gone.destroyed = true;
						objects.Remove (gone);
					}
					if (gameObject.transform.parent != null)
						gameObject.transform.parent.children.Remove (gameObject.transform);
				} else if (!(obj is Transform)) {
					Component component = (Component)obj;
					if (component is MonoBehaviour && component.gameObject.activeInHierarchy)
						Send ((MonoBehaviour)component, "OnDisable");
					component.destroyed = true;
					component.gameObject.components.Remove (component);
				}
			}
			doomed.Clear ();
			// A coroutine stops when its object is destroyed or made inactive; an invoke when destroyed.
			routines.RemoveAll (r => r.owner == null || !r.owner.gameObject.activeInHierarchy);
			invokes.RemoveAll (i => i.owner == null);
		}

		static void SendAll (GameObject gameObject, string message)
		{
			foreach (Component component in gameObject.components.ToList ()) {
				if (component is MonoBehaviour)
					Send ((MonoBehaviour)component, message);
			}
		}

		static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo> ();

		/// <summary>Calls the script's own method of that name, public or private, if it has one.</summary>
		static void Send (MonoBehaviour behaviour, string message)
		{
			var key = (behaviour.GetType (), message);
			MethodInfo method;
			if (!methods.TryGetValue (key, out method)) {
				for (System.Type type = key.Item1; method == null && type != null; type = type.BaseType)
					method = type.GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
				methods [key] = method;
			}
			if (method != null)
				method.Invoke (behaviour, null);
		}
	}
}
