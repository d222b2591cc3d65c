/*
 * Runs a two-slot upgrade screen. The first pick fills slot 1 with the character to reinforce, and
 * later picks fill slot 2 with the character consumed; set_selected_character tracks this through
 * m_state. update_displayType rebuilds the step markers, tips, price, current and next stats and
 * button state from the two slots. Confirming sends a ReinforceChar request. The callback plays
 * the completion animation and sets m_isReceivePacket, and an animation event sets m_isEndAnim.
 * Update applies the server result only when both flags are set, and hands the before/after data
 * to UIPanelCharacterEnchantResult through its static fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MuhanDefine;
using SytaLin;


public class UIPanelCharacterEnchant : UIPopupPanel
{
	GameMain m_maingame;

	int m_state; // 0:강화슬롯 비어있음, 1:강화슬롯1 배치
	/// <summary>
	/// Set by onEventAnimation when the completion animation reports its end; Update waits for this
	/// and m_isReceivePacket together and clears both afterwards.
	/// </summary>
	bool m_isEndAnim;
	/// <summary>
	/// Set only by a successful ReinforceChar callback, so Update never reads a null
	/// m_responseData.
	/// </summary>
	bool m_isReceivePacket;
	/// <summary>
	/// Recomputed by update_displayType and compared with current gold in onClickEnchantOK, so it
	/// always reflects the slots as last displayed.
	/// </summary>
	int m_enchantPrice;
	/// <summary>
	/// Price multiplier taken from the event list as Value / 10000; for example Value 8000 gives
	/// 0.8. It is applied only when it is positive.
	/// </summary>
	float m_discountEnchant;
	
	/// <summary>
	/// Cleared at the start of every callback and kept only on success, for receiveSuccess to
	/// apply.
	/// </summary>
	CReinforceCharNotify m_responseData;

	public GameObject m_BtnClose;
	public GameObject m_BtnEnchantOK;
	public GameObject[] m_BtnTabs;

	public UICharacterInfo m_slot1;
	public UICharacterInfo m_slot2;
	public GameObject m_slot1Empty;
	public GameObject m_slot2Empty;
	public GameObject m_slot1Effect;
	public GameObject m_slot2Effect;
	public GameObject[] m_slot2ParticleNo1;
	public GameObject[] m_slot2ParticleNo2;
	public GameObject m_slot2ParticleSuper;
	public GameObject[] m_slot1Step;

	public UILabel m_strEnchantPrice;

	public Animation m_animComplete;
	public GameObject m_effectComplete;

	public UILabel[] m_strCurrPoint;
	public UILabel[] m_strNextPoint;

	public GameObject m_objMaxEnchant;
	public UILabel m_strComment;
	public UILabel[] m_strEncnantTip;
    public UILabel m_strSuccessPersent;
    public UILabel m_strCurrentEnchantPoint;
    public UILabel m_strStep4Tip;

    /// <summary>
    /// When true, update_displayType places UIPanelCharacterInfo._cinfo into slot 1 once, then
    /// clears the flag.
    /// </summary>
    public static bool _MemberParty = false;

	void Awake()
	{
		OnAwake ();
		
		m_maingame = GameMain.GetGameMain();
		
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;

		// onClickTabs finds which button was pressed by searching m_BtnTabs, so one handler serves
		// every tab registered here.
		Define.Instance.AddClickEventListener (m_BtnTabs[0], onClickTabs);
		Define.Instance.AddClickEventListener (m_BtnTabs[1], onClickTabs);
		Define.Instance.AddClickEventListener (m_BtnTabs[2], onClickTabs);
		Define.Instance.AddClickEventListener (m_BtnTabs[4], onClickTabs);
		Define.Instance.AddClickEventListener (m_BtnTabs[5], onClickTabs);
		Define.Instance.AddClickEventListener (m_BtnEnchantOK, onClickEnchantOK);
		Define.Instance.AddClickEventListener (m_BtnClose, onClickClose);
		Define.Instance.AddClickEventListener (m_slot1.gameObject, onClickSlot1);
		Define.Instance.AddClickEventListener (m_slot2.gameObject, onClickSlot2);
	}

	void OnEnable()
	{
		// The panel's collider is switched on while a request is pending in onClickEnchantOK, and
		// it is turned off here and on the failure paths.
		gameObject.collider.enabled = false;
		m_maingame.m_panelMain.GetPanelTeamList().setPanelTabIndex(TeamManageTab.Enchant);

		// Stops at the first event of type 5. If there is none, m_discountEnchant keeps whatever
		// value it already had.
		for (int i = 0; i < iLogin.Inst.ArrEventInfo.Count; ++i)
		{
			iEventInfo info = iLogin.Inst.ArrEventInfo[i];
			if( info.nEventType == 5 )
			{
				m_discountEnchant = info.Value / 10000f;
				break;
			}
		}
	}

	/// <summary>
	/// Applies m_responseData locally. It removes the consumed character, sets gold, and then
	/// either stores the new level, point and recomputed stats (success) or only the new point
	/// (failure). It also fills the result panel's static before/after info.
	/// </summary>
	void receiveSuccess()
	{
		// This reads slot 2, so it must run before stop_calc empties that slot in Update.
		iLogin.Inst.remove_character_value( m_slot2.get_info().Slot );
        iLogin.Inst.GameMoney = m_responseData.i32RemainGold;
		int point = m_responseData.u8ReinforcePoint;
        UIPanelCharacterEnchantResult._isSuccess = m_responseData.bIsSuccess;
		if( m_responseData.bIsSuccess )
		{
			int slot = m_responseData.i32MainSlot;
            iCharacterInfo ci = iLogin.Inst.get_character_slot(slot);
			ci.ReinforceLvl = m_responseData.u8ReinforceLvl;
			ci.ReinforcePoint = point;
			// Stats are rebuilt from the new ReinforceLvl with the same formulas
			// update_displayType uses for its next-level preview.
			ci.AttackPower = CContentsFormular.GetFinalCharAttackPower((EATTACK_TYPE)ci.AtkType, (EMOTION_TYPE)ci.MotionType, (byte)ci.BaseGrade, (byte)ci.Grade, (byte)ci.Lev, (byte)ci.ReinforceLvl, ci.bIsAwakening, 0, null );
			ci.DefencePower = CContentsFormular.GetFinalCharDefencePower((EATTACK_TYPE)ci.AtkType, (EMOTION_TYPE)ci.MotionType, (byte)ci.BaseGrade, (byte)ci.Grade, (byte)ci.Lev, (byte)ci.ReinforceLvl, ci.bIsAwakening, 0, null, null );
			ci.HealthPoint = CContentsFormular.GetFinalCharHealthPoint((EATTACK_TYPE)ci.AtkType, (EMOTION_TYPE)ci.MotionType, (byte)ci.BaseGrade, (byte)ci.Grade, (byte)ci.Lev, (byte)ci.ReinforceLvl, ci.bIsAwakening, 0);
            iLogin.Inst.change_character_value(slot, ci);
            iLogin.Inst.change_joincharacter_value(slot, ci);

			// The result statics are set only when the returned main slot matches slot 1. _cinfo
			// still holds the pre-update info because m_slot1 has not yet received ci.
			if(m_slot1.get_info().Slot == ci.Slot)
			{
                UIPanelCharacterEnchantResult._cinfo = m_slot1.get_info();
                UIPanelCharacterEnchantResult._ninfo = ci;
			}
		}
		else
		{
			iCharacterInfo prevInfo = m_slot1.get_info();
            iCharacterInfo info = m_slot1.get_info();
            // On failure only the accumulated point changes; the reinforce level stays the same.
            info.ReinforcePoint = point;
			m_slot1.set_charinfo( info );
            iLogin.Inst.change_character_value( info.Slot, info );
            iLogin.Inst.change_joincharacter_value( info.Slot, info );
            UIPanelCharacterEnchantResult._cinfo = prevInfo;
            UIPanelCharacterEnchantResult._ninfo = m_slot1.get_info();
		}
		
		m_strEnchantPrice.text = "0";		

		GameMain.RefreshMissionInfoList( ref m_responseData.listUpdateMissionInfo );
		m_maingame.update_panelMainTopPanel();
	}

	/// <summary>
	/// Works in either arrival order. Whichever of the reply and the animation end comes second,
	/// the first frame with both flags set does the work once.
	/// </summary>
	void Update()
	{
		if(m_isEndAnim && m_isReceivePacket)
		{
			receiveSuccess();
			
			m_isEndAnim = false;
			m_isReceivePacket = false;

			stop_calc();
            GameMain._isBlockBackspace = false;

            // Slot 1 shows the after-state: ci on success, or the point-updated info on failure.
            m_slot1.set_charinfo(UIPanelCharacterEnchantResult._ninfo);
            m_BtnEnchantOK.SendMessage("onAnimActivityTriggerEvent");
		}
	}

	public int GetState()
	{
		return m_state;
	}

	public void SetSlot1(iCharacterInfo ib)
	{
		m_state = 1;
		m_slot1.set_charinfo( ib );
	}	

	/// <summary>
	/// Handles only boxes tagged 210, which the callback sets on error 117. Button 1 resends the
	/// same slot pair with bIs2thAgree true. Any other button rewinds the animation and clears slot
	/// 2 through onClickSlot2.
	/// </summary>
	public override void ReponseMessageBox (int clickType)
	{
		if (clickType == 1)
		{
            if (UIPanelMessageBox.m_attribute == 210)
			{
				StartNetworkLoading();
				iCharacterInfo ib = m_slot1.get_info();
				WebClient.Instance.EventDelegate.OnReinforceChar = ReinforceCharCallback;
				CReinforceCharRequest request = new CReinforceCharRequest();
				request.i16MainSlot = (short)ib.Slot;
				request.i16SubSlot = (short)m_slot2.get_info().Slot;
				request.bIs2thAgree = true;
				WebClient.Instance.Command.ReinforceChar(request);
			}
		}
		else
		{
            if (UIPanelMessageBox.m_attribute == 210)
			{
				gameObject.collider.enabled = false;
				m_animComplete.Stop();
				m_animComplete.gameObject.SampleAnimation(m_animComplete.clip, 0);
				onClickSlot2(m_slot2.gameObject);
			}
		}
	}

	public override void EnterPanel ()
	{
		iCharacterInfo ib = m_slot1.get_info();
		// A character at level 5 or above is cleared through onClickSlot1, including grade 5+
		// characters that could go to 8. That path calls EnterPanel again with an empty slot, so
		// this branch does not repeat.
		if( ib.CharID > 0 && ib.ReinforceLvl >= 5 )
		{
			onClickSlot1( m_slot1.gameObject );
			return;
		}

		m_isEndAnim = false;
		m_isReceivePacket = false;
		m_state = (ib.CharID > 0) ? 1 : 0;

		// Slot 2 is emptied on every entry, so a consumed character is never carried over.
		if (m_slot2.get_info().CharID > 0) m_slot2.setEmpty();

		m_animComplete.Stop();
		// Sampling at time 0 rewinds the completion animation to its first frame; Stop alone would
		// leave the last pose shown.
		m_animComplete.gameObject.SampleAnimation(m_animComplete.clip, 0);
		m_effectComplete.SetActive(false);

		update_displayType();
		
		m_popuppanelEntered = true;
	}
	
	
	public override void ExitPanel ()
	{
	}

	public void setEmptySlot()
	{
		_MemberParty = false;
		m_state = 0;
		m_slot1.setEmpty();
		m_slot2.setEmpty();
	}

	/// <summary>
	/// Derives every visible element from the two slots and m_state. Call it after any slot change;
	/// slot setters do not refresh the display themselves.
	/// </summary>
	void update_displayType()
	{
		if (_MemberParty)
		{
			m_slot1.set_charinfo( UIPanelCharacterInfo._cinfo );
			_MemberParty = false;
			m_state = 1;
		}

		iCharacterInfo ib = m_slot1.get_info();
		iCharacterInfo sb = m_slot2.get_info();

		m_slot1.gameObject.SetActive( ib.CharID > 0 );
		m_slot2.gameObject.SetActive( sb.CharID > 0 );
		m_slot1Empty.gameObject.SetActive( !m_slot1.gameObject.activeSelf );
		m_slot2Empty.gameObject.SetActive( !m_slot2.gameObject.activeSelf );
		m_slot1Effect.gameObject.SetActive( (m_slot1Empty.activeSelf && m_state == 0) );
		m_slot2Effect.gameObject.SetActive( (m_slot2Empty.activeSelf && m_state == 1) );

		// Step 0 means slot 1 is empty, step 1 means slot 2 is awaited, and step 2 means both are
		// filled. Step 3 is forced later for maxed characters.
		if (m_state == 0)
		{
			m_slot1Step[0].SetActive(true);
			m_slot1Step[1].SetActive(false);
			m_slot1Step[2].SetActive(false);
			m_slot1Step[3].SetActive(false);
		}
		else
		{
			m_slot1Step[0].SetActive(false);
			m_slot1Step[1].SetActive( sb.CharID == 0 );
			m_slot1Step[2].SetActive( sb.CharID > 0 );
			m_slot1Step[3].SetActive(false);
		}

		// Tips appear only during steps 0 and 1, with one tip each for grade below 5, equal to 5
		// and above 5.
		bool step = (m_slot1Step[0].gameObject.activeSelf || m_slot1Step[1].gameObject.activeSelf);
		bool bFiveStar = ib.Grade >= 5;
        m_strEncnantTip [0].gameObject.SetActive (ib.Grade < 5  && step);
		m_strEncnantTip [1].gameObject.SetActive (ib.Grade == 5 && step);
		m_strEncnantTip [2].gameObject.SetActive (ib.Grade > 5   && step);

        if (sb.CharID > 0)
        {
            // Probability is looked up by grade difference and integer-divided by 100. For
            // example, main grade 5 and sub grade 3 look up difference 2, and a table value of
            // 7500 shows as 75.
            int prob = CGameConfig.GetReinforceSuccessProb((short)(ib.Grade - sb.Grade)) / 100;
            m_strSuccessPersent.text = prob.ToString();
            m_strCurrentEnchantPoint.text = ib.ReinforcePoint.ToString();
        }

		if (sb.CharID > 0 && ib.ReinforceLvl < 5 )
		{
			// Cost for the next level, made positive and then scaled by the discount. For example,
			// 12345 × 0.8 = 9876, shown as "9,876".
			m_enchantPrice = Mathf.Abs(CGameConfig.GetReinforceCost((byte)ib.Grade, (byte)(ib.ReinforceLvl + 1)));
			if (m_discountEnchant > 0)
			{
				m_enchantPrice = Mathf.RoundToInt(m_enchantPrice * m_discountEnchant);
			}
			m_strEnchantPrice.text = m_enchantPrice.ToString("#,##0");
		}
		else if (sb.CharID > 0 && ib.ReinforceLvl < 8 )
		{
			m_enchantPrice = Mathf.Abs(CGameConfig.GetReinforceCost((byte)ib.Grade, (byte)(ib.ReinforceLvl + 1)));
            if (m_discountEnchant > 0)
            {
                m_enchantPrice = Mathf.RoundToInt(m_enchantPrice * m_discountEnchant);
            }
		}
		else
		{
			// With no sub character, or at level 8 or above, the price is 0.
			m_enchantPrice = 0;
			m_strEnchantPrice.text = "0";
		}

		if (ib.CharID > 0)
		{
			m_strCurrPoint[0].text = ib.GetHealthPoint(true).ToString();
			m_strCurrPoint[1].text = ib.GetAttPoint(true).ToString();
			m_strCurrPoint[2].text = ib.GetDefencePoint(true).ToString();
			m_strCurrPoint[3].text = ib.GetCriticalPoint(true).ToString("F1") + "%";
			m_strCurrPoint[4].text = ib.GetCounterAttackRate(true).ToString("F1") + "%";
			m_strCurrPoint[5].text = ib.GetEffectApplication(true).ToString("F1") + "%";
			m_strCurrPoint[6].text = ib.GetEffectResistance(true).ToString("F1") + "%";
			m_strCurrPoint[7].text = "+" + ib.ReinforceLvl;

            // The next-level preview exists only below level 5. HP, attack and defence get the
            // equipment bonuses added. Critical rate takes equipment critical as input and is
            // divided by 100 for display. Counter and effect rates reuse the current values.
            if (ib.ReinforceLvl < 5) 
			{
                int hp = CContentsFormular.GetFinalCharHealthPoint((EATTACK_TYPE)ib.AtkType, (EMOTION_TYPE)ib.MotionType, (byte)ib.BaseGrade, (byte)ib.Grade ,(byte)ib.Lev ,(byte)( ib.ReinforceLvl + 1 ), ib.bIsAwakening, 0);
                int att = CContentsFormular.GetFinalCharAttackPower((EATTACK_TYPE)ib.AtkType, (EMOTION_TYPE)ib.MotionType, (byte)ib.BaseGrade, (byte)ib.Grade ,(byte)ib.Lev ,(byte)( ib.ReinforceLvl + 1 ), ib.bIsAwakening, 0, null );
                int def = CContentsFormular.GetFinalCharDefencePower((EATTACK_TYPE)ib.AtkType, (EMOTION_TYPE)ib.MotionType, (byte)ib.BaseGrade, (byte)ib.Grade ,(byte)ib.Lev ,(byte)( ib.ReinforceLvl + 1 ), ib.bIsAwakening, 0, null, null );
				float crt = CContentsFormular.GetFinalCharCriticalRate( (EATTACK_TYPE)ib.AtkType, (EMOTION_TYPE)ib.MotionType, (byte)ib.Grade, (byte)ib.Lev, (byte)(ib.ReinforceLvl+1), ib.bIsAwakening, ib.CriticalRate + ib.GetCriticalPointOfEquip() ) / 100f;
				
				hp += ib.GetHealthPointOfEquip();
				att += ib.GetAttPointOfEquip();
				def += ib.GetDefencePointOfEquip();
				
				m_strNextPoint[0].text = hp.ToString();
				m_strNextPoint[1].text = att.ToString();
				m_strNextPoint[2].text = def.ToString();
				m_strNextPoint[3].text = crt.ToString("F1") + "%";
				m_strNextPoint[4].text = ib.GetCounterAttackRate(true).ToString("F1") + "%";
				m_strNextPoint[5].text = ib.GetEffectApplication(true).ToString("F1") + "%";
				m_strNextPoint[6].text = ib.GetEffectResistance(true).ToString("F1") + "%";
				m_strNextPoint[7].text = "+" + (ib.ReinforceLvl + 1);

                // The max marker appears when the next level reaches 5; for example, level 4
                // previews +5.
                m_objMaxEnchant.SetActive((ib.ReinforceLvl + 1 >= 5));
			}
	        
		}
        // Maxed means grade below 5 at level 5, or grade 5+ at level 8. && binds tighter than ||,
        // so each grade is paired with its own cap.
        if (!bFiveStar && ib.ReinforceLvl >= 5	|| (bFiveStar && ib.ReinforceLvl >= 8) )
        {
            m_slot1Step[0].SetActive(false);
            m_slot1Step[1].SetActive(false);
            m_slot1Step[2].SetActive(false);
            m_slot1Step[3].SetActive(true);
            m_slot2Effect.SetActive(false);
			m_strStep4Tip.gameObject.SetActive( ib.Grade < 5 );
        }

        m_strComment.gameObject.SetActive((ib.ReinforceLvl < 5));
        m_BtnEnchantOK.SetActive(m_strComment.gameObject.activeSelf);

		// Enabling requires a sub character and room to grow. For example, grade 6 at level 6 is
		// enabled; grade 4 at level 5 is not.
		bool enableBtn = (sb.CharID > 0 && ( (ib.Grade < 5 && ib.ReinforceLvl < 5) || bFiveStar && ib.ReinforceLvl < 8 ) );
        Define.Instance.SetButtonEnable( m_BtnEnchantOK, enableBtn );
	}

	/// <summary>
	/// The first pick fills slot 1 and moves to state 1. Every later pick replaces slot 2.
	/// </summary>
	public void set_selected_character(UIPanelTeamCharacterListContent obj)
	{
		iCharacterInfo ci = obj.get_info();

		if(m_state == 0)
		{
			m_slot1.set_charinfo(ci);
			m_state = 1;
		}
		else if(m_state == 1)
		{
			m_slot2.set_charinfo(ci);
		}
		update_displayType();
	}

	/// <summary>
	/// Clears slot 2 and swaps in its placeholder directly, without calling update_displayType.
	/// </summary>
	void stop_calc()
	{
		m_slot2.setEmpty();
		m_slot2.gameObject.SetActive(false);
		m_slot2Empty.gameObject.SetActive(true);
	}

	/// <summary>
	/// Animation event: after waiting for the end of the frame, value 30 marks the animation end
	/// and value 20 plays a sound. Other values do nothing.
	/// </summary>
	public IEnumerator onEventAnimation(int intValue)
	{
		yield return new WaitForEndOfFrame();
		if (intValue == 30)
		{
			m_isEndAnim = true;
		}
		else if (intValue == 20)
		{
			m_maingame.playAudioClip("UI_RankUp_Shine.ogg", false);
		}
	}

	void ReinforceCharCallback( CReinforceCharNotify notify )
	{
		bool result = notify.Result;
		int error = notify.ErrorCode;
		
		StopNetworkLoading();
		m_responseData = null;
		
		if (result)
		{
			m_responseData = notify;

			iCharacterInfo ib = m_slot1.get_info();
			int params_eff = 0;
            // Particle index from the current level: 5→1, 6→2, 7→3, anything else →0. The loop
            // needs at least four entries in both particle arrays.
            if (ib.ReinforceLvl == 5)
			{
				params_eff = 1;
			}
			else if (ib.ReinforceLvl == 6)
			{
				params_eff = 2;
			}
			else if (ib.ReinforceLvl == 7)
			{
				params_eff = 3;
			}

			for (int i = 0; i < 4; ++i )
			{
				m_slot2ParticleNo1[i].SetActive(i == params_eff);
				m_slot2ParticleNo2[i].SetActive(i == params_eff);
			}
			// The extra particle is shown for indices 1–3, that is, levels 5–7.
			m_slot2ParticleSuper.SetActive(params_eff > 0);
			
			m_animComplete.Play();
			m_effectComplete.SetActive(true);
			
			m_maingame.playAudioClip("UI_MemberPowerUp.ogg", false);

            m_isReceivePacket = true;
		}
		else
		{
            // Error 117 keeps both slots and the collider state, tags the next message box 210,
            // and opens the confirm scene, so ReponseMessageBox can resend the same pair.
            if ( error == 117 )
            {
                UIPanelPowerupConfirm._characterSlot = m_slot2.get_info().Slot;
                UIPanelMessageBox.m_attribute = 210;

                GameMain._isBlockBackspace = false;
                
                UIPanelAnimScene ui = m_maingame.find_UIPanelAnimScene("100EnchantConfirm");
                ui.onBeginEvent();

                return;
			}

			// Every other error restores input, shows the message, rewinds the animation and
			// clears slot 2.
			gameObject.collider.enabled = false;

			GameMain._isBlockBackspace = false;
			OpenMessageBox( GetErrorMsg(error), UIPanelMessageBox.MsgType.MB_OK, 0, null );
			m_animComplete.Stop();
			m_animComplete.gameObject.SampleAnimation(m_animComplete.clip, 0);

			stop_calc();
		}
	}
	
	void onClickTabs (GameObject go)
	{
		m_maingame.playAudioClip("UI_Select.ogg", false);
		
		// Stays 0 if the button is not found. The loop reads six entries, so m_BtnTabs needs at
		// least six.
		int tabindex = 0;
		for (int i = 0; i < 6; ++i)
		{
			if (m_BtnTabs[i] == go)	{ tabindex = i; break;	}
		}
		
		UIPanelAnimScene._AtOnce = true;
		go.SendMessage("onAnimActivityTriggerEvent");
		m_maingame.m_panelMain.GetPanelTeamList().setPanelState((TeamManageTab)tabindex);
	}
	
	/// <summary>
	/// Checks run in order: a sub of higher grade is refused, a maxed character is refused, and a
	/// gold shortfall opens the gold-buying scene. Only then is the first request sent, with
	/// bIs2thAgree false.
	/// </summary>
	public void onClickEnchantOK (GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);
        
		iCharacterInfo ib = m_slot1.get_info();
		iCharacterInfo sb = m_slot2.get_info();

		if(sb.Grade > ib.Grade)
		{
            OpenMessageBox(Localization.instance.Get("CannotUseHigherCha"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
			return;
		}
		
		if (ib.Grade < 5 && ib.ReinforceLvl >= 5 || ib.Grade >= 5 && ib.ReinforceLvl >= 8)
		{
            OpenMessageBox(Localization.instance.Get("MaxReinforce"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
			return;
		}
		
		if (iLogin.Inst.GameMoney < m_enchantPrice)
		{
			m_maingame.find_UIPanelAnimScene("100BuyGold").onBeginEvent();
			return;
		}
		
		
		// Both the collider and the backspace block are undone in Update after success or on the
		// error paths.
		gameObject.collider.enabled = (true);
		GameMain._isBlockBackspace = true;
		
		StartNetworkLoading();
		WebClient.Instance.EventDelegate.OnReinforceChar = ReinforceCharCallback;
		CReinforceCharRequest request = new CReinforceCharRequest();
		request.i16MainSlot = (short)ib.Slot;
		request.i16SubSlot = (short)m_slot2.get_info().Slot;
		request.bIs2thAgree = false;
		WebClient.Instance.Command.ReinforceChar(request);
	}
	
	public void onClickClose (GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg", false);

        m_maingame.setDefaultViewType();
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	/// <summary>
	/// Clicking a filled slot 1 clears both slots and the list selection, re-sorts the list and
	/// re-enters the panel.
	/// </summary>
	void onClickSlot1 (GameObject go)
	{
		if( m_slot1.get_info().CharID > 0 )
		{
			setEmptySlot();
			m_maingame.m_panelMain.GetPanelTeamList().setAllCharacterClearSelected();
			m_maingame.m_panelMain.GetPanelTeamList().onRetrySort();
			EnterPanel();
		}
	}
	/// <summary>
	/// Clicking slot 2 clears only that slot and keeps slot 1 in state 1 before re-entering.
	/// </summary>
	public void onClickSlot2 (GameObject go)
	{
		if( m_slot2.get_info().CharID > 0 )
		{
			m_slot2.setEmpty();
			_MemberParty = false;
			m_state = 1;
			
			m_maingame.m_panelMain.GetPanelTeamList().setAllCharacterClearSelected();
			m_maingame.m_panelMain.GetPanelTeamList().onRetrySort();
			EnterPanel();
		}
	}

}
