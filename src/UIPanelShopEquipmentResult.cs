/*
 * Shows the result of an equipment purchase or claim. EnterPanel plays a reserved or default
 * sound, rebuilds the item held in the static _cinfo from static data, adds it to the player's
 * equipment unless _isEquipExcept is set, and shows a rune-slot sprite for high grades. onClickOK
 * closes the panel, and onClickAgainGacha checks room and diamonds before marking a repurchase.
 */
using UnityEngine;
using MuhanDefine;
using StaticDataDefine;

public class UIPanelShopEquipmentResult : UIPopupPanel
{
    /// <summary>
    /// Set by the process panel before this one is entered; EnterPanel replaces it with a freshly
    /// built copy.
    /// </summary>
    public static iEquip _cinfo;
    public static long _isMailboxReceive = 0;
    public static bool _isEquipExcept = false;


    /// <summary>
    /// One-shot sound override: it is played and cleared on the next entry.
    /// </summary>
    public static string _ReserveSound = string.Empty;
    
    public GameObject m_BtnOK;
    public UISprite m_runeType;

    public UIPanelEquipContents m_cinfo;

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
        // Only strings longer than one character count, so an empty string falls back to the
        // default reward sound.
        if (_ReserveSound.Length > 1)
        {
            m_maingame.playAudioClip(_ReserveSound);
            _ReserveSound = string.Empty;
        }
        else
        {
            m_maingame.playAudioClip("UI_Get_Reward.ogg");
        }

        // Slot and database ID are saved first because CreateEquipment writes a new object into
        // _cinfo through its out parameter.
        int slot = _cinfo.Slot;
        long itemkey = _cinfo.ItemDBID;

        if (StaticData.Instance.CreateEquipment(_cinfo.ID, out _cinfo) == true)
        {
            _cinfo.Slot = slot;
            _cinfo.ItemDBID = itemkey;

            // When _isEquipExcept is set, the item is displayed but not added to the inventory;
            // the flag is cleared after each entry.
            if (_isEquipExcept == false)
            {
                iLogin.Inst.add_equipment(_cinfo);
            }

            // Grades of 4 and above show a sprite named from the equip type; for example EquipType
            // 2 gives "GemSlot2".
            m_runeType.gameObject.SetActive(_cinfo.EquipGrade >= 4);
            if (m_runeType.gameObject.activeSelf)
            {
                m_runeType.spriteName = "GemSlot" + _cinfo.EquipType;
                m_runeType.MakePixelPerfect();
            }
        }

        _isEquipExcept = false;

        m_cinfo.initialize(_cinfo);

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

    void onClickAgainGacha(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg");

        // Refuses a new pull when the equipment list has reached MaxEquipmentCount.
        if (iLogin.Inst.ArrEquip.Count >= Define.Instance.MaxEquipmentCount)
        {
            m_maingame.OpenMessageBox(Localization.instance.Get("NotEquipBuy"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
            return;
        }

        iShopItem cinfo = StaticData.Instance.GetEquipShop[UIPanelShopConfirm._Kind];

        {
            // A repeat pull costs 90% of the listed price, rounded; with Cost 300 the threshold is
            // 270, so 269 diamonds opens the "100BuyCash" scene instead.
            if (iLogin.Inst.Diamond < Mathf.RoundToInt(cinfo.Cost * 0.9f))
            {
                m_maingame.find_UIPanelAnimScene("100BuyCash").onBeginEvent();
                return;
            }
        }

        // Read by UIPanelShopEquipmentProcess as bIsRePurchase on its next request.
        UIPanelShopEquipmentProcess._isRePurchase = true;
        go.SendMessage("onAnimActivityTriggerEvent");
    }


}
