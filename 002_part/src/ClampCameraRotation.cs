/*
 * Holds static yaw and pitch limits for the camera and clamps rotation angles to them. Init sets
 * the limits from the active event, ladder pack and game mode. SetCameraBounds and
 * RestrictMarksmanCamera save the current limits before replacing them, so RestoreCameraBounds or
 * ForceRestoreCameraBounds can put them back. Only one earlier pair is kept, so a second change
 * before a restore loses the first saved pair. RestrictCameraBounds eases both axes toward one
 * target pair each frame until RestoreCameraBounds clears its flag.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ClampCameraRotation {
			[System.NonSerialized]
			static public Vector2 horizontalCameraBounds;
			[System.NonSerialized]
			static public Vector2 verticalCameraBounds;
			[System.NonSerialized]
			static public Vector2 previousHorizontalBounds = Vector2.zero;
			[System.NonSerialized]
			static public Vector2 previousVerticalBounds = Vector2.zero;
			[System.NonSerialized]
			 static public Vector2 marksmanHorizontalWindowBounds = new Vector2(-10f, 8.25f);
			[System.NonSerialized]
			 static public Vector2 marksmanVerticalWindowBounds = new Vector2(-5.5f, 2f);

			[System.NonSerialized]
			static public bool restrictCameraBounds;

	 static public	void  Init (){
	marksmanHorizontalWindowBounds = PackHandler.GetMarksmanCameraBounds(1, GlobalControl.CURRENTACTIVELADDER.ladderPack);
	marksmanVerticalWindowBounds = PackHandler.GetMarksmanCameraBounds(2, GlobalControl.CURRENTACTIVELADDER.ladderPack);
	
	horizontalCameraBounds = GlobalControl.CURRENTACTIVEEVENT.eventCameraBounds;
	if(GlobalControl.CURRENTGAMEMODE == GameMode.MarksmanRange) verticalCameraBounds = new Vector2(-20, 15);
	else verticalCameraBounds = new Vector2(-70, 50);
	
	// The saved pair starts equal to the current limits, so a restore before any change leaves the
	// limits as they are.
	previousHorizontalBounds = horizontalCameraBounds;
	previousVerticalBounds = verticalCameraBounds;
}

 static public	float  ClampRotation ( float rotation, Vector2 definedCameraBounds  ){
	// A zero bounds pair turns clamping off for that axis.
	if(definedCameraBounds == Vector2.zero) return rotation;
	// Angles above 180 up to 360 are read as turns below zero, so only the lower bound applies,
	// shifted by 360: with bounds (-20, 15), 330 becomes 340.
	if(rotation > 180 && rotation <= 360) rotation = Mathf.Clamp(rotation, definedCameraBounds.x + 360, 360);
	else {
		if(rotation > 360) rotation -= 360;
		// With bounds (-20, 15), 30 becomes 15 and 370 becomes 10.
		rotation = Mathf.Clamp(rotation, definedCameraBounds.x, definedCameraBounds.y);
	}
		
	
	return rotation;
}

 static public	IEnumerator  RestrictCameraBounds ( Vector2 newBounds  ){

	restrictCameraBounds = true;
	while(restrictCameraBounds)
	{
		// Each frame covers 5% of the remaining gap, so the limits approach newBounds without
		// reaching them exactly.
		horizontalCameraBounds.x = Mathf.Lerp(horizontalCameraBounds.x, newBounds.x, 0.05f);
		horizontalCameraBounds.y = Mathf.Lerp(horizontalCameraBounds.y, newBounds.y, 0.05f);
		
		verticalCameraBounds.x = Mathf.Lerp(verticalCameraBounds.x, newBounds.x, 0.05f);
		verticalCameraBounds.y = Mathf.Lerp(verticalCameraBounds.y, newBounds.y, 0.05f);
		yield return null;
	}
}

 static public	void  RestrictMarksmanCamera (){
	previousHorizontalBounds = horizontalCameraBounds;
	previousVerticalBounds = verticalCameraBounds;
	
	horizontalCameraBounds = marksmanHorizontalWindowBounds;
	verticalCameraBounds = marksmanVerticalWindowBounds;
}

 static public	void  SetCameraBounds ( Vector2 newBoundsX , Vector2 newBoundsY  ){
	previousHorizontalBounds = horizontalCameraBounds;
	previousVerticalBounds = verticalCameraBounds;
	
	horizontalCameraBounds = newBoundsX;
	verticalCameraBounds = newBoundsY;
}

 static public	Vector4  GetCameraBounds (){
	// x and y are the horizontal minimum and maximum, z and w the vertical ones.
	return new Vector4( horizontalCameraBounds.x, horizontalCameraBounds.y, verticalCameraBounds.x, verticalCameraBounds.y );
}

 static public	void  RestoreCameraBounds (){
	// Clearing the flag ends the easing coroutine at its next frame, before it can move the
	// restored limits.
	restrictCameraBounds = false;
	horizontalCameraBounds = previousHorizontalBounds;
	verticalCameraBounds = previousVerticalBounds;
}

 /// <summary>
 /// The flag stays set here, so a running easing coroutine keeps pulling the restored limits toward
 /// its target.
 /// </summary>
 static public	void  ForceRestoreCameraBounds (){
	horizontalCameraBounds = previousHorizontalBounds;
	verticalCameraBounds = previousVerticalBounds;
}
	}
