/*
 * Sets the two tutorial hint labels each time the object is enabled, and can build a dash hint
 * from a saved key name.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[Serializable]
public class TutorialDummiesController : MonoBehaviour {

	public virtual void OnEnable() {
		bottomLeftText.text = "TOUCH JOYSTICK TO MOVE AND 'A' TO BLADE DASH";
		bottomRightText.text = "TAP PAUSE BUTTON THEN OPTIONS TO CHANGE CONTROL TYPE";
	}

	public Text bottomLeftText;
	public Text bottomRightText;

	/// <summary>
	/// Wraps the saved p1dash value in quotes inside the hint sentence.
	/// </summary>
	public virtual string getBottomRightText() {
		string p1dash = PlayerPrefs.GetString("p1dash");
		return "'" + p1dash + "' TO BLADE DASH";
	}

}
