/*
 * Checks the arena scripts through text commands on the scene that the Game base class builds for
 * each test: a zombie that chases and bursts into gibs, the minotaur's animation events and head
 * hits, a leaning pillar, Zeus's thrown spear, a flail that returns to its holder, a razor and a
 * straw. Objects and components are looked up by scene name, so names such as Hero, e, Zombie and
 * Wall must exist in that scene. Kill and death counts are read from the shared
 * Mitarix_EnemyGod.instance.
 */
using UnityEngine;
using Xunit;

public class ArenaTests : Game
{
	[Fact]
	public void ZombieChasesPlayerOneWithASpeedCap()
	{
		// After 100 frames the zombie is expected to move toward +x at a speed from 0.1 to 20,
		// facing right with x scale 1. After Hero moves to the origin, one frame is enough for the
		// facing to flip to -1.
		Run("frames 100");
		var v = Get<Rigidbody2D>("Zombie").velocity.x;
		Assert.InRange(v, 0.1f, 20);
		Assert.Equal(1, Obj("Zombie").transform.localScale.x);
		Run("set Hero Transform.position 0,0,0", "frames 1");
		Assert.Equal(-1, Obj("Zombie").transform.localScale.x);
	}

	[Fact]
	public void ZombieHitFromAboveBurstsIntoHGibsAndCreditsNoPlayer()
	{
		// Putting eSpear on layer 13 makes the hit a spear hit. With the numbers 1 -5, a hit from
		// above by the test's name, the h gibs show instead of the w gibs and no player gets the
		// kill.
		Obj("eSpear").layer = 13;
		Run("frames 1", "hit Zombie eSpear 1 -5");
		Assert.True(Obj("Gib1h").activeSelf && Obj("Gib2h").activeSelf);
		Assert.False(Obj("Gib1w").activeSelf);
		Assert.False(Obj("ZombieArt").activeSelf);
		Assert.False(Get<Collider2D>("Zombie").enabled);
		Assert.Equal("hay", Get<AudioSource>("Sound0").clip.name);
		// Only deaths rises, because the killer is e's spear and not player one.
		Assert.Equal((1, 0), (Mitarix_EnemyGod.instance.deaths, Mitarix_EnemyGod.instance.player1Kills));
		Assert.Equal(new Vector2(-1000, 5000), Get<Rigidbody2D>("eSpear").velocity);
	}

	[Fact]
	public void ZombieHitSidewaysByPlayerOneCreditsHim()
	{
		// A hit by e is expected to leave the zombie whole. The later hit by Hero with 5 1 gibs it
		// sideways and credits player one.
		Run("frames 1", "hit Zombie e 5 5");
		Assert.False(Obj("Gib1h").activeSelf);
		Run("hit Zombie Hero 5 1");
		Assert.True(Obj("Gib1w").activeSelf && Obj("Gib2w").activeSelf);
		Assert.Equal(1, Mitarix_EnemyGod.instance.player1Kills);
		// The zombie is expected to be inactive only after the frame that follows the message.
		Run("send Zombie DestroyAfterOneFrame", "frames 1");
		Assert.False(Obj("Zombie").activeSelf);
	}

	[Fact]
	public void MinotaurChargesStopsAndGetsDizzyOnAnimationEvents()
	{
		// The events are sent to MinoAnim, but their effects are read on the Minotaur's
		// Mitarix_Boss2, so the two objects must be linked in the scene.
		var boss = Get<Mitarix_Boss2>("Minotaur");
		Run("send MinoAnim StartRunning", "frames 1");
		Assert.Equal(-40, boss.myRigidbody.velocity.x);
		Run("send MinoAnim HitFloor", "frames 1");
		Assert.Equal(Vector2.zero, boss.myRigidbody.velocity);
		Run("send MinoAnim GoDizzy");
		Assert.True(boss.dizzy);
		Run("send MinoAnim BackToNormal");
		Assert.False(boss.dizzy);
		Run("send MinoAnim PlayGravel");
		Assert.True(Get<AudioSource>("MinoAnim").isPlaying && Get<ParticleSystem>("MinoAnim").isPlaying);
	}

	[Fact]
	public void MinotaurHeadHurtsOncePerTouchUntilItDies()
	{
		var boss = Get<Mitarix_Boss2>("Minotaur");
		Obj("HeroSpear").layer = 13;
		// Of these four entries (e, the Minotaur itself and Hero twice), the test expects the net
		// result to be lives at 2. A HeroSpear entry between two BackToNormal events then costs
		// one more life, and a further entry at 1 life kills the minotaur.
		Run("frames 1", "enter MinoHead e", "enter MinoHead Minotaur", "enter MinoHead Hero", "enter MinoHead Hero");
		Assert.Equal(2, boss.lives);
		Run("send MinoAnim BackToNormal", "enter MinoHead HeroSpear", "send MinoAnim BackToNormal");
		Assert.Equal(1, boss.lives);
		Run("enter MinoHead HeroSpear");
		Assert.False(Obj("Minotaur").activeSelf);
		Assert.True(Obj("MinoGib").activeSelf);
		Assert.Equal(1, Mitarix_EnemyGod.instance.player1Kills);
		// Two frames after the death, MinoRoot is expected to be thrown upward and MinoGib to have
		// risen above y 0.
		Run("frames 2");
		Assert.True(Get<Rigidbody2D>("MinoRoot").velocity.y > 0);
		Assert.True(Obj("MinoGib").transform.position.y > 0);
	}

	[Fact]
	public void PillarLeansTowardItsChain()
	{
		Run("frames 1");
		// Rotating the up vector by the pillar's rotation gives the direction of its long axis. A
		// positive x part means it tilts toward +x.
		Assert.True((Obj("Pillar").transform.rotation * Vector3.up).x > 0);
	}

	[Fact]
	public void ZeusThrowsHisSpearWhichBreaksOnAWall()
	{
		var zeus = Get<Mitarix_Boss3>("Zeus");
		// hurt is set by hand before the throw, so the test can later check that BackToNormal
		// keeps it and that the second sequence clears it.
		zeus.hurt = true;
		Run("send ZeusAnim Throw", "frames 1");
		var spear = Get<Mitarix_ZeusSpear>("ZeusSpear");
		Assert.True(zeus.attacking && spear.fly);
		// The speed must be 50 to 3 decimal places, heading toward -x. The spear's local down axis
		// (0,-1,0), once rotated, must point along the velocity within 1e-3, so the spear faces
		// where it flies.
		Assert.Equal(50, spear.rig.velocity.magnitude, 3);
		Assert.True(spear.rig.velocity.x < 0);
		Assert.True((spear.transform.rotation * new Vector3(0, -1, 0) - (Vector3)spear.rig.velocity.normalized).magnitude < 1e-3f);
		Run("send ZeusSpear Throw 0,50,0", "frames 1");
		Assert.True(spear.rig.velocity.x < 0);
		Run("send ZeusAnim BackToNormal");
		Assert.True(zeus.hurt && !zeus.attacking);
		// After the wall hit and GetBack, the spear is expected to stop, lose its gravity and show
		// its broken sprite, and neither hurt nor fly may remain set.
		Run("send ZeusAnim BackToNormal2", "hit ZeusSpear Wall", "frames 1", "send ZeusSpear GetBack Zeus");
		Assert.False(zeus.hurt || spear.fly);
		Assert.Equal(("zeusSpearBroken", 0f, 0f), (spear.sp.sprite.name, spear.rig.velocity.magnitude, spear.rig.gravityScale));
	}

	[Fact]
	public void FlailIsPulledBackToItsHolder()
	{
		var rock = Get<Mitarix_Rock>("Rock");
		// Throwing from x 50 toward Hero is expected to start the pull-back: +x velocity, getBack
		// set and gravity off for the return.
		Run("set Rock Transform.position 50,0,0", "send Rock Throw Hero", "frames 3");
		Assert.True(rock.rig.velocity.x > 0 && rock.getBack);
		Assert.Equal(0, rock.rig.gravityScale);
		// The rock is placed on its holder and stopped, which is expected to end getBack and
		// restore gravity 1 on the next frame.
		rock.transform.position = Obj("Hero").transform.position;
		rock.rig.velocity = Vector2.zero;
		Run("frames 1");
		Assert.False(rock.getBack);
		Assert.Equal(1, rock.rig.gravityScale);
		// A speed of 30 is expected to put the rock on layer 13. A Throw with no target at
		// velocity (3,5) zeroes the y part and moves it to layer 4.
		rock.rig.velocity = new Vector2(30, 0);
		Run("frames 1");
		Assert.Equal(13, rock.gameObject.layer);
		rock.rig.velocity = new Vector2(3, 5);
		Run("send Rock Throw", "frames 1");
		Assert.Equal(new Vector2(3, 0), rock.rig.velocity);
		Assert.Equal(4, rock.gameObject.layer);
		rock.rig.gravityScale = 0;
		// Leaving Wall is expected to restore gravity only on the frame after, not at once.
		Run("part Rock Wall");
		Assert.Equal(0, rock.rig.gravityScale);
		Run("frames 1");
		Assert.Equal(1, rock.rig.gravityScale);
	}

	[Fact]
	public void RazorBloodiesOnABodyAndStrawPlaysWhenLeft()
	{
		// A hit on Hero leaves the plain sprite, while a hit on e turns the razor bloody. The
		// straw's particles start when Hero leaves it, not when he enters.
		Run("frames 1", "hit Razor Hero");
		Assert.Equal("razor", Get<SpriteRenderer>("Razor").sprite.name);
		Run("hit Razor e");
		Assert.Equal("razorBloody", Get<SpriteRenderer>("Razor").sprite.name);
		Run("enter Straw Hero");
		Assert.False(Get<ParticleSystem>("Straw").isPlaying);
		Run("exit Straw Hero");
		Assert.True(Get<ParticleSystem>("Straw").isPlaying);
	}
}
