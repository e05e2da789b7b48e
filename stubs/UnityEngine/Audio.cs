// Stand-in for UnityEngine.AudioClip, AudioSource and AudioListener (the engine is not part of
// this project): state only, no sound is made. A source plays from Play until Stop or until its
// clip's length has passed (in real time, as sound is not slowed by timeScale), or on while it
// loops.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		// Seconds; a blank clip (one the unwritten assets would hold) has none.
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		// Where in the clip playing starts, in seconds.
		public float time;
		[NonSerialized] bool playing;
		[NonSerialized] float startedAt;

		public bool isPlaying
		{
			get { return playing && clip && (loop || Time.realtimeSinceStartup - startedAt < clip.length); }
		}

		public void Play()
		{
			playing = true;
			startedAt = Time.realtimeSinceStartup;
		}
		public void Stop() { playing = false; }
	}

	public class AudioListener : Behaviour
	{
	}
}
