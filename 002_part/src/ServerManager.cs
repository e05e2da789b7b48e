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

	/// <summary>
	/// The progress an account holds on the server: its figures and the saved player (base64).
	/// </summary>
	public class UserData {
		public string UserName;
		public int Score;
		public int CoinsOwned;
		public int PrizeMoneyOwned;
		public int PrizeMoneyEarned;
		public string SaveData;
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

	// The session of the account signed in at the last start; false when none was
	public static bool LoadSession() {
		LoginInterface.PreAuth preAuth = (LoginInterface.PreAuth)PlayerPrefs.GetInt("Session_PreAuth", -1);
		Session = new SessionDetail(10);
		SessionDetail.PreAuthEmail = preAuth == LoginInterface.PreAuth.Email;
		SessionDetail.PreAuthAuto = preAuth == LoginInterface.PreAuth.Auto;
		if(!SessionDetail.PreAuthEmail && !SessionDetail.PreAuthAuto)
			return false;
		Session.UserName = PlayerPrefs.GetString("Session_UserName");
		Session.Email = PlayerPrefs.GetString("Session_Email");
		Session.CachedPassword = PlayerPrefs.GetString("Session_Password");
		return true;
	}

	// Keeps the session for the next start: the account and how it signed in (none after a logout)
	public static void SaveSession() {
		PlayerPrefs.SetInt("Session_PreAuth", SessionDetail.PreAuthEmail ? (int)LoginInterface.PreAuth.Email : SessionDetail.PreAuthAuto ? (int)LoginInterface.PreAuth.Auto : -1);
		PlayerPrefs.SetString("Session_UserName", Session.UserName ?? string.Empty);
		PlayerPrefs.SetString("Session_Email", Session.Email ?? string.Empty);
		PlayerPrefs.SetString("Session_Password", Session.CachedPassword ?? string.Empty);
		PlayerPrefs.Save();
	}

	// Asks the server for an automatic account for this device; the session takes its name and password
	public static void RegisterAutoUser(System.Action<AsyncResult> callback) {
		try {
			GameServer.Account account = GameServer.Register(SystemInfo.deviceUniqueIdentifier);
			Session.UserName = account.UserName;
			Session.CachedPassword = account.Password;
			callback(AsyncResult.Success);
		} catch(System.Net.WebException) {
			callback(AsyncResult.NoConnection);
		}
	}

	// Signs in with an email and password; the session takes the account's name
	public static void LoginUser(string email, string password, System.Action<AsyncResult> callback) {
		try {
			GameServer.Account account = GameServer.SignIn(email, password);
			if(account == null) {
				callback(AsyncResult.Fail);
				return;
			}
			Session.UserName = account.UserName;
			callback(AsyncResult.Success);
		} catch(System.Net.WebException) {
			callback(AsyncResult.NoConnection);
		}
	}

	// Sends the saved player to the signed-in account and raises OnUserDataSubmitted with the answer:
	// Error without an account, Error_TokenInvalidOrExpired when the server no longer knows the
	// session's account, Error_ServerInaccessible when it does not answer (the submit then waits in
	// the offline buffer)
	public static void SubmitUserData() {
		Player.Save();
		GameServer.Account progress = new GameServer.Account();
		progress.SaveData = PlayerPrefs.GetString(Player.SAVEKEY);
		progress.Score = Player.Instance.Score;
		progress.Coins = Player.CoinsOwned;
		progress.PrizeMoney = Player.PrizeMoneyOwned;
		progress.PrizeMoneyEarned = Player.Instance.prizeMoneyEarned;
		string userName = Session.UserName;
		string password = Session.CachedPassword;
		AsyncResult result = string.IsNullOrEmpty(userName) ? AsyncResult.Error : Submit(userName, password, progress);
		if(result == AsyncResult.Error_ServerInaccessible)
			OfflineMessageBuffer.Add(() => Submit(userName, password, progress) != AsyncResult.Error_ServerInaccessible);
		if(OnUserDataSubmitted != null)
			OnUserDataSubmitted(result);
	}

	static AsyncResult Submit(string userName, string password, GameServer.Account progress) {
		try {
			return GameServer.Submit(userName, password, SystemInfo.deviceUniqueIdentifier, progress) ? AsyncResult.Success : AsyncResult.Error_TokenInvalidOrExpired;
		} catch(System.Net.WebException) {
			return AsyncResult.Error_ServerInaccessible;
		}
	}

	// The progress the signed-in account holds on the server; null when the server does not answer
	// or no longer knows the account
	public static UserData FetchUserData() {
		try {
			return ToUserData(GameServer.Fetch(Session.UserName, Session.CachedPassword));
		} catch(System.Net.WebException) {
			return null;
		}
	}

	// Whether the signed-in account is in use on a new device: Success when its progress was last
	// sent from another device, Fail when from this one; with any answer the session is sorted and
	// the tutorial can start
	public static void CheckNewDeviceInUse(System.Action<AsyncResult> callback) {
		AsyncResult result;
		try {
			GameServer.Account account = GameServer.Fetch(Session.UserName, Session.CachedPassword);
			result = account != null && account.Device != SystemInfo.deviceUniqueIdentifier ? AsyncResult.Success : AsyncResult.Fail;
		} catch(System.Net.WebException) {
			result = AsyncResult.NoConnection;
		}
		Session.newDeviceInUseChecked = true;
		GlobalControl.TUTORIALSTARTREADY = true;
		callback(result);
	}

	// The leaderboard of the given type: 1 ranks the server's players by score, 0 by prize money
	// earned; null when the server does not answer
	public static UserData[] FetchLeaderboard(int leaderBoardType) {
		try {
			return System.Array.ConvertAll(GameServer.Leaderboard(leaderBoardType == 0), ToUserData);
		} catch(System.Net.WebException) {
			return null;
		}
	}

	static UserData ToUserData(GameServer.Account account) {
		if(account == null)
			return null;
		UserData data = new UserData();
		data.UserName = account.UserName;
		data.Score = account.Score;
		data.CoinsOwned = account.Coins;
		data.PrizeMoneyOwned = account.PrizeMoney;
		data.PrizeMoneyEarned = account.PrizeMoneyEarned;
		data.SaveData = account.SaveData;
		return data;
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
