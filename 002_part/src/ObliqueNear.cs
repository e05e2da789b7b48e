/*
 * Before each cull, swaps the camera's projection for an oblique one whose near plane passes
 * through the plane transform's position. That plane faces world down, so geometry on its far side
 * is clipped.
 */
using UnityEngine;

[System.Serializable]
public class ObliqueNear : MonoBehaviour
{
	public Transform plane;

	public virtual Matrix4x4 CalculateObliqueMatrix(Matrix4x4 projection, Vector4 clipPlane)
	{
		// q is the clip-space corner opposite the plane, taken back into camera space. Scaling the
		// plane by 2/dot(plane, q) puts that corner on the far plane.
		var q = projection.inverse * new Vector4(
		                                         Mathf.Sign(clipPlane.x), 
		                                         Mathf.Sign(clipPlane.y), 
		                                         1f, 
		                                         1f);
		var c = clipPlane * (2.0f / (Vector4.Dot (clipPlane, q)));
		// third row = clip plane - fourth row
		projection[2] = c.x - projection[3];
		// Indices 2, 6, 10 and 14 form the third row of the column-major matrix.
		projection[6] = c.y - projection[7];
		projection[10] = c.z - projection[11];
		projection[14] = c.w - projection[15];
		
		return projection;
	}
	
	public virtual void OnPreCull()
	{
		var cam = camera;
		var projectionMatrix = cam.projectionMatrix;
		var worldToCameraMatrix = cam.worldToCameraMatrix;
		var planePos = worldToCameraMatrix.MultiplyPoint(plane.position);
		var planeNormal = worldToCameraMatrix.MultiplyVector(-Vector3.up);
		planeNormal.Normalize();
		var planeNormalVec4 = (Vector4)planeNormal;
		// w = -dot(n, p) makes the camera-space plane pass through the plane's position.
		planeNormalVec4.w = -Vector3.Dot(planeNormal, planePos);
		cam.projectionMatrix = CalculateObliqueMatrix(projectionMatrix, planeNormalVec4);
	}
}
