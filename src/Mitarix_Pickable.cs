/*
 * Pooled item that is thrown out, lies collectible on layer 12 for a while, then returns to the
 * pool. InsertIt sets it up and starts CountDown; collisions or the countdown end call RemoveIt,
 * which equips the sprite on player1, frees the shadow and hands the item back to
 * Mitarix_PickableGod. Pieces knocked off the player are marked epicSomething and stay until that
 * player touches them.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Mitarix_Pickable : MonoBehaviour
{
	public Rigidbody2D myRigidbody;

	public GameObject myGO;

	public bool available;

	private float timer;

	private float timer2;

	private GameObject collisionObject;

	public Mitarix_Shadow myShadow;

	public Transform myT;

	public float timerr;

	private SpriteRenderer mySprite;

	private int uses;

	private bool hasShadow;

	private bool picked;

	public Transform player;

	public bool epicSomething;

	public virtual void Awake()
	{
		available = true;
		myT = this.transform;
		myRigidbody = this.GetComponent<Rigidbody2D>();
		myGO = this.gameObject;
		mySprite = (SpriteRenderer)this.GetComponent(typeof(SpriteRenderer));
		uses = 3;
	}

	public virtual void Start()
	{
	}

	/// <summary>
	/// Without yield the body runs at the call itself; the empty enumerator only gives
	/// StartCoroutine something to run. An item already in use is left alone.
	/// </summary>
	public virtual IEnumerator InsertIt(Vector3 p, Vector3 v, Sprite s)
	{
		if (available)
		{
			picked = false;
			myRigidbody.gravityScale = 1;
			myRigidbody.mass = 0.5f;
			epicSomething = false;
			myGO.layer = 31;
			// The name is the sprite name's first character, so a sprite "2x" gives "2"; later
			// checks test this name.
			myGO.name = s.name[0].ToString();
			myT.position = p;
			myRigidbody.AddForce(v * 1.1f + new Vector3(0, 1000));
			if (!hasShadow)
			{
				myShadow = Mitarix_ShadowGod.instance.Request(myT);
				hasShadow = true;
			}
			mySprite.sprite = s;
			available = false;
			// Names 1, 2 and 3 mean player1's helmet, armor or shield was knocked loose: that
			// piece is cleared on the player and the item kept for that player alone.
			if (myGO.name == "1" || myGO.name == "2" || myGO.name == "3")
			{
				myRigidbody.mass = 0.5f;
				player = Mitarix_Gamegod.instance.player1;
				if (myGO.name == "1")
				{
					Mitarix_Gamegod.instance.player1script.helmet.active = false;
					Mitarix_Gamegod.instance.player1script.epicHelmet = false;
					Mitarix_Gamegod.instance.player1script.helmetOn = false;
				}
				else if (myGO.name == "2")
				{
					Mitarix_Gamegod.instance.player1script.armor.active = false;
					Mitarix_Gamegod.instance.player1script.epicArmor = false;
					Mitarix_Gamegod.instance.player1script.armorOn = false;
				}
				else if (myGO.name == "3")
				{
					Mitarix_Gamegod.instance.player1script.shield.active = false;
					Mitarix_Gamegod.instance.player1script.epicShield = false;
					Mitarix_Gamegod.instance.player1script.shieldOn = false;
				}
				epicSomething = true;
			}
			StartCoroutine(CountDown());
			return UnityRuntimeServices.EmptyEnumerator;
		}
		return null;
	}

	public virtual IEnumerator EpicMagnet()
	{
		while (!picked)
		{
			myGO.layer = 12;
			yield return null;
		}
	}

	/// <summary>
	/// Ignores epic items until a collision clears epicSomething, and items already returned; then
	/// waits one frame before resetting the layer, notifying the pool and deactivating.
	/// </summary>
	public virtual IEnumerator RemoveIt()
	{
		if (epicSomething || available) yield break;
		Mitarix_Gamegod.instance.player1script.EpicEquip(mySprite.sprite);
		picked = true;
		Mitarix_ShadowGod.instance.Drop(myShadow);
		hasShadow = false;
		available = true;
		yield return null;
		myGO.layer = 31;
		Mitarix_PickableGod.instance.Drop(this);
		myGO.active = false;
	}

	public virtual IEnumerator CountDown()
	{
		// timer is not reset after the first wait, so an ordinary item is removed 10 s after
		// insertion in total, not 10.4 s.
		timer = Time.time;
		while (Time.time - timer < 0.4f) yield return null;
		myGO.layer = 12;
		myRigidbody.mass = 0.1f;
		if (!epicSomething)
		{
			while (Time.time - timer < 10)
			{
				myGO.layer = 12;
				yield return null;
			}
			if (!available) StartCoroutine(RemoveIt());
		}
		else
		{
			// Epic pieces never time out; EpicMagnet keeps them on layer 12 until picked is set.
			StartCoroutine(EpicMagnet());
		}
	}

	/// <summary>
	/// Same pattern with 0.7 s on layer 31 and removal 19 s after start; it marks the item in use
	/// itself.
	/// </summary>
	public virtual IEnumerator CountDown2()
	{
		timerr = Time.time;
		available = false;
		myGO.layer = 31;
		while (Time.time - timerr < 0.7f)
		{
			myGO.layer = 31;
			yield return null;
		}
		myGO.layer = 12;
		while (Time.time - timerr < 19)
		{
			myGO.layer = 12;
			yield return null;
		}
		if (!available) StartCoroutine(RemoveIt());
	}

	public virtual void OnCollisionEnter2D(Collision2D c)
	{
		collisionObject = c.gameObject;
		// Layer 8 always counts; layers 10, 13 and 31 count only for objects named "Hero" or "e".
		if (collisionObject.layer == 10 || collisionObject.layer == 8 || collisionObject.layer == 13 || collisionObject.layer == 31 && (collisionObject.name == "Hero" || collisionObject.name == "e"))
		{
			if (collisionObject.layer == 10 || collisionObject.layer == 13) if (!(collisionObject.name == "Hero") && !(collisionObject.name == "e")) return;
			if (epicSomething)
			{
				// Only the player the piece came off can collect it; clearing epicSomething first
				// lets RemoveIt proceed.
				if (collisionObject.transform == player)
				{
					epicSomething = false;
					StartCoroutine(RemoveIt());
				}
			}
			else
			{
				StartCoroutine(RemoveIt());
			}
		}
	}
}
