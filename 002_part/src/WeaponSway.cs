/*
 * Rocks each object that carries this component back and forth about its local up or right axis,
 * with amplitude and frequency shared by all of them through static fields. Sway derives those
 * values from the active weapon's weight, barrel length and stability, then Sway(true) starts a
 * sine-driven coroutine on each component; Sway(false), or any call during playback, stops them
 * all.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WeaponSway : MonoBehaviour
{
	public SwayAxis swayAxis;
	[System.NonSerialized]
	public static float amplitude = 0.01f;
	[System.NonSerialized]
	public static float frequency = 0.01f;
	[System.NonSerialized]
	public static float swayMultiplier = 0.75f;
	[System.NonSerialized]
	public static WeaponSway[] weaponSways;
	private Vector3 swayAxisVector;
	private bool swaying;
	private float randomOffset;
	public virtual void Awake()
	{
		if(GlobalControl.CURRENTGAMEMODE != GameMode.MarksmanRange)
		{
			// Destroy takes effect later, so the switch below still runs.
			Destroy(this);
		}
		switch(swayAxis)
		{
			case SwayAxis.up:
				swayAxisVector = Vector3.up;
				break;
			case SwayAxis.right:
				swayAxisVector = Vector3.right;
				break;
			default:
				break;
		}
	}
	
	public static void  Sway()
	{
		float weight = GlobalControl.ACTIVEWEAPON.characteristics.weight;
		float barrelLength = GlobalControl.ACTIVEWEAPON.characteristics.barrelLength;
		// Amplitude is 0.02 times weight over barrel length, so weight 4 and barrel length 0.5
		// give 0.16; frequency is 0.02 over stability, so stability 0.5 gives 0.04 cycles per
		// second.
		amplitude = 1.0f / (barrelLength / weight) * 0.02f;
		float stability = GlobalControl.STABILITY[GlobalControl.ACTIVEWEAPON.weaponID];
		frequency = 1 / stability * 0.02f;
		HandleBipod();
		Sway(true);
	}
	
	public static void  HandleBipod()
	{
		bool bipodAvailable = GlobalControl.BIPODSTABILITYBONUS[GlobalControl.ACTIVEWEAPON.weaponID] > 0; 
		bool ladderIsMarksman = GlobalControl.CURRENTACTIVELADDER.ladderName == "Marksman";
		if(bipodAvailable)
		{
			if(ladderIsMarksman)
			{
				// A bipod on the Marksman ladder cuts amplitude to 40 percent and doubles
				// frequency.
				amplitude *= 0.4f;
				frequency *= 2;
			}
		}
	}
	
	public static void  Sway( float amplitude ,  float frequency )
	{
		WeaponSway.amplitude = amplitude;
		WeaponSway.frequency = frequency;
		Sway(true);
	}
	
	public static void  InitSway()
	{
		weaponSways = (WeaponSway[])Object.FindObjectsOfType(typeof(WeaponSway));
	}
	
	public static void  Sway(bool start)
	{
		GlobalControl.swayTracker = amplitude;
		if (weaponSways == null) {
			// The component list is found once and cached; components created later are not
			// included.
			weaponSways = (WeaponSway[] )Object.FindObjectsOfType(typeof(WeaponSway));
		}
		int j = 0;
		WeaponSway[] sways = weaponSways;
		int swayCount = sways.Length;
		
		while(j < swayCount)
		{
			// A start stops at the first component that is already swaying, so components after it
			// in the array are not started on this call; a stop clears every one.
			if(sways[j].swaying && start && (!PlaybackHandler.PLAYBACK_isPlayback))
			{
				break;
			}
			if(start && (!PlaybackHandler.PLAYBACK_isPlayback))
			{
				sways[j].StartSway();
			}
			else
			{
				sways[j].swaying = false;
			}
			j++;
		}
	}
	
	private void  StartSway()
	{
		StartCoroutine(DoSway());
		StartCoroutine(Randomize());
	}
	
	private IEnumerator DoSway()
	{
		if(!swaying)
		{
			swaying = true;
			const float FULL_CYCLE = Mathf.PI * 2;
			while(swaying)
			{
				float swayEffect = (float)(amplitude
						* GlobalControl.amplifyMultiplier
						* 0.5f
						* System.Math.Sin(FULL_CYCLE * frequency * (Time.time + randomOffset))
						* swayMultiplier);
				// Rotate adds this angle to the current rotation each frame, so the tilt is the
				// running sum of these values.
				transform.Rotate(swayAxisVector, swayEffect);
				yield return null;
			}
		}
		yield break;
	}
	
	IEnumerator Randomize()
	{
		while(swaying)
		{
			float randomTarget = UnityEngine.Random.Range(1f, 10f);
			while(randomOffset != randomTarget && swaying)
			{
				// randomOffset shifts each component's sine phase, ping-ponging between 0 and a
				// random limit from 1 to 10.
				randomOffset = Mathf.PingPong(Time.time, randomTarget);
				yield return null;
			}
		}
		yield break;
	}

	[System.Serializable]
	public enum SwayAxis
	{
		up = 0,
		right = 1,
	}
}
