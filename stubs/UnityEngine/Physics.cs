// Stand-in for Unity's physics queries and colliders (the engine is not available here).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		// World-space box around the shape (rotation is ignored).
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		internal virtual bool Overlaps(Collider other) { return bounds.Intersects(other.bounds); }
		internal virtual bool Cast(Ray ray, out float distance) { return bounds.IntersectRay(ray, out distance); }
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			float d;
			hitInfo = new RaycastHit();
			if (!Cast(ray, out d) || d > maxDistance) return false;
			hitInfo = new RaycastHit(this, ray.GetPoint(d), d);
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = Vector3.Scale(size, transform.lossyScale);
				return new Bounds(transform.TransformPoint(center), new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		internal float worldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); } }
		internal Vector3 worldCenter { get { return transform.TransformPoint(center); } }
		public override Bounds bounds { get { float r = worldRadius; return new Bounds(worldCenter, new Vector3(r, r, r) * 2f); } }
		internal override bool Overlaps(Collider other)
		{
			float r = worldRadius;
			if (other is SphereCollider s) { float rr = r + s.worldRadius; return (worldCenter - s.worldCenter).sqrMagnitude <= rr * rr; }
			return other.bounds.SqrDistance(worldCenter) <= r * r;
		}
		internal override bool Cast(Ray ray, out float distance)
		{
			Vector3 oc = ray.origin - worldCenter;
			float r = worldRadius, b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r;
			distance = 0;
			if (c <= 0) return true;
			float disc = b * b - c;
			if (disc < 0 || b > 0) return false;
			distance = -b - Mathf.Sqrt(disc);
			return true;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
	}

	public struct RaycastHit
	{
		internal RaycastHit(Collider c, Vector3 p, float d) { collider = c; point = p; distance = d; }
		public Collider collider { get; private set; }
		public Vector3 point { get; private set; }
		public float distance { get; private set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct LayerMask
	{
		static readonly List<string> s_names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public int value;
		public static int NameToLayer(string layerName) { return s_names.IndexOf(layerName); }
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		static HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }
		// The nearest active, enabled collider on a layer in layerMask.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in EngineHost.LiveComponents<Collider>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				RaycastHit h;
				if (c.Raycast(ray, out h, maxDistance) && (!found || h.distance < hitInfo.distance)) { hitInfo = h; found = true; }
			}
			return found;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}

		// Sends OnTriggerEnter both ways for each pair of colliders (one a trigger) that began to overlap.
		internal static void CheckTriggers()
		{
			List<Collider> all = EngineHost.LiveComponents<Collider>();
			all.RemoveAll(c => !c.enabled);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
					if (a.GetInstanceID() > b.GetInstanceID()) { Collider s = a; a = b; b = s; }
					now.Add((a, b));
				}
			HashSet<(Collider, Collider)> before = s_touching;
			s_touching = now;
			foreach ((Collider a, Collider b) in now)
			{
				if (before.Contains((a, b))) continue;
				SendTrigger(a, b);
				if (b) SendTrigger(b, a);
			}
		}
		static void SendTrigger(Collider to, Collider other)
		{
			if (!to || !other) return;
			foreach (Component c in to.gameObject.m_components.ToArray())
				if (c is MonoBehaviour mb && !c.m_destroyed && mb.isActiveAndEnabled) EngineHost.Send(mb, "OnTriggerEnter", other);
		}
		internal static void Clear() { s_touching.Clear(); }
	}
}
