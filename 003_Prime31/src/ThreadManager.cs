using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

/// <summary>
/// Runs the backend's callbacks on the main thread through its dispatch queue.
/// </summary>
public class ThreadManager : MonoBehaviour
{
	private static ThreadManager instance;
	private static int mainThreadId;
	private static Queue<Action> dispatchQueue = new Queue<Action>();

	//	Made on the main thread: its ID is the one callbacks must run on, and its object empties the queue every frame.
	public static void Init()
	{
		if(instance)
		{
			return;
		}

		mainThreadId = Thread.CurrentThread.ManagedThreadId;
		GameObject dispatcher = new GameObject("ThreadManager");
		DontDestroyOnLoad(dispatcher);
		instance = dispatcher.AddComponent<ThreadManager>();
	}

	//	On the main thread the action runs at once; from another thread it waits for the next frame.
	public static void Dispatch(Action action)
	{
		if(Thread.CurrentThread.ManagedThreadId == mainThreadId)
		{
			action();
			return;
		}

		lock(dispatchQueue)
		{
			dispatchQueue.Enqueue(action);
		}
	}

	void Update()
	{
		while(true)
		{
			Action action;
			lock(dispatchQueue)
			{
				if(dispatchQueue.Count == 0)
				{
					return;
				}
				action = dispatchQueue.Dequeue();
			}
			action();
		}
	}
}
