// Stand-in for Unity's AudioSource and AudioClip (the engine is not available here): no device, playing is printed.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; } = 1f;
	}

	public class AudioSource : Behaviour
	{
		float m_left;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool isPlaying { get; private set; }

		bool Audible { get { return !mute && volume > 0f; } }

		public void Play()
		{
			if (clip == null) return;
			isPlaying = true;
			m_left = clip.length;
			if (Audible) EngineHost.Print("sound", clip.name + (loop ? " (loop)" : ""));
		}
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null && Audible && volumeScale > 0f) EngineHost.Print("sound", clip.name);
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
