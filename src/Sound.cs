using UnityEngine;

/// <summary>
/// One playing effect sound (handed back by SoundMgr.PlayEffectSound) so a looping sound can be
/// stopped later.
/// </summary>
public class Sound
{
	AudioSource m_source = null;

	public Sound(AudioSource _source)
	{
		m_source = _source;
	}

	public AudioSource getSource { get { return m_source; } }

	public bool isPlaying
	{
		get { return null != m_source && m_source.isPlaying; }
	}

	/// <summary>
	/// Called when SoundMgr hands the source to another sound.
	/// </summary>
	public void Release()
	{
		m_source = null;
	}

	public void Stop()
	{
		if (null != m_source)
			m_source.Stop();
	}
}
