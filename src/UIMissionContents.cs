/*
 * Drives one row of the mission list, showing a mission's title, progress, claim state and reward,
 * and sending the claim request to the server. initialize looks the mission up in the static
 * mission table by ID, keeps the server's progress values, and fills the labels, slider and reward
 * widgets through SetGUI. Pressing the claim button sends a RewardMission request. The callback
 * marks the mission as rewarded in the login mission list, redraws this cell and asks the mission
 * panel to refresh. Update then waits for the reward particle to stop before making the parent
 * panel rebuild its list.
 */
using UnityEngine;

public class UIMissionContents : UICustomCell
{
    public GameObject m_BtnGet;
    public GameObject m_objCheck;
    public UILabel m_strClear;

    public UILabel m_strTitle;
    public UILabel m_strMissionDesc;
    public UISlider m_progress;
    public UILabel m_strProgress;

    public MuhanDefine.iMission m_mission;
    public UIPanelMission m_parentPanel;
    
    public GameObject[] m_objReward;
    
    public GameObject m_objGetDisabled;        // 완료는 했지만  받을 수 없는 보상

    public UILabel m_labelItemName;
    public UISprite m_spriteItemGrade;
    public UITexture m_texItemIcon;

    public UILabel m_labelCharName;
    public UISprite m_spriteCharGrade;
    public UITexture m_texCharPortrait;

    public UILabel m_labelCommonRewardCnt;
    public UILabel m_labelCommonRewardSmall;
    public UISprite m_spriteRewardItem;
    public UISprite m_spriteRewardItemSmall;

    
    /// <summary>
    /// Taken once in Awake. onClickGet and the server callback use it for sounds, the loading
    /// indicator, message boxes and the top-panel refresh.
    /// </summary>
    GameMain m_maingame = null;

    public GameObject m_objRewardPartickle;

    #region INIT
    void Awake()
    {
        m_maingame = GameMain.GetGameMain();

        // The listener is registered once per object, so every later click on the claim button
        // reaches onClickGet.
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnGet, onClickGet);
    }

    void Start()
    {
    }
    void OnEnable()
    {

    }
    void Update()
    {
        // The particle object acts as a one-shot signal: once its ParticleSystem has stopped, it
        // is hidden so this branch runs only once per play. The parent panel's count is then
        // decremented and its list rebuilt.
        if (null != m_objRewardPartickle && m_objRewardPartickle.activeSelf
            && m_objRewardPartickle.GetComponent<ParticleSystem>().isStopped)
        {
            m_objRewardPartickle.SetActive(false);
            InitParentPanel();
        }
    }
    #endregion

    #region Function
    public void initialize()
    {
        // Re-applies the mission already held in m_mission. Its progress fields were copied from
        // the server by the previous call, so they are kept.
        initialize(m_mission);
    }

    /// <summary>
    /// If no entry in the static table has mb's MissionID, the loop ends without touching any
    /// widget, and the cell keeps whatever it showed before.
    /// </summary>
    public void initialize(MuhanDefine.iMission mb)
    {
        // 미션타입과 미션달성조건값을 보고 DB에서 미션정보를 불러온다
        foreach (MuhanDefine.iMission mission in StaticData.Instance.GetMissionInfo)
        {
            if (mission.MissionID == mb.MissionID)
            {
                m_mission = mission;
                m_mission.ProgressType = mb.ProgressType;       // DB에서 구해왔으니 서버에서 받은 갱신된 정보로 덮어씌운다
                m_mission.CurValue = mb.CurValue;
                m_strTitle.text = Localization.instance.Get(mission.CodeName);
                m_strMissionDesc.text = Localization.instance.Get(mission.DescKey);
                // Missions of type 5 hide the description label. All other types show it.
                m_strMissionDesc.gameObject.SetActive(mission.MissionType != 5);

                // ProgressType 2 shows the claim button and 3 shows the check mark. Any other
                // value shows neither, and the line below then shows the disabled marker instead.
                m_BtnGet.SetActive(mb.ProgressType == 2);
                m_objCheck.SetActive(mb.ProgressType == 3);
                m_objGetDisabled.SetActive(!m_BtnGet.activeSelf && !m_objCheck.activeSelf);
                // The shown count is capped at the goal. With CurValue 7 and CompleteValue 5 the
                // label reads "5 / 5"; with CurValue 2 it reads "2 / 5".
                m_strProgress.text = string.Format("{0} / {1}",
                                                    (mb.CurValue > mission.CompleteValue) ? mission.CompleteValue : mb.CurValue,
                                                    mission.CompleteValue);

                // The fraction is computed only when CurValue is below CompleteValue, so a
                // CompleteValue of 0 yields 1 instead of a division. Example: 2 of 5 gives 0.4.
                m_progress.sliderValue = (mb.CurValue >= mission.CompleteValue) ? 1.0f : ((float)mb.CurValue / mission.CompleteValue);

                int iRewardType = m_mission.RewardPaymentType;                
                // Slot 0 is the shared icon-and-count layout for types 1, 3, 6 and 7. Slot 1 shows
                // a character (type 4) and slot 2 shows equipment (type 5). Types 0 and 2 leave
                // all three slots hidden.
                m_objReward[0].SetActive(iRewardType == 1 || iRewardType == 3 || iRewardType == 6 || iRewardType == 7);
                m_objReward[1].SetActive(iRewardType == 4);
                m_objReward[2].SetActive(iRewardType == 5);

                SetGUI(mission.RewardPaymentType);      // 타입에 따라 아이템 정보 표시

                
                break;
            }
        }
    }

    void SetGUI(int iRewardType)
    {
        switch (iRewardType)
        {
            case 0:         // None
                break;
            case 1:         // 캐시     // 금전
                // The "#,##0" format adds group separators, so 1234567 is shown as "1,234,567" and
                // 0 as "0".
                m_labelCommonRewardCnt.text = m_mission.RewardCnt.ToString("#,##0");
                m_spriteRewardItem.spriteName = "IconCash";
                break;
            case 2:         // 하트
                m_labelCommonRewardCnt.text = m_mission.RewardCnt.ToString();
                m_spriteRewardItem.spriteName = "IconHeart";
                break;
            case 3:         // 게임머니
                m_labelCommonRewardCnt.text = m_mission.RewardCnt.ToString("#,##0");
                m_spriteRewardItem.spriteName = "IconGameMoney";
                break;
            case 4:         // 무한유저 캐릭터
                 StaticData.iMuhan_BT_Char psChar;
                // The character table is keyed by RewardItemID. On a miss, the name label and
                // portrait keep their previous contents.
                if (StaticData.Instance.GetMuhanCharacters.TryGetValue(m_mission.RewardItemID, out psChar))
                {
                    m_labelCharName.text = psChar.CharName;
                    m_texCharPortrait.mainTexture = MuhanDefine.Define.Instance.GetPortrait(psChar.strID);
                }
                break;
            case 5:         // 무기장비아템
                MuhanDefine.iEquip psEquipment;
                // The equipment table is keyed by RewardItemID. On a miss, the item name and icon
                // are left unchanged.
                if (StaticData.Instance.GetEquipments.TryGetValue(m_mission.RewardItemID, out psEquipment))
                {
                    m_labelItemName.text = psEquipment.GetName();
                    m_texItemIcon.mainTexture = psEquipment.GetPortrait();
                }
                break;
            case 6:         // 명성치     // 금전
                m_labelCommonRewardCnt.text = m_mission.RewardCnt.ToString();
                m_spriteRewardItem.spriteName = "IconSocialPoint";
                break;
            case 7:         // 리워드코드
                {
                    // The label text comes from a localization key built from the reward ID, for
                    // example "CouponCodeName_2345" for ID 2345.
                    string strCodeName = "CouponCodeName_" + m_mission.RewardItemID.ToString();

                    // Reward codes use the small label and small sprite, so the large count label
                    // and large sprite are hidden here.
                    m_labelCommonRewardCnt.gameObject.SetActive(false);
                    m_labelCommonRewardSmall.gameObject.SetActive(true);
                    m_labelCommonRewardSmall.text = Localization.instance.Get(strCodeName);

                    m_spriteRewardItemSmall.gameObject.SetActive(true);
                    m_spriteRewardItem.gameObject.SetActive(false);

                    int iRewardID = m_mission.RewardItemID;
                    // Integer division groups IDs by thousands: 2345 gives 2 and
                    // "IconRewardMission2". IDs from 1000 to 1999 and from 3000 to 3999 share
                    // IconRewardMission1. A result of 0, or above 3, leaves the small sprite
                    // unchanged.
                    int iType = iRewardID / 1000;
                    switch(iType)
                    {
                        case 0:     break;
                        case 1:
                            m_spriteRewardItemSmall.spriteName = "IconRewardMission1";
                            break;
                        case 2:
                            m_spriteRewardItemSmall.spriteName = "IconRewardMission2";
                            break;
                        case 3:
                            m_spriteRewardItemSmall.spriteName = "IconRewardMission1";
                            break;
                    }                    
                }
                break;
            default:
                break;
        }
    }

    #endregion

    #region EventHandler

    void onClickGet(GameObject go)
    {
        // A MissionID of 0 or below sends nothing, so a cell that was never initialized cannot
        // issue a claim.
        if(0 < m_mission.MissionID)
        {
            if(null != m_maingame)
            {
                m_maingame.playAudioClip("UI_Reward.ogg", false);
                m_maingame.playAudioClip("UI_CompleteGet.ogg", false);
            }
            m_maingame.StartNetworkLoading();

            SytaLin.CRewardMissionRequest req = new SytaLin.CRewardMissionRequest();
            req.i32MissionID = m_mission.MissionID;

            // The delegate is assigned, not added, so the latest claiming cell replaces any
            // earlier handler for this notification.
            WebClient.Instance.EventDelegate.OnRewardMission = new SytaLin.MuhanServer_NotifyHandler.EventHandler_RewardMission(onRewardMissionEventHandler);
            WebClient.Instance.Command.RewardMission(req);
        }
    }

    // 보상받기 서버 콜백 처리
    void onRewardMissionEventHandler(SytaLin.CRewardMissionNotify notify)
    {
        // GameMain.RewardMissionCallBack decides success from the result, the error code and the
        // notify. A false result shows the error message for notify.ErrorCode instead.
        bool bResult = GameMain.RewardMissionCallBack(notify.Result, notify.ErrorCode, notify);
        if (bResult)
        {
            m_maingame.ClearCompletedMissionList();
            m_maingame.update_panelMainTopPanel();

            // 미션 리스트에서 업데이트
            for (int i = 0; i < MuhanDefine.iLogin.Inst.ArrMissionInfo.Count; i++)
            {
                if (MuhanDefine.iLogin.Inst.ArrMissionInfo[i].MissionID == m_mission.MissionID)
                {
                    // Missions of the eConnect type do not lower the global completed-mission
                    // counter. All other types decrement it once.
                    if (MuhanDefine.iLogin.Inst.ArrMissionInfo[i].MissionType != (int)MuhanDefine.Define.missionType.eConnect)
                    {
                        GameMain._nCompletedMissionCount--;
                    }

                    MuhanDefine.iMission mission = MuhanDefine.iLogin.Inst.ArrMissionInfo[i];
                    mission.ProgressType = (int)MuhanDefine.Define.eProgressType.ePrograss_Rewarded;
                    // The changed entry is written back at index i, so the login mission list
                    // holds the rewarded state. The cell is then redrawn from it.
                    MuhanDefine.iLogin.Inst.ArrMissionInfo[i] = mission;

                    GPGManager.Instance.SetAchievementComplete(m_mission.MissionID);

                    initialize(mission);
                    break;
                }
            }         

            // The panel is found in the scene instead of using m_parentPanel. It refreshes the tab
            // notifications, plays the reward particle on this cell and refreshes by mission ID.
            UIPanelMission panel = FindObjectOfType(typeof(UIPanelMission)) as UIPanelMission;
            panel.InitTabNotify();

            panel.PlayRewardParticle(gameObject);
            panel.RefreshMissionInfoAfterRewardComplete(m_mission.MissionID);
        }
        else
        {
            m_maingame.OpenMessageBox(UIPopupPanel.GetErrorMsg(notify.ErrorCode));
        }
        // The loading indicator is stopped on both the success and the error path.
        m_maingame.StopNetworkLoading();
    }

    void onClickLinkGo(GameObject go)
    {
    }
    #endregion

    #region Functions
    void InitParentPanel()
    {
        if (null != m_parentPanel)
        {
            // Decrements the completed count of the currently selected tab, then rebuilds the list
            // from the parent's state.
            m_parentPanel.m_arrMissionCompltedCount[m_parentPanel.m_selectedTab]--;
            m_parentPanel.InitMissionList();
        }
    }
    #endregion
}
