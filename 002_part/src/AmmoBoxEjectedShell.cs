/*
 * Moves an ejected shell with constant acceleration and spin, then destroys its GameObject when
 * its lifetime ends; nothing happens until Init sets the flag Update checks.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AmmoBoxEjectedShell : MonoBehaviour
{
	private Vector3 posVel;
	private Quaternion rotVel;
	private Vector3 posAcc;
	
	private float curDura;
	private float totDura = 1.5f;
	
	private bool isInit;
	
	// Initialization
	public virtual void Init ( Vector3 usePosVel , Vector3 useRotVel , Vector3 usePosAcc , float useDura )
	{
		posVel = usePosVel;
		// Spin is the rotation turning Vector3.up onto useRotVel, applied once per frame without
		// deltaTime scaling.
		rotVel.SetFromToRotation(Vector3.up,useRotVel);
		posAcc = usePosAcc;
		totDura = useDura;
		isInit = true;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if(isInit)
		{
			// At 60 fps, a duration of 1.5 gives about 90 frames of motion before destruction.
			if(curDura<totDura)
			{
				// Accelerate
				posVel += ( posAcc * Time.deltaTime );
				// Translate
				transform.position = transform.position + ( posVel * Time.deltaTime );
				// Rotate
				transform.rotation = transform.rotation * rotVel;
				// Increase current duration
				curDura+=Time.deltaTime;
			}
			else
			{
				Destroy(transform.gameObject);
			}
		}
	}
}
