/*
 * Exposes the last-awoken instance statically, holds the gear sprite sets and tallies deaths;
 * OneDeath also credits player 1 or 2, and any other number counts only the death.
 */
using System;
using UnityEngine;

[Serializable]
public class Mitarix_EnemyGod : MonoBehaviour
{
	[NonSerialized]
	public static Mitarix_EnemyGod instance;

	public Sprite[] helmets;

	public Sprite[] shields;

	public Sprite[] armors;

	public int currentChapter;

	public int deaths;

	public int player1Kills;

	public int player2Kills;

	public virtual void Awake()
	{
		instance = this;
	}

	public virtual void OneDeath(int who)
	{
		deaths++;
		if (who == 1) player1Kills++;
		else if (who == 2) player2Kills++;
	}
}
