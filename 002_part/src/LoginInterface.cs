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

	static LoginInterface instance;

	// The login object, made the first time it is asked for
	public static LoginInterface GetInstance() {
		if(!instance)
			instance = new GameObject("LoginInterface").AddComponent<LoginInterface>();
		return instance;
	}

	// The menu's start: the account of a player signed in before is checked for progress sent from
	// another device; a new player is registered automatically
	public virtual void SignIn() {
		MenuInterface menu = MenuInterface.selfReference;
		if(ServerManager.LoadSession())
			menu.CheckDeviceInUse();
		else
			menu.AutoRegisterUser();
	}

	// Called once the server has made a new account of the given kind: the player's progress so
	// far becomes the account's
	public virtual void OnNewAccountCreated(PreAuth preAuth) {
		MenuInterface.selfReference.LoginSuccessful(preAuth);
		ServerManager.SubmitUserData();
	}
}
