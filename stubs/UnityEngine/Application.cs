// Stand-in for Unity's Application (the engine is not available here); data lives in GAME_DATA_DIR (default ./gamedata).
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "gamedata");
				dir = Path.GetFullPath(dir);
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static int targetFrameRate { get; set; } = -1;

		// The device language from the current culture.
		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				if (c.Name == "zh-TW" || c.Name == "zh-HK" || c.Name.StartsWith("zh-Hant")) return SystemLanguage.ChineseTraditional;
				if (c.TwoLetterISOLanguageName == "zh") return SystemLanguage.ChineseSimplified;
				foreach (SystemLanguage l in Enum.GetValues(typeof(SystemLanguage)))
					if (l.ToString() == c.EnglishName.Split(' ')[0]) return l;
				return SystemLanguage.Unknown;
			}
		}

		/// <summary>
		/// Only prints the URL, whereas Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { EngineHost.Print("url", url); }
	}
}
