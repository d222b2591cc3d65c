/*
 * Tutorial popup that plays its first animation clip once when entered, primes the static inputs
 * of UIPanelCharacterMixResult from _cinfo, and closes itself when the clip ends. Update watches
 * the clip and calls onClickAutoClose once per entry, guarded by m_animbool. While enabled it sets
 * the shared UIEventListener click-enable time to 100, and it resets that time to 0 when disabled.
 */
using UnityEngine;
using System.Collections;
using MuhanDefine;
using SytaLin;

public class UIPanelTutorialCharacterProcess : UIPopupPanel
{
	/// <summary>
	/// Must be set before EnterPanel, which copies it into UIPanelCharacterMixResult._cinfo.
	/// </summary>
	public static MuhanDefine.iCharacterInfo _cinfo;
	
	private GameMain m_maingame = null;
	public GameObject m_BtnAutoClose = null;
	
	private AnimationState m_animstate = null;
	private bool m_animbool = false;
	
	private void Awake()
	{
		OnAwake();
		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;
	}
	private void OnEnable()
	{		
		UIEventListener._OnClickEnabledTime = 100.0f;
	}
	
	private void OnDisable()
	{
		UIEventListener._OnClickEnabledTime = 0.0f;
	}
	
	private void Start()
	{

	}
	
	private void Update()
	{
		if(m_animstate != null)
		{
			// The clip counts as finished when its time passes its length or reads 0; EnterPanel
			// starts it at 0.01 so the zero test is not met right after entry.
			if(m_animstate.time >= m_animstate.length || m_animstate.time == 0.0f)
			{
				if(m_animbool == false)
				{
					m_animbool = true;
					onClickAutoClose(m_BtnAutoClose);
				}
			}
		}
	}

	public override void EnterPanel()
	{
		// The Animation must hold at least one clip: with none, m_animstate stays null on first
		// entry and setting its time below throws.
		foreach(AnimationState animstate in GetComponent<Animation>())
		{
			m_animstate = animstate;
			break;
		}
		
		m_animbool = false;
		m_animstate.time = 0.01f;

		m_maingame.playAudioClip("UI_Gatcha_Man.ogg");
		
		UIPanelCharacterMixResult._cinfo = _cinfo;
		UIPanelCharacterMixResult._isSuccess = UIPanelCharacterMixResult.MixResultType.Headhunting;
		UIPanelCharacterMixResult._isMailboxReceive = 0;
		UIPanelCharacterMixResult._AgainGacha = 0;
		UIPanelCharacterMixResult._isCharacterExcept = true;
		
		m_popuppanelEntered = true;
	}
	
	public override void ExitPanel()
	{
		m_popuppanelEntered = false;
	}
	
	public IEnumerator onEventAnimation(int intValue)
	{
		yield return new WaitForEndOfFrame();
		
		switch(intValue)
		{
		case 1000: 
			break;
		}
	}
	
	private void onClickAutoClose(GameObject go)
	{
		if(animation != null) {
			animation.Stop();
		}
		
		m_maingame.playAudioClip("UI_MenuOpen.ogg");
		// DontRequireReceiver keeps SendMessage from logging an error when nothing handles the
		// message.
		go.SendMessage("onAnimActivityTriggerEvent", SendMessageOptions.DontRequireReceiver);
	}
}
