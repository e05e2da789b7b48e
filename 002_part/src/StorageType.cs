/*
 * Names four storage types; the encrypted forms take values 2 and 3.
 */
using UnityEngine;

[System.Serializable]

public enum StorageType {
	local = 0,
	network = 1,
	encryptedLocal = 2,
	encryptedNetwork = 3
}
