using UnityEngine;

/// <summary>
/// Slider input of the first-person range controls; added by FirstPersonControls.
/// </summary>
[System.Serializable]
public class SliderControl : MonoBehaviour {
}
