/*
 * Runs the in-game tutorial as a page-numbered state machine. ProcessTutorial stores a page and
 * then acts on the step one above it: it shows step panels, talk boxes and touch colliders, forces
 * NPC AI, and sets Time.timeScale near zero to freeze gameplay or 1 to resume it. Pages move
 * forward through three inputs. Update polls touches while a page waits for a tap and passes them
 * to ProcessTutorialNext. CheckHit and CheckHp take hit and HP reports and compare them with the
 * counters and targets the page set. OffDefaultSkillGuide advances once after the skill step. The
 * hit, HP and defence flags, the hit counters and m_eIsHitedUser are shared by these paths.
 * SetInGameTutorialSystem must be called before Play.
 */
using UnityEngine;

/// <summary>
/// 인게임 튜토리얼 UI를 조정하는 스크립트
/// </summary>
public class UIPanelTutorialIngame: MonoBehaviour
{
	/// <summary>
	/// Pages 4, 6 and 10 advance on the report that makes the count equal the maximum (&gt;=), so
	/// exactly 3, 3 and 5 reports are needed. Pages 8 and 9 test with &gt;, so they react on report
	/// 6 and report 11.
	/// </summary>
	private const int cstPage4MaxHit = 3; // 4페이지 최대 타격 횟수
	private const int cstPage6MaxHit = 3; // 6페이지 최대 타격 횟수
	private const int cstPage8MaxHit = 5; // 8페이지 최대 타격 횟수
	private const int cstPage9MaxHit = 10; // 9페이지 최대 타격 횟수
	private const int cstPage10MaxHit = 5;

    public bool IsNextButton { get { return m_bIsNextButton; } }

    //개발자가 만든 UI sprite
    public GameObject m_backBlack;
    public UILabel m_step1TalkLabel;
    public UISprite m_step1TalkTex1;
    public GameObject m_step7Next;
    public GameObject m_TouchCollider;
    /// <summary>
    /// Indexed by casting IngameTutorialState, so the array order in the scene must follow the enum
    /// order.
    /// </summary>
    public GameObject[] m_step;
    public Camera m_Uicamera2d;

    public GameObject m_SkillCollider;
    public GameObject m_CharChangeCollider;
    public GameObject m_FriendCallCollider;

    //진행상황.
    private int m_CurPage;

    /// <summary>
    /// Overwritten from the external JumpDefenceTutorial value on every OnEnable.
    /// </summary>
    private bool m_jump5Page = true;

    /// <summary>
    /// The stored page is one below the step being run, because ProcessTutorial handles case page +
    /// 1. While case 8 is active this returns 7, which is why the checks compare m_CurPage + 1.
    /// </summary>
    public int GetCurrentPage()
	{
        return m_CurPage;
	}

    public void SetCurrentPage(int page)
    {
        m_CurPage = page;
    }

    private InGameTutorialSystem m_InGameTutorialSystem;
    
    /// <summary>
    /// Counts reports on the current page. On case 9 it holds only the player's reports.
    /// </summary>
    private int m_nCurHitCount;
    /// <summary>
    /// Used only on case 9, to count reports from users other than the player separately.
    /// </summary>
    private int m_nCurHitCount2;
    private int m_nMaxHitCount;
    /// <summary>
    /// While false, CheckHit ignores every report.
    /// </summary>
    private bool m_bIsHitState;

    /// <summary>
    /// While false, CheckHp ignores every report.
    /// </summary>
    private bool m_bIsHPState;

    /// <summary>
    /// While set, CheckHit counts a report only if the player's animator is in a Defense-tagged
    /// state.
    /// </summary>
    private bool m_bIsDefenceState;
    /// <summary>
    /// One-shot flag for Update: it releases the forced NPC AI the first time the player defends.
    /// </summary>
    private bool m_bCheckDefenceMode;

    private bool m_bIsFeverState;

    private bool m_bIsDefaultSkillGuide;

    /// <summary>
    /// While set, Update refills the NPC's fever every frame, from case 10 until case 14 clears it.
    /// </summary>
    private bool m_bIsNpcFeverMode;

    /// <summary>
    /// Cleared at the start of every ProcessTutorial call and set again by the pages that wait for
    /// a tap.
    /// </summary>
    private bool m_bIsNextButton;
    
    /// <summary>
    /// CheckHit ignores reports for this user and CheckHp accepts only this user. None sends
    /// CheckHit to its separate branches for pages 9 and 58.
    /// </summary>
    private InGameUser m_eIsHitedUser;

    private AudioClip SoundButton;
	private AudioClip m_AudioSpeech;

	/// <summary>
	/// Values double as indices into m_step.
	/// </summary>
	private enum IngameTutorialState
    {
        eStep1Text,
        eStep2Defence,
        eStep3Defence,
        eStep4Attack,
        eStep5Attack,
        eStep6Skill,
        eStep7BtnNext,
        eStep8CharChange,
        eStep9FriendCall

    }

    void Awake()
    {
        
    }

    void Start()
    {
        InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("UI_Button.ogg", INGAMEAUDIO_TYPE.OUTGAME, out SoundButton);
    }

    /// <summary>
    /// 튜토리얼을 실행한다.
    /// </summary>
    public void Play (int page)
    {
        // Play(3) stores 3, and ProcessTutorial(3) then runs case 4.
        SetCurrentPage(page);

        m_step7Next.SetActive(false);

        ProcessTutorial(GetCurrentPage());
    }

    public void SetInGameTutorialSystem(InGameTutorialSystem pInGameTutorialSystem)
    {
        // ProcessTutorial writes IsInvincible on this object without a null check, so it must be
        // set before Play.
        m_InGameTutorialSystem = pInGameTutorialSystem;
    }

    void OnEnable()
    {
        //MuhanDefine의 ExternValue에 JumpDefenceTutorial로 정의합니다. 
        //JumpDefenceTutorial이 True이면, 5Page의 설명이 나오지 않습니다.
        m_jump5Page = MuhanDefine.Define.Instance.ExternValue.GetBoolean("JumpDefenceTutorial");
    }

    void OnDisable()
    {

    }
    // Update is called once per frame
    void Update()
    {


        if (m_bIsNpcFeverMode)
        {
            InGameSystem.Instance.SetFullFever(InGameUser.NPC);
        }

        // Case 5 forces the NPC to idle. Once the player's animator reaches a Defense-tagged
        // state, the forced AI is released and the flag is cleared so this runs once.
        if (m_bIsDefenceState && m_bCheckDefenceMode)
        {
            Animator animator = InGameSystem.Instance.PlayerCharacter.GetAnimator;
            if (animator.GetCurrentAnimatorStateInfo(0).IsTag("Defense"))
            {
                m_bCheckDefenceMode = false;
                InGameSystem.Instance.SetForceAi(false, InGameUser.NPC, string.Empty, string.Empty, false);
            }
        }

        // Update runs every rendered frame whatever the time scale, so taps are still polled while
        // gameplay is frozen at 0.0001.
        if (m_bIsNextButton)
        {
            UIEventListener._OnClickEnabledTime = 0.2f;
            if (InputHelper.IsPressed)
            {
                // ProcessTutorialNext advances only if the touch hits the page's button, so a
                // press elsewhere changes nothing.
                ProcessTutorialNext();
            }
        }
    }

    private void PlayTalkEvent(string guy, string msg, bool bIsRight, bool isNextBtn, int nPage)
    {
        // guy is the sprite name for the speaker, bIsRight picks the left or right intro
        // animation, and nPage picks the voice clip.
        m_step[(int)(IngameTutorialState.eStep1Text)].SetActive(true);
        m_step7Next.SetActive(isNextBtn);

        if (m_step7Next.activeSelf)
        {
            // Speed 10000 against the 0.0001 time scale gives 10000 × 0.0001 = 1. Legacy Animation
            // runs on scaled time, so the talk box animates at about normal pace while gameplay is
            // frozen.
            SetUIAni(m_step7Next, "TutorialTalkbox", true, 10000f);
        }

        m_step1TalkLabel.text = msg;

        GameObject UiObject = m_step1TalkLabel.transform.parent.gameObject;
        SetUIAni(UiObject, "TutorialTalkbox", true, 10000f);

        m_step1TalkTex1.gameObject.SetActive(true);
        m_step1TalkTex1.spriteName = guy;
  
		// Resizes the sprite to the native size of the newly assigned sprite.
		m_step1TalkTex1.MakePixelPerfect();

        UiObject = m_step1TalkTex1.transform.parent.gameObject;
        if (bIsRight)
        {
            SetUIAni(UiObject, "TutorialGuyintro", true, 10000f);
        }
        else
        {
            SetUIAni(UiObject, "TutorialGuyintroLeft", true, 10000f);
        }

		// Builds the clip name from the page, so nPage 11 loads "Tutorial_Page11.ogg". The clip
		// plays only if it loaded, and it is kept so StopTalkEvent can stop it.
		MuhanDefine.Define.Instance.LoadAudioClipFromAssetBundle("Tutorial_Page" + nPage + ".ogg", "OutgameSound.ab", out m_AudioSpeech);
		if(m_AudioSpeech != null)
		{
			AudioManager.Instance.PlayAudioClip(m_AudioSpeech);
		}
    }

    private void StopTalkEvent(bool bIsRight)
    {
        GameObject UiObject = m_step1TalkTex1.transform.parent.gameObject;
        SetUIAni(UiObject, "TutorialTalkbox", false, 1f);

        UiObject = m_step1TalkTex1.transform.parent.gameObject;
        if (bIsRight)
        {
            SetUIAni(UiObject, "TutorialGuyintro", false, 1f);
        }
        else
        {
            SetUIAni(UiObject, "TutorialGuyintroLeft", false, 1f);
        }

        m_step[(int)(IngameTutorialState.eStep1Text)].SetActive(false);
        m_step7Next.SetActive(false);

		// Stops the voice only if it is still playing.
		if (m_AudioSpeech != null && AudioManager.Instance.IsPlaying (m_AudioSpeech)) {
			AudioManager.Instance.StopAudioClip (m_AudioSpeech);
		}
    }

/*
*	인 게임 튜토리얼 진행 함수
*	
*/
    private void ProcessTutorial(int isNextPage = 0)
    {
        // Every call resets invincibility and the tap wait. A case that does not set IsInvincible
        // therefore runs without it.
        m_InGameTutorialSystem.IsInvincible = false;
        m_bIsNextButton = false;
        // 0 keeps the stored page, and a positive value replaces it. ProcessTutorial(8) stores 8
        // and runs case 9.
        if (isNextPage > 0)
        {
            SetCurrentPage(isNextPage);
        }
        
        int page = GetCurrentPage() + 1;
        switch (page)
        {
            
            // Hit practice: reports for the player are ignored. The third counted report from
            // another user reaches 3 and runs case 5.
            case 4: //page5
                    // 터치해서 쳐라
                    m_TouchCollider.SetActive(true);
                    m_nCurHitCount = 0;
                    m_nMaxHitCount = cstPage4MaxHit;
                    m_eIsHitedUser = InGameUser.Player;
                    m_bIsHitState = true;
                    m_bIsDefenceState = false;
                    m_bIsHPState = false;
                    break;

            case 5: //page6
                    if (m_jump5Page)
                    {
                        // Stores page 6 and runs case 7, the attack talk page. The lines below run
                        // after that call returns and switch the collider and hit flags off again,
                        // so the defence practice of case 6 is skipped.
                        ProcessTutorial(6);

                        m_TouchCollider.SetActive(false);
                        
                        m_bIsHitState = false;
                        m_bIsDefenceState = false;
                        m_bIsHPState = false;
                    }
                    else
                    {
                        // 터치해서 쳐라
                        // 방어 튜토리얼
                        m_bIsNextButton = true;
                        // Freezes gameplay while the talk box waits for a tap on m_step7Next.
                        Time.timeScale = 0.0001f;
                        
                        m_TouchCollider.SetActive(false);

                        m_bIsHitState = false;
                        m_bIsDefenceState = false;
                        m_bIsHPState = false;

                        m_backBlack.SetActive(true);
                        m_step[(int)(IngameTutorialState.eStep2Defence)].SetActive(true);
                        SetUIAni(m_step[(int)(IngameTutorialState.eStep2Defence)], "TutorialIngameDefense", true, 10000f);

                        PlayTalkEvent("TutorialGuy", Localization.instance.Get("Page05"), true, true, 5);

                        // The NPC stays forced to idle until Update sees the player defend.
                        InGameSystem.Instance.SetForceAi(true, InGameUser.NPC, "Idle", string.Empty, true);

                        m_bCheckDefenceMode = true;
                    }
                    break;

            case 6: //page7
                    // Defence practice: the player is invincible, and only reports made while the
                    // player is in a Defense-tagged state count. Three of them run case 7.
                    m_InGameTutorialSystem.IsInvincible = true;

                    // 방어 튜토리얼2
                    Time.timeScale = 1f;
                    m_nCurHitCount = 0;
                    m_nMaxHitCount = cstPage6MaxHit;
                    m_eIsHitedUser = InGameUser.Player;

                    m_bIsDefenceState = true;
                    m_bIsHitState = true;
                    m_bIsHPState = false;

                    m_backBlack.SetActive(false);
                    SetUIAni(m_step[(int)(IngameTutorialState.eStep2Defence)], "TutorialIngameDefense", false, 1f);
                    m_step[(int)(IngameTutorialState.eStep2Defence)].SetActive(false);
                    StopTalkEvent(true);

                    m_step[(int)(IngameTutorialState.eStep3Defence)].SetActive(true);
                    SetUIAni(m_step[(int)(IngameTutorialState.eStep3Defence)], "TutorialIngamePopup", true, 1f);
                    break;

            case 7:
                    // 튜토리얼 2번째페이지 완료
                    m_bIsNextButton = true;
                    Time.timeScale = 0.0001f;
                    m_bIsHitState = false;
                    m_bIsDefenceState = false;
                    m_bIsHPState = false;
                    SetUIAni(m_step[(int)(IngameTutorialState.eStep3Defence)], "TutorialIngamePopup", false, 1f);
                    m_step[(int)(IngameTutorialState.eStep3Defence)].SetActive(false);
                    m_backBlack.SetActive(true);

                    m_step[(int)(IngameTutorialState.eStep4Attack)].SetActive(true);
                    SetUIAni(m_step[(int)(IngameTutorialState.eStep4Attack)], "TutorialIngameAttack", true, 10000f);

                    PlayTalkEvent("TutorialGuy", Localization.instance.Get("Page07"), false, true, 7);
                    break;

            case 8:
                    // 공격 튜토리얼
                    Time.timeScale = 1f;
                    // The NPC is forced to defend. CheckHit stops counting on report 6, releases
                    // the AI and fills the player's fever. CheckHp then advances when the NPC's HP
                    // reaches 0 or below.
                    m_eIsHitedUser = InGameUser.NPC;
                    m_nCurHitCount = 0;
                    m_nMaxHitCount = cstPage8MaxHit;

                    m_bIsHitState = true;
                    m_bIsDefenceState = false;
                    m_bIsHPState = true;

                    m_backBlack.SetActive(false);
                    SetUIAni(m_step[(int)(IngameTutorialState.eStep4Attack)], "TutorialIngameAttack", false, 1f);
                    m_step[(int)(IngameTutorialState.eStep4Attack)].SetActive(false);
                    StopTalkEvent(false);

                    m_step[(int)(IngameTutorialState.eStep3Defence)].SetActive(true);
                    m_step[(int)(IngameTutorialState.eStep5Attack)].SetActive(true);
                    SetUIAni(m_step[(int)(IngameTutorialState.eStep5Attack)], "TutorialIngamePopup", true, 1f);

                    InGameSystem.Instance.SetForceAi(true, InGameUser.NPC, "Defense", "Defense", true);
                    break;

            case 9:
                    m_InGameTutorialSystem.IsInvincible = true;

                    // 튜토리얼 4번째 페이지 완료
                    Time.timeScale = 1f;

                    // With None, CheckHit counts the player's reports and the others' reports in
                    // separate counters. The first side to pass 10 runs case 10.
                    m_eIsHitedUser = InGameUser.None;
                    m_nCurHitCount = 0;
                    m_nCurHitCount2 = 0;
                    m_nMaxHitCount = cstPage9MaxHit;

                    m_bIsHitState = true;
                    m_bIsDefenceState = false;
                    m_bIsHPState = false;

                    SetUIAni(m_step[(int)(IngameTutorialState.eStep5Attack)], "TutorialIngamePopup", false, 1f);
                    m_step[(int)(IngameTutorialState.eStep5Attack)].SetActive(true);
                    break;

           case 10:
                    // 튜토리얼 스킬, 쳐서 파워 차지
                    m_InGameTutorialSystem.IsInvincible = true;

                    m_nCurHitCount = 0;
                    m_nMaxHitCount = cstPage10MaxHit;
                    m_eIsHitedUser = InGameUser.Player;
                    m_bIsHitState = true;
                    m_bIsDefenceState = false;
                    m_bIsHPState = false;
                    // Update keeps the NPC's fever full from here on. Five counted reports from a
                    // user other than the player run case 11.
                    m_bIsNpcFeverMode = true;

                    InGameSystem.Instance.SetFullFever(InGameUser.NPC);
                    break;

            case 11:
                    // 몬스터 처치 

                    // 튜토리얼 4번째 페이지 완료
                    m_bIsNextButton = true;

                    Time.timeScale = 0.0001f;

                    m_bIsHPState = false;
                    m_bIsHitState = false;
                    m_bIsDefenceState = false;

                    m_backBlack.SetActive(true);

                    PlayTalkEvent("TutorialGuy", Localization.instance.Get("Page11"), false, true, 11);

                    m_step[(int)(IngameTutorialState.eStep3Defence)].SetActive(false);
                    m_step[(int)(IngameTutorialState.eStep5Attack)].SetActive(false);

                    InGameSystem.Instance.NPCCharacter.CurrentHP = 0;                   // 강제로 보스몹 파괴
                    break;

           case 12:
                    // 스킬 2개 남음.

                    // 튜토리얼 4번째 페이지 완료
                    m_bIsNextButton = true;
                    Time.timeScale = 0.0001f;
                    m_TouchCollider.SetActive(true);
                    m_SkillCollider.SetActive(true);
                    
                    m_bIsHPState = false;
                    m_bIsHitState = false;
                    m_bIsDefenceState = false;

                    StopTalkEvent(false);
                    m_backBlack.SetActive(false);

                    m_step[(int)(IngameTutorialState.eStep6Skill)].SetActive(true);
                    SetArrowUIAni(m_step[(int)(IngameTutorialState.eStep6Skill)], true, 10000f);

                    m_step[(int)(IngameTutorialState.eStep3Defence)].SetActive(true);
                    m_step[(int)(IngameTutorialState.eStep5Attack)].SetActive(true);

                    
                    float[] currentCoolTime = InGameSystem.Instance.m_InGameUI.SkillPlayerCurrentCoolTime;
                    currentCoolTime[0] = 0.0f;
                    break;

            case 13:
                    // 스킬 사용
                    m_InGameTutorialSystem.IsInvincible = true;

                    //튜토리얼 이벤트 처리
                    m_TouchCollider.SetActive(false);
                    m_SkillCollider.SetActive(false);
                    
                    // 튜토리얼 4번째 페이지 완료
                    Time.timeScale = 1f;

                    m_bIsHPState = false;
                    m_bIsHitState = false;
                    m_bIsDefenceState = false;
                    m_backBlack.SetActive(false);

                    m_step[(int)(IngameTutorialState.eStep6Skill)].SetActive(true);
                    SetArrowUIAni(m_step[(int)(IngameTutorialState.eStep6Skill)], true, 1f);

                    // Lets OffDefaultSkillGuide advance to case 14 once.
                    m_bIsDefaultSkillGuide = true;
                    break;

            case 14:
                    m_step[(int)(IngameTutorialState.eStep6Skill)].SetActive(false);
                    // Ends the per-frame NPC fever refill that began in case 10.
                    m_bIsNpcFeverMode = false;
                    // The default guide ends here, and with it the hold on the NPC's last 2 HP.
                    m_InGameTutorialSystem.SetefaultTutorialGuide = false;
                    break;

            case 35:
                    Time.timeScale = 1f;
                    // Resumes play with the HP check on. Because m_bIsHitState is left as it was,
                    // CheckHp's 50% rule can advance from here.
                    m_bIsHPState = true;
                    m_backBlack.SetActive(false);

                    m_step[(int)(IngameTutorialState.eStep4Attack)].SetActive(false);
                    m_step[(int)(IngameTutorialState.eStep1Text)].SetActive(false);
                    m_step7Next.SetActive(false);

                    m_step[(int)(IngameTutorialState.eStep3Defence)].SetActive(true);
                    SetUIAni(m_step[(int)(IngameTutorialState.eStep3Defence)], "TutorialIngamePopup", false, 1f);

                    m_step[(int)(IngameTutorialState.eStep5Attack)].SetActive(true);
                    SetUIAni(m_step[(int)(IngameTutorialState.eStep5Attack)], "TutorialIngamePopup", false, 1f);

                    // The extra increment moves the stored page from 34 to 35. There is no case
                    // 36, so the next ProcessTutorial(GetCurrentPage() + 1) runs case 37.
                    SetCurrentPage(GetCurrentPage() + 1);
                    break;

            case 37:
                    // 캐릭터 체인지
                    m_bIsNextButton = true;
                    Time.timeScale = 0.0001f;

                    m_bIsHPState = false;
                    m_bIsHitState = false;
                    m_bIsDefenceState = false;

                    m_backBlack.SetActive(true);

                    PlayTalkEvent("TutorialGirl", Localization.instance.Get("Page37"), true, true, 37);

                    m_step[(int)(IngameTutorialState.eStep3Defence)].SetActive(false);
                    m_step[(int)(IngameTutorialState.eStep5Attack)].SetActive(false);

                    InGameSystem.Instance.m_InGameUI.m_PanelInGame.InitChangePlayerCoolTime(0);
                    break;

            case 38:
                    // 캐릭터 체인지 UI 스탭 나옴
                    m_bIsNextButton = true;

                    m_TouchCollider.SetActive(true);
                    m_CharChangeCollider.SetActive(true);

                    Time.timeScale = 0.0001f;

                    m_bIsHPState = false;
                    m_bIsHitState = false;
                    m_bIsDefenceState = false;

                    StopTalkEvent(true);
                    m_backBlack.SetActive(false);

                    m_step[(int)(IngameTutorialState.eStep8CharChange)].SetActive(true);
                    SetArrowUIAni(m_step[(int)(IngameTutorialState.eStep8CharChange)], true, 10000f);
                    break;

            case 39:
                    // 캐릭터 체인지
                    Time.timeScale = 1f;
                    m_backBlack.SetActive(false);

                    m_TouchCollider.SetActive(false);
                    m_CharChangeCollider.SetActive(false);

                    m_step[(int)(IngameTutorialState.eStep8CharChange)].SetActive(true);
                    SetArrowUIAni(m_step[(int)(IngameTutorialState.eStep8CharChange)], true, 1f);

                    m_step[(int)(IngameTutorialState.eStep3Defence)].SetActive(true);
                    SetUIAni(m_step[(int)(IngameTutorialState.eStep3Defence)], "TutorialIngamePopup", false, 1f);

                    m_step[(int)(IngameTutorialState.eStep5Attack)].SetActive(true);
                    SetUIAni(m_step[(int)(IngameTutorialState.eStep5Attack)], "TutorialIngamePopup", false, 1f);

                    if (null != m_InGameTutorialSystem)
                    {
                        m_InGameTutorialSystem.SetEnableCharChangeGuide = true;
                    }
                    break;

            case 58:
                    // CheckHit's None branch advances on the first report for any user other than
                    // None and clears the hit and HP states.
                    m_bIsHitState = true;
                    m_bIsHPState = false;
                    m_bIsDefenceState = false;
                    m_eIsHitedUser = InGameUser.None;
                    break;

            case 59:
                    // 친구 승급하기 완료
                    m_TouchCollider.SetActive(true);

                    m_bIsNextButton = true;
                    Time.timeScale = 0.0001f;

                    m_bIsHPState = false;
                    m_bIsHitState = false;
                    m_bIsDefenceState = false;

                    m_backBlack.SetActive(true);

                    // Shows no m_step7Next. ProcessTutorialNext finds the button for this page by
                    // the TutorialNext tag instead.
                    PlayTalkEvent("TutorialGirl", Localization.instance.Get("Page59"), false, false, 59);

                    m_TouchCollider.SetActive(true);

                    break;

            case 60:
                    // 친구 소환
                    m_TouchCollider.SetActive(true);
                    m_FriendCallCollider.SetActive(true);

                    m_bIsNextButton = true;
                    Time.timeScale = 0.0001f;
                    
                    
                    m_backBlack.SetActive(false);
                    StopTalkEvent(false);

                    // The arrow and the friend-call guide appear only when a friend is present.
                    // Otherwise only the collider and the freeze remain.
                    if (InGameSystem.Instance.IsFriend)
                    {
                        m_step[(int)(IngameTutorialState.eStep9FriendCall)].SetActive(true);
                        SetArrowUIAni(m_step[(int)(IngameTutorialState.eStep9FriendCall)], true, 10000f);

                        if (null != m_InGameTutorialSystem)
                        {
                            m_InGameTutorialSystem.SetEnableFriendCallGuide = true;
                        }
                    }
                    break;

            case 61:
                    // 친구 소환 아바타 출력
                    Time.timeScale = 1f;

                    m_TouchCollider.SetActive(false);
                    m_FriendCallCollider.SetActive(false);
                    
                    m_backBlack.SetActive(false);

                    if (InGameSystem.Instance.IsFriend)
                    {
                        m_step[(int)(IngameTutorialState.eStep9FriendCall)].SetActive(true);
                        SetArrowUIAni(m_step[(int)(IngameTutorialState.eStep9FriendCall)], true, 1f);
                    }
                    break;
        }
    }

    void ProcessTutorialNext()
    {
        // page is the value a tap would store. While case 5 waits (stored page 4), a tap on
        // m_step7Next gives page 5, and ProcessTutorial(5) runs case 6.
        int page = GetCurrentPage() + 1;

        GameObject btnTag = null;

        // 각 페이지별 특정 버튼을 눌렀을 때 튜토리얼을 다음 페이지로 넘길 것인지 결정
        if (page == 12)
        {
            // 버튼 이벤트를 캡쳐해서 해당 오브젝트에 했을경우 튜토리얼 진행
            btnTag = GameObject.FindWithTag("TutorialEvent");
            if (btnTag != null && MuhanDefine.Define.Instance.IntersectButtonWithTouch(m_Uicamera2d, btnTag))
            {
                ProcessTutorial(page);
                // Runs after case 13 has restored time scale 1 and set m_bIsDefaultSkillGuide, so
                // the skill is used in that state.
                InGameSystem.Instance.m_InGameUI.m_PanelInGame.UseSkill(0 /* HERO_INDEX.PLAYER */);
            }
            else
            {
                btnTag = GameObject.FindWithTag("TutorialNext");
                if (btnTag != null && MuhanDefine.Define.Instance.IntersectButtonWithTouch(m_Uicamera2d, btnTag))
                {
                    ProcessTutorial(page);
                }
            }
        }
        else if (page == 38)
        {
            // 버튼 이벤트를 캡쳐해서 해당 오브젝트에 했을경우 튜토리얼 진행
            btnTag = GameObject.FindWithTag("TutorialEvent");
            if (btnTag != null && MuhanDefine.Define.Instance.IntersectButtonWithTouch(m_Uicamera2d, btnTag))
            {
                ProcessTutorial(page);
                // Runs after case 39 has restored time scale 1 and set the char change guide flag.
                InGameSystem.Instance.m_InGameUI.m_PanelInGame.ChangeCharacter(1/* HERO_INDEX.GIRLSKILL */);
            }
            else
            {
                btnTag = GameObject.FindWithTag("TutorialNext");
                if (btnTag != null && MuhanDefine.Define.Instance.IntersectButtonWithTouch(m_Uicamera2d, btnTag))
                {
                    ProcessTutorial(page);
                }
            }
        }
        else if (page == 60)
        {
			// 버튼 이벤트를 캡쳐해서 해당 오브젝트에 했을경우 튜토리얼 진행
			btnTag = GameObject.FindWithTag("TutorialEvent");
			if (btnTag != null && MuhanDefine.Define.Instance.IntersectButtonWithTouch(m_Uicamera2d, btnTag))
			{    
				ProcessTutorial(page);
				if(InGameSystem.Instance.IsFriend)
                {
                    // The friend is called only when one exists. The tutorial advances either way.
                    InGameSystem.Instance.m_InGameUI.m_PanelInGame.FriendCall(3);
                }
			}
			else
			{
				btnTag = GameObject.FindWithTag("TutorialNext");
				if (btnTag != null && MuhanDefine.Define.Instance.IntersectButtonWithTouch(m_Uicamera2d, btnTag))
				{
					ProcessTutorial(page);
				}
			}
        }
        else
        {
            // 다음 버튼을 클릭했을 경우 다음 페이지로 넘김
            switch (page)
            {
                case 5: btnTag = m_step7Next; break;
                case 7: btnTag = m_step7Next; break;
                case 11: btnTag = m_step7Next; break;
                case 37: btnTag = m_step7Next; break;
                case 59:
                    btnTag = GameObject.FindWithTag("TutorialNext");
                    break;
            }
            // Pages not listed leave btnTag null, so no tap advances them.
            if (btnTag != null && MuhanDefine.Define.Instance.IntersectButtonWithTouch(m_Uicamera2d, btnTag))
            {
                ProcessTutorial(page);
            }
        }
    }

    public void CheckHit(InGameUser eUser)
    {
        // 히트한 녀석이 엔피시, 유저인가

        if (eUser == m_eIsHitedUser)
        {
            return;
        }

        // Outside hit phases, and after a page has reached its limit, reports are dropped until a
        // later case turns counting on again.
        if (false == m_bIsHitState)
        {
            return;
        }

        // Pages 9 and 58 set the target user to None and are handled here. Any other page with
        // None ignores reports.
        if (m_eIsHitedUser == InGameUser.None)
        {
            if (m_CurPage + 1 == 9)
            {
                // (p:9 페이지) 둘중에 한명이 최대 횟수를 넘게 쳤는지 체크
                if (eUser == InGameUser.Player)
                {
                    // With a limit of 10, the 11th player report is the first where 11 > 10, and
                    // it runs case 10.
                    m_nCurHitCount++;
                    if (m_nCurHitCount > m_nMaxHitCount)
                    {
                        m_bIsHitState = false;
                        ProcessTutorial(GetCurrentPage() + 1);
                    }
                }
                else
                {
                    m_nCurHitCount2++;
                    if (m_nCurHitCount2 > m_nMaxHitCount)
                    {
                        m_bIsHitState = false;
                        ProcessTutorial(GetCurrentPage() + 1);
                    }
                }
            }
            else if (m_CurPage + 1 == 58)
            {
                // Page 58 advances on its first qualifying report.
                m_bIsHPState = false;
                m_bIsHitState = false;
                ProcessTutorial(GetCurrentPage() + 1);
            }
            return;
        }


        // Page 8 never advances here. After the 6th report it stops counting, and CheckHp moves
        // the page on.
        if (m_CurPage + 1 == 8)
        {
            // 튜토리얼2. [공격당하고있는것을 확인하는 튜토리얼] 에서 몬스터가 5회 공격만 가하고 넘어간다                
            m_nCurHitCount++;

            if (m_nCurHitCount > m_nMaxHitCount)
            {
                m_bIsHitState = false;
                InGameSystem.Instance.SetForceAi(false, InGameUser.NPC, string.Empty, string.Empty, false);
                
                InGameSystem.Instance.SetFullFever(InGameUser.Player);
            }

            return;
        }

        if (m_bIsDefenceState)
        {
            // 디펜스 중이 아니면 리턴, 중이면 히트수 +
            Animator animator = InGameSystem.Instance.PlayerCharacter.GetAnimator;
            // Skips reports that arrive while the player is not defending.
            if (!animator.GetCurrentAnimatorStateInfo(0).IsTag("Defense"))
            {
                return;
            }
        }

        m_nCurHitCount++;
        // For the limit of 3, reports 1 and 2 only count and report 3 advances.
        if (m_nCurHitCount >= m_nMaxHitCount)
        {
            m_bIsHitState = false;
            ProcessTutorial(GetCurrentPage() + 1);
        }
    }

    public void CheckHp(InGameUser eUser, int nHP, int nMax)
    {
        if (eUser != m_eIsHitedUser)
        {
            return;
        }
        
        if (false == m_bIsHPState)
        {
            return;
        }

        // 보스 HP 감소 여부 체크
        if (m_CurPage + 1 == 8)
        {
            // 튜토리얼2. [공격당하고있는것을 확인하는 튜토리얼] 에서 보스 HP가 0이 되면 넘어간다
            if (eUser == InGameUser.NPC && nHP <= 0)
            {
                // The forced NPC AI is released again here before moving on to case 9.
                InGameSystem.Instance.SetForceAi(false, InGameUser.NPC, string.Empty, string.Empty, false);
                ProcessTutorial(GetCurrentPage() + 1);
            }
            return;
        }

        // HP 40 of 100 gives 40%, which is below 50, so the page advances. With nMax 0 the float
        // division gives infinity or NaN, so it advances only if nHP is negative.
        float fPercent = (float)nHP / (float)nMax * 100.0f;
        if (fPercent < 50.0f)
        {
            m_bIsHitState = false;
            ProcessTutorial(GetCurrentPage() + 1);            
        }
    }

    public void SetActiveSkillGuide(bool bIsActive)
    {
        // Acts only when the requested state differs, so repeated calls do not restart the arrow
        // animation.
        if (bIsActive != m_step[(int)IngameTutorialState.eStep6Skill].activeSelf)
        {
            m_step[(int)IngameTutorialState.eStep6Skill].SetActive(bIsActive);
            SetArrowUIAni(m_step[(int)IngameTutorialState.eStep6Skill], bIsActive, 1f);
        }
    }

    public void SetActiveCharChangeGuide(bool bIsActive)
    {
        // Uses the same change-only toggle as the skill guide.
        if (bIsActive != m_step[(int)IngameTutorialState.eStep8CharChange].activeSelf)
        {
            m_step[(int)IngameTutorialState.eStep8CharChange].SetActive(bIsActive);
            SetArrowUIAni(m_step[(int)IngameTutorialState.eStep8CharChange], bIsActive, 1f);
        }
    }

    public void SetActiveFriendCall(bool bIsActive)
    {
        if (bIsActive != m_step[(int)IngameTutorialState.eStep9FriendCall].activeSelf)
        {
            m_step[(int)IngameTutorialState.eStep9FriendCall].SetActive(bIsActive);
            SetArrowUIAni(m_step[(int)IngameTutorialState.eStep9FriendCall], bIsActive, 1f);
        }
    }

    //스킬 사용 후 바로 다음페이지로 넘어가는것을 방지하는 함수
    public void OffDefaultSkillGuide()
    {
        // The flag is cleared before advancing, so a second call does nothing until case 13 sets
        // it again.
        if ( m_bIsDefaultSkillGuide )
        {
            m_bIsDefaultSkillGuide = false;

            ProcessTutorial(GetCurrentPage() + 1);
        }
    }

    public void SetUIAni(GameObject pObj, string strAniName, bool bPlay, float fPlayTime = 10000.0f)
    {
        // fPlayTime is applied as the speed of every state in the component, not only the named
        // clip. An object without an Animation component is left alone.
        Animation pAnimation = pObj.GetComponent<Animation>();
        if(null != pAnimation)
        {
            if(bPlay)
            {
                foreach (AnimationState pState in pAnimation)
                {
                    pState.speed = fPlayTime;
                }

                // Stopping first makes a clip that is already running start again from the
                // beginning.
                pAnimation.Stop(strAniName);
                pAnimation.Play(strAniName);
            }
            else
            {
                foreach (AnimationState pState in pAnimation)
                {
                    pState.speed = fPlayTime;
                }

                pAnimation.Stop(strAniName);
            }
        }
    }

    public void SetArrowUIAni(GameObject pObj, bool bPlay, float fPlayTime = 10000.0f)
    {
        // Both the Arrow and Area children must exist; otherwise FindChild returns null and
        // reading gameObject throws.
        GameObject Arrow = pObj.transform.FindChild("Arrow").gameObject;
        SetUIAni(Arrow, "CharacterLevelUp_TutorialArrow1", bPlay, fPlayTime);

        GameObject Area = pObj.transform.FindChild("Area").gameObject;
        SetUIAni(Area, "Team_TutorialGlow", bPlay, fPlayTime);
    }
}
