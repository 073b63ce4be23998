// Stand-in for Unity's Camera (the engine is not available here): projection maths over the whole screen.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		// Unity's defaults; nothing here changes them.
		const float fieldOfView = 60f;
		const float nearClipPlane = 0.3f;
		float aspect { get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; } }

		// The first active, enabled camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera c in EngineHost.LiveComponents<Camera>())
					if (c.enabled && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		// Half extents of the view at distance 1 (perspective) or absolute (orthographic).
		Vector2 HalfView()
		{
			float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * aspect, h);
		}
		Vector2 Ndc(Vector3 screen) { return new Vector2(screen.x / Screen.width * 2f - 1f, screen.y / Screen.height * 2f - 1f); }

		public Ray ScreenPointToRay(Vector3 pos)
		{
			Vector2 n = Ndc(pos), h = HalfView();
			Transform t = transform;
			if (orthographic)
				return new Ray(t.position + t.rotation * new Vector3(n.x * h.x, n.y * h.y, nearClipPlane), t.forward);
			Vector3 dir = t.rotation * new Vector3(n.x * h.x, n.y * h.y, 1f);
			return new Ray(t.position + dir * nearClipPlane, dir);
		}

		// pos.z is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 pos)
		{
			Vector2 n = Ndc(pos), h = HalfView();
			float s = orthographic ? 1f : pos.z;
			return transform.position + transform.rotation * new Vector3(n.x * h.x * s, n.y * h.y * s, pos.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			Vector2 h = HalfView();
			float s = orthographic || l.z == 0 ? 1f : l.z;
			float nx = l.x / s / h.x, ny = l.y / s / h.y;
			return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, l.z);
		}
	}
}
