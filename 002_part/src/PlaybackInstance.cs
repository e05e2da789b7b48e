using UnityEngine;

/// <summary>
/// Added to the main camera when a round starts as a replay (SpawnedRangeHandler's countdown).
/// </summary>
[System.Serializable]
public class PlaybackInstance : MonoBehaviour
{
}
