// Stand-in for UnityEngine.Animation, AnimationState, AnimationClip and WrapMode (the engine is not
// part of this project): named clips with their playing state; no curves are sampled. A blank
// placeholder object has no clips; the unwritten scene or prefab would hold them, and AddClip
// adds one. An enabled state's time advances by Time.deltaTime * speed each frame (Engine.Step
// calls TickAll): one that plays once stops at its clip's end (or at its start when running
// backward), a looping one wraps round. A clip's events are sent to the animated object as its
// time passes them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour, IEnumerable
	{
		// The default clip, which Play() plays.
		public AnimationClip clip;
		List<AnimationState> states = new List<AnimationState>();
		WrapMode defaultWrapMode = WrapMode.Default;

		// Sets the wrap mode of every state, and of those added later.
		public WrapMode wrapMode
		{
			get { return defaultWrapMode; }
			set
			{
				defaultWrapMode = value;
				foreach (AnimationState state in states) state.wrapMode = value;
			}
		}

		// The state of that name; a name with no clip gives none.
		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		public bool isPlaying { get { return states.Exists(s => s.enabled); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState(clip, newName, defaultWrapMode));
		}

		public bool Play() { return clip && Play(clip.name); }
		// Plays the named state, stopping the others. A state already playing goes on from where it
		// is; a stopped one starts from its time, which stopping has set back to 0.
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null) return false;
			foreach (AnimationState other in states) if (other != state) other.Stop();
			state.enabled = true;
			state.weight = 1f;
			return true;
		}

		public void Stop() { foreach (AnimationState state in states) state.Stop(); }

		public void Rewind(string name)
		{
			AnimationState state = this[name];
			if (state != null) state.time = 0f;
		}

		// Poses the object at the enabled states' times; with no curves nothing moves.
		public void Sample()
		{
			foreach (AnimationState state in states)
				if (state.enabled && state.clip) state.clip.SampleAt(gameObject, state.time);
		}

		public IEnumerator GetEnumerator() { return new List<AnimationState>(states).GetEnumerator(); }

		internal static void TickAll()
		{
			foreach (Object o in new List<Object>(Engine.LiveObjects(typeof(Animation))))
			{
				Animation animation = (Animation)o;
				if (!animation.enabled) continue;
				foreach (AnimationState state in animation.states.ToArray()) state.Advance(Time.deltaTime, animation.gameObject);
			}
		}
	}

	[Serializable]
	public class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float speed = 1f;
		public float weight;
		public WrapMode wrapMode;
		[NonSerialized] public float time;
		[NonSerialized] public bool enabled;

		internal AnimationState(AnimationClip clip, string name, WrapMode wrapMode)
		{
			this.clip = clip;
			this.name = name;
			this.wrapMode = wrapMode;
		}
		AnimationState() { }

		public float length { get { return clip ? clip.length : 0f; } }
		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}

		internal void Stop()
		{
			enabled = false;
			time = 0f;
		}

		internal void Advance(float deltaTime, GameObject animated)
		{
			if (!enabled) return;
			float from = time;
			time += deltaTime * speed;
			if (clip)
				foreach (AnimationEvent e in clip.events.ToArray())
					if (speed >= 0f ? e.time >= from && e.time < time : e.time <= from && e.time > time)
						animated.SendMessage(e.functionName, e.intParameter, SendMessageOptions.DontRequireReceiver);
			if (wrapMode == WrapMode.Loop) time = length > 0f ? Mathf.Repeat(time, length) : 0f;
			else if (speed > 0f && time >= length || speed < 0f && time <= 0f) Stop();
		}
	}

	public class AnimationClip : Object
	{
		public float length;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
		internal void SampleAt(GameObject go, float time) { }
	}

	// A call the clip makes at a time of its own: the function is sent to the animated object.
	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public int intParameter;
	}

	// Default means the clip's own setting, which is to play once.
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }
}
