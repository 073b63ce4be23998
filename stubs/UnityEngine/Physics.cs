// Stand-in for Unity's physics queries and colliders (the engine is not available here).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger { get; set; }
		// World-space box around the shape (rotation is ignored).
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		internal bool Overlaps(Collider other) { return bounds.Intersects(other.bounds); }
		internal bool Cast(Ray ray, out float distance) { return bounds.IntersectRay(ray, out distance); }
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			float d;
			hitInfo = new RaycastHit();
			if (!Cast(ray, out d) || d > maxDistance) return false;
			hitInfo = new RaycastHit(this, d);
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

	public class Rigidbody : Component
	{
		// Nothing is simulated here.
		public bool isKinematic { set { } }
	}

	public struct RaycastHit
	{
		internal RaycastHit(Collider c, float d) { collider = c; distance = d; }
		public Collider collider { get; private set; }
		public float distance { get; private set; }
	}

	public struct LayerMask
	{
		static readonly List<string> s_names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		/// <summary>
		/// Only the built-in names in this list resolve. A layer named in a project's settings
		/// gives -1 here, whereas Unity returns its index.
		/// </summary>
		public static int NameToLayer(string layerName) { return s_names.IndexOf(layerName); }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();

		// The nearest active collider on a layer in layerMask.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in EngineHost.LiveComponents<Collider>())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				RaycastHit h;
				if (c.Raycast(ray, out h, maxDistance) && (!found || h.distance < hitInfo.distance)) { hitInfo = h; found = true; }
			}
			return found;
		}

		// Sends OnTriggerEnter both ways for each pair of colliders (one a trigger) that began to overlap.
		internal static void CheckTriggers()
		{
			// A pair needs no Rigidbody here, whereas Unity raises trigger events only when one of
			// the two colliders has one. OnTriggerStay and OnTriggerExit are never sent.
			List<Collider> all = EngineHost.LiveComponents<Collider>();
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
			// Only enabled scripts get the message, whereas Unity also sends trigger messages to
			// disabled MonoBehaviours.
			foreach (Component c in to.gameObject.m_components.ToArray())
				if (c is MonoBehaviour mb && !c.m_destroyed && mb.isActiveAndEnabled) EngineHost.Send(mb, "OnTriggerEnter", other);
		}
		internal static void Clear() { s_touching.Clear(); }
	}
}
