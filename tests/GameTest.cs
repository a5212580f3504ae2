using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// The engine stand-in keeps static state (the world, events, pools, singletons): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the program does (the host's scenes on the engine stand-in), on a save folder of
/// its own, and drives it with the host's commands.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string saveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		GameHost.Out = null;
		GameHost.Start(saveDir);
	}

	/// <summary>Runs the commands in order and returns every line they printed.</summary>
	protected List<string> Run(params string[] commands)
	{
		List<string> lines = new List<string>();
		foreach (string command in commands)
			lines.AddRange(GameHost.Execute(command));
		return lines;
	}

	/// <summary>Starts the program again on the same save folder.</summary>
	protected void Restart()
	{
		GameHost.Start(saveDir);
	}

	protected static DataManager Data { get { return Singleton<DataManager>.Instance; } }
	protected static GameManager Game { get { return Singleton<GameManager>.Instance; } }

	/// <summary>Stars and powers held: what a gift can add to.</summary>
	protected static int Held()
	{
		return Data.totalStars + Enum.GetValues<Power.SpecialPowerTypes>().Sum(power => Data.GetSpecialPowerCount(power));
	}

	protected static string Shown()
	{
		return GameHost.Show();
	}

	protected static bool Popup(List<string> lines, string message)
	{
		return lines.Any(line => line.StartsWith("popup: " + message));
	}

	protected static void NoScriptErrors()
	{
		Assert.Empty(UnityEngine.Engine.exceptions);
	}

	public void Dispose()
	{
		InAppPurchaseManager.payForTests = false;
		try { Directory.Delete(saveDir, true); } catch (IOException) { }
	}
}
