using UnityEngine;

/// <summary>
/// The login and account flow (email, Facebook, offline and automatic accounts).
/// </summary>
public class LoginInterface : MonoBehaviour {
	/// <summary>
	/// How the player signed in. Same members and numbers as the top-level PreAuth enum.
	/// </summary>
	[System.Serializable]
	public enum PreAuth {
		Email = 0,
		Offline = 1,
		Facebook = 2,
		Auto = 3
	}

	public static LoginInterface GetInstance() {
		throw new System.NotImplementedException("online");
	}

	// Called once the server has made a new account of the given kind
	public virtual void OnNewAccountCreated(PreAuth preAuth) {
		throw new System.NotImplementedException("online");
	}
}
