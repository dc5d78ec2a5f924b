/*
 * Runs the boss toward player 1's side, halts it on FloorHit or Dizzy, and takes a life on each
 * Hurt. At zero lives its gib object takes its place and Mitarix_EnemyGod records a death credited
 * to player 1. Awake must cache the transform and Rigidbody2D before Update or any other call.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Mitarix_Boss2 : MonoBehaviour
{
	public Transform myTransform;

	public Rigidbody2D myRigidbody;

	public float runSpeed;

	public int lives;

	public bool running;

	public bool dizzy;

	public bool hurt;

	public Mitarix_Minogib gib;

	private float runDirection;

	public virtual void Awake()
	{
		myTransform = this.transform;
		myRigidbody = this.GetComponent<Rigidbody2D>();
	}

	public virtual void Update()
	{
		if (running) myRigidbody.velocity = new Vector2(runDirection * runSpeed, myRigidbody.velocity.y);
	}

	public virtual void StartRunning()
	{
		// The side is fixed when the run starts: with the player at x 1060 and the boss at 1120
		// this gives -1, and the boss keeps running left until stopped.
		runDirection = Mitarix_Gamegod.instance.player1.position.x >= myTransform.position.x ? 1 : -1;
		running = true;
	}

	public virtual void FloorHit()
	{
		Stand();
	}

	public virtual void Dizzy()
	{
		Stand();
		dizzy = true;
	}

	public virtual void NormalAgain()
	{
		running = false;
		dizzy = false;
		hurt = false;
	}

	public virtual IEnumerator Hurt()
	{
		if (hurt) yield break;
		hurt = true;
		lives--;
		if (lives <= 0)
		{
			gib.rootBone.position = myTransform.position;
			gib.transform.position = myTransform.position;
			gib.gameObject.SetActive(true);
			this.gameObject.SetActive(false);
			Mitarix_EnemyGod.instance.OneDeath(1);
		}
	}

	private void Stand()
	{
		running = false;
		myRigidbody.velocity = Vector2.zero;
	}
}
