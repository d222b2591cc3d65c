/*
 * Runs a popup where the player types a short message and a name on the touch keyboard, sees the
 * chosen character's portrait, and starts a BreakDownStressForNPC battle. EnterPanel shows only
 * the slot matching UIPanelStressCharacter._SelectIndex, and Update polls the open keyboard every
 * frame to copy its text into the labels within length limits. OnDisable hands both label texts
 * back to UIPanelStressCharacter's static fields. The start button builds team slot 0 and sends
 * the StartGameForBattleforRevenge request. Its callback either stores the token and leader
 * character and loads the "Ingame" scene, or shows the error in a message box.
 */
using SytaLin;
using GarmeLia.Common;
using UnityEngine;
using MuhanDefine;

public class UIPanelStressText : UIPopupPanel
{
    /// <summary>
    /// Cap for the comment text; the name uses a separate cap of 12 in UpdateCheckEdit.
    /// </summary>
    public const int MAX_MESSAGE = 20;
    public GameObject m_BtnClose;               // 닫기 버튼
    public GameObject m_BtnStartGame;           // 게임시작 버튼

    public GameObject[] m_objCharacter;         // 유저 캐릭터
    public UITexture[] m_texPortrait;

    public SysFontText m_strComment;
    public SysFontText m_strName;
    public GameObject m_BtnEditMessage;
    public GameObject m_BtnEditName;

    private GameMain m_maingame = null;
    private TouchScreenKeyboard m_keyboard = null;
    /// <summary>
    /// Decides which label UpdateCheckEdit writes to; it is set only when a keyboard is opened.
    /// </summary>
    private int m_inputtype = 0; // 0 - message, 1 - name

    private void Awake()
    {
        this.OnAwake();
        m_maingame = GameMain.GetGameMain();
        m_panel_msgbox = m_maingame.m_panel_msgbox;
        m_panel_loading = m_maingame.m_panel_loading;

        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnStartGame, onClickStartGame);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnEditMessage, onClickCommentEditbox);
        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnEditName, onClickNameEditbox);
    }

    private void OnEnable()
    {
        // Both labels are reset to the localized prompt on every enable, so if nothing is typed,
        // that prompt text is what OnDisable copies back.
        m_strComment.Text = Localization.instance.Get("InputAreaInfo");
        m_strName.Text = Localization.instance.Get("InputAreaInfo");
    }
    private void OnDisable()
    {
        UIPanelStressCharacter._InputUserMessage = m_strComment.Text;
        UIPanelStressCharacter._InputUserName = m_strName.Text;
    }

    public override void EnterPanel()
    {
        // Assumes at least five entries in m_objCharacter and m_texPortrait; a portrait is loaded
        // only for the active slot and only when the character row is found.
        for (int i = 0; i < 5; ++i)
        {
            m_objCharacter[i].SetActive(UIPanelStressCharacter._SelectIndex == i);
            StaticData.iMuhan_BT_Char stRow;
            if (m_objCharacter[i].activeSelf && StaticData.Instance.GetMuhan_BT_Char(UIPanelStressCharacter._SelectCharacterID, out stRow))
            {
                m_texPortrait[i].mainTexture = MuhanDefine.Define.Instance.GetCharPortrait(stRow.BaseGrade, stRow.strID);
            }
        }

        m_popuppanelEntered = true;
    }

    public override void ExitPanel()
    {
        m_popuppanelEntered = false;
    }

    public override void DidEndedExitAnim()
    {
    }

    private void UpdateCheckEdit()
    {
        if (m_keyboard != null)
        {
            if (m_inputtype == 0)
            {
                // Over-long input is undone rather than cut: typing a 21st character sets the
                // keyboard text back to the label's last accepted text.
                if (m_keyboard.text.Length <= MAX_MESSAGE)
                {
                    m_strComment.Text = m_keyboard.text;
                }
                else
                {
                    m_keyboard.text = m_strComment.Text;
                }
            }
            else
            {
                if (m_keyboard.text.Length <= 12)
                {
                    m_strName.Text = m_keyboard.text;
                }
                else
                {
                    m_keyboard.text = m_strName.Text;
                }
            }

            // Dropping the closed keyboard lets the edit buttons open a new one, since they only
            // act while m_keyboard is null.
            if (!m_keyboard.active)
            {
                m_keyboard = null;
            }
        }
    }

    private void Update()
    {
        if (GameMain.isEscapeKey())
        {
            // Escape goes through the same handler as the close button.
            onClickClose(m_BtnClose);
        }

        UpdateCheckEdit();
    }

    private void SendStartBattleForRevenge(bool isCashSpend)
    {
        // The loading indicator is stopped in the callback, whatever the result.
        StartNetworkLoading();

        // The handler is assigned before every send, replacing whatever was registered before.
        WebClient.Instance.EventDelegate.OnStartGameForBattleforRevenge = StartGameForBattleforRevengeCallback;

        CStartGameForBattleforRevengeRequest request = new CStartGameForBattleforRevengeRequest();
        request.blsIsCash = isCashSpend;
        WebClient.Instance.Command.StartGameForBattleforRevenge(request);
    }

    private void onClickClose(GameObject go)
    {
        m_maingame.playAudioClip("UI_Cancel.ogg");
        go.SendMessage("onAnimActivityTriggerEvent");
    }

    private void onClickStartGame(GameObject go)
    {
        m_maingame.playAudioClip("UI_Button.ogg");
        MuhanDefine.StartGameInfo.GameType = EGAME_TYPE.eGameType_BreakDownStressForNPC;

        StaticData.Instance.CreateCharacter(UIPanelStressCharacter._SelectCharacterID, out MuhanDefine.iPvPBattleTeamInfo.arrPvPBattleTeamInfo[0]);
        // These fixed values overwrite what CreateCharacter produced for slot 0.
        MuhanDefine.iPvPBattleTeamInfo.arrPvPBattleTeamInfo[0].HealthPoint = 10000000;
        MuhanDefine.iPvPBattleTeamInfo.arrPvPBattleTeamInfo[0].DefencePower = 100;

        // Passes true only when u8BattleforRevengeCnt is 0.
        SendStartBattleForRevenge(iLogin.Inst.u8BattleforRevengeCnt == 0);
    }

    private void onClickCommentEditbox(GameObject go)
    {
        // Taps are ignored while a keyboard is open, so switching fields requires closing the
        // current keyboard first.
        if (m_keyboard == null)
        {
            m_inputtype = 0;
            m_keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default);
        }
    }
    private void onClickNameEditbox(GameObject go)
    {
        if (m_keyboard == null)
        {
            m_inputtype = 1;
            m_keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default);
        }
    }

    private void StartGameForBattleforRevengeCallback(CStartGameForBattleforRevengeNotify notify)
    {
        // Reset before the result is checked, so it happens on failure too.
        MuhanDefine.StartGameInfo.FriendChar.CharID = 0;
        StopNetworkLoading();

        bool result = notify.Result;
        int errorCode = notify.ErrorCode;
        if (result)
        {
            GameMain._ClearLastActNo = 0;
            GameMain._ClearLastStageNo = 0;

            StartGameInfo.GameToken = notify.i32GameToken;

            // A value of -1 or lower leaves the stored Diamond count unchanged.
            if (notify.i32RemainDiamond > -1)
            {
                iLogin.Inst.Diamond = notify.i32RemainDiamond;
            }

            StartGameInfo.isRechallengeBattle = false;
            StartGameInfo.RevengeRecordIdx = 0;

            // 출전 캐릭터 정보 저장
            MuhanDefine.iCharacterInfo charinfo = iLogin.Inst.ArrJoinChars[0];

            // The leader info from the reply fills charinfo, which is written back to join slot 0
            // after the equipment update and before the scene loads.
            charinfo.CharID = notify.cLeaderCharInfo.i32CharID;
            charinfo.Lev = notify.cLeaderCharInfo.u8CharLvl;
            charinfo.ReinforceLvl = notify.cLeaderCharInfo.u8ReinforceLvl;
            charinfo.bIsAwakening = notify.cLeaderCharInfo.bIsAwakening;

            GameMain.UpdateCharacterEquipmentInfo(ref notify.cLeaderCharInfo.DicAttachEquipInfo, ref charinfo);

            MuhanDefine.iLogin.Inst.ArrJoinChars[0] = charinfo;
            GameMain.BeginLoadingScene("Ingame");
        }
        else
        {
            OpenMessageBox(UIPopupPanel.GetErrorMsg(errorCode), UIPanelMessageBox.MsgType.MB_OK);
        }
    }
}
