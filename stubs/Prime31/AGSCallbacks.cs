// Stand-in for the GameCircle plugin's callback object (Amazon GameCircle is not part of this
// project): the service's answers wait here and reach the game in this object's next Update, as
// the native side's messages do on a device. It is made on first use and kept across levels.
using System;
using System.Collections.Generic;
using UnityEngine;

internal sealed class AGSCallbacks : MonoBehaviour
{
	static AGSCallbacks instance;
	readonly Queue<Action> pending = new Queue<Action>();

	internal static void Post(Action answer)
	{
		if (!instance)
		{
			GameObject go = new GameObject("AGSCallbacks");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<AGSCallbacks>();
		}
		instance.pending.Enqueue(answer);
	}

	void Update()
	{
		for (int count = pending.Count; count > 0; count--) pending.Dequeue()();
	}
}
