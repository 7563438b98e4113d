/*
 * Builds each scene in code when the engine loads it. register makes three prefabs once, keeps
 * them in static fields with the android flag, and registers the builders by name; menu and round
 * then create fresh objects that point at those prefabs. The two round scenes share one builder,
 * whose scoreAttack flag sets the players' input modes, a single-player flag and an extra wind
 * object.
 */
using UnityEngine;

/// <summary>
/// Builds the game's scenes in code, with the objects, names and field values that the scripts look
/// up, as the engine's scene files would hold them, and registers them with the engine.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Shared by every scene build, so register must run before any scene is loaded.
	/// </summary>
	static Transform fillSquare, line, scatterer;
	static bool android;

	public static void register(bool onAndroid)
	{
		android = onAndroid;
		GameObject square = Engine.prefab("fillSquare");
		square.AddComponent<SpriteRenderer>().enabled = false;
		square.AddComponent<SquareLogic>();
		fillSquare = square.transform;
		line = Engine.prefab("line").transform;
		line.gameObject.AddComponent<LineRenderer>();
		GameObject scatter = Engine.prefab("scatterer");
		scatter.AddComponent<ScatterLogic>().line = line;
		scatterer = scatter.transform;
		Engine.registerScene("menu", menu);
		// bk round and scoreattack differ only in the flag passed to round.
		Engine.registerScene("bk round", () => round(false));
		Engine.registerScene("scoreattack", () => round(true));
	}

	static void mainCamera()
	{
		GameObject cam = new GameObject("MainCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>().orthographicSize = 100;
		// 1 on android, else 0, the same coding given to GameLogic.platform below.
		cam.AddComponent<CameraPosition>().platform = android ? 1 : 0;
		cam.AddComponent<TouchHandler>();
	}

	static void menu()
	{
		mainCamera();
		// menupreserve keeps this music object across loads when it is the first one created.
		audio("MenuMusic").AddComponent<menupreserve>();
		new GameObject("Menu").AddComponent<Menu>().scatterer = scatterer;
	}

	static GameObject audio(string name)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<AudioSource>();
		return go;
	}

	static void round(bool scoreAttack)
	{
		mainCamera();
		audio("BGM").AddComponent<preserve1>();
		GameObject bgm2 = audio("BGM2");
		bgm2.AddComponent<MusicFadeIn>();
		bgm2.AddComponent<preserve2>();
		GameObject bgm3 = audio("BGM3");
		bgm3.AddComponent<MusicFadeIn>();
		bgm3.AddComponent<preserve3>();
		audio("SFX");
		audio("Boosting").GetComponent<AudioSource>().mute = true;

		SceneParameters sp = new GameObject("Persistence").AddComponent<SceneParameters>();
		sp.fillSquare = fillSquare;
		// 52 boxes, placed at box * 2 - 50, match the range that Program.box maps back, 0 to 51.
		sp.boxDimensions = 52;
		sp.scoreAttack = scoreAttack;

		areaTracker("AreaP1", new Color(0, 0.6f, 1));
		areaTracker("AreaP2", new Color(1, 0.3f, 0));
		new GameObject("score").AddComponent<TextMesh>();
		scoreTracker("hiscore", true);
		scoreTracker("currscore", false);

		// Made with audio, so the Logic object also carries an AudioSource.
		GameObject logicObj = audio("Logic");
		GameLogic logic = logicObj.AddComponent<GameLogic>();
		logic.scatterer = scatterer;
		logic.RESTART = 4;
		logic.scoreAttack = scoreAttack;
		logic.platform = android ? 1 : 0;

		// Player 1: keyboard, or on android a finger (anywhere on the screen in score attack).
		PlayerInput p1 = player("Player1", 5, 13, new Color(0, 0.6f, 1), scoreAttack);
		p1.mode = android ? p1.android1 : p1.P1;
		p1.singleplayer = scoreAttack;

		// Player 2: keyboard or the lower half of the screen, or the CPU in score attack.
		PlayerInput p2 = player("Player2", 7, 38, new Color(1, 0.3f, 0), false);
		// Score attack puts the CPU on player 2 even on android.
		p2.mode = scoreAttack ? p2.CPUScoreAttack : android ? p2.android2 : p2.P2;
		p2.scoreAttack = scoreAttack;

		if (scoreAttack)
		{
			p2.wind = PlayerInput.S;
			GameObject wind = new GameObject("Wind");
			wind.AddComponent<WindLogic>();
			// Emits 30 particles at once so the wind object has particles from the start.
			wind.AddComponent<ParticleSystem>().Emit(30);
			wind.AddComponent<AudioSource>();
		}
	}

	static void areaTracker(string name, Color color)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<TextMesh>();
		AreaTracker tracker = go.AddComponent<AreaTracker>();
		tracker.line = line;
		tracker.a = color;
		tracker.b = Color.white;
	}

	static void scoreTracker(string name, bool hi)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<TextMesh>();
		ScoreTracker tracker = go.AddComponent<ScoreTracker>();
		tracker.line = line;
		tracker.hi = hi;
	}

	// Stands on grid box (box, 25), at box * 2 - 50 as the board's squares are placed.
	static PlayerInput player(string name, int id, int box, Color color, bool scoreAttack)
	{
		GameObject go = new GameObject(name);
		// e.g. box 13 gives x = -24 and box 38 gives x = 26, both at y = 0, the middle row 25.
		go.transform.position = new Vector3(box * 2 - 50, 25 * 2 - 50, 0);
		PlayerControl pc = go.AddComponent<PlayerControl>();
		pc.playerID = id;
		pc.line = line;
		pc.scoreAttack = scoreAttack;
		pc.a = color;
		pc.b = Color.white;
		pc.fillColor = color;
		pc.borderColor = Color.white;
		PlayerInput input = go.AddComponent<PlayerInput>();
		go.AddComponent<PlayerAnimation3>();
		go.AddComponent<AudioSource>();
		go.AddComponent<LineRenderer>();
		go.AddComponent<ParticleSystem>();
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<MeshFilter>();
		return input;
	}
}
