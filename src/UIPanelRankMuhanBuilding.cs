/*
 * Shows the result screen of a finished game. SetResult fills the score labels, picks the win,
 * lose or new-record effect, and builds reward icons from m_listReward at the slot positions. The
 * icons are clones kept in m_listTempObj and destroyed on the next setup or on disable, while each
 * slot's particle is queued and switched on in turn by Update's timer. The first OK press queues
 * one mission-reward popup per completed mission, and Update shows them one per frame through
 * m_nextPopup. Once that queue is empty, the OK path runs again and loads the Main scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MuhanDefine;

public class UIPanelRankMuhanBuilding : UIPopupPanel
{
    public GameObject   m_btnOK;
    public GameObject   m_particleWin;
    public GameObject   m_particleLose;
    public GameObject   m_particleNewRecored;

    public UIPanelMissionReward m_panelMissionReward;

    public UILabel      m_labelLastRound;
    public UILabel      m_labelAcquiredPoint;
    public UILabel      m_labelAccumulatedPoint;

    private GameRuns    m_maingame = null;

    /// <summary>
    /// Set by NextShowPopup and consumed by Update, so the next queued popup opens on the following
    /// frame rather than inside the click handler.
    /// </summary>
    private bool        m_nextPopup = false;

    private bool            m_isWinGame;
    public bool             m_isNewRecord;

    /// <summary>
    /// Becomes true on the first OK or exit press, so completed missions are queued only once and a
    /// later press goes straight to the scene change.
    /// </summary>
    private bool            m_isCheckPopup = false;

    /// <summary>
    /// Pending result popups, handled front first; update_resultPopup removes one entry each time
    /// it runs.
    /// </summary>
    private List<GamePopupType> m_arrPopup = new List<GamePopupType>();

    /// <summary>
    /// Slot anchors for reward icons. The particle arrays below are read with the same index, so
    /// each needs at least as many entries as the slots that get filled.
    /// </summary>
    public GameObject[] m_objPosition;
    public GameObject[] m_particleGold;
    public GameObject[] m_particleCharacter;
    public GameObject[] m_particleEquipment;

    public GameObject   m_objLoseInfo;
    public GameObject   m_objWinInfo;
    public UIRewardContents m_objRewardGameMoney;
    public UICharacterInfo m_objRewardCharacter;
    public UIEquipSlot  m_objRewardEquipment;

    public List<iInifityPvEReward> m_listReward;

    public bool         m_bIsFirstSlotAttahced;

    /// <summary>
    /// Reward icon clones made by setupRewardItemIcon; init and OnDisable destroy them, so the
    /// templates themselves are never destroyed.
    /// </summary>
    private List<GameObject>    m_listTempObj;

    /// <summary>
    /// Countdown for revealing queued particles: it starts at 1.2 after setup and becomes 0.3 after
    /// each reveal.
    /// </summary>
    private float       m_fAnimTimer;

    private Queue<GameObject> m_queueParticle;

    void Awake()
    {
        m_maingame = GameRuns.GetGameRuns();
        m_panel_loading = InGameSystem.Instance.m_InGameUI.GetPanelLoading;
        m_panel_msgbox = InGameSystem.Instance.m_InGameUI.GetMessageBox;

        m_panelMissionReward = InGameSystem.Instance.m_InGameUI.GetPanelMissionReward;

        Define.Instance.AddClickEventListener(m_btnOK, onClickOK);

        m_listReward = new List<iInifityPvEReward>();
        m_listReward.Clear();

        m_listTempObj = new List<GameObject>();

        m_queueParticle = new Queue<GameObject>();
    }

    void OnEnable()
    {
        m_bIsFirstSlotAttahced = false;
        // Resetting to 0 means that if the panel is enabled after SetResult, the first particle
        // shows on the first frame and skips the 1.2 second wait.
        m_fAnimTimer = 0;
    }

    void OnDisable()
    {
        m_fAnimTimer = 0;
        foreach (GameObject go in m_listTempObj)
        {
            if (go != null)
                DestroyImmediate(go);
        }
    }

    IEnumerator onEventAnimation(int intValue)
    {
        yield return new WaitForEndOfFrame();
    }

    public override void DidEndedAppearAnim()
    {
    }

    void Update()
    {
        if (m_nextPopup)
            update_resultPopup();
        updateParticleAnim();
    }

    void update_resultPopup()
    {
        m_nextPopup = false;

        // Safe only because m_nextPopup is set just when the list is non-empty.
        GamePopupType popupType = m_arrPopup[0];
        m_arrPopup.RemoveAt(0);
        switch (popupType)
        {
            case GamePopupType.MisstionReward:
                int indexMission;
                if (GameMain._ArrMissionComplete.Count > 0)
                {
                    // Every MissionReward entry opens the most recently completed mission's index,
                    // not one index per entry.
                    indexMission = GameMain._ArrMissionComplete[GameMain._ArrMissionComplete.Count - 1];
                    m_panelMissionReward.gameObject.SetActive(true);
                    m_panelMissionReward.initializ(indexMission);
                }
                else
                {
                    // With no completed mission left to show, this moves on to the next entry or
                    // falls through to the OK path.
                    NextShowPopup();
                }
                break;
                
            default:
                break;
        }
    }

    public void NextShowPopup()
    {
        if (m_arrPopup.Count > 0)
        {
            // If nothing is queued, onClickOK runs instead; m_isCheckPopup is already true by
            // then, so it leaves for the Main scene.
            m_nextPopup = true;
        }
        else
        {
            onClickOK(m_btnOK);
        }
    }

    bool CheckAppearPopup(int btnType)
    {
        // Adds one MissionReward entry per completed mission. For example, two completed missions
        // give two entries, m_nextPopup becomes true and the caller returns without changing
        // scene.
        for (int index = 0; index < GameMain._ArrMissionComplete.Count; ++index)
            m_arrPopup.Add(GamePopupType.MisstionReward);

        m_isCheckPopup = true;

        if (m_arrPopup.Count > 0)
            NextShowPopup();

        // This is false when no mission was completed, so the caller goes on to load the scene on
        // the same press.
        return m_nextPopup;
    }


    /// <summary>
    /// m_listReward must be filled before this call, since both the win/lose info choice and the
    /// reward icons read it.
    /// </summary>
    public void SetResult(bool bIsWin,
                          int  iAcquiredPoint,
                          int  iLastRound,
                          int  iAccumulatedPoint,
                          bool bNewRecordReached
                          )
    {
        m_isWinGame = bIsWin;
        m_isNewRecord = bNewRecordReached;

        // Groups digits with commas, for example 1234567 becomes "1,234,567".
        m_labelAccumulatedPoint.text = iAccumulatedPoint.ToString("###,###,###");
        // Positive values are grouped the same way; zero or negative values use plain conversion,
        // so 0 shows as "0".
        m_labelAcquiredPoint.text = iAcquiredPoint > 0 ? iAcquiredPoint.ToString("###,###,###") : System.Convert.ToString(iAcquiredPoint);
        m_labelLastRound.text = iLastRound.ToString();

        // A new record takes priority: the win and lose effects stay hidden whatever bIsWin is.
        if (bNewRecordReached == true)
        {
            m_particleWin.SetActive(false);
            m_particleLose.SetActive(false);
            m_particleNewRecored.SetActive(true);
        }
        else
        {
            m_particleNewRecored.SetActive(false);
            m_particleWin.SetActive(m_isWinGame);
            m_particleLose.SetActive(!m_isWinGame);
        }

        // The win info is shown only when at least one reward exists, not from bIsWin.
        m_objLoseInfo.SetActive(m_listReward.Count == 0);
        m_objWinInfo.SetActive(!(m_listReward.Count == 0));

        if (null != m_maingame)
            m_maingame.playAudioClip("UI_Stamp.ogg");

        // 인피니티 축하화면 보상아이템들 세팅
        setDisplayInfo();
    }

    private void setDisplayInfo()
    {
        // Runs before building icons so clones and slot particles from a previous call don't stack
        // up.
        init();

        // 아이템 정보 만들기
        setupRewardItemIcon();
    }

    private void init()
    {
        if (null == m_listTempObj)
            m_listTempObj = new List<GameObject>();

        if (m_listTempObj.Count > 0)
        {
            foreach (GameObject go in m_listTempObj)
            {
                GameObject.DestroyImmediate(go);
            }
            m_listTempObj.Clear();
        }

        foreach (GameObject particleEff in m_particleCharacter)
        {
            particleEff.SetActive(false);
        }
        foreach (GameObject particleEff in m_particleEquipment)
        {
            particleEff.SetActive(false);
        }
        foreach (GameObject particleEff in m_particleGold)
        {
            particleEff.SetActive(false);
        }
    }

    private void updateParticleAnim()
    {
        // Does nothing once every queued particle has been shown, so the timer stays where it last
        // was.
        if (m_queueParticle.Count == 0)
            return;

        // Trace: setup sets 1.2, which counts down through this branch and the next one. When it
        // drops to zero or below, the first particle turns on and the timer becomes 0.3, so the
        // following particles appear about 0.3 seconds apart.
        if (m_fAnimTimer >= 1.0f)
        {
            m_fAnimTimer -= Time.deltaTime;
        }
        else if (m_fAnimTimer >= 0.0f && m_fAnimTimer < 1.0f)
        {
            if (m_queueParticle.Count > 0)
            {
                m_fAnimTimer -= Time.deltaTime;
                if (m_fAnimTimer <= 0.0f)
                {
                    GameObject go = m_queueParticle.Dequeue();
                    if (go)
                        go.SetActive(true);
                    m_fAnimTimer = 0.3f;
                }
            }
        }
        else
        {
            // A negative timer is clamped to 0, so the middle branch reveals a particle on the
            // next frame.
            m_fAnimTimer = 0.0f;
        }

    }

    private void setupRewardItemIcon()
    {
        // The templates are moved under this panel and hidden, so only the clones placed in slots
        // are visible.
        m_objRewardGameMoney.transform.parent = this.gameObject.transform;
        m_objRewardGameMoney.gameObject.SetActive(false);
        m_objRewardCharacter.transform.parent = this.gameObject.transform;
        m_objRewardCharacter.gameObject.SetActive(false);
        m_objRewardEquipment.transform.parent = this.gameObject.transform;
        m_objRewardEquipment.gameObject.SetActive(false);


        m_queueParticle.Clear();

        for (int index = 0; index < m_objPosition.Length; ++index)
        {
            // Stops at whichever is shorter, the slot array or the reward list; extra rewards get
            // no icon.
            if (index == m_listReward.Count)
                break;

            iInifityPvEReward reward = m_listReward[index];
            switch (reward.PaymentType)
            {
                case (int)SytaLin.EPAYMENT_TYPE.ePaymentType_Gold:
                    // 금화 
                    UIRewardContents objGameMoney = Instantiate(m_objRewardGameMoney) as UIRewardContents;
                    m_listTempObj.Add(objGameMoney.gameObject);
                    objGameMoney.m_strName.text = reward.Value.ToString("#,###");
                    objGameMoney.transform.parent = m_objPosition[index].transform;
                    objGameMoney.transform.localScale = Vector3.one;
                    objGameMoney.transform.localPosition = Vector3.zero;
                    objGameMoney.gameObject.SetActive(true);
                    // The particle is only queued here; updateParticleAnim switches it on later.
                    m_queueParticle.Enqueue(m_particleGold[index]);
                    break;

                case (int)SytaLin.EPAYMENT_TYPE.ePaymentType_Char:
                    // 무한이벤트..에서는 DB에 등록해놓은..masterid로 이루어진..
                    // midseq 가 지급된다.
                    int masterid = reward.Value;

                    iCharacterInfo charinfo;
                    // When the character can't be created, the slot stays empty and gets no
                    // particle, and the next reward still uses the next index.
                    if (StaticData.Instance.CreateCharacter(masterid,
                                                            out charinfo, 0) == true)
                    {
                        UICharacterInfo objRewardCharacter = Instantiate(m_objRewardCharacter) as UICharacterInfo;
                        m_listTempObj.Add(objRewardCharacter.gameObject);
                        objRewardCharacter.set_charinfo(charinfo);
                        objRewardCharacter.transform.parent = m_objPosition[index].transform;
                        objRewardCharacter.transform.localScale = Vector3.one;
                        objRewardCharacter.transform.localPosition = Vector3.zero;
                        objRewardCharacter.gameObject.SetActive(true);
                        m_queueParticle.Enqueue(m_particleCharacter[index]);
                    }
                    break;

                case (int)SytaLin.EPAYMENT_TYPE.ePaymentType_EquipItem:
                    // masterid로 이루어진.. gid가 지급된다.
                    int gid = reward.Value;
                    iEquip equip;
                    // An item id missing from the equipment table is skipped the same way as a
                    // failed character.
                    if (StaticData.Instance.GetEquipments.TryGetValue(gid, out equip))
                    {
                        UIEquipSlot objRewardEquipment = Instantiate(m_objRewardEquipment) as UIEquipSlot;
                        m_listTempObj.Add(objRewardEquipment.gameObject);
                        objRewardEquipment.m_strName.text = equip.GetName();
                        objRewardEquipment.m_Grade.spriteName = "IconGrade" + equip.GetGradeString();
                        objRewardEquipment.m_texIcon.mainTexture = equip.GetPortrait();
                        objRewardEquipment.transform.parent = m_objPosition[index].transform;
                        objRewardEquipment.transform.localScale = Vector3.one;
                        objRewardEquipment.transform.localPosition = Vector3.zero;
                        objRewardEquipment.gameObject.SetActive(true);
                        m_queueParticle.Enqueue(m_particleEquipment[index]);
                    }
                    break;

                default:
                    // 지원되지 않는 아이템이므로..처리하지 않고 넘어간다.
                    break;
            }
        }

        // Starts the reveal delay; the queue was cleared above, so only this call's particles are
        // shown.
        m_fAnimTimer = 1.2f;
    }

    void onClickExit(GameObject go)
    {
        m_maingame.playAudioClip("UI_Select.ogg");

        // The first press may only queue popups and return; the scene changes on a later pass once
        // m_isCheckPopup is set.
        if (!m_isCheckPopup && CheckAppearPopup(0) == true)
            return;

        // 제거만 하지 말고.. 메인 타이틀로 돌아간다.
        GameMain._MainEnterState = 0;
        UIMainGameTimer.Instance.calc_finishbattle_time(); // 인게임플레이 시간 측정 끝

        GameMain.BeginLoadingScene("Main");
    }

    void onClickOK(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg");

        if (!m_isCheckPopup && CheckAppearPopup(1) == true)
            return;
  
        GameMain._MainEnterState = 7;
        UIMainGameTimer.Instance.calc_finishbattle_time(); // 인게임플레이 시간 측정 끝
        // 제거만 하지 말고.. 메인 타이틀로 돌아간다.

        GameMain.BeginLoadingScene("Main");
    }
}
