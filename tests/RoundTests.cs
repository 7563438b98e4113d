using UnityEngine;
using Xunit;

public class RoundTests
{
	[Fact]
	public void claimingHalfTheBoardWinsZoomsOnTheLoserStopsTheMusicAndRestarts()
	{
		Play.start();
		Play.mode("One on One");
		// A line to the top wall claims only itself: the opponent reaches both sides.
		Play.toStop("P1", "Vertical", 1);
		Assert.Equal(Play.P1CLAIM, Play.owner(13, 40));
		Assert.Equal(Play.FREE, Play.owner(5, 40));
		Assert.True(Play.get<AreaTracker>("AreaP1").percentage > 0);

		// Down beside it and right across the board below player 2 cuts it off from the rest.
		Play.hold("P1", "Vertical", -1);
		Play.until(() => Play.by("Player1") == 20);
		Play.toStop("P1", "Horizontal", 1);
		Assert.Equal(50, Play.get<AreaTracker>("AreaP1").percentage);
		Assert.Equal(Play.P1CLAIM, Play.owner(10, 10));
		Assert.Equal(Play.FREE, Play.owner(40, 40));
		Assert.Equal(1, Play.get<SceneParameters>("Persistence").p1score);
		Assert.True(Play.get<AudioSource>("BGM").mute);
		Play.frames(10);
		Assert.True(Play.get<Camera>("MainCamera").orthographicSize < 70);

		Play.hold("P1", "Horizontal", 0);
		Play.frames(200);
		Assert.Equal(Play.FREE, Play.owner(10, 10));
		Assert.Equal(13, Play.bx("Player1"));
		Assert.Equal(1, Play.get<SceneParameters>("Persistence").p1score);
	}
}
