/*
 * Plays an awakening sequence for the character held in the static _cinfo. EnterPanel restarts the
 * panel's first animation clip, registers a reply handler, sends an awaken request for that
 * character's slot and loads the character model. The reply handler updates gold, awaken materials
 * and the character record, passes the outcome to UIPanelCharacterMixResult's static fields, and
 * sets m_isReceive. Update waits until the clip is at its end or at zero and the reply has
 * arrived, then runs onClickAutoClose once. In test mode no request is sent and Update forces the
 * reply flag to true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MuhanDefine;
using SytaLin;

public class UIPanelAwakeProcess : UIPopupPanel {

	/// <summary>
	/// Must be set by the caller before EnterPanel; its Slot is sent in the request.
	/// </summary>
	public static iCharacterInfo _cinfo;

	GameMain 		m_maingame;

	public GameObject		m_BtnAutoClose;
	public GameObject		m_BtnAutoPrevious;
	public GameObject		m_parentCharacter;

	/// <summary>
	/// Latches the auto-close so it fires only once per EnterPanel; both flags are cleared again
	/// there.
	/// </summary>
	bool m_animbool;
	bool m_isReceive;
	AnimationState 			m_animstate;
	// Use this for initialization
	void Awake () {
		OnAwake();
		
		m_maingame = GameMain.GetGameMain();
		
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;
	}

	void OnEnable()
	{
		// Holds the shared click timing value at 100 while this panel is enabled; OnDisable puts
		// it back to 0.
		UIEventListener._OnClickEnabledTime = 100.0f;
		m_isReceive = false;
	}
	void OnDisable()
	{
		UIEventListener._OnClickEnabledTime = 0.0f;
	}

	void Start() {
	}

	void Update () {
		if(m_animstate != null)
		{
			// A time of exactly zero is treated the same as reaching the clip's length.
			if(m_animstate.time >= m_animstate.length || m_animstate.time == 0)
			{
				if(Define.Instance.isTestMode)
					m_isReceive = true;

				if(!m_animbool && m_isReceive)
				{
					m_isReceive = false;
					m_animbool = true;
					onClickAutoClose(m_BtnAutoClose);
				}
			}
		}
	}

	public override void EnterPanel()
	{
		// Only the first animation state is kept, and Update polls it.
		foreach(AnimationState iter in animation)
		{
			m_animstate = iter;
			break;
		}

		m_animbool = false;
		m_isReceive = false;
		m_animstate.time = 0.01f;
		if(animation != null)
		{
			animation.Stop();
			animation.Play();
		}

		if(!Define.Instance.isTestMode)
		{
			// Assigned before sending, so the reply is routed here; this replaces any earlier
			// OnAwakenChar handler.
			WebClient.Instance.EventDelegate.OnAwakenChar = AwakeCharacterCallback;
			CAwakenCharRequest c = new CAwakenCharRequest();
			c.i16CharSlot = (short)_cinfo.Slot;
			WebClient.Instance.Command.AwakenChar(c);
			
			m_maingame.load_character(_cinfo, m_parentCharacter.transform, LayerMask.NameToLayer("GUI3DViewport"), true, false);
			m_maingame.apply_characterAnim(m_parentCharacter.GetComponentInChildren<Animator>(), false);
		}
		m_maingame.playAudioClip("UI_Gatcha_Man.ogg", false);
		
		m_popuppanelEntered = true;
	}

	public override void ExitPanel()
	{m_popuppanelEntered = false;}

	// 애니메이션 이벤트 함수.
	public IEnumerator onEventAnimation(int intValue)
	{
		yield return new WaitForEndOfFrame();

		if(intValue == 1000)
		{
		}
	}
	
	public override void ReponseMessageBox(int clickType)
	{
		// 버튼의 애니메이션을 원래적대로 돌린다.
		m_BtnAutoPrevious.SendMessage("onAnimActivityPreviousRestore");
	}

	void changeAwakeMaterial(CAwakenMaterialInfo info)
	{
		for (int i = 0; i < iLogin.Inst.ArrAwakenMaterials.Count; i++)
		{
			iAwakenMaterial mat = iLogin.Inst.ArrAwakenMaterials[i];

			// Matches on both element type and grade, and updates only the first match; materials
			// not already in the local list are ignored.
			if((int)info.eElementalType == mat.ElementType && info.u8Grade == mat.Grade)
			{
				mat.Count = info.i16Cnt;
				mat.PrevCount = info.i16PrevCnt;
				// Writes the updated entry back to the same index.
				iLogin.Inst.ArrAwakenMaterials[i] = mat;
				break;
			}
		}
	}

	
	// 캐릭터 각성 노티 콜백
	void AwakeCharacterCallback(CAwakenCharNotify notify)
	{
		bool IsResult = notify.Result;
		int ErrorCode = notify.ErrorCode;
		
		if (IsResult)
		{
			// A value of -1 or lower leaves the stored gold unchanged.
			if(notify.i32RemainGold > -1)
				iLogin.Inst.GameMoney = notify.i32RemainGold;
			
			if(notify.listRemainMaterialInfo != null)
				foreach(CAwakenMaterialInfo iter in notify.listRemainMaterialInfo)
					changeAwakeMaterial(iter);

			iCharacterInfo cinfo =  iLogin.Inst.get_character_slot(notify.i16CharSlot);
			cinfo.bIsAwakening = notify.bIsAwakening;

			iLogin.Inst.change_character_value(notify.i16CharSlot, cinfo);
			iLogin.Inst.change_joincharacter_value(notify.i16CharSlot, cinfo);

			// The result panel reads these statics.
			UIPanelCharacterMixResult._cinfo = cinfo;
			UIPanelCharacterMixResult._isCharacterExcept = true;
			UIPanelCharacterMixResult._isSuccess = UIPanelCharacterMixResult.MixResultType.Headhunting;
			// Lets Update close the panel once the clip has finished; on failure this flag stays
			// false, so there is no auto-close.
			m_isReceive = true;

			m_maingame.update_panelMainTopPanel();
		}
		else
		{
			OpenMessageBox(GetErrorMsg(ErrorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
		}
	}

	// 자동 닫기 버튼 클릭
	void onClickAutoClose(GameObject go)
	{
		if(animation != null)
			animation.Stop();

		// In test mode the button receives onBeginEvent with itself as the argument, and no sound
		// is played.
		if(Define.Instance.isTestMode)
			go.SendMessage("onBeginEvent", go, SendMessageOptions.DontRequireReceiver);
		else
		{
			m_maingame.playAudioClip("UI_MenuOpen.ogg", false);
			go.SendMessage("onAnimActivityTriggerEvent", SendMessageOptions.DontRequireReceiver);
		}
	}
}
