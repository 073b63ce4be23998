// Stand-in for Unity's Transform (the engine is not available here).
using System.Collections.Generic;

namespace UnityEngine
{

	public class Transform : Component
	{
		internal Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();
		internal Vector3 m_localPosition;
		internal Quaternion m_localRotation = Quaternion.identity;
		internal Vector3 m_localScale = Vector3.one;

		public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if ((object)p == m_parent) return;
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			bool wasActive = m_gameObject.activeInHierarchy;
			if (m_parent != null) m_parent.m_children.Remove(this);
			m_parent = p;
			if (p != null) p.m_children.Add(this);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			bool nowActive = m_gameObject.activeInHierarchy;
			if (!wasActive && nowActive) EngineHost.Activate(m_gameObject);
			else if (wasActive && !nowActive) EngineHost.Deactivate(m_gameObject);
		}
		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		// Finds a child by name; "a/b" walks down the path.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.m_children) if (c.name == part) { found = c; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Quaternion localRotation { set { m_localRotation = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		public Vector3 lossyScale { get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); } }

		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>
		/// Applies the whole chain's lossyScale and then the world rotation, so a rotated child
		/// under a parent with non-uniform scale comes out unskewed. Unity instead applies each
		/// level's scale and rotation in turn, which can skew the child.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z));
		}

		// AddComponent<RectTransform> on a plain object: the new transform takes this one's place.
		internal Transform ReplaceWith(Transform t)
		{
			GameObject go = m_gameObject;
			t.m_localPosition = m_localPosition; t.m_localRotation = m_localRotation; t.m_localScale = m_localScale;
			t.m_parent = m_parent;
			if (m_parent != null) m_parent.m_children[m_parent.m_children.IndexOf(this)] = t;
			t.m_children = m_children;
			foreach (Transform c in m_children) c.m_parent = t;
			m_children = new List<Transform>();
			m_parent = null;
			go.m_components[go.m_components.IndexOf(this)] = t;
			t.m_gameObject = go;
			m_destroyed = true;
			return t;
		}
	}

	// Point anchors and a centred pivot only: the rect's size is sizeDelta.
	public class RectTransform : Transform
	{
		public enum Axis { Vertical = 1 }
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
		public Rect rect { get { Vector2 s = sizeDelta; return new Rect(-0.5f * s.x, -0.5f * s.y, s.x, s.y); } }
		// The only axis here is Vertical.
		public void SetSizeWithCurrentAnchors(Axis axis, float size) { sizeDelta = new Vector2(sizeDelta.x, size); }
	}
}
