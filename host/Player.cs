// The player's hands and eyes: runs frames and carries out the typed commands (click, swipe, key,
// wait, show, board, quit). Program reads them from standard input; tests call Run directly.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;

public class Player
{
	public const float FrameTime = 1 / 60f;

	/// <summary>Frames keep to the wall clock (60 a second); false steps them as fast as they run.</summary>
	public bool RealTime;
	/// <summary>Seconds of frames run after a click, swipe or key, for the game to answer.</summary>
	public float Settle = 0.5f;
	public bool Quit { get; private set; }

	readonly Stopwatch clock = Stopwatch.StartNew();
	double nextFrame;

	/// <summary>Starts the game: a fresh scene with frame 0 run.</summary>
	public Player(bool realTime = true)
	{
		RealTime = realTime;
		Scene.Load();
	}

	public void Frame()
	{
		if (RealTime)
		{
			double wait = nextFrame - clock.Elapsed.TotalSeconds;
			if (wait > 0) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(wait));
			nextFrame = Math.Max(nextFrame, clock.Elapsed.TotalSeconds - FrameTime) + FrameTime;
		}
		EngineLoop.Step(FrameTime);
		if (Application.quitRequested) Quit = true;
	}

	public void Wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !Quit; i--) Frame();
	}

	/// <summary>Carries out one command; false (with the reason on standard error) if it could not.</summary>
	public bool Run(string command, TextWriter output)
	{
		string[] words = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "click":
				GameObject go = OnScreen(arg);
				if (go == null) return false;
				go.SendMessage("OnPress", true);
				go.SendMessage("OnPress", false);
				go.SendMessage("OnClick");
				Wait(Settle);
				return true;
			case "swipe":
				return Swipe(arg.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			case "key":
				if (arg != "escape") return Fail("unknown key " + arg);
				Input.PressKey(KeyCode.Escape);
				Wait(Settle);
				return true;
			case "wait":
				float seconds;
				if (!float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds)) return Fail("wait SECONDS");
				Wait(seconds);
				return true;
			case "show":
				if (arg == "")
				{
					foreach (GameObject root in EngineLoop.Roots) Show(root, 0, output, false);
					return true;
				}
				GameObject target = Scene.Find(arg);
				if (target == null || !target.activeInHierarchy) return Fail("nothing at " + arg);
				Show(target, 0, output, true);
				return true;
			case "board":
				return Board(output);
			case "quit":
				Quit = true;
				return true;
		}
		return Fail("unknown command: " + command);
	}

	static bool Fail(string message)
	{
		Console.Error.WriteLine("host: " + message);
		return false;
	}

	// A tap reaches only an object in sight: active, within the screen, not scaled to nothing.
	static GameObject OnScreen(string path)
	{
		GameObject go = Scene.Find(path);
		if (go == null) { Fail("nothing at " + path); return null; }
		if (!InSight(go)) { Fail("not on screen: " + path); return null; }
		return go;
	}

	static bool InSight(GameObject go)
	{
		Vector3 p = go.transform.position, s = go.transform.lossyScale;
		return go.activeInHierarchy && Math.Abs(p.x) < 1500 && Math.Abs(p.y) < 1500 && Math.Abs(s.x) >= 0.01f && Math.Abs(s.y) >= 0.01f;
	}

	// Drags the piece at row, column one cell: touch 0 goes down on it and comes up 40 px away.
	bool Swipe(string[] a)
	{
		int row, col;
		if (a.Length != 3 || !int.TryParse(a[0], out row) || !int.TryParse(a[1], out col)) return Fail("swipe ROW COL up|down|left|right");
		Vector2 delta;
		switch (a[2])
		{
			case "up": delta = new Vector2(0, 40); break;
			case "down": delta = new Vector2(0, -40); break;
			case "left": delta = new Vector2(-40, 0); break;
			case "right": delta = new Vector2(40, 0); break;
			default: return Fail("direction up|down|left|right");
		}
		GameCube cube = Cubes().FirstOrDefault(c => c.GetCOX() == row && c.GetCOY() == col);
		if (cube == null) return Fail("no piece at " + row + " " + col);
		Vector2 p = new Vector2(100, 100);
		Input.SetTouch(p, TouchPhase.Began);
		cube.gameObject.SendMessage("OnPress", true);
		Input.SetTouch(p + delta, TouchPhase.Ended);
		cube.gameObject.SendMessage("OnPress", false);
		Input.ClearTouch();
		Wait(Settle);
		return true;
	}

	static GameCube[] Cubes()
	{
		GameEngine engine = GameEngine.GetInstance();
		if (engine == null || engine.GamePanel == null) return new GameCube[0];
		return engine.GamePanel.transform.Kids().Select(t => t.GetComponent<GameCube>()).Where(c => c != null).ToArray();
	}

	// The board's piece types, top row first; '.' where no piece is.
	bool Board(TextWriter output)
	{
		GameCube[] cubes = Cubes();
		if (cubes.Length == 0) return Fail("no board");
		int rows = Math.Max(GameEngine.GetInstance().row, cubes.Max(c => c.GetCOX()) + 1);
		int cols = Math.Max(GameEngine.GetInstance().colum, cubes.Max(c => c.GetCOY()) + 1);
		string[,] cells = new string[rows, cols];
		foreach (GameCube c in cubes)
			if (c.GetCOX() >= 0 && c.GetCOY() >= 0) cells[c.GetCOX(), c.GetCOY()] = c.GetCubeType().ToString();
		for (int r = rows - 1; r >= 0; r--)
		{
			string line = "";
			for (int col = 0; col < cols; col++) line += (cells[r, col] ?? ".").PadLeft(4);
			output.WriteLine(line);
		}
		return true;
	}

	// Prints an object and what is visible under it: in sight (views moved aside and parked popup
	// parts are not) and either a widget that is not transparent or a holder of a visible object. A list of more than
	// 40 visible children is counted, not printed, unless it is the object asked for.
	static void Show(GameObject go, int depth, TextWriter output, bool asked)
	{
		if (!asked && !Visible(go)) return;
		string line = new string(' ', depth * 2) + go.name;
		foreach (UILabel label in Scene.Components(go).OfType<UILabel>())
			line += " \"" + label.text.Replace("\n", "\\n") + "\"";
		foreach (UISprite sprite in Scene.Components(go).OfType<UISprite>())
			if (sprite.spriteName != "") line += " [" + sprite.spriteName + "]";
		output.WriteLine(line);
		GameObject[] shown = go.transform.Kids().Select(t => t.gameObject).Where(Visible).ToArray();
		if (shown.Length > 40 && !asked)
			output.WriteLine(new string(' ', depth * 2 + 2) + "(" + shown.Length + " objects)");
		else
			foreach (GameObject child in shown) Show(child, depth + 1, output, false);
	}

	static bool Visible(GameObject go)
	{
		if (!InSight(go)) return false;
		UIWidget widget = Scene.Components(go).OfType<UIWidget>().FirstOrDefault();
		if (widget != null) return widget.alpha > 0;
		return go.transform.Kids().Any(t => Visible(t.gameObject));
	}
}
