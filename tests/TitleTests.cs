/*
 * Tests the title and menu scripts. The title script unitynaovaleumcaralho waits for a Ready
 * message before a key opens the main menu and starts the music, and the newMode pref opens the
 * menu at once. Title sounds go through the sound pool, the controls menu writes key names on
 * buttons and their shadows, and Mitarix_Music follows its volume pref and keeps a single instance
 * alive.
 */
using UnityEngine;
using Xunit;

public class TitleTests : Game
{
	[Fact]
	public void TitleWaitsForReadyThenAnyKeyOpensTheMenuAndMusic()
	{
		// A key before Ready is expected to change nothing: the camera keeps size 180, the blend
		// stays 1 and the menu stays hidden.
		Run("key Space");
		Assert.Equal(180, Get<Camera>("Cinema Camera").orthographicSize);
		Assert.Equal(1, Get<unitynaovaleumcaralho>("Title").camMat.GetFloat("_Blend"));
		Assert.False(Obj("MainMenu").activeSelf);
		Run("send Title Ready");
		Assert.True(Obj("TapToPlay").activeSelf);
		Run("key Space");
		Assert.True(Obj("MainMenu").activeSelf);
		Assert.False(Obj("Title").activeSelf);
		Assert.False(Obj("TapToPlay").activeSelf);
		Assert.Equal(0, Get<SpriteRenderer>("Backdrop").color.a);
		var music = Get<AudioSource>("Music");
		// The music is expected to start between 14 and 17 frames after the key that opened the
		// menu.
		Run("frames 14");
		Assert.False(music.isPlaying);
		Run("frames 3");
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void NewModeOpensTheMenuAtOnce()
	{
		Run("pref newMode 1", "frames 1");
		Assert.True(Obj("MainMenu").activeSelf);
	}

	[Fact]
	public void BladeSoundAndCheerPlayThroughTheSoundPool()
	{
		// The first message is expected to play chop on Sound0, and the second to play cheer on
		// Sound1 as a following sound and to start the Audience audio.
		Run("send Title BladeSound", "send Title FodetePorco");
		Assert.Equal("chop", Get<AudioSource>("Sound0").clip.name);
		Assert.Equal("cheer", Get<AudioSource>("Sound1").clip.name);
		Assert.True(Get<Mitarix_Sound>("Sound1").follow);
		Assert.True(Get<AudioSource>("Audience").isPlaying);
	}

	[Fact]
	public void ControlsMenuWritesEachKeyOnButtonAndShadow()
	{
		// Controls 2 writes player two's keys to Button0 to Button4 in up, down, left, right, dash
		// order, on each button and on its shadow.
		Run("pref p2up I", "pref p2down K", "pref p2left J", "pref p2right L", "pref p2dash O", "send MainMenu Controls 2");
		var keys = new[] { "I", "K", "J", "L", "O" };
		for (int i = 0; i < 5; i++)
		{
			Assert.Equal(keys[i], Get<TextMesh>("Button" + i).text);
			Assert.Equal(keys[i], Get<TextMesh>("Button" + i + "Shadow").text);
		}
		// SetColor tints only the button, leaving its shadow's green at 1.
		Run("send Button0 SetColor 1,0,0", "send Button0 Animate", "send TapToPlay Write TAP");
		Assert.Equal(0, Get<TextMesh>("Button0").color.g);
		Assert.Equal(1, Get<TextMesh>("Button0Shadow").color.g);
		Assert.True(Get<Animation>("Button0").isPlaying);
		Assert.Equal("TAP", Get<TextMesh>("TapToPlay").text);
	}

	[Fact]
	public void MusicVolumeFollowsThePrefAndItsHero()
	{
		Run("pref musicvolume 0.5", "frames 1");
		var audio = Get<AudioSource>("Music");
		Assert.Equal(0.5f, audio.volume);
		// The pref is changed directly between frames, and the new volume is expected to show up
		// within 31 frames. With follow set, the music sits on Hero's position.
		PlayerPrefs.SetFloat("musicvolume", 0.25f);
		Run("set Music Mitarix_Music.follow true", "frames 31");
		Assert.Equal(0.25f, audio.volume);
		Assert.Equal(Obj("Hero").transform.position, Obj("Music").transform.position);
	}

	[Fact]
	public void OnlyOneMusicLivesOn()
	{
		Run("frames 1");
		// A new menu music is expected to remove the scene's Music and become the instance. Once
		// its menuVersion is false, a new Level music is removed instead and the menu one stays.
		var menu = NewMusic("Menu2", true);
		Run("frames 1");
		Assert.Null(Obj("Music"));
		Assert.Same(menu, Mitarix_Music.instance);
		menu.menuVersion = false;
		NewMusic("Level", false);
		Run("frames 1");
		Assert.Null(Obj("Level"));
		Assert.Same(menu, Mitarix_Music.instance);
	}

	static Mitarix_Music NewMusic(string name, bool menuVersion)
	{
		// The object is kept inactive while the component is added, so menuVersion is already set
		// when SetActive(true) runs its start-up.
		var g = new GameObject(name, typeof(AudioSource));
		g.SetActive(false);
		var music = g.AddComponent<Mitarix_Music>();
		music.menuVersion = menuVersion;
		g.SetActive(true);
		return music;
	}
}
