/*
 * Drives scripted touch input through the Game base class's Run commands and checks how the touch
 * controls react: the joystick and action button, the pad button and the swipe trail. Each test
 * feeds touches, advances frames, then reads object positions, renderer state and TouchControls
 * values.
 */
using UnityEngine;
using Xunit;

public class TouchTests : Game
{
	[Fact]
	public void JoystickAndActionButtonFollowTheirQuarters()
	{
		Run("touch 0 Began 100 100", "touch 1 Began 1000 100", "touch 2 Began 100 500", "frames 1");
		Assert.Equal(new Vector3(-270, -130, 0), Obj("Joypad").transform.position);
		Assert.Equal(new Vector3(180, -130, 0), Obj("ActionButton").transform.position);
		Assert.True(Get<SpriteRenderer>("Joypad").enabled && Get<SpriteRenderer>("ActionButton").enabled);
		Assert.True(TouchControls.GetActionButton());
		// The second read is expected to be false, so a press counts only once.
		Assert.False(TouchControls.GetActionButton());
		Run("touch 0 Moved 120 90", "frames 1");
		// The 20-pixel drag right and 10-pixel drop give 10/17 and -5/17, the same ratio per pixel
		// on both axes.
		Assert.Equal(10 / 17f, TouchControls.GetHorizontalAxis(), 4);
		Assert.Equal(-5 / 17f, TouchControls.GetVerticalAxis(), 4);
		// The knob moves half the touch delta: 20 becomes 10, -10 becomes -5.
		Assert.Equal(new Vector3(-260, -135, 0), Obj("Knob").transform.position);
		Run("touch 0 Moved 300 100", "frames 1");
		// A 200-pixel drag is expected to cap the axis at 1.
		Assert.Equal(1, TouchControls.GetHorizontalAxis(), 4);
		Run("touch 0 Ended 300 100", "frames 1");
		Assert.Equal(0, TouchControls.GetHorizontalAxis());
		Assert.False(Get<SpriteRenderer>("Joypad").enabled);
	}

	[Fact]
	public void TouchPadButtonHidesThenMovesToTheTouch()
	{
		Run("frames 1");
		Assert.False(Obj("PadButton").activeSelf);
		var rect = Get<RectTransform>("PadButton");
		Run("touch 0 Moved 700 50", "touch 1 Began 900 100", "frames 1", "send PadButton updatePosition");
		Assert.Equal(new Vector2(260, 100), rect.anchoredPosition);
		Run("touch 0 Moved 700 50", "touch 1 Moved 800 60", "frames 1", "send PadButton updatePosition");
		// Moving touch 1 left by 100 and down by 40 shifts the button by the same amount.
		Assert.Equal(new Vector2(160, 60), rect.anchoredPosition);
	}

	[Fact]
	public void SwipeTrailGrowsWhileTheRightHalfIsTouched()
	{
		var line = Get<LineRenderer>("Swipe");
		Run("touch 0 Stationary 100 400", "frames 1");
		// A touch on the left half adds no points.
		Assert.Empty(line.points);
		for (int i = 0; i < 3; i++) Run("touch 0 Stationary 1000 400", "frames 1");
		// Each right-half frame adds one point.
		Assert.Equal(new[] { new Vector3(180, 20, -9), new Vector3(180, 20, -9), new Vector3(180, 20, -9) }, line.points);
		Run("touch 0 Ended 1000 400", "frames 1");
		Assert.Empty(line.points);
	}
}
