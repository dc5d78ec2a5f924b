/*
 * Drives a computer-controlled Mitarix_Hero that walks toward its enemy or a nearby floor pickup
 * and attacks in range, plus small helpers: a razor that swaps to a bloody sprite, a rock that can
 * be pulled back to a transform, and pooled shadows and sounds handed out by singleton managers.
 * Mitarix_Player.Start marks the controller dead until Reset equips, skins and orients the hero
 * and starts a coroutine that holds attacks off. After that, Update steers the hero every frame by
 * writing its arrowVector and superButton. The shadow and sound pools share one pattern: each
 * pooled object has an available flag that is cleared when it is handed out and set again when it
 * is dropped or its audio stops.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
[System.Serializable]
public class Mitarix_Player : MonoBehaviour
{
	public Mitarix_Hero myHero;
	public Mitarix_Hero myEnemy;
	public int myLevel;
	public bool storyEnemy;
	private Vector3 myDirection;
	private Vector3 fakeDirection;
	private bool retreat;
	public float attackDelay;
	private float thisDelay;
	public float runSpeed;
	public float dashLength;
	private bool shouldAttack;
	private float thisTime;
	public SpriteRenderer enemySign;
	private bool flipped;
	private Transform target;
	private Vector3 targetPosition;
	private Mitarix_PickableGod pickables;
	private Mitarix_EnemyGod master;
	private Vector3 initialPos;
	private float distanceRatio;
	private bool entering;
	public Mitarix_Skin[] levelSkins;
	public bool dead;
	public bool multiplayer;
	private float leftLimit = 1020;
	private float rightLimit = 1170;
	public Transform center;
	private Transform player2;
	private Transform myT;
	private float checkAllTimer;
	private Mitarix_Hero p1;
	private bool canFlip;
	private bool checkPosition;
	private bool didStart;
	/// <summary>
	/// Both the controller and the hero start out dead, so Update does nothing until Reset runs.
	/// didStart makes Reset ignore calls that arrive before Start has cached the singletons.
	/// </summary>
	public virtual void Start()
	{
		didStart = true;
		myT = transform;
		pickables = Mitarix_PickableGod.instance;
		master = Mitarix_EnemyGod.instance;
		myHero.dead = true;
		p1 = Mitarix_Gamegod.instance.player1script;
		dead = true;
	}
	public virtual void Reset(bool sh, bool he, bool ar, bool sp)
	{
		if (!didStart)
		{
			return;
		}
		shouldAttack = true;
		entering = true;
		dead = false;
		retreat = false;
		myHero.dashLength = dashLength;
		myHero.runSpeed = runSpeed * 20;
		myHero.maxVel = 30;
		// maxVel is rebuilt from 30 on every Reset and truncated to int. For example, runSpeed 0.2
		// gives 30 * 2 = 60.
		myHero.maxVel = (int)(myHero.maxVel * (runSpeed * 10));
		myHero.Reset();
		enemySign.enabled = true;
		// Random.Range with int bounds excludes the upper bound, so the shield picked here is
		// never the last entry. Levels 4 and 6+ later overwrite it with the last shield.
		if (sh)
		{
			myHero.shield.active = true;
			myHero.shieldOn = true;
			((SpriteRenderer)myHero.shield.GetComponent(typeof(SpriteRenderer))).sprite = master.shields[Random.Range(0, master.shields.Length - 1)];
		}
		// A story enemy always wears a helmet, whatever he says.
		if (he || storyEnemy)
		{
			myHero.helmet.active = true;
			myHero.helmetOn = true;
		}
		if (ar)
		{
			myHero.armor.active = true;
			myHero.armorOn = true;
			((SpriteRenderer)myHero.armor.GetComponent(typeof(SpriteRenderer))).sprite = master.armors[Random.Range(0, master.armors.Length)];
		}
		if (sp)
		{
			// The killed flag is cleared before Spear(true) re-equips the spear.
			if (myHero.spear.killed)
			{
				myHero.spear.killed = false;
			}
			myHero.Spear(true);
		}
		if (myLevel >= 3)
		{
			myHero.ricochetOff = false;
		}
		target = myEnemy.myTransform;
		// Mirroring uses an x/z scale of ±0.25. flipped = true means the hero faces left, toward
		// negative x.
		if (target.position.x >= myHero.myTransform.position.x)
		{
			canFlip = true;
			flipped = false;
			Vector3 scale = myHero.myTransform.localScale;
			scale.x = 0.25f;
			scale.z = 0.25f;
			myHero.myTransform.localScale = scale;
		}
		else
		{
			flipped = true;
			canFlip = true;
			Vector3 scale = myHero.myTransform.localScale;
			scale.x = -0.25f;
			scale.z = -0.25f;
			myHero.myTransform.localScale = scale;
		}
		// A spear-carrying hero is kept from attacking for 3 s. Otherwise AttackDelay3 stops the
		// hero and blocks attacks for 2 s.
		if (myHero.spearOn)
		{
			StartCoroutine(AttackDelay2());
		}
		else
		{
			StartCoroutine(AttackDelay3());
		}
		// Level picks the skin and helmet range. Levels ≤2 use helmets 0–1, level 3 uses 0–2,
		// level 4 uses 4 and up, level 5 uses 1–2, and higher levels use any helmet. Shield
		// sprites are set even when the shield itself stays off.
		if (myLevel <= 2)
		{
			myHero.ReSkin(levelSkins[0], false);
			((SpriteRenderer)myHero.helmet.GetComponent(typeof(SpriteRenderer))).sprite = master.helmets[Random.Range(0, 2)];
		}
		else if (myLevel <= 3)
		{
			myHero.ReSkin(levelSkins[1], false);
			((SpriteRenderer)myHero.helmet.GetComponent(typeof(SpriteRenderer))).sprite = master.helmets[Random.Range(0, 3)];
		}
		else if (myLevel <= 4)
		{
			myHero.ReSkin(levelSkins[2], false);
			((SpriteRenderer)myHero.shield.GetComponent(typeof(SpriteRenderer))).sprite = master.shields[master.shields.Length - 1];
			((SpriteRenderer)myHero.helmet.GetComponent(typeof(SpriteRenderer))).sprite = master.helmets[Random.Range(4, master.helmets.Length)];
		}
		else if (myLevel <= 5)
		{
			myHero.ReSkin(levelSkins[3], false);
			((SpriteRenderer)myHero.helmet.GetComponent(typeof(SpriteRenderer))).sprite = master.helmets[Random.Range(1, 3)];
		}
		else
		{
			myHero.ReSkin(levelSkins[4], false);
			((SpriteRenderer)myHero.shield.GetComponent(typeof(SpriteRenderer))).sprite = master.shields[master.shields.Length - 1];
			((SpriteRenderer)myHero.helmet.GetComponent(typeof(SpriteRenderer))).sprite = master.helmets[Random.Range(0, master.helmets.Length)];
		}
		// Runs after the level choice, so a story enemy always ends with helmet 3.
		if (storyEnemy)
		{
			((SpriteRenderer)myHero.helmet.GetComponent(typeof(SpriteRenderer))).sprite = master.helmets[3];
		}
		myHero.myLevel = myLevel;
		targetPosition = target.position;
		if (master.currentChapter == 3)
		{
			Vector3 position = myHero.myTransform.position;
			position.y = position.y + 140;
			myHero.myTransform.position = position;
		}
	}
	public virtual void Update()
	{
		if (dead)
		{
			return;
		}
		// dead is set right after OneDeath, and the early return above then skips Update, so each
		// Reset reports at most one death.
		if (myHero.dead)
		{
			enemySign.enabled = false;
			master.OneDeath(myHero.whoShotYa);
			dead = true;
			return;
		}
		// While the enemy is in superDashTime, targetPosition stops snapping to the target and
		// only follows it through the lerp below.
		if (myEnemy.superDashTime)
		{
			checkPosition = false;
		}
		else
		{
			checkPosition = true;
		}
		// Between leftLimit and rightLimit, a ricochet of type 1 above level 2 re-arms attacking
		// at once. Other type 1 or 2 ricochets start a normal cooldown instead.
		if (myHero.myTransform.position.x >= leftLimit && myHero.myTransform.position.x <= rightLimit)
		{
			if (myHero.ricochet)
			{
				if (myLevel > 2 && myHero.ricochetType == 1)
				{
					shouldAttack = true;
					thisDelay = -10;
					targetPosition.x = target.position.x;
				}
				else
				{
					if (myHero.ricochetType == 1 || myHero.ricochetType == 2)
					{
						StartCoroutine(AttackDelay());
					}
				}
			}
		}
		else
		{
			if (!storyEnemy)
			{
				entering = true;
			}
		}
		// Outside the limits, the hero is pushed toward center and kept on layer 28 without quick
		// dash. Once it is inside, layer 8 and quick dash are restored and entering ends.
		if (entering)
		{
			if ((myHero.myTransform.position.x <= leftLimit) || (myHero.myTransform.position.x >= rightLimit))
			{
				myHero.arrowVector = (center.position - myT.position);
				myHero.myRigidbody.AddForce(myHero.arrowVector);
				myHero.myGO.layer = 28;
				myHero.canQuickDash = false;
			}
			else
			{
				myHero.myGO.layer = 8;
				entering = false;
				myHero.canQuickDash = true;
			}
		}
		if (myHero.onFloor && myHero.arrowVector.y < 0)
		{
			myHero.arrowVector.y = 0;
		}
		// The spear multiplies the squared attack range 641 by 7, which is about 25 units versus
		// about 67 units of reach.
		distanceRatio = 1;
		if (myHero.spearOn)
		{
			distanceRatio *= 7;
		}
		myHero.superButton = false;
		if (multiplayer)
		{
			myEnemy = p1;
		}
		target = myEnemy.myTransform;
		// The pickup replaces the enemy as target only if it is strictly closer than last frame's
		// targetPosition. A pickup outside the limits is forgotten.
		if (pickables.floorItem)
		{
			if (pickables.floorItemT.position.x > leftLimit && pickables.floorItemT.position.x < rightLimit)
			{
				if (!((targetPosition - myHero.myTransform.position).sqrMagnitude <= (pickables.floorItemT.position - myHero.myTransform.position).sqrMagnitude))
				{
					target = pickables.floorItemT;
				}
			}
			else
			{
				pickables.floorItem = false;
			}
		}
		if (myEnemy.dead)
		{
			target = center;
		}
		// The lerp factor is min(1, level * 0.1). Level 3 closes 30% of the x gap per frame, and
		// level 10 or more snaps.
		targetPosition.x = Mathf.Lerp(targetPosition.x, target.position.x, Mathf.Min(1, myLevel * 0.1f));
		// Whenever checkPosition is set, x and y snap fully, so the lerp only matters during the
		// enemy's superDashTime.
		if (checkPosition)
		{
			checkAllTimer = Time.time;
			targetPosition.x = target.position.x;
			targetPosition.y = target.position.y;
		}
		myDirection = targetPosition - myHero.myTransform.position;
		fakeDirection = myDirection;
		// Clamping x to [-1, 1] limits the per-frame push on arrowVector to one unit, whatever the
		// distance.
		fakeDirection.x = Mathf.Max(-1, Mathf.Min(1, fakeDirection.x));
		// Each turn starts WaitToFlip, which turns canFlip back on after 0.4 s. Each turn also
		// resnaps targetPosition.x to the target.
		if ((targetPosition.x < myHero.myTransform.position.x) && canFlip)
		{
			if (!flipped)
			{
				StartCoroutine(WaitToFlip());
				canFlip = false;
				flipped = true;
				Vector3 scale = myHero.myTransform.localScale;
				scale.x = -0.25f;
				scale.z = -0.25f;
				myHero.myTransform.localScale = scale;
				targetPosition.x = target.position.x;
			}
		}
		else
		{
			if (flipped)
			{
				StartCoroutine(WaitToFlip());
				canFlip = false;
				flipped = false;
				Vector3 scale = myHero.myTransform.localScale;
				scale.x = 0.25f;
				scale.z = 0.25f;
				myHero.myTransform.localScale = scale;
				targetPosition.x = target.position.x;
			}
		}
		// A story enemy on the floor casts 25 units along its horizontal input against layer mask
		// 512. On a hit it jumps with y = 100 and an attack press, then skips the rest of the
		// frame.
		if (storyEnemy)
		{
			if (myHero.onFloor && Physics2D.Raycast(myHero.myTransform.position, new Vector3(myHero.arrowVector.x, 0, 0), 25, 512))
			{
				myHero.arrowVector.y = 100;
				myHero.superButton = true;
				retreat = false;
				StartCoroutine(AttackDelay());
				return;
			}
		}
		// While entering, the hero does no steering and no attacks.
		if (entering)
		{
			return;
		}
		// Steering uses hysteresis. The hero approaches until the x gap falls below a random
		// 15–17, then backs off until the gap passes 25–27. arrowVector is cut to 10% at each
		// switch.
		if (!retreat)
		{
			if (Mathf.Abs(myDirection.x) > Random.Range(15, 18))
			{
				myHero.arrowVector = myHero.arrowVector + new Vector2(fakeDirection.x, 0);
			}
			else
			{
				retreat = true;
				myHero.arrowVector = myHero.arrowVector * 0.1f;
			}
		}
		else
		{
			if (Mathf.Abs(myDirection.x) < Random.Range(25, 28))
			{
				myHero.arrowVector = myHero.arrowVector + new Vector2(-fakeDirection.x, 0);
			}
			else
			{
				retreat = false;
				myHero.arrowVector = myHero.arrowVector * 0.1f;
			}
		}
		// An attack aims the full, unclamped direction vector. It needs the squared distance under
		// 641 * distanceRatio, attacking re-armed, a living enemy, and no ricochet or super dash.
		if ((myDirection.sqrMagnitude < 641 * distanceRatio) && shouldAttack && !myEnemy.dead && !myHero.ricochet && !myHero.superDash)
		{
			// Above level 4, on the floor and against an enemy without a flail, the aim's y is
			// forced to -1 if the enemy super-dashes. Above level 6 it is forced to -2 if the
			// enemy quick-dashes.
			if (myHero.myLevel > 4 && myHero.onFloor && !myEnemy.flailOn)
			{
				if (myEnemy.superDash)
				{
					myDirection.y = -1;
				}
				else
				{
					if (myHero.myLevel > 6 && myEnemy.quickDash)
					{
						myDirection.y = -2;
					}
				}
			}
			myHero.arrowVector = myDirection;
			myHero.superButton = true;
			StartCoroutine(AttackDelay());
		}
		else
		{
			// A target more than 35 units above triggers an attack even while shouldAttack is
			// false.
			if ((myDirection.y > 35) && !myEnemy.dead && !myHero.ricochet)
			{
				myHero.arrowVector = myDirection;
				myHero.superButton = true;
				StartCoroutine(AttackDelay());
			}
		}
	}
	/// <summary>
	/// The delay is attackDelay times a random float in [1, 1.4), so 0.5 gives 0.5–0.7 s.
	/// Overlapping runs each set shouldAttack true when they finish.
	/// </summary>
	public virtual IEnumerator AttackDelay()
	{
		thisDelay = attackDelay * Random.Range(1, 1.4f);
		shouldAttack = false;
		float thisTime = Time.time;
		while (Time.time - thisTime < thisDelay)
		{
			yield return null;
		}
		shouldAttack = true;
	}
	/// <summary>
	/// Waits one frame, then moves the hero to layer 28 and blocks attacks for 3 s from that
	/// moment. The layer goes back to 8 only through Update's entering branch.
	/// </summary>
	public virtual IEnumerator AttackDelay2()
	{
		yield return null;
		thisDelay = 3;
		myHero.gameObject.layer = 28;
		shouldAttack = false;
		thisTime = Time.time;
		while (Time.time - thisTime < 2)
		{
			yield return null;
		}
		while (Time.time - thisTime < 3)
		{
			yield return null;
		}
		shouldAttack = true;
	}
	public virtual IEnumerator WaitToFlip()
	{
		float waiter = Time.time;
		while (Time.time - waiter < 0.4f)
		{
			yield return null;
		}
		canFlip = true;
	}
	/// <summary>
	/// Same shape as AttackDelay2, but it also zeroes the hero's velocity and blocks attacks for
	/// only 2 s.
	/// </summary>
	public virtual IEnumerator AttackDelay3()
	{
		yield return null;
		myHero.myRigidbody.velocity = Vector3.zero;
		thisDelay = 3;
		myHero.gameObject.layer = 28;
		shouldAttack = false;
		thisTime = Time.time;
		while (Time.time - thisTime < 2)
		{
			yield return null;
		}
		shouldAttack = true;
	}
	public virtual Mitarix_Player This()
	{
		return this;
	}
}
[System.Serializable]
public class Mitarix_Razor : MonoBehaviour
{
	public SpriteRenderer sR;
	public Sprite bloodySprite;
	private GameObject collisionObject;
	/// <summary>
	/// Any collision with a layer 8 object, the layer the AI hero uses inside the limits, switches
	/// the sprite for good.
	/// </summary>
	public virtual void OnCollisionEnter2D(Collision2D c)
	{
		collisionObject = c.gameObject;
		if (collisionObject.layer == 8)
		{
			sR.sprite = bloodySprite;
		}
	}
}
[System.Serializable]
public class Mitarix_Rock : MonoBehaviour
{
	private GameObject myGO;
	public bool getBack;
	private Transform getBacker;
	private Transform myT;
	public Rigidbody2D rig;
	private Vector2 distanceTo;
	public ParticleSystem part;
	public LineRenderer flailChain;
	public virtual void Awake()
	{
		myGO = gameObject;
		rig = GetComponent<Rigidbody2D>();
		myT = transform;
	}
	/// <summary>
	/// Leaving contact with a layer 9 object restores gravity one frame later through Hit.
	/// </summary>
	public virtual void OnCollisionExit2D(Collision2D c)
	{
		if (c.gameObject.layer == 9)
		{
			StartCoroutine(Hit());
		}
	}
	/// <summary>
	/// Starts a gravity-free pull back toward p1, which Update carries out.
	/// </summary>
	public virtual void Throw(Transform p1)
	{
		getBack = true;
		rig.gravityScale = 0;
		getBacker = p1;
	}
	public virtual void OnEnable()
	{
		getBack = false;
	}
	public virtual IEnumerator Hit()
	{
		yield return null;
		rig.gravityScale = 1;
	}
	/// <summary>
	/// While returning, force is ten times the offset each frame. It stops within about 4.5 units
	/// (squared distance 20), and that frame's force is still applied. Otherwise the layer is 4
	/// below a speed of about 14.1 (squared 200) and 13 above it.
	/// </summary>
	public virtual void Update()
	{
		if (getBack)
		{
			distanceTo = getBacker.position - myT.position;
			if (distanceTo.sqrMagnitude < 20)
			{
				getBack = false;
				rig.gravityScale = 1;
			}
			rig.AddForce(distanceTo * 10);
			myT.rotation = Quaternion.FromToRotation(new Vector3(1, 0.1f, 0), rig.velocity);
		}
		else
		{
			if (rig.velocity.sqrMagnitude < 200)
			{
				myGO.layer = 4;
			}
			else
			{
				myGO.layer = 13;
			}
		}
	}
	/// <summary>
	/// Only drops the vertical velocity and leaves the return state alone.
	/// </summary>
	public virtual void Throw()
	{
		Vector2 velocity = rig.velocity;
		velocity.y = 0;
		rig.velocity = velocity;
	}
	/// <summary>
	/// No yield here, so the body runs as soon as the method is called, even without
	/// StartCoroutine. It then returns an empty enumerator.
	/// </summary>
	public virtual IEnumerator GetBack(Transform t)
	{
		rig.gravityScale = 0;
		getBacker = t;
		getBack = true;
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}
}
[System.Serializable]
public class Mitarix_Shadow : MonoBehaviour
{
	public Transform myHero;
	public GameObject myGO;
	public bool alwaysActive;
	public bool available;
	public bool yToo;
	/// <summary>
	/// alwaysActive shadows start unavailable, so they follow myHero at once and Request never
	/// hands them out.
	/// </summary>
	public virtual void Awake()
	{
		if (!alwaysActive)
		{
			available = true;
		}
		myGO = gameObject;
	}
	public virtual void Update()
	{
		if (!available)
		{
			Vector3 position = transform.position;
			position.x = myHero.position.x;
			transform.position = position;
			if (yToo)
			{
				position = transform.position;
				position.y = myHero.position.y;
				transform.position = position;
			}
		}
	}
}
[System.Serializable]
public class Mitarix_ShadowGod : MonoBehaviour
{
	public Mitarix_Shadow[] allShadows;
	[System.NonSerialized]
	public static Mitarix_ShadowGod instance;
	private Mitarix_Shadow returnShadow;
	public virtual void Awake()
	{
		instance = this;
	}
	/// <summary>
	/// Hands out and activates the first available shadow and binds it to t. It returns null when
	/// every shadow is in use.
	/// </summary>
	public virtual Mitarix_Shadow Request(Transform t)
	{
		returnShadow = null;
		for (int ii = 0; ii < allShadows.Length; ii++)
		{
			if (allShadows[ii].available)
			{
				returnShadow = allShadows[ii];
				returnShadow.gameObject.SetActive(true);
				returnShadow.available = false;
				returnShadow.myHero = t;
				break;
			}
		}
		return returnShadow;
	}
	public virtual void Drop(Mitarix_Shadow s)
	{
		s.available = true;
		s.gameObject.SetActive(false);
	}
}
[System.Serializable]
public class Mitarix_Skin : MonoBehaviour
{
	public SpriteRenderer[] allSprites;
}
[System.Serializable]
public class Mitarix_Sound : MonoBehaviour
{
	public Transform myHero;
	public Transform myTransform;
	public GameObject myGO;
	public bool follow;
	public bool available;
	public AudioSource myAudio;
	public float myPitch;
	public float worldTime;
	public float myVolume;
	public int frameCounter;
	public float sfxVolume;
	public float timerVolume;
	public bool neverDeactivate;
	private bool forgetIt;
	/// <summary>
	/// A worldTime still 0 from serialization marks the sound as free. It is then replaced by the
	/// current timeScale. Without an AudioSource, forgetIt turns Update and AnimationPlay into
	/// no-ops.
	/// </summary>
	public virtual void Awake()
	{
		if (worldTime == 0)
		{
			available = true;
		}
		myTransform = transform;
		myGO = gameObject;
		myAudio = (AudioSource)myGO.GetComponent(typeof(AudioSource));
		if (myAudio == null)
		{
			forgetIt = true;
		}
		else
		{
			myVolume = myAudio.volume;
			sfxVolume = PlayerPrefs.GetFloat("sfxvolume");
			myAudio.volume = sfxVolume * myVolume;
		}
		worldTime = Time.timeScale;
		timerVolume = Time.time;
	}
	public virtual void Start()
	{
		worldTime = Time.timeScale;
	}
	public virtual void Update()
	{
		if (!available)
		{
			if (!forgetIt)
			{
				// The sfxvolume preference is re-read at most about every half second.
				if (!((Time.time - timerVolume) <= 0.5f))
				{
					timerVolume = Time.time;
					sfxVolume = PlayerPrefs.GetFloat("sfxvolume");
					myAudio.volume = myVolume * sfxVolume;
				}
				if (follow)
				{
					myTransform.position = myHero.position;
				}
				// A finished clip frees the slot, unless neverDeactivate, which replays it
				// instead.
				if (!myAudio.isPlaying && !neverDeactivate)
				{
					available = true;
				}
				if (neverDeactivate && !myAudio.isPlaying)
				{
					myAudio.Play();
				}
				// Pitch moves 70% toward myPitch scaled by the timeScale change since Start. With
				// myPitch 1, worldTime 1 and timeScale 0.5, it gives lerp(1, 0.5, 0.7) = 0.65.
				myAudio.pitch = Mathf.Lerp(myPitch, myPitch / worldTime * Time.timeScale, 0.7f);
			}
		}
	}
	/// <summary>
	/// The pitch is set to the fully scaled value right away, 0.5 in the example above, before
	/// Update blends it. forgetIt is not checked here.
	/// </summary>
	public virtual void PlaySound(AudioClip s, float p, float v)
	{
		myTransform.position = myHero.position;
		available = false;
		frameCounter = 0;
		myAudio.clip = s;
		myAudio.pitch = p / worldTime * Time.timeScale;
		myPitch = p;
		myVolume = v;
		myAudio.volume = myVolume * sfxVolume;
		myAudio.Play();
	}
	public virtual void AnimationPlay()
	{
		if (forgetIt)
		{
			return;
		}
		myAudio.volume = myVolume * sfxVolume;
		myAudio.Play();
		available = false;
		frameCounter = 0;
	}
}
[System.Serializable]
public class Mitarix_SoundGod : MonoBehaviour
{
	public Mitarix_Sound[] allSounds;
	[System.NonSerialized]
	public static Mitarix_SoundGod instance;
	private Mitarix_Sound returnSound;
	public virtual void Awake()
	{
		instance = this;
	}
	/// <summary>
	/// Setting ii = 2000 both ends the loop and marks success. If no sound is free, a slot 5–9 from
	/// the end is taken over, so the pool needs at least ten sounds. With 20 sounds, that is index
	/// 11–15.
	/// </summary>
	public virtual void Request(Transform t, AudioClip sound, float pitch, float volume)
	{
		int ii;
		for (ii = 0; ii < allSounds.Length; ii++)
		{
			if (allSounds[ii].available)
			{
				returnSound = allSounds[ii];
				returnSound.myHero = t;
				returnSound.PlaySound(sound, pitch, volume);
				returnSound.follow = false;
				ii = 2000;
			}
		}
		if (ii == allSounds.Length)
		{
			returnSound = allSounds[ii - Random.Range(5, 10)];
			returnSound.myHero = t;
			returnSound.PlaySound(sound, pitch, volume);
			returnSound.follow = false;
		}
	}
	/// <summary>
	/// Same as Request, but follow is set before PlaySound, so the sound keeps tracking t.
	/// </summary>
	public virtual void RequestFollow(Transform t, AudioClip sound, float pitch, float volume)
	{
		int ii;
		for (ii = 0; ii < allSounds.Length; ii++)
		{
			if (allSounds[ii].available)
			{
				returnSound = allSounds[ii];
				returnSound.myHero = t;
				returnSound.follow = true;
				returnSound.PlaySound(sound, pitch, volume);
				ii = 2000;
			}
		}
		if (ii == allSounds.Length)
		{
			returnSound = allSounds[ii - Random.Range(5, 10)];
			returnSound.myHero = t;
			returnSound.follow = true;
			returnSound.PlaySound(sound, pitch, volume);
		}
	}
}
