using UnityEngine;

/// <summary>
/// The game's asynchronous web client for its own server.
/// </summary>
public class GC3WebClientAsync {
	// True while a request is in flight; other requests see the client as busy
	public static bool Processing;
}
