/*
 * Names three texture sizes, Full, Small and Black, numbered 0 to 2.
 */
using UnityEngine;

[System.Serializable]

public enum TextureSize {
	Full = 0,
	Small = 1,
	Black = 2
}
