/*
 * Plays One on One rounds through held axes and checks how each one ends: a claim of half the
 * board, running into the opponent's trail or one's own, closing a pocket on oneself, and
 * boosting. The last test sets trail squares by hand and calls fillSquares to see which side is
 * claimed. Play.toStop and Play.until assert, so a player that never stops, or a condition that
 * never holds within the frame limit, fails at that call.
 */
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
		// The square at (13, 40) on the path up is claimed, while (5, 40) to its left stays free.
		Assert.Equal(Play.P1CLAIM, Play.owner(13, 40));
		Assert.Equal(Play.FREE, Play.owner(5, 40));
		Assert.True(Play.get<AreaTracker>("AreaP1").percentage > 0);

		// Down beside it and right across the board below player 2 cuts it off from the rest.
		Play.hold("P1", "Vertical", -1);
		// Going down to row 20 and then right to the wall closes the lower side off from player 2.
		Play.until(() => Play.by("Player1") == 20);
		Play.toStop("P1", "Horizontal", 1);
		Assert.Equal(50, Play.get<AreaTracker>("AreaP1").percentage);
		Assert.Equal(Play.P1CLAIM, Play.owner(10, 10));
		Assert.Equal(Play.FREE, Play.owner(40, 40));
		Assert.Equal(1, Play.get<SceneParameters>("Persistence").p1score);
		// The win mutes BGM, and within ten frames the camera's size drops below 70, its size when
		// the round began.
		Assert.True(Play.get<AudioSource>("BGM").mute);
		Play.frames(10);
		Assert.True(Play.get<Camera>("MainCamera").orthographicSize < 70);

		Play.hold("P1", "Horizontal", 0);
		// The input is released first so the player does not set off again after the restart. 200
		// frames later the board is free, Player1 is back at column 13 and the score is kept.
		Play.frames(200);
		Assert.Equal(Play.FREE, Play.owner(10, 10));
		Assert.Equal(13, Play.bx("Player1"));
		Assert.Equal(1, Play.get<SceneParameters>("Persistence").p1score);
	}

	[Fact]
	public void hittingTheOpponentsTrailWinsFreezesEveryoneAndRestarts()
	{
		Play.start();
		Play.mode("One on One");
		Play.hold("P1", "Horizontal", 1);
		Play.frames(100);
		Play.hold("P2", "Vertical", 1);
		// Player 1 has driven right for 100 frames before player 2 goes up. The point goes to
		// player 1, and (38, 25) holds player 2's trail.
		Play.until(() => Play.get<SceneParameters>("Persistence").p1score == 1, 300);
		Assert.Equal(0, Play.get<SceneParameters>("Persistence").p2score);
		Assert.Equal(Play.P2TRAIL, Play.owner(38, 25));
		// Both inputs are disabled and Player2 spins fast until the restart 201 frames later,
		// which re-enables input and frees the trail.
		Assert.False(Play.get<PlayerInput>("Player1").enabled);
		Assert.False(Play.get<PlayerInput>("Player2").enabled);
		Assert.True(Play.get<PlayerAnimation3>("Player2").fastspin);

		Play.hold("P1", "Horizontal", 0);
		Play.hold("P2", "Vertical", 0);
		Play.frames(201);
		Assert.True(Play.get<PlayerInput>("Player1").enabled);
		Assert.Equal(Play.FREE, Play.owner(38, 30));
	}

	[Fact]
	public void hittingYourOwnTrailLoses()
	{
		Play.start();
		Play.mode("One on One");
		Play.hold("P1", "Horizontal", 1);
		// The four legs go right to column 16, up to row 28, left to 14 and down, which brings the
		// player back onto its own trail at (14, 25). Player 2 scores within 100 frames.
		Play.until(() => Play.bx("Player1") == 16);
		Play.hold("P1", "Vertical", 1);
		Play.until(() => Play.by("Player1") == 28);
		Play.hold("P1", "Horizontal", -1);
		Play.until(() => Play.bx("Player1") == 14);
		Play.hold("P1", "Vertical", -1);
		Play.until(() => Play.get<SceneParameters>("Persistence").p2score == 1, 100);
		Assert.Equal(0, Play.get<SceneParameters>("Persistence").p1score);
		Assert.Equal(Play.P1TRAIL, Play.owner(14, 25));
	}

	[Fact]
	public void closingALoopWithNoFreeSquareLeftBesideYouIsALoss()
	{
		Play.start();
		Play.mode("One on One");
		// Starts by running left into the wall.
		Play.toStop("P1", "Horizontal", -1);
		// Down the wall, then right, up and back left under the claimed row: a pocket closes on the player.
		Play.hold("P1", "Vertical", -1);
		Play.until(() => Play.by("Player1") == 10);
		Play.hold("P1", "Horizontal", 1);
		Play.until(() => Play.bx("Player1") == 20);
		Play.hold("P1", "Vertical", 1);
		Play.until(() => Play.by("Player1") == 23);
		Play.toStop("P1", "Horizontal", -1);
		// The loss is logged as TRAPPED. The pocket is still claimed for player 1 at (10, 15),
		// while (10, 5) below it stays free.
		Assert.Contains("TRAPPED", Engine.log);
		Assert.Equal(1, Play.get<SceneParameters>("Persistence").p2score);
		Assert.Equal(Play.P1CLAIM, Play.owner(10, 15));
		Assert.Equal(Play.FREE, Play.owner(10, 5));
	}

	[Fact]
	public void boostDoublesSpeedDropsTheTrailClaimsNothingAndSoundsWhileOn()
	{
		Play.start();
		Play.mode("One on One");
		Play.hold("P1", "Horizontal", 1);
		Play.frames(40);
		Assert.Equal(Play.P1TRAIL, Play.owner(14, 25));
		Input.setButton("P1 Boost", true);
		Play.frames(8);
		Input.setButton("P1 Boost", false);
		// x is read after the button is released. The next 8 frames still cover 4 units, and boost
		// stays true.
		float x = GameObject.Find("Player1").transform.position.x;
		Play.frames(8);
		Assert.Equal(4f, GameObject.Find("Player1").transform.position.x - x);
		Assert.True(Play.get<PlayerControl>("Player1").boost);
		Assert.False(Play.get<AudioSource>("Boosting").mute);
		Assert.True(Play.get<ParticleSystem>("Player1").isPlaying);
		// Boosting clears the trail already laid, so (14, 25) is free again.
		Assert.Equal(Play.FREE, Play.owner(14, 25));

		// Stopping at the wall ends the boost: the sound mutes and the particles stop. With no
		// trail, nothing is claimed and the area stays 0.
		Play.toStop("P1", "Horizontal", 1);
		Assert.True(Play.get<AudioSource>("Boosting").mute);
		Assert.False(Play.get<ParticleSystem>("Player1").isPlaying);
		Assert.Equal(Play.FREE, Play.owner(30, 25));
		Assert.Equal(0, Play.get<AreaTracker>("AreaP1").percentage);
	}

	[Fact]
	public void theFillClaimsWhatTheOpponentCannotReachAndLeaksThroughDiagonalGaps()
	{
		Play.start();
		Play.mode("One on One");
		Play.frames(1);
		SceneParameters sp = Play.get<SceneParameters>("Persistence");
		// A diagonal line of trail from corner to corner: the fill passes its corners.
		for (int k = 2; k < 50; k++)
			sp.getSquareLogic(k, k).setCreator(Play.P1TRAIL);
		// fillSquares runs directly on the hand-made trail, with no frame in between.
		Play.get<PlayerControl>("Player1").fillSquares();
		Assert.Equal(Play.FREE, Play.owner(10, 40));
		// The trail squares themselves, such as (20, 20), become claimed. (10, 40) above the line
		// stays free because the opponent reaches it through the corner gaps.
		Assert.Equal(Play.P1CLAIM, Play.owner(20, 20));

		// A stair that closes the corners leaves the side above it out of player 2's reach.
		for (int k = 2; k < 49; k++)
			sp.getSquareLogic(k + 1, k).setCreator(Play.P1TRAIL);
		Play.get<PlayerControl>("Player1").fillSquares();
		// Adding (k + 1, k) beside each diagonal square closes those gaps. The side holding (10,
		// 40) is then claimed, while (40, 10) on the other side stays free.
		Assert.Equal(Play.P1CLAIM, Play.owner(10, 40));
		Assert.Equal(Play.FREE, Play.owner(40, 10));
	}
}
