/*
 * Confirmation popup for attaching a skill stone to one skill of a character. The caller sets the
 * four static fields. EnterPanel only raises m_isEntered, and the next Update fills the labels
 * once through refreshGUI. OK sends the attach request and shows loading. The reply updates gold,
 * removes the stone from inventory, replaces the skill entry, refreshes the skill panel and top
 * bar, and opens a success box with attribute 1101. Clicking through that box triggers the Cancel
 * button's animation event. Escape behaves like Cancel.
 */
using UnityEngine;
using MuhanDefine;
using SytaLin;

public class UIPanelCharSkillUpgradeConfirm : UIPopupPanel {

	GameMain 		m_maingame;
	public GameObject		m_BtnOK;
	public GameObject		m_BtnCancle;
	
	public UILabel			m_strPrice;
	public UILabel 			m_strMaxLevel;
	public UILabel			m_strCurrentLevel;
	public UILabel			m_strNextLevel;
	public UILabel			m_strSkillName;
	
	public UIPanelSkillStoneContent		m_skillStone;
	/// <summary>
	/// A negative slot or id makes refreshGUI or onClickOK return without doing anything.
	/// </summary>
	public static int		_skillID;
	public static int		_charSlot;
	public static int		_stoneID;
	public static int		_stoneSlot;

	/// <summary>
	/// Stored by refreshGUI so the success message can show the old and new levels.
	/// </summary>
	int		m_upSkillLevel;
	int		m_prevSkillLevel;

	void Awake () 
	{
		OnAwake();
		
		m_maingame = GameMain.GetGameMain();

		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;
		
		Define.Instance.AddClickEventListener(m_BtnOK, onClickOK);
		Define.Instance.AddClickEventListener(m_BtnCancle, onClickCancel);
	}
	
	void OnEnable()
	{}

	// Update is called once per frame
	void Update ()
	{
		// The refresh is done here, one Update after EnterPanel, and only once per entry.
		if(m_isEntered)
		{
			refreshGUI();
			m_isEntered = false;
		}
		
		if(m_maingame != null && m_maingame.isKeyUpEscapeKey())
			onClickCancel(m_BtnCancle);
	}
	
	public override void DidEndedAppearAnim()
	{}

	public override void DidEndedExitAnim()
	{}

	public override void ReponseMessageBox(int clickType)
	{
		// This reacts only to the success box (1101); the error box uses 2000, so it leaves the
		// popup open.
		if(clickType == 1 && UIPanelMessageBox.m_attribute == 1101)
		{
			// 캔슬 버튼과 누름.
			m_BtnCancle.SendMessage("onAnimActivityTriggerEvent");
		}
	}

	public override void EnterPanel()
	{
		m_popuppanelEntered = true;
		m_isEntered = true;
	}
	
	public override void ExitPanel()
	{}

	void refreshGUI()
	{
		if(_charSlot < 0 || _skillID < 0)
			return;

		iCharacterInfo	cinfo = iLogin.Inst.get_character_slot(_charSlot);

		iSkillInfo info;
		if(StaticData.Instance.GetSkillInfo.TryGetValue(_skillID, out info))
		{
			m_strSkillName.text = info.GetName();

			m_skillStone.initialize(_stoneID);
			int prevID = 0;
			// Scans every skill entry, and the last match wins; with no match prevID stays 0.
			foreach(var iter in cinfo.Skill)
			{
				if(_skillID == iter.Value.i32SkillID)
				{
					prevID = iter.Value.i32SkillStoneID;
				}
			}
			
			iSkillStoneItem prevStone;
			StaticData.Instance.GetSkillStoneItem.TryGetValue(prevID, out prevStone);
			
			iSkillStoneItem stone;
			StaticData.Instance.GetSkillStoneItem.TryGetValue(_stoneID, out stone);
		
			// A previous stone level of 0 is shown as 1. For example, with no stone attached and a
			// new stone of level 3, the labels read 1 and 3.
			int prevlevel = (prevStone.SkillLvl == 0 ? 1 : prevStone.SkillLvl);
			int currentLevel = stone.SkillLvl;
			m_upSkillLevel = currentLevel;
			m_prevSkillLevel = prevlevel;
			m_strCurrentLevel.text = prevlevel.ToString();
			m_strNextLevel.text = currentLevel.ToString();
            // The max-level marker is shown at level 7 or above.
            m_strMaxLevel.gameObject.SetActive(currentLevel >= 7);
			// The cost is made positive and grouped in thousands, so 12500 becomes "12,500"; with
			// this format a zero cost shows as an empty string.
			m_strPrice.text = (Mathf.Abs(CGameConfig.GetAttachStoneItemCost((short)currentLevel))).ToString("#,###");
		}
	}
	
	public void onClickOK(GameObject go)
	{
		// All four statics are required here, including the stone's inventory slot.
		if( _charSlot < 0 || _skillID < 0 || _stoneID < 0 || _stoneSlot < 0 )
			return;
		
		m_maingame.playAudioClip("UI_Button.ogg", false);

		CAttachStoneItemRequest req = new CAttachStoneItemRequest();
		// The handler is set before the request goes out.
		WebClient.Instance.EventDelegate.OnAttachStoneItem = onUpgradeSkillNotifyCallback;
		req.i16CharSlot = (short)_charSlot;
		req.i16SkillStoneSlot = (short)_stoneSlot;
		req.i32SkillID = _skillID;
		WebClient.Instance.Command.AttachStoneItem(req);
		StartNetworkLoading();
	}
	
	public void onClickCancel(GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg", false);
		go.SendMessage("onAnimActivityTriggerEvent");
	}
	
	void onUpgradeSkillNotifyCallback(CAttachStoneItemNotify notify)
	{
		// Loading is stopped on both success and failure.
		StopNetworkLoading();
		if (notify.Result)
		{
			GameMain.RefreshMissionInfoList(ref notify.listUpdateMissionInfo);
			
			iLogin.Inst.GameMoney = notify.i32RemainGold;
			// The stone is removed from inventory using the slot echoed in the reply.
			iLogin.Inst.ArrSkillStoneInfo.Remove(notify.i16SkillStoneSlot);
			
			m_maingame.playAudioClip("UI_RankUp_Success.ogg", false);

			// 아이디 찾기
			int key = 0;
			// Counts the entries that come before the matching skill and uses that position as the
			// dictionary key. For example, a match in the third entry gives key 2. This relies on
			// the keys being 0..n-1 in enumeration order; with no match, key ends up equal to the
			// entry count.
			foreach(var iter in iLogin.Inst.get_character_slot(_charSlot).Skill)
			{
				if(iter.Value.i32SkillID == _skillID)
					break;
				key++;
			}

			// Removes the entry at that key and re-adds it with the same skill and the new stone
			// id from the reply.
			iLogin.Inst.get_character_slot(_charSlot).Skill.Remove(key);
			CSkillInfo info = new CSkillInfo();
			info.i32SkillID = _skillID;
			info.i32SkillStoneID = notify.i32SkillStoneID;
			iLogin.Inst.get_character_slot(_charSlot).Skill.Add(key, info);

			m_maingame.m_panelMain.GetPanelCharacterSkill().SetCharacter(iLogin.Inst.get_character_slot(_charSlot));
			GameMain.GetGameMain().m_panelTop.set_display();

			OpenMessageBox(Localization.instance.Get("SkillUpgradeSuccess", m_prevSkillLevel, m_upSkillLevel),
			               UIPanelMessageBox.MsgType.MB_OK, 1101, m_maingame.gameObject);
			// Runs the same button event that Cancel uses.
			m_BtnCancle.SendMessage("onAnimActivityTriggerEvent");
		}
		else
		{
			// Uses attribute 2000, which ReponseMessageBox ignores.
			OpenMessageBox(GetErrorMsg(notify.ErrorCode), UIPanelMessageBox.MsgType.MB_OK, 2000, m_maingame.gameObject);
		}
	}
}
