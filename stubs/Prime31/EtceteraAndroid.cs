// Stand-in for the EtceteraAndroid plugin (not part of this project): the system calls log what
// they would open.
using UnityEngine;

public static class EtceteraAndroid
{
	public static void showWebView(string url) { Debug.Log("EtceteraAndroid.showWebView: " + url); }
}
