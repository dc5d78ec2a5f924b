/*
 * Turns screen touches into a floating joystick and an action button, both exposed through static
 * getters. A touch starting in the bottom-left quarter places the joystick there, and one in the
 * bottom-right quarter places the button. The joystick touch is then tracked by finger id until it
 * ends. The axes are the finger's offset from the joystick origin, and the knob and sprites follow
 * that state each frame.
 */
using System;
using UnityEngine;

[Serializable]
public class TouchControls : MonoBehaviour {

	public GameObject joypad;
	public GameObject joypadCenter;
	public GameObject actionButton;
	public Camera sceneCamera;

	SpriteRenderer joypadRenderer;
	SpriteRenderer joypadCenterRenderer;
	SpriteRenderer actionButtonRenderer;

	/// <summary>
	/// The state is static and shared by every instance and the static getters. A finger id of -1
	/// means no finger is assigned.
	/// </summary>
	[NonSerialized] private static bool actionButtonDown=false;
	[NonSerialized] private static int joypadFingerId = -1;
	[NonSerialized] private static int actionButtonFingerId = -1;
	[NonSerialized] private static float joypadHorizontalAxis = 0; 
	[NonSerialized] private static float joypadVerticalAxis = 0; 
	/// <summary>
	/// Joystick radius in world units: a finger this far from the origin gives full deflection.
	/// </summary>
	[NonSerialized] private static float joypadScale = 17; 
	[NonSerialized] private static float joypadGraphicsScale = 1.15f; 

	public virtual void Start () {

		// Static values persist across scene loads, so they are reset here before the first
		// Update.
		joypadFingerId = -1;
		actionButtonFingerId = -1;
		actionButtonDown = false;
		joypadHorizontalAxis = 0;
		joypadVerticalAxis = 0;

		joypadRenderer = joypad.GetComponent( typeof(Renderer) ) as SpriteRenderer;
		joypadCenterRenderer = joypadCenter.GetComponent( typeof(Renderer) ) as SpriteRenderer;
		actionButtonRenderer = actionButton.GetComponent( typeof(Renderer) ) as SpriteRenderer;
		joypadRenderer.enabled = false;
		joypadCenterRenderer.enabled = false;
		actionButtonRenderer.enabled = false;

		actionButtonRenderer.transform.localScale = new Vector3( joypadGraphicsScale , joypadGraphicsScale , joypadGraphicsScale );
		joypadRenderer.transform.localScale = new Vector3( joypadGraphicsScale , joypadGraphicsScale , joypadGraphicsScale );
		joypadCenterRenderer.transform.localScale = new Vector3( joypadGraphicsScale , joypadGraphicsScale , joypadGraphicsScale );
	}

	public virtual void Update () {

		int i= 0;
		while (i < Input.touches.Length) {
			if (Input.touches[i].phase == TouchPhase.Began) {
				// Screen y starts at the bottom, so only touches in the lower half count. Of
				// those, x above half the width selects the button and the rest select the
				// joystick. A later joystick touch replaces the earlier finger.
				if (!(Input.touches[i].position.y >= Screen.height/2)) {if(!(Input.touches[i].position.x <= Screen.width/2)){
						Vector3 finger_pos = sceneCamera.ScreenToWorldPoint( Input.touches[i].position );
						actionButton.transform.position = new Vector3( finger_pos.x , finger_pos.y , actionButton.transform.position.z );
						actionButtonDown = true;
						actionButtonFingerId = Input.touches[i].fingerId;
					} else {
						Vector3 finger_pos = sceneCamera.ScreenToWorldPoint( Input.touches[i].position );
						joypad.transform.position = new Vector3( finger_pos.x , finger_pos.y , joypad.transform.position.z );
						joypadFingerId = Input.touches[i].fingerId;
					}
				}
			} else {
				// Releasing a finger clears its assignment. actionButtonDown is not cleared here,
				// so a press still counts until GetActionButton reads it.
				if( Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Canceled ) {
					if (Input.touches[i].fingerId == joypadFingerId) {
						joypadFingerId = -1;
						joypadHorizontalAxis = 0;
						joypadVerticalAxis = 0;
					}
					if (Input.touches[i].fingerId == actionButtonFingerId) {
						actionButtonFingerId = -1;
					}
				}
			}
			i++;
		}
		int j= 0;
		while (j < Input.touches.Length) {
			if (Input.touches[j].fingerId == joypadFingerId) {
				Vector3 finger_pos = sceneCamera.ScreenToWorldPoint( Input.touches[j].position );
				Vector3 joypad_pos = joypad.transform.position;
				// Offset divided by 17 and clamped to length 1. For example, a finger 8.5 units
				// right gives axis (0.5, 0), and 34 units right gives (2, 0), clamped to (1, 0).
				Vector2 direction = new Vector2 (finger_pos.x - joypad_pos.x, finger_pos.y - joypad_pos.y);
				direction = direction / joypadScale;
				direction = Vector2.ClampMagnitude (direction, 1.0f);
				joypadHorizontalAxis = direction.x;
				joypadVerticalAxis = direction.y;
			}
			j++;
		}
		if (joypadFingerId != -1) {
			joypadRenderer.enabled = true;
			joypadCenterRenderer.enabled = true;
		} else {
			joypadRenderer.enabled = false;
			joypadCenterRenderer.enabled = false;
		}
		if (actionButtonFingerId != -1) {
			actionButtonRenderer.enabled = true;
		} else {
			actionButtonRenderer.enabled = false;
		}
		// The knob sits at the origin plus the clamped offset times 17, so it tracks the finger
		// but stays within the radius.
		joypadCenter.transform.position = new Vector3( 
			joypad.transform.position.x + (joypadHorizontalAxis * joypadScale) , 
			joypad.transform.position.y + (joypadVerticalAxis * joypadScale) , 
			joypadCenter.transform.position.z 
		);
	}

	/// <summary>
	/// This is a one-shot read: it returns true once per press and then clears the flag.
	/// </summary>
	public static bool GetActionButton() {
		if(actionButtonDown) {
			actionButtonDown = false;
			return true;
		}
		return false;
	}
	
	public static float GetHorizontalAxis(){
		return joypadHorizontalAxis;
	}

	public static float GetVerticalAxis(){
		return joypadVerticalAxis;
	}

}
