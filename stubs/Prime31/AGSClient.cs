// Stand-in for the GameCircle plugin's AGSClient (Amazon GameCircle is not part of this project):
// an in-process service. Init readies it; as on a device, the ready event reaches the game on a
// later frame, through AGSCallbacks.
using System;
using UnityEngine;

public static class AGSClient
{
	static bool ready;

	public static event Action ServiceReadyEvent;
	public static event Action<string> ServiceNotReadyEvent;

	public static void Init(bool supportsLeaderboards, bool supportsAchievements, bool supportsWhispersync)
	{
		AGSCallbacks.Post(() =>
		{
			ready = true;
			if (ServiceReadyEvent != null) ServiceReadyEvent();
		});
	}

	public static bool IsServiceReady() { return ready; }

	public static void ShowSignInPage() { Debug.Log("AGSClient.ShowSignInPage"); }
}
