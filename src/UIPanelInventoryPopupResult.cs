/*
 * Shows the outcome of an inventory operation: combining, dividing, strengthening, adding or
 * combining gems, or making an awakening material. Callers fill the public static fields and call
 * EnterPanel. On the next frame SetEnter reads _ResultState to pick the fail, success or
 * big-success effect and sound, shows only the center OK button, and turns on just the display
 * group that matches _CurOpenInventoryPopupType, filling it from the static result data. Button
 * clicks are ignored while the panel's animation plays, and an animation event with value 200
 * plays a stamp sound.
 */
using UnityEngine;

public class UIPanelInventoryPopupResult : UIPopupPanel
{
	/// <summary>
	/// These static inputs are written by the opening code before EnterPanel. Which of them
	/// SetEnter reads depends on _CurOpenInventoryPopupType; for example, ItemDevide uses
	/// _ResultRuneInfo and _ResultMatNum.
	/// </summary>
	public		static	InventoryPopupType	_CurOpenInventoryPopupType;
	public		static	MuhanDefine.iEquip	_ResultEquip1;
	public		static	MuhanDefine.iRuneInfo _ResultRuneInfo;
	public		static	MuhanDefine.iAwakenMaterial _AwakeMaterial;
	public		static	int					_ResultMatNum;
	public		static	int					_ResultState;

	public		GameObject				m_BtnClose;
	public		GameObject				m_BtnOK;
	public		GameObject				m_BtnCenterOK;

	public		UIResultDevide			m_UIResultDevide;

	public		UIEquipSlot				m_ItemCombineEquipSlot;
	public		UISprite				m_ItemCombineEquipTypeImage;

	public		UIEquipSlot				m_StrengthEquipSlot;
	public		UILabel					m_strStrengthValue;

	public		UIEquipSlot				m_addGemEquipSlot;

	public		UIPanelInventoryGemContents	m_GemCombineEquipSlot;
	public		UISprite				m_GemCombineEquipTypeImage;
	public		UILabel					m_GemCombineEquipTypeLabel;
	public		GameObject				m_AwakeMaterial;
	public		UILabel					m_strAwakeMaterialName;
	public		UITexture				m_AwakeMaterialTex;

	public		GameObject				m_SuccessObj;
	public		GameObject				m_BigSuccessObj;
	public		GameObject				m_FailObj;

	private		GameMain				m_maingame;

    void Awake()
    {
        OnAwake();
        m_maingame = GameMain.GetGameMain();
        m_panel_msgbox = m_maingame.m_panel_msgbox;
        m_panel_loading = m_maingame.m_panel_loading;

        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnOK, onClickOk);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnCenterOK, onClickCenterOK);
    }

    void OnEnable()
    {
        
    }

    /// <summary>
    /// The three result effects are hidden on disable, so the next opening starts with none showing
    /// until SetResultState picks one.
    /// </summary>
    void OnDisable()
    {
        m_SuccessObj.SetActive(false);
        m_BigSuccessObj.SetActive(false);
        m_FailObj.SetActive(false);
    }

    void Update()
    {
        if(m_isEntered == true)
            SetEnter();

        // Escape goes to whichever button is active, checked in the order Close, OK, center OK.
        // SetEnter leaves only center OK active, so center OK receives the escape after entry.
        if (GameMain.isEscapeKey())
        {
            if (m_BtnClose.activeSelf)
            {
                onClickClose(m_BtnClose);
            } 
            else if (m_BtnOK.activeSelf)
            {
                onClickOk(m_BtnOK);
            } 
            else if (m_BtnCenterOK.activeSelf)
            {
                onClickCenterOK(m_BtnCenterOK);
            }
        }
    }

	/// <summary>
	/// States 0, 1 and 2 show the fail, success and big-success objects. Any other value leaves all
	/// three hidden and plays no sound. State 1 plays the gem-on sound only for AddGem.
	/// </summary>
	void SetResultState(int _State)
	{
		m_SuccessObj.SetActive(false);
		m_BigSuccessObj.SetActive(false);
		m_FailObj.SetActive(false);

		if (_State == 0)
        {
            m_maingame.playAudioClip("UI_Equip_Fail.ogg");
            m_FailObj.SetActive(true);
		}
		else if (_State == 1)
        {
            if (_CurOpenInventoryPopupType == InventoryPopupType.AddGem)
            {
                m_maingame.playAudioClip("UI_Equip_GemOn.ogg");
            }
            else
            {
                m_maingame.playAudioClip("UI_Equip_Success.ogg");
            }
            m_SuccessObj.SetActive(true);
		}
		else if (_State == 2)
        {
            m_maingame.playAudioClip("UI_Equip_Success.ogg");
            m_BigSuccessObj.SetActive(true);
		}
	}

	/// <summary>
	/// Passing true shows only the center OK button; passing false shows Close and OK instead.
	/// </summary>
	void SetBtn(bool bIsCenter)
	{
		m_BtnClose.SetActive(!bIsCenter);
		m_BtnOK.SetActive(!bIsCenter);
		m_BtnCenterOK.SetActive(bIsCenter);
	}

    void SetEnter()
    {
        // The flag is cleared first so that the setup runs once per EnterPanel.
        m_isEntered = false;

		SetResultState(_ResultState);
		SetBtn(true);
        // Every result group is hidden first, so only the group matching the popup type ends up
        // visible; a type not handled below shows none.
        m_ItemCombineEquipSlot.gameObject.SetActive(false);
        m_UIResultDevide.gameObject.SetActive(false);
        m_StrengthEquipSlot.gameObject.SetActive(false);
        m_addGemEquipSlot.gameObject.SetActive(false);
        m_GemCombineEquipSlot.gameObject.SetActive(false);
		m_AwakeMaterial.SetActive(false);

		if (_CurOpenInventoryPopupType == InventoryPopupType.ItemCombine)
		{
            m_ItemCombineEquipSlot.gameObject.SetActive(true);
            m_ItemCombineEquipSlot.initialize(ref _ResultEquip1);	
            UIPanelInventoryMain.SetEquipTypeColor(ref m_ItemCombineEquipTypeImage, _ResultEquip1.EquipType);
        }
        else if (_CurOpenInventoryPopupType == InventoryPopupType.ItemDevide)
        {
            m_UIResultDevide.gameObject.SetActive(true);
			m_UIResultDevide.Init(ref _ResultRuneInfo, _ResultMatNum);
        }
        else if (_CurOpenInventoryPopupType == InventoryPopupType.ItemStrenthen)
		{
            m_StrengthEquipSlot.gameObject.SetActive(true);
			// The new reinforce level is shown with a plus sign; for example, level 5 appears as
			// "+5".
			m_strStrengthValue.text = "+" + _ResultEquip1.ReinforceLvl.ToString();
			m_StrengthEquipSlot.initialize(ref _ResultEquip1);

			// The strengthen panel's ResetNextStep is called as soon as the result is shown, while
			// this popup is still open.
			UIPanelInventoryMain.Instance().GetInvenStrengthen().ResetNextStep();
        } 
		else if (_CurOpenInventoryPopupType == InventoryPopupType.AddGem)
		{
            m_addGemEquipSlot.gameObject.SetActive(true);
			m_addGemEquipSlot.initialize(ref _ResultEquip1);
		}
		else if (_CurOpenInventoryPopupType == InventoryPopupType.CombineGem)
		{
            m_GemCombineEquipSlot.gameObject.SetActive(true);
			m_GemCombineEquipSlot.initialize(ref _ResultRuneInfo, false);
			UIPanelInventoryMain.SetEquipTypeColor(ref m_GemCombineEquipTypeImage, _ResultRuneInfo.EquipType);
			// The localisation key is the prefix plus the equip type; for example, type 3 gives
			// "EquipType3".
			m_GemCombineEquipTypeLabel.text = Localization.instance.Get("EquipType" + _ResultRuneInfo.EquipType);
                    }
		else if (_CurOpenInventoryPopupType == InventoryPopupType.AwakeMaterial)
		{
            // This branch turns on the success object and plays the success sound itself, whatever
            // SetResultState showed for _ResultState.
            m_maingame.playAudioClip("UI_Equip_Success.ogg");
			m_AwakeMaterial.SetActive(true);
			m_SuccessObj.SetActive(true);

			// The name key and icon file are built from element type and grade. For example,
			// element 2 and grade 1 give "WakeElementName21" and "IconStance21.png", loaded from
			// equipmentData.ab.
			m_strAwakeMaterialName.text = Localization.instance.Get(string.Format("WakeElementName{0}{1}", _AwakeMaterial.ElementType, _AwakeMaterial.Grade));
			m_AwakeMaterialTex.mainTexture = MuhanDefine.Define.Instance.LoadTextureFromAssetBundle(string.Format("IconStance{0}{1}.png", _AwakeMaterial.ElementType, _AwakeMaterial.Grade), "equipmentData.ab");
                }
            }

	public override void EnterPanel()
            {
        m_isEntered = true;
        m_popuppanelEntered = true;
    }

    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
	}

    void onClickClose(GameObject go)
    {
        // Clicks are ignored while the legacy animation component is playing; the same check
        // guards all three buttons.
        if (animation.isPlaying)
            return;

        m_maingame.playAudioClip("UI_Cancel.ogg");
        go.SendMessage("onAnimActivityTriggerEvent");
    }

    public void onClickOk(GameObject go)
    {
        if (animation.isPlaying)
            return;

        m_maingame.playAudioClip("UI_Button.ogg");
        go.SendMessage("onAnimActivityTriggerEvent");
    }
    public void onClickCenterOK(GameObject go)
    {
        if (animation.isPlaying)
            return;

        m_maingame.playAudioClip("UI_Button.ogg");
        go.SendMessage("onAnimActivityTriggerEvent");
    }

    void OnAnimationEvent()
	{
	}

	/// <summary>
	/// Called from an animation event. Only the value 200 plays the stamp sound; other values do
	/// nothing.
	/// </summary>
	public void onEventAnimation(int intValue)
	{
		if (intValue == 200)
			m_maingame.playAudioClip("UI_Stamp.ogg");
	}
}
