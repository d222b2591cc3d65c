/*
 * Plays the character draw animation for one fixed gacha slot while sending the pick to the
 * server, using the coupon ID and one-based slot that the nine-slot panel set. The reply callback
 * fills the statics of the character result panel, updates diamonds and mail count, and marks the
 * reply as received. Update waits for both the end of the animation and the reply, then acts once:
 * on failure it returns to the previous panel, otherwise it fires the close button's trigger
 * event.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

using SytaLin;
using MuhanDefine;

public class UIPanelGachaProcess : UIPopupPanel {

    private GameMain m_maingame;

    // 버튼클릭
    public GameObject m_BtnAutoClose;
    public GameObject m_BtnAutoPrevious;

    /// <summary>
    /// Set by the nine-slot panel before entry; the slot index is one-based and is sent as a byte.
    /// </summary>
    static public int _CouponID = 0;
    static public int _GachaIDX;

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

            // A time of zero means the state was reset or stopped. Because EnterPanel starts it at
            // 0.01, the normal path waits until time reaches the clip length.
            if (m_animstate.time >= m_animstate.length || m_animstate.time == 0)
            {
                if ( Define.Instance.isTestMode )
                { 
                    m_isReceive = true;
                }
                
                // m_animbool keeps this block to one run per entry, even though Update keeps
                // polling.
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

        // Only the first animation state is kept; the loop exits after one item.
        foreach (AnimationState state in animation)
        {
            m_animstate = state;
            break;
        }
        
        m_animbool = false;
        m_isReceive = false;
        m_animstate.time = 0.01f;

        // Test mode skips the request, and Update then treats the reply as received.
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
    /// Any button on the dialog proceeds to close and move on.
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
            // A value of -1 means the mail count is left as it is.
            if (notify.i16MailCnt > -1)
                iLogin.Inst.MailCnt = notify.i16MailCnt;

            int resultID = notify.i32ResultID;
            iCharacterInfo aCharInfo;
            if (StaticData.Instance.CreateCharacter(resultID, out aCharInfo)) 
            {
                UIPanelCharacterMixResult._cinfo = aCharInfo;

                // Marks the result as a headhunting draw with mailbox flag 0, while the equipment
                // flow uses -1.
                UIPanelCharacterMixResult._isSuccess = UIPanelCharacterMixResult.MixResultType.Headhunting;
                UIPanelCharacterMixResult._isMailboxReceive = 0; 
                UIPanelCharacterMixResult._isCharacterExcept = true;
            }

            // 재화 갱신
            EMONEY_TYPE moneyType = notify.eMoneyType;
            int moneyAmount = notify.i32MoneyAmount;
            // Diamonds are overwritten only when the reported money type is diamond.
            if (moneyType == EMONEY_TYPE.eMoneyType_Diamond)
                iLogin.Inst.Diamond = moneyAmount;


            bool isRefresh = notify.bIsRefresh;

            m_maingame.update_panelMainTopPanel ();

        }
        else
        {
            m_isFailed = true;
            OpenMessageBox(GetErrorMsg(errorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
        }

        // Set on success and failure alike, so Update always acts after the animation ends.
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
            m_maingame.playAudioClip("UI_MenuOpen.ogg");
            // Unlike the equipment flow, no scene is inserted here, so the trigger goes to
            // whatever scene the button is already set up for.
            go.SendMessage("onAnimActivityTriggerEvent", SendMessageOptions.DontRequireReceiver);
        }
        
    }



}
