using UnityEngine;

/// <summary>
/// Plays the clips of an in-game overlay's Animation. Play starts a clip unless it is already
/// playing; PlayNow restarts it from the beginning.
/// </summary>
public class InGameAnimationControl : MonoBehaviour
{
	public Animation m_Animation;

	public void Play(string strClip)
	{
		if (!m_Animation.IsPlaying(strClip))
		{
			m_Animation.Play(strClip);
		}
	}

	public void PlayNow(string strClip)
	{
		m_Animation.Stop();
		m_Animation.Play(strClip);
	}

	public void Stop()
	{
		m_Animation.Stop();
	}
}
