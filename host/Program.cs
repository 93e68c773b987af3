// The start of the game: builds the scene, runs frames at 60 a second and carries out the
// commands typed on standard input, one a line (see Player). Standard output shows each command
// (after "> ") and what show and board print; the game's log goes to standard error.
using System;
using System.Collections.Concurrent;
using System.Threading;

public static class Program
{
	public static void Main()
	{
		BlockingCollection<string> lines = new BlockingCollection<string>();
		new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null) lines.Add(line);
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();

		Player player = new Player();
		while (!player.Quit)
		{
			string line;
			if (lines.TryTake(out line))
			{
				if (line.Trim() == "") continue;
				Console.WriteLine("> " + line.Trim());
				player.Run(line, Console.Out);
				Console.Out.Flush();
			}
			else if (lines.IsCompleted) break;
			else player.Frame();
		}
	}
}
