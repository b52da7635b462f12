// Stand-in for the Unity engine: objects, components, behaviours, and the host's side that runs
// frames, coroutines and contacts. It has no physics step and no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static void Destroy (Object obj, float t = 0) {
			// Destroying a component queues a null object in this stub, so nothing is removed,
			// unlike Unity, which removes that component.
			Host.destroys.Add ((obj as GameObject, Host.time + t));
		}

		public static T Instantiate<T> (T original) where T : Object {
			var from = original as GameObject;
			var copy = new GameObject (from.name + "(Clone)") { tag = from.tag, layer = from.layer };
			copy.transform.position = from.transform.position;
			copy.transform.localScale = from.transform.localScale;
			copy.transform.rotation = from.transform.rotation;
			// Only the object's own components are copied, each by a shallow member copy. Children
			// are not cloned in this stub, unlike Unity, which copies the whole hierarchy.
			foreach (var c in from.components.Where (c => !(c is Transform))) {
				var k = (Component)c.MemberwiseClone ();
				k.gameObject = copy;
				if (k is MonoBehaviour b) b.started = false;
				copy.components.Add (k);
			}
			return copy as T;
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			var copy = Instantiate (original);
			(copy as GameObject).transform.position = position;
			(copy as GameObject).transform.rotation = rotation;
			return copy;
		}

		public static Object FindObjectOfType (Type type) {
			return Host.Live.SelectMany (o => o.components).FirstOrDefault (type.IsInstanceOfType);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal bool active = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name = "GameObject") {
			this.name = name;
			transform = AddComponent<Transform> ();
			Host.objects.Add (this);
		}

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();

		public void SetActive (bool value) {
			active = value;
			if (!value) Host.contacts.RemoveAll (c => c.a == this || c.b == this);
		}

		public bool CompareTag (string t) => tag == t;

		public void SendMessage (string method, object value = null) {
			// A name that no behaviour declares is ignored silently in this stub, while Unity's
			// SendMessage by default logs an error when no receiver has it.
			foreach (var b in components.OfType<MonoBehaviour> ().ToList ()) b.Call (method, value);
		}

		public static GameObject Find (string name) => Host.Live.FirstOrDefault (o => o.name == name);

		public static GameObject[] FindGameObjectsWithTag (string tag) => Host.Live.Where (o => o.tag == tag).ToArray ();

		public static GameObject FindGameObjectWithTag (string tag) => FindGameObjectsWithTag (tag).FirstOrDefault ();

		internal void Kill () {
			destroyed = true;
			SetActive (false);
			Host.objects.Remove (this);
			foreach (var child in transform.children.ToList ()) child.gameObject.Kill ();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public bool CompareTag (string t) => gameObject.CompareTag (t);

		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		public T GetComponentInChildren<T> () {
			var own = GetComponent<T> ();
			// Inactive children are searched too in this stub, unlike Unity's
			// GetComponentInChildren, which by default skips inactive objects.
			return own != null ? own : transform.children.Select (c => c.GetComponentInChildren<T> ()).FirstOrDefault (c => c != null);
		}

		public T GetComponentInParent<T> () {
			var own = GetComponent<T> ();
			return own != null || transform.parent == null ? own : transform.parent.GetComponentInParent<T> ();
		}
	}

	public class Transform : Component {
		private Vector3 pos;
		private Transform par;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		/// <summary>World position; moving a transform moves its children with it.</summary>
		public Vector3 position {
			get => pos;
			set {
				var step = value - pos;
				pos = value;
				foreach (var c in children) c.position = c.position + step;
			}
		}

		public Transform parent {
			get => par;
			set {
				par?.children.Remove (this);
				par = value;
				value?.children.Add (this);
			}
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public static void print (object message) => Console.WriteLine (message);

		public void StartCoroutine (IEnumerator routine) => Host.Step (new Host.Routine { owner = this, body = routine });

		public void StartCoroutine (string methodName) => StartCoroutine ((IEnumerator)Call (methodName, null));

		internal object Call (string method, object value) {
			var m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return null;
			return m.Invoke (this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length > 0 ? new[] { value } : null, null);
		}
	}

	/// <summary>The host's side of the stand-in: it runs frames and says when objects touch.</summary>
	public static class Host {
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wait;
		}

		internal class Contact {
			public GameObject a, b;
			public int state; // 0 starting, 1 touching, 2 parting
		}

		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static List<Contact> contacts = new List<Contact> ();
		internal static List<(GameObject obj, float due)> destroys = new List<(GameObject, float)> ();
		public static float time;

		/// <summary>The active objects of the loaded scene, in the order they were made.</summary>
		public static List<GameObject> Live => objects.Where (o => o.activeInHierarchy).ToList ();

		/// <summary>Takes an object out of the scene, to be held as a prefab.</summary>
		public static GameObject Prefab (GameObject g) {
			objects.Remove (g);
			return g;
		}

		public static void Touch (GameObject a, GameObject b) => contacts.Add (new Contact { a = a, b = b });

		public static void Part (GameObject a, GameObject b) {
			foreach (var c in contacts.Where (c => c.a == a && c.b == b || c.a == b && c.b == a)) c.state = 2;
		}

		public static void Frame (float deltaTime) {
			Time.deltaTime = deltaTime;
			time += deltaTime;
			var waiting = routines;
			routines = new List<Routine> ();
			foreach (var b in Behaviours ().Where (b => !b.started)) {
				b.started = true;
				Safe (() => b.Call ("Start", null));
			}
			foreach (var c in contacts.ToList ()) Send (c);
			foreach (var b in Behaviours ().Where (b => b.started && b.gameObject.activeInHierarchy)) Safe (() => b.Call ("Update", null));
			// Routines started in this frame wait for the next one; after it the newest come first.
			foreach (var r in waiting.Where (r => !r.owner.gameObject.destroyed)) {
				if ((r.wait -= deltaTime) > 0) routines.Add (r);
				else Step (r);
			}
			foreach (var d in destroys.Where (d => d.due <= time).ToList ()) {
				destroys.Remove (d);
				d.obj?.Kill ();
			}
			if (SceneManager.pending != null) SceneManager.Apply ();
			Input.down.Clear ();
		}

		internal static void Step (Routine r) {
			if (!Safe (() => r.body.MoveNext ())) return;
			r.wait = r.body.Current is WaitForSeconds w ? w.seconds : 0;
			routines.Add (r);
		}

		static IEnumerable<MonoBehaviour> Behaviours () => Live.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();

		static bool Safe (Func<bool> call) {
			try {
				return call ();
			} catch (Exception e) {
				Console.WriteLine (e);
				return false;
			}
		}

		static void Safe (Action call) => Safe (() => { call (); return true; });

		/// <summary>Trigger messages when either collider is a trigger, the trigger's side first.</summary>
		static void Send (Contact c) {
			Collider2D ca = c.a.GetComponent<Collider2D> (), cb = c.b.GetComponent<Collider2D> ();
			var stage = new[] { "Enter", "Stay", "Exit" }[c.state];
			if (c.state != 1) c.state++;
			if (c.state == 3) contacts.Remove (c);
			if (ca == null || cb == null || Physics2D.GetIgnoreCollision (ca, cb)) return;
			if (ca.isTrigger || cb.isTrigger) {
				var pair = cb.isTrigger && !ca.isTrigger ? new[] { cb, ca } : new[] { ca, cb };
				Safe (() => pair[0].gameObject.SendMessage ("OnTrigger" + stage + "2D", pair[1]));
				Safe (() => pair[1].gameObject.SendMessage ("OnTrigger" + stage + "2D", pair[0]));
			} else {
				Safe (() => c.a.SendMessage ("OnCollision" + stage + "2D", new Collision2D { gameObject = c.b }));
				Safe (() => c.b.SendMessage ("OnCollision" + stage + "2D", new Collision2D { gameObject = c.a }));
			}
		}
	}
}
