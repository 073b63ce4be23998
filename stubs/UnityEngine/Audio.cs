// Stand-in for Unity's AudioSource and AudioClip (the engine is not available here): no device, playing is printed.
namespace UnityEngine
{
	// The sound files are missing here: every clip plays for one second.
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		float m_left;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }

		public void Play()
		{
			if (clip == null) return;
			isPlaying = true;
			m_left = 1f;
			if (volume > 0f) EngineHost.Print("sound", clip.name + (loop ? " (loop)" : ""));
		}
		public void Stop() { isPlaying = false; }

		internal static void AdvanceAll(float dt)
		{
			foreach (AudioSource a in EngineHost.LiveComponents<AudioSource>())
			{
				if (!a.isPlaying || a.loop || !a.enabled) continue;
				a.m_left -= dt;
				if (a.m_left <= 0f) a.isPlaying = false;
			}
		}
		internal override void EngineDisable() { isPlaying = false; }
	}
}
