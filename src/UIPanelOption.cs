/*
 * Runs the options popup: each setting is shown as a group of checkboxes, and local settings are
 * applied and saved as soon as one is clicked. The profile-visibility setting goes to the server
 * instead, and local state changes only when the reply arrives. Awake binds the buttons to their
 * handlers, and EnterPanel copies the values held in Define's static fields into the checkboxes.
 * Each handler then writes the new value back to Define and PlayerPrefs. Holding a help button
 * shows a localized explanation popup, driven frame by frame from Update. The message-box reply
 * and the network callbacks carry the logout and unregistration paths, which wipe saved and
 * in-memory session state through SetInitPlayerPrefs and SetInitializeGame.
 */
using UnityEngine;
using MuhanDefine;
using SytaLin;
using BraveRix;

public class UIPanelOption : UIPopupPanel
{
    private GameMain	m_maingame;

    public GameObject	m_BtnClose;

    /// <summary>
    /// Each on/off setting is a pair of checkboxes where index 0 means on (value 1) and index 1
    /// means off (value 0); the frame-rate group has three entries.
    /// </summary>
    public UICheckbox[] m_BtnShowMyPhoto;
    public UICheckbox[] m_BtnBGMPlay;
    public UICheckbox[] m_BtnStayOnDisplay;
    public UICheckbox[] m_BtnSoundEffect;
    public UICheckbox[] m_BtnFullStamina;
    public UICheckbox[] m_BtnPushNotifyFreeGift;
    public UICheckbox[] m_BtnPushNotifyForArenaPvP;
    public UICheckbox[] m_BtnFrameRate;
    public GameObject[] m_BtnHelpOption;

    /// <summary>
    /// One anchor per help button, matched by index with m_BtnHelpOption; the help popup is placed
    /// at the anchor of the button being held.
    /// </summary>
    public Transform[] m_pos_optioncomment;
    /// <summary>
    /// Long-press state: 0 while idle, set to 0.02 when a press lands on a help button, then counts
    /// up each frame and stops at 0.3, when the popup appears.
    /// </summary>
    private float m_touchtimer = 0.0f;
    /// <summary>
    /// Index of the help button being held; it picks both the localized text key and the popup
    /// anchor.
    /// </summary>
    private int m_touchIdx;

    void Awake()
    {
        base.OnAwake();

        m_maingame = GameMain.GetGameMain();
        m_panel_msgbox = m_maingame.m_panel_msgbox;
        m_panel_loading = m_maingame.m_panel_loading;

        Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
        // Both checkboxes of a pair share one handler, which tells them apart either by the object
        // clicked or by reading the checkbox state.
        Define.Instance.AddClickEventListener(m_BtnBGMPlay[0].gameObject, onClickCheck_BGMPlay);
        Define.Instance.AddClickEventListener(m_BtnBGMPlay[1].gameObject, onClickCheck_BGMPlay);
        Define.Instance.AddClickEventListener(m_BtnSoundEffect[0].gameObject, onClickCheck_SoundEffect);
        Define.Instance.AddClickEventListener(m_BtnSoundEffect[1].gameObject, onClickCheck_SoundEffect);
        foreach(GameObject obj in m_BtnHelpOption)
        {
            Define.Instance.AddClickEventListener(obj, onClickOptionCommentPosition);
        }

        Define.Instance.AddClickEventListener(m_BtnShowMyPhoto[0].gameObject, onClickCheck_ShowMyPhoto);
        Define.Instance.AddClickEventListener(m_BtnShowMyPhoto[1].gameObject, onClickCheck_ShowMyPhoto);
        Define.Instance.AddClickEventListener(m_BtnFullStamina[0].gameObject, onClickCheck_FullStamina);
        Define.Instance.AddClickEventListener(m_BtnFullStamina[1].gameObject, onClickCheck_FullStamina);
        Define.Instance.AddClickEventListener(m_BtnPushNotifyForArenaPvP[0].gameObject, onClickCheck_RewardArenaPvP);
        Define.Instance.AddClickEventListener(m_BtnPushNotifyForArenaPvP[1].gameObject, onClickCheck_RewardArenaPvP);
        Define.Instance.AddClickEventListener(m_BtnStayOnDisplay[0].gameObject, onClickCheck_StayOnScreen);
        Define.Instance.AddClickEventListener(m_BtnStayOnDisplay[1].gameObject, onClickCheck_StayOnScreen);
        Define.Instance.AddClickEventListener(m_BtnFrameRate[0].gameObject, onClickCheck_FrameRate);
        Define.Instance.AddClickEventListener(m_BtnFrameRate[1].gameObject, onClickCheck_FrameRate);
        Define.Instance.AddClickEventListener(m_BtnFrameRate[2].gameObject, onClickCheck_FrameRate);        
    }

	// Use this for initialization
	void Start ()
	{
        // Reports an Option action event and an Option screen view to Google Analytics when the
        // panel starts.
        Define.Instance.SendGoogleAnalyticsEvent(new GAEvent("GAME_ACTION", "Option"));
		Define.Instance.SendGoogleAnalyticsScreen("Option");
	}
	
    void OnEnable()
	{
    }

    /// <summary>
    /// Acts only on the OK answer, choosing the action from the attribute the message box was
    /// opened with; other answers and attributes do nothing.
    /// </summary>
    public override void ReponseMessageBox(int clickType)
    {
        if(clickType == (int)UIPanelMessageBox.MsgType.MB_OK)
        {
            switch(UIPanelMessageBox.m_attribute)
            {
                // Logout confirmation: wipes saved and in-memory session state, removes the chat
                // system and returns to the Title scene.
                case UIPanelMessageBox.GAME_LOGIN:
                    SetInitPlayerPrefs();
                    SetInitializeGame();
					UIMainChatSystem.Instance.RemoveInstance();
                    Define.Instance.LoadSceneLevel("Title");
                    break;
                case UIPanelMessageBox.CHANGE_TOKEN_SUCCESS:
                    // The loading indicator is started before the unregistration request goes out;
                    // UnRegistrationCallback stops it when the reply arrives.
                    StartNetworkLoading();
                    UnregisterSuccessDelegate();
                    break;
            }
        }
    }

    public override void EnterPanel()
    {
        // For the photo setting any value above 0 counts as on.
        bool isOpenPhoto = Define._isMyPhotoShow > 0? true:false;
        m_BtnShowMyPhoto[0].isChecked	= isOpenPhoto;
        m_BtnShowMyPhoto[1].isChecked	= !isOpenPhoto;
        // For the other pairs, 0 checks the off box and 1 or more checks the on box.
        m_BtnBGMPlay[1].isChecked		= (Define._isBGMPlay == 0 ? true : false);
        m_BtnBGMPlay[0].isChecked		= (Define._isBGMPlay >= 1 ? true : false);
        m_BtnStayOnDisplay[1].isChecked	= (Define._isStayOnScreen == 0 ? true : false);
        m_BtnStayOnDisplay[0].isChecked	= (Define._isStayOnScreen >= 1 ? true : false);
        m_BtnSoundEffect[1].isChecked	= (Define._isSoundEffect == 0 ? true : false);
        m_BtnSoundEffect[0].isChecked	= (Define._isSoundEffect >= 1 ? true : false);        
        m_BtnFullStamina[1].isChecked	= (Define._isPushNotificationStaminaFull == 0? true:false);
        m_BtnFullStamina[0].isChecked	= (Define._isPushNotificationStaminaFull >= 1? true:false);
        m_BtnPushNotifyForArenaPvP[1].isChecked = Define._isPushNotificationArenaResult == 0? true:false;
        m_BtnPushNotifyForArenaPvP[0].isChecked = (Define._isPushNotificationArenaResult >= 1 ? true : false);
        // One frame-rate box is checked, matching _FrameRateIndex 0, 1 or 2; an index outside that
        // range leaves all three unchecked.
        m_BtnFrameRate[0].isChecked = (Define._FrameRateIndex == 0 ? true : false);
        m_BtnFrameRate[1].isChecked = (Define._FrameRateIndex == 1 ? true : false);
        m_BtnFrameRate[2].isChecked = (Define._FrameRateIndex == 2 ? true : false);
        m_popuppanelEntered = true;
    }

    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
    }

    /// <summary>
    /// Reply to the unregistration request: on success it wipes session data and quits the
    /// application, otherwise it shows the message for the server's error code.
    /// </summary>
    private void UnRegistrationCallback(SytaLin.NoneNotify notify)
    {
        StopNetworkLoading();

        bool bResult = notify.Result;
        int iErrorCode = notify.ErrorCode;

        if(bResult == true)
        {
            SetInitializeGame();
            SetInitPlayerPrefs();

			Application.Quit();
        }
        else
        {
            OpenMessageBox(GetErrorMsg(iErrorCode), UIPanelMessageBox.MsgType.MB_OK, UIPanelMessageBox.GAME_NONE, null);
        }
    }
    
    /// <summary>
    /// Reply to SendOptionPacket; the local setting and its checkboxes change only here, after the
    /// server confirms, so a failed request leaves them as they were.
    /// </summary>
    private void UpdateUserGameConfigCallback(SytaLin.CUpdateUserGameConfigNotify notify)
    {
            StopNetworkLoading();

            bool bResult = notify.Result;
            int iErrorCode = notify.ErrorCode;

            if (bResult == true)
            {    
                bool isOpenProfile = notify.bIsOpenProfile;
                bool isBolck = notify.bIsBlockMessage;

                // The server reports a block flag, which is stored inverted: blocked true gives
                // _isReceiveKakao 0, false gives 1.
                Define._isReceiveKakao = (isBolck == true? 0 : 1);
                Define._isMyPhotoShow = (isOpenProfile == true ? 1 : 0);

                PlayerPrefs.SetInt("_isReceiveKakao", Define._isReceiveKakao);
                m_BtnShowMyPhoto[0].isChecked= isOpenProfile;
                m_BtnShowMyPhoto[1].isChecked= !isOpenProfile;

                PlayerPrefs.SetInt("_isMyPhotoShow", Define._isMyPhotoShow);
            }
            else
            {
                OpenMessageBox(GetErrorMsg(iErrorCode), UIPanelMessageBox.MsgType.MB_OK, UIPanelMessageBox.GAME_NONE, null);    
            }
    }

    /// <summary>
    /// Clears session state, zeros the stored player id and shows a GAME_LOGIN message box, whose
    /// OK answer is handled in ReponseMessageBox.
    /// </summary>
    private void onLogoutComplete()
    {
        SetInitPlayerPrefs();
        SetInitializeGame();

		GameTitle._i64PID = 0;
		
        StopNetworkLoading();
        OpenMessageBox(Localization.instance.Get("LogoutOK"), UIPanelMessageBox.MsgType.MB_OK, 
            UIPanelMessageBox.GAME_LOGIN, this.gameObject);
    }

    /// <summary>
    /// Resets the saved login and agreement flags and the mode-unlock flags, whose keys are built
    /// per account by iLogin.Inst.GetPrefsName.
    /// </summary>
    private void SetInitPlayerPrefs()
    {
        PlayerPrefs.SetInt("KakaoLogined", 0);
        PlayerPrefs.SetInt("isAgreement", 0);        
        
        PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("isOpened3vs3Mode"), 0);
        PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("isOpenMuhanBuilding"), 0);
        PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("isOpened5vs5Mode"), 0);
    }

    /// <summary>
    /// Static, so it can run without a panel instance; clears account identity, the server address,
    /// stage selection, notification flags, team slots and cached lists.
    /// </summary>
    public static void SetInitializeGame()
    {
        PlayerPrefs.DeleteKey("IosDeviceToken");

        iLogin.Inst.uid				= string.Empty;
        iLogin.Inst.name			= string.Empty;
        iLogin.Inst.nickname		= string.Empty;
        iLogin.Inst.profileURL		= string.Empty;
		
        CSApi.Instance.ResetServerURL();

        GameMain.m_selectAct = 0;
        GameMain.m_selectstage = 0;

        GameMain._EnableNotifyFriend = false;
        GameMain._EnableNotifyDic = false;
        GameMain._EnableNotifyMission = false;
        GameMain._EnableNotifyMissionReward = false;
        GameMain._nCompletedMissionCount = 0;
        GameMain._MainEnterState = 0;
        GameMain._MainEnterPopup = GamePopupType.None;

        // Expects the join and PvP arrays to hold at least 3 entries and the arena and infinity
        // arrays at least 5; a slot is emptied by setting its CharID to 0.
        for (int i = 0; i < 3; i++)
        {
            iLogin.Inst.ArrJoinChars[i].CharID = 0;
            iLogin.Inst.ArrPvPChars[i].CharID = 0;
        }
        for (int i = 0; i < 5; i++)
        {
            iLogin.Inst.ArrArenaDefenceChars[i].CharID = 0;
            iLogin.Inst.ArrArenaOffenseChars[i].CharID = 0;
            iLogin.Inst.ArrInfinityPvEChars[i].CharID = 0;
        }

        UIPanelTeamList._ViewType = UIPanelTeamList.EType.Default;
        UIPanelCharacterInfo._ViewType = UIPanelCharacterInfo.EType.Default;

        iLogin.Inst.ArrCollectCharListInfo.Clear();
        iLogin.Inst.ArrClearStageInfo.Clear();
        iLogin.Inst.ArrEquip.Clear();
        iLogin.Inst.ArrMailBox.Clear();
        iLogin.Inst.ArriBuffInfo.Clear();
        iLogin.Inst.ArrMissionInfo.Clear();
        iLogin.Inst.ArrEventInfo.Clear();
        iLogin.Inst.ArrAttendentInfo.Clear();
        iLogin.Inst.ArrRune.Clear();
    }

    private void UnregisterSuccessDelegate()
    {
        // The callback is attached before the request is sent so that the reply reaches
        // UnRegistrationCallback.
        MuhanServer_NotifyHandler.EventHandler_UnRegistration OnUnRegistrationEvent = new MuhanServer_NotifyHandler.EventHandler_UnRegistration(UnRegistrationCallback);
        WebClient.Instance.EventDelegate.OnUnRegistration = OnUnRegistrationEvent;

        SytaLin.NoneRequest request = new NoneRequest();
        WebClient.Instance.Command.UnRegistration(request);
    }
    
    private void UnregisterErrorDelegate(string status, string message)
    {
        // Stops loading, shows the failure text and sends the player back to the Title scene.
        StopNetworkLoading();
        
        OpenMessageBox("Failed UnregisterErrorDelegate : " + message, UIPanelMessageBox.MsgType.MB_OK, UIPanelMessageBox.GAME_NONE, null);

        Define.Instance.LoadSceneLevel("Title");
    }
    
    private void SendOptionPacket(bool isReceive, bool isOpenProfile)
    {
        // Both flags are sent together; isReceive is inverted into the block flag, so isReceive
        // true sends bIsBlockMessage false.
        StartNetworkLoading();

        MuhanServer_NotifyHandler.EventHandler_UpdateUserGameConfig OnUpdateUserGameConfigEvent = new MuhanServer_NotifyHandler.EventHandler_UpdateUserGameConfig(UpdateUserGameConfigCallback);
        WebClient.Instance.EventDelegate.OnUpdateUserGameConfig = OnUpdateUserGameConfigEvent;

        SytaLin.CUpdateUserGameConfigRequest request = new CUpdateUserGameConfigRequest();
        request.bIsBlockMessage = !isReceive;
        request.bIsOpenProfile = isOpenProfile;

        WebClient.Instance.Command.UpdateUserGameConfig(request);
    }
    
    /// <summary>
    /// Long-press help: a press on a help button starts the timer, and holding until it reaches 0.3
    /// shows that button's explanation once; releasing at any point hides the popup and resets to
    /// idle.
    /// </summary>
    void update_popuptouch()
    {
        //도움말설명
        if (m_touchtimer > 0)
        {
            float oldtimer = m_touchtimer;

            // Starting from 0.02, about 0.28 s of holding is needed; at 60 frames per second that
            // is roughly 17 frames.
            m_touchtimer += Time.smoothDeltaTime;
            if (m_touchtimer >= 0.3f) m_touchtimer = 0.3f;

            // Only the frame that crosses 0.3 shows the popup, because the timer then stays
            // clamped at 0.3 and oldtimer equals 0.3 on later frames.
            if (m_touchtimer >= 0.3f && oldtimer < 0.3f)
            {
                m_maingame.playAudioClip("UI_Button.ogg", false);

                // The text key is OptionComment followed by the index, so button 2 reads
                // OptionComment2.
                string desc = Localization.instance.Get("OptionComment" + m_touchIdx);
                m_maingame.show_info_popupwindow(GameMain.iPopupInfoType.OptionInfo,
                                                     m_pos_optioncomment[m_touchIdx].position,
                                                     string.Empty, desc, string.Empty);
            }

            // Releasing hides the popup even if it never appeared.
            if (!InputHelper.IsPress)
            {
                m_maingame.hide_info_popupwindow();
                m_touchtimer = 0;
            }
        }
        else if (InputHelper.IsPress && m_touchtimer == 0)
        {
            // A new press is tested against each help button's collider; the first hit wins and
            // null entries are skipped.
            RaycastHit rayhit;
            Ray ray = m_maingame.m_uicamerafore.ScreenPointToRay(InputHelper.TouchPos);
            for (int i = 0; i < m_BtnHelpOption.Length; i++)
            {
                if (m_BtnHelpOption[i] != null)
                    if (m_BtnHelpOption[i].collider.Raycast(ray, out rayhit, 100000))
                    {
                        m_touchIdx = i;
                        // A small positive start value moves the state out of idle, so later
                        // frames take the counting branch.
                        m_touchtimer = 0.02f;
                        break;
                    }
            }
        }
    }

	// Update is called once per frame
	void Update ()
    {
        update_popuptouch();
	}

    void onClickClose(GameObject go)
    {
        m_maingame.playAudioClip("UI_Cancel.ogg");
        // The close animation is started by messaging the clicked button itself.
        go.SendMessage("onAnimActivityTriggerEvent");
    }

    void onClickCheck_ShowMyPhoto(GameObject go)
    {
        m_maingame.playAudioClip("UI_Select.ogg");
        // Sends the opposite of the current photo setting with the receive setting unchanged;
        // Define is not touched until UpdateUserGameConfigCallback.
        SendOptionPacket(Define._isReceiveKakao > 0?true:false, (Define._isMyPhotoShow > 0?false:true));
    }

    void onClickCheck_BGMPlay(GameObject go)
    {
        m_maingame.playAudioClip("UI_Select.ogg");
        // The value comes from which checkbox was clicked: the first gives 1, the second gives 0.
        Define._isBGMPlay = (m_BtnBGMPlay[0].gameObject == go? 1 : 0);
        AudioManager.Instance.BGAOnOff((Define._isBGMPlay>0));
        PlayerPrefs.SetInt("_isBGMPlay", Define._isBGMPlay);
    }

    void onClickCheck_SoundEffect(GameObject go)
    {
        m_maingame.playAudioClip("UI_Select.ogg");
        Define._isSoundEffect = (m_BtnSoundEffect[0].gameObject == go? 1 : 0);        
        AudioManager.Instance.EffectOnOff((Define._isSoundEffect>0));
        PlayerPrefs.SetInt("_isSoundEffect", Define._isSoundEffect);
    }

    void onClickCheck_StayOnScreen(GameObject go)
    {
        m_maingame.playAudioClip("UI_Select.ogg");
        // Reads the on checkbox's state rather than the clicked object, so either box of the pair
        // sets the value from the current check state.
        Define._isStayOnScreen = (m_BtnStayOnDisplay[0].isChecked == true ? 1 : 0);
        // On keeps the screen from dimming; off hands sleep back to the system setting.
        Screen.sleepTimeout = (Define._isStayOnScreen > 0? SleepTimeout.NeverSleep : SleepTimeout.SystemSetting);
        PlayerPrefs.SetInt("_isStayOnScreen", Define._isStayOnScreen);
    }

    void onClickCheck_FrameRate(GameObject go)
    {
        m_maingame.playAudioClip("UI_Select.ogg");
        // Index i maps to the rate at position i, so 0 gives 60, 1 gives 45 and 2 gives 30; the
        // first checked box wins, and if none is checked nothing changes.
        int[] FrameRateArray = new int[3]{60, 45, 30};
        for (int i = 0; i < 3; ++i)
        {
            if (m_BtnFrameRate[i].isChecked == true)
            {
                Define._FrameRateIndex = i;
                Application.targetFrameRate = FrameRateArray[i];
                PlayerPrefs.SetInt("_FrameRateIndex", Define._FrameRateIndex);
                break;
            }
        }
    }

    void onClickOptionCommentPosition(GameObject go)
    {
    }
 
    void onClickCheck_FullStamina(GameObject go)
    {
        m_maingame.playAudioClip("UI_Select.ogg");
        Define._isPushNotificationStaminaFull = (m_BtnFullStamina[0].isChecked == true ? 1 : 0);
        PlayerPrefs.SetInt("_isPushNotificationStaminaFull", Define._isPushNotificationStaminaFull);
        // Local notifications are cancelled when the stored value equals GCMType.NONE;
        // UIMainGameTimer.NotificationArenaResult is called either way.
        if (Define._isPushNotificationStaminaFull == (int)MuhanDefine.GCMType.NONE)
        {
            AlarmControl.CancelLocalNotification();
        }
        UIMainGameTimer.NotificationArenaResult();
    }
	
	void onClickCheck_FreeGiftNotify(GameObject go)
    {
        m_maingame.playAudioClip("UI_Select.ogg");
        // Does not change _isFreeGiftNotification; it pushes the current value to GCMManager for
        // this user, 1 as on and anything else as off, and then saves it.
        ePushOnOff OnOff = (Define._isFreeGiftNotification == 1? ePushOnOff.ePushOnOff_ON : ePushOnOff.ePushOnOff_OFF);
        GCMManager.PushOnOff(iLogin.Inst.uid, OnOff);
        PlayerPrefs.SetInt("_isFreeGiftNotification", Define._isFreeGiftNotification);
    }

    void onClickCheck_RewardArenaPvP(GameObject go)
    {
        m_maingame.playAudioClip("UI_Select.ogg");
        // Same pattern as the stamina setting: the on box's state gives 1 or 0, which is saved,
        // and a value equal to GCMType.NONE cancels local notifications.
        Define._isPushNotificationArenaResult = (m_BtnPushNotifyForArenaPvP[0].isChecked == true ? 1 : 0);
        PlayerPrefs.SetInt("_isPushNotificationArenaResult", Define._isPushNotificationArenaResult);
        if (Define._isPushNotificationArenaResult == (int)MuhanDefine.GCMType.NONE)
        {
            AlarmControl.CancelLocalNotification();
        }
        UIMainGameTimer.NotificationArenaResult();
    }
}
