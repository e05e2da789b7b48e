// Stand-in for the game's own web server (not part of this project), as far as the game asks it
// about challenges: the challenges other players sent to this one, each a record of named fields
// (its challengeID, the player's ucid for it, the challenger's name, event, weapon, result and
// replay), fetched by ID, answered with the player's round and deleted by ucid; kept in memory.
// With the setting GAME_SERVER_CHALLENGES (a file of records: one "field value" a line, a blank
// line between records) the server starts with those records. It gives no answer when
// GameServer.Offline is set.
using System;
using System.Collections.Generic;
using System.IO;

public static class GameServerChallenges
{
	public static List<Dictionary<string, string>> Records = Load(Environment.GetEnvironmentVariable("GAME_SERVER_CHALLENGES"));
	// The players' answers, by ucid
	public static Dictionary<int, Dictionary<string, string>> Answers = new Dictionary<int, Dictionary<string, string>>();

	// A copy of the challenge with that ID, or null when there is none or no answer.
	public static Dictionary<string, string> Fetch(int challengeID)
	{
		if (GameServer.Offline) return null;
		Dictionary<string, string> record = Records.Find(r => r["challengeID"] == challengeID.ToString());
		return record == null ? null : new Dictionary<string, string>(record);
	}

	// Keeps the player's answer to the challenge of that ucid, in place of an earlier one.
	public static bool Answer(int ucid, Dictionary<string, string> answer)
	{
		if (GameServer.Offline) return false;
		Answers[ucid] = new Dictionary<string, string>(answer);
		UnityEngine.Debug.Log("GameServer: challenge " + answer["challengeID"] + " answered (ucid " + ucid + "), score " + answer["Score"]);
		return true;
	}

	// The challenge of that ucid leaves the player's list; its answer keeps the attempts made.
	public static bool Delete(int ucid, int attempts)
	{
		if (GameServer.Offline) return false;
		if (Answers.ContainsKey(ucid)) Answers[ucid]["attempts"] = attempts.ToString();
		int removed = Records.RemoveAll(r => r["ucid"] == ucid.ToString());
		UnityEngine.Debug.Log("GameServer: " + removed + " challenge deleted (ucid " + ucid + ") after " + attempts + " attempts");
		return removed > 0;
	}

	static List<Dictionary<string, string>> Load(string path)
	{
		List<Dictionary<string, string>> records = new List<Dictionary<string, string>>();
		if (string.IsNullOrEmpty(path)) return records;
		Dictionary<string, string> record = null;
		foreach (string line in File.ReadAllLines(path))
		{
			if (line.Trim().Length == 0) { record = null; continue; }
			if (record == null) records.Add(record = new Dictionary<string, string>());
			int space = line.IndexOf(' ');
			record[space < 0 ? line : line.Substring(0, space)] = space < 0 ? string.Empty : line.Substring(space + 1);
		}
		return records;
	}
}
