/*
 * Plays the equipment or gem draw animation for one slot of a fixed gacha coupon. At the same time
 * it sends the pick to the server, using the static coupon ID and slot index that the nine-slot
 * panel set. The reply callback stores the result in the statics of the equipment or gem result
 * panel, refreshes diamonds and mail count, and sets m_isReceive. Update waits until the animation
 * has finished and a reply has arrived, then acts once: on failure it restores the previous panel,
 * otherwise it opens the matching result scene through onClickAutoClose.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

using SytaLin;

using MuhanDefine;

public class UIPanelGachaEquipmentProcess : UIPopupPanel {

    private GameMain m_maingame;

    // 버튼클릭
    public GameObject m_BtnAutoClose;
    public GameObject m_BtnAutoPrevious;


    /// <summary>
    /// Written by the nine-slot panel before this panel is entered; _GachaIDX is one-based and is
    /// sent as a byte.
    /// </summary>
    static public int _CouponID = 0;
    static public int _GachaIDX;

    /// <summary>
    /// Set once Update has acted, so the close or restore runs a single time per entry.
    /// </summary>
    private bool m_animbool;

    private bool m_isReceive;

    private AnimationState m_animstate;

    private bool m_isFailed;

    void Awake()
    {
        OnAwake();

        m_maingame = GameMain.GetGameMain();

        m_panel_msgbox = m_maingame.m_panel_msgbox;
        m_panel_loading = m_maingame.m_panel_loading;

    }

    void OnEnable()
    {
        m_isReceive = false;

        m_isFailed = false;

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (m_animstate != null)
        {

            // Time is zero only when the state is reset or stopped. EnterPanel sets it to 0.01 so
            // this check waits for the animation to reach its length.
            if (m_animstate.time >= m_animstate.length || m_animstate.time == 0)
            {
                // In test mode no request is sent, so the reply counts as received.
                if ( Define.Instance.isTestMode )
                { 
                    m_isReceive = true;
                }

                if (!m_animbool && m_isReceive)
                {
                    m_isReceive = false;
                    m_animbool = true;

                    if (m_isFailed)
                    {
                        m_maingame.m_GoPrevious.onAnimActivityPreviousRestore();
                    }
                    else
                    {
                        onClickAutoClose(m_BtnAutoClose);
                    }

                }
            }
        }
    }

    public override void EnterPanel()
    {
        // Only the first animation state is tracked; the loop breaks after one item.
        foreach (AnimationState state in animation)
        {
            m_animstate = state;
            break;
        }
        
        m_animbool = false;
        m_isReceive = false;
        m_animstate.time = 0.01f;

        if ( Define.Instance.isTestMode == false )
        { 
            WebClient.Instance.EventDelegate.OnSelectFixedGachaCouponForUser = new MuhanServer_NotifyHandler.EventHandler_SelectFixedGachaCouponForUser (SelectFixedGachaCouponForUserCallback);

            CSelectFixedGachaCouponForUserRequest request = new CSelectFixedGachaCouponForUserRequest();
            request.i32FixedGachaCouponID = _CouponID;
            request.u8GachaIdx = (byte)_GachaIDX;
            WebClient.Instance.Command.SelectFixedGachaCouponForUser( request );
        }
        m_maingame.playAudioClip("UI_Gatcha_Man.ogg");

        m_popuppanelEntered = true;
    }

    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
    }

    public IEnumerator onEventAnimation(int intValue)
    {
        yield return new WaitForEndOfFrame();

        if (intValue == 1000)
        { 

        }
    }

    /// <summary>
    /// Any button on the dialog moves on to the result scene.
    /// </summary>
    public override void ReponseMessageBox(int clickType)
    {
        onClickAutoClose(m_BtnAutoClose);
    }

    void SelectFixedGachaCouponForUserCallback(CSelectFixedGachaCouponForUserNotify notify)
    {
        StopNetworkLoading();

        bool isSuccess = notify.Result;
        int errorCode = notify.ErrorCode;

        if (isSuccess)
        {
            // A value of -1 leaves the mail count unchanged.
            if (notify.i16MailCnt > -1)
                iLogin.Inst.MailCnt = notify.i16MailCnt;

            int resultID = notify.i32ResultID;
            // Head types 4 and 5 (gems and equipment shards) fill the gem result panel, and lower
            // types fill the equipment result panel; onClickAutoClose uses the same test to pick
            // the scene.
            if(UIPanelGacha9._HeadType >= 4)
            {
                iRuneInfo aRuneInfo = StaticData.Instance.CreateRuneData(resultID);
                // The result panel is filled only for a rune ID above zero.
                if (aRuneInfo.RuneID > 0)
                {
                    UIPanelShopGemResult._cinfo = aRuneInfo;

                    UIPanelShopGemResult._isMailboxReceive = -1; 
                    UIPanelShopGemResult._isEquipExcept = true;
                }

            }
            else
            {
                iEquip equip;
                if (StaticData.Instance.CreateEquipment(resultID, out equip))
                {
                    UIPanelShopEquipmentResult._cinfo = equip;

                    UIPanelShopEquipmentResult._isMailboxReceive = -1; 
                    UIPanelShopEquipmentResult._isEquipExcept = true;
                }
            }

            // 재화 갱신
            if (notify.eMoneyType == EMONEY_TYPE.eMoneyType_Diamond)
                iLogin.Inst.Diamond = notify.i32MoneyAmount;

            bool isRefresh = notify.bIsRefresh;

            m_maingame.update_panelMainTopPanel ();

        }
        else
        {
            m_isFailed = true;
            OpenMessageBox(GetErrorMsg(errorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
        }

        // Set on both success and failure, so Update acts once the animation ends either way.
        m_isReceive = true;

    }

    private void onClickAutoClose(GameObject go)
    {
        if (animation != null)
        {
            animation.Stop();

        }

        if ( Define.Instance.isTestMode )
        {
            go.SendMessage("onBeginEvent", go, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            string openScene = (UIPanelGacha9._HeadType >= 4) ? "21ShopGemResult" : "21ShopEquipmentResult";

            m_maingame.playAudioClip("UI_MenuOpen.ogg");
            // The result scene is attached to the close button before the trigger event is sent to
            // it.
            UIPanelAnimActivity.InsertActivityTriggerScene(m_BtnAutoClose, openScene);
            go.SendMessage("onAnimActivityTriggerEvent", SendMessageOptions.DontRequireReceiver);
        }

    }

}
