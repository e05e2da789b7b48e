using UnityEngine;

/// <summary>
/// Tilt aiming of the first-person range controls; added by FirstPersonControls.
/// </summary>
[System.Serializable]
public class TiltControl : MonoBehaviour {
}
