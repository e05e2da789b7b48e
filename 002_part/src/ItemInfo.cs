/*
 * Tracks the leftmost start marker and the rightmost end marker of a weapon model along local x
 * and keeps their midpoint as myCentre. CheckCentre reports whether any marker has moved that
 * centre, and GetMyCentre returns originalCentre and myCentre as x and y.
 */
using UnityEngine;

//We want to display extra information about a weapon,
//so put the script on the weapon and register the real-world centre

[System.Serializable]
public class ItemInfo : MonoBehaviour
{
	 public Weapon weaponInfo;
	 public float myCentre;
	 public float originalCentre;

	//Keep track of the weapon markers
	public Transform weaponStart;
	public Transform weaponEnd;
	public Transform weaponParent;
		
	
	public bool adjustedCentre;
	public int runCount = 0;
	
	public bool drawBounds = false;
	
	public void Start()
	{
	}

	 
		//Store the weapon start and end points...averge on the go to get centre
	public void AddMarker(Transform marker)
	{
		//0 check submitted
		if(marker)
		{		
			// weaponStart and weaponEnd must already be set, because the comparisons below read
			// their positions.
			float markerPos = marker.transform.localPosition.x;
			bool resetCentre = false;
			
			// Any name containing Start counts as a start marker; every other marker is treated as
			// an end marker.
			if(marker.name.Contains("Start"))
			{
				if(markerPos < weaponStart.localPosition.x)
				{
					weaponStart = marker;
					resetCentre = true;
					
				}
			}
			else
			{
				if(markerPos > weaponEnd.localPosition.x)
				{
					weaponEnd = marker;
					resetCentre = true;
				}
			
			}
				
			//Neww marker...do adjusment
			if(resetCentre)
			{
				//Adjust centre to match updated marker positions
				myCentre = ((weaponStart.localPosition.x + weaponEnd.localPosition.x) * 0.5f);				
				// Example: a start at -0.4 and an end at 0.6 give a centre of 0.1. A marker that
				// lies inside the current span changes nothing, and myCentre keeps its earlier
				// value.
				adjustedCentre = true;
			}
		
		}	
	}
	
	//Return true if centre ajusted, as this means we have markers
	public bool CheckCentre()
	{
		return adjustedCentre; 		
	}
	
	//Return my centre
	public Vector2 GetMyCentre()
	{
		//Using Vector 2 because we dont know what this value will represent yet - depends on if we even have markers
		return new Vector2(originalCentre, myCentre);	
	}
}
