/*
 * On Awake, passes the three music clips assigned in the inspector to static AudioHandler fields,
 * then clears this component's own references to them.
 */
using JsonFx.Json;
using P31RestKit;
using System;
using UnityEngine;


[System.Serializable]
public class AsyncLoader : MonoBehaviour 
{
	public AudioClip backgroundGeneral;
	public AudioClip backgroundRangeResults;
	public AudioClip backgroundInRange;
	
		
	public AsyncLoader()
	{
	
	}

	new public void Awake()
	{
		SetBGM();
	}
	
	new public void SetBGM()
	{
		Debug.Log("~~~~~~ Assinging Audio: ");
		AudioHandler.aBGMusic = backgroundGeneral;
		AudioHandler.aRRMusic = backgroundRangeResults;
		AudioHandler.aIRMusic = backgroundInRange;
		// Cleared only after the hand-off, so AudioHandler keeps the clips.
		backgroundGeneral = null;
		backgroundRangeResults = null;
		backgroundInRange = null;
	}
	
	new public void Main()
	{
	
	}
	
}
