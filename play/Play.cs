// The start: the host's part. It lays out each scene that the scripts name, as placeholders for
// the engine's scenes (no art), runs frames, and feeds in input and contacts from typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Play {

	/// <summary>
	/// This runs before the first use of any static member of Play, so the handler is in place
	/// before Main or any direct call to Load or Command. Every scene the host applies, including
	/// ones the game scripts request, is then printed and laid out.
	/// </summary>
	static Play () {
		SceneManager.sceneLoaded += (scene, mode) => {
			Console.WriteLine ("scene " + scene.name);
			Lay (scene.name);
		};
	}

	/// <summary>
	/// Each line is run as one command, and quitAsked is checked after it, so a quit requested
	/// during that command's frames ends the loop before the next line is read.
	/// </summary>
	public static void Main () {
		Load ("Title");
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Command (line);
			if (Application.quitAsked) {
				Console.WriteLine ("quit");
				return;
			}
		}
	}

	/// <summary>Loads a scene and lays it out, as the program does at its start.</summary>
	public static void Load (string scene) {
		SceneManager.LoadScene (scene);
		// A zero-length frame leaves Host.time unchanged and applies the pending scene at its end.
		// That removes the old objects and lays out the new ones, whose Start runs only on the
		// next frame.
		Host.Frame (0);
	}

	public static void Command (string line) {
		// The input is split on whitespace, but a quoted run stays one word with its quotes
		// stripped, so send "Main Camera" Tremer gives send, Main Camera and Tremer. A blank line
		// gives no words, so the switch value is null and nothing runs.
		var w = Regex.Matches (line, "\"[^\"]*\"|\\S+").Select (m => m.Value.Trim ('"')).ToArray ();
		// A missing word fails as IndexOutOfRangeException, an unparsable number as
		// FormatException and an unknown object name as Find's ArgumentException. Each prints one
		// line, and Main reads on.
		try {
			switch (w.FirstOrDefault ()) {
			case null:
				break;
			case "frames":
				// Each frame is 1/60 s, so frames 120 advances Host.time by 2. A count of zero or
				// less runs no frame.
				for (int n = int.Parse (w[1]); n > 0; n--) {
					Host.Frame (1 / 60f);
				}
				break;
			case "hold":
				// An axis keeps its value until it is held again, while a pressed name counts for
				// one frame only, because the host clears it at the end of each frame.
				Input.Hold (w[1], Number (w[2]));
				break;
			case "press":
				Input.Press (w[1]);
				break;
			case "touch":
				// The contact sends Enter on the next frame and Stay on each later one until part
				// marks it parting. Exit is then sent once and the contact is dropped.
				Host.Touch (Find (w[1]), Find (w[2]));
				break;
			case "part":
				Host.Part (Find (w[1]), Find (w[2]));
				break;
			case "move":
				var o = Find (w[1]);
				o.transform.position = new Vector3 (Number (w[2]), Number (w[3]), o.transform.position.z);
				break;
			case "send":
				Find (w[1]).SendMessage (w[2]);
				break;
			case "show":
				Console.WriteLine (Show (Find (w[1])));
				break;
			default:
				Console.WriteLine ("unknown command: " + w[0]);
				break;
			}
		} catch (IndexOutOfRangeException) {
			Console.WriteLine ("missing argument: " + line);
		} catch (FormatException) {
			Console.WriteLine ("not a number: " + line);
		} catch (ArgumentException e) {
			Console.WriteLine (e.Message);
		}
	}

	static float Number (string s) => float.Parse (s, CultureInfo.InvariantCulture);

	/// <summary>
	/// Only active objects of the loaded scene are searched, so prefabs held by Host.Prefab give
	/// the ArgumentException that Command prints.
	/// </summary>
	static GameObject Find (string name) => GameObject.Find (name) ?? throw new ArgumentException ("no object named " + name);

	/// <summary>
	/// Objects and components print as their object's name, and anything else prints in invariant
	/// culture, so 0.25f reads 0.25 under any locale and null reads null.
	/// </summary>
	static string Value (object v) => v is GameObject g ? g.name : v is Component c ? c.gameObject.name : string.Format (CultureInfo.InvariantCulture, "{0}", v ?? "null");

	/// <summary>
	/// The line holds the object's own state, then each component it has, then the live objects
	/// whose colliders are set to be ignored against its collider. Last come, for every
	/// MonoBehaviour, the fields its own class declares, static and private ones included but not
	/// inherited ones.
	/// </summary>
	static string Show (GameObject o) {
		var s = $"{o.name} active={o.activeInHierarchy} position={o.transform.position} scale={o.transform.localScale}";
		var body = o.GetComponent<Rigidbody2D> ();
		if (body != null) s += $" velocity={body.velocity} gravityScale={Value (body.gravityScale)}";
		var box = o.GetComponent<Collider2D> ();
		if (box != null) s += $" isTrigger={box.isTrigger}";
		var anim = o.GetComponent<Animator> ();
		if (anim != null) s += " animator{" + string.Join (", ", anim.parameters.Select (p => p.Key + "=" + p.Value)) + "}";
		var sprite = o.GetComponent<SpriteRenderer> ();
		if (sprite != null) s += $" color={sprite.color} flipX={sprite.flipX} material={sprite.material.color}";
		var text = o.GetComponent<Text> ();
		if (text != null) s += $" material={text.material.color}";
		var ignores = Host.Live.Where (f => box != null && Physics2D.GetIgnoreCollision (box, f.GetComponent<Collider2D> ())).Select (f => f.name);
		if (ignores.Any ()) s += " ignores{" + string.Join (", ", ignores) + "}";
		foreach (var b in o.GetComponents<MonoBehaviour> ()) {
			var fields = b.GetType ().GetFields (BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
			s += " " + b.GetType ().Name + "{" + string.Join (", ", fields.Select (f => f.Name + "=" + Value (f.GetValue (b)))) + "}";
		}
		return s;
	}

	/// <summary>
	/// The collider is a 1 x 1 box scaled by the object, so w and h give its size. For example,
	/// Ground at y = -1 with w = 100 spans x from -50 to 50.
	/// </summary>
	static GameObject Make (string name, string tag = "Untagged", int layer = 0, float x = 0, float y = 0, float w = 1, float h = 1, bool collider = true, bool trigger = false) {
		var o = new GameObject (name) { tag = tag, layer = layer };
		o.transform.position = new Vector3 (x, y, 0);
		o.transform.localScale = new Vector3 (w, h, 1);
		if (collider) o.AddComponent<BoxCollider2D> ().isTrigger = trigger;
		return o;
	}

	static void Lay (string scene) {
		switch (scene) {
		case "Title":
			Make ("GC", collider: false).AddComponent<GC> ();
			var start = Make ("StartText", "Text", collider: false);
			start.AddComponent<Fade> ().start = start.AddComponent<Text> ();
			break;
		case "oFim":
			Hero ();
			Make ("GC", collider: false).AddComponent<GC> ();
			Make ("HP", collider: false).AddComponent<Animator> ();
			break;
		default:
			Level ();
			break;
		}
	}

	/// <summary>The layout that "teste" and "Level 2" share.</summary>
	static void Level () {
		// Prefabs leave the scene list before their components are added, so they never get Start
		// or Update and cannot be found by name. Their clones are built by the GameObject
		// constructor and so join the scene.
		var marker = Host.Prefab (Make ("HitMarker", collider: false));
		marker.AddComponent<OnTimer> ().time = 0.5f;
		var hero = Hero ();
		hero.bulletH = Bullet ("BulletH", marker);
		hero.bulletV = Bullet ("BulletV", marker);
		Make ("GC", collider: false).AddComponent<GC> ().rePlayer = hero.gameObject;
		var cam = Make ("Main Camera", collider: false).AddComponent<Cam> ();
		cam.left = Make ("CamLeft", x: -15, collider: false).transform;
		cam.right = Make ("CamRight", x: 15, collider: false).transform;
		cam.limitDown = Make ("CamDown", y: -5, collider: false).transform;
		cam.limitUp = Make ("CamUp", y: 10, collider: false).transform;
		cam.speedX = cam.speedY = 0.1f;
		Make ("HP", collider: false).AddComponent<Animator> ();
		var fade = Make ("Fade", "Fade", collider: false);
		fade.AddComponent<Fade> ();
		fade.AddComponent<SpriteRenderer> ();
		Make ("Ground", "Ground", y: -1, w: 100);
		Make ("LeftWall", "Wall", x: -12, y: 2, h: 6);
		Make ("RightWall", "Wall", x: 12, y: 2, h: 6);
		// Coal1 sits at x = 4 and Coal2 at x = 5, both at y = 5.
		for (int i = 1; i <= 2; i++) {
			var coal = Make ("Coal" + i, layer: GC.coal, x: 3 + i, y: 5);
			coal.AddComponent<Coal> ();
			coal.AddComponent<Animator> ();
		}
		var metal = Make ("Metal", layer: GC.metal, x: 7, y: 5);
		metal.AddComponent<Metal> ().timeLarge = 4;
		metal.AddComponent<Animator> ();
		metal.AddComponent<SpriteRenderer> ();
		Make ("Ice", layer: GC.gelo, x: 8, y: 5);
		Make ("Wood", layer: GC.wood, x: 9, y: 5);
		Make ("Checkpoint", "Checkpoint", x: 3, y: 2, trigger: true);
		Make ("Pickup", "Collect", x: 2, y: 2, trigger: true).AddComponent<SelfDestruct> ();
		Make ("Limbo", "Limbo", y: -20, w: 100);
		var gelo = Host.Prefab (Make ("Gelo", "Projetil", trigger: true));
		gelo.AddComponent<OnTimer> ().time = 2;
		Enemy ("Enemy2", 2, 20).dispGelo = gelo;
		Enemy ("Enemy3", 3, -20);
		Make ("End", x: 40, trigger: true).AddComponent<fimFase> ();
		Make ("Foot", x: -3, y: -5).AddComponent<Foot> ();
		Make ("FootTagged", "Foot", x: -4, y: -5);
	}

	static Player Hero () {
		var o = Make ("Player", "Player");
		o.AddComponent<Animator> ();
		o.AddComponent<Rigidbody2D> ();
		var hero = o.AddComponent<Player> ();
		hero.life = 8;
		hero.speedX = 5;
		hero.speedY = 4;
		hero.jumpStrength = 8;
		hero.speedShoot = 3;
		return hero;
	}

	static GameObject Bullet (string name, GameObject marker) {
		var o = Host.Prefab (Make (name, "Bullet", trigger: true));
		o.AddComponent<Bullet> ().HitMarker = marker;
		o.AddComponent<Rigidbody2D> ();
		o.AddComponent<SpriteRenderer> ();
		return o;
	}

	/// <summary>An enemy with its front sensor, which sight lines pass through (layer Ignore Raycast).</summary>
	static campView Enemy (string name, int tier, float x) {
		var o = Make (name, "Inimigo", x: x);
		o.AddComponent<Animator> ();
		o.AddComponent<Rigidbody2D> ();
		var enemy = o.AddComponent<inimigoBase1> ();
		enemy.speedX = 2;
		enemy.vida = 3;
		enemy.TierEny = tier;
		var view = o.AddComponent<campView> ();
		view.distView = 10;
		// The sensor starts 0.6 to the right of its enemy, so Enemy2Front sits at x = 20.6.
		// Setting the parent after the position keeps it there, and from then on it moves with the
		// enemy and is killed with it.
		var front = Make (name + "Front", layer: 2, x: x + 0.6f, trigger: true);
		front.transform.parent = o.transform;
		front.AddComponent<inimigoFrontS> ();
		return view;
	}
}
