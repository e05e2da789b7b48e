/*
 * Surrounds one tracked BoxCollider with four box colliders on layer 8, leaving only the tracked
 * area uncovered. Init must run first. It takes the passed collider or the inspector one, creates
 * the covers as children, sets GlobalControl.UICOVERON and places them. Update then re-places the
 * covers each frame. Finish clears the flag and destroys the overlay; it runs when
 * GlobalControl.ENDUICOVER is raised or, when enabled, when the tracked object goes inactive.
 */
using UnityEngine;

public class UIFocusOverlay : MonoBehaviour {
	public BoxCollider trackCollider;
	private BoxCollider[] covers;
	private bool isInit = false;
	
	private Vector3 trackPrevPos;
	
	private bool disableOnColliderDisabled = true;
	
	public virtual void Init () {
		Init(null, true);
	}
	
	public virtual void Init (BoxCollider track) {
		Init(track, true);
	}
	
	/// <summary>
	/// If neither source supplies a collider, this returns before isInit is set, so Update and
	/// CalibrateCover do nothing.
	/// </summary>
	public virtual void Init (BoxCollider track, bool isDis) {
		if (track) {
			trackCollider = track;
		}
		
		if (!trackCollider) {
			return;
		}
		
		gameObject.layer = 8;
		
		covers = new BoxCollider[4];
		
		for (int i = 0; i < covers.Length; i++) {
			GameObject newGO = new GameObject();
			newGO.transform.parent = transform;
			newGO.layer = 8;
			covers[i] = (BoxCollider)newGO.AddComponent(typeof(BoxCollider));
			// Each cover is a 10 by 10 box with no depth, which is why placement shifts each one
			// by 5, half its size.
			covers[i].size = new Vector3(10, 10, 0);
		}
		disableOnColliderDisabled = isDis;
		// No position yet, so the first calibration places the covers wherever the track stands.
		trackPrevPos = new Vector3(float.NaN, float.NaN, float.NaN);
		
		GlobalControl.UICOVERON = true;
		
		isInit = true;
	
		CalibrateCover();
	}
	
	public virtual void Finish () {
		GlobalControl.UICOVERON = false;
		Destroy(this.gameObject);
	}
	
	public virtual void Update () {
		if (!isInit) {return;}
		
		if (GlobalControl.ENDUICOVER) {
			GlobalControl.ENDUICOVER = false;
			Finish();
		} else {
			
			CalibrateCover();
		}
	}
	
	public virtual void CalibrateCover() {
		if (!isInit) {return;}
		if (!trackCollider) {
			return;
		}
		
		if (disableOnColliderDisabled && !trackCollider.gameObject.activeInHierarchy) {
			Finish();
		}
		
		// Covers move only when the track's world position changes; a change to its size or
		// rotation alone does not re-place them.
		if (trackCollider.transform.position == trackPrevPos) {
			return;
		} else {
			trackPrevPos = trackCollider.transform.position;
		}
		
		// halfHeight is half the collider height along y, and halfWidth is half its width along x.
		Vector3 halfHeight = new Vector3(0, trackCollider.size.y * 0.5f, 0);
		Vector3 halfWidth = new Vector3(trackCollider.size.x * 0.5f, 0, 0);
		
		Vector3 verticalShift = new Vector3(0, 5, 0);
		Vector3 horizontalShift = new Vector3(5, 0, 0);
		// Cover order is top, bottom, left, right, each centred 5 past that edge. With no scaling,
		// a top edge at y = 20 puts cover 0 at y = 25, so its 10-unit box spans 20 to 30 and meets
		// the edge.
		covers[0].transform.position = trackCollider.transform.TransformPoint(trackCollider.center + halfHeight) + verticalShift;
		covers[1].transform.position = trackCollider.transform.TransformPoint(trackCollider.center - halfHeight) - verticalShift;
		covers[2].transform.position = trackCollider.transform.TransformPoint(trackCollider.center - halfWidth) - horizontalShift;
		covers[3].transform.position = trackCollider.transform.TransformPoint(trackCollider.center + halfWidth) + horizontalShift;
		
		// Each cover is flattened to local z = 0 so all four share the overlay's depth, whatever
		// the track's z.
		Vector3 coverPos0 = covers[0].transform.localPosition;
		coverPos0.z = 0;
		covers[0].transform.localPosition = coverPos0;
		Vector3 coverPos1 = covers[1].transform.localPosition;
		coverPos1.z = 0;
		covers[1].transform.localPosition = coverPos1;
		Vector3 coverPos2 = covers[2].transform.localPosition;
		coverPos2.z = 0;
		covers[2].transform.localPosition = coverPos2;
		Vector3 coverPos3 = covers[3].transform.localPosition;
		coverPos3.z = 0;
		covers[3].transform.localPosition = coverPos3;
	}
}
