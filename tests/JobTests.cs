/*
 * Each job of the game is driven here through the same command words the host reads, and the tests
 * then check the state of objects, components and statics. The expected positions, speeds and
 * timers follow from the layout in Play: the hero at the origin with speedX 5 and jumpStrength 8,
 * enemies at x = 20 and -20, and frames of 1/60 s, so 60 frames make one second. A touch followed
 * by two frames delivers Enter and then one Stay, and a part followed by one frame delivers Exit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job in the list of jobs, in its order.</summary>
public class JobTests : Support {
	[Fact]
	public void TitleTextPulsesAndSubmitStartsTheGame () {
		Fresh ("Title");
		var text = Get<Text> ("StartText").material;
		Do ("frames 10");
		var alpha = text.color.a;
		Do ("frames 1");
		// The alpha is checked on frame 11 and on frame 132, to four decimal places. On the first
		// it has fallen by 0.01 since the frame before, and on the second it has risen by 0.01.
		Assert.Equal (alpha - 0.01f, text.color.a, 4);
		Do ("frames 120");
		alpha = text.color.a;
		Do ("frames 1");
		Assert.Equal (alpha + 0.01f, text.color.a, 4);
		Do ("press Submit", "frames 1");
		// A scene requested on the Submit frame is applied at the end of that same frame, so the
		// active name has already changed.
		Assert.Equal ("teste", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void FadeClearsAtTheStartAndComesBackOnDeath () {
		Fresh ();
		var fade = Get<SpriteRenderer> ("Fade").material;
		// 110 frames are about 1.83 s, and the 50 after death are about 0.83 s.
		Do ("frames 110");
		Assert.True (fade.color.a < 0.01f);
		Hero.life = 0;
		Do ("frames 50");
		Assert.InRange (fade.color.a, 0.4f, 0.6f);
	}

	[Fact]
	public void HeroRunsTurnsAndJumps () {
		Fresh ();
		Do ("touch Player Ground", "hold Horizontal -1", "frames 2");
		// -5 is the speedX of 5 from Play.Hero times the held axis of -1.
		Assert.Equal (-5, Velocity ("Player").x);
		Assert.True (Scale ("Player").x < 0);
		Assert.True (Anim ("Player", "run"));
		Do ("press Jump", "frames 1", "part Player Ground", "frames 1");
		// The jump frame still sends Stay for the ground contact, and the part then sends Exit.
		// The vertical 8 is jumpStrength.
		Assert.Equal (new Vector2 (-5 / 1.8f, 8), Velocity ("Player"));
		Assert.True (Anim ("Player", "jump"));
		Do ("hold Horizontal 1", "frames 1");
		Assert.Equal (2.5f, Velocity ("Player").x);
	}

	[Fact]
	public void WallGivesAStrongerJumpJustAfterLeavingIt () {
		Fresh ();
		Do ("touch Player LeftWall", "frames 3");
		Assert.Equal (HeroState.wallJump, Player.mode);
		Assert.Equal (0.25f, Get<Rigidbody2D> ("Player").gravityScale);
		Assert.Equal (-3, Velocity ("Player").y);
		// The part sends Exit on the first of its two frames, and the jump is pressed on the frame
		// after. 9.6 is jumpStrength 8 times 1.2.
		Do ("part Player LeftWall", "frames 2", "press Jump", "frames 1");
		Assert.Equal (8 * 1.2f, Velocity ("Player").y, 4);
	}

	[Fact]
	public void ShotCostsLifeAndSizeAndGoesWhereTheHeroFaces () {
		Fresh ();
		Do ("press Fire1", "frames 1");
		Assert.Equal (new Vector2 (6, 0), Velocity ("BulletH(Clone)"));
		Assert.Equal (7, Hero.life);
		Assert.Equal (1 / 1.1f, Scale ("Player").y, 4);
		Assert.True (Anim ("Player", "attack"));
		Do ("frames 10");
		Assert.False (Anim ("Player", "attack"));
		Do ("hold Horizontal -1", "frames 1", "press Fire1", "frames 1");
		Assert.Equal (new Vector2 (-6, 0), Velocity ("BulletH(Clone)"));
		Assert.True (Get<SpriteRenderer> ("BulletH(Clone)").flipX);
		Do ("hold Vertical -1", "press Fire1", "frames 1");
		Assert.Equal (new Vector2 (0, -6), Velocity ("BulletV(Clone)"));
	}

	[Fact]
	public void BulletLeavesAMarkerAndGoesOnGround () {
		Fresh ();
		Hit ("Ground");
		Assert.Null (Find ("BulletH(Clone)"));
		Assert.NotNull (Find ("HitMarker(Clone)"));
	}

	[Fact]
	public void LitCoalSpreadsAndCarriesTheHero () {
		Fresh ();
		Hit ("Coal1");
		Assert.True (Get<Coal> ("Coal1").onFire);
		Assert.True (Get<Collider2D> ("Coal1").isTrigger);
		Assert.True (Anim ("Coal1", "burn"));
		Do ("touch Coal1 Coal2", "frames 2");
		Assert.True (Get<Coal> ("Coal2").onFire);
		Do ("touch Player Coal1", "hold Vertical 1", "frames 3");
		Assert.Equal (HeroState.surf, Player.mode);
		Assert.Equal (5, Get<Rigidbody2D> ("Player").gravityScale);
		Assert.Equal (4, Velocity ("Player").y);
		Do ("part Player Coal1", "frames 1");
		Assert.Equal (HeroState.idle, Player.mode);
	}

	[Fact]
	public void MetalGrowsWhenHitAndShrinksBack () {
		Fresh ();
		Hit ("Metal");
		Assert.Equal (1.3f, Scale ("Metal").x, 4);
		Assert.Equal (1.005f, Scale ("Metal").y, 4);
		Assert.True (Anim ("Metal", "burn"));
		Assert.Equal (0.5f, Get<SpriteRenderer> ("Metal").color.g);
		// 250 frames are about 4.17 s, just past the timeLarge of 4 that Play.Level gives the
		// metal.
		Do ("frames 250");
		Assert.Equal (new Vector3 (1, 1, 1), Scale ("Metal"));
		Assert.False (Anim ("Metal", "burn"));
		Assert.Equal (1, Get<SpriteRenderer> ("Metal").color.g);
	}

	[Fact]
	public void EnemyTouchAndIceShotHurtAndLimboKills () {
		Fresh ();
		Do ("touch Player Enemy3", "frames 2");
		Assert.Equal (6, Hero.life);
		Assert.Equal (1 / 1.1f, Scale ("Player").y, 4);
		// 61 frames are just over a second. At x = 15 the hero is 5 from Enemy2 at x = 20, inside
		// its distView of 10, and the ice clone present after one more frame is then touched.
		Do ("part Player Enemy3", "frames 61", "move Player 15 0", "frames 1", "touch Player Gelo(Clone)", "frames 1");
		Assert.Equal (5, Hero.life);
		Do ("touch Player Limbo", "frames 2");
		Assert.True (GC.dead);
	}

	[Fact]
	public void DeadHeroRespawnsAtTheCheckpointAfterTwoSeconds () {
		Fresh ();
		Do ("press Fire1", "move Player 5 1", "touch Player Limbo", "frames 2", "hold Horizontal 1", "frames 1");
		Assert.True (Anim ("Player", "death"));
		Assert.Equal (0, Velocity ("Player").x);
		Do ("frames 120");
		// 120 frames are 2 s, and (0, 0, 0) is where Play.Hero placed the hero.
		Assert.Equal (new Vector3 (0, 0, 0), Position ("Player"));
		Assert.Equal (8, Hero.life);
		Assert.Equal (new Vector3 (1, 1, 1), Scale ("Player"));
		Assert.False (Anim ("Player", "death"));
		Assert.True (GC.dead);
		Do ("move Player 0 -1", "frames 1");
		Assert.Equal (new Vector3 (0, -1, 0), Position ("Player"));
		Do ("frames 240");
		Assert.False (GC.dead);
		Assert.Equal (2.5f, Velocity ("Player").x);
		Assert.True (Get<SpriteRenderer> ("Fade").material.color.a < 0.01f);
	}

	[Fact]
	public void CheckpointStoresThePlaceAndHeals () {
		Fresh ();
		Do ("press Fire1", "frames 1", "touch Player Checkpoint", "frames 1");
		// 3 and 2 are the checkpoint's x and y in Play.Level.
		Assert.Equal (3, PlayerPrefs.GetFloat ("posX"));
		Assert.Equal (2, PlayerPrefs.GetFloat ("posY"));
		Assert.Equal (8, Hero.life);
		Assert.Equal (new Vector3 (1, 1, 1), Scale ("Player"));
	}

	[Fact]
	public void PickupHealsBelowFullLifeAndDisappears () {
		Fresh ();
		Do ("press Fire1", "frames 1", "press Fire1", "frames 1", "press Fire1", "frames 1", "touch Player Pickup", "frames 2");
		Assert.Equal (7, Hero.life);
		Assert.Equal (new Vector3 (1, 1, 1), Scale ("Player"));
		Assert.Null (Find ("Pickup"));
		Fresh ();
		Do ("hold Horizontal -1", "press Fire1", "frames 1", "touch Player Pickup", "frames 2");
		Assert.Equal (new Vector3 (-1, 1, 1), Scale ("Player"));
	}

	[Fact]
	public void HpFollowsLifeUpToEight () {
		Fresh ();
		Do ("press Fire1", "frames 1");
		Assert.Equal (7, Get<Animator> ("HP").GetInteger ("life"));
		Hero.life = 12;
		Do ("frames 2");
		Assert.Equal (8, Get<Animator> ("HP").GetInteger ("life"));
	}

	[Fact]
	public void CameraFollowsTheHeroAndShakes () {
		Fresh ();
		Do ("move Player 5 3", "frames 1");
		// speedX and speedY are 0.1 in Play.Level, so one frame moves the camera a tenth of the
		// way from (0, 0) to the hero at (5, 3).
		Assert.Equal (new Vector3 (0.5f, 0.3f, 0), Position ("Main Camera"));
		Do ("move Player 0 0", "frames 100", "send \"Main Camera\" Tremer", "frames 5");
		var shaken = Position ("Main Camera");
		Assert.NotEqual (new Vector3 (0, 0, 0), shaken);
		Do ("frames 1");
		// From the frame after the shake, each frame keeps 0.9 of the camera's x and y offset.
		Assert.Equal (new Vector3 (shaken.x * 0.9f, shaken.y * 0.9f, shaken.z), Position ("Main Camera"));
	}

	[Fact]
	public void EnemyPatrolsTurnsAndDiesOfBullets () {
		Fresh ();
		Assert.True (Physics2D.GetIgnoreCollision (Get<Collider2D> ("Enemy2"), Get<Collider2D> ("Enemy3")));
		Assert.Equal (2, Velocity ("Enemy2").x);
		// Enemy2Front is the sensor made by Play.Enemy. The player in front of it leaves the speed
		// unchanged, while the wall reverses it and flips the x scale.
		Do ("touch Enemy2Front Player", "frames 1");
		Assert.Equal (2, Velocity ("Enemy2").x);
		Do ("touch Enemy2Front RightWall", "frames 2");
		Assert.Equal (-2, Velocity ("Enemy2").x);
		Assert.Equal (-1, Scale ("Enemy2").x);
		Get<inimigoBase1> ("Enemy2").vida = 1;
		Hit ("Enemy2");
		Assert.Null (Find ("BulletH(Clone)"));
		Assert.NotNull (Find ("HitMarker(Clone)"));
		Assert.Equal (0, Get<Animator> ("Enemy2").GetInteger ("hp"));
		Do ("frames 38");
		Assert.NotNull (Find ("Enemy2"));
		// The enemy is still there after 38 more frames, about 0.63 s, and gone after 44, about
		// 0.73 s.
		Do ("frames 6");
		Assert.Null (Find ("Enemy2"));
	}

	[Fact]
	public void EnemiesSeeTheHeroThenShootOrDash () {
		Fresh ();
		Do ("move Player 15 0", "frames 1");
		Assert.True (Get<campView> ("Enemy2").vendoPlayer);
		Assert.Equal (0, Get<inimigoBase1> ("Enemy2").speedX);
		// 18.5 is 1.5 to the left of Enemy2 at x = 20. The Gelo prefab itself is out of the scene
		// list, so Live counts only its clones.
		Assert.Equal (new Vector3 (18.5f, 0, 0), Position ("Gelo(Clone)"));
		Do ("frames 58");
		Assert.Single (Host.Live.FindAll (o => o.name == "Gelo(Clone)"));
		Do ("frames 3");
		Assert.Equal (2, Host.Live.FindAll (o => o.name == "Gelo(Clone)").Count);
		Do ("touch Enemy2Front RightWall", "frames 1", "move Player -15 0", "frames 1");
		Assert.Equal (-2, Get<inimigoBase1> ("Enemy2").speedX);
		// Enemy3 starts at x = -20, so in one frame it has moved 0.2 toward the hero.
		Assert.Equal (new Vector3 (-19.8f, 0, 0), Position ("Enemy3"));
		Do ("move Player -24 0", "frames 30");
		Assert.Equal (new Vector3 (-15, 0, 0), Position ("Enemy3"));
		Assert.Equal (-1, Scale ("Enemy3").x);
	}

	[Fact]
	public void LevelEndLeadsToLevelTwoThenTheEnd () {
		Fresh ();
		Do ("touch Player End", "frames 1");
		// Level 2 gets the same level layout, so it has its own End. The extra frame lets the new
		// scene's behaviours run Start before the touch.
		Assert.Equal ("Level 2", SceneManager.GetActiveScene ().name);
		Do ("frames 1", "touch Player End", "frames 1");
		Assert.Equal ("oFim", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void EndScreenQuitsOnSpace () {
		Fresh ("oFim");
		Do ("frames 5");
		Assert.False (Application.quitAsked);
		// KeyCode.Space is read as the name Space, the same word that press adds.
		Do ("press Space", "frames 1");
		Assert.True (Application.quitAsked);
	}

	[Fact]
	public void HitMarkerGoesAfterItsTime () {
		Fresh ();
		Hit ("Ground");
		// The marker's OnTimer time is 0.5 s. Counted after Hit, 28 frames are about 0.47 s and 32
		// are about 0.53 s.
		Do ("frames 28");
		Assert.NotNull (Find ("HitMarker(Clone)"));
		Do ("frames 4");
		Assert.Null (Find ("HitMarker(Clone)"));
	}

	[Fact]
	public void FootAndHeroIgnoreFootTaggedObjects () {
		Fresh ();
		var sole = Get<Collider2D> ("FootTagged");
		// Foot and FootTagged are the objects at (-3, -5) and (-4, -5) in Play.Level, and only the
		// second carries the Foot tag.
		Assert.True (Physics2D.GetIgnoreCollision (Get<Collider2D> ("Foot"), sole));
		Assert.True (Physics2D.GetIgnoreCollision (Get<Collider2D> ("Player"), sole));
	}
}
