using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Server messages queued while offline, sent when the connection is back.
/// </summary>
public class OfflineMessageBuffer {
	// The messages the server did not answer, oldest first; each sends itself again and says
	// whether the server took it
	static Queue<System.Func<bool>> messages = new Queue<System.Func<bool>>();

	public static void Add(System.Func<bool> message) {
		messages.Enqueue(message);
	}

	// Sends every queued message, one a frame; one the server still does not answer stays queued
	// with those after it; run as a coroutine
	public static IEnumerator Flush() {
		while(messages.Count > 0) {
			if(!messages.Peek()())
				yield break;
			messages.Dequeue();
			yield return null;
		}
	}
}
