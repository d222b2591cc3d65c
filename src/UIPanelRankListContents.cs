/*
 * Shows one opponent row in the arena list and starts a battle against that opponent. initialize,
 * called by the lobby's scroll view, stores the opponent and fills the portrait, name, ordinal
 * rank and team power. The battle button checks the player's own arena state before passing the
 * opponent to the team panel in offense mode.
 */
using UnityEngine;

public class UIPanelRankListContents : UICustomCell
{
    public GameObject m_BtnBattle;

    public SysFontText m_strPlayerName;
    public UILabel m_strRank;
    public UILabel m_strPowerPoint;
    public UISprite m_objBack;

    private MuhanDefine.iRankingArenaRankerInfo m_info;

    private GameMain m_maingame;

    void Awake()
    {
        m_maingame = GameMain.GetGameMain();

        MuhanDefine.Define.Instance.AddClickEventListener(m_BtnBattle, onClickBattleStart);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Adds an English ordinal suffix to a rank: 1 gives "1st", 22 gives "22nd", 11 and 112 give
    /// "11th" and "112th" because of the last-two-digits rule, and 0 gives "0th".
    /// </summary>
    string GetRkString(int kb)
    {
        string strCoord = "st";
        int nLastCal = kb % 10;
        int nLastTwo = kb % 100;

        if (kb > 10 && (nLastTwo == 11 || nLastTwo == 12 || nLastTwo == 13))
        {
            strCoord = "th";
        }
        else if (nLastCal == 1)
        {
            strCoord = "st";
        }
        else if (nLastCal == 2)
        {
            strCoord = "nd";
        }
        else if (nLastCal == 3)
        {
            strCoord = "rd";
        }
        else
        {
            strCoord = "th";
        }

        return kb + strCoord;
    }

    public void initialize(MuhanDefine.iRankingArenaRankerInfo info)
    {
        m_info = info;

        StaticData.iMuhan_BT_Char iMuhan_BT_Char;
        if (StaticData.Instance.GetMuhanCharacters.TryGetValue(m_info.MainCharID, out iMuhan_BT_Char))
        {
            // The portrait grade comes from the first listed team member when one exists, and
            // otherwise from the character's base grade. If the main character is not in the
            // static table, a default portrait is loaded.
            int iGrade = (m_info.arrTeamInfo != null && m_info.arrTeamInfo.Count > 0) ? m_info.arrTeamInfo[0].CurGrade : iMuhan_BT_Char.BaseGrade;
            m_profile.mainTexture = MuhanDefine.Define.Instance.GetCharPortrait(iGrade, iMuhan_BT_Char.strID, true);
        }
        else
        {
            m_profile.mainTexture = MuhanDefine.Define.Instance.LoadTextureFromAssetBundle("defaultUser.png", "portraitData.ab");
        }

        m_strPlayerName.Text = m_info.NickName;
        m_strRank.text = GetRkString(m_info.Rank);
        m_strPowerPoint.text = m_info.TeamPower.ToString("#,##0") + "power";
        m_objBack.color = new Color(0.2f, 0.2f, 0.2f, 1);
    }

    /// <summary>
    /// Battles are refused when the first defence slot is empty, while a cooldown remains, or when
    /// no battles are left, and each case shows its own message.
    /// </summary>
    void onClickBattleStart(GameObject go)
    {
        if (MuhanDefine.iLogin.Inst.ArrArenaDefenceChars[0].CharID == 0)
        {
            m_maingame.OpenMessageBox(KeyTextReader.Instance.Get("DemandArenaDefenceTeam"));
            return;
        }

        if (MuhanDefine.iLogin.Inst.RemainCoolTimeForRankingArena > 0)
        {
            m_maingame.OpenMessageBox(KeyTextReader.Instance.Get("ArenaBreakCooltime"));
            return;
        }

        if (MuhanDefine.iLogin.Inst.RankingArenaBattleCnt <= 0)
        {
            m_maingame.OpenMessageBox(KeyTextReader.Instance.Get("NotEnoughArenaCount"));
            return;
        }

        // The chosen opponent is handed over through static state before navigation, so both of
        // these assignments must come before the trigger.
        UIPanelRankTeam._Opponent = m_info;
        UIPanelRankTeam.SetOriginDefenceTeamIndex(UIPanelRankTeam.EDITMODE.Offense);

        go.SendMessage("onAnimActivityTriggerEvent");
    }
}
