// The game's scene, built in code (engine scenes are not written): every script of src/ on its
// objects, with the public fields that the scene wires. Sprites and clips are blank named placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>
	/// Set by Load and cleared by Build, so the scene wakes once per build however many commands
	/// call Load.
	/// </summary>
	static bool loaded;

	public static void Build()
	{
		// Reset destroys any earlier build and leaves the engine unloaded, so scripts added below
		// get no Awake or OnEnable while their fields are still being wired.
		Engine.Reset();
		loaded = false;
		var music = Add<Mitarix_Music>("Music", typeof(AudioSource));
		music.menuVersion = true;
		music.GetComponent<AudioSource>().clip = new AudioClip("theme", 60);

		var hero = Fighter("Hero", 10, 1060);
		hero.tag = "Player1";
		// The hero's gear flags start true and its gear objects stay active; the enemy below gets
		// neither.
		hero.helmetOn = hero.armorOn = hero.shieldOn = true;
		var god = Add<Mitarix_Gamegod>("Gamegod");
		// Mitarix_Gamegod.instance is set only in Awake, so Boss2.StartRunning and Boss3.Throw
		// need the scene loaded first.
		god.player1 = hero.transform;
		god.player1script = hero;
		music.myHero = hero.transform;

		var enemies = Add<Mitarix_EnemyGod>("EnemyGod");
		enemies.helmets = Sprites("helmet", 6);
		enemies.shields = Sprites("shield", 3);
		enemies.armors = Sprites("armor", 2);
		// Ten Mitarix_Sound objects, each with an AudioSource, are left active, unlike the shadow
		// and item pools.
		Add<Mitarix_SoundGod>("SoundGod").allSounds = Enumerable.Range(0, 10).Select(i => Add<Mitarix_Sound>("Sound" + i, typeof(AudioSource))).ToArray();
		// The pools' members are off, and free, until requested.
		var shadows = Add<Mitarix_ShadowGod>("ShadowGod").allShadows = Enumerable.Range(0, 4).Select(i => Off(Add<Mitarix_Shadow>("Shadow" + i))).ToArray();
		// The chained assignment stores each pool on its god and also keeps it in a local, so the
		// loops below can mark every deactivated member available.
		var items = Add<Mitarix_PickableGod>("PickableGod").allItems = Enumerable.Range(0, 3).Select(i => Off(Pickable("Item" + i))).ToArray();
		foreach (var s in shadows) s.available = true;
		foreach (var p in items) p.available = true;

		var e = Fighter("e", 8, 1100);
		foreach (var gear in new[] { e.helmet, e.armor, e.shield }) gear.SetActive(false);
		var ai = e.gameObject.AddComponent<Mitarix_Player>();
		ai.myHero = e;
		ai.myEnemy = hero;
		ai.myLevel = 1;
		ai.attackDelay = 1;
		ai.runSpeed = 1;
		ai.dashLength = 10;
		// Five skins, each on its own SpriteRenderer object with sprites skin1 to skin5. Each has
		// a single renderer, matching the fighter's skin that ReSkin copies into by index.
		ai.levelSkins = Enumerable.Range(1, 5).Select(i => Skin(Art("Skin" + i, "skin" + i))).ToArray();
		ai.enemySign = Art("EnemySign", "sign");
		ai.center = At(new GameObject("Center"), 1095, 0).transform;

		// The name holds a space, so commands must quote it.
		var cam = At(new GameObject("Cinema Camera", typeof(Camera)), 0, 0, -10).GetComponent<Camera>();
		// Physics2D.Raycast only finds objects with an enabled Collider2D on a masked layer, so
		// Wall is found only through masks that include layer 9.
		At(new GameObject("Wall", typeof(Collider2D)), 1170, 0).layer = 9;

		var menu = Add<Mitarix_MenuGroup>("MainMenu");
		menu.buttons = Enumerable.Range(0, 5).Select(i => Add<Mitarix_Button>("Button" + i)).ToArray();
		foreach (var b in menu.buttons) b.refText = Label(b.gameObject, true);
		var title = Add<unitynaovaleumcaralho>("Title");
		title.m = new Material("titleMat");
		title.camMat = new Material("camMat");
		title.tapToPlayText = Label(new GameObject("TapToPlay"), false).gameObject;
		title.chop = new AudioClip("chop", 1);
		title.cheer = new AudioClip("cheer", 1);
		title.audience = Add<AudioSource>("Audience");
		title.audience.clip = new AudioClip("crowd", 3);
		title.semiBlack = new GameObject("SemiBlack").transform;
		title.mainMenu = menu.gameObject;
		title.backdropImage = Art("Backdrop", "backdrop");
		title.cinemaCam = cam;
		// Turned off before Load, so the menu and tap text stay asleep until something activates
		// them; activation then runs Awake and OnEnable.
		menu.gameObject.SetActive(false);
		title.tapToPlayText.SetActive(false);

		// Add returns the component and At returns the GameObject, so GetComponent fetches the
		// script back after placing it; the same pattern recurs below.
		var zombie = At(Add<Mitarix_Zombie>("Zombie", typeof(Rigidbody2D), typeof(Collider2D)).gameObject, 950, 0).GetComponent<Mitarix_Zombie>();
		zombie.zombie = true;
		zombie.player1 = hero.transform;
		zombie.gib1w = Add<Rigidbody2D>("Gib1w").transform;
		zombie.gib2w = Add<Rigidbody2D>("Gib2w").transform;
		zombie.gib1h = Add<Rigidbody2D>("Gib1h").transform;
		zombie.gib2h = Add<Rigidbody2D>("Gib2h").transform;
		zombie.myArt = Art("ZombieArt", "zombie").gameObject;
		zombie.hayImpact = new AudioClip("hay", 1);

		var mino = At(Add<Mitarix_Boss2>("Minotaur", typeof(Rigidbody2D), typeof(Collider2D)).gameObject, 1120, 0).GetComponent<Mitarix_Boss2>();
		mino.runSpeed = 40;
		// Three separate Hurt calls kill it, and each one counts only after NormalAgain has
		// cleared hurt.
		mino.lives = 3;
		// Stays off until Boss2.Hurt finds no lives left. The root bone is a separate object moved
		// alongside it, not a child.
		mino.gib = Off(Add<Mitarix_Minogib>("MinoGib"));
		mino.gib.rootBone = Add<Rigidbody2D>("MinoRoot").transform;
		var minoAnim = Add<Mitarix_MinoAnim>("MinoAnim", typeof(AudioSource), typeof(ParticleSystem));
		minoAnim.boss = mino;
		minoAnim.gravel = minoAnim.GetComponent<AudioSource>();
		minoAnim.gravel.clip = new AudioClip("gravel", 1);
		minoAnim.gravelP = minoAnim.GetComponent<ParticleSystem>();
		var head = Add<Mitarix_MinoHead>("MinoHead", typeof(Collider2D));
		head.boss = mino;
		// Trigger and collision messages come only from enter, exit, hit and part commands; no
		// overlap is ever detected.
		head.GetComponent<Collider2D>().isTrigger = true;
		At(Add<Mitarix_Pillar>("Pillar").gameObject, 1140, 0).GetComponent<Mitarix_Pillar>().firstChain = At(new GameObject("PillarChain"), 1150, 40).transform;

		var zeusSpear = Off(Add<Mitarix_ZeusSpear>("ZeusSpear", typeof(Rigidbody2D), typeof(SpriteRenderer)));
		zeusSpear.sp = zeusSpear.GetComponent<SpriteRenderer>();
		zeusSpear.spNormal = new Sprite("zeusSpear");
		zeusSpear.spBroken = new Sprite("zeusSpearBroken");
		var zeus = At(Add<Mitarix_Boss3>("Zeus").gameObject, 1150, 60).GetComponent<Mitarix_Boss3>();
		zeus.spear = zeusSpear;
		zeus.throwSpeed = 50;
		Add<Mitarix_ZeusAnim>("ZeusAnim").boss = zeus;

		var rock = Add<Mitarix_Rock>("Rock", typeof(Rigidbody2D), typeof(ParticleSystem), typeof(LineRenderer));
		rock.part = rock.GetComponent<ParticleSystem>();
		rock.flailChain = rock.GetComponent<LineRenderer>();
		var razor = Add<Mitarix_Razor>("Razor", typeof(SpriteRenderer));
		razor.sR = razor.GetComponent<SpriteRenderer>();
		razor.sR.sprite = new Sprite("razor");
		razor.bloodySprite = new Sprite("razorBloody");
		var straw = Add<Mitarix_StrawTrigger>("Straw", typeof(Collider2D), typeof(ParticleSystem));
		straw.myP = straw.GetComponent<ParticleSystem>();
		straw.GetComponent<Collider2D>().isTrigger = true;

		var touch = Add<TouchControls>("TouchControls");
		touch.joypad = Art("Joypad", "joypad").gameObject;
		touch.joypadCenter = Art("Knob", "knob").gameObject;
		touch.actionButton = Art("ActionButton", "actionButton").gameObject;
		touch.sceneCamera = cam;
		var padParent = At(new GameObject("PadParent", typeof(RectTransform)), 640, 0);
		// Setting parent only records it; the button keeps its own position at the origin.
		new GameObject("PadButton", typeof(RectTransform), typeof(TouchPadActionButtonController)).transform.parent = padParent.transform;
		// Swipe and Store are not kept anywhere, so commands reach them only by name.
		new GameObject("Swipe", typeof(LineRenderer), typeof(SwipeController));
		new GameObject("Store", typeof(TizenIdsMapping));
		var tutorial = Add<TutorialDummiesController>("Tutorial");
		tutorial.bottomLeftText = Add<Text>("LeftText");
		tutorial.bottomRightText = Add<Text>("RightText");
		Add<Sea>("Sea").boat = At(new GameObject("Boat"), 100, 0, 50).transform;
		// Objects with a 3D Rigidbody get OnCollisionEnter and OnCollisionExit with a Collision,
		// not the 2D messages.
		At(new GameObject("Shuriken", typeof(Rigidbody), typeof(Shuriken)), 0, 5);
		var ball = Add<SoccerBall>("Ball", typeof(Rigidbody));
		ball.gameObject.layer = 31;
		var player = Add<SoccerPlayer>("SoccerPlayer", typeof(Rigidbody));
		player.ball = ball;
		player.ballJoint = Off(At(new GameObject("BallJoint"), 0, 1, 2).transform);
		At(new GameObject("SoccerWall", typeof(Rigidbody)), 0, 0, 40).layer = 30;
	}

	// Awake and OnEnable once, as the engine does when the scene opens.
	public static void Load()
	{
		// Program calls this before every command that is not pref, so only the first call wakes
		// the scene.
		if (loaded) return;
		loaded = true;
		Engine.Load();
	}

	/// <summary>
	/// Builds a fighter on one object: its body sprite is wrapped as its skin, three gear art
	/// objects are left active, the spear gets an always-active shadow, and an inactive pickable
	/// spear gets its own shadow.
	/// </summary>
	static Mitarix_Hero Fighter(string name, int layer, float x)
	{
		var hero = At(Add<Mitarix_Hero>(name, typeof(Rigidbody2D), typeof(Collider2D), typeof(SpriteRenderer)).gameObject, x, 0).GetComponent<Mitarix_Hero>();
		hero.gameObject.layer = layer;
		hero.GetComponent<SpriteRenderer>().sprite = new Sprite(name + "Body");
		hero.mySkin = Skin(hero.GetComponent<SpriteRenderer>());
		hero.helmet = Art(name + "Helmet", "helmet").gameObject;
		hero.armor = Art(name + "Armor", "armor").gameObject;
		hero.shield = Art(name + "Shield", "shield").gameObject;
		var spear = hero.spear = Add<Mitarix_Spear>(name + "Spear", typeof(Rigidbody2D), typeof(Collider2D), typeof(SpriteRenderer));
		spear.shadow = Add<Mitarix_Shadow>(name + "SpearShadow");
		spear.shadow.alwaysActive = true;
		spear.shadow.myHero = spear.transform;
		spear.gib = Art(name + "SpearGib", "gib");
		spear.gibGO = spear.gib.gameObject;
		var pick = spear.myPick = Off(Pickable(name + "SpearPick"));
		pick.myGO = pick.gameObject;
		pick.myT = pick.transform;
		pick.myRigidbody = pick.GetComponent<Rigidbody2D>();
		pick.GetComponent<SpriteRenderer>().sprite = new Sprite("spear");
		pick.myShadow = Add<Mitarix_Shadow>(name + "SpearPickShadow");
		return hero;
	}

	/// <summary>
	/// Adds the skin to the renderer's own object, with that renderer as its only sprite.
	/// </summary>
	static Mitarix_Skin Skin(SpriteRenderer renderer)
	{
		var skin = renderer.gameObject.AddComponent<Mitarix_Skin>();
		skin.allSprites = new[] { renderer };
		return skin;
	}

	/// <summary>
	/// TextMesh and Animation share the label's object; the optional shadow TextMesh is a new
	/// object named after it plus Shadow.
	/// </summary>
	static Mitarix_Text Label(GameObject g, bool shadow)
	{
		var text = g.AddComponent<Mitarix_Text>();
		text.myText = g.AddComponent<TextMesh>();
		g.AddComponent<Animation>();
		if (shadow) text.myShadow = Add<TextMesh>(g.name + "Shadow");
		return text;
	}

	static Mitarix_Pickable Pickable(string name) => Add<Mitarix_Pickable>(name, typeof(Rigidbody2D), typeof(Collider2D), typeof(SpriteRenderer));

	static Sprite[] Sprites(string name, int n) => Enumerable.Range(0, n).Select(i => new Sprite(name + i)).ToArray();

	static SpriteRenderer Art(string name, string sprite)
	{
		var r = Add<SpriteRenderer>(name);
		r.sprite = new Sprite(sprite);
		return r;
	}

	/// <summary>
	/// T goes first in the type list, so GetComponent(typeof(T)) returns the component just
	/// created.
	/// </summary>
	static T Add<T>(string name, params Type[] more) where T : Component =>
		(T)new GameObject(name, more.Prepend(typeof(T)).ToArray()).GetComponent(typeof(T));

	static GameObject At(GameObject g, float x, float y, float z = 0)
	{
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	static T Off<T>(T c) where T : Component
	{
		c.gameObject.SetActive(false);
		return c;
	}
}
