// Stand-in for UnityEngine.Rigidbody (the engine is not part of this project): state only, no
// physics step. Forces change the velocities as one step of the engine would (a force over one
// frame's time, an impulse at once, both divided by the mass; a torque as on a body of unit
// inertia), but nothing moves the body.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public RigidbodyInterpolation interpolation;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity += mode == ForceMode.Impulse ? force / mass : force / mass * Time.deltaTime;
		}
		public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force), ForceMode.Force); }
		public void AddRelativeTorque(float x, float y, float z)
		{
			angularVelocity += transform.TransformDirection(new Vector3(x, y, z)) * Time.deltaTime;
		}
	}

	public enum ForceMode { Force = 0, Impulse = 1 }

	public enum RigidbodyInterpolation { None = 0, Interpolate = 1 }
}
