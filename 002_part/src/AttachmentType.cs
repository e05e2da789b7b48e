using UnityEngine;

/// <summary>
/// The kind of an attachment; additionalTypes lists further kinds of one item, such as a grip with a flashlight.
/// </summary>
[System.Serializable]

public enum AttachmentType {
	Native = 0,
	Scope = 1,
	Launcher = 2,
	Grip = 3,
	Flashlight = 4,
	Magazine = 5,
	Suppressor = 6,
	Stock = 7
}
