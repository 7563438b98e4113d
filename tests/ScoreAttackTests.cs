/*
 * Score Attack rules. A claim scores the multiplier times the percent of the board claimed, shows
 * and saves the best results, and the round restarts. The multiplier follows the trail length.
 * Saved bests are read back on the next start. The CPU player raises a wind that drives the wind
 * particles, the sound and its own boost.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ScoreAttackTests
{
	[Fact]
	public void aClaimEndsTheRoundWithMultiplierTimesAreaKeptAndSavedAndRestartsAfterTwoSeconds()
	{
		Play.start();
		Play.mode("Score Attack");
		Play.hold("P1", "Vertical", 1);
		// Row 46 is 21 squares above the start at row 25, past the 20 needed for 2x.
		Play.until(() => Play.by("Player1") == 46);
		Assert.Equal("Multiplier 2x", Play.text("score"));
		Play.toStop("P1", "Vertical", 1);
		// 25 squares of 2304 are 1 %, times 2.
		Assert.Equal("Score: 2", Play.text("currscore"));
		Assert.Equal("HiScore: 2", Play.text("hiscore"));
		Assert.Equal("01", Play.text("AreaP1"));
		Assert.False(Play.get<PlayerInput>("Player2").enabled);
		// Play.start points persistentDataPath at a fresh temp folder, so playerprefs.txt holds
		// only this run's values.
		string saved = File.ReadAllText(Path.Combine(Application.persistentDataPath, "playerprefs.txt"));
		Assert.Contains("hiArea=1", saved);
		Assert.Contains("hiScore=2", saved);

		Play.hold("P1", "Vertical", 0);
		Play.frames(101);
		// After 101 frames the player is back at row 25 and the board is free, while the area
		// label and hi score keep their values.
		Assert.Equal(25, Play.by("Player1"));
		Assert.Equal(Play.FREE, Play.owner(13, 40));
		Assert.Equal("01", Play.text("AreaP1"));
		Assert.Equal("HiScore: 2", Play.text("hiscore"));
	}

	[Fact]
	public void theMultiplierStepsEveryTenSquaresAndOnlyRisesUntilTheTrailResets()
	{
		Play.start();
		Play.mode("Score Attack");
		GameLogic logic = Play.get<GameLogic>("Logic");
		Assert.Equal("Multiplier 1x", Play.text("score"));
		// Each ten squares of trail add 0.5, so 10 gives 1.5x and 20 gives 2x. A shorter trail of
		// 5 does not lower it, and only 0 brings it back to 1x.
		logic.setTrail(10);
		Assert.Equal("Multiplier 1.5x", Play.text("score"));
		logic.setTrail(20);
		Assert.Equal("Multiplier 2x", Play.text("score"));
		logic.setTrail(5);
		Assert.Equal("Multiplier 2x", Play.text("score"));
		logic.setTrail(0);
		Assert.Equal("Multiplier 1x", Play.text("score"));
	}

	[Fact]
	public void aNewBestIsSavedALowerScoreIsNotAndTheNextStartShowsTheBest()
	{
		Play.start();
		Play.mode("Score Attack");
		Play.frames(1);
		SceneParameters sp = Play.get<SceneParameters>("Persistence");
		// reportCurrScore shows the latest score and keeps the highest as the hi score, and
		// reportScore keeps the highest area. So 12 is shown while 30 and 9 are kept and saved.
		sp.reportCurrScore(30);
		sp.reportCurrScore(12);
		sp.reportScore(9);
		sp.reportScore(4);
		Assert.Equal("Score: 12", Play.text("currscore"));
		Assert.Equal("HiScore: 30", Play.text("hiscore"));
		Assert.Equal(30, sp.bestHiScore);
		Assert.Equal(9, sp.bestScore);
		string saved = File.ReadAllText(Path.Combine(Application.persistentDataPath, "playerprefs.txt"));
		Assert.Contains("hiScore=30", saved);
		Assert.Contains("hiArea=9", saved);

		// Restarting with the same save folder reads the bests back, and the area label pads 9 to
		// "09".
		Play.start(saves: Application.persistentDataPath);
		Play.mode("Score Attack");
		Play.frames(1);
		Assert.Equal("09", Play.text("AreaP1"));
		Assert.Equal("HiScore: 30", Play.text("hiscore"));
	}

	[Fact]
	public void theCpuRaisesAWindForThreeSecondsThatTurnsTheParticlesAndSounds()
	{
		Play.start();
		Play.mode("Score Attack");
		PlayerInput cpu = Play.get<PlayerInput>("Player2");
		WindLogic wind = Play.get<WindLogic>("Wind");
		// The wind comes at a random moment, so the wait allows up to 5000 frames. The seed fixed
		// in Play.start makes that moment repeat from run to run.
		Play.until(() => cpu.wind != PlayerInput.S, 5000);
		Play.frames(1);
		Assert.Equal(cpu.wind, wind.wind);
		Assert.Equal(1, Play.get<AudioSource>("Wind").plays);
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[30];
		// GetParticles fills all 30, and each one moves at 25 along the wind's direction.
		Assert.Equal(30, Play.get<ParticleSystem>("Wind").GetParticles(particles));
		Vector3 expected = wind.wind == WindLogic.U ? new Vector3(0, 25, 0) : wind.wind == WindLogic.D ? new Vector3(0, -25, 0)
			: wind.wind == WindLogic.L ? new Vector3(-25, 0, 0) : new Vector3(25, 0, 0);
		Assert.All(particles, p => Assert.Equal(expected, p.velocity));
		Assert.True(Play.get<PlayerControl>("Player2").boost);

		// The wind is still set 146 frames after it was first seen and cleared within the next
		// five.
		Play.frames(145);
		Assert.NotEqual(PlayerInput.S, cpu.wind);
		Play.frames(5);
		Assert.Equal(PlayerInput.S, cpu.wind);
	}
}
