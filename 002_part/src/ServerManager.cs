using UnityEngine;

/// <summary>
/// The game's own server: the signed-in session, user-data submits and challenges.
/// </summary>
public class ServerManager {
	/// <summary>
	/// Result of an asynchronous server call. None means no answer yet.
	/// </summary>
	[System.Serializable]
	public enum AsyncResult {
		None = 0,
		Pending = 1,
		Success = 2,
		Fail = 3,
		NoConnection = 4,
		Error = 5,
		Error_ServerInaccessible = 6,
		Error_TokenInvalidOrExpired = 7
	}

	/// <summary>
	/// The signed-in player's session. The PreAuth flags say how the player signed in.
	/// </summary>
	[System.Serializable]
	public class SessionDetail {
		public static bool PreAuthEmail;
		public static bool PreAuthAuto;
		public static bool PreAuthFacebook;
		public static bool PreAuthOffline;

		public string Email;
		public string CachedPassword;
		public string UserName;
		public bool TestServer;
		public bool newDeviceInUseChecked;

		public int sessionValue;

		public SessionDetail(int sessionValue) {
			this.sessionValue = sessionValue;
		}
	}

	public delegate void SubmitUserDataResultHander(AsyncResult result);

	// Raised when a user-data submit to the server has an answer
	public static event SubmitUserDataResultHander OnUserDataSubmitted;

	public static SessionDetail Session = new SessionDetail(10);

	// The server's time; DateTime.MaxValue when the server does not answer (offline)
	public static System.DateTime FetchServerTime() {
		System.DateTime? serverTime = GameServer.RequestTime();
		return serverTime.HasValue ? serverTime.Value : System.DateTime.MaxValue;
	}

	// Downloads the challenge with the given ID: challenger, result and replay (null when the
	// server has none)
	public static StorageManager.ChallengeData FetchChallengeById(int challengeId) {
		System.Collections.Generic.Dictionary<string, string> record = GameServerChallenges.Fetch(challengeId);
		if (record == null)
			return null;
		StorageManager.ChallengeData challenge = new StorageManager.ChallengeData();
		ReadFields(challenge, record);
		challenge.result = new StorageManager.RangeResult();
		ReadFields(challenge.result, record);
		// The replay is a recording of its own, kept across scenes like the storage's
		GameObject replay = new GameObject("ChallengePlayback_" + challengeId);
		Object.DontDestroyOnLoad(replay);
		challenge.playback = (PlaybackInstance)replay.AddComponent(typeof(PlaybackInstance));
		challenge.playback.sampleRate = float.Parse(record["sampleRate"], Invariant);
		foreach (string sample in record["cameraRotations"].Split(new char[] {';'}, System.StringSplitOptions.RemoveEmptyEntries)) {
			string[] q = sample.Split(',');
			challenge.playback.cameraRotations.Add(new Quaternion(float.Parse(q[0], Invariant), float.Parse(q[1], Invariant), float.Parse(q[2], Invariant), float.Parse(q[3], Invariant)));
		}
		foreach (string release in record["releaseTimes"].Split(new char[] {';'}, System.StringSplitOptions.RemoveEmptyEntries))
			challenge.playback.releaseTimes.Add(float.Parse(release, Invariant));
		return challenge;
	}

	// Sends the player's round as the answer to the challenge of that ucid: name, event, weapon,
	// result and replay
	public static void SubmitChallengeAnswer(int ucid, StorageManager.ChallengeData answer) {
		GameServerChallenges.Answer(ucid, ChallengeRecord(answer));
	}

	// The challenge of that ucid leaves the player's list on the server, with the attempts made
	public static void DeleteChallenge(int ucid, int attempts) {
		GameServerChallenges.Delete(ucid, attempts);
	}

	// A challenge as the server keeps it: its fields and its result's by name, the replay's samples
	// ("x,y,z,w;...") and the times the fire button was let go ("t;...")
	public static System.Collections.Generic.Dictionary<string, string> ChallengeRecord(StorageManager.ChallengeData challenge) {
		System.Collections.Generic.Dictionary<string, string> record = new System.Collections.Generic.Dictionary<string, string>();
		WriteFields(challenge, record);
		WriteFields(challenge.result, record);
		record["sampleRate"] = challenge.playback.sampleRate.ToString(Invariant);
		System.Text.StringBuilder samples = new System.Text.StringBuilder();
		foreach (Quaternion q in challenge.playback.cameraRotations)
			samples.Append(q.x.ToString(Invariant) + "," + q.y.ToString(Invariant) + "," + q.z.ToString(Invariant) + "," + q.w.ToString(Invariant) + ";");
		record["cameraRotations"] = samples.ToString();
		record["releaseTimes"] = string.Join(";", challenge.playback.releaseTimes.ConvertAll(t => t.ToString(Invariant)).ToArray());
		return record;
	}

	static readonly System.Globalization.CultureInfo Invariant = System.Globalization.CultureInfo.InvariantCulture;

	// The plain (number and text) fields of data, by name
	static void WriteFields(object data, System.Collections.Generic.Dictionary<string, string> record) {
		foreach (System.Reflection.FieldInfo field in data.GetType().GetFields())
			if (field.FieldType.IsPrimitive || field.FieldType == typeof(string))
				record[field.Name] = System.Convert.ToString(field.GetValue(data), Invariant);
	}

	static void ReadFields(object data, System.Collections.Generic.Dictionary<string, string> record) {
		foreach (System.Reflection.FieldInfo field in data.GetType().GetFields())
			if ((field.FieldType.IsPrimitive || field.FieldType == typeof(string)) && record.ContainsKey(field.Name))
				field.SetValue(data, System.Convert.ChangeType(record[field.Name], field.FieldType, Invariant));
	}
}
