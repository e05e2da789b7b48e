/*
 * Rocks the object back and forth. Each frame its angular speed is directionVector scaled by
 * sin(time × frequency), so the rotation reverses direction every π/frequency seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class LimitedAutoRotater : MonoBehaviour
{
	public Vector3 directionVector;
	
	public Vector3 rotationMultiplier;
	
	public float frequency;
	
	public LimitedAutoRotater()
	{
		this.frequency = 1f;
	}
	
	public virtual void Init(Vector3 suppliedDirection, float suppliedFrequency)
	{
		this.directionVector = suppliedDirection;
		this.frequency = suppliedFrequency;
	}
	
	public virtual void Update()
	{
		this.rotationMultiplier = this.directionVector * Mathf.Sin(Time.time * this.frequency);
		base.transform.Rotate(this.rotationMultiplier * Time.deltaTime);
	}
}
