// Stand-in for the game's own web server (not part of this project), as far as the game asks it:
// its clock. The clock reads the real time, or, with the setting GAME_SERVER_TIME (a UTC date and
// time such as 2026-12-14T10:00:00Z), that time plus the time the program has run; with the
// setting GAME_SERVER_OFFLINE=1 the server gives no answer.
using System;
using System.Globalization;
using UnityEngine;

public static partial class GameServer
{
	public static DateTime? ClockStart = ReadClockStart();
	public static bool Offline = Environment.GetEnvironmentVariable("GAME_SERVER_OFFLINE") == "1";

	// The server's time, or null when it does not answer.
	public static DateTime? RequestTime()
	{
		if (Offline) return null;
		if (ClockStart.HasValue) return ClockStart.Value.AddSeconds(Time.realtimeSinceStartup);
		return DateTime.UtcNow;
	}

	static DateTime? ReadClockStart()
	{
		string setting = Environment.GetEnvironmentVariable("GAME_SERVER_TIME");
		if (string.IsNullOrEmpty(setting)) return null;
		return DateTime.Parse(setting, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
	}
}
