// Stand-in for Unity's legacy Animation (the engine is not available here): clips run for their length, nothing is posed.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Loop = 2 }

	public class AnimationClip : Object
	{
		// Unity derives the length from the curves; the art is missing here, so every clip lasts a second.
		public float length { get { return 1f; } }
		public WrapMode wrapMode { get; set; }
	}

	public class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public bool enabled { get; set; }
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
		public AnimationClip clip { get; set; }

		public bool isPlaying { get { foreach (AnimationState s in m_states.Values) if (s.enabled) return true; return false; } }

		// A name without a clip gets a state of the default length (the art is missing here).
		public AnimationState this[string name] { get { return State(name); } }
		AnimationState State(string name)
		{
			AnimationState s;
			if (!m_states.TryGetValue(name, out s))
			{
				s = new AnimationState { clip = clip != null && clip.name == name ? clip : null };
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
			s.time = 0f;
			return true;
		}
		// No blending here: the new clip starts at once.
		public void CrossFade(string name) { Play(name); }

		void Advance(float dt)
		{
			foreach (AnimationState s in new List<AnimationState>(m_states.Values))
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				// Every clip lasts a second (see AnimationClip.length).
				if (s.time < 1f) continue;
				if (s.clip != null && s.clip.wrapMode == WrapMode.Loop) s.time = Mathf.Repeat(s.time, 1f);
				else { s.enabled = false; s.time = 0f; }
			}
		}

		internal static void AdvanceAll(float dt)
		{
			foreach (Animation a in EngineHost.LiveComponents<Animation>()) if (a.enabled) a.Advance(dt);
		}

		internal override void EngineEnable() { if (clip != null && !isPlaying) Play(); }
		internal override void EngineCopied(Component original)
		{
			Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> p in ((Animation)original).m_states)
				states[p.Key] = new AnimationState { clip = p.Value.clip, speed = p.Value.speed };
			m_states = states;
		}
	}
}
