/*
 * Throw activates the spear, throws it toward player 1 at throwSpeed from the thrower's position
 * unless the spear is already flying, and the boss stays attacking until NormalAgain.
 */
using System;
using UnityEngine;

[Serializable]
public class Mitarix_Boss3 : MonoBehaviour
{
	public bool hurt;

	public bool attacking;

	public Mitarix_ZeusSpear spear;

	public float throwSpeed;

	public virtual void Throw()
	{
		spear.gameObject.SetActive(true);
		if (!spear.fly) spear.transform.position = this.transform.position;
		spear.Throw((Mitarix_Gamegod.instance.player1.position - this.transform.position).normalized * throwSpeed);
		attacking = true;
	}

	public virtual void NormalAgain()
	{
		attacking = false;
	}
}
