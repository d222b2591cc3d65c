/*
 * Runs the popup shown after a failed stage: it reports the failure to the server, shows the
 * rewards already earned, and lets the player go to the main scene, retry, or open an ad panel.
 * start_gameresult_failed fills the reward layout and sends the end-game request for the current
 * mode; the matching callback applies the reply and updates the GM friend flag. A button press
 * first goes through CheckAppearPopup, which queues mission reward and offer popups. Update shows
 * the next popup whenever m_nextPopup is set, and once the queue is empty NextShowPopup replays
 * the stored button action.
 */
using UnityEngine;
using System.Collections.Generic;
using SytaLin;
using GarmeLia.Common;
using GarmeLia.Client;
using MuhanDefine;

public class UIPanelGameResultFailed : UIPopupPanel {
    /// <summary>
    /// Public static flag, cleared at the start of every failed result and set only from the story
    /// mode end-game reply.
    /// </summary>
    static public bool _NeedSupportGMFriend = false;

    public Transform m_tfRewardCash;
    public Transform m_tfRewardGold;
    public GameObject m_ButUnityADS;

    public GameObject[] m_rewards;

    public GameObject m_butGoMain;
    public GameObject m_butRetry;
	
    public UIPanelMissionReward		m_panelMissionReward;
    public UILabel m_strStamina;

    /// <summary>
    /// Raised when a queued popup is due; update_resultPopup clears it before showing the head of
    /// m_arrPopup.
    /// </summary>
    bool m_nextPopup = false;
    /// <summary>
    /// Button that started the popup sequence: 0 none, 1 go main, 2 retry. Once non-zero,
    /// CheckAppearPopup returns false at once, so the replayed click runs through.
    /// </summary>
    int m_clickButtonType = 0;
    List<GamePopupType> m_arrPopup = new List<GamePopupType>();
    /// <summary>
    /// Static, so the failure count carries across results; onClickGoMain uses it to decide when to
    /// queue the StrongWay popup.
    /// </summary>
    static int _FailedCount = 0;
	
    int m_playtime = 0;
    
    /// <summary>
    /// Party characters copied on enable so the level-up offer check can compare them with the
    /// state after the reply.
    /// </summary>
    MuhanDefine.iCharacterInfo[] m_prevChars = new MuhanDefine.iCharacterInfo[3];

    GameRuns m_maingame;
    GameObject m_panelUserLevelUp;
    UIPanelAD m_PanelAD;
	
    // Use this for initialization
    void Awake() {
        m_maingame = GameRuns.GetGameRuns();
        m_panel_loading = InGameSystem.Instance.m_InGameUI.GetPanelLoading;
        m_panel_msgbox = InGameSystem.Instance.m_InGameUI.GetMessageBox;
		
        m_panelMissionReward = InGameSystem.Instance.m_InGameUI.GetPanelMissionReward;

        MuhanDefine.Define.Instance.AddClickEventListener(m_butGoMain, new UIEventListener.VoidDelegate(onClickGoMain));
        MuhanDefine.Define.Instance.AddClickEventListener(m_butRetry, new UIEventListener.VoidDelegate(onClickRetry));
        MuhanDefine.Define.Instance.AddClickEventListener(m_ButUnityADS, new UIEventListener.VoidDelegate(onClickUnityADS));
    }

    void Start() {
        AdManager.Instance.ADMOB.ChangeBannerAttrib(Admob.BannerType.iPhoneiPad_320x50, Admob.BannerPosition.TopRight);
    }
	
    /// <summary>
    /// Copies the three joined characters before the end-game reply can change them. Retry is
    /// enabled only if current stamina covers the shown cost. The cash block shows when i32CPICnt
    /// is zero or below, otherwise the gold block, and a review server hides the ad button.
    /// </summary>
    void OnEnable() {
        m_prevChars[0] = MuhanDefine.iLogin.Inst.ArrJoinChars[0];
        m_prevChars[1] = MuhanDefine.iLogin.Inst.ArrJoinChars[1];
        m_prevChars[2] = MuhanDefine.iLogin.Inst.ArrJoinChars[2];
		
        m_strStamina.text = GameMain._DeductStaminaNum.ToString("#,###");
        MuhanDefine.Define.Instance.SetButtonEnable(m_butRetry, MuhanDefine.iLogin.Inst.Stamina >= GameMain._DeductStaminaNum);


        if (iLogin.Inst.i32CPICnt <= 0)
        {
            m_tfRewardCash.gameObject.SetActive(true);
            m_tfRewardGold.gameObject.SetActive(false);
        }
        else
        {
            m_tfRewardCash.gameObject.SetActive(false);
            m_tfRewardGold.gameObject.SetActive(true);
        }

        if (MuhanDefine.Define.isReviewServer)
        {
            m_ButUnityADS.SetActive(false);
        }
    }

    void OnDisable()
    {
        
    }

	/// <summary>
	/// With popups still queued, this only raises m_nextPopup and returns true. With the queue
	/// empty, it replays the stored click (1 go main, 2 retry) and returns true, or returns false
	/// when no click is stored.
	/// </summary>
	public bool NextShowPopup()
	{
		bool changeScene = false;

		if (m_arrPopup.Count > 0)
		{
			m_nextPopup = changeScene = true;
		}
		else {
			if (m_clickButtonType == 1)
			{
				changeScene = true;
				onClickGoMain(m_butGoMain);
			}
			else if (m_clickButtonType == 2)
			{
				changeScene = true;
				onClickRetry(m_butRetry);
			}
		}
		return changeScene;
	}

    /// <summary>
    /// Takes the head of the queue. A mission reward shows the last completed mission, or moves on
    /// when there is none. An offer type's enum value minus 21 indexes the prefab names, so a value
    /// of 21 loads the first one from the common bundle in front of the game anchor.
    /// </summary>
    void update_resultPopup()
    {
        m_nextPopup = false;
        if(m_arrPopup.Count == 0)
        {
            return;
        }

		GamePopupType curPopup = m_arrPopup[0];
		m_arrPopup.RemoveAt(0);
		
        switch(curPopup)
        {
			case GamePopupType.MisstionReward:
				if(GameMain._ArrMissionComplete.Count > 0)
				{
					int missionidx = GameMain._ArrMissionComplete[GameMain._ArrMissionComplete.Count-1];
					m_panelMissionReward.gameObject.SetActive(true);
					m_panelMissionReward.initializ(missionidx);
				}
				else {
					NextShowPopup();
				}
				break;

			case GamePopupType.OfferLevelUp:
			case GamePopupType.OfferMonth:
			case GamePopupType.OfferExpBoost:
			case GamePopupType.OfferAwakenMat1:
            case GamePopupType.OfferSkillUp:
            { 
                string[] popupNames = {
		            "PanelOffer01.prefab",
		            "PanelOffer02.prefab",
                    "PanelOffer03.prefab",
                    "PanelOffer04.prefab",
                    "PanelOffer05.prefab",
                    "PanelOffer06.prefab",
	            };
                GameObject popupPrefab = Define.Instance.LoadPrefabFromAssetBundle(popupNames[(int)curPopup - 21], "commonData.ab");
                Define.Instance.CreateUIPanelPrefabs(m_maingame.m_parentAnchor.transform, popupPrefab, new Vector3(0.0f, 0.0f, -500f));
            }
		break;
		}
    }

    /// <summary>
    /// The first click records its button and queues one mission reward per completed mission plus
    /// at most one offer, tested in the order level up, exp boost, awakening material, skill up.
    /// With nothing queued, NextShowPopup replays the click at once. For example, a first go-main
    /// press calls onClickGoMain again, which now passes this check and loads the main scene, and
    /// the outer call then returns.
    /// </summary>
    bool CheckAppearPopup(int lastClickButton)
    {
        if (m_clickButtonType > 0) return false;
        m_clickButtonType = lastClickButton;

		for(int i=0; i<GameMain._ArrMissionComplete.Count; i++)
		{
			m_arrPopup.Add(GamePopupType.MisstionReward);
		}

        if(UIPanelOfferEvent.isOfferWindowLevelUp(m_prevChars)) {
            m_arrPopup.Add(GamePopupType.OfferLevelUp);
        }
        else if(UIPanelOfferEvent.isOfferWindowExpBoost()) {
            m_arrPopup.Add(GamePopupType.OfferExpBoost);
        } 
        else if (UIPanelOfferEvent.isOfferWindowAwakenMat1())
        {
            m_arrPopup.Add(GamePopupType.OfferAwakenMat1);
        }
        else if (UIPanelOfferEvent.isOfferWindowSkillUp())
        {
            m_arrPopup.Add(GamePopupType.OfferSkillUp);
        }

        bool changeScene = NextShowPopup();

		return m_nextPopup || changeScene;
    }

    void Update() {
        if(m_nextPopup) {
            update_resultPopup();
        }
    }

    /// <summary>
    /// Creates the user level-up panel once under the main UI anchor and reuses it.
    /// </summary>
    void LoadandPlayUserLevelUp()
    {
        if (m_panelUserLevelUp == null)
        {
            if (m_panelUserLevelUp == null)
            {
                m_panelUserLevelUp = InGameSystem.Instance.InstantiateMainPanelMember("TestResources/Prefab/InGamePopup/PanelUserLevelUp", InGameSystem.Instance.m_InGameUI.GetMainUIRootAnchor._transform, new Vector3(0.0f, 0.0f, -200.0f));
            }
        }
        m_panelUserLevelUp.SetActive(true);
    }

    /// <summary>
    /// Sums gold and experience over every reward policy matching the clear step and the selected
    /// act and stage; both stay zero when none match.
    /// </summary>
    void getTakeGold_Exp(int clearNPCIndex, out int gold, out int exp) {
        gold = 0;
        exp = 0;
        foreach (MuhanDefine.iStageRewardsPolicy dpolicy in StaticData.Instance.GetStageRewardPolicy)
        {
            if (dpolicy.ClearNPCStep == clearNPCIndex && dpolicy.ActID == GameMain.m_selectAct && dpolicy.StageID == GameMain.m_selectstage)
            {
                gold += dpolicy.RewardGold;
                exp += dpolicy.RewardExp;
            }
        }
    }

    /// <summary>
    /// Only game types up to special mode report to the server, and the callback is registered
    /// before the request so the reply reaches this panel. The stage is marked failed with no
    /// bosses; the casts to short and byte wrap play time and NPC counts beyond those ranges.
    /// </summary>
    void onEndGameFailResult() {
        if (MuhanDefine.StartGameInfo.GameType <= EGAME_TYPE.eGameType_SpecialMode)
        {
            StartNetworkLoading();

            if (UIPanelMainStage._EnterMode == EGAME_TYPE.eGameType_StoryMode)
            {
                WebClient.Instance.EventDelegate.OnEndGameForStoryMode = EndGameForStoryModeCallback;

                CEndGameForStoryModeRequest endGameReq = new CEndGameForStoryModeRequest();
                endGameReq.i32GameToken = MuhanDefine.StartGameInfo.GameToken;
                endGameReq.i32ActID = GameMain.m_selectAct;
                endGameReq.i32StageID = GameMain.m_selectstage;
                endGameReq.eStageClearType = ESTAGE_CLEAR_TYPE.eStageClearType_Failed;
                endGameReq.i16ClearTime = (short)m_playtime;
                endGameReq.u8ClearNPCCnt = (byte)InGameSystem.Instance.NPCCount;
                endGameReq.u8ClearBossCnt = 0;
                WebClient.Instance.Command.EndGameForStoryMode(endGameReq);
            }
            else if (UIPanelMainStage._EnterMode == EGAME_TYPE.eGameType_SpecialMode)
            {
                WebClient.Instance.EventDelegate.OnEndGameForSpecialMode = EndGameForSpecialModeCallback;

                CEndGameForSpecialModeRequest endGameReq = new CEndGameForSpecialModeRequest();
                endGameReq.i32GameToken = MuhanDefine.StartGameInfo.GameToken;
                endGameReq.i32ActID = GameMain.m_selectAct;
                endGameReq.i32StageID = GameMain.m_selectstage;
                endGameReq.eStageClearType = ESTAGE_CLEAR_TYPE.eStageClearType_Failed;
                endGameReq.i16ClearTime = (short)m_playtime;
                endGameReq.u8ClearNPCCnt = (byte)InGameSystem.Instance.NPCCount;
                endGameReq.u8ClearBossCnt = 0;
                WebClient.Instance.Command.EndGameForSpecialMode(endGameReq);
            }
        }
    }

    /// <summary>
    /// Skips reward types 5 and 6 and keeps only steps below clearNPCIndex, so 3 keeps steps 0 to
    /// 2. The layout at kept count minus one is activated before the tag search, which finds only
    /// active objects. The first kept-count coupons then receive their records. The end-game
    /// request is sent whether or not any reward was kept.
    /// </summary>
    public void start_gameresult_failed(int clearNPCIndex, int playTime, int RevivalCount) {
        _NeedSupportGMFriend = false;
        UIPanelGameResultStage.CheckWindowProcessResult(false);

        m_playtime = playTime;
		
        foreach (GameObject go in m_rewards)
        {
            go.SetActive(false);
        }
		
        if (StartGameInfo.arrReserveRewardsInfo.Count > 0)
        {
			List<iReserveRewardsInfo> tmpArray = new List<iReserveRewardsInfo>();
            foreach(var ditem in StartGameInfo.arrReserveRewardsInfo) {
                if(ditem.RewardType == 6 || ditem.RewardType == 5) {
                    continue;
                }
                if(ditem.ClearNPCStep < clearNPCIndex)
                {
                    tmpArray.Add(ditem);
                }
            }

			if(tmpArray.Count > 0)
			{
	            m_rewards[tmpArray.Count-1].SetActive(true);

				GameObject[] RewardContents = GameObject.FindGameObjectsWithTag("RewardContents");

				for(int i=0; i<RewardContents.Length; i++)
				{
					GameObject coupon = RewardContents[i];
					if(i < tmpArray.Count)
					{
						coupon.SendMessage("SerializeResultContents", tmpArray[i], SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			tmpArray = null;
        }
        onEndGameFailResult();
    }
	
    /// <summary>
    /// The user level is read before GameMain applies the reply so a rise can be detected; on
    /// failure the error code becomes a message box.
    /// </summary>
    void EndGameForStoryModeCallback(CEndGameForStoryModeNotify notify) {
        int nErrorCode = notify.ErrorCode;
        StopNetworkLoading();
        int oldUserLevel = iLogin.Inst.UserLevel;
        bool bResult = GameMain.EndGameForStoryModeCallback(notify);
        if (bResult) {
            if (oldUserLevel < iLogin.Inst.UserLevel)
            {
                if (m_panelUserLevelUp != null)
                {
                    LoadandPlayUserLevelUp();
                }
            }

            // When the reply clears the GM refresh time, the first refresh entry with UID -1 and
            // type 0 is removed and the preference is set to 1, so later results skip this block.
            if (PlayerPrefs.GetInt(iLogin.Inst.GetPrefsName("isSupportedGM"), 0) == 0) //GM찾기 미션 확인
            {
                _NeedSupportGMFriend = notify.bClearGMRefreshTime;
                if (notify.bClearGMRefreshTime)
                {
                    for (int i = 0; i < iLogin.Inst.ArrRefreshFriendTimeInfo.Count; i++)
                    {
                        MuhanDefine.iRefreshFriendTimeInfo rfriendInfo = iLogin.Inst.ArrRefreshFriendTimeInfo[i];
                       
						if(rfriendInfo.UID == -1L && rfriendInfo.RefreshFriendType == 0) //GM 찾기는 서버에서 UID -1로 쓰니까~ 
						{
							iLogin.Inst.ArrRefreshFriendTimeInfo.RemoveAt(i);
							break;
						}
                    }
                    PlayerPrefs.SetInt(iLogin.Inst.GetPrefsName("isSupportedGM"), 1);
                }
            }
        }
        else {
            OpenMessageBox(GetErrorMsg(nErrorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
        }
    }

    /// <summary>
    /// Same flow as the story mode callback, without the GM friend step.
    /// </summary>
    void EndGameForSpecialModeCallback(CEndGameForSpecialModeNotify notify) {
        int nErrorCode = notify.ErrorCode;
        StopNetworkLoading();

        int oldUserLevel = iLogin.Inst.UserLevel;
        bool bResult = GameMain.EndGameForSpecialModeCallback(notify);
        if (bResult) {
            if (oldUserLevel < iLogin.Inst.UserLevel)
            {
                if (m_panelUserLevelUp != null)
                {
                    LoadandPlayUserLevelUp();
                }
            }
        }
        else {
            OpenMessageBox(GetErrorMsg(nErrorCode), UIPanelMessageBox.MsgType.MB_OK, 0, null);
        }
    }

    /// <summary>
    /// Reply to a retry request: success loads the Ingame scene, and failure shows the error,
    /// passing 2000 and the main game object.
    /// </summary>
    void StartGameForStoryModeCallback(CStartGameForStoryModeNotify notify) {
        StopNetworkLoading();
		bool bResult = GameMain.StartGameForStoryModeCallback(notify.Result, ref notify);
        if (bResult) {
            GameMain.BeginLoadingScene("Ingame");//씬 이동해야함.
        }
        else {
            OpenMessageBox(GetErrorMsg(notify.ErrorCode), UIPanelMessageBox.MsgType.MB_OK, 2000, m_maingame.gameObject);
        }
    }

    void StartGameForSpecialModeCallback(CStartGameForSpecialModeNotify notify)
    {
        StopNetworkLoading();
        bool bResult = GameMain.StartGameForSpecialModeCallback(notify.Result, ref notify);
        if (bResult)
        {
            GameMain.BeginLoadingScene("Ingame");//씬 이동해야함.
        }
        else
        {
            OpenMessageBox(GetErrorMsg(notify.ErrorCode), UIPanelMessageBox.MsgType.MB_OK, 2000, m_maingame.gameObject);
        }
    }

    /// <summary>
    /// Returns while popups are queued or when CheckAppearPopup starts a sequence; the stored click
    /// is replayed later.
    /// </summary>
    void onClickGoMain(GameObject go) {
        m_maingame.playAudioClip("UI_Button.ogg");
        if (m_arrPopup.Count > 0 || CheckAppearPopup(1)) {
            return;
        }
        // Admob Interstitial
        if (iLogin.Inst.IsNotVIP && iLogin.Inst.IsCPM_Full == true && iLogin.Inst.UserLevel >= 3 && iLogin.Inst.nBattleCount >= 5)
        {
            // The interstitial requires a non-VIP user with the full CPM flag, level 3 or higher
            // and at least 5 battles; the battle count is reset when it shows.
            iLogin.Inst.nBattleCount = 0;
            AdManager.Instance.ADMOB.ShowInstitial();
        }

        // Act 1010 stages 1 to 3 below tutorial page 79 return with entry state 0 and a fixed page
        // per stage: 30, 51 or 74.
        if (GameMain.m_selectAct == 1010 && GameMain.m_selectstage < 4 && UIPanelTutorial.GetCurrentPage() < 79)
        {
            GameMain._MainEnterState = 0;
            if (GameMain.m_selectstage == 1)
            {
                UIPanelTutorial.SetCurrentPage(30);
            }
            else if (GameMain.m_selectstage == 2)
            {
                UIPanelTutorial.SetCurrentPage(51);
            }
            else if (GameMain.m_selectstage == 3)
            {
                UIPanelTutorial.SetCurrentPage(74);
            }
        }
        else
        {
            GameMain._MainEnterState = 4;

            // The failure limit is 10 from level 5 and 2 below it. At level 3, the second failure
            // queues StrongWay for the main scene and resets the counter.
            int nMaxCount = iLogin.Inst.UserLevel >= 5 ? 10 : 2;
            if (++_FailedCount >= nMaxCount) {
                GameMain._MainEnterPopup = GamePopupType.StrongWay;
                _FailedCount = 0;
            }
        }

        UIMainGameTimer.Instance.calc_finishbattle_time();

        GameMain.BeginLoadingScene("Main");
    }

    /// <summary>
    /// Both colliders are disabled so a second tap cannot send another request. Special mode sends
    /// a special start request; any other type sends a story one, with the callback registered
    /// first.
    /// </summary>
    void onClickRetry(GameObject go) {
        m_maingame.playAudioClip("UI_Button.ogg");
        if (m_arrPopup.Count > 0 || CheckAppearPopup(2)) {
            return;
        }
        m_butGoMain.collider.enabled = false;
        m_butRetry.collider.enabled = false;

        AudioManager.Instance.StopAudioClip(InGameSystem.Instance.m_InGameUI.ResultBGM);
        UIMainGameTimer.Instance.calc_finishbattle_time();

        StartNetworkLoading();
        if (MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_SpecialMode)
        {
            WebClient.Instance.EventDelegate.OnStartGameForSpecialMode = StartGameForSpecialModeCallback;

            CStartGameForSpecialModeRequest startGameReq = new CStartGameForSpecialModeRequest();
            startGameReq.i32ActID = GameMain.m_selectAct;
            startGameReq.i32StageID = GameMain.m_selectstage;
            WebClient.Instance.Command.StartGameForSpecialMode(startGameReq);
        }
        else {
            WebClient.Instance.EventDelegate.OnStartGameForStoryMode = StartGameForStoryModeCallback;

            CStartGameForStoryModeRequest startGameReq = new CStartGameForStoryModeRequest();
            startGameReq.i32ActID = GameMain.m_selectAct;
            startGameReq.i32StageID = GameMain.m_selectstage;
            WebClient.Instance.Command.StartGameForStoryMode(startGameReq);
        }
    }


    /// <summary>
    /// Fetches the ad panel on first use and sets the in-game flag before activating it.
    /// </summary>
    void onClickUnityADS(GameObject go)
    {
        if (null == m_PanelAD)
        {
            m_PanelAD = InGameSystem.Instance.m_InGameUI.GetAD;
        }
        if (null != m_PanelAD)
        {
            UIPanelAD.bIsIngame = true;
            m_PanelAD.gameObject.SetActive(true);
        }
    }
}
