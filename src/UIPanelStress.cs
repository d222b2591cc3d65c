/*
 * Lets the player pick one of eight stickers built from static break-down-stress data, then asks
 * the server to start that game. EnterPanel hides all eight slots and requests the server's
 * ranking. Its callback fills m_top8 from the returned rank dictionary, or from the first eight
 * static entries if none come back, and then calls setUpdate. setUpdate fills the slots with a
 * random eight when m_showtype is 0, or with m_top8 otherwise; the refresh and top-8 buttons
 * switch the mode. Clicking a slot records the choice in StartGameInfo and _SelectStickerID and
 * sends a start request, and a successful reply loads the Ingame scene.
 */
using UnityEngine;
using System.Collections.Generic;

using SytaLin;
using MuhanDefine;

public class UIPanelStress : UIPopupPanel
{
    public static int _SelectStickerID = 0;
    public GameObject m_BtnClose;
    public GameObject m_BtnRefresh;
    public GameObject m_BtnTop8Rank;
    public GameObject m_stickerContents;
    /// <summary>
    /// Collected once in Awake. Slots are then addressed by index 0 to 7, so eight components must
    /// be found under the grid.
    /// </summary>
    private UIPanelStressContents[] m_childStickerContents;

    public UIGrid m_Grid;

    private GameMain m_maingame;

    /// <summary>
    /// Refilled on each ranking reply and read again whenever the top-8 view is shown.
    /// </summary>
    private List<iBreakDownStress> m_top8 = new List<iBreakDownStress>();
    /// <summary>
    /// 0 means a random selection; any other value means the ranked list. The field keeps its value
    /// across entries and starts at 0, so the first ranking reply shows random stickers until the
    /// top-8 button is pressed.
    /// </summary>
    private int m_showtype;
    
    /// <summary>
    /// 1. 이벤트 연결.
    /// 2. 처리
    /// </summary>
    void Awake()
    {
        OnAwake();

        m_maingame = GameMain.GetGameMain();
        m_panel_msgbox = m_maingame.m_panel_msgbox;
        m_panel_loading = m_maingame.m_panel_loading;

        Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
        Define.Instance.AddClickEventListener(m_BtnRefresh, onClickRefresh);
        Define.Instance.AddClickEventListener(m_BtnTop8Rank, onClickTop8Rank);

        for (int i = 0; i < 8; i++)
        {
            // Slot 0 reuses the template object and the other seven are clones, named Contents00
            // to Contents07 under the grid.
            GameObject go = i == 0 ? m_stickerContents : (GameObject)Instantiate(m_stickerContents);
            go.name = "Contents" + i.ToString("D2");
            go.transform.parent = m_Grid.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
        }

        m_childStickerContents = m_Grid.GetComponentsInChildren<UIPanelStressContents>();
        foreach (UIPanelStressContents go in m_childStickerContents)
        {
            // Every slot shares one click handler, which finds the clicked slot by comparing
            // objects.
            UIEventListener.Get(go.gameObject).onClick += onClickStickerContents;
        }
    }

	private void setUpdate()
	{
        if( m_showtype == 0 )
        {
            // Pool of candidate sticker ids taken from the static table.
            List<int> randomStrickerIdnr = new List<int>();
            foreach (KeyValuePair<int, iBreakDownStress> pair in StaticData.Instance.GetBreakDownStress)
            {
                randomStrickerIdnr.Add(pair.Value.StickerID);
            }

            for (int i = 0; i < 8; ++i)
            {
                // Sampling without replacement: each drawn id is removed, so the eight slots never
                // repeat an id. The table must hold at least eight entries for the draws to
                // succeed.
                int ridx = UnityEngine.Random.Range(0, randomStrickerIdnr.Count);
                // 뽑지 않은 약점을 세팅.
                int id = randomStrickerIdnr[ridx];
                randomStrickerIdnr.RemoveAt(ridx);

                // 굳이 여기서는 검색을 한번 더 할 필요는 없음. 
                // UIPanelMainWindow 에서도 한번하며 , 게임에 들어갈때
                // 다시 서버와 정보를 확인하며 선택한 약점을 가져옴.
                foreach (KeyValuePair<int, iBreakDownStress> pair in StaticData.Instance.GetBreakDownStress)
                {
                    if (pair.Value.StickerID == id)
                    {
                        m_childStickerContents[i].gameObject.SetActive(true);
                        m_childStickerContents[i].initialize(pair.Value);
                        break;
                    }
                }
            }

            randomStrickerIdnr = null;
        }
        else
        {
            for (int i = 0; i < 8; ++i)
            {
                // Slots past the ranked count are hidden. For example, five ranked entries fill
                // slots 0 to 4 with ranks 1 to 5 and hide slots 5 to 7.
                m_childStickerContents[i].gameObject.SetActive( i < m_top8.Count );
                if( i < m_top8.Count )
                    m_childStickerContents[i].initialize(m_top8[i], i + 1);
            }
        }

        // Asks the grid to lay out its children again now that slots may have been shown or
        // hidden.
        m_Grid.repositionNow = true;
	}

    public override void EnterPanel()
    {
        for (int i = 0; i < 8; ++i)
        {
            // All slots stay hidden until the ranking reply arrives and setUpdate fills them.
            m_childStickerContents[i].gameObject.SetActive(false);
        }

        StartNetworkLoading();
        // The reply handler is registered before the request is sent.
        WebClient.Instance.EventDelegate.OnViewRankBreakDownStressInfo = ViewRankBreakDownStressInfoCallback;

        NoneRequest request = new NoneRequest();
        WebClient.Instance.Command.ViewRankBreakDownStressInfo(request);

        m_maingame.playAudioClip("IN_016.ogg" ,false);
        m_popuppanelEntered = true;
    }

    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
    }

    public override void ReponseMessageBox(int clickType)
    {
    }

    public override void DidEndedExitAnim()
    {
        m_maingame.ShowLobbyWindowProcess();
    }

    /// <summary>
    /// 약점 파악에 대한 서버와의 응답.
    /// </summary>
    void ViewRankBreakDownStressInfoCallback(CViewRankBreakDownStressInfoNotify notify)
    {
        StopNetworkLoading();

        bool bRet = notify.Result;
        int ret = notify.ErrorCode;

        if (bRet)
        {
            m_top8.Clear();

            if (notify.DicRankBreakDownStress != null)
            {

                // Each key is a rank and each value is a sticker key into the static table. m_top8
                // follows the dictionary's enumeration order, and the top-8 view numbers slots by
                // that position, not by m_rank.
                foreach (KeyValuePair<byte, int> pair in notify.DicRankBreakDownStress)
                {
                    byte key = pair.Key;
                    int value = pair.Value;

                    iBreakDownStress stress;
                    // Unknown sticker keys are skipped. The rank is written back into the static
                    // table so the stored entry carries it.
                    if (StaticData.Instance.GetBreakDownStress.TryGetValue(value, out stress))
                    {
                        stress.m_rank = key;
                        StaticData.Instance.GetBreakDownStress[value] = stress;
                        
                        m_top8.Add(stress);
                    }
                }
            }

            // With no usable ranking, up to eight static entries are shown in enumeration order
            // instead.
            if (m_top8.Count == 0)
            {
                foreach (KeyValuePair<int, iBreakDownStress> pair in StaticData.Instance.GetBreakDownStress)
                {
                    m_top8.Add(pair.Value);
                    if (m_top8.Count >= 8)
                        break;
                }
            }

            setUpdate();
        }
        else
        {
            OpenMessageBox(GetErrorMsg(ret), UIPanelMessageBox.MsgType.MB_OK);
        }
    }

    /// <summary>
    /// 게임 시작에 대한 서버와의 응답. 상성전 시작.
    /// </summary>
    void StartGameForBreakDownStressCallback(CStartGameForBreakDownStressNotify notify)
    {
        // The friend character is cleared before the result is checked, so it is reset on failure
        // as well.
        StartGameInfo.FriendChar.CharID = 0;
        StopNetworkLoading();

        bool bRet = notify.Result;
        int ret = notify.ErrorCode;
        if (bRet)
        {
            // 클리어정보 초기화
            GameMain._ClearLastActNo = 0;
            GameMain._ClearLastStageNo = 0;

            // 스트레스 지수갱신
            iLogin.Inst.StressPoint = notify.i16StressPoint;

            // 게임 토큰
            StartGameInfo.GameToken = notify.i32GameToken;
            
            StartGameInfo.isRechallengeBattle = false;
            StartGameInfo.RevengeRecordIdx = 0;

            // The leader slot is copied out, updated from the reply, and stored back at index 0.
            iCharacterInfo _char = iLogin.Inst.ArrJoinChars[0];

            _char.CharID = notify.cLeaderCharInfo.i32CharID;
            _char.Lev = notify.cLeaderCharInfo.u8CharLvl;
            _char.ReinforceLvl = notify.cLeaderCharInfo.u8ReinforceLvl;
            _char.bIsAwakening = notify.cLeaderCharInfo.bIsAwakening;
            // Attached equipment from the reply is merged into the local character copy through
            // ref parameters before the write-back.
            GameMain.UpdateCharacterEquipmentInfo(ref notify.cLeaderCharInfo.DicAttachEquipInfo, ref _char);

            iLogin.Inst.ArrJoinChars[0] = _char;

            // scene로딩. ...
            GameMain.BeginLoadingScene("Ingame");
        }
        else
        {
            OpenMessageBox(GetErrorMsg(ret), UIPanelMessageBox.MsgType.MB_OK);
        }
    }

    void onClickClose(GameObject go)
    {
        m_maingame.playAudioClip("UI_Cancel.ogg", false);
        // The close button receives the animation trigger message; when the exit animation ends,
        // DidEndedExitAnim restores the lobby.
        go.SendMessage("onAnimActivityTriggerEvent");
    }
    void onClickRefresh(GameObject go)
    {
        // In test mode the refresh, top-8 and sticker clicks do nothing.
        if (Define.Instance.isTestMode)
            return;

        m_maingame.playAudioClip("UI_Button.ogg", false);
        m_showtype = 0;
        setUpdate();
    }
    void onClickTop8Rank(GameObject go)
    {
        if (Define.Instance.isTestMode)
            return;

        m_maingame.playAudioClip("UI_Button.ogg", false);
        m_showtype = 1;
        setUpdate();
    }

    void onClickStickerContents(GameObject go)
    {
        if (Define.Instance.isTestMode)
            return;

        m_maingame.playAudioClip("UI_Button.ogg", false);
        for (int i = 0; i < 8; ++i)
        {
            if (m_childStickerContents[i].gameObject == go)
            {
                iBreakDownStress stressData = m_childStickerContents[i].getStressData();
                StartGameInfo.BreakDownStress = stressData;
                _SelectStickerID = stressData.StickerID;

                // StageType 0 starts the NPC variant and 1 the object variant. Any other value
                // leaves GameType as it was before.
                if (stressData.StageType == 0)
                    StartGameInfo.GameType = EGAME_TYPE.eGameType_BreakDownStressForNPC;
                else if (stressData.StageType == 1)
                    StartGameInfo.GameType = EGAME_TYPE.eGameType_BreakDownStressForObject;

                StartNetworkLoading();
                // The reply handler is registered before the start request is sent. The loop stops
                // after the clicked slot is handled.
                WebClient.Instance.EventDelegate.OnStartGameForBreakDownStress = StartGameForBreakDownStressCallback;
                CStartGameForBreakDownStressRequest request = new CStartGameForBreakDownStressRequest();
                request.i32StickerID = _SelectStickerID;
                WebClient.Instance.Command.StartGameForBreakDownStress(request);

                break;
            }
        }
    }
}
