// Stand-in for the Unity engine: input, time, settings, scenes, animation, sprites and the parts
// of 2D physics that the scripts call. Physics keeps state only: the host moves objects and says
// when they touch.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum KeyCode { Space, Escape }

	public static class Input {
		static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		internal static readonly HashSet<string> down = new HashSet<string> ();

		public static float GetAxis (string axisName) => axes.GetValueOrDefault (axisName);
		public static bool GetButtonDown (string buttonName) => down.Contains (buttonName);
		public static bool GetKeyDown (KeyCode key) => down.Contains (key.ToString ());

		/// <summary>Host's side: holds an axis at a value.</summary>
		public static void Hold (string axisName, float value) => axes[axisName] = value;

		/// <summary>Host's side: presses a button or key for the next frame.</summary>
		public static void Press (string name) => down.Add (name);
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, float> values = new Dictionary<string, float> ();

		public static float GetFloat (string key) => values.GetValueOrDefault (key);
		public static void SetFloat (string key, float value) => values[key] = value;
		public static void DeleteAll () => values.Clear ();
	}

	public static class Application {
		/// <summary>Host's side: set once the game has asked to quit.</summary>
		public static bool quitAsked;

		public static void Quit () => quitAsked = true;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public class Animator : Component {
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object> ();

		public void SetBool (string name, bool value) => parameters[name] = value;
		public void SetInteger (string name, int value) => parameters[name] = value;
		public bool GetBool (string name) => parameters.GetValueOrDefault (name) is true;
		public int GetInteger (string name) => parameters.GetValueOrDefault (name) is int i ? i : 0;
	}

	public class Material {
		public Color color = Color.white;
	}

	public class SpriteRenderer : Component {
		public Color color = Color.white;
		public bool flipX;
		public Material material = new Material ();
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;

		/// <summary>One 0.02 s physics step of the force on a body of mass 1.</summary>
		public void AddForce (Vector2 force) => velocity = velocity + force * 0.02f;
	}

	public class Collider2D : Component {
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D {
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public struct RaycastHit2D {
		public Transform transform;
	}

	public static class Physics2D {
		const int IgnoreRaycastLayer = 2;
		static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)> ();

		public static void IgnoreCollision (Collider2D a, Collider2D b) {
			ignored.Add ((a, b));
			ignored.Add ((b, a));
		}

		public static bool GetIgnoreCollision (Collider2D a, Collider2D b) => ignored.Contains ((a, b));

		/// <summary>Every collider the segment crosses, a collider being a 1 x 1 box scaled by its object.</summary>
		public static RaycastHit2D[] LinecastAll (Vector2 start, Vector2 end) {
			return Host.Live.Where (o => o.layer != IgnoreRaycastLayer && o.GetComponent<Collider2D> () != null && Crosses (o.transform, start, end))
				.Select (o => new RaycastHit2D { transform = o.transform }).ToArray ();
		}

		static bool Crosses (Transform box, Vector2 start, Vector2 end) {
			Vector2 centre = box.position, size = box.localScale;
			float from = 0, to = 1;
			for (int i = 0; i < 2; i++) {
				float run = end[i] - start[i], low = centre[i] - Math.Abs (size[i]) / 2, high = centre[i] + Math.Abs (size[i]) / 2;
				if (run == 0) {
					if (start[i] < low || start[i] > high) return false;
					continue;
				}
				float t1 = (low - start[i]) / run, t2 = (high - start[i]) / run;
				from = Math.Max (from, Math.Min (t1, t2));
				to = Math.Min (to, Math.Max (t1, t2));
			}
			return from <= to;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public Material material = new Material ();
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	public enum LoadSceneMode { Single }

	public static class SceneManager {
		static string active = "";
		internal static string pending;

		/// <summary>Host's side: told when a scene has loaded, to lay it out.</summary>
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene () => new Scene { name = active };

		public static void LoadScene (string sceneName) => pending = sceneName;

		internal static void Apply () {
			foreach (var o in Host.objects.ToList ()) o.Kill ();
			Host.contacts.Clear ();
			Host.routines.Clear ();
			Host.destroys.Clear ();
			active = pending;
			pending = null;
			sceneLoaded?.Invoke (GetActiveScene (), LoadSceneMode.Single);
		}
	}
}
