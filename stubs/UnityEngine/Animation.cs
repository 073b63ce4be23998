// Stand-in for Unity's legacy Animation (the engine is not available here): clips run for their length, nothing is posed.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		// Unity derives the length from the curves; here the host sets it.
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
	}

	public class AnimationState
	{
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public bool enabled { get; set; }
		public WrapMode wrapMode { get; set; }
		public float length { get { return clip != null ? clip.length : 1f; } }
		public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }

		public bool isPlaying { get { foreach (AnimationState s in m_states.Values) if (s.enabled) return true; return false; } }
		public bool IsPlaying(string name) { AnimationState s; return m_states.TryGetValue(name, out s) && s.enabled; }

		// A name without a clip gets a state of the default length (the art is missing here).
		public AnimationState this[string name] { get { return State(name); } }
		AnimationState State(string name)
		{
			AnimationState s;
			if (!m_states.TryGetValue(name, out s))
			{
				s = new AnimationState { name = name, clip = clip != null && clip.name == name ? clip : null };
				m_states[name] = s;
			}
			return s;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = State(newName);
			s.clip = clip;
			// Stands in for the default clip set in the editor: the first clip added.
			if (this.clip == null) this.clip = clip;
		}
		public AnimationClip GetClip(string name)
		{
			AnimationState s;
			if (m_states.TryGetValue(name, out s) && s.clip != null) return s.clip;
			return clip != null && clip.name == name ? clip : null;
		}

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name)
		{
			foreach (AnimationState o in m_states.Values) o.enabled = false;
			AnimationState s = State(name);
			s.enabled = true;
			s.time = s.speed < 0 ? s.length : 0f;
			return true;
		}
		// No blending here: the new clip starts at once.
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void Stop() { foreach (AnimationState s in m_states.Values) { s.enabled = false; s.time = 0f; } }
		public void Stop(string name) { AnimationState s; if (m_states.TryGetValue(name, out s)) { s.enabled = false; s.time = 0f; } }

		WrapMode ModeOf(AnimationState s)
		{
			if (s.wrapMode != WrapMode.Default) return s.wrapMode;
			if (s.clip != null && s.clip.wrapMode != WrapMode.Default) return s.clip.wrapMode;
			return wrapMode;
		}

		void Advance(float dt)
		{
			foreach (AnimationState s in new List<AnimationState>(m_states.Values))
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				float len = s.length;
				bool over = s.speed >= 0 ? s.time >= len : s.time <= 0f;
				if (!over) continue;
				WrapMode m = ModeOf(s);
				if (m == WrapMode.Loop || m == WrapMode.PingPong) s.time = len > 0 ? Mathf.Repeat(s.time, len) : 0f;
				else if (m == WrapMode.ClampForever) s.time = Mathf.Clamp(s.time, 0f, len);
				else { s.enabled = false; s.time = 0f; }
			}
		}

		internal static void AdvanceAll(float dt)
		{
			foreach (Animation a in EngineHost.LiveComponents<Animation>()) if (a.enabled) a.Advance(dt);
		}

		internal override void EngineEnable() { if (playAutomatically && clip != null && !isPlaying) Play(); }
		internal override void EngineCopied(Component original)
		{
			Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> p in ((Animation)original).m_states)
				states[p.Key] = new AnimationState { name = p.Key, clip = p.Value.clip, speed = p.Value.speed, wrapMode = p.Value.wrapMode };
			m_states = states;
		}
	}
}
