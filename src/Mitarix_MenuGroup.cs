/*
 * Shows player i's saved control bindings on the menu's first five buttons; Awake and OnEnable
 * both run the overridable MyStart hook, which is empty here.
 */
using System;
using UnityEngine;

[Serializable]
public class Mitarix_MenuGroup : MonoBehaviour
{
	public Mitarix_Button[] buttons;

	public int previous;

	public bool controlsMenu;

	public virtual void Awake()
	{
		MyStart();
	}

	public virtual void OnEnable()
	{
		MyStart();
	}

	public virtual void MyStart()
	{
	}

	public virtual void Controls(int i)
	{
		// Keys are "p" + i + action, so i = 2 reads "p2up"; buttons needs at least five entries.
		buttons[0].refText.Write(PlayerPrefs.GetString("p" + i + "up"));
		buttons[1].refText.Write(PlayerPrefs.GetString("p" + i + "down"));
		buttons[2].refText.Write(PlayerPrefs.GetString("p" + i + "left"));
		buttons[3].refText.Write(PlayerPrefs.GetString("p" + i + "right"));
		buttons[4].refText.Write(PlayerPrefs.GetString("p" + i + "dash"));
	}
}
