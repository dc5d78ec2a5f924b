/*
 * Forwards animation event calls to the referenced Mitarix_Boss2 and starts the gravel sound and
 * particles together.
 */
using System;
using UnityEngine;

[Serializable]
public class Mitarix_MinoAnim : MonoBehaviour
{
	public Mitarix_Boss2 boss;

	public AudioSource gravel;

	public ParticleSystem gravelP;

	public virtual void HitFloor()
	{
		boss.FloorHit();
	}

	public virtual void BackToNormal()
	{
		boss.NormalAgain();
	}

	public virtual void GoDizzy()
	{
		boss.Dizzy();
	}

	public virtual void StartRunning()
	{
		boss.StartRunning();
	}

	public virtual void PlayGravel()
	{
		gravel.Play();
		gravelP.Play();
	}
}
