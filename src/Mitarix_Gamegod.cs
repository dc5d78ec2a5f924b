/*
 * Exposes the last-awoken instance statically, with player 1's transform and script for other
 * scripts.
 */
using System;
using UnityEngine;

[Serializable]
public class Mitarix_Gamegod : MonoBehaviour
{
	[NonSerialized]
	public static Mitarix_Gamegod instance;

	public Transform player1;

	public Mitarix_Hero player1script;

	public virtual void Awake()
	{
		instance = this;
	}
}
