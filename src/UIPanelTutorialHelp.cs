/*
 * Paged help popup: the left and right buttons move the scroll bar by one page step, and every 0.2
 * s the page label is recomputed from the dragged panel's x offset. Enabling resets the label and
 * scroll position and hides both arrows, and the escape key closes the popup while the current
 * scene is "Main".
 */
using UnityEngine;
using MuhanDefine;
using SytaLin;


public class UIPanelTutorialHelp : UIPopupPanel
{
	/// <summary>
	/// Must be at least 2, since the button step is 1 / (m_maxPageNo - 1).
	/// </summary>
	public int m_maxPageNo = 3;
	public GameObject m_BtnExit = null;
	public UIDraggablePanel m_dragPanel = null;
	public UILabel m_strPageNo = null;
	public UIScrollBar m_scrollBar = null;
	public GameObject m_BtnLeft = null;
	public GameObject m_BtnRight = null;
	
	private float m_timerupdate = 0.0f;
	
	private void Awake()
	{
		OnAwake();
		Define.Instance.AddClickEventListener(m_BtnExit, onClickExit);
		Define.Instance.AddClickEventListener(m_BtnLeft, onClickLeft);
		Define.Instance.AddClickEventListener(m_BtnRight, onClickRight);
	}
	
	private void OnEnable()
	{
		m_strPageNo.text = "0 / " + m_maxPageNo;
		if(m_scrollBar != null)
		{
			m_scrollBar.scrollValue = 0.0f;
		}
		if(m_BtnLeft != null)
		{
			m_BtnLeft.SetActive(false);
		}
		if(m_BtnRight != null)
		{
			m_BtnRight.SetActive(false);
		}
	}
	
	private void Update()
	{
		// Throttles the page-label refresh to one update every 0.2 s.
		m_timerupdate += Time.deltaTime;
		
		if(m_timerupdate > 0.2f)
		{
			m_timerupdate = 0.0f;
			OnDragFinished();
		}
		
		if(MuhanDefine.Define._currentScene == "Main" &&
			GameMain.isEscapeKey() == true)
		{
			onClickExit(m_BtnExit);
		}
	}
	
	void OnDragFinished()
	{
		// Both values are cast to int before dividing, so partial drags round toward zero: with a
		// 600 clip width, x = -1200 gives page 3 and x = -899 gives page 2; a clip width under 1
		// divides by zero.
		int intvalue = Mathf.Abs((int)m_dragPanel.panel.transform.localPosition.x / (int)m_dragPanel.panel.clipRange.z) + 1;
		m_strPageNo.text = intvalue + " / " + m_maxPageNo;
	}
	
	
	void onClickExit( GameObject go )
	{
		GameMain.GetGameMain().playAudioClip("UI_Button.ogg");
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	void onClickLeft(GameObject go)
	{
		if(m_scrollBar != null)
		{
			// One step is 1/(N-1) of the scroll range; the move is skipped when it would leave 0..1,
			// and float drift can make the last step be skipped.
			float a = 1.0f / (m_maxPageNo - 1);
			if(m_scrollBar.scrollValue - a >= 0.0f)
			{
				m_scrollBar.scrollValue -= a;
			}
		}
	}
	void onClickRight(GameObject go)
	{
		if(m_scrollBar != null)
		{
			// Mirror of onClickLeft: with 3 pages the step is 0.5, so the bar moves between 0, 0.5
			// and 1.
			float a = 1.0f / (m_maxPageNo - 1);
			if(m_scrollBar.scrollValue + a <= 1.0f)
			{
				m_scrollBar.scrollValue += a;
			}
		}
	}
}
