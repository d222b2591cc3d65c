/*
 * Popup for inviting Facebook friends. It logs the player in if needed, otherwise opens the
 * Facebook invite dialog. After a successful invite, it reports the invited friend IDs to the
 * server. friendInviteSuccess counts how many of the invited IDs were already in the stored invite
 * list and keeps that count in m_nOverlapUser. InviteFriendCallback then stores the new IDs, mail
 * count, invite count, rewards and mission updates, and reports the overlap count in the success
 * message.
 */
using UnityEngine;

public class UIPanelFBInvite : UIPopupPanel
{
    public GameObject m_BtnClose;
    public GameObject m_BtnLinkFriend;
    public UITexture m_tex;

    public GameObject m_objIOS;
    public GameObject m_objAndroid;

    GameMain m_maingame;
    /// <summary>
    /// Set by friendInviteSuccess and read by InviteFriendCallback for the success message, so its
    /// value belongs to the latest invite.
    /// </summary>
    int m_nOverlapUser;
    #region INIT
    void Awake()
    {
        OnAwake();
        m_maingame = GameMain.GetGameMain();
        m_panel_msgbox = m_maingame.m_panel_msgbox;
        m_panel_loading = m_maingame.m_panel_loading;

        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnLinkFriend, onClickLinkFacebook);
    }
    #endregion
    #region Override Function
    public override void ReponseMessageBox(int clickType)
    {
    }
    //panel entered
    public override void EnterPanel()
    {
        m_tex.mainTexture = MuhanDefine.Define.Instance.LoadTextureFromAssetBundle("InviteReward.png", "commonData.ab");

        m_objIOS.SetActive( false );
        // The Android object is always shown and the iOS object always hidden, whatever the
        // platform.
        m_objAndroid.SetActive( true );
        m_popuppanelEntered = true;
    }
    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
    }
    public override void DidEndedExitAnim()
    {
        // After the exit animation ends, the lobby window sequence continues.
        GameMain.GetGameMain().ShowLobbyWindowProcess();
    }
    #endregion
    #region EventHandler
    void onClickClose(GameObject go)
    {
        m_maingame.playAudioClip("UI_Cancel.ogg", false);
        go.SendMessage("onAnimActivityTriggerEvent");
    }

    void onClickLinkFacebook(GameObject go)
    {   
        m_maingame.playAudioClip("UI_Button.ogg", false);

        if (FB.IsLoggedIn == false)
        {
            // When not logged in, this click only starts the login; the player must press again to
            // invite.
            GameMain.GetGameMain().LoginFacebook();
        }
        else
        {
            FacebookManager.Instance.sendInviteComplete = friendInviteSuccess;
            FacebookManager.Instance.sendInviteCancel = friendInviteCancel;
            FacebookManager.Instance.sendInviteError = friendInviteFailed;

            string strInviteMessage = Localization.instance.Get("FaceBookInviteButton");
            // The stored list of already-invited UIDs is passed by reference to the invite call.
            FacebookManager.Instance.CallFBInviteFriend(ref MuhanDefine.iLogin.Inst.ArrInviteFriendUID, strInviteMessage, strInviteMessage);
        }
    }

    #region Friend Invite

    // 무한유저 초대 상황(보상)
    void friendInviteSuccess()
    {
        // 플랫폼 초대 이벤트가 삭제 되지 않았을 시
        // 강제로 종료
        if(MuhanDefine.Define.Instance.m_eSocialType == MuhanDefine.Define.SocialType.eFacebook)
        {
            FacebookManager.Instance.sendInviteComplete = null;
            FacebookManager.Instance.sendInviteCancel = null;
            FacebookManager.Instance.sendInviteError = null;
        }
        WebClient.Instance.EventDelegate.OnInviteFriend = InviteFriendCallback;
        SytaLin.CInviteFriendRequest req = new SytaLin.CInviteFriendRequest();

        // Every pair whose values match adds one: with invited IDs "11" and "22" and stored UIDs
        // 22 and 33, m_nOverlapUser becomes 1. A UID stored twice is counted twice.
        int nResult = FacebookManager.Instance.ListInvitedFBfriends.Count;
        int nresult = MuhanDefine.iLogin.Inst.ArrInviteFriendUID.Count;
        m_nOverlapUser = 0;
        for (int i = 0; i < nResult; ++i)
        {
            for (int j = 0; j < nresult; ++j)
            {
                if (FacebookManager.Instance.ListInvitedFBfriends[i] == MuhanDefine.iLogin.Inst.ArrInviteFriendUID[j].ToString())
                {
                    m_nOverlapUser++;
                }
            }
        }
        
        req.listFriendUID = new System.Collections.Generic.List<string>();
        req.listFriendUID.Clear();
        // All invited IDs are sent, including ones already in the stored list.
        for (int i = 0; i < nResult; ++i)
        {
            req.listFriendUID.Add(FacebookManager.Instance.ListInvitedFBfriends[i]);
        }

        WebClient.Instance.Command.InviteFriend(req);
    }
    void friendInviteCancel()
    {
        m_maingame.StopNetworkLoading();
        FacebookManager.Instance.sendInviteComplete = null;
        FacebookManager.Instance.sendInviteCancel = null;
        FacebookManager.Instance.sendInviteError = null;
    }
    void friendInviteFailed(string status, string message)
    {
        m_maingame.StopNetworkLoading();

        if(MuhanDefine.Define.Instance.m_eSocialType == MuhanDefine.Define.SocialType.eFacebook)
        {
            FacebookManager.Instance.sendInviteComplete = null;
            FacebookManager.Instance.sendInviteCancel = null;
            FacebookManager.Instance.sendInviteError = null;
            m_maingame.OpenMessageBox(message);
        }
    }
    void InviteFriendCallback(SytaLin.CInviteFriendNotify notify)
    {
        bool bResult = notify.Result;
        int nErrorCode = notify.ErrorCode;
        m_maingame.StopNetworkLoading();

		// Error 176 is checked before Result and returns after its message, so the success branch
		// does not run for it.
		if(notify.ErrorCode == 176)
		{
            OpenMessageBox(Localization.instance.Get("InviteOnlyEx"));
            return;
		}

        if (bResult)
        {

            int nCount = notify.listInviteFriends.Count;
            for (int i = 0; i < nCount; ++i)
            {
                // Each returned ID is parsed as a long, and long.Parse throws on text that is not
                // numeric.
                MuhanDefine.iLogin.Inst.ArrInviteFriendUID.Add(long.Parse(notify.listInviteFriends[i]));
            }

            if ( notify.i16MailCnt > -1)
            {
                // Friend Invite를 통한 Mail 갯수가 넘어오지 않을 수 있음.
                MuhanDefine.iLogin.Inst.MailCnt = notify.i16MailCnt;
            }
            
            // The invite count and the reward values below replace the stored values instead of
            // adding to them.
            MuhanDefine.iLogin.Inst.InviteCnt = notify.i32TotalInviteCnt;

            if(null != notify.listRewardInfo)
            {
                foreach(SytaLin.CRewardInfo data in notify.listRewardInfo)
                {
                    // Only SocialPoint and Gold rewards are applied. Other payment types in the
                    // list are ignored here.
                    if(data.ePaymentType == SytaLin.EPAYMENT_TYPE.ePaymentType_SocialPoint)
                    {
                        MuhanDefine.iLogin.Inst.SocialPoint = data.i32ItemCnt;
                    }
                    else if(data.ePaymentType == SytaLin.EPAYMENT_TYPE.ePaymentType_Gold)
                    {
                        MuhanDefine.iLogin.Inst.GameMoney = data.i32ItemCnt;
                    }
                }
            }
            GameMain.RefreshMissionInfoList(ref notify.listUpdateMissionInfo);
            m_maingame.update_panelMainTopPanel();

            m_maingame.OpenMessageBox(Localization.instance.Get("InviteSuccessEx", m_nOverlapUser));
            
        }
        else
        {
            m_maingame.OpenMessageBox(UIPopupPanel.GetErrorMsg(nErrorCode));
        }
    }
    #endregion
    #endregion
}
