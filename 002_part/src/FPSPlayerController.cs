using UnityEngine;

/// <summary>
/// First-person player in the range; cameraState is the camera state it is currently in, compared
/// with GlobalControl.cameraState to detect a camera change.
/// </summary>
[System.Serializable]
public class FPSPlayerController : MonoBehaviour {
	public static int cameraState;
}
