// Runs the game as the host joins it, frames stepped as fast as they run, with its own data folder.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	protected Player Player;

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
		Restart();
	}

	/// <summary>Closes the game and starts it again on the same data folder.</summary>
	protected void Restart()
	{
		Player = new Player(false);
	}

	protected void Do(string command)
	{
		Assert.True(Player.Run(command, TextWriter.Null), command);
	}

	protected string Show(string path = "")
	{
		StringWriter output = new StringWriter();
		Assert.True(Player.Run("show " + path, output), "show " + path);
		return output.ToString();
	}

	/// <summary>Runs frames until the condition holds; fails after that many seconds of frames.</summary>
	protected void WaitUntil(Func<bool> condition, float seconds = 30)
	{
		for (float t = 0; !condition(); t += Player.FrameTime)
		{
			Assert.True(t < seconds, "still waiting after " + seconds + " s of frames");
			Player.Frame();
		}
	}

	/// <summary>The board's pieces.</summary>
	protected static GameCube[] Cubes()
	{
		Transform panel = GameEngine.GetInstance().GamePanel.transform;
		return Enumerable.Range(0, panel.childCount).Select(i => panel.GetChild(i).GetComponent<GameCube>()).Where(c => c != null).ToArray();
	}

	/// <summary>Nothing on the board moves, falls or is being destroyed.</summary>
	protected static bool Settled()
	{
		return Cubes().Length > 0 && !Cubes().Any(c => c.IsMoving() || c.IsFalling() || c.IsDestroying());
	}

	/// <summary>From a fresh title: stages up to n open, stage n started and its board settled.</summary>
	protected void PlayStage(int n)
	{
		Do("click Title/Play");
		StageManager.GetInstance().SetStageRecordsTo(n);
		MapPanel.GetInstance().UpdateAllStageStatus();
		Do("click Map/MapPanel/AAATempO/Stage" + n);
		Do("click MessageWindow/StageDesc(Clone)/Play");
		WaitUntil(() => GameEngine.GetInstance().GameTimePlaying() && Settled(), 10);
	}

	public void Dispose()
	{
		if (Directory.Exists(DataDir)) Directory.Delete(DataDir, true);
	}
}
