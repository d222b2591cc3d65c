using UnityEngine;

using SytaLin;
using MuhanDefine;

public class UIClearGradeContent : MonoBehaviour
{
	public GameObject				m_objectStar;
	public UISlider					m_sliderGrade;
	public bool						m_bUpdateProgress;

	private float					m_tick_increase; 
	private float					m_fProgress;

	void Awake()
	{
		m_sliderGrade.sliderValue = 0f;
		m_objectStar.SetActive(false);

		m_bUpdateProgress = false;		
	}

	void Start()
	{
		
	}

	/// <summary>
	/// Moves the bar toward m_fProgress at m_tick_increase per second, then snaps it to the target
	/// and stops.
	/// </summary>
	void Update()
	{
		if (true == m_bUpdateProgress && null != m_sliderGrade)
		{
			float increase = m_tick_increase * Time.deltaTime;
			m_sliderGrade.sliderValue += increase;
			if (m_sliderGrade.sliderValue >= m_fProgress)
			{
				m_bUpdateProgress = false;
				m_sliderGrade.sliderValue = m_fProgress;
				m_fProgress = 0.0f;
			}
		}		
	}

	/// <summary>
	/// Sets the progress status.
	/// </summary>
	/// <param name="fProgress">진행도(0.0~1.0). bUpdateProgress 가 true 일 경우 fProgress 는 다음 단계의 진행도.</param>
	/// <param name="bUpdateProgress">true 이면 fProgress 로 천천히 진행(주로 Star 단계에서 연출 시). false 이면 바로 처리(주로 F 단계에서 연출 시).</param>
	public void SetProgressStatus(float fProgress, bool bUpdateProgress = false)
	{
		// 0 and full values are set immediately unless bUpdateProgress is true; a rise then
		// animates at 0.1 per second, so 0 to 1 takes about 10 seconds.
		if (fProgress >= 1.0f || fProgress == 0.0f)
		{
			m_fProgress = fProgress;
			if (!bUpdateProgress)
				m_sliderGrade.sliderValue = fProgress;
			m_bUpdateProgress = bUpdateProgress;
			m_tick_increase = 0.1f; // start star only. 10sec
		}
		else
		{
			// Any partial value always animates at 0.3 per second from the current position,
			// whatever bUpdateProgress says.
			m_fProgress = fProgress;
			m_bUpdateProgress = true;
			m_tick_increase = 0.3f; // start to s
		}
	}

	public void SetStartProgressValue(float fStartValue)
	{
		m_sliderGrade.sliderValue = fStartValue;
	}

	public void SetStarSwitch(bool bEnable)
	{
		m_objectStar.SetActive(bEnable);		
	}	
}
