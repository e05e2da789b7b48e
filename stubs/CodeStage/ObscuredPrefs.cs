// Stand-in for CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs (the Anti-Cheat Toolkit is not part
// of this project): the values go to PlayerPrefs as they are, without the toolkit's encryption; a
// bool is kept as the int 1 or 0.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static bool GetBool(string key) { return PlayerPrefs.GetInt(key, 0) == 1; }
		public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
	}
}
