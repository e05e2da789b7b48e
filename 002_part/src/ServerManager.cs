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

	// Downloads the challenge with the given ID: challenger, result and replay
	public static StorageManager.ChallengeData FetchChallengeById(int challengeId) {
		throw new System.NotImplementedException("online");
	}
}
