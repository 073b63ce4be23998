// Stand-in for Unity's GameObject (the engine is not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_dontDestroy;
		internal bool m_isPrefab;
		Transform m_transform;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			EngineHost.Register(this);
			foreach (Type t in components)
				if (t != typeof(Transform) && t != typeof(RectTransform)) AddComponent(t);
		}
		// A copy shell for Instantiate: no transform, not registered yet.
		internal GameObject(string name, bool shell) { this.name = name; }
		internal void SetTransform(Transform t) { m_transform = t; t.m_gameObject = this; m_components.Insert(0, t); }

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any int is stored here, whereas Unity only accepts layers 0 to 31 and logs an error
		/// otherwise.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted here, whereas Unity throws when the tag is not defined in the
		/// project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (m_destroyed || m_isPrefab || !m_activeSelf) return false;
				Transform p = m_transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value || m_destroyed) return;
			bool was = activeInHierarchy;
			m_activeSelf = value;
			bool now = activeInHierarchy;
			if (!was && now) EngineHost.Activate(this);
			else if (was && !now) EngineHost.Deactivate(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform) || type == typeof(Transform))
			{
				if (type == typeof(RectTransform) && !(m_transform is RectTransform))
					m_transform = m_transform.ReplaceWith(new RectTransform());
				return m_transform;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			m_components.Add(c);
			if (activeInHierarchy) EngineHost.Awaken(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_components)
				if (c is T t && !c.m_destroyed) return t;
			return default(T);
		}
		public T[] GetComponents<T>() { List<T> l = new List<T>(); Collect(typeof(T), false, true, l); return l.ToArray(); }
		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> l = new List<T>();
			// A prefab template counts as active when its own flags are set.
			bool template = m_transform.root.gameObject.m_isPrefab;
			if (includeInactive || activeInHierarchy || (template && m_activeSelf)) Collect(typeof(T), true, includeInactive, l);
			return l.ToArray();
		}

		// Depth first, self first; inactive children are skipped unless includeInactive.
		void Collect<T>(Type type, bool children, bool includeInactive, List<T> into)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed) into.Add((T)(object)c);
			if (!children) return;
			foreach (Transform ch in m_transform.m_children)
				if (includeInactive || ch.gameObject.m_activeSelf) ch.gameObject.Collect(type, true, includeInactive, into);
		}
	}
}
