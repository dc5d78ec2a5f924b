/*
 * Covers the practice-scene scripts: TizenIdsMapping's lookup between store product ids and item
 * ids in both directions, the tutorial texts and the dash key name, the sea easing toward the
 * boat, an arrow-key shuriken, and a soccer player and ball on 3D rigidbodies.
 */
using UnityEngine;
using Xunit;

public class PracticeTests : Game
{
	[Fact]
	public void StoreIdsMapBothWays()
	{
		Run("frames 1");
		var ids = TizenIdsMapping.instance;
		Assert.Equal("000000596045", ids.getItemIdFromProductId("com.valmeria.epic.unlockminotaurus"));
		Assert.Equal("com.valmeria.epic.unlockzius", ids.getProductIdFromItemId("000000596046"));
		// An unknown item id is expected to give an empty string rather than null or an exception.
		Assert.Equal("", ids.getProductIdFromItemId("000000000000"));
	}

	[Fact]
	public void TutorialSetsItsTextsAndNamesTheDashKey()
	{
		// The p1dash pref is set before the first frame, so the tutorial reads it during start-up
		// and quotes it in its bottom-right text.
		Run("pref p1dash K", "frames 1");
		Assert.StartsWith("TOUCH JOYSTICK", Get<UnityEngine.UI.Text>("LeftText").text);
		Assert.StartsWith("TAP PAUSE", Get<UnityEngine.UI.Text>("RightText").text);
		Assert.Equal("'K' TO BLADE DASH", Get<TutorialDummiesController>("Tutorial").getBottomRightText());
	}

	[Fact]
	public void SeaEasesTowardTheBoat()
	{
		Run("frames 1");
		// After one frame the sea is expected at exactly (0.1, 0, 0.05).
		Assert.Equal(new Vector3(0.1f, 0, 0.05f), Obj("Sea").transform.position);
	}

	[Fact]
	public void ShurikenIsPutBackAndThrownByArrow()
	{
		var body = Get<Rigidbody>("Shuriken");
		// Two UpArrow steps throw the shuriken forward at (0,0,5) spinning about y. RightArrow
		// first puts it back at (0,5,0) and then adds x velocity 2; LeftArrow gives -2.
		Run("key UpArrow 2");
		Assert.Equal(new Vector3(0, 0, 5), body.velocity);
		Assert.Equal(new Vector3(0, 5, 0), body.angularVelocity);
		Run("key RightArrow");
		Assert.Equal(new Vector3(0, 5, 0), Obj("Shuriken").transform.position);
		Assert.Equal(new Vector3(2, 0, 5), body.velocity);
		Run("key LeftArrow");
		Assert.Equal(-2, body.velocity.x, 4);
	}

	[Fact]
	public void SoccerPlayerWalksTurnsTakesAndKicksTheBall()
	{
		var player = Obj("SoccerPlayer").transform;
		// Six UpArrow steps walk the player 1 unit along z, and ten RightArrow steps turn its
		// forward past 0.5 in x. Touching the ball attaches it through BallJoint, and Space
		// releases it forward and upward.
		Run("key UpArrow 6");
		Assert.Equal(1, player.position.z, 4);
		Run("key RightArrow 10");
		Assert.True(player.TransformDirection(Vector3.forward).x > 0.5f);
		Run("hit SoccerPlayer Ball");
		Assert.True(Get<SoccerPlayer>("SoccerPlayer").hasBall && Obj("BallJoint").activeSelf);
		Assert.Equal(Obj("BallJoint").transform.position, Obj("Ball").transform.position);
		Run("key Space");
		var ball = Get<Rigidbody>("Ball");
		Assert.False(Obj("BallJoint").activeSelf);
		Assert.True(ball.velocity.y > 0 && ball.velocity.x > 0);
	}

	[Fact]
	public void BallFollowsAPlayerBouncesOffWallsAndIsPutBack()
	{
		var ball = Get<Rigidbody>("Ball");
		Run("frames 1", "set SoccerPlayer Transform.position 10,0,0", "send Ball PlayerMode SoccerPlayer", "frames 1");
		Assert.True(ball.velocity.x > 0);
		// The wall bounce is expected to cut z velocity by more than 10. RepositionBall puts the
		// ball back at the origin with its kicked velocity restored.
		Run("send Ball PlayerMode 0,0,0", "send Ball Kick 0,0,0", "frames 1");
		var velocity = ball.velocity;
		Run("hit Ball SoccerWall");
		Assert.True(ball.velocity.z < velocity.z - 10);
		Run("frames 5", "send Ball RepositionBall");
		Assert.Equal(Vector3.zero, Obj("Ball").transform.position);
		Assert.Equal(velocity, ball.velocity);
	}
}
