/*
 * Tests the enemy fighter e (a Mitarix_Hero) and the thrown HeroSpear, using scene commands and
 * set writes to their fields. The enemy tests cover arming by level on Reset, walking in from
 * outside the arena, chasing and attacking, going for a floor item, jumping a wall and reporting
 * its death. The spear tests cover flight, wall and body hits, pickups and parking. E and Spear
 * look their component up by name on each use, so they always read the scene built for the current
 * test. The AI is observed through arrowVector as its steering and superButton as its attack.
 */
using UnityEngine;
using Xunit;

public class FighterTests : Game
{
	static Mitarix_Hero E => Get<Mitarix_Hero>("e");

	/// <summary>
	/// Steps one frame at a time and returns true at the first frame with superButton set, so a
	/// press that lasts a single frame is still caught. It returns false after the given number of
	/// frames without one; with 120 it checks at most 120 frames.
	/// </summary>
	static bool AttacksWithin(int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			Run("frames 1");
			if (E.superButton) return true;
		}
		return false;
	}

	[Theory]
	[InlineData(1, "skin1", 0, 1, false)]
	[InlineData(4, "skin3", 4, 5, true)]
	[InlineData(6, "skin5", 0, 5, true)]
	public void ResetRevivesAndArmsTheEnemyByLevel(int level, string skin, int helmetFrom, int helmetTo, bool lastShield)
	{
		// The first Reset, before any frame has run, is expected to leave the helmet off. Full
		// arming is checked only after a frame and a set of myLevel.
		Run("send e Reset true true true true");
		Assert.False(E.helmetOn);
		Run("frames 1", $"set e Mitarix_Player.myLevel {level}", "send e Reset true true true true");
		Assert.False(E.dead);
		Assert.True(E.helmetOn && E.armorOn && E.shieldOn && E.spearOn && E.helmet.activeSelf && E.shield.activeSelf);
		Assert.Equal(skin, Get<SpriteRenderer>("e").sprite.name);
		// Reads the seventh character of the helmet sprite's name as a digit, as in a name like
		// helmet3, which gives 3. Level 4 must give 4 or 5, level 1 from 0 to 1, and level 6 from
		// 0 to 5.
		Assert.InRange(Get<SpriteRenderer>("eHelmet").sprite.name[6] - '0', helmetFrom, helmetTo);
		var shield = Get<SpriteRenderer>("eShield").sprite.name;
		// lastShield says whether the shield2 sprite is expected: yes for levels 4 and 6, no for
		// level 1.
		Assert.True(lastShield ? shield == "shield2" : shield != "shield2");
		Assert.Equal(level, E.myLevel);
	}

	[Fact]
	public void EnemyWalksInFromOutsideTheArena()
	{
		// At x 1000 the enemy is expected on layer 28, walking toward +x with no quick dash. At x
		// 1100 it switches to layer 8 and may dash again, so the arena's edge lies between the two
		// positions.
		Run("frames 1", "set e Transform.position 1000,0,0", "send e Reset false false false false", "frames 2");
		Assert.Equal(28, E.gameObject.layer);
		Assert.True(E.myRigidbody.velocity.x > 0);
		Assert.False(E.canQuickDash);
		Run("set e Transform.position 1100,0,0", "frames 1");
		Assert.Equal(8, E.gameObject.layer);
		Assert.True(E.canQuickDash);
	}

	[Fact]
	public void EnemyChasesBacksOffThenAttacksWhenClose()
	{
		Run("frames 1", "send e Reset false false false false", "frames 2");
		Assert.True(E.arrowVector.x < 0);
		// At x 1070 it steers toward +x, away from its target, without attacking for five frames.
		// Within 120 more frames it attacks, steering (-10, 0).
		Run("set e Transform.position 1070,0,0", "frames 5");
		Assert.True(E.arrowVector.x > 0);
		Assert.False(E.superButton);
		Assert.True(AttacksWithin(120));
		Assert.Equal(new Vector2(-10, 0), E.arrowVector);
	}

	[Fact]
	public void EnemyGoesForAFloorItemNearerThanItsEnemy()
	{
		// The Request arguments follow the call in PoolTests: a drop from the Minotaur's transform
		// with vector 0,0,0 and sprite 7. The enemy is expected to steer toward +x, to the item.
		Run("frames 1", "send e Reset false false false false", "send PickableGod Request Minotaur 0,0,0 7", "frames 3");
		Assert.True(E.arrowVector.x > 0);
	}

	[Fact]
	public void StoryEnemyJumpsAWallAhead()
	{
		// A story enemy on the floor at x 1150 and pushing right is expected to jump and attack at
		// once, with arrowVector.y 100. It wears a helmet even though all four Reset flags were
		// false.
		Run("frames 1", "set e Mitarix_Player.storyEnemy true", "set e Transform.position 1150,0,0", "send e Reset false false false false",
			"set e Mitarix_Hero.onFloor true", "set e Mitarix_Hero.arrowVector 1,0", "frames 1");
		Assert.Equal(100, E.arrowVector.y);
		Assert.True(E.superButton);
		Assert.True(E.helmetOn);
	}

	[Fact]
	public void DeadEnemyHidesItsSignAndReportsOnce()
	{
		// whoShotYa 1 names player one as the killer. After three frames both counts must be 1,
		// not 3, so the death is reported only once.
		Run("frames 1", "send e Reset false false false false", "frames 1", "set e Mitarix_Hero.whoShotYa 1", "set e Mitarix_Hero.dead true", "frames 3");
		Assert.False(Get<SpriteRenderer>("EnemySign").enabled);
		Assert.Equal((1, 1), (Mitarix_EnemyGod.instance.deaths, Mitarix_EnemyGod.instance.player1Kills));
	}

	static Mitarix_Spear Spear => Get<Mitarix_Spear>("HeroSpear");

	[Fact]
	public void SpearFliesAlongVelWithItsOwnersTag()
	{
		// With vel (-3,0,0) and owner 2, the spear is expected to fly at (-70,0), tagged Player2,
		// on layer 13 and facing left with x scale -0.25. Its shadow must share its x position.
		Run("frames 1", "set HeroSpear Mitarix_Spear.vel -3,0,0", "send HeroSpear EnableIt 2", "frames 1");
		Assert.Equal(new Vector2(-70, 0), Spear.myRigidbody.velocity);
		Assert.Equal(("Player2", 13, -0.25f), (Spear.tag, Spear.gameObject.layer, Spear.transform.localScale.x));
		Assert.True(Obj("HeroSpearShadow").activeSelf);
		Assert.Equal(Spear.transform.position.x, Obj("HeroSpearShadow").transform.position.x);
		// After DisableIt, an EnableIt with no owner number is expected to leave the spear
		// Untagged.
		Run("send HeroSpear DisableIt", "frames 3", "send HeroSpear EnableIt");
		Assert.Equal("Untagged", Spear.tag);
	}

	[Fact]
	public void SpearStopsAtAWallAndDropsItsPickup()
	{
		// The wall hit stops the flight and moves the spear to layer 31, the same layer that
		// PoolTests expects on a freshly dropped item.
		Run("frames 1", "set HeroSpear Mitarix_Spear.vel 1,0,0", "send HeroSpear EnableIt 1", "frames 3", "hit HeroSpear Wall");
		Assert.False(Spear.flying);
		Assert.Equal(31, Spear.gameObject.layer);
		var y = Spear.transform.position.y;
		// One frame later, HeroSpearPick is expected to fly off toward +x as the floor item. One
		// frame after that, the spear sits 1000 above its wall height, to the nearest unit.
		Run("frames 1");
		var pick = Obj("HeroSpearPick");
		Assert.True(pick.activeSelf);
		Assert.True(pick.GetComponent<Rigidbody2D>().velocity.x > 0);
		Assert.Same(pick.transform, Mitarix_PickableGod.instance.floorItemT);
		Run("frames 1");
		Assert.Equal(y + 1000, Spear.transform.position.y, 0);
		// The pickup is expected to still be there 1130 frames on and to be gone within 20 more.
		Run("frames 1130");
		Assert.True(pick.activeSelf);
		Run("frames 20");
		Assert.False(pick.activeSelf);
	}

	[Fact]
	public void SpearHittingABodyRicochetsItsPickupBack()
	{
		Run("frames 1", "set HeroSpear Mitarix_Spear.vel 1,0,0", "send HeroSpear EnableIt 1", "frames 3", "hit HeroSpear e", "frames 1");
		// A body hit sends the pickup back toward -x, where a wall hit sent it toward +x.
		Assert.True(Obj("HeroSpearPick").GetComponent<Rigidbody2D>().velocity.x < 0);
	}

	[Fact]
	public void KilledOrFlyingSpearIsParkedInsteadOfRelaunched()
	{
		// A second EnableIt while the spear is still flying is expected to park it: no flight and
		// a kinematic body.
		Run("frames 1", "set HeroSpear Mitarix_Spear.vel 1,0,0", "send HeroSpear EnableIt 1", "frames 1", "send HeroSpear EnableIt 1");
		Assert.False(Spear.flying);
		Assert.True(Spear.myRigidbody.isKinematic);
		// ActivateGib blood shows the blood sprite on HeroSpearGib and moves the spear to layer
		// 10. Two frames later it moves at speed 60, and after 30 more it falls, still on layer
		// 10.
		Run("frames 3", "send HeroSpear EnableIt 1", "frames 1", "send HeroSpear ActivateGib blood");
		Assert.Equal(("blood", 10), (Get<SpriteRenderer>("HeroSpearGib").sprite.name, Spear.gameObject.layer));
		Run("frames 2");
		Assert.Equal(60, Spear.myRigidbody.velocity.magnitude, 3);
		Run("frames 30");
		Assert.True(Spear.myRigidbody.velocity.y < 0);
		Assert.Equal(10, Spear.gameObject.layer);
		// Once killed, the spear stays killed and does not fly again on EnableIt.
		Run("send HeroSpear EnableIt 1");
		Assert.True(Spear.killed);
		Assert.False(Spear.flying);
	}

	[Fact]
	public void RicochetDropsThePickupAtAPointAndRemovePickTakesItAway()
	{
		// Ricochet places the pickup exactly at the given point. RemovePick hides it after one
		// frame.
		Run("frames 1", "send HeroSpear Ricochet 5,6,0");
		var pick = Obj("HeroSpearPick");
		Assert.Equal(new Vector3(5, 6, 0), pick.transform.position);
		Run("send HeroSpear RemovePick", "frames 1");
		Assert.False(pick.activeSelf);
	}
}
