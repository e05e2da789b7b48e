// Stand-in for Prime31's GoogleIAB plugin (Google Play billing is not part of this project): the
// system call logs what it would start.
using UnityEngine;

public static class GoogleIAB
{
	public static void init(string publicKey) { Debug.Log("GoogleIAB.init"); }
}
