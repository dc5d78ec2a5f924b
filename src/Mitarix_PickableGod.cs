/*
 * Pool that hands out the first free pickable and remembers one current floor item.
 */
using System;
using UnityEngine;

[Serializable]
public class Mitarix_PickableGod : MonoBehaviour
{
	public Mitarix_Pickable[] allItems;

	[NonSerialized]
	public static Mitarix_PickableGod instance;

	private Mitarix_Pickable returnItem;

	public bool floorItem;

	public Transform floorItemT;

	public virtual void Awake()
	{
		instance = this;
	}

	public virtual void NewFloorItem(Transform t)
	{
		floorItem = true;
		floorItemT = t;
	}

	public virtual Mitarix_Pickable Request(Transform t, Vector3 v, Sprite s)
	{
		// Takes the first available item; i = 2000 ends the loop. With none free, returnItem keeps
		// its last value.
		for (int i = 0; i < allItems.Length; i++)
			if (allItems[i].available)
			{
				returnItem = allItems[i];
				returnItem.gameObject.SetActive(true);
				StartCoroutine(returnItem.InsertIt(t.position, v, s));
				// Sprites named 1 through 6 are not tracked as the floor item.
				if (s.name != "1" && s.name != "2" && s.name != "3" && s.name != "4" && s.name != "5" && s.name != "6")
				{
					floorItem = true;
					floorItemT = returnItem.myT;
				}
				i = 2000;
			}

		return returnItem;
	}

	public virtual void Drop(Mitarix_Pickable s)
	{
		// Only dropping the tracked item clears the flag.
		if (floorItemT == s.myT) floorItem = false;
	}
}
