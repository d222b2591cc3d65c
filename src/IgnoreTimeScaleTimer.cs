/*
 * Measures real elapsed time from TimeHelper.realtimeSinceStartup with pause and resume; zero in
 * either field means not started or not paused.
 */
using UnityEngine;

public class IgnoreTimeScaleTimer : MonoBehaviour {
	
	private float m_fStartTime;
	private float m_fLastPauseTime;

	public void Play()
	{
		m_fStartTime = TimeHelper.realtimeSinceStartup;
		m_fLastPauseTime = 0;
	}

	public void Stop()
	{
		m_fStartTime = 0;
		m_fLastPauseTime = 0;
	}

	public void Pause()
	{
		m_fLastPauseTime = TimeHelper.realtimeSinceStartup;
	}

	public void Resume()
	{
		if (m_fLastPauseTime > 0)
		{
			// Shifting start by the paused span drops it: start 10, pause at 15, resume at 20
			// moves start to 15.
			m_fStartTime += (TimeHelper.realtimeSinceStartup - m_fLastPauseTime);
			m_fLastPauseTime = 0;
		}
	}

	public bool IsPlaying
	{
		get { return m_fStartTime > 0; }
	}

	public float time
	{
		get
		{ 
			if (m_fStartTime > 0)
			{
				if (m_fLastPauseTime > 0)
				{
					return m_fLastPauseTime - m_fStartTime;
				}
				return TimeHelper.realtimeSinceStartup - m_fStartTime;
			}		
			return 0;
		}
	}
}
