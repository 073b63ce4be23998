using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game and its engine stand-in keep static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the host as the start command does, each time as a new process on
/// the same device would: the engine, the prefs cache and the game's plain singletons start over,
/// and the save files stay unless a new game is asked for.
/// </summary>
static class TestGame
{
	public static readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

	public static GameHost Boot(bool newGame = true)
	{
		if (newGame && Directory.Exists(DataDir))
			Directory.Delete(DataDir, true);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
		EngineHost.Reset();
		Clear(typeof(PlayerPrefs), "s_values");
		Clear(typeof(InputActionMgr), "m_instnace");
		foreach (Type t in new[] { typeof(GameInfoMgr), typeof(Define), typeof(SoundMgr), typeof(CloudMgr), typeof(InappMgr) })
			Clear(typeof(XcSingleton<>).MakeGenericType(t), "m_instance");
		GameHost host = new GameHost();
		host.Boot();
		return host;
	}

	/// <summary>Runs the commands in order and returns all they printed.</summary>
	public static string Run(this GameHost host, params string[] lines)
	{
		return string.Concat(lines.Select(host.Execute));
	}

	static void Clear(Type type, string field)
	{
		type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
	}
}
