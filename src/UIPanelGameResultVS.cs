/*
 * Shows the outcome of a 3-versus-3 PvP battle and settles it with the server before the player
 * leaves. start_gameresult sets the win or lose view, decides whether the social boast buttons
 * appear and sends the end-game request. Its callback updates gold and missions, then
 * setDisplayInfo fills in the names, portraits, win counts and gold gained. Exit or OK first
 * queues one mission-reward popup per completed mission. Update then opens them one at a time, and
 * once the queue is empty the stored button choice is replayed to load the Main scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class UIPanelGameResultVS : UIPopupPanel {

    /// <summary>
    /// Sent as the image file name with the Twitter post in onClickTWPost.
    /// </summary>
    private const string strBoastFileName = "3vs3.jpg";

    public GameObject m_ObjWin;
    public GameObject m_ObjLose;

    /// <summary>
    /// Index 0 is shown on a loss and index 1 on a win by setDisplayInfo; Awake hides both until
    /// the server has replied.
    /// </summary>
    public GameObject[] m_strResultState;

    public UIPanelMissionReward m_panelMissionReward;
    /// <summary>
    /// Set by NextShowPopup and consumed by Update, so the next queued popup opens on a later frame
    /// instead of inside the call that ended the previous one.
    /// </summary>
    bool m_nextPopup = false;

	public GameObject m_BtnExit;
	public GameObject m_BtnOK;
    public GameObject m_BtnLoseOK;
    public GameObject m_BtnFacebookPost;
    public GameObject m_BtnTwitterPost;

    public UILabel m_strTwitterPostReward;
    public UILabel m_strFacebookPostReward;
    public UILabel m_strWinGold;

    /// <summary>
    /// These are separate fields from m_ObjWin and m_ObjLose: these two are switched by
    /// OnAnimationEvent, while those two are switched by start_gameresult.
    /// </summary>
    public GameObject m_objWin;
    public GameObject m_objLose;

    bool m_isWinGame;
    int m_iPreviousTrophy;
    /// <summary>
    /// Gold held just before the server reply is applied; setDisplayInfo subtracts it from the new
    /// total to show the gold won.
    /// </summary>
    int m_iPreviousGameMoney;

    /// <summary>
    /// A first-in, first-out queue of pending popups, filled by CheckAppearPopup and drained from
    /// the front by update_resultPopup.
    /// </summary>
    List<MuhanDefine.GamePopupType> m_arrPopup = new List<MuhanDefine.GamePopupType>();

    public UILabel m_strPlayerWinCnt;
    public UILabel m_strNPCWinCnt;
    public SysFontText m_strPlayerNickName;
    public SysFontText m_strNPCNickName;
    public UITexture m_PlayerTexture;
    public UITexture m_NPCTexture;

    /// <summary>
    /// 0 means Exit and 1 means OK; NextShowPopup replays this handler once the popup queue is
    /// empty.
    /// </summary>
    int m_clickButtonType = 0;
    GameRuns m_maingame;

    int m_PlayerWinCnt;
    int m_NPCWinCnt;

    void Awake() {
        m_maingame = GameRuns.GetGameRuns();
		m_panel_loading		= InGameSystem.Instance.m_InGameUI.GetPanelLoading;
		m_panel_msgbox		= InGameSystem.Instance.m_InGameUI.GetMessageBox;
        m_panelMissionReward = InGameSystem.Instance.m_InGameUI.GetPanelMissionReward;

        MuhanDefine.Define.Instance.AddClickEventListener( m_BtnExit, onClickExit );
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnOK, onClickOK );
        MuhanDefine.Define.Instance.AddClickEventListener( m_BtnLoseOK, onClickOK );
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnFacebookPost, onClickFBPost);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnTwitterPost, onClickTWPost);

        m_strResultState[0].SetActive(false);
        m_strResultState[1].SetActive(false);        
    }

    void OnEnable() {        
    }

    /// <summary>
    /// Clears the rechallenge and revenge start info whenever the panel goes away, so a later
    /// battle does not inherit them.
    /// </summary>
    void OnDisable() {
        MuhanDefine.StartGameInfo.isRechallengeBattle = false;
        MuhanDefine.StartGameInfo.RevengeRecordIdx = 0;
    }

    void Update() {
        if(m_nextPopup) {
            update_resultPopup();
        }
    }

    /// <summary>
    /// Runs only when NextShowPopup has armed the flag, which it does only while the queue is
    /// non-empty. The flag is cleared first so each entry opens once. A mission entry opens the
    /// reward panel for the last element of _ArrMissionComplete; if that list is empty, it moves
    /// straight on to the next entry.
    /// </summary>
    void update_resultPopup() {
        m_nextPopup = false;

        MuhanDefine.GamePopupType nextPopup = m_arrPopup[0];
        m_arrPopup.RemoveAt(0);

        int index;

        switch (nextPopup) {            
            case MuhanDefine.GamePopupType.MisstionReward:
                if (GameMain._ArrMissionComplete.Count > 0) {
                    index = GameMain._ArrMissionComplete[GameMain._ArrMissionComplete.Count - 1];
                    m_panelMissionReward.gameObject.SetActive(true);
                    m_panelMissionReward.initializ(index);
                } else {
                    this.NextShowPopup();
                }
                break;
        }
    }

    /// <summary>
    /// With entries left, this only arms the flag for Update. Otherwise it re-runs the recorded
    /// click, and because m_isCheckPopup is already true, that click goes straight to loading the
    /// Main scene.
    /// </summary>
    public void NextShowPopup() {

        if (m_arrPopup.Count > 0) {
            m_nextPopup = true;
            return;
        }

        if(m_clickButtonType == 0) {
            onClickExit(m_BtnExit);
        } else if(m_clickButtonType == 1) {
            onClickOK(m_BtnOK);
        }
    }

    /// <summary>
    /// Once set, this is never cleared in this class, so the popup queue is built at most once per
    /// panel instance.
    /// </summary>
    bool m_isCheckPopup = false;
    /// <summary>
    /// Daily limit read from the external value MaxRewardPvPCnt; boasting is offered and allowed
    /// only while the player's daily PvP win count is below it.
    /// </summary>
    int m_iDailyPvPBattleWinCnt = 0;
    /// <summary>
    /// Queues one reward popup per completed mission and returns whether a popup is now pending.
    /// For example, two completed missions queue two entries, NextShowPopup arms the flag, true is
    /// returned and the click handler stops. With no completed missions, false is returned and the
    /// handler leaves at once.
    /// </summary>
    bool CheckAppearPopup(int btnType) {

        m_clickButtonType = btnType;

        for (int i = 0; i < GameMain._ArrMissionComplete.Count; i++) {
            m_arrPopup.Add(MuhanDefine.GamePopupType.MisstionReward);
        }


        // Set before NextShowPopup because the drained queue re-enters the click handler, which
        // must not call this method again.
        m_isCheckPopup = true;
        if (m_arrPopup.Count > 0) {
            this.NextShowPopup();
        }

        return m_nextPopup;
    }

    /// <summary>
    /// The boast buttons show only when the feature is enabled, the social flag is set, the game
    /// was won and the daily win count is under the limit. Win counts are stored for
    /// setDisplayInfo, which runs only after the reply arrives.
    /// </summary>
    public void start_gameresult(int cleartime, bool isWin, int PlayerWinCnt, int NPCWinCnt) {

        m_isWinGame = isWin;
        m_ObjWin.SetActive( isWin );
        m_ObjLose.SetActive( !isWin );

        m_iDailyPvPBattleWinCnt = MuhanDefine.Define.Instance.ExternValue.GetInt32("MaxRewardPvPCnt");

        if( MuhanDefine.Define.Instance.ExternValue.GetBoolean( "EnableBoastFunction" ) && MuhanDefine.Define._isSocialBoast && m_isWinGame && MuhanDefine.iLogin.Inst.iDailyPvPBattleWinCnt < m_iDailyPvPBattleWinCnt ) {
            m_BtnFacebookPost.SetActive(true);
            m_BtnTwitterPost.SetActive(true);

            m_strFacebookPostReward.text = MuhanDefine.Define.Instance.ExternValue.Get("FacebookBoastGold");
            m_strTwitterPostReward.text = MuhanDefine.Define.Instance.ExternValue.Get("TwitterBoastGold");
        } else {
            m_BtnFacebookPost.SetActive(false);
            m_BtnTwitterPost.SetActive(false);
        }        

        m_PlayerWinCnt = PlayerWinCnt;
        m_NPCWinCnt = NPCWinCnt;

        StartNetworkLoading();

        // The callback is registered before the request is sent, so the reply cannot arrive with
        // no handler set.
        WebCommunityClient.Instance.EventDelegate.OnEndGameForPvPBattle = EndGameForPvPBattleCallback;

        SytaLin.CEndGameForPvPBattleRequest request = new SytaLin.CEndGameForPvPBattleRequest();
        request.bIsWin              = m_isWinGame;
        request.i32GameToken        = MuhanDefine.StartGameInfo.GameToken;

        WebCommunityClient.Instance.Command.EndGameForPvPBattle(request);
    }

    void OnProfileLoadCompleteMe(WWWImageManager.WWWObject wwwObject) {

        if (!WWWImageManager.IsSuccessWWWObject(wwwObject))
            return;

        m_PlayerTexture.mainTexture = wwwObject.Texture;
        MuhanDefine.Define.Instance.saveProfileImageToLocal(MuhanDefine.iLogin.Inst.profileURL, wwwObject.Texture);
    }

    void setDisplayInfo() {

        m_strResultState[0].SetActive(!m_isWinGame);
        m_strResultState[1].SetActive(m_isWinGame);

        m_strPlayerNickName.Text = MuhanDefine.iLogin.Inst.nickname;
        m_strNPCNickName.Text = MuhanDefine.iPvPBattleTeamInfo.NickName;

        // Names of 9 or more characters get size 14 and shorter ones get 20; for example, a
        // 10-character nickname is drawn at 14.
        m_strPlayerNickName.FontSize = m_strPlayerNickName.Text.Length >= 9 ? 14 : 20;
        m_strNPCNickName.FontSize = m_strNPCNickName.Text.Length >= 9 ? 14 : 20;

        // A URL longer than 3 characters is treated as a real profile image; it is read from the
        // local cache, with OnProfileLoadCompleteMe handling an asynchronous download. Otherwise
        // the first PvP character's portrait is used.
        if(MuhanDefine.iLogin.Inst.profileURL.Length > 3) {
            m_PlayerTexture.mainTexture = (Texture2D)MuhanDefine.Define.Instance.GetProfileImageFromLocal(MuhanDefine.iLogin.Inst.profileURL, OnProfileLoadCompleteMe);
        } else {
            m_PlayerTexture.mainTexture = MuhanDefine.iLogin.Inst.ArrPvPChars[0].GetPortrait();
        }

        if(MuhanDefine.iPvPBattleTeamInfo.arrPvPBattleTeamInfo[0].CharID > 0) {
            m_NPCTexture.mainTexture =  MuhanDefine.Define.Instance.GetCharPortrait(MuhanDefine.iPvPBattleTeamInfo.arrPvPBattleTeamInfo[0].Grade, MuhanDefine.iPvPBattleTeamInfo.arrPvPBattleTeamInfo[0].strCharID, true);
        }

        if (MuhanDefine.iPvPBattleTeamInfo.arrPvPBattleTeamInfo[0].CharID > 0) {
            m_NPCTexture.mainTexture = MuhanDefine.Define.Instance.GetCharPortrait(MuhanDefine.iPvPBattleTeamInfo.arrPvPBattleTeamInfo[0].Grade, MuhanDefine.iPvPBattleTeamInfo.arrPvPBattleTeamInfo[0].strCharID, true);
        }

        m_strPlayerWinCnt.text = m_PlayerWinCnt.ToString();
        m_strNPCWinCnt.text = m_NPCWinCnt.ToString();


        if(m_isWinGame) {
            // For example, 1,200 gold before the reply and 1,500 after gives 300, shown as "300",
            // while 12,345 would be shown as "12,345".
            int takeGold = MuhanDefine.iLogin.Inst.GameMoney - m_iPreviousGameMoney;
            m_strWinGold.text = takeGold.ToString("#,##0");
        }
    }

    /// <summary>
    /// On success, the old gold is recorded before being overwritten, and missions are refreshed
    /// before the display is filled. On failure, an error box is shown and the result display is
    /// left unfilled. The loading indicator stops in both cases.
    /// </summary>
    void EndGameForPvPBattleCallback(SytaLin.CEndGameForPvPBattleNotify notify) {

        bool result = notify.Result;
        int iError  = notify.ErrorCode;

        if(result) {
            MuhanDefine.Define.Instance.SendGoogleAnalyticsEvent(new GAEvent("GAME_ACTION", "3vs3 End"));
            MuhanDefine.Define.Instance.SendGoogleAnalyticsScreen("3vs3 End");

            m_iPreviousGameMoney = MuhanDefine.iLogin.Inst.GameMoney;

            // A value of -1 or lower leaves the local gold untouched, which makes the displayed
            // gold gain 0.
            if(notify.i32RemainGold > -1) {
                MuhanDefine.iLogin.Inst.GameMoney = notify.i32RemainGold;
            }

            GameMain.RefreshMissionInfoList( ref notify.listUpdateMissionInfo );
            setDisplayInfo();
        } else {
            this.OpenMessageBox(UIPopupPanel.GetErrorMsg(iError), UIPanelMessageBox.MsgType.MB_OK);
        }

        StopNetworkLoading();
    }

	/// <summary>
	/// A coroutine driven by the stamp animation; it waits for the end of the frame, then shows the
	/// lose stamp exactly when the win stamp is inactive.
	/// </summary>
	public IEnumerator OnAnimationEvent() {
		yield return new WaitForEndOfFrame();

        m_objWin.SetActive(m_isWinGame);
        m_objLose.SetActive( !m_objWin.activeSelf );
        m_maingame.playAudioClip("UI_Stamp.ogg");
	}

	void onClickExit(GameObject go) {
        m_maingame.playAudioClip("UI_Cancel.ogg");

        // The first click while completed missions exist defers leaving until their popups have
        // been shown; Exit enters Main with state 0, while OK uses state 2.
        if(!m_isCheckPopup && CheckAppearPopup(0)) {
            return;
        } else {
            GameMain._MainEnterState = 0;
            UIMainGameTimer.Instance.calc_finishbattle_time();
            GameMain.BeginLoadingScene( "Main" );
        }        
	}

	void onClickOK(GameObject go) {
        m_maingame.playAudioClip("UI_Button.ogg");

        if(!m_isCheckPopup && CheckAppearPopup(1)) {
            return;
        } else {
            GameMain._MainEnterState = 2;
            UIMainGameTimer.Instance.calc_finishbattle_time();
            GameMain.BeginLoadingScene( "Main" );
        }
	}



    /// <summary>
    /// The daily limit is checked again at click time. When logged in, the post is built from
    /// localized text, and English adds the first name as an extra format argument. When not logged
    /// in, a login is started instead of a post.
    /// </summary>
    void onClickFBPost(GameObject go) {

        if(MuhanDefine.iLogin.Inst.iDailyPvPBattleWinCnt >= m_iDailyPvPBattleWinCnt) {
            OpenMessageBox(Localization.instance.Get("BoastLimit"), UIPanelMessageBox.MsgType.MB_OK);
        } else if(FB.IsLoggedIn) {
            string strName = Localization.instance.Get("BoastGameName");
            //game Name
            string strTitle = Localization.instance.Get("Boast3vs3_FB_Title");
            //Boast Title
            string strDescription = "";

            if (Localization.instance.currentLanguage == "English") {
                string strName_3vs3 = FacebookManager.Instance.FirstName;
                strDescription = Localization.instance.Get("Boast3vs3_FB_Desc", MuhanDefine.iLogin.Inst.CurrentServerNo, MuhanDefine.iPvPBattleTeamInfo.NickName, strName_3vs3);
            } else {
                strDescription = Localization.instance.Get("Boast3vs3_FB_Desc", MuhanDefine.iLogin.Inst.CurrentServerNo, MuhanDefine.iPvPBattleTeamInfo.NickName);
            }            

            string strPhotoURI = "http://event.example:25000/bannerNotice/3vs3.jpg";

            m_maingame.onPostFbBoast(gameObject, SytaLin.EBOAST_TYPE.PvPBattleWin, strTitle, strName, strDescription, strPhotoURI );
        } else {
            m_maingame.LoginFacebook();
        }        
    }

    void onClickTWPost(GameObject go) {

        if (MuhanDefine.iLogin.Inst.iDailyPvPBattleWinCnt >= m_iDailyPvPBattleWinCnt) {
            OpenMessageBox(Localization.instance.Get("BoastLimit"), UIPanelMessageBox.MsgType.MB_OK);
        } else {
            // The localized text is formatted with the server number and the opponent's nickname,
            // then the externally configured suffix is appended.
            string content = Localization.instance.Get("Boast3vs3_Twitter", MuhanDefine.iLogin.Inst.CurrentServerNo, MuhanDefine.iPvPBattleTeamInfo.NickName);
            string postfix = MuhanDefine.Define.Instance.ExternValue.Get("TwitterPost_Suffix");
            content += postfix;

            m_maingame.onPostTwBoast(gameObject, SytaLin.EBOAST_TYPE.PvPBattleWin, content, strBoastFileName);
        }
    }

    /// <summary>
    /// Hides the Twitter button once a post completes, so it cannot be posted again from this
    /// screen.
    /// </summary>
    void onPostTWBoastComplete() {
        m_BtnTwitterPost.SetActive(false);
    }

    /// <summary>
    /// Hides the Facebook button once a post completes, so it cannot be posted again from this
    /// screen.
    /// </summary>
    void onPostFBBoastComplete() {
        m_BtnFacebookPost.SetActive(false);
    }

}
