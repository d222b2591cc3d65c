/*
 * Shows one quest at a time and claims its reward. EnterPanel scans the player's mission list and
 * fills the two struct fields m_CurMission and m_NextMission. SetMission then copies static data
 * into the chosen slot and fills the title, tips, reward icon and claim button. A claim sends a
 * reward request for the current quest, and a successful reply moves the next quest into the
 * current slot or closes the popup. The tip and claim buttons read m_CurMission, so EnterPanel
 * must have run first.
 */
using System;
using UnityEngine;
using MuhanDefine;
using SytaLin;

/// <summary>
/// Quest popup: shows the current quest with its tips and reward, and claims the reward from the
/// server.
/// </summary>
public class UIPanelQuest : UIPopupPanel
{
    #region -- 변수 --
    public UIPanelAnimActivity      m_animActivity;
    public SysFontText              m_strUserName;
    public UILabel                  m_strTitle;
    public UILabel                  m_strQuestDesc;
    /// <summary>
    /// SetMission indexes all three entries and toggles each label's parent row, so all three must
    /// be assigned.
    /// </summary>
    public UILabel[]		        m_strQuestTip = new UILabel[3];

    public UILabel                  m_strRewardKind;
    public UILabel                  m_strRewardCount;
    public UISprite                 m_ImageReward;

    public GameObject               m_ObjCompleteQuest;
    public GameObject               m_BtnClose;
    public GameObject               m_BtnBGClose;
    public GameObject               m_BtnClaim;
    public GameObject		        m_BtnTip;

    GameMain	                    m_maingame;
    /// <summary>
    /// A MissionID of 0 marks an empty slot; the claim and tip buttons do nothing while the current
    /// slot is empty.
    /// </summary>
    private MuhanDefine.iMission    m_CurMission;
    private MuhanDefine.iMission    m_NextMission;
    
    #endregion

    void Awake()
    {
        base.OnAwake();

        m_maingame = GameMain.GetGameMain();
        m_panel_msgbox = m_maingame.m_panel_msgbox;
        m_panel_loading = m_maingame.m_panel_loading;

        // Both the close button and the background share onClickClose, which sends the animation
        // trigger to whichever object was clicked.
        Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
        Define.Instance.AddClickEventListener(m_BtnBGClose, onClickClose);
        Define.Instance.AddClickEventListener(m_BtnClaim, onClickClaim);
        Define.Instance.AddClickEventListener(m_BtnTip, onClickTip);
    }
	
	void OnEnable()
	{
	}

    void Update()
    {
        // m_isEntered is set in EnterPanel and cleared on the next Update.
        if (m_isEntered)
        {
            SetEnter();
        }

        // Escape is polled every frame while the panel is active and closes through the close
        // button's animation, as a click would.
        if (GameMain.isEscapeKey())
        {
            onClickClose(m_BtnClose);
        }
    }

    private void SetEnter()
    {
        m_isEntered = false;
    }

    public override void EnterPanel()
    {
        m_isEntered = true;
        m_popuppanelEntered = true;
        InitMissionData();
    }

    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
    }

    #region -- ButtonEvent --
    void onClickClose(GameObject go)
    {
        m_maingame.playAudioClip("UI_Cancel.ogg");
        // InitNextMissionData and Update pass m_BtnClose here, so the trigger message always
        // reaches the close button's animation in those paths.
        go.SendMessage("onAnimActivityTriggerEvent");
    }

    /// <summary>
    /// Claims only when a current quest exists; the loading indicator is stopped in the reward
    /// handler.
    /// </summary>
    void onClickClaim(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg");
        StartNetworkLoading();

        if(m_CurMission.MissionID > 0)
        {
            if (m_maingame != null)
            {
                m_maingame.playAudioClip("UI_Reward.ogg");
                m_maingame.playAudioClip("UI_CompleteGet.ogg");
            }
            m_maingame.StartNetworkLoading();
            SytaLin.CRewardMissionRequest request = new SytaLin.CRewardMissionRequest();
            // The id comes from m_CurMission as set by the last InitMissionData or
            // InitNextMissionData.
            request.i32MissionID	= m_CurMission.MissionID;

            // The handler is assigned, not added, so it replaces any earlier RewardMission handler
            // before the request goes out.
            WebClient.Instance.EventDelegate.OnRewardMission = new MuhanServer_NotifyHandler.EventHandler_RewardMission(onRewardMissionEventHandler);
            WebClient.Instance.Command.RewardMission(request);
        }
    }

    void onClickTip(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg");
        // CodeName is filled by SetMission from static data; a code name matching none of the
        // substrings below leaves the tip button without effect.
        if (m_CurMission.MissionID > 0)
        {
            // The order matters: "OverEnchant" also contains "Enchant", so it must be checked
            // first.
            if (m_CurMission.CodeName.Contains("Levup"))
            {
                m_maingame.GoPanelTeamList(GameMain.EGoTeamType.LevelUp);
            }
            else if (m_CurMission.CodeName.Contains("OverEnchant"))
            {
                m_maingame.GoPanelTeamList(GameMain.EGoTeamType.OverEnchant, true);
            }
            else if (m_CurMission.CodeName.Contains("Enchant"))
            {
                m_maingame.GoPanelTeamList(GameMain.EGoTeamType.Enchant);
            }
            else if (m_CurMission.CodeName.Contains("Skill"))
            {
                m_maingame.GoPanelTeamList(GameMain.EGoTeamType.SkillUp, true);
            }
            else if (m_CurMission.CodeName.Contains("Mix"))
            {
                m_maingame.GoPanelTeamList(GameMain.EGoTeamType.Mix, true);
            }
            
        }   
    }
    #endregion

    /// <summary>
    /// Takes the first quest in progress as current, but a completed quest always takes current and
    /// pushes the earlier one to next; a later in-progress quest overwrites next.
    /// </summary>
    private void InitMissionData()
    {
        // Only the ids are reset, which is enough to mark both slots empty before the scan; other
        // fields keep stale values until overwritten.
        m_CurMission.MissionID = 0;
        m_NextMission.MissionID = 0;
        m_strUserName.Text = iLogin.Inst.nickname;
        int count = iLogin.Inst.ArrMissionInfo.Count;
        // For example, quests A processing, B processing and C complete in that order leave
        // current A and next B after two steps; then C makes next A and current C, so B is
        // dropped.
        for (int i = 0; i < count; ++i)
        {
            MuhanDefine.iMission MissonInfo = iLogin.Inst.ArrMissionInfo[i];
            // Non-quest missions are skipped, and quests whose progress type is neither processing
            // nor complete are ignored.
            if (MissonInfo.MissionType != (int)MuhanDefine.MissionType.QUEST)
                continue;
            if (MissonInfo.ProgressType == (int)EMISSION_PROGRESS_TYPE.eMissionProgressType_Processing)
            {
                if (m_CurMission.MissionID > 0) m_NextMission = MissonInfo;
                else m_CurMission = MissonInfo;
            }
            else if (MissonInfo.ProgressType == (int)EMISSION_PROGRESS_TYPE.eMissionProgressType_Complete)
            {
                if (m_CurMission.MissionID > 0)
                {
                    m_NextMission = m_CurMission;
                    m_CurMission = MissonInfo;
                }
                else m_CurMission = MissonInfo;
            }
        }

        SetMission(ref m_CurMission);
    }

    /// <summary>
    /// After a claim the next quest is shown; with none left the quest entry is hidden and the
    /// popup closes.
    /// </summary>
    private void InitNextMissionData()
    {
        // SetMission runs on the next slot first so its static fields are filled before it is
        // copied into the current slot. Zeroing the next id means a second claim falls through to
        // the close branch.
        if (m_NextMission.MissionID > 0)
        {
            SetMission(ref m_NextMission);
            m_CurMission = m_NextMission;
            m_NextMission.MissionID = 0;
        }
        else
        {
            m_maingame.m_panelMain.HideQuest();
            onClickClose(m_BtnClose);
        }
    }

    /// <summary>
    /// Passed by ref so the static data copied into it stays on the struct field; the lookup uses
    /// the first matching id.
    /// </summary>
    private void SetMission(ref MuhanDefine.iMission piMission)
    {
        // The static mission list is searched linearly; when no id matches, the slot keeps its
        // previous code name, text keys and reward fields.
        foreach (MuhanDefine.iMission _staticData in StaticData.Instance.GetMissionInfo)
        {
            if (piMission.MissionID == _staticData.MissionID)
            {
                piMission.CodeName = _staticData.CodeName;
                piMission.DescKey = _staticData.DescKey;
                piMission.CompleteValue = _staticData.CompleteValue;
                piMission.RewardCnt = _staticData.RewardCnt;
                piMission.RewardItemID = _staticData.RewardItemID;
                piMission.RewardPaymentType = _staticData.RewardPaymentType;
                break;
            }
        }

        // For example CurValue 3 and CompleteValue 10 give "(3/10)".
        string countString = "(" + piMission.CurValue + "/" + piMission.CompleteValue + ")";

        m_strTitle.text = Localization.instance.Get(piMission.CodeName) + countString;
        m_strQuestDesc.text = Localization.instance.Get(piMission.DescKey);

        // Up to three tips are shown; when the count is 0 or absent all tip rows are hidden.
        int nMissionTipCount = Define.Instance.ExternValue.GetInt32("MissionTipCount_" + piMission.MissionID);
        for (int i = 0; i < 3; i++)
        {
            if (i < nMissionTipCount)
            {
                m_strQuestTip[i].transform.parent.gameObject.SetActive(true);
                // For example, mission 12 with tip index 0 looks up the key "MissionTipKey_12_0".
                m_strQuestTip[i].text = Localization.instance.Get("MissionTipKey_" + piMission.MissionID + "_" + i);
            }
            else
            {
                m_strQuestTip[i].transform.parent.gameObject.SetActive(false);
            }
        }
        
        SetReward(piMission.RewardItemID, piMission.RewardPaymentType, piMission.RewardCnt);

        // Progress types other than processing and complete leave the claim button and the
        // complete marker as the previous quest left them.
        if (piMission.ProgressType == (int)EMISSION_PROGRESS_TYPE.eMissionProgressType_Processing)
        {
            Define.Instance.SetButtonEnable(m_BtnClaim, false);
            m_ObjCompleteQuest.SetActive(false);
        }
        else if (piMission.ProgressType == (int)EMISSION_PROGRESS_TYPE.eMissionProgressType_Complete)
        {
            Define.Instance.SetButtonEnable(m_BtnClaim, true);
            m_ObjCompleteQuest.SetActive(true);
        }
    }
    /// <summary>
    /// The icon comes from the payment type. For coupons, payment type 7 shows the coupon's
    /// localized name, and the icon comes from the coupon's own payment type.
    /// </summary>
    void SetReward(int nRewardItemID, int nRewardPaymentType, int nRewardCnt)
    {
        // Defaults: count shown with a plain "x" and no kind label; unknown payment types keep the
        // previous sprite.
        m_strRewardKind.gameObject.SetActive(false);
        m_strRewardCount.gameObject.SetActive(true);
        m_strRewardCount.text = "x" + nRewardCnt.ToString();
        switch (nRewardPaymentType)
        {
            case 1: // 캐쉬
                // Cash and gold use grouping, so 12000 shows as "x12,000".
                m_strRewardCount.text = "x" + nRewardCnt.ToString("#,##0");
                m_ImageReward.spriteName = "RewardIconCashSmall";
                break;
            case 2: // 하트
                m_ImageReward.spriteName = "RewardIconHeartSmall";
                break;
            case 3: // 골드
                m_strRewardCount.text = "x" + nRewardCnt.ToString("#,##0");
                m_ImageReward.spriteName = "RewardIconGoldSmall";
                break;
            case 4: // 강화석
                m_ImageReward.spriteName = "RewardIconItem11";
                break;
            case 5: // 각성석
                m_ImageReward.spriteName = "RewardIconItem12";
                break;
            case 7: // 쿠폰
                m_strRewardKind.gameObject.SetActive(true);
                // The coupon name key is built from the reward item id, so item 5 reads
                // "CouponCodeName_5".
                m_strRewardKind.text = Localization.instance.Get("CouponCodeName_" + nRewardItemID.ToString());
                MuhanDefine.iCoupon CouponInfo = StaticData.Instance.GetCoupon(nRewardItemID);
                switch (CouponInfo.PaymentType)
                {
                    case 1: // 캐쉬
                        m_ImageReward.spriteName = "RewardIconCashSmall";
                        break;
                    case 2: // 하트
                        m_ImageReward.spriteName = "RewardIconHeartSmall";
                        break;
                    case 3: // 골드
                        m_ImageReward.spriteName = "RewardIconGoldSmall";
                        break;
                    case 4: // 강화석
                        m_ImageReward.spriteName = "RewardIconItem11";
                        break;
                    case 5: // 각성석
                        m_ImageReward.spriteName = "RewardIconItem12";
                        break;
                    case 7: // 다이아 장비 조각
                        m_ImageReward.spriteName = "RewardIconItem10";
                        break;
                    case 8: // 다이아몬드
                        m_ImageReward.spriteName = "RewardIconItem8";
                        break;
                    case 9: // 혼석 조각
                        m_ImageReward.spriteName = "RewardIconItem10";
                        break;
                    case 10: // 아이템
                        // An item coupon hides the count label, overriding the default that shows
                        // it.
                        m_strRewardCount.gameObject.SetActive(false);
                        m_ImageReward.spriteName = "RewardIconItem9";
                        break;
                }
                break;
            case 8: // 다이아 조각
                m_ImageReward.spriteName = "RewardIconItem8";
                break;
            case 9: // 혼석 조각
                m_ImageReward.spriteName = "RewardIconItem10";
                break;
            case 10: // 아이템
                // For plain item rewards the count is hidden too, so only the icon shows.
                m_strRewardCount.gameObject.SetActive(false);
                m_ImageReward.spriteName = "RewardIconItem9";
                break;
        }
        // Called after every branch so the sprite is resized to the newly chosen sprite's native
        // size.
        m_ImageReward.MakePixelPerfect();
    }

    #region -- 네트워크 이벤트 핸들러 --
    /// <summary>
    /// The loading indicator is stopped whether or not the claim succeeded.
    /// </summary>
    void onRewardMissionEventHandler(SytaLin.CRewardMissionNotify notify)
    {
        // GameMain.RewardMissionCallBack decides success from the result and error code and also
        // receives the full notify.
        bool bResult = GameMain.RewardMissionCallBack(notify.Result, notify.ErrorCode, notify);
        if (bResult == true)
        {
            // The top panel and the main screen's quest info are refreshed before the popup moves
            // on, so they show the state after the claim.
            m_maingame.update_panelMainTopPanel();
            m_maingame.m_panelMain.SetQuestInfo();            
            InitNextMissionData();
        }
        else
        {
            // The error box is opened through GameMain rather than this panel's own message box.
            m_maingame.OpenMessageBox(GetErrorMsg(notify.ErrorCode), UIPanelMessageBox.MsgType.MB_OK, UIPanelMessageBox.GAME_NONE, null);
        }
        m_maingame.StopNetworkLoading();
    }
    #endregion
}
