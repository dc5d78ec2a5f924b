/*
 * Holds a fighter's state in public flags, along with its gear objects, spear and skin. Awake
 * caches the transform, Rigidbody2D and GameObject, and Reset uses that Rigidbody2D, so it must
 * follow Awake. Reset stops the body, clears dash and ricochet state and strips every gear piece,
 * epic or not. EpicEquip adds one epic piece chosen by the sprite's name, and ReSkin copies
 * sprites from another skin.
 */
using System;
using UnityEngine;

[Serializable]
public class Mitarix_Hero : MonoBehaviour
{
	public bool dead;

	public bool shieldOn;

	public bool helmetOn;

	public bool armorOn;

	public bool epicHelmet;

	public bool epicArmor;

	public bool epicShield;

	public bool spearOn;

	public bool ricochetOff;

	public bool ricochet;

	public bool superDashTime;

	public bool superDash;

	public bool quickDash;

	public bool canQuickDash;

	public bool onFloor;

	public bool superButton;

	public bool flailOn;

	public float dashLength;

	public float runSpeed;

	public int maxVel;

	public int myLevel;

	public int ricochetType;

	public int whoShotYa;

	public Vector2 arrowVector;

	public GameObject helmet;

	public GameObject armor;

	public GameObject shield;

	public GameObject myGO;

	public Transform myTransform;

	public Rigidbody2D myRigidbody;

	public Mitarix_Spear spear;

	public Mitarix_Skin mySkin;

	public virtual void Awake()
	{
		myTransform = this.transform;
		myRigidbody = this.GetComponent<Rigidbody2D>();
		myGO = this.gameObject;
	}

	public virtual void Reset()
	{
		dead = false;
		arrowVector = Vector2.zero;
		myRigidbody.velocity = Vector2.zero;
		superDash = false;
		superDashTime = false;
		quickDash = false;
		ricochet = false;
		superButton = false;
		helmet.SetActive(false);
		armor.SetActive(false);
		shield.SetActive(false);
		helmetOn = false;
		armorOn = false;
		shieldOn = false;
		epicHelmet = false;
		epicArmor = false;
		epicShield = false;
		Spear(false);
	}

	public virtual void Spear(bool on)
	{
		spearOn = on;
	}

	public virtual void ReSkin(Mitarix_Skin skin, bool b)
	{
		// Copies index by index over mySkin's renderers, so skin must have at least as many; with
		// the scene's one-renderer skins it copies one sprite.
		for (int i = 0; i < mySkin.allSprites.Length; i++) mySkin.allSprites[i].sprite = skin.allSprites[i].sprite;
	}

	public virtual void EpicEquip(Sprite s)
	{
		// Only sprites named 1, 2 or 3 equip anything; any other name changes nothing.
		if (s.name == "1")
		{
			helmet.SetActive(true);
			helmetOn = true;
			epicHelmet = true;
		}
		else if (s.name == "2")
		{
			armor.SetActive(true);
			armorOn = true;
			epicArmor = true;
		}
		else if (s.name == "3")
		{
			shield.SetActive(true);
			shieldOn = true;
			epicShield = true;
		}
	}
}
