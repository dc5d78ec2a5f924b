/*
 * Enumerations for the input mode, the direction a swipe is read as, and whether swipes resolve to
 * eight or four directions.
 */
using System;
using UnityEngine;

[Serializable]
public enum InputType {
	Float,
	Fixed,
	Swipe,
}

[Serializable]
public enum SWIPE_DIRECTION {
	SD_UP,
	SD_DOWN,
	SD_LEFT,
	SD_RIGHT,
	SD_UP_RIGHT,
	SD_DOWN_RIGHT,
	SD_DOWN_LEFT,
	SD_UP_LEFT,
	SD_TOUCH,
}

[Serializable]
public enum SWIPE_TYPE {
	ST_8_DIRECTION,
	ST_4_DIRECTION,
}
