// Stand-in for EZGUI's UIManager (the UI library is not part of this project): the input gate
// for every control. A pointer reaches the UI only as a tap on a control (the host's "tap").
using UnityEngine;

public class UIManager : MonoBehaviour
{
	public bool blockInput;
	public int numTouches = 2;
	// How far a pointer moves before a press counts as a drag.
	public float dragThreshold;
	internal static int pointerHitFrame = -1;

	// Whether a pointer hit a control this frame.
	public bool DidAnyPointerHitUI() { return pointerHitFrame == Time.frameCount; }
}
