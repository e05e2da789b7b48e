// Stand-in for the engine's yield instructions (the engine is not part of this project):
// Coroutine, WaitForSeconds, WaitForEndOfFrame, WaitForFixedUpdate and AsyncOperation; Engine.cs
// resumes coroutines on them.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { Update, FixedUpdate, EndOfFrame }
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal Wait wait;
		internal float until;
		internal object waitOn;
		internal int yieldedFrame;
		internal bool Runs(IEnumerator e) { return routine == e; }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	// A level load: progress climbs over a few frames, then the level is built and it is done.
	public class AsyncOperation : YieldInstruction
	{
		internal string level;
		public float progress { get; private set; }
		public bool isDone { get; private set; }

		internal static AsyncOperation Done() { return new AsyncOperation { progress = 1f, isDone = true }; }

		internal void Tick()
		{
			if (progress < 0.9f) { progress = Mathf.Min(0.9f, progress + 0.3f); return; }
			Engine.loads.Remove(this);
			Engine.LoadScene(level);
			progress = 1f;
			isDone = true;
		}
	}
}
