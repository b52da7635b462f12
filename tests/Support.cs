/*
 * Resets shared state, loads a scene, drives it with text commands and reads objects back by name.
 * Tests run one at a time because every helper works on the same loaded scene and static fields.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Loads scenes through play/'s layouts and drives them with play/'s commands.</summary>
public abstract class Support {
	/// <summary>
	/// The death flag, hero mode, saved prefs, quit request and held axes are static, so they are
	/// cleared here before one frame runs on the new scene.
	/// </summary>
	protected static void Fresh (string scene = "teste") {
		Play.Load (scene);
		GC.dead = false;
		Player.mode = HeroState.idle;
		PlayerPrefs.DeleteAll ();
		Application.quitAsked = false;
		Input.Hold ("Horizontal", 0);
		Input.Hold ("Vertical", 0);
		Do ("frames 1");
	}

	protected static void Do (params string[] lines) {
		foreach (var line in lines) Play.Command (line);
	}

	/// <summary>
	/// The last live object with this name wins, so the newest clone is returned, or null if there
	/// is none.
	/// </summary>
	protected static GameObject Find (string name) => Host.Live.LastOrDefault (o => o.name == name);

	protected static T Get<T> (string name) => Find (name).GetComponent<T> ();

	protected static Player Hero => Get<Player> ("Player");

	protected static Vector3 Position (string name) => Find (name).transform.position;

	protected static Vector3 Scale (string name) => Find (name).transform.localScale;

	protected static Vector2 Velocity (string name) => Get<Rigidbody2D> (name).velocity;

	protected static bool Anim (string name, string parameter) => Get<Animator> (name).GetBool (parameter);

	/// <summary>Fires one shot and touches the new bullet to what it hits.</summary>
	protected static void Hit (string target) {
		Do ("press Fire1", "frames 1", "touch BulletH(Clone) " + target, "frames 1");
	}
}
