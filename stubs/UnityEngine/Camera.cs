// Stand-in for UnityEngine.Camera (the engine is not part of this project): a perspective or
// orthographic projection as plain math; nothing is rendered.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		Matrix4x4? customProjection;

		public static Camera main
		{
			get
			{
				// Unity gives the first enabled camera tagged MainCamera; this stub takes the
				// camera on whichever object FindWithTag finds, enabled or not.
				GameObject tagged = GameObject.FindWithTag("MainCamera");
				return tagged ? tagged.GetComponent<Camera>() : null;
			}
		}

		/// <summary>
		/// Read-only here and always the screen's ratio; Unity's aspect can be set.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Matrix4x4 projectionMatrix
		{
			get { return customProjection ?? (orthographic ? Ortho() : Perspective()); }
			set { customProjection = value; }
		}
		public Matrix4x4 worldToCameraMatrix
		{
			// The camera looks down its -z in camera space, so its forward axis flips.
			get { return Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1f, 1f, -1f)) * transform.worldToLocalMatrix; }
		}

		Matrix4x4 Perspective()
		{
			float f = 1f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			Matrix4x4 m = Matrix4x4.zero;
			m[0, 0] = f / aspect; m[1, 1] = f;
			m[2, 2] = -(farClipPlane + nearClipPlane) / (farClipPlane - nearClipPlane);
			m[2, 3] = -2f * farClipPlane * nearClipPlane / (farClipPlane - nearClipPlane);
			m[3, 2] = -1f;
			return m;
		}
		Matrix4x4 Ortho()
		{
			Matrix4x4 m = Matrix4x4.identity;
			m[0, 0] = 1f / (orthographicSize * aspect); m[1, 1] = 1f / orthographicSize;
			m[2, 2] = -2f / (farClipPlane - nearClipPlane);
			m[2, 3] = -(farClipPlane + nearClipPlane) / (farClipPlane - nearClipPlane);
			return m;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector4 clip = projectionMatrix * (Vector4)worldToCameraMatrix.MultiplyPoint3x4(position);
			clip.w = clip.w == 0f ? 1f : clip.w;
			Vector3 local = transform.InverseTransformPoint(position);
			return new Vector3((clip.x / clip.w + 1f) / 2f * Screen.width, (clip.y / clip.w + 1f) / 2f * Screen.height, local.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float nx = position.x / Screen.width * 2f - 1f, ny = position.y / Screen.height * 2f - 1f;
			if (orthographic)
			{
				Vector3 origin = transform.TransformPoint(new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, nearClipPlane));
				return new Ray(origin, transform.forward);
			}
			float h = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
			Vector3 dir = transform.TransformDirection(new Vector3(nx * h * aspect, ny * h, 1f));
			return new Ray(transform.position, dir);
		}
	}
}
