using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the background music and effect sounds (clips from Resources) on AudioSources of one
/// persistent object. The bgm and effect volumes are kept in PlayerPrefs; a volume of 0 mutes.
/// </summary>
public class SoundMgr : XcSingleton<SoundMgr>
{
	const string BTN_SOUND = "sound/btn";
	const string KEY_SOUND = "sound/btn_key";

	GameObject m_root = null;
	AudioSource m_bgm = null;
	List<Sound> m_effectList = new List<Sound>();

	float m_volume_bgm = 1f;
	float m_volume_effect = 1f;

	public SoundMgr()
	{
		m_volume_bgm = PlayerPrefs.GetFloat("volume_bgm", 1f);
		m_volume_effect = PlayerPrefs.GetFloat("volume_effect", 1f);
	}

	public float getVolume_bgm { get { return m_volume_bgm; } }
	public float getVolume_effect { get { return m_volume_effect; } }

	/// <summary>
	/// Made on first use and kept across scenes; made again if it has been destroyed.
	/// </summary>
	GameObject GetRoot()
	{
		if (null == m_root)
		{
			m_root = new GameObject("SoundMgr");
			Object.DontDestroyOnLoad(m_root);
			m_bgm = m_root.AddComponent<AudioSource>();
			m_bgm.loop = true;
			m_effectList.Clear();
		}
		return m_root;
	}

	public void PlayBgm(string _path)
	{
		GetRoot();
		m_bgm.Stop();
		AudioClip clip = Resources.Load<AudioClip>(_path);
		if (null == clip)
		{
			Debug.LogError("SoundMgr::PlayBgm()[no clip " + _path + "]");
			return;
		}
		m_bgm.clip = clip;
		m_bgm.volume = m_volume_bgm;
		if (m_volume_bgm > 0f)
			m_bgm.Play();
	}

	public void CloseBgm()
	{
		if (null == m_root)
			return;
		m_bgm.Stop();
		m_bgm.clip = null;
	}

	/// <summary>
	/// Plays the clip on a free effect source; returns the Sound, or null when effects are muted
	/// or the clip is missing.
	/// </summary>
	public Sound PlayEffectSound(string _path, bool _isLoop = false)
	{
		if (m_volume_effect <= 0f)
			return null;

		AudioClip clip = Resources.Load<AudioClip>(_path);
		if (null == clip)
		{
			Debug.LogError("SoundMgr::PlayEffectSound()[no clip " + _path + "]");
			return null;
		}

		Sound sound = GetFreeSound();
		AudioSource source = sound.getSource;
		source.clip = clip;
		source.loop = _isLoop;
		source.volume = m_volume_effect;
		source.Play();
		return sound;
	}

	Sound GetFreeSound()
	{
		GameObject root = GetRoot();
		for (int i = 0; i < m_effectList.Count; ++i)
		{
			if (false == m_effectList[i].isPlaying)
			{
				// The old handle lets go of the source so its Stop can't cut the new sound.
				Sound reuse = new Sound(m_effectList[i].getSource);
				m_effectList[i].Release();
				m_effectList[i] = reuse;
				return reuse;
			}
		}
		Sound sound = new Sound(root.AddComponent<AudioSource>());
		m_effectList.Add(sound);
		return sound;
	}

	public void PlayBtnSound()
	{
		PlayEffectSound(BTN_SOUND);
	}

	public void PlaySoundKey()
	{
		PlayEffectSound(KEY_SOUND);
	}

	public void SetVolume_bgm(float _volume, bool _isSave)
	{
		m_volume_bgm = _volume;
		if (null != m_root)
		{
			m_bgm.volume = _volume;
			if (_volume <= 0f)
				m_bgm.Stop();
			else if (false == m_bgm.isPlaying && null != m_bgm.clip)
				m_bgm.Play();
		}
		if (_isSave)
		{
			PlayerPrefs.SetFloat("volume_bgm", _volume);
			PlayerPrefs.Save();
		}
	}

	public void SetVolume_effect(float _volume, bool _isSave)
	{
		m_volume_effect = _volume;
		for (int i = 0; i < m_effectList.Count; ++i)
		{
			m_effectList[i].getSource.volume = _volume;
			if (_volume <= 0f)
				m_effectList[i].Stop();
		}
		if (_isSave)
		{
			PlayerPrefs.SetFloat("volume_effect", _volume);
			PlayerPrefs.Save();
		}
	}
}
