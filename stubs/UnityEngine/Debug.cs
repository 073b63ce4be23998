// Stand-in for Unity's Debug (the engine is not available here): messages go to EngineHost.Out.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { EngineHost.Print("log", Convert.ToString(message)); }
		public static void LogWarning(object message) { EngineHost.Print("warn", Convert.ToString(message)); }
		public static void LogError(object message) { EngineHost.Print("error", Convert.ToString(message)); }
		public static void LogException(Exception e) { EngineHost.Print("exception", e.ToString()); }
	}
}
