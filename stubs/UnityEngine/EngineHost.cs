// Stand-in for the engine's player loop and object registry (the engine is not available here); the host drives it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static TextWriter Out = Console.Out;
		public static Action<string> SceneBuilder;
		public static string CurrentScene = "";

		static List<GameObject> s_objects = new List<GameObject>();
		internal static Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();
		static List<Object> s_destroyQueue = new List<Object>();
		static string s_pendingScene;
		static AsyncOperation s_pendingOp;
		static Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

		public static void Print(string kind, string text) { Out.WriteLine("[" + kind + "] " + text); }

		// Every live scene object (inactive and DontDestroyOnLoad ones too; prefab templates not).
		public static IEnumerable<GameObject> AllObjects
		{
			get { return s_objects.FindAll(g => !g.m_destroyed); }
		}

		public static void RegisterPrefab(string path, GameObject prefab) { MakeTemplate(prefab); s_prefabs[path] = prefab; }

		// A template lives outside the scene: nothing on it runs; its copies start active.
		internal static void MakeTemplate(GameObject prefab)
		{
			if (prefab.activeInHierarchy) Deactivate(prefab);
			if (prefab.transform.parent != null) prefab.transform.parent.m_children.Remove(prefab.transform);
			prefab.transform.m_parent = null;
			prefab.m_isPrefab = true;
			prefab.m_activeSelf = true;
			foreach (Transform t in prefab.GetComponentsInChildren<Transform>(true)) s_objects.Remove(t.gameObject);
		}

		public static void SetMouse(float x, float y, bool pressed) { Input.Set(x, y, pressed); }
		public static void PressKey(KeyCode key) { Input.Press(key); }
		public static bool LoadPending { get { return s_pendingScene != null; } }
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

		public static void Reset()
		{
			foreach (GameObject go in s_objects)
			{
				go.m_destroyed = true;
				foreach (Component c in go.m_components) c.m_destroyed = true;
			}
			s_objects.Clear();
			s_prefabs.Clear();
			s_destroyQueue.Clear();
			s_pendingScene = null;
			s_pendingOp = null;
			CurrentScene = "";
			Scheduler.Clear();
			Physics.Clear();
			Resources.Clear();
			Input.Reset();
			Time.Reset();
		}

		public static void Frame(float deltaTime)
		{
			Time.Advance(deltaTime);
			List<MonoBehaviour> list = Behaviours();
			foreach (MonoBehaviour mb in list)
				if (Runs(mb) && !mb.m_started) { mb.m_started = true; Send(mb, "Start", null); }
			// No FixedUpdate is ever sent and triggers are checked exactly once per frame, whereas
			// Unity runs FixedUpdate and trigger callbacks on its fixed timestep, zero or several
			// times per frame.
			Physics.CheckTriggers();
			foreach (MonoBehaviour mb in list) if (Runs(mb) && mb.m_started) Send(mb, "Update", null);
			Scheduler.StepAll(false);
			Animation.AdvanceAll(Time.deltaTime);
			AudioSource.AdvanceAll(Time.deltaTime);
			foreach (MonoBehaviour mb in list) if (Runs(mb) && mb.m_started) Send(mb, "LateUpdate", null);
			Scheduler.StepAll(true);
			DoDestroys();
			DoSceneLoad();
			Input.EndFrame();
		}

		static bool Runs(MonoBehaviour mb) { return !mb.m_destroyed && mb.m_awoken && mb.m_enabled && mb.m_gameObject.activeInHierarchy; }

		internal static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in s_objects)
				foreach (Component c in go.m_components)
					if (c is MonoBehaviour mb && !c.m_destroyed) list.Add(mb);
			return list;
		}
		internal static List<T> LiveComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject go in s_objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.m_components)
						if (c is T t && !c.m_destroyed) list.Add(t);
			return list;
		}

		internal static void Register(GameObject go) { s_objects.Add(go); }

		// Calls a message method (private or public, inherited or overridden) the way the engine does.
		internal static object Send(MonoBehaviour mb, string method, object arg)
		{
			Type type = mb.GetType();
			string key = type.FullName + ":" + method;
			MethodInfo m;
			if (!s_methods.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (c.Name == method && c.GetParameters().Length <= 1 && !c.IsGenericMethod) { m = c; break; }
				s_methods[key] = m;
			}
			if (m == null) return null;
			object r = null;
			try { r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { arg }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
			// Any message method returning an IEnumerator is started as a coroutine here, Update
			// and LateUpdate included, whereas Unity runs only some messages such as Start as
			// coroutines and reports an error for an Update coroutine.
			if (r is System.Collections.IEnumerator routine && !mb.m_destroyed) mb.StartCoroutine(routine);
			return r;
		}

		internal static void Awaken(Component c)
		{
			if (c.m_awoken) return;
			c.m_awoken = true;
			if (c is MonoBehaviour mb) Send(mb, "Awake", null);
			if (c is Behaviour b && b.m_enabled && !c.m_destroyed && c.m_gameObject.activeInHierarchy) c.EngineEnable();
		}

		// go just became active in the hierarchy: Awake (first time) / OnEnable down its active subtree.
		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (c.m_destroyed) continue;
				if (!c.m_awoken) Awaken(c);
				else if (c is Behaviour b && b.m_enabled) c.EngineEnable();
			}
			foreach (Transform ch in go.transform.m_children.ToArray())
				if (ch.gameObject.m_activeSelf && go.activeInHierarchy) Activate(ch.gameObject);
		}

		// go just stopped being active: OnDisable and coroutines stopped down the subtree that was active.
		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				if (c.m_destroyed || !c.m_awoken) continue;
				if (c is MonoBehaviour mb) Scheduler.StopAll(mb);
				if (c is Behaviour b && b.m_enabled) c.EngineDisable();
			}
			foreach (Transform ch in go.transform.m_children.ToArray())
				if (ch.gameObject.m_activeSelf) Deactivate(ch.gameObject);
		}

		internal static void QueueDestroy(Object obj) { s_destroyQueue.Add(obj); }

		static void DoDestroys()
		{
			List<Object> due = s_destroyQueue;
			s_destroyQueue = new List<Object>();
			foreach (Object o in due) DestroyNow(o);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) Deactivate(go);
				Transform t = go.transform;
				if (t.m_parent != null) { t.m_parent.m_children.Remove(t); t.m_parent = null; }
				DestroyTree(go);
			}
			else if (obj is Transform tr) DestroyNow(tr.gameObject);
			else if (obj is Component c)
			{
				if (c.m_gameObject != null && c.m_awoken && c.m_gameObject.activeInHierarchy)
				{
					if (c is MonoBehaviour mb) Scheduler.StopAll(mb);
					if (c is Behaviour b && b.m_enabled) c.EngineDisable();
				}
				if (c is MonoBehaviour m && c.m_awoken) Send(m, "OnDestroy", null);
				c.m_destroyed = true;
				if (c.m_gameObject != null) c.m_gameObject.m_components.Remove(c);
			}
			else obj.m_destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
				if (c is MonoBehaviour mb && c.m_awoken && !c.m_destroyed) Send(mb, "OnDestroy", null);
			go.m_destroyed = true;
			foreach (Component c in go.m_components) c.m_destroyed = true;
			s_objects.Remove(go);
			foreach (Transform ch in go.transform.m_children.ToArray()) DestroyTree(ch.gameObject);
		}

		internal static AsyncOperation QueueSceneLoad(string name)
		{
			s_pendingScene = name;
			s_pendingOp = new AsyncOperation();
			return s_pendingOp;
		}

		static void DoSceneLoad()
		{
			if (s_pendingScene == null) return;
			string name = s_pendingScene;
			AsyncOperation op = s_pendingOp;
			s_pendingScene = null;
			s_pendingOp = null;
			foreach (GameObject go in s_objects.ToArray())
				if (!go.m_destroyed && go.transform.m_parent == null && !go.m_dontDestroy) DestroyNow(go);
			CurrentScene = name;
			Print("scene", name);
			if (SceneBuilder != null) SceneBuilder(name);
			op.isDone = true;
		}
	}
}
