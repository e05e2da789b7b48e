// Stand-in for UnityScript.Lang.Extensions from the Boo/UnityScript runtime (not part of this project): only the members the game calls.
namespace UnityScript.Lang {
	/// <summary>UnityScript's lower-case "length" on built-in arrays, compiled to static calls.</summary>
	public static class Extensions {
		public static int get_length(System.Array array) => array.Length;
	}
}
