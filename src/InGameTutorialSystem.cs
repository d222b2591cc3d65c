/*
 * Runs the in-game tutorial overlay during story-mode stages. On Awake it reads the saved tutorial
 * page from UIPanelTutorial and picks at most one guide track: the default guide, the
 * character-change guide or the friend-call guide. PlayTutorial then builds the overlay panel once
 * and starts it at that track's page, or, for a new player on the first stage, builds the panel
 * without playing a page. Later, game code calls the forwarding methods (hit, HP, skill, character
 * change, friend call). Each one does nothing until the panel exists and, for most, until its
 * enable flag is set.
 */
using UnityEngine;
using MuhanDefine;


public class InGameTutorialSystem : MonoBehaviour
{

    /// <summary>
    /// Set in Awake and read through Instance. The most recently awoken component replaces any
    /// earlier one.
    /// </summary>
    protected static InGameTutorialSystem m_instance = null;

    private bool m_bInvincible;

    /// <summary>
    /// Instantiated lazily by LoadTotalTutorialGudie. Its null state is what stops the prefab from
    /// being created a second time.
    /// </summary>
    private GameObject m_PanelTutorial = null;

    private bool m_bDefaultTutorialGuide;

    private bool m_bCharacterChangeGuide;

    private bool m_bFriendCallGuide;

    private bool m_IsEnableSkillGuide;

    private bool m_IsEnableCharChangeGuide;

    private bool m_IsEnableFriendCallGuide;

    //--------------------------------------------------
    private UIPanelTutorialIngame m_pUIPanelTutorialIngame = null;
    //------------------------------------------------------------------------------
    void Awake()
    {
        // Later calls through Instance reach this component.
        m_instance = this;

        // Resets the track and enable flags before the story-mode check. In any other game type
        // they all stay false.
        m_bDefaultTutorialGuide = false;
        m_bCharacterChangeGuide = false;
        m_bFriendCallGuide      = false;
        m_IsEnableSkillGuide    = false;
        m_IsEnableCharChangeGuide = false;

        //스테이지 모드일 경우에만 
        if( MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_StoryMode )
        {
            SetTutorialCheck();
        }
    }

    //------------------------------------------------------------------------------
    private void SetTutorialCheck()
    {
        // The page is kept by UIPanelTutorial between sessions. Zero means there is nothing to
        // resume, so no flag is set.
        int iPage = UIPanelTutorial.GetCurrentPage();

        if (iPage == 0)
        {
            return;
        }

        // The ranges are tested in order, so each page falls into one band. For example, page 9 is
        // rewound to 3, page 20 is moved to 31, and page 45 with a friend present is moved to 60.
        // Page 60 or higher, or any page of 39 or more without a friend, sets no track.
        if( iPage < 14 )
        {
            //기존 튜토리얼 시퀀스는 14 ~ 38 page까지임(삭제하지 말 것)
            UIPanelTutorial.SetCurrentPage(3);
            m_bDefaultTutorialGuide = true;
        }
        else if( iPage < 39 )
        {
            //기존 캐릭터 체인지 튜토리얼 
            UIPanelTutorial.SetCurrentPage(31);
            m_bCharacterChangeGuide = true;
        }
        else if (InGameSystem.Instance.IsFriend && iPage < 60)
        {
            //친구 호출 튜토리얼 
            UIPanelTutorial.SetCurrentPage(60);
            m_bFriendCallGuide = true;
        }
    }
    
    //------------------------------------------------------------------------------
    public void PlayTutorial()
    {
        // Outside story mode the panel is never created, so every forwarding method stays inert.
        if( MuhanDefine.StartGameInfo.GameType != SytaLin.EGAME_TYPE.eGameType_StoryMode )
        {
            return;
        }

        int iPage = UIPanelTutorial.GetCurrentPage();

        // The tracks are exclusive, because SetTutorialCheck sets at most one of them. Later
        // tracks also switch on the guides taught by earlier tracks, so those hints keep
        // appearing.
        if (m_bDefaultTutorialGuide == true)
        {
            //기존 페이지 체크 
            PlayTotalTutorialGudie(3);
        }
        else if (m_bCharacterChangeGuide)
        {
            m_IsEnableSkillGuide = true;
            PlayTotalTutorialGudie(34);
        }
        else if (m_bFriendCallGuide)
        {
            m_IsEnableSkillGuide = true;
            m_IsEnableCharChangeGuide = true;
            PlayTotalTutorialGudie(57);
        }
        else
        {
            // No saved track. A tutorial is offered only on the first difficulty of an early act,
            // and only when the selected stage has no recorded clear.
            int iActNum = 0;
            int iStageNum = 0;
            int iLevel = MuhanDefine.Define.Instance.GetGameAct(GameMain.m_selectAct);
            iActNum = iLevel;
            iStageNum = GameMain.m_selectDifficulty[iLevel];

            //처음 시작하는 사용자라면 (현재 최초의 스테이지이며, 이전 플레이 기록이 없을 때만 튜토리얼 시작)
            if (iStageNum == 0 && iLevel <= 1 && iActNum <= 5)
            {
                int play_count = MuhanDefine.iLogin.Inst.isClearStage(GameMain.m_selectAct, GameMain.m_selectstage);
                if (play_count < 1)
                {
                    m_IsEnableSkillGuide = true;
                    m_IsEnableCharChangeGuide = true;
                    // Only loads the panel and enables the skill and character-change guides. No
                    // page is played here, so the panel starts without an explicit Play call.
                    LoadTotalTutorialGudie();
                }
            }
        }
    }

    //------------------------------------------------------------------------------
    public void PlayTotalTutorialGudie( int page )
    {
        // While the mode rule is running the player's intro appearance, the call is dropped
        // entirely. The panel is not even created.
        if( InGameSystem.Instance.InGameRule.IsIntroPlayerAppearace) return;

        // Makes sure m_pUIPanelTutorialIngame is set before Play dereferences it.
        LoadTotalTutorialGudie();

        //인게임 UI 페이지 한개로 재활용하기 
        m_pUIPanelTutorialIngame.Play(page);
    }

    //------------------------------------------------------------------------------
    void LoadTotalTutorialGudie()
    {
        // Guards against creating a second panel. Every later call reuses the first instance.
        if (m_PanelTutorial == null)
        {
            // The panel is parented under the main UI root anchor at z -100, the same depth that
            // ShowPanelTutorial(true) restores.
            m_PanelTutorial = InGameSystem.Instance.InstantiateMainPanelMember("TestResources/Prefab/Tutorials/PanelTutorialIngame",
                                                                               InGameSystem.Instance.m_InGameUI.GetMainUIRootAnchor._transform,
                                                                               new Vector3(0, 0, -100.0f));
            m_PanelTutorial.SetActive(true);

            m_pUIPanelTutorialIngame = m_PanelTutorial.GetComponent<UIPanelTutorialIngame>();
            // Gives the panel a back reference so it can call into this system.
            m_pUIPanelTutorialIngame.SetInGameTutorialSystem(this);

            // Passes the camera from the anchor's parent to the panel for its 2D UI work.
            m_pUIPanelTutorialIngame.m_Uicamera2d = InGameSystem.Instance.m_InGameUI.GetMainUIRootAnchor.transform.parent.GetComponent<Camera>();
        }
    }
    //------------------------------------------------------------------------------
    //InGameSystem.TutorialHIt 에서 함수 호출 Update문 대체
    //캐릭을 피격했을때 
    public void CheckHit(InGameUser eUser)
    {
        // Does nothing before the panel exists.
        if (m_pUIPanelTutorialIngame != null)
        {
            m_pUIPanelTutorialIngame.CheckHit(eUser);
        }
    }

    //캐릭의 체력 계산 
    public void CheckHp( InGameUser eUser, int nHP, int nMax )
    {

        if (m_pUIPanelTutorialIngame != null)
        {
            m_pUIPanelTutorialIngame.CheckHp(eUser, nHP, nMax);
        }
    }

    //------------------------------------------------------------------------------
    //스킬 가이드 랜더링 온오프
    public void SetActiveSkillGuide(bool bIsActive)
    {
        // The skill guide stays hidden unless PlayTutorial enabled it. Tracks other than the
        // default one enable it explicitly.
        if (m_IsEnableSkillGuide == false)
        {
            return;
        }

        if (m_pUIPanelTutorialIngame != null)
        {
            m_pUIPanelTutorialIngame.SetActiveSkillGuide(bIsActive);
        }
    }

    //------------------------------------------------------------------------------
    //캐릭터 체인지 가이드
    public void UpdateCharChangeGuide()
    {
        if (m_IsEnableCharChangeGuide == false)
        {
            return;
        }

        // The player's HP is converted to a percentage. For example, 350 of 1000 gives 35, which
        // is at or below 40, so the guide is shown unless a friend is present. With a total of 0
        // the float division gives infinity or NaN, and both take the hide branch.
        float fValue = InGameSystem.Instance.PlayerCharacter.CurrentHP;

        float iTotal = InGameSystem.Instance.PlayerCharacter.m_iTotalHeathPoint;

        float value = fValue / iTotal * 100.0f;

        if( value <= 40.0f )
        {
            if( InGameSystem.Instance.IsFriend )
            {
               //스폐셜 캐릭을 사용하고 있을 경우 진행될 튜토리얼 처리 
                SetActiveCharChangeGuide(false);
            }
            else
            {
                SetActiveCharChangeGuide(true);
            }

        }
        else
        {
            SetActiveCharChangeGuide(false);
        }
    }

    /// <summary>
    /// Reached both from UpdateCharChangeGuide and from other callers. It is gated by the same
    /// enable flag so that outside calls also respect the active track.
    /// </summary>
    public void SetActiveCharChangeGuide( bool bIsActive)
    {
        if (m_IsEnableCharChangeGuide == false)
        {
            return;
        }

        if (m_pUIPanelTutorialIngame != null)
        {
            m_pUIPanelTutorialIngame.SetActiveCharChangeGuide(bIsActive);
        }
    }

    public void SetActiveFriendCall(bool bIsActive)
    {
        // Awake never sets this flag, and nothing here sets it either. Only
        // SetEnableFriendCallGuide turns it on.
        if (m_IsEnableFriendCallGuide == false)
        {
            return;
        }

        if (m_pUIPanelTutorialIngame != null)
        {
            m_pUIPanelTutorialIngame.SetActiveFriendCall(bIsActive);
        }
    }
    //------------------------------------------------------------------------------
    public void ShowPanelTutorial(bool bIsActive)
    {
        // Hides the panel by pushing it back in depth instead of deactivating it. It stays alive
        // and keeps its state, so showing it again only restores z to -100.
        if (m_PanelTutorial != null)
        {
            Vector3 pos = m_PanelTutorial.transform.position;

            if (bIsActive)
            {
                pos.z = -100.0f;
            }
            else
            {
                //어둡게 사라지도록 처리 
                pos.z = 1000.0f;
            }
            m_PanelTutorial.transform.position = pos;
        }
    }

    //------------------------------------------------------------------------------
    public void OffDefaultSkillGuide()
    {
        // Only the default-guide track owns the default skill guide. On other tracks this call is
        // ignored.
        if (m_bDefaultTutorialGuide == false)
        {
            return;
        }

        if (m_pUIPanelTutorialIngame != null)
        {
            m_pUIPanelTutorialIngame.OffDefaultSkillGuide();
        }

    }

    //------------------------------------------------------------------------------
    public int GetCurrentPage()
    {
        // Returns 0 while the panel has not been created.
        if (m_pUIPanelTutorialIngame != null)
        {
            return m_pUIPanelTutorialIngame.GetCurrentPage();
        }

        return 0;
    }
    //------------------------------------------------------------------------------
    public bool IsEnablePause()
    {
        // Pausing is allowed when there is no panel. With a panel, pausing is blocked while its
        // next button is showing.
        if (m_pUIPanelTutorialIngame != null)
        {
            return !m_pUIPanelTutorialIngame.IsNextButton;
        }

        return true;
    }
    //------------------------------------------------------------------------------
    public static InGameTutorialSystem Instance
    {
        get { return m_instance; }
    }

    //------------------------------------------------------------------------------
    public bool IsDefaultTutorialGuide
    {
        get { return m_bDefaultTutorialGuide; }
    }
    //------------------------------------------------------------------------------
    public bool SetefaultTutorialGuide
    {
        // The set-only properties below let outside code override track and enable flags after
        // Awake has chosen them. Nothing here reacts to the change until the next call that reads
        // the flag.
        set { m_bDefaultTutorialGuide = value; }
    }

    //------------------------------------------------------------------------------
    public bool IsCharacterChangeGuide
    {
        get { return m_bCharacterChangeGuide; }
    }
    //------------------------------------------------------------------------------
    public bool SetCharacterChangeGuidie
    {
        set { m_bCharacterChangeGuide = value; }
    }

    //------------------------------------------------------------------------------
    public bool IsFriendCallGuide
    {
        get { return m_bFriendCallGuide; }
    }
    //------------------------------------------------------------------------------
    public bool SetFriendCallGuide
    {
        set { m_bFriendCallGuide = value; }
    }

    //------------------------------------------------------------------------------
    public bool IsEnableSkillGuide
    {
        get { return m_IsEnableSkillGuide; }
    }
    //------------------------------------------------------------------------------
    public bool SetEnableSkillGuide
    {
        set { m_IsEnableSkillGuide = value; }
    }
    //------------------------------------------------------------------------------
    public bool IsEnableCharChangeGuide
    {
        get { return m_IsEnableCharChangeGuide; }
    }
    //------------------------------------------------------------------------------
    public bool SetEnableCharChangeGuide
    {
        set { m_IsEnableCharChangeGuide = value; }
    }

    //------------------------------------------------------------------------------
    public bool IsEnableFriendCallGuide
    {
        get { return m_IsEnableFriendCallGuide; }
    }
    //------------------------------------------------------------------------------
    public bool SetEnableFriendCallGuide
    {
        set { m_IsEnableFriendCallGuide = value; }
    }
    //------------------------------------------------------------------------------
    public bool IsInvincible
    {
        get { return m_bInvincible; }
        // Stored for other systems to read. This component never consults it.
        set { m_bInvincible = value;}
    }
}
