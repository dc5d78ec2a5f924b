/*
 * Places a UI element at a touch point, converting screen coordinates into its parent rectangle's
 * local space. The element hides itself at Start and is positioned only when updatePosition is
 * called.
 */
using System;
using UnityEngine;

[Serializable]
public class TouchPadActionButtonController : MonoBehaviour {

	RectTransform rectT;

	public virtual void Start() {
		rectT = (RectTransform)GetComponent( typeof(RectTransform) ) ;
		gameObject.SetActive(false);
	}

	public virtual void updatePosition() {
		if(Input.touches.Length > 0) {
		RectTransform parentrectT = (RectTransform)transform.parent.GetComponent(typeof(RectTransform));
		Vector2 localPosition;
		Vector2 touchPosition = getTouchPosition();
		// A null camera treats the point as plain screen space for the conversion.
		RectTransformUtility.ScreenPointToLocalPointInRectangle(parentrectT , touchPosition , null, out localPosition );
		rectT.anchoredPosition = localPosition;
		print(localPosition);
		}
	}

	/// <summary>
	/// Prefers a touch that began this frame and otherwise uses the last one. Callers must ensure
	/// at least one touch exists, as updatePosition does.
	/// </summary>
	public virtual Vector2 getTouchPosition() {
		int i = 0;
		while(i < Input.touches.Length) {
			Touch t = Input.touches[i];
			if(t.phase == TouchPhase.Began) {
				return Input.touches[i].position;
			}
			i++;
		}
		return Input.touches[Input.touches.Length-1].position;
	}
}
