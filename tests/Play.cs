using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as a new process would (fresh statics, a fresh save folder unless one is
/// given, a fixed random seed) with example's scenes, and plays it as a player would.
/// </summary>
static class Play
{
	public static void start(bool android = false, string saves = null)
	{
		Engine.reset();
		SceneParameters.created = preserve1.created = preserve2.created = preserve3.created = menupreserve.created = false;
		UnityEngine.Random.seed = 3;
		Application.persistentDataPath = saves ?? Path.Combine(Path.GetTempPath(), "grid-tests-" + Guid.NewGuid());
		Scenes.register(android);
		Engine.load("menu");
	}

	// From the menu into a mode, by its button.
	public static void mode(string caption)
	{
		frames(1);
		GUI.click(caption);
		frames(2);
	}

	public static void frames(int n)
	{
		for (int i = 0; i < n; i++)
			Engine.frame();
	}

	// Runs frames until the condition holds, at most max.
	public static void until(Func<bool> done, int max = 800)
	{
		for (int i = 0; i < max && !done(); i++)
			Engine.frame();
		Assert.True(done());
	}

	public static T get<T>(string name) where T : class
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static string text(string name) { return get<TextMesh>(name).text; }

	public static int owner(int x, int y) { return get<SceneParameters>("Persistence").getSquareLogic(x, y).getCreator(); }

	public static int bx(string player) { return Program.box(GameObject.Find(player).transform.position.x); }
	public static int by(string player) { return Program.box(GameObject.Find(player).transform.position.y); }

	// Holds one direction for a player ("P1" or "P2"), the other axis released.
	public static void hold(string player, string axis, float value)
	{
		Input.setAxis(player + " Horizontal", 0);
		Input.setAxis(player + " Vertical", 0);
		Input.setAxis(player + " " + axis, value);
	}

	// Holds a direction until the player has stopped against something.
	public static void toStop(string player, string axis, float value)
	{
		hold(player, axis, value);
		frames(3);
		PlayerControl pc = get<PlayerControl>(player == "P1" ? "Player1" : "Player2");
		until(() => pc.lastPressed == PlayerControl.S, 900);
	}

	public const int P1CLAIM = 95, P2CLAIM = 133, P1TRAIL = 55, P2TRAIL = 77, FREE = 1;
}
