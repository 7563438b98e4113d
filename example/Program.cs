/*
 * Drives the game from text lines instead of a screen: Main registers the scenes, loads the menu
 * and hands standard input and output to run, which passes each line to execute until input ends
 * or the game quits. execute routes the first word to frames, input, GUI clicks or script
 * messages, or to show and grid, which print the state. grid uses box to place the players on the
 * board's square grid.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for the game's scripts. Loads "menu", then runs the commands it
/// reads, one a line, and prints what a screen would show. Ends at end of input or when the game quits.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		// The android word may come at any position; register must run before load, which only
		// finds scenes registered by name.
		Scenes.register(Array.IndexOf(args, "android") >= 0);
		Engine.load("menu");
		run(Console.In, Console.Out);
		return 0;
	}

	public static void run(TextReader input, TextWriter output)
	{
		string command;
		// Quitting is checked before each read, so once a command makes the game quit no further
		// line is consumed.
		while (!Application.quitting && (command = input.ReadLine()) != null)
		{
			try
			{
				// Trimming makes the command start with its first word, which the Substring for
				// rest in execute depends on.
				execute(command.Trim(), output);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				// Lands here for a missing word, as in touch 1 with no coordinates, or a number
				// that won't parse; any other exception ends the program.
				output.WriteLine("error: cannot read: " + command);
			}
		}
		if (Application.quitting)
			output.WriteLine("quit");
	}

	static void execute(string command, TextWriter output)
	{
		string[] words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		// Axis and button names have spaces: all words but the first and the last.
		string middle = words.Length > 2 ? string.Join(" ", words, 1, words.Length - 2) : "";
		// e.g. click New Game gives rest New Game, keeping inner spaces for key and click.
		string rest = command.Substring(words[0].Length).Trim();
		KeyCode key;
		switch (words[0])
		{
			case "frames":
				// frames 3 runs three frames; zero or a negative count runs none, and a quit stops
				// the rest.
				for (int i = int.Parse(words[1]); i > 0 && !Application.quitting; i--)
					Engine.frame();
				break;
			case "axis":
				// e.g. axis My Axis 0.5 sets the axis My Axis to 0.5; with only two words the name
				// is empty.
				Input.setAxis(middle, float.Parse(words[words.Length - 1]));
				break;
			case "button":
				Input.setButton(middle, words[words.Length - 1] == "on");
				break;
			case "key":
				// Names must match the enum's case; a number such as 5 also parses, even with no
				// key of that value.
				if (Enum.TryParse(rest, out key))
					Input.pressKey(key);
				else
					output.WriteLine("error: no key " + rest);
				break;
			case "click":
				GUI.click(rest);
				break;
			case "touch":
				Input.putFinger(int.Parse(words[1]), new Vector2(float.Parse(words[2]), float.Parse(words[3])));
				break;
			case "lift":
				Input.liftFinger(int.Parse(words[1]));
				break;
			case "send":
				// send Menu Play targets the object Menu; send Play alone has no target and
				// reports the error.
				send(words.Length > 2 ? GameObject.Find(words[1]) : null, words[words.Length - 1], output);
				break;
			case "show":
				output.Write(show());
				break;
			case "grid":
				output.Write(grid());
				break;
			default:
				output.WriteLine("error: unknown command " + words[0]);
				break;
		}
	}

	// Calls the method on each of the object's scripts that has it, as a scene's UI button does.
	static void send(GameObject target, string method, TextWriter output)
	{
		if (target == null || !Engine.send(target, method))
			output.WriteLine("error: no object with a script that has " + method);
	}

	public static string show()
	{
		StringBuilder s = new StringBuilder();
		s.AppendLine("scene: " + Application.loadedLevelName);
		foreach (GameObject go in Engine.scene)
		{
			TextMesh text = go.GetComponent<TextMesh>();
			if (text != null)
				s.AppendLine("text " + go.name + ": " + text.text);
			AreaTracker area = go.GetComponent<AreaTracker>();
			if (area != null)
				s.AppendLine("area " + go.name + ": " + area.percentage);
		}
		foreach (string b in GUI.buttons)
			s.AppendLine("button: " + b);
		foreach (string l in GUI.labels)
			s.AppendLine("label: " + l);
		foreach (GameObject go in Engine.scene)
		{
			AudioSource a = go.GetComponent<AudioSource>();
			if (a != null)
				s.AppendLine("audio " + go.name + ": mute=" + a.mute + " volume=" + a.volume + " plays=" + a.plays);
		}
		s.AppendLine("listener: pause=" + AudioListener.pause + " volume=" + AudioListener.volume);
		foreach (GameObject go in Engine.scene)
		{
			ParticleSystem ps = go.GetComponent<ParticleSystem>();
			if (ps == null || ps.particleCount == 0)
				continue;
			// Only the first particle's velocity is shown; the count check above keeps the
			// one-slot copy from being read empty.
			ParticleSystem.Particle[] first = new ParticleSystem.Particle[1];
			ps.GetParticles(first);
			s.AppendLine("particles " + go.name + ": " + ps.particleCount + " velocity=" + first[0].velocity);
		}
		GameObject persistence = GameObject.Find("Persistence");
		foreach (GameObject go in Engine.scene)
		{
			PlayerControl pc = go.GetComponent<PlayerControl>();
			// frozen is read by reflection from a private instance field of PlayerControl, so
			// renaming that field there breaks this line.
			if (pc != null)
				s.AppendLine("player " + go.name + ": box=(" + box(go.transform.position.x) + "," + box(go.transform.position.y)
					+ ") boost=" + pc.boost + " frozen=" + typeof(PlayerControl).GetField("frozen", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pc));
		}
		if (persistence != null)
		{
			SceneParameters sp = persistence.GetComponent<SceneParameters>();
			s.AppendLine("persistence: p1score=" + sp.p1score + " p2score=" + sp.p2score + " bestScore=" + sp.bestScore
				+ " bestHiScore=" + sp.bestHiScore + " muted=" + sp.muted);
		}
		GameObject cam = GameObject.Find("MainCamera");
		if (cam != null)
			s.AppendLine("camera: size=" + cam.GetComponent<Camera>().orthographicSize + " position=" + cam.transform.position);
		if (Touches.touches != null)
			foreach (FakeTouch t in Touches.touches)
				s.AppendLine("touch " + t.fingerId + ": " + t.phase);
		return s.ToString();
	}

	// The board's box for a world coordinate, with the board's 2 units a box.
	public static int box(float position)
	{
		// e.g. 0 gives (0 + 50) / 2 = 25 and 52 gives 51; Floor puts -51 in box -1 where a cast
		// would give 0.
		return (int)Math.Floor((position + 50) / 2);
	}

	// The board, top row first: # wall, . free, 1 and 2 claimed, a and b trails, P and Q the players.
	public static string grid()
	{
		GameObject persistence = GameObject.Find("Persistence");
		if (persistence == null || GameObject.Find("Logic") == null)
			return "error: no board in this scene\n";
		SceneParameters sp = persistence.GetComponent<SceneParameters>();
		char[,] cells = new char[sp.boxDimensions, sp.boxDimensions];
		for (int x = 0; x < sp.boxDimensions; x++)
		{
			for (int y = 0; y < sp.boxDimensions; y++)
			{
				int c = sp.getSquareLogic(x, y).getCreator();
				cells[x, y] = c == 1 ? '.' : c == 3 ? '#' : c == 5 * 19 ? '1' : c == 7 * 19 ? '2' : c == 5 * 11 ? 'a' : c == 7 * 11 ? 'b' : '?';
			}
		}
		foreach (GameObject go in Engine.scene)
		{
			PlayerControl pc = go.GetComponent<PlayerControl>();
			int x = box(go.transform.position.x), y = box(go.transform.position.y);
			// Players are drawn only on boxes for which getSquareLogic returns a square; playerID
			// 5 shows P and any other id Q.
			if (pc != null && sp.getSquareLogic(x, y) != null)
				cells[x, y] = pc.playerID == 5 ? 'P' : 'Q';
		}
		StringBuilder s = new StringBuilder();
		for (int y = sp.boxDimensions - 1; y >= 0; y--)
		{
			for (int x = 0; x < sp.boxDimensions; x++)
				s.Append(cells[x, y]);
			s.AppendLine();
		}
		return s.ToString();
	}
}
