/*
 * Tests the pools that scripts reach through singletons. Mitarix_SoundGod plays clips on pooled
 * sounds. Mitarix_PickableGod throws out items, which may become its floor item or gear that goes
 * back to its owner. Mitarix_ShadowGod hands out shadows that follow a transform. The tests call
 * Request, RequestFollow and Drop directly and then read the pooled objects by scene name,
 * expecting them to be handed out in order (Sound0 before Sound1, Shadow0 before Shadow1) and
 * reused once free.
 */
using UnityEngine;
using Xunit;

public class PoolTests : Game
{
	[Fact]
	public void SoundPlaysAtItsTransformAndIsFreeWhenTheClipEnds()
	{
		// With sfxvolume 0.5, the requested volume of 0.8 is expected to play at 0.4, their
		// product, and the pitch of 1.2 passes through unchanged. The 0.5-second clip keeps the
		// sound busy after 10 frames, and it is free again by 25 frames later.
		Run("pref sfxvolume 0.5", "frames 1");
		var hero = Obj("Hero").transform;
		Mitarix_SoundGod.instance.Request(hero, new AudioClip("clang", 0.5f), 1.2f, 0.8f);
		var sound = Get<Mitarix_Sound>("Sound0");
		var audio = Get<AudioSource>("Sound0");
		Assert.Equal(("clang", 1.2f, 0.4f, true), (audio.clip.name, audio.pitch, audio.volume, audio.isPlaying));
		Assert.Equal(hero.position, sound.transform.position);
		Run("frames 10");
		Assert.False(sound.available);
		Run("frames 25");
		Assert.True(sound.available);
	}

	[Fact]
	public void SoundFollowsWhenRequestedSoAndPlaysItsOwnClip()
	{
		Run("frames 1");
		var hero = Obj("Hero").transform;
		// RequestFollow takes Sound0 and must track the hero after it moves to (5,6,0). Sound1,
		// given its own clip, plays that clip on AnimationPlay.
		Mitarix_SoundGod.instance.RequestFollow(hero, new AudioClip("step", 5), 1, 1);
		hero.position = new Vector3(5, 6, 0);
		Get<AudioSource>("Sound1").clip = new AudioClip("own", 2);
		Run("frames 1", "send Sound1 AnimationPlay");
		Assert.Equal(hero.position, Obj("Sound0").transform.position);
		Assert.True(Get<AudioSource>("Sound1").isPlaying);
	}

	[Fact]
	public void WithNoFreeSoundOneNearTheEndOfThePoolIsTaken()
	{
		Run("frames 1");
		// Ten 9-second clips keep sounds busy, so the late request is expected to take an already
		// busy sound at an index from 1 to 5.
		for (int i = 0; i < 10; i++) Mitarix_SoundGod.instance.Request(Obj("Hero").transform, new AudioClip("busy", 9), 1, 1);
		Mitarix_SoundGod.instance.Request(Obj("Hero").transform, new AudioClip("late", 9), 1, 1);
		int taken = System.Array.FindIndex(Mitarix_SoundGod.instance.allSounds, s => s.myAudio.clip.name == "late");
		Assert.InRange(taken, 1, 5);
	}

	[Fact]
	public void DroppedItemFliesOutBecomesTheFloorItemAndGoesAfterTenSeconds()
	{
		Run("frames 1");
		// Item 7, thrown with (100,0,0), is expected to fly up and toward +x on layer 31, with
		// Shadow0 under it. It is on layer 12 after 25 frames. After 606 frames in all it has gone
		// back to the pool, its shadow is hidden and floorItem is clear.
		var item = Mitarix_PickableGod.instance.Request(Obj("Hero").transform, new Vector3(100, 0, 0), new Sprite("7"));
		Assert.True(item.gameObject.activeSelf);
		Assert.True(Mitarix_PickableGod.instance.floorItem);
		Assert.True(item.myRigidbody.velocity.x > 0 && item.myRigidbody.velocity.y > 0);
		Assert.Equal(31, item.gameObject.layer);
		Assert.True(Obj("Shadow0").activeSelf);
		Run("frames 25");
		Assert.Equal(12, item.gameObject.layer);
		Assert.Equal(item.transform.position.x, Obj("Shadow0").transform.position.x);
		Run("frames 580");
		Assert.False(item.gameObject.activeSelf);
		Assert.True(item.available);
		Assert.False(Obj("Shadow0").activeSelf);
		Assert.False(Mitarix_PickableGod.instance.floorItem);
	}

	[Fact]
	public void PlayerOnesGearComesOffAndOnlyHeTakesItBack()
	{
		Run("frames 1");
		var hero = Get<Mitarix_Hero>("Hero");
		// Sprite 1 is the hero's helmet: requesting it takes the helmet off him and does not make
		// it the floor item. e cannot collect it, but Hero can, and he gets it back as an epic
		// helmet.
		var helmet = Mitarix_PickableGod.instance.Request(hero.transform, Vector3.zero, new Sprite("1"));
		Assert.False(hero.helmetOn || hero.helmet.activeSelf);
		Assert.False(Mitarix_PickableGod.instance.floorItem);
		Assert.Equal("1", helmet.name);
		Run("frames 30", "hit 1 e", "frames 2");
		Assert.True(helmet.gameObject.activeSelf);
		Run("hit 1 Hero", "frames 2");
		Assert.False(helmet.gameObject.activeSelf);
		Assert.True(hero.helmetOn && hero.epicHelmet && hero.helmet.activeSelf);
	}

	[Fact]
	public void AnotherItemIsTakenByAnyHeroAndGoesBackToThePool()
	{
		Run("frames 1");
		var item = Mitarix_PickableGod.instance.Request(Obj("Hero").transform, Vector3.zero, new Sprite("7"));
		// A wall hit leaves item 7 in place. e collects it, it returns to the pool, and the next
		// Request reuses the same object.
		Run("hit 7 Wall", "frames 1");
		Assert.True(item.gameObject.activeSelf);
		Run("hit 7 e", "frames 2");
		Assert.False(item.gameObject.activeSelf);
		Assert.True(item.available);
		Assert.False(Mitarix_PickableGod.instance.floorItem);
		Assert.Same(item, Mitarix_PickableGod.instance.Request(Obj("Hero").transform, Vector3.zero, new Sprite("8")));
	}

	[Fact]
	public void ShadowFollowsItsTransformUntilDropped()
	{
		Run("frames 1");
		var hero = Obj("Hero").transform;
		// With yToo set, the shadow is expected at the hero's full position (7,8,0) after a frame.
		// While it is taken, Request gives Shadow1; after Drop, it is handed out first again.
		var shadow = Mitarix_ShadowGod.instance.Request(hero);
		shadow.yToo = true;
		hero.position = new Vector3(7, 8, 0);
		Run("frames 1");
		Assert.Equal(hero.position, shadow.transform.position);
		Assert.Same(Get<Mitarix_Shadow>("Shadow1"), Mitarix_ShadowGod.instance.Request(hero));
		Mitarix_ShadowGod.instance.Drop(shadow);
		Assert.False(shadow.gameObject.activeSelf);
		Assert.Same(shadow, Mitarix_ShadowGod.instance.Request(hero));
	}
}
