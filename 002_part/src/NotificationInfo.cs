/*
 * Serializable push notification: a title plus a custom payload of text fields and integer arrays.
 */
using UnityEngine;

[System.Serializable]
public class PushNotification {
	public CustomPushData userdata;
	public string title;
}
[System.Serializable]
public class CustomPushData {
	public string name;
	public string message;
	public int[] amounts;
	public string type;
	public int[] ids;
	public string character;
}
