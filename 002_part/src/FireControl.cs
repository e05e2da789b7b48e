using UnityEngine;

/// <summary>
/// Fire input of the first-person range controls; added by FirstPersonControls.
/// </summary>
[System.Serializable]
public class FireControl : MonoBehaviour {
}
