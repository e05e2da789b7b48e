using UnityEngine;

/// <summary>
/// What PerformanceGimper does to its object below the wanted render quality.
/// </summary>
[System.Serializable]

public enum GimpAction {
	destroy = 0,
	disable = 1,
	deactivateRenderer = 2
}
