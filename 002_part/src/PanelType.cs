using UnityEngine;

/// <summary>
/// The popups HandlePopUp can bring in or dismiss; each maps to one popup panel (and some to a background).
/// </summary>
[System.Serializable]

public enum PanelType {
	Achievement = 0,
	AmmoBox = 1,
	TimeGate = 2,
	ChallengeComing = 3,
	DialoguePurchase = 4,
	Dialogue = 5,
	Generic = 6,
	DealerPurchase = 7,
	AttachPurchase = 8,
	InviteFriend = 9,
	Purchase = 10,
	Screenshot = 11,
	ScreenShotConfirm = 12,
	SimOptions = 13,
	LoginSelection = 14,
	LoginOffline = 15,
	LoginViaEmail = 16,
	LoginViaEmailPassword = 17,
	LoginViaEmailUsername = 18,
	RangeTutorial = 19,
	RangeTutorialThin = 20,
	SimpleUpgrade = 21,
	ChallengeSent = 22,
	InviteSent = 23,
	LoginMerge = 24,
	SpeechBubble = 25,
	SimWeapons = 26
}
