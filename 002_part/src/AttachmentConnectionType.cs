using UnityEngine;

/// <summary>
/// How an attachment joins the weapon: on a rail (Picatinny), on the barrel, stock or magazine
/// mount, or on an upgrade mod point.
/// </summary>
[System.Serializable]

public enum AttachmentConnectionType {
	Barrel = 0,
	Stock = 1,
	Magazine = 2,
	Picatinny = 3,
	Upgrade = 4
}
