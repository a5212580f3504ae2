// The start: a console program that does the engine's part. It starts the game at scene 0 on a simulated clock
// (30 frames a second), reads one command a line from standard input and prints what the player would see.
// Options: --save DIR (default ./save: the save and PlayerPrefs), --tutorial (the full Tutorial in scene 22).
using System;
using System.IO;

public static class Program
{
	public static void Main(string[] args)
	{
		string save = Path.Combine(Directory.GetCurrentDirectory(), "save");
		bool fullTutorial = false;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--save" && i + 1 < args.Length)
				save = args[++i];
			else if (args[i] == "--tutorial")
				fullTutorial = true;
			else
			{
				Console.Error.WriteLine("usage: Host [--save DIR] [--tutorial]");
				return;
			}
		}
		GameHost.Start(save, fullTutorial);
		string line;
		while (!GameHost.Finished && (line = Console.ReadLine()) != null)
		{
			if (Console.IsInputRedirected)
				Console.WriteLine("> " + line);
			GameHost.Execute(line);
		}
	}
}
