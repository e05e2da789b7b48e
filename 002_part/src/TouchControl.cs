using UnityEngine;

/// <summary>
/// Touch aiming of the first-person range controls; added by FirstPersonControls.
/// </summary>
[System.Serializable]
public class TouchControl : MonoBehaviour {
}
