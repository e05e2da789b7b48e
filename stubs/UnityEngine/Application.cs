// Stand-in for UnityEngine.Application (the engine is not part of this project): level loads go
// to the host's scene builder through Engine; Quit ends the host's run.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		// Where the game keeps its files; the host points it at a folder beside the prefs file.
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data");

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { level = name };
			Engine.loads.Add(op);
			return op;
		}
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.QuitRequested = true;
		}
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}
}
