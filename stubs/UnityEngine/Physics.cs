// Stand-in for UnityEngine.Physics and RaycastHit (the engine is not part of this project): a ray
// hits nothing unless an enabled box or sphere collider of an active object lies on it; the
// nearest hit is reported. As in the engine, a ray that starts inside a collider does not hit it,
// and objects on the "Ignore Raycast" layer (2) are not hit by default.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		const int IgnoreRaycastLayer = 2;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = default(RaycastHit);
			float nearest = distance;
			bool any = false;
			foreach (Object o in new List<Object>(Engine.LiveObjects(typeof(Collider))))
			{
				Collider c = (Collider)o;
				if (!c.enabled || c.gameObject.layer == IgnoreRaycastLayer) continue;
				float at;
				if (c is BoxCollider box) { if (!HitBox(ray, box, out at)) continue; }
				else if (c is SphereCollider sphere) { if (!HitSphere(ray, sphere, out at)) continue; }
				else continue;
				if (at > nearest) continue;
				nearest = at;
				any = true;
				hitInfo = new RaycastHit { collider = c, point = ray.GetPoint(at) };
			}
			return any;
		}

		// The box lies in the object's local space: the ray is taken there and tested against the
		// box's slabs.
		static bool HitBox(Ray ray, BoxCollider box, out float distance)
		{
			distance = 0f;
			Matrix4x4 toLocal = box.transform.worldToLocalMatrix;
			Vector3 origin = toLocal.MultiplyPoint3x4(ray.origin);
			Vector3 direction = toLocal.MultiplyVector(ray.direction);
			Vector3 min = box.center - box.size / 2f, max = box.center + box.size / 2f;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(direction[i]) < 1e-8f)
				{
					if (origin[i] < min[i] || origin[i] > max[i]) return false;
					continue;
				}
				float t1 = (min[i] - origin[i]) / direction[i], t2 = (max[i] - origin[i]) / direction[i];
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			if (near > far || near < 0f) return false;
			// The local ray keeps the world ray's parameter, which is the distance along it.
			distance = near;
			return true;
		}

		// The sphere's centre follows the object; its radius grows with the object's largest scale.
		static bool HitSphere(Ray ray, SphereCollider sphere, out float distance)
		{
			distance = 0f;
			Transform t = sphere.transform;
			Vector3 center = t.TransformPoint(sphere.center);
			Matrix4x4 m = t.localToWorldMatrix;
			float scale = Mathf.Max(m.MultiplyVector(Vector3.right).magnitude, m.MultiplyVector(Vector3.up).magnitude, m.MultiplyVector(Vector3.forward).magnitude);
			float radius = sphere.radius * scale;
			Vector3 toCenter = center - ray.origin;
			if (toCenter.sqrMagnitude <= radius * radius) return false;
			float along = Vector3.Dot(toCenter, ray.direction);
			float offSquared = toCenter.sqrMagnitude - along * along;
			if (along < 0f || offSquared > radius * radius) return false;
			distance = along - Mathf.Sqrt(radius * radius - offSquared);
			return true;
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
	}
}
