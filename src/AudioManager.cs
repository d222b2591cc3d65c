/*
 * Keeps one persistent audio object that owns two pools of AudioSources built in Awake: two
 * sources for background audio and twenty for effects. Instance reuses an AudioManager already in
 * the scene, or creates one with an AudioListener that survives scene loads, unless the
 * application is quitting. A play request takes the first idle source of the matching pool and is
 * dropped when none is idle. The on/off switches set every source in a pool to volume 1 or 0, and
 * lookups by clip search the background pool before the effect pool.
 */
using UnityEngine;
using System.Collections.Generic;

using MuhanDefine;

public class AudioManager : MonoBehaviour {
	const int		sameTimePlayBgaCount				= 2;
	const int		sameTimePlayEffectCount				= 20;

	bool				m_isAwake;
	static AudioManager	m_instance;

	public static bool m_isApplicationQuit = false;

	public static AudioManager	Instance {
		get {
			if(m_instance == null) {
				m_instance = FindObjectOfType(typeof(AudioManager)) as AudioManager;
				// During quit nothing is created and Instance can return null, which is why
				// StopClipAudio checks the flag before using it.
				if (m_instance == null && !m_isApplicationQuit) {
					GameObject	obj = new GameObject();
					obj.name = "_AudioManager";
					obj.AddComponent<AudioListener>();
					m_instance = obj.AddComponent(typeof(AudioManager)) as AudioManager;

					DontDestroyOnLoad(m_instance);
				}
			}

			return m_instance;
		}
	}

	void OnApplicationQuit() {
		m_isApplicationQuit = true;
		UILabel._isRuntime = false;
	}

	void Awake () {
		m_isApplicationQuit = false;
		// A Define flag above zero means on; the background state only sets source volumes, while
		// the effect state is also kept in m_isEffect so later effect plays are blocked.
		bool isAudioOn = Define._isBGMPlay>0 ? true : false;
		m_isEffect = Define._isSoundEffect>0 ? true : false;

		if (m_isAwake == false) {
			for (int i=0; i<sameTimePlayBgaCount; ++i) {
				m_vBgaAudioSource.Add(gameObject.AddComponent<AudioSource>());
			}

			for (int i=0; i<sameTimePlayEffectCount; ++i) {
				m_vEffectAudioSources.Add(gameObject.AddComponent<AudioSource>());
			}

			BGAOnOff(isAudioOn);
			EffectOnOff(IsEffect);

			m_isAwake = true;
		}
	}

	List<AudioSource>	m_vBgaAudioSource			= new List<AudioSource>();
	List<AudioSource>	m_vEffectAudioSources		= new List<AudioSource>();
	bool				m_isEffect				= true;

	/// <summary>
	/// Returns the first effect source that is not playing, or null when all twenty are busy, in
	/// which case PlayAudioClip skips the sound without error.
	/// </summary>
	AudioSource GetEmptyEffectAudioSource() {
		foreach(AudioSource s in m_vEffectAudioSources) {
			if (!s.isPlaying) {
				return s;
			}
		}

		return null;
	}

	AudioSource GetEmptyBgaAudioSource() {
		foreach(AudioSource s in m_vBgaAudioSource) {
			if (!s.isPlaying) {
				return s;
			}
		}

		return null;
	}
	/// <summary>
	/// Sources keep their clip after playback ends, so an idle source can be returned; if both
	/// pools hold the clip, the background source wins.
	/// </summary>
	public AudioSource FindAudioSource(AudioClip clip) {
		foreach(AudioSource s in m_vBgaAudioSource) {
			if (s.clip == clip) {
				return s;
			}
		}

		foreach(AudioSource s in m_vEffectAudioSources) {
			if (s.clip == clip) {
				return s;
			}
		}

		return null;
	}


	public void BGAOnOff(bool isOn) {
		float volume			= isOn ? 1.0f : 0.0f;

		foreach(AudioSource s in m_vBgaAudioSource) {
			s.volume = volume;
		}
	}

	public void EffectOnOff(bool isOn) {
		float volume			= isOn ? 1.0f : 0.0f;

		m_isEffect = isOn;

		foreach(AudioSource s in m_vEffectAudioSources) {
			s.volume = volume;
		}
	}

	public void StopBGA() {
		foreach(AudioSource s in m_vBgaAudioSource) {
			s.Stop();
		}
	}
	public void PauseBGA(AudioClip clip) {
		foreach(AudioSource s in m_vBgaAudioSource) {
			if(s.clip == clip) {
				s.Pause();
			}
		}
	}

	public void PauseBGA() {
		foreach(AudioSource s in m_vBgaAudioSource) {
			s.Pause();
		}
	}

	public void ResumeBGA(AudioClip clip) {
		foreach(AudioSource s in m_vBgaAudioSource) {
			if(s.clip == clip) {
				s.Play();
			}
		}
	}

	public void ResumeBGA() {
		foreach(AudioSource s in m_vBgaAudioSource) {
			s.Play();
		}
	}

	public void PlayBGAClip(AudioClip clip, bool isLoop) {
		PlayAudioClip(clip, isLoop, false);
	}

	public void PlayAudioClip(AudioClip clip) {
		PlayAudioClip(clip, false, true);
	}

	/// <summary>
	/// Effect requests are dropped while effects are off, but background requests still play,
	/// through a source whose volume BGAOnOff may have set to zero.
	/// </summary>
	public void PlayAudioClip(AudioClip clip, bool isLoop, bool isEffect) {
		if(clip == null && isLoop == true) {
			return ;
		}

		if(clip == null || m_isEffect == false) {
			if(isEffect == true) {
				return ;
			}
		}

		AudioSource s = null;
		if(isEffect == true) {
			s = GetEmptyEffectAudioSource();
		}
		else {
			s = GetEmptyBgaAudioSource();
		}

		if(s == null) {
			return ;
		}

		s.clip		= clip;
		s.loop		= isLoop;

		s.Play();
	}
	/// <summary>
	/// The given volume and pan stay on that pooled source afterwards, so later plays through the
	/// other overloads reuse them until BGAOnOff or EffectOnOff resets the volume; those methods do
	/// not reset pan.
	/// </summary>
	public void PlayAudioClip(AudioClip clip, bool isLoop, bool isEffect, float volume, float pan = 0.0f) {
		if(clip == null && isLoop == true) {
			return ;
		}

		if(clip == null || m_isEffect == false) {
			if(isEffect == true) {
				return ;
			}
		}

		AudioSource s = null;
		if(isEffect == true) {
			s = GetEmptyEffectAudioSource();
		}
		else {
			s = GetEmptyBgaAudioSource();
		}

		if(s == null) {
			return ;
		}

		s.clip		= clip;
		s.loop		= isLoop;
		s.volume	= volume;
		s.pan		= pan;

		s.Play();
	}

	public void StopAudioClip(AudioClip clip) {
		if(clip == null) {
			return ;
		}

		AudioSource s			= FindAudioSource(clip);
		if(s && s.isPlaying) {
			s.Stop();
		}
	}

	public static void StopClipAudio(AudioClip clip) {
		if(!m_isApplicationQuit) {
			Instance.StopAudioClip(clip);
		}
	}

	/// <summary>
	/// Only the first source holding the clip is checked, so the result is false when that source
	/// is idle even if a later source is still playing the same clip.
	/// </summary>
	public bool IsPlaying(AudioClip clip) {
		AudioSource s		= FindAudioSource(clip);
		if(s == null || !s.isPlaying) {
			return false;
		}

		return true;
	}

	public bool				IsEffect					{ get { return m_isEffect; } }
}
