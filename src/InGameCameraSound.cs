/*
 * Plays an effect clip on demand; the first call loads it from the asset bundle into a field, and
 * later calls reuse it while that field is non-null.
 */
using UnityEngine;

public class InGameCameraSound : MonoBehaviour
{
	AudioClip m_AudioFinishKO;

	void Awake()
	{
	}
    
    // Use this for initialization
	void Start () 
	{
	}

	public void PlayFinishKOSound()
	{
		if (null == m_AudioFinishKO)
		{
			InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("UI_CameraAngleChange.ogg" , INGAMEAUDIO_TYPE.EFFECT , out m_AudioFinishKO);
		}
		
		AudioManager.Instance.PlayAudioClip(m_AudioFinishKO);
	}
}
