/*
 * Checks the layered music and the objects that outlive a scene load. Layer volumes follow the
 * trail and the claimed area, and M pauses all audio. Escape goes back to the menu and drops the
 * mode's kept objects. A restart after a win keeps Persistence and the music without making
 * copies.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MusicAndKeptTests
{
	/// <summary>
	/// Counts every scene object with the name, so a duplicate left by a reload shows as a count
	/// above one.
	/// </summary>
	static int count(string name) { return Engine.scene.Count(o => o.name == name); }

	[Fact]
	public void layersFadeInWithTheTrailMPausesAudioAndEscapeLeavesForTheMenuAndAFreshMode()
	{
		Play.start();
		Play.mode("Score Attack");
		Play.hold("P1", "Vertical", 1);
		// Holding up until row 46 lays a trail, which brings BGM2 in while BGM3 stays silent.
		Play.until(() => Play.by("Player1") == 46);
		Assert.False(Play.get<AudioSource>("BGM2").mute);
		Assert.True(Play.get<AudioSource>("BGM2").volume > 0);
		Assert.Equal(0, Play.get<AudioSource>("BGM3").volume);

		Input.pressKey(KeyCode.M);
		Play.frames(1);
		Assert.True(AudioListener.pause);
		Assert.Equal(0, AudioListener.volume);

		Input.pressKey(KeyCode.Escape);
		Play.frames(1);
		Assert.Equal("menu", Application.loadedLevelName);
		// After Escape the mode's kept Persistence and BGM2 are gone, and exactly one MenuMusic
		// exists.
		Assert.Null(GameObject.Find("Persistence"));
		Assert.Null(GameObject.Find("BGM2"));
		Assert.Equal(1, count("MenuMusic"));

		Play.mode("One on One");
		// A fresh One on One after Score Attack gets a new Persistence with scoreAttack false, a
		// single BGM and the layers back at zero.
		Assert.False(Play.get<SceneParameters>("Persistence").scoreAttack);
		Assert.Equal(1, count("BGM"));
		Assert.Equal(0, Play.get<AudioSource>("BGM2").volume);
	}

	[Fact]
	public void areaFadesTheLayersInUnlessPersistenceIsMuted()
	{
		Play.start();
		Play.mode("One on One");
		Play.frames(1);
		// Area goes to Logic directly. 700 from player 1 brings in BGM2, then 700 from player 2
		// brings in BGM3.
		Play.get<GameLogic>("Logic").reportP1Area(700);
		Play.frames(20);
		Assert.True(Play.get<AudioSource>("BGM2").volume > 0);
		Assert.Equal(0, Play.get<AudioSource>("BGM3").volume);
		Play.get<GameLogic>("Logic").reportP2Area(700);
		Play.frames(20);
		Assert.True(Play.get<AudioSource>("BGM3").volume > 0);
		// A later claim, once the layer has faded in, fades it in again from silence.
		Play.frames(300);
		Assert.True(Play.get<AudioSource>("BGM2").volume > 0.6f);
		// Even a one-square claim by player 2 drops BGM2 to near silence within one frame,
		// restarting its fade.
		Play.get<GameLogic>("Logic").reportP2Area(1);
		Play.frames(1);
		Assert.True(Play.get<AudioSource>("BGM2").volume < 0.01f);

		Play.start();
		Play.mode("One on One");
		Play.frames(1);
		// With Persistence muted, an even larger report leaves both layers at zero.
		Engine.send(GameObject.Find("Persistence"), "mute");
		Play.get<GameLogic>("Logic").reportP1Area(1500);
		Play.frames(20);
		Assert.Equal(0, Play.get<AudioSource>("BGM2").volume);
		Assert.Equal(0, Play.get<AudioSource>("BGM3").volume);
	}

	[Fact]
	public void persistenceAndMusicSurviveARestartWithoutDuplicates()
	{
		Play.start();
		Play.mode("One on One");
		GameObject persistence = GameObject.Find("Persistence"), bgm = GameObject.Find("BGM");
		Play.frames(1);
		GameLogic logic = Play.get<GameLogic>("Logic");
		logic.reportCollisionWinP2();
		// After player 2's collision win, 201 frames pass and Logic is a new instance. Persistence
		// and BGM are the same instances, and p2score carries over.
		Play.frames(201);
		Assert.NotSame(logic, Play.get<GameLogic>("Logic"));
		Assert.Same(persistence, GameObject.Find("Persistence"));
		Assert.Same(bgm, GameObject.Find("BGM"));
		foreach (string name in new[] { "Persistence", "BGM", "BGM2", "BGM3" })
			Assert.Equal(1, count(name));
		Assert.Equal(1, Play.get<SceneParameters>("Persistence").p2score);
	}
}
