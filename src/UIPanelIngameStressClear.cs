/*
 * Finishes a stress-breakdown round. initialize shows the selected sticker's contents with a rank
 * particle and sends the end-game request. Update waits until both the closing animation (event
 * 1000) and a successful server reply have arrived, in either order. It then opens the result
 * panel and hides this one. The reply also stores any granted buff in the static _BuffInfo, where
 * other classes can read it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPanelIngameStressClear : UIPopupPanel {

    /// <summary>
    /// Reset to null on each successful reply, then set to the reply's buff only when that buff has
    /// a positive ID.
    /// </summary>
    public static SytaLin.CBuffInfo _BuffInfo = new SytaLin.CBuffInfo();

    public UIPanelStressContents m_contents;
    public ParticleSystem[] m_eftParticle;

    GameRuns m_maingame;

    /// <summary>
    /// Both flags must be true before the result opens; they are cleared together so it opens only
    /// once.
    /// </summary>
    bool m_isEndAnim = false;
    bool m_isReceiveCallback = false;

    int m_finalScore = 0;
    int m_takeGold = 0;

    GameObject m_panelResultStress = null;

    void Awake() {
        m_maingame = GameRuns.GetGameRuns();
        m_panel_loading = InGameSystem.Instance.m_InGameUI.GetPanelLoading;
        m_panel_msgbox = InGameSystem.Instance.m_InGameUI.GetMessageBox;
    }

    public void initialize(int takeGold, int clearNPCCnt, int clearObjectCnt, int finalScore = 100) {
        m_finalScore = finalScore;
        m_takeGold = takeGold;

        MuhanDefine.iBreakDownStress val;
        if(StaticData.Instance.GetBreakDownStress.TryGetValue(UIPanelStress._SelectStickerID, out val)) {
            int rank = m_contents.initialize(val);

            // The rank is clamped to the last particle; for example, rank 5 with 3 particles
            // lights index 2.
            if(rank < m_eftParticle.Length)
                m_eftParticle[rank].gameObject.SetActive(true);
            else
                m_eftParticle[m_eftParticle.Length-1].gameObject.SetActive(true);
        }

        StartNetworkLoading();

        WebClient.Instance.EventDelegate.OnEndGameForBreakDownStress = EndGameForBreakDownStressCallback;

        SytaLin.CEndGameForBreakDownStressRequest request = new SytaLin.CEndGameForBreakDownStressRequest();
        // The counts and gold are narrowed to short, so values above 32,767 do not survive the
        // cast unchanged.
        request.i16ClearNPCCnt = (short)clearNPCCnt;
        request.i16ClearObjectCnt = (short)clearObjectCnt;
        request.i16RewardGold = (short)takeGold;
        request.i32GameToken = MuhanDefine.StartGameInfo.GameToken;
        request.i32StickerID = UIPanelStress._SelectStickerID;

        WebClient.Instance.Command.EndGameForBreakDownStress(request);
    }

    void Update() {

        if(m_isEndAnim && m_isReceiveCallback) {            
            m_isReceiveCallback = false;
            m_isEndAnim = false;

            LoadandPlayResult();

            this.gameObject.SetActive(false);
        }
    }

    private void LoadandPlayResult() {
        // The result prefab is instantiated on first use at z -200 under the main UI anchor, then
        // reused on later calls.
        if(m_panelResultStress == null) {
            m_panelResultStress = InGameSystem.Instance.InstantiateMainPanelMember("TestResources/Prefab/InGamePopup/PanelResultStress", InGameSystem.Instance.m_InGameUI.GetMainUIRootAnchor._transform, new Vector3(0f, 0f, -200f));
        }

        m_panelResultStress.gameObject.SetActive(true);
        m_panelResultStress.GetComponent<UIPanelResultStress>().start_gameresult(m_finalScore, m_takeGold);
    }

    /// <summary>
    /// Called from the animation: 1000 marks the end of the animation, and 1001 plays the reward
    /// sound.
    /// </summary>
    public IEnumerator onEventAnimation(int intValue) {
        yield return new WaitForEndOfFrame();
        if(intValue == 1000) {
            m_isEndAnim = true;
        } else if(intValue == 1001) {
            m_maingame.playAudioClip("UI_Get_Reward.ogg");
        }
    }


    private void EndGameForBreakDownStressCallback(SytaLin.CEndGameForBreakDownStressNotify notify) {

        // On failure, only the error box appears and m_isReceiveCallback stays false, so Update
        // never opens the result.
        StopNetworkLoading();

        bool result = notify.Result;
        int iError = notify.ErrorCode;

        if(result) {
            _BuffInfo = null;

            MuhanDefine.iLogin.Inst.GameMoney = notify.i32RemainGold;

            if(notify.cBuffInfo != null && notify.cBuffInfo.i32BuffID > 0) {
                List<SytaLin.CBuffInfo> listBuffInfo = new List<SytaLin.CBuffInfo>();
                listBuffInfo.Add( notify.cBuffInfo );

                _BuffInfo = notify.cBuffInfo;

                GameMain.add_arrBuffInfo( ref listBuffInfo );
                listBuffInfo = null;
            }

            GameMain.RefreshMissionInfoList( ref notify.listUpdateMissionInfo );

            UIMainGameTimer.Instance.calc_finishbattle_time();

            GameMain._MainEnterState = 0;

            m_isReceiveCallback = true;
        } else {
            OpenMessageBox(UIPopupPanel.GetErrorMsg(iError), UIPanelMessageBox.MsgType.MB_OK);
        }

    }

}
