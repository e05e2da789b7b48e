// Stand-in for UnityEngine.Debug (the engine is not part of this project): each log call prints
// one line to standard output; DrawLine draws nothing, as nothing is rendered.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(Text(message)); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + Text(message)); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + Text(message)); }
		public static void LogException(Exception exception) { Console.Out.WriteLine("Exception: " + exception); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}
}
