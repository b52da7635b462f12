/*
 * Plays short scripted scenes and checks one game rule per test: shooting at low life, damage
 * immunity, wall jumps, metal growth, bullet lifetime, pickups, camera limits and enemy sight.
 * Each test starts from Fresh, so nothing carries over between tests.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and limits that the jobs rest on.</summary>
public class RuleTests : Support {
	[Fact]
	public void ShotIsRefusedAtOneLife () {
		Fresh ();
		// With one life left, the shot must neither spawn a bullet nor cost that life.
		Hero.life = 1;
		Do ("press Fire1", "frames 1");
		Assert.Null (Find ("BulletH(Clone)"));
		Assert.Equal (1, Hero.life);
	}

	[Fact]
	public void DamageIsFollowedByOneSecondOfImmunity () {
		Fresh ();
		// The touches land 3 frames apart. Life holds at 6 through 58 frames and drops to 5 by 66,
		// so the contact that is still held only counts once immunity ends.
		Do ("touch Player Enemy3", "frames 2", "part Player Enemy3", "frames 1", "touch Player Enemy3", "frames 55");
		Assert.Equal (6, Hero.life);
		Do ("frames 8");
		Assert.Equal (5, Hero.life);
	}

	[Fact]
	public void SameWallGivesNoSecondWallJumpUntilGroundIsTouched () {
		Fresh ();
		var jump = new[] { "touch Player LeftWall", "frames 1", "part Player LeftWall", "frames 2", "press Jump", "frames 1" };
		Do (jump);
		// A first wall jump gives 9.6 upward, a repeat off the same wall only 8.6, and touching
		// ground restores 9.6.
		Assert.Equal (9.6f, Velocity ("Player").y, 4);
		Do (jump);
		Assert.Equal (8.6f, Velocity ("Player").y, 4);
		Do ("touch Player Ground", "frames 1", "part Player Ground");
		Do (jump);
		Assert.Equal (9.6f, Velocity ("Player").y, 4);
	}

	[Fact]
	public void MetalGrowsAtMostFourTimesAndNotAgainstIce () {
		Fresh ();
		for (int i = 0; i < 5; i++) {
			Hit ("Metal");
		}
		// Five hits give only four factors of 1.3, about 2.856, so the fifth hit changes nothing.
		Assert.Equal (1.3f * 1.3f * 1.3f * 1.3f, Scale ("Metal").x, 3);
		Fresh ();
		Do ("touch Metal Ice", "frames 1");
		Hit ("Metal");
		Assert.Equal (new Vector3 (1, 1, 1), Scale ("Metal"));
	}

	[Fact]
	public void BulletGoesOnWoodAndAfterTwoAndAHalfSecondsOffScreen () {
		Fresh ();
		Hit ("Wood");
		Assert.Null (Find ("BulletH(Clone)"));
		Assert.Null (Find ("HitMarker(Clone)"));
		// The 100 invisible frames before the bullet becomes visible again must not count, since
		// it then survives 140 more invisible frames and is gone by 160.
		Do ("press Fire1", "frames 1", "send BulletH(Clone) OnBecameInvisible", "frames 100", "send BulletH(Clone) OnBecameVisible", "frames 1");
		Do ("send BulletH(Clone) OnBecameInvisible", "frames 140");
		Assert.NotNull (Find ("BulletH(Clone)"));
		Do ("frames 20");
		Assert.Null (Find ("BulletH(Clone)"));
	}

	[Fact]
	public void PickupIsLeftAloneAtFullLife () {
		Fresh ();
		Do ("touch Player Pickup", "frames 2");
		Assert.Equal (8, Hero.life);
		Assert.Equal (new Vector3 (1, 1, 1), Scale ("Player"));
		Assert.NotNull (Find ("Pickup"));
	}

	[Fact]
	public void CameraHoldsPastItsLimitsAndWhileTheHeroIsDead () {
		Fresh ();
		Do ("move Player 20 12", "frames 5");
		Assert.Equal (new Vector3 (0, 0, 0), Position ("Main Camera"));
		GC.dead = true;
		Do ("move Player 5 3", "frames 5");
		Assert.Equal (new Vector3 (0, 0, 0), Position ("Main Camera"));
	}

	[Fact]
	public void WallBlocksSightAndACloseHeroGetsIceFromAbove () {
		Fresh ();
		Do ("move Player 11 0", "frames 1");
		Assert.False (Get<campView> ("Enemy2").vendoPlayer);
		Assert.Null (Find ("Gelo(Clone)"));
		Do ("move Player 19 0", "frames 1");
		Assert.Equal (new Vector3 (20, 2, 0), Position ("Gelo(Clone)"));
	}
}
