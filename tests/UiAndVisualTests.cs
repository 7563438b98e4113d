/*
 * Covers the remaining messages and visuals. These are Persistence's reset and resetScore, the
 * store link, the player mesh, the triangulator, the area label and bar, and the grid bounds. It
 * also checks the sorting-layer component, the player spin, the square fade-in and flip, and the
 * camera zoom on the loser.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class UiAndVisualTests
{
	[Fact]
	public void persistenceResetClearsTheBoardAndResetScoreStartsAFreshRoundAtZero()
	{
		Play.start();
		Play.mode("Score Attack");
		Play.frames(1);
		SceneParameters sp = Play.get<SceneParameters>("Persistence");
		sp.reportCurrScore(14);
		sp.getSquareLogic(20, 20).setCreator(Play.P1CLAIM);
		// reset frees the board and zeroes the shown score, while the hi score keeps 14.
		Assert.True(Engine.send(GameObject.Find("Persistence"), "reset"));
		Assert.Equal(Play.FREE, Play.owner(20, 20));
		Assert.Equal("Score: 0", Play.text("currscore"));
		Assert.Equal("HiScore: 14", Play.text("hiscore"));

		sp.p1score = 3;
		sp.p2score = 2;
		// resetScore zeroes both match scores and has loaded "bk round" by the next frame.
		Engine.send(GameObject.Find("Persistence"), "resetScore");
		Play.frames(1);
		Assert.Equal("bk round", Application.loadedLevelName);
		Assert.Equal(0, sp.p1score + sp.p2score);

		Play.start();
		Play.frames(1);
		Engine.send(GameObject.Find("Menu"), "showBKLink");
		Assert.Equal("Go to Store", Engine.log.Last());
	}

	[Fact]
	public void makePlayerMeshBuildsATwoTriangleRectangle()
	{
		Play.start();
		Play.mode("One on One");
		Play.frames(1);
		Engine.send(GameObject.Find("Player1"), "makePlayerMesh");
		Mesh mesh = Play.get<MeshFilter>("Player1").mesh;
		// The x values -2, -2, 2, 2 give a rectangle. Six indices make two triangles, which
		// between them use all four corners.
		Assert.Equal(new[] { -2f, -2f, 2f, 2f }, mesh.vertices.Select(v => v.x));
		Assert.Equal(6, mesh.triangles.Length);
		Assert.Equal(new[] { 0, 1, 2, 3 }, mesh.triangles.Distinct().OrderBy(i => i));
	}

	[Fact]
	public void triangulatorClipsAConcavePolygonAndGivesNothingUnderThreePoints()
	{
		Vector2[] arrow = { new Vector2(0, 0), new Vector2(4, 0), new Vector2(4, 4), new Vector2(2, 1), new Vector2(0, 4) };
		int[] triangles = new Triangulator(arrow).Triangulate();
		// Five points clip into three triangles, nine indices.
		Assert.Equal(9, triangles.Length);
		// No triangle may span the notch: the reflex corner 3 with both its outer neighbours' far side.
		for (int t = 0; t < 9; t += 3)
			Assert.False(triangles.Skip(t).Take(3).OrderBy(i => i).SequenceEqual(new[] { 0, 2, 4 }));
		// Fewer than three points give an empty array.
		Assert.Empty(new Triangulator(new[] { new Vector2(0, 0), new Vector2(1, 1) }).Triangulate());
	}

	[Fact]
	public void areaLabelHasTwoDigitsTheBarStopsAtFiftyAndTheGridEndsAtItsEdges()
	{
		Play.start();
		Play.mode("One on One");
		Play.frames(1);
		AreaTracker area = Play.get<AreaTracker>("AreaP2");
		area.reportScore(7);
		Assert.Equal("07", Play.text("AreaP2"));
		area.reportScore(12);
		Assert.Equal("12", Play.text("AreaP2"));
		// setPercentage(80) is capped at 50.
		area.setPercentage(80);
		Assert.Equal(50, area.percentage);
		Assert.Equal(new Vector3(-49, 0, 0), area.lineh1.GetComponent<LineRenderer>().positions[1]);
		SceneParameters sp = Play.get<SceneParameters>("Persistence");
		// Off the grid, at -1 or 52, gives null, while (51, 51) still gives a square.
		Assert.Null(sp.getSquareLogic(-1, 3));
		Assert.Null(sp.getSquareLogic(3, 52));
		Assert.NotNull(sp.getSquareLogic(51, 51));
	}

	[Fact]
	public void cameraSpinsSortingFadeInFlipAndLoserZoom()
	{
		Play.start();
		Play.mode("One on One");
		Assert.Equal(70, Play.get<Camera>("MainCamera").orthographicSize);
		// The component is added after the scene woke. Its fields are set before the two frames,
		// after which the LineRenderer carries them.
		SetSortingLayer sorting = GameObject.Find("Player1").AddComponent<SetSortingLayer>();
		sorting.sortingLayerName = "Players";
		sorting.sortingOrder = 3;
		Play.frames(2);
		Assert.Equal("Players", Play.get<LineRenderer>("Player1").sortingLayerName);
		Assert.Equal(3, Play.get<LineRenderer>("Player1").sortingOrder);

		// 250 degrees a second about -z: 5 degrees a frame.
		Quaternion spin = GameObject.Find("Player2").transform.rotation;
		Play.frames(1);
		Quaternion after = GameObject.Find("Player2").transform.rotation;
		// A turn by angle a about z puts sin(a/2) in the quaternion's z, negative about -z. So 5
		// degrees a frame shows as a change of -2.5 degrees in asin(z).
		Assert.Equal(-2.5 * System.Math.PI / 180, System.Math.Asin(after.z) - System.Math.Asin(spin.z), 4);

		SquareLogic square = Play.get<SceneParameters>("Persistence").getSquareLogic(10, 10);
		// delayedActivate(3) fades the square in: alpha is 0.5 after 26 frames and 0.8 after 126.
		square.delayedActivate(3);
		Play.frames(26);
		Assert.Equal(0.5f, square.GetComponent<SpriteRenderer>().color.a, 2);
		Play.frames(100);
		Assert.Equal(0.8f, square.GetComponent<SpriteRenderer>().color.a, 2);
		// setRotation(1) turns the square. It is still turning after 50 frames and back at
		// identity after 110.
		square.setRotation(1);
		Play.frames(50);
		Assert.NotEqual(0, square.getRotation());
		Play.frames(60);
		Assert.Equal(0, square.getRotation());
		Assert.Equal(Quaternion.identity, square.transform.rotation);

		// Player 2 loses on area: the camera closes in on it.
		Play.get<GameLogic>("Logic").reportP1Area(1200);
		Play.frames(30);
		Transform cam = GameObject.Find("MainCamera").transform;
		Assert.True(Play.get<Camera>("MainCamera").orthographicSize < 70 / 1.1f);
		Assert.True(cam.position.x > 5 && cam.position.x < 26);
	}
}
