using System;
using Boo.Lang.Runtime;
using RuntimeServices = Boo.Lang.Runtime.RuntimeServices;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Mitarix_MenuGroup : MonoBehaviour
{
	public Mitarix_Button[] buttons;

	public int previous;

	public bool controlsMenu;

	public Mitarix_MenuGroup()
	{
	}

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
		buttons[0].refText.Write(PlayerPrefs.GetString(RuntimeServices
				.op_Addition(RuntimeServices.op_Addition("p", (object)i), "up")));
		buttons[1].refText.Write(PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition("p", (object)i), "down")));
		buttons[2].refText.Write(PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition("p", (object)i), "left")));
		buttons[3].refText.Write(PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition("p", (object)i), "right")));
		buttons[4].refText.Write(PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition("p", (object)i), "dash")));
	}

	public virtual void Main()
	{
	}
}
