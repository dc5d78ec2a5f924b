/*
 * Holds a reference to a Mitarix_Text label and has no behaviour of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class Mitarix_Button : MonoBehaviour
{
	public Mitarix_Text refText;
}
