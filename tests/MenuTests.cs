/*
 * Drives the menu scene through Play. The first test checks the buttons, the tip label and the
 * scatter lines, then where each button leads. The second checks that Escape quits.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void menuShowsATipTheButtonsAndScatterLinesAndItsButtonsLoadTheModes()
	{
		Play.start();
		Play.frames(30);
		Assert.Equal(new[] { "Score Attack", "One on One", "Settings" }, GUI.buttons);
		Assert.Single(GUI.labels);
		Assert.NotEqual("Tip here", GUI.labels[0]);
		Assert.Contains(Engine.scene, o => o.name == "line(Clone)" && o.GetComponent<LineRenderer>().enabled);
		// Past ten segments a scatter line drops every one of them.
		FieldInfo lines = typeof(ScatterLogic).GetField("lines", BindingFlags.Instance | BindingFlags.NonPublic);
		ScatterLogic scatter = Engine.scene.First(o => o.name == "scatterer(Clone)").GetComponent<ScatterLogic>();
		// Play.until asserts its condition when it returns, so a list that never reaches ten
		// within 800 frames fails here. The second wait only sees the count change, and
		// Assert.Empty then shows the list was cleared rather than trimmed by one.
		Play.until(() => ((ArrayList)lines.GetValue(scatter)).Count == 10);
		Play.until(() => ((ArrayList)lines.GetValue(scatter)).Count != 10);
		Assert.Empty((ArrayList)lines.GetValue(scatter));

		GUI.click("Settings");
		Play.frames(1);
		// Settings leaves only a log line naming it, and the level stays "menu".
		Assert.Contains(Engine.log, l => l.Contains("'Settings'"));
		Assert.Equal("menu", Application.loadedLevelName);

		GUI.click("Score Attack");
		Play.frames(1);
		Assert.Equal("scoreattack", Application.loadedLevelName);
		// The menu music object is gone once a mode has loaded, so it is not kept across that
		// load.
		Assert.Null(GameObject.Find("MenuMusic"));

		// Play.start resets the engine, so the second mode begins from a fresh menu.
		Play.start();
		Play.mode("One on One");
		Assert.Equal("bk round", Application.loadedLevelName);
		Assert.Null(GameObject.Find("MenuMusic"));
	}

	[Fact]
	public void escapeInTheMenuQuits()
	{
		Play.start();
		Play.frames(1);
		Input.pressKey(KeyCode.Escape);
		Play.frames(1);
		Assert.True(Application.quitting);
	}
}
