// Stand-in for UnityEngine.Input (the engine is not part of this project): touches, the mouse,
// keys and acceleration as the host sets them. A touch or key the host gives lasts one frame; the
// first touch also moves the mouse and its button, as on a device. A finger's delta is taken from
// where it last was; a press that comes within 0.3 s of the last lift near the same place counts
// one more tap, as the platform counts them.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly List<Touch> touches = new List<Touch>();
		static readonly HashSet<string> keysDown = new HashSet<string>(), keysHeld = new HashSet<string>(), keysUp = new HashSet<string>();
		static readonly bool[] mouseDown = new bool[3], mouseHeld = new bool[3], mouseUp = new bool[3];
		static Vector3 lastMouse;

		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration = new Vector3(0f, 0f, -1f);
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		public static bool GetMouseButton(int button) { return mouseHeld[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }
		public static float GetAxis(string axisName)
		{
			if (axisName == "Mouse X") return (mousePosition.x - lastMouse.x) * 0.1f;
			if (axisName == "Mouse Y") return (mousePosition.y - lastMouse.y) * 0.1f;
			return 0f;
		}
		public static bool GetKeyDown(string name) { return keysDown.Contains(name.ToLowerInvariant()); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key.ToString().ToLowerInvariant()); }
		public static bool GetKeyUp(string name) { return keysUp.Contains(name.ToLowerInvariant()); }

		// The host's part: one touch, or one for each finger given.
		public static void Touch(float x, float y, TouchPhase phase) { Touch(phase, new Vector2(x, y)); }
		public static void Touch(TouchPhase phase, params Vector2[] fingers)
		{
			touches.Clear();
			for (int i = 0; i < fingers.Length; i++)
			{
				Vector2 at = fingers[i];
				Vector2 delta = phase != TouchPhase.Began && lastAt.TryGetValue(i, out Vector2 last) ? at - last : Vector2.zero;
				lastAt[i] = at;
				touches.Add(new Touch { fingerId = i, position = at, deltaPosition = delta, phase = phase, tapCount = i == 0 ? Taps(at, phase) : 1 });
			}
			float x = fingers[0].x, y = fingers[0].y;
			mousePosition = new Vector3(x, y, 0f);
			if (phase == TouchPhase.Began) { mouseDown[0] = true; mouseHeld[0] = true; }
			else if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled) { mouseUp[0] = true; mouseHeld[0] = false; }
			else mouseHeld[0] = true;
		}
		static readonly Dictionary<int, Vector2> lastAt = new Dictionary<int, Vector2>();
		static int taps;
		static float liftedAt = float.NegativeInfinity;
		static int Taps(Vector2 at, TouchPhase phase)
		{
			if (phase == TouchPhase.Began)
				taps = Time.realtimeSinceStartup - liftedAt <= 0.3f && Vector2.Distance(at, lastTap) < 50f ? taps + 1 : 1;
			if (phase == TouchPhase.Ended) { liftedAt = Time.realtimeSinceStartup; lastTap = at; }
			return taps;
		}
		static Vector2 lastTap;

		public static void PressKey(string name)
		{
			keysDown.Add(name.ToLowerInvariant());
			keysHeld.Add(name.ToLowerInvariant());
		}

		internal static void EndFrame()
		{
			lastMouse = mousePosition;
			touches.Clear();
			for (int i = 0; i < 3; i++) mouseDown[i] = mouseUp[i] = false;
			keysUp.Clear();
			keysUp.UnionWith(keysHeld);
			keysHeld.Clear();
			keysDown.Clear();
		}

		internal static void Reset()
		{
			touches.Clear(); keysDown.Clear(); keysHeld.Clear(); keysUp.Clear(); lastAt.Clear();
			taps = 0; liftedAt = float.NegativeInfinity;
			for (int i = 0; i < 3; i++) mouseDown[i] = mouseHeld[i] = mouseUp[i] = false;
			mousePosition = lastMouse = Vector3.zero;
		}
	}

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public TouchPhase phase { get; internal set; }
		public int tapCount { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None = 0, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }
}
