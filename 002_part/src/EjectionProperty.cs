using UnityEngine;

/// <summary>
/// How a weapon throws its cases: the force for a live round, the amount taken off each axis for
/// a fired case, the random spread of the force, and the highest random spin per axis.
/// </summary>
[System.Serializable]
public class EjectionProperty {
	public Vector3 shellVelocity;
	public float emptyShellDeviation;
	public float velocityDeviation;
	public Vector3 randomRotSpeed;
}
