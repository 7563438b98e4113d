/*
 * Checks touch input. On Android each player steers with a finger on its own half of the screen,
 * and another finger on player 1's half boosts player 1. The second test follows one finger
 * through each touch phase.
 */
using UnityEngine;
using Xunit;

public class TouchTests
{
	[Fact]
	public void fingersSteerEachPlayerFromItsHalfOfTheScreenAndASecondFingerBoosts()
	{
		Play.start(android: true);
		Play.mode("One on One");
		Assert.Equal(110, Play.get<Camera>("MainCamera").orthographicSize);
		// Player 1 from the upper half, a swipe mostly to the right; player 2 from the lower half, up.
		Input.putFinger(0, new Vector2(100, 600));
		Input.putFinger(1, new Vector2(200, 200));
		Play.frames(1);
		Input.putFinger(0, new Vector2(130, 590));
		Input.putFinger(1, new Vector2(195, 240));
		Play.frames(30);
		Assert.True(Play.bx("Player1") > 13);
		Assert.Equal(25, Play.by("Player1"));
		Assert.True(Play.by("Player2") > 25);
		Assert.Equal(38, Play.bx("Player2"));
		Assert.False(Play.get<PlayerControl>("Player1").boost);

		// A further finger at y 700, in player 1's half, boosts player 1 but not player 2.
		Input.putFinger(2, new Vector2(300, 700));
		Play.frames(2);
		Assert.True(Play.get<PlayerControl>("Player1").boost);
		Assert.False(Play.get<PlayerControl>("Player2").boost);
	}

	[Fact]
	public void touchesBeginMoveStayAndEndForOneFrame()
	{
		Play.start();
		Play.frames(1);
		Input.putFinger(4, new Vector2(10, 10));
		Play.frames(1);
		Assert.Equal(TouchPhase.Began, Touches.GetTouch(0).phase);
		Input.putFinger(4, new Vector2(20, 10));
		Play.frames(1);
		Assert.Equal(TouchPhase.Moved, Touches.GetTouch(0).phase);
		Play.frames(1);
		Assert.Equal(TouchPhase.Stationary, Touches.GetTouch(0).phase);
		Input.liftFinger(4);
		// Ended shows on the second frame after the lift, at the finger's last position, and the
		// touch is gone one frame later.
		Play.frames(2);
		Assert.Equal(TouchPhase.Ended, Touches.GetTouch(0).phase);
		Assert.Equal(new Vector2(20, 10), Touches.GetTouch(0).position);
		Play.frames(1);
		Assert.Equal(0, Touches.touchCount);
	}
}
