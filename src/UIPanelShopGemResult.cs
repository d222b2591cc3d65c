/*
 * Shows a gem (rune) obtained from the shop or mail. EnterPanel plays a reserved or default sound,
 * rebuilds the rune held in the static _cinfo from its RuneID, and adds it to ArrRune unless
 * _isEquipExcept is set. onClickOK closes the panel.
 */
using UnityEngine;
using MuhanDefine;
using StaticDataDefine;

public class UIPanelShopGemResult : UIPopupPanel
{
    public static iRuneInfo _cinfo;
    public static long _isMailboxReceive = 0;
    public static bool _isEquipExcept = false;

    /// <summary>
    /// One-shot sound override: strings longer than one character are played once and then cleared.
    /// </summary>
    public static string _ReserveSound = string.Empty;
    
    public GameObject m_BtnOK;

    public UIGemSlot m_cinfo;

    GameMain m_maingame;

    void Awake()
    {
        OnAwake();

        m_maingame = GameMain.GetGameMain();

        m_panel_msgbox = m_maingame.m_panel_msgbox;
        m_panel_loading = m_maingame.m_panel_loading;

        Define.Instance.AddClickEventListener(m_BtnOK, onClickOK);
    }

	void Start () 
	{
	}

    void OnEnable()
	{
    }

    public override void EnterPanel()
    {
        if (_ReserveSound.Length > 1)
        {
            m_maingame.playAudioClip(_ReserveSound);
            _ReserveSound = string.Empty;
        }
        else
        {
            m_maingame.playAudioClip("UI_Get_Reward.ogg");
        }

        // The slot is saved because CreateRuneData returns a new object that replaces _cinfo.
        int slot = _cinfo.Slot;

        _cinfo = StaticData.Instance.CreateRuneData(_cinfo.RuneID);

        // An AssetID above 0 marks a rune that was built successfully; only then is the slot
        // restored and the rune added.
        if (_cinfo.AssetID > 0)
        {
            _cinfo.Slot = slot;

            if (_isEquipExcept == false)
            {
                iLogin.Inst.ArrRune.Add(_cinfo);
            }
        }

        // Cleared on every entry, so the exception applies to one result only.
        _isEquipExcept = false;

        // The slot view is set up even when the rebuild failed.
        m_cinfo.initialize(ref _cinfo);

        m_popuppanelEntered = true;
    }

    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
    }

    public override void DidEndedAppearAnim() {
        m_maingame.ShowLobbyWindowProcess();
    }

    public override void DidEndedExitAnim() {        
    }

    public override void ReponseMessageBox(int clickType)
    {
        if (clickType == 1)
        {
        }
    }

    void onClickOK(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg");

        if (_isMailboxReceive > 0)
        {
            // After a mail claim, tells the mailbox panel not to send its request.
            UIPanelMailBox._DonotPacket = true;
        }

        go.SendMessage("onAnimActivityTriggerEvent");
        return;
    }

}
