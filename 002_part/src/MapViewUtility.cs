/*
 * Ladder icons spin every frame, and range icons compute a ping-pong fraction at start.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class MapViewUtility : MonoBehaviour {

	public bool isLadderIcon = false;
	public bool isRangeIcon = false;

	private float iconRotationSpeed = 45;

	private ParticleEmitter buttonParticles;

	private Color colorStart = Color.white;
	private Color colorEnd = Color.yellow;
	private float buttonLerp = 0;
	private float buttonLerpDuration = 100;

	public virtual void Start() {
		if(isRangeIcon) buttonLerp = Mathf.PingPong(Time.time, buttonLerpDuration) / buttonLerpDuration;
	}
	
	public virtual void Update() {
		// Scaling by frame time keeps the spin at 45 degrees per second at any frame rate.
		if(isLadderIcon) transform.Rotate(Vector3.forward, iconRotationSpeed * Time.deltaTime);
	}

	public virtual void Main() {}
}
