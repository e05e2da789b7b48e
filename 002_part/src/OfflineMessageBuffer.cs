using System.Collections;
using UnityEngine;

/// <summary>
/// Server messages queued while offline, sent when the connection is back.
/// </summary>
public class OfflineMessageBuffer {
	// Sends every queued message; run as a coroutine
	public static IEnumerator Flush() {
		throw new System.NotImplementedException("online");
	}
}
