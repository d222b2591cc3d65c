/*
 * Runs one fight between the player's character and an NPC, or a stress object in one mode, as a
 * scene-wide singleton that other components reach through Instance. Awake publishes the instance,
 * sets the state to Ready and picks a mode-specific InGameRule from StartGameInfo.GameType.
 * Readiness, speech, KO results and round steps are handed to that rule, including the animation
 * events subscribed in OnEnable. Hits arrive through Judgment and SkillJudgment, which check the
 * game state and animator tags, apply damage, fill both fever gauges and start blow and camera
 * effects. PlaySkill sets the state to Skill and loads the single shared m_sSkillInfo, adjusted by
 * rune level, which later callbacks and SkillAttackEnd read back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SytaLin;
using MuhanDefine;

public class InGameSystem : MonoBehaviour
{
    /// <summary>
    /// Assigned in SetCommonData during Awake, so Instance returns null until some InGameSystem has
    /// awakened; a later InGameSystem's Awake overwrites it, and this class never sets it back to
    /// null.
    /// </summary>
    protected	static	InGameSystem	m_instance	=	null;

	public	PlayerControl	m_PlayerControl;
	public	CharacterManager	m_CharacterManager;
	public	InGameUI	        m_InGameUI;
    /// <summary>
    /// Passed to Define.SubmitScreenRatio once, during Awake.
    /// </summary>
    public Camera[] m_cameras;
    public CameraShake  m_CameraShake;
    public InGameShake m_DummyShake;
    public CameraAniamtion m_CameraAnimation;
    public CommonSkill m_CommonPlayerSkill;
    public CommonSkill m_CommonNPCSkill;
    public ObjectSkillEffectManager m_ObjectSkillEffect;

    public string m_strDummyPlayerCode;

    public string[] m_arrStrDummyNPCCode;
   
    /// <summary>
    /// Changed by Set_isCounterAttack and read by MSG_SKILL_CAMERA_MOVE_EVENT. While it is true,
    /// that event resets the camera and clears the background fade instead of playing the skill
    /// speech and voice.
    /// </summary>
    private bool    m_isCounterAttack;

    /// <summary>
    /// When true, PlaySkill skips the caster's own skill list and always plays m_strTestSkillID on
    /// the player's animator, whichever side asked for the skill.
    /// </summary>
    public bool m_bTestAnimation = false;

    public EGAME_TYPE m_eTestGameType;

    /// <summary>
    /// Used as a key into StaticData's skill dictionary in test mode, so it must exist there or the
    /// lookup throws KeyNotFoundException.
    /// </summary>
    public int m_strTestSkillID = 1001303;
    public string m_strTestSkillSpeech = "Char_speech_0291";

    public string m_stressObjectName = "CAR";

    /// <summary>
    /// Switched on in Start and faded out by Update, 0.02 alpha per frame, then deactivated once it
    /// reaches zero.
    /// </summary>
    public UISprite     m_fadeAlpha;

    /// <summary>
    /// Starts as None and becomes Ready in Awake. Play, Skill, KO, KO_FEVER and Change_Character
    /// are the states that gate hits, skills and IsAction.
    /// </summary>
    private InGameState m_GameState = InGameState.None;

    /// <summary>
    /// Grows only while the rule reports both ready and next-round-started. Each frame the total is
    /// handed to the rule's CheckPlayTime. SetPlayTime replaces it outright.
    /// </summary>
    private float       m_PlayTime;

    /// <summary>
    /// The skill being cast now. PlaySkill reloads it on every cast and ApplySkillLevel then raises
    /// its values. SkillJudgment, the camera-move event, SkillFixedDamage and the HP-damage checks
    /// all read whatever was loaded last.
    /// </summary>
    MuhanDefine.iSkillInfo  m_sSkillInfo = new MuhanDefine.iSkillInfo();

    /// <summary>
    /// Side that started the most recent skill. The speech, sacrifice and background handlers use
    /// it to decide which character to act on.
    /// </summary>
    private InGameUser  m_ePlaySkillUser = InGameUser.None;

    /// <summary>
    /// Fever gauges run from 0 to 1. SkillFeverCharge and SkillFeverSteal clamp them, but
    /// ApplyFeverMode adds without a cap, so a value above 1 stays until ResetFeverMode sets it
    /// back to zero.
    /// </summary>
    private float       m_fFeverPlayerValue;
    private float       m_fFeverNPCValue;
    /// <summary>
    /// Seconds since that side last attacked while in fever mode. ApplyFeverMode zeroes it on each
    /// such attack, and FeverTimeCheck ends fever once it reaches 1.5.
    /// </summary>
    private float       m_fFeverPlayerTime;
    private float       m_fFeverNPCTime;

    /// <summary>
    /// Seconds spent in KO or KO_FEVER during PvP or ranking-arena fights. Reaching 15 forces the
    /// finish animation.
    /// </summary>
    private float m_fPvPBattleKOTimeCheck;

    private iCharacterInfo[]    m_DummyPlayerInfo;
    private iCharacterInfo[]    m_DummyNPCInfo;

    /// <summary>
    /// Set from outside through the PlayerCharacter and NPCCharacter properties. CharacterLoad
    /// swaps in a fresh NPC for infinity rounds.
    /// </summary>
    private Character   m_PlayerCharacter;
    private Character   m_NPCCharacter;

    /// <summary>
    /// Chosen in SetMode. A game type that SetMode does not list leaves it null, and Start's
    /// SetRuleSound would then throw.
    /// </summary>
    private InGameRule m_InGameRule;

    /// <summary>
    /// Created only in the InfinityPvEBattle branch of SetMode. In every other mode the add, clear
    /// and get members below work on null.
    /// </summary>
    private List<RoundInfo> m_listRoundInfo;

    private bool        m_bFeverPlayerMode;
    private bool        m_bFeverNPCMode;
    /// <summary>
    /// These flags make sure the fever voice plays once per gauge fill for each side. Only
    /// ResetFeverMode clears them.
    /// </summary>
    private bool        m_bFeverPlayerVoiceSound;
    private bool        m_bFeverNPCVoiceSound;

    private bool        m_bKO;
    private bool        m_bNextCharacter;
    private bool        m_bUserFinish;
    private bool        m_bGameFinish;

    private bool        m_isFriend;

    private bool m_bPauese;
    /// <summary>
    /// While true, PvPBattleKOTimeCheck returns at once, so the 15-second KO timer is paused.
    /// ReSetPvPBattleKOTime clears it.
    /// </summary>
    private bool m_bPvPBattleKOTimeCheck;
   

    /// <summary>
    /// Slot index of the last skill PlaySkill accepted. SkillJudgment and the max-HP, current-HP
    /// and guard checks use it to find the rune id of that slot.
    /// </summary>
    private int         m_iSkillIndex;
    private int         m_iNPCCount;
    private int         m_RevivalCount;
    /// <summary>
    /// Unity's int Random.Range excludes its upper bound, so this is 0, 1, 2 or 3.
    /// </summary>
    private int         m_NPCAIType;
    private int         m_InfinityRound;

    /// <summary>
    /// Clips are loaded from the asset bundle the first time they are needed and reused after that.
    /// The only exception is m_Audio_SkillSpeech, which is reloaded for each skill voice.
    /// </summary>
    private AudioClip   m_Audio_FeverIn;
    private AudioClip   m_Audio_FeverInVoice;
    private AudioClip   m_Audio_SkillSpeech;
    private AudioClip   m_Audio_Finish_Effect;

    /// <summary>
    /// SetCommonData runs first so the instance and Ready state exist before SetMode creates the
    /// rule that other objects' Start methods may query.
    /// </summary>
    void Awake()
    {
        SetCommonData();


        SetMode();
    }

    /// <summary>
    /// Runs after every Awake, so m_InGameRule is already set for SetRuleSound. SetCommonSkill
    /// tells each CommonSkill component which side it serves.
    /// </summary>
    void Start()
    {
        m_fadeAlpha.gameObject.SetActive(true);
        SetCommonSkill();
        SetRuleSound();
    }

    /// <summary>
    /// The events are static, so every handler added here is removed again in OnDisable. Otherwise
    /// a disabled or destroyed system would still be called. ReadyEndEvent and MSG_READY_EVENT both
    /// lead to MSG_READY.
    /// </summary>
    void OnEnable()
    {
        InGameAnimationEvent.ReadyEndEvent += MSG_READY;
        InGameAnimationEvent.MSG_GO_EVENT += MSG_GO_EVENT;

		InGameAnimationEvent.KOEndEvent += KOEnd;
		InGameAnimationEvent.MSG_SKILL_SPPECH_EVENT += MSG_SKILL_SPPECH_END;

        InGameAnimationEvent.MSG_FINISH_EVENT += MSG_FINISH_EVENT;
        InGameAnimationEvent.MSG_INTRO_EVENT += MSG_INTRO_EVENT;

		InGameAnimationEvent.MSG_UI_INTRO_EVENT += MSG_UI_INTRO_EVENT;	
		InGameAnimationEvent.MSG_READY_EVENT += MSG_READY;
		InGameAnimationEvent.MSG_SPEECH_EVENT += MSG_SPEECH;
        InGameAnimationEvent.MSG_SKILL_CAMERA_MOVE_EVENT += MSG_SKILL_CAMERA_MOVE_EVENT;
		InGameAnimationEvent.MSG_NEXTROUND_EVENT += MSG_NEXT_ROUND_EVENT;
		InGameAnimationEvent.MSG_STAGE_INTRO_EVENT += MSG_STAGE_INTRO_EVENT;
		InGameAnimationEvent.MSG_NOTICE_BOSS_EVENT += MSG_NOTICE_BOSS_EVENT;
		InGameAnimationEvent.MSG_VS_INFO_EVENT += MSG_VS_INFO_EVENT;
		InGameAnimationEvent.MSG_NEXTROUND_GO_EVENT += MSG_NEXTROUND_GO_EVENT;
    }

    void OnDisable()
    {
        InGameAnimationEvent.ReadyEndEvent -= MSG_READY;
        InGameAnimationEvent.MSG_GO_EVENT -= MSG_GO_EVENT;

		InGameAnimationEvent.KOEndEvent -= KOEnd;
		InGameAnimationEvent.MSG_SKILL_SPPECH_EVENT -= MSG_SKILL_SPPECH_END;
		
		InGameAnimationEvent.MSG_FINISH_EVENT -= MSG_FINISH_EVENT;
        InGameAnimationEvent.MSG_INTRO_EVENT -= MSG_INTRO_EVENT;
		
		InGameAnimationEvent.MSG_UI_INTRO_EVENT -= MSG_UI_INTRO_EVENT;
		InGameAnimationEvent.MSG_READY_EVENT -= MSG_READY;
		InGameAnimationEvent.MSG_SPEECH_EVENT -= MSG_SPEECH;
		InGameAnimationEvent.MSG_SKILL_CAMERA_MOVE_EVENT -= MSG_SKILL_CAMERA_MOVE_EVENT;
		InGameAnimationEvent.MSG_NEXTROUND_EVENT -= MSG_NEXT_ROUND_EVENT;
		InGameAnimationEvent.MSG_STAGE_INTRO_EVENT -= MSG_STAGE_INTRO_EVENT;
		InGameAnimationEvent.MSG_NOTICE_BOSS_EVENT -= MSG_NOTICE_BOSS_EVENT;
		InGameAnimationEvent.MSG_VS_INFO_EVENT -= MSG_VS_INFO_EVENT;
		InGameAnimationEvent.MSG_NEXTROUND_GO_EVENT -= MSG_NEXTROUND_GO_EVENT;

    }

    public void Set_isCounterAttack(bool isCounter)
    {
        m_isCounterAttack = isCounter;
    }
    /// <summary>
    /// Stops the background audio, rolls the NPC AI type, publishes the singleton, sets the Ready
    /// state and hands the cameras to Define for screen-ratio setup.
    /// </summary>
    void SetCommonData()
    {
        AudioManager.Instance.StopBGA();

        SetAIType();

        m_instance = this;

        m_GameState = InGameState.Ready;

        Define.Instance.SubmitScreenRatio(m_cameras);
    }
    void SetAIType()
    {
        m_NPCAIType = UnityEngine.Random.Range(0, 4);
    }
    /// <summary>
    /// Story and special modes share one rule class, and a friend is counted only when the friend's
    /// CharID is above zero. Modes that do not set m_isFriend keep its default of false.
    /// </summary>
    void SetMode()
    {
        switch (StartGameInfo.GameType)
        {
            case EGAME_TYPE.eGameType_StoryMode:
            case EGAME_TYPE.eGameType_SpecialMode:
                m_InGameRule = new ModeSystem.StoryModeSystem();
                m_isFriend = StartGameInfo.FriendChar.CharID > 0 ? true : false;
                break;

            case EGAME_TYPE.eGameType_PvPBattle:
                m_InGameRule = new ModeSystem.PvPModeSystem();
                break;

            case EGAME_TYPE.eGameType_BreakDownStressForNPC:
                m_InGameRule = new ModeSystem.NpcMatchlessModeSystem();
                break;

            case EGAME_TYPE.eGameType_BreakDownStressForObject:
                // localPosition returns a Vector3 struct, so it is read, changed on x and written
                // back as a whole.
                Vector3 vec = m_CameraAnimation.transform.localPosition;
                vec.x = 0.7f;
                m_CameraAnimation.transform.localPosition = vec;

                m_InGameRule = new ModeSystem.ObjectMatchlessModeSystem();
                break;

            case EGAME_TYPE.eGameType_PenetrateBuilding:
                m_InGameRule = new ModeSystem.BuildingModeSystem();
                m_isFriend = false;
                break;

            case EGAME_TYPE.eGameType_RankingArena:
                m_InGameRule = new ModeSystem.NewPvPModeSystem();
                break;

            case EGAME_TYPE.eGameType_InfinityPvEBattle:
                m_InGameRule = new ModeSystem.InfinityPvEBattleModeSystem();
                m_isFriend = false;
                // Infinity battles continue from the round count kept in the login data instead of
                // starting at zero.
                m_InfinityRound = iLogin.Inst.InfinityPvEInGameRoundContinued;
                m_listRoundInfo = new List<RoundInfo>();
                break;
        }
    }
    void SetCommonSkill()
    {
        m_CommonPlayerSkill.SetUserData(InGameUser.Player);
        m_CommonNPCSkill.SetUserData(InGameUser.NPC);
    }

    void SetRuleSound()
    {
        m_InGameRule.SetSound();
    }

    public void SetPlayTime(float fTime)
    {
        m_PlayTime = fTime;
    }

	/// <summary>
	/// Clears and re-arms the PvP KO timer, then undoes the skill presentation of the last caster.
	/// It resets the camera, stops that character's skill background and restores the scene
	/// background over 0.5 seconds.
	/// </summary>
	public void ReSetPvPBattleKOTime()
	{
		m_bPvPBattleKOTimeCheck = false;
        m_fPvPBattleKOTimeCheck = 0.0f;

        m_CameraAnimation.ResetCamera();
        // Goes through Instance rather than this; with a single system in the scene both refer to
        // the same object.
        Character TargetChar = (Instance.PlaySkilUser == InGameUser.Player) ? Instance.PlayerCharacter : Instance.NPCCharacter;
        TargetChar.CharacterEffect.PlaySkillBackground(false);
        Instance.m_InGameUI.SetBackgroundSkill(true, 0.5f);
	}

    #region AnimationEvent

	/// <summary>
	/// The KO animation's end event leads to the rule's half-time result. The finish event below
	/// leads to the full Result.
	/// </summary>
	void KOEnd(bool bOn)
	{
		m_InGameRule.Half_Result();
	}

	/// <summary>
	/// Stops the speech bubble of whichever side cast the last skill.
	/// </summary>
	void MSG_SKILL_SPPECH_END(bool bOn)
	{
		m_InGameUI.StopSkillSpeech(m_ePlaySkillUser);

	}
    void MSG_FINISH_EVENT(bool bOn)
    {
        InGameRule.Result();
    }

    void MSG_INTRO_EVENT(bool bOn)
    {
        InGameRule.MSG_INTRO_EVENT();
    }

    /// <summary>
    /// Stays subscribed but does nothing; the UI intro event has no effect here.
    /// </summary>
    void MSG_UI_INTRO_EVENT(bool bOn)
    {
        
    }

	void MSG_READY(bool bOn)
	{
		InGameRule.MSG_READY();
	}

	void MSG_SPEECH(bool bOn)
	{
		InGameRule.MSG_SPEECH();
	}
	void MSG_GO_EVENT(bool bOn)
	{
		m_InGameUI.PlayGoAudio();
	}
	/// <summary>
	/// Fired from the skill animation when its camera move starts. Outside a counter attack it
	/// shows the caster's skill speech and plays the voice. A skill whose second attribute is Dead
	/// also makes the caster play its sacrifice animation.
	/// </summary>
	void MSG_SKILL_CAMERA_MOVE_EVENT(bool bOn)
	{
        if (!m_isCounterAttack)
        {
            m_InGameUI.PlaySkillSpeech(m_sSkillInfo.SpeechKey, m_ePlaySkillUser);  //스킬 대사   
            if (m_sSkillInfo.AttributeType2 == (int)ESKILL_ATTR_TYPE.eSkillAttrType_Dead)
            {
                if (m_ePlaySkillUser == InGameUser.Player)
                {
                    m_PlayerCharacter.PlayAttackerSacrifice();
                }
                else
                {
                    NPCCharacter.PlayAttackerSacrifice();
                }
            }
            Character TempCharacter = (m_ePlaySkillUser == InGameUser.Player) ? m_PlayerCharacter : NPCCharacter;

            iSkillSound SoundData = TempCharacter.GetCharacterSkillSound(m_sSkillInfo.ID);
            // The voice clip is loaded and played only when the skill's sound data has a voice
            // string.
            if (SoundData.strAtkVoice != null)   // 스킬 음성
            {
                InGameAudioManager.Instance.LoadAudioClipFromAssetBundle(SoundData.AtkVoice, INGAMEAUDIO_TYPE.EFFECT, out m_Audio_SkillSpeech);
                AudioManager.Instance.PlayAudioClip(m_Audio_SkillSpeech, false, true, SoundData.voiceVolume);
            }
        }
        else
        {
            // Counter-attack path: no speech, the camera returns to its rest position and the
            // background fade color is set fully transparent.
            m_isCounterAttack = true;
            m_CameraAnimation.ResetCamera();
            m_InGameUI.SetBackgroundFadeColor(new Color(0.0f, 0.0f, 0.0f, 0.0f));
        }
	}
		
	void MSG_NEXT_ROUND_EVENT(bool bOn)
	{
		m_InGameUI.StopNocticeRound();
	}
	void MSG_STAGE_INTRO_EVENT(string msg)
	{	
		m_InGameUI.PlayIntro();
	}
	void MSG_NOTICE_BOSS_EVENT(string msg)
	{
		InGameRule.MSG_NOTICE_BOSS_EVENT();
	}
	/// <summary>
	/// The VS-info animation event reuses the intro path, so the rule's MSG_INTRO_EVENT runs for
	/// both.
	/// </summary>
	void MSG_VS_INFO_EVENT(string msg)
	{
		MSG_INTRO_EVENT( true);
	}
	void MSG_NEXTROUND_GO_EVENT(string msg)
	{
		InGameRule.MSG_NEXTROUND_GO_EVENT();
	}
    #endregion
    #region Update
    /// <summary>
    /// Clears AutoFadeLevel's async-loading flag during the first GUI pass after the scene starts.
    /// </summary>
    void OnGUI()
    {
        if (AutoFadeLevel._StartAsyncLoading)
        {
            AutoFadeLevel._StartAsyncLoading = false;
        }
    }
    /// <summary>
    /// The fade waits until AutoFadeLevel has finished its own fade. At 0.02 per frame a full alpha
    /// of 1 clears in 50 frames, about 0.83 seconds at 60 fps.
    /// </summary>
    void Update()
    {
        if (m_fadeAlpha.alpha > 0.0f && !AutoFadeLevel.Instance.m_Fading)
        {
            m_fadeAlpha.alpha -= 0.02f;

            if (m_fadeAlpha.alpha <= 0.0f)
            {
                m_fadeAlpha.alpha = 0.0f;
                m_fadeAlpha.gameObject.SetActive(false);
            }
        }

        // Play time and the rule's time check advance only during live rounds, not during intros
        // or between rounds.
        if(IsReady && IsNextRoundStart)
        {
            m_PlayTime += Time.deltaTime;

            //PlayTime Check
           m_InGameRule.CheckPlayTime(m_PlayTime);
        }

        FeverTimeCheck();
        PvPBattleKOTimeCheck();
    }

	/// <summary>
	/// Applies only to PvPBattle and RankingArena. Example: if a KO state lasts 15 seconds, about
	/// 900 frames at 60 fps, PlayAniFinish is called and the counter restarts at zero. It would
	/// fire again 15 seconds later if the state has not changed and the pause flag stays false.
	/// Leaving the KO state does not clear the counter; ReSetPvPBattleKOTime does.
	/// </summary>
	void PvPBattleKOTimeCheck()
	{
        if (StartGameInfo.GameType == EGAME_TYPE.eGameType_PvPBattle || StartGameInfo.GameType == EGAME_TYPE.eGameType_RankingArena)
        {
			if (m_bPvPBattleKOTimeCheck)
			{
				return;
			}
			
			if (m_GameState == InGameState.KO || m_GameState == InGameState.KO_FEVER)
			{

                m_fPvPBattleKOTimeCheck += Time.deltaTime;

                if (m_fPvPBattleKOTimeCheck >= 15.0f)
                {
                    m_fPvPBattleKOTimeCheck = 0.0f;
                    PlayAniFinish();

                }
            }
        }
    }
    /// <summary>
    /// Each side's fever ends 1.5 seconds after its last attack while in fever, because
    /// ApplyFeverMode zeroes the timer on every such attack.
    /// </summary>
    void FeverTimeCheck()
    {
        if (m_bFeverPlayerMode)
        {
            m_fFeverPlayerTime += Time.deltaTime;

            if (m_fFeverPlayerTime >= 1.5f)
                ResetFeverMode(InGameUser.Player);
        }

        if (m_bFeverNPCMode)
        {
            m_fFeverNPCTime += Time.deltaTime;

            if (m_fFeverNPCTime >= 1.5f)
                ResetFeverMode(InGameUser.NPC);
        }
    }
    #endregion

    /// <summary>
    /// Ends fever for one side. It clears the mode and voice flags, empties the gauge and timer,
    /// stops the hand-burn effect and refreshes the UI. For the NPC it also hides the tutorial
    /// skill guide that ApplyFeverMode shows when NPC fever begins. The gauge indicator is set to
    /// None in every case.
    /// </summary>
    public void ResetFeverMode(InGameUser isUser)
    {
        if (isUser == InGameUser.Player)
        {
            m_bFeverPlayerMode = false;
            m_bFeverPlayerVoiceSound = false;

            m_fFeverPlayerTime = 0.0f;
            m_fFeverPlayerValue = 0.0f;

            m_InGameUI.PlayFeverMode(m_bFeverPlayerMode, isUser);
            m_PlayerCharacter.PlayFeverHandBurn(false);
            m_InGameUI.FeverModeUpdate();
        }
        else
        {
			InGameTutorialSystem.Instance.SetActiveSkillGuide(false);

            m_bFeverNPCMode = false;
            m_bFeverNPCVoiceSound = false;

            m_fFeverNPCTime = 0.0f;
            m_fFeverNPCValue = 0.0f;

            m_InGameUI.PlayFeverMode(m_bFeverNPCMode, isUser);
            NPCCharacter.PlayFeverHandBurn(false);
            m_InGameUI.FeverModeUpdate();
        }

        m_InGameUI.PlayFeverIndicateAnimation(FeverGuage.None, isUser);
    }

    void SetDummyCharacterInfo()
    {

    }

    public void PlayAppearanceSpeech(InGameUser isUser)
    {
        m_InGameRule.PlayAppearanceSpeech(isUser);
    }

    public void NextCharacter()
    {
        m_PlayerControl.NextCharacter();
    }
    /// <summary>
    /// Only fills the gauge. The fever mode flag turns on the next time ApplyFeverMode runs for an
    /// attack by that side, and the gauge UI is not refreshed here.
    /// </summary>
    public void SetFullFever(InGameUser isUser)
    {
        if (isUser == InGameUser.Player)
            m_fFeverPlayerValue = 1.0f;
        else
            m_fFeverNPCValue = 1.0f;
    }
    /// <summary>
    /// Adds fAddValue to the caster's gauge, clamped at 1, and plays the charge effect toward that
    /// side's gauge. It does not turn fever mode on by itself.
    /// </summary>
    public void SkillFeverCharge(InGameUser isUser, float fAddValue)
    {
        if (isUser == InGameUser.Player)
        {
            m_fFeverPlayerValue += fAddValue;

            if (m_fFeverPlayerValue > 1.0f)
                m_fFeverPlayerValue = 1.0f;

            Transform FeverGuageTransform = Instance.m_InGameUI.m_PanelInGame.m_tfFeverPlayer;
            Instance.PlayerCharacter.CharacterEffect.PlaySkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_FeverCharge, FeverGuageTransform);
        }
        else
        {
            m_fFeverNPCValue += fAddValue;

            if (m_fFeverNPCValue > 1.0f)
                m_fFeverNPCValue = 1.0f;

            Transform FeverGuageTransform = Instance.m_InGameUI.m_PanelInGame.m_tfFeverEnemy;
            Instance.NPCCharacter.CharacterEffect.PlaySkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_FeverCharge, FeverGuageTransform);
        }

        m_InGameUI.FeverModeUpdate();
    }

    /// <summary>
    /// Deals AttributeValue2 of the current skill as fixed damage to the opponent of isUser.
    /// </summary>
    public void SkillFixedDamage(InGameUser isUser)
    {
        int damage = SkillInfo.AttributeValue2;

        if (isUser == InGameUser.Player)
        {
            NPCCharacter.PlayFixedDamage(damage);
        }
        else
        {
            PlayerCharacter.PlayFixedDamage(damage);
        }
    }

    /// <summary>
    /// Takes fAddValue from the opponent's gauge, clamped at 0, then gives the caster the full
    /// fAddValue through SkillFeverCharge whatever the opponent actually had. Example: stealing 0.3
    /// from an NPC gauge of 0.2 leaves the NPC at 0 and still adds 0.3 to the player. In the
    /// stress-object mode no rob effect is shown on the NPC side.
    /// </summary>
    public void SkillFeverSteal(InGameUser isUser, float fAddValue)
    {
        if (isUser == InGameUser.Player)
        {
            m_fFeverNPCValue -= fAddValue;

            if (m_fFeverNPCValue < 0.0f)
                m_fFeverNPCValue = 0.0f;

            if (StartGameInfo.GameType != EGAME_TYPE.eGameType_BreakDownStressForObject)
            {
                Transform FeverGuageTransform = Instance.m_InGameUI.m_PanelInGame.m_tfFeverEnemy;
                Instance.NPCCharacter.CharacterEffect.PlaySkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_FeverRob, FeverGuageTransform);
            }
        }
        else
        {
            m_fFeverPlayerValue -= fAddValue;

            if (m_fFeverPlayerValue < 0.0f)
                m_fFeverPlayerValue = 0.0f;

            Transform FeverGuageTransform = Instance.m_InGameUI.m_PanelInGame.m_tfFeverPlayer;
            Instance.PlayerCharacter.CharacterEffect.PlaySkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_FeverRob, FeverGuageTransform);
        }

        SkillFeverCharge(isUser, fAddValue);
    }

    public bool IsFeverPlayerMode(InGameUser isUser)
    {
        if (isUser == InGameUser.Player)
            return m_bFeverPlayerMode;
        else
            return m_bFeverNPCMode;
    }
    void PlayBlow(Character BlowCharacter, AnimatorStateInfo StateInfo, Animator UserAnimator, HitPosition eHitPosition)
    {
        m_InGameRule.PlayBlow(BlowCharacter, StateInfo, UserAnimator, eHitPosition);
    }
    /// <summary>
    /// isUser is the side that attacked. With all rates at 1, an unblocked player hit adds 0.03 to
    /// the player and 0.04 to the NPC; a blocked one adds 0.01 to the NPC. When
    /// InGameDefine.IsAct1Difficult0Stage3Below() is true, a player hit gives the NPC 0.02, or 0 if
    /// blocked, and an NPC hit gives the NPC only 0.01.
    /// </summary>
    void ApplyFeverMode(InGameUser isUser, bool isDefense)
    {
        float fAddValue = 0.04f * m_InGameRule.FeverBlowValueRate;
        float fAddAttackValue = 0.03f * m_InGameRule.FeverAttackValueRate;

        if (isDefense)
            fAddValue = 0.01f * m_InGameRule.FeverDefenseValueRate;

        if (InGameDefine.IsAct1Difficult0Stage3Below())
        {
            if (isUser == InGameUser.Player)
            {
                fAddValue = 0.02f;
                if (isDefense)
                    fAddValue = 0.0f;
            }
            else
            {
                fAddAttackValue = 0.01f;
            }
        }

        //플레이어 사용자가 공격했을 경우
        if (isUser == InGameUser.Player)
        {
            m_fFeverPlayerValue += fAddAttackValue;
            m_fFeverNPCValue +=  fAddValue; 

            // An attack while already in fever restarts that side's 1.5-second fever timer.
            if (m_bFeverPlayerMode)
                m_fFeverPlayerTime = 0.0f;

            // Fever begins only on the change from off to on. The attacker's hands burn, the fever
            // UI plays and the fever-in sound is played.
            if (m_fFeverPlayerValue >= 1.0f && !m_bFeverPlayerMode)
            {
                m_bFeverPlayerMode = true;
                
                m_PlayerCharacter.PlayFeverHandBurn(m_bFeverPlayerMode);

                m_InGameUI.PlayFeverMode(m_bFeverPlayerMode, isUser);

                if (null == m_Audio_FeverIn)
                {
                    InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("Fever_In.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_Audio_FeverIn);
                }
                AudioManager.Instance.PlayAudioClip(m_Audio_FeverIn);
            }
        }
        else
        {
            m_fFeverPlayerValue += fAddValue;
            m_fFeverNPCValue += fAddAttackValue;
            
            if (m_bFeverNPCMode)
                m_fFeverNPCTime = 0.0f;

            if (m_fFeverNPCValue >= 1.0f && !m_bFeverNPCMode)
            {
				// When the NPC enters fever, the tutorial skill guide is shown. ResetFeverMode
				// hides it again.
				InGameTutorialSystem.Instance.SetActiveSkillGuide(true);

                m_bFeverNPCMode = true;
                
                NPCCharacter.PlayFeverHandBurn(m_bFeverNPCMode);

                m_InGameUI.PlayFeverMode(m_bFeverNPCMode, isUser);
                if (null == m_Audio_FeverIn)
                {
                    InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("Fever_In.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_Audio_FeverIn);
                }
                AudioManager.Instance.PlayAudioClip(m_Audio_FeverIn);
            }
        }

        // Checked for both sides on every hit. A gauge filled some other way, such as by
        // SkillFeverCharge, gets its voice on the next judged hit.
        if (m_fFeverPlayerValue >= 1.0f &&  !m_bFeverPlayerVoiceSound)
        {
            m_bFeverPlayerVoiceSound = true;
            if (null == m_Audio_FeverInVoice)
            {
                InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("UI_Voice_Fever.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_Audio_FeverInVoice);
            }
            AudioManager.Instance.PlayAudioClip(m_Audio_FeverInVoice);
        }
        if (m_fFeverNPCValue >= 1.0f && !m_bFeverNPCVoiceSound) 
        {
            m_bFeverNPCVoiceSound = true;
            if (null == m_Audio_FeverInVoice)
            {
                InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("UI_Voice_Fever.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_Audio_FeverInVoice);
            }
            AudioManager.Instance.PlayAudioClip(m_Audio_FeverInVoice);
        }

        //Fever지표 Animatiaon
        if (m_fFeverNPCValue >= 1.0f)
            m_InGameUI.PlayFeverIndicateAnimation(FeverGuage.Fever100, InGameUser.NPC);
        else if (m_fFeverNPCValue >= 0.75f)
            m_InGameUI.PlayFeverIndicateAnimation(FeverGuage.Fever75, InGameUser.NPC);
        else if (m_fFeverNPCValue >= 0.5f)
            m_InGameUI.PlayFeverIndicateAnimation(FeverGuage.Fever50, InGameUser.NPC);

        if (m_fFeverPlayerValue >= 1.0f)
            m_InGameUI.PlayFeverIndicateAnimation(FeverGuage.Fever100, InGameUser.Player);
        else if (m_fFeverPlayerValue >= 0.75f)
            m_InGameUI.PlayFeverIndicateAnimation(FeverGuage.Fever75, InGameUser.Player);
        else if (m_fFeverPlayerValue >= 0.5f)
            m_InGameUI.PlayFeverIndicateAnimation(FeverGuage.Fever50, InGameUser.Player);
    }

    /// <summary>
    /// Returns true when a normal hit must be dropped. That happens in KO, Skill or
    /// Change_Character states, between round steps, or when the attacking side isUser is already
    /// at 0 HP or below.
    /// </summary>
    bool isJudgment(InGameUser isUser)
    {
        Character TargetCharacter;
        if (isUser == InGameUser.Player)
            TargetCharacter = PlayerCharacter;
        else
            TargetCharacter = NPCCharacter;

        //공격불가능한 상태
        if (GameState == InGameState.KO)
            return true;
        else if (GameState == InGameState.Skill)
            return true;
        else if (GameState == InGameState.Change_Character)
            return true;
        else if (InGameRule.NextSetpRound == false)
            return true;
        else if (TargetCharacter.CurrentHP <= 0)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Like isJudgment, but the Skill state and the attacker's HP do not block, since skill hits
    /// land while the state is Skill.
    /// </summary>
    bool isSkillJudgment()
    {
        //공격불가능한 상태
        if (GameState == InGameState.KO)
            return true;
        else if (GameState == InGameState.Change_Character)
            return true;
        else if (InGameRule.NextSetpRound == false)
            return true;
        else
            return false;
    }

    /// <summary>
    /// isUser is the side that attacked. Hits are dropped when isJudgment forbids them. In the
    /// stress-object mode the object takes the damage. Otherwise the struck character's animator
    /// decides whether the hit is ignored, blocked or lands, and the hit then changes fever,
    /// damage, sound, blow and camera shake in that order.
    /// </summary>
    public void Judgment(InGameUser isUser, HitPosition eHitPosition, int iNormalAttackPower, int iCriticalRate , CharacterSoundState CharState)
    {
        if (isJudgment(isUser))
            return;

        bool isDefense = false;

        {
            // The stress object takes the damage directly. PlayBlow gets null characters and an
            // empty state, and the method returns before any character logic.
            if (StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_BreakDownStressForObject)
            {

                ApplyFeverMode(isUser, isDefense);
                m_InGameUI.FeverModeUpdate();

                m_CharacterManager.StressObject.Damage(iNormalAttackPower, eHitPosition);
                PlayBlow(null, new AnimatorStateInfo(), null, HitPosition.None);
                m_CameraShake.PlayCameraShake(isUser, isDefense);
                return; //Object 매치레스 당한후에 블로우나 그런거 처리 하지 않음.
            }
            
        }
        //캐릭터 데이터값 가져오기

        Animator UserAnimator = (isUser == InGameUser.Player) ? m_NPCCharacter.GetAnimator : m_PlayerCharacter.GetAnimator;
        // AttackCharacter is the character that receives Damage, the opponent of isUser.
        // DefenseCharacter belongs to isUser, and UserAnimator is AttackCharacter's animator.
        Character AttackCharacter = (isUser == InGameUser.Player) ? NPCCharacter : PlayerCharacter;
        Character DefenseCharacter = (isUser == InGameUser.Player) ? PlayerCharacter : NPCCharacter;

        //Check Counter Stun

        if(DefenseCharacter.GetCounterAttackStun)
        {
            // A counter-attack-stunned attacker lands nothing, and no fever is added.
            return;
        }

        //Check Animation
        AnimatorStateInfo animInfo = UserAnimator.GetCurrentAnimatorStateInfo(0);

        //appearance check
        if (animInfo.IsTag("Appearance"))
        {
            // During an appearance animation only hits in its second half count. A normalizedTime
            // of 0.3 drops the hit; 0.6 lets it land.
            if (animInfo.normalizedTime < 0.5f) return;
        }

        if (animInfo.IsTag("Down"))
        {
            // A target that is down cannot be hit again by a normal attack.
            return;
        }

        // A target in a Defense-tagged state blocks. Damage still runs, but with the block flag,
        // and there is no blow.
        if (animInfo.IsTag("Defense"))
            isDefense = true;

        if (eHitPosition == HitPosition.CounterAttackStun)
        {
            m_InGameUI.CounterAttack(isUser);
        }

        // Fever is added before damage, so a KO triggered inside Damage already sees the updated
        // gauges.
        ApplyFeverMode(isUser,isDefense);
        m_InGameUI.FeverModeUpdate();

        // The last argument is false for normal attacks and true in SkillJudgment.
        AttackCharacter.Damage(iNormalAttackPower, iCriticalRate,eHitPosition, isDefense,false);

        if (isDefense == true)
        {
            AttackCharacter.PlayDefenseEffect();

            // A blocked player attack takes one off the player's combo count.
            if (isUser == InGameUser.Player)
                m_PlayerCharacter.Combo--;
        }
        else
        {
            if (isUser == InGameUser.NPC)
                DefenseCharacter.AudioPlay(CharState);
            else
                DefenseCharacter.AudioPlay(CharState);

            //HP0일경우엔 블로우연출하지 않고 다운처리로 넘어감
            if (AttackCharacter.CurrentHP <= 0 && (eHitPosition == HitPosition.Down))
            {

            }
            else
            {
                // PlayBlow is skipped only when the target has no HP left and the hit is a Down
                // hit.
                PlayBlow(AttackCharacter, animInfo, UserAnimator, eHitPosition);
            }
        }
        m_CameraShake.PlayCameraShake(isUser, isDefense);
    }

    /// <summary>
    /// Skill hits skip the appearance check, counter-stun check and fever changes. A Defense-tagged
    /// target can still have its guard broken, either by a level-7 IgnoreGuard rune or by a
    /// successful roll on the skill's third attribute.
    /// </summary>
    public void SkillJudgment(InGameUser isUser, HitPosition eHitPosition, int iDamage, int iCriticalRate, CharacterSoundState CharState)
    {
        if (isSkillJudgment())
            return;

        bool isDefense = false;

        Animator UserAnimator = (isUser == InGameUser.Player) ? m_NPCCharacter.GetAnimator : m_PlayerCharacter.GetAnimator;
        Character AttackCharacter = (isUser == InGameUser.Player) ? NPCCharacter : PlayerCharacter;
        Character DefenseCharacter = (isUser == InGameUser.Player) ? PlayerCharacter : NPCCharacter;

        AnimatorStateInfo animInfo = UserAnimator.GetCurrentAnimatorStateInfo(0);

        if (animInfo.IsTag("Down"))
        {
            return;
        }

        if (animInfo.IsTag("Defense"))
        {
            //강제 방어마스터인지 체크
            int SkillID = DefenseCharacter.GetSkillRunID[m_iSkillIndex];
            // The rune in the caster's slot m_iSkillIndex sets the level. A rune id of 0 or less
            // means level 1.
            int Lvl = 1;

            if (SkillID > 0)
            {
                iSkillStoneItem StoneInfo = StaticData.Instance.GetSkillStoneItem[SkillID];

                Lvl = StoneInfo.SkillLvl;
            }

            // AttributeProb3 is divided by 100 with integer division. Example: 2500 gives 25, and
            // with ran between 1 and 100 the guard breaks when ran is 25 or less, a 25% chance. A
            // value of 2599 also gives 25.
            int prob = m_sSkillInfo.AttributeProb3 / 100;
            int ran = UnityEngine.Random.Range(1, 101);

            bool isForceDefense = false;

            if (prob >= ran)
                isForceDefense = true;

            ESKILL_LAST_LEVEL_UP_TYPE eLastLvlUpType = (ESKILL_LAST_LEVEL_UP_TYPE)m_sSkillInfo.LastLvlUpType;

            // A level-7 IgnoreGuard rune always breaks the guard. Otherwise AttributeType3 equal
            // to 30002 breaks it on a won roll. In both cases the target's Defense animator bool
            // is cleared.
            if (Lvl == 7 && eLastLvlUpType == ESKILL_LAST_LEVEL_UP_TYPE.IgnoreGuard)
            {
                isDefense = false;
                AttackCharacter.GetAnimator.SetBool("Defense", false);
            }

            else if (m_sSkillInfo.AttributeType3 == 30002 && isForceDefense == true)
            {
                isDefense = false;
                AttackCharacter.GetAnimator.SetBool("Defense", false);
            }
            else
            {
                isDefense = true;
            }
        }
        //데미지 입히기

        AttackCharacter.Damage(iDamage, iCriticalRate, eHitPosition, isDefense,true);

        if (isDefense == true)
        {
            AttackCharacter.PlayDefenseEffect();
        }
        else
        {
            // An unblocked skill hit plays both the given hit sound and the FeverAttack sound on
            // the caster.
            DefenseCharacter.AudioPlay(CharState);
            DefenseCharacter.AudioPlay(CharacterSoundState.FeverAttack);
        
            //블로우연출실행
            PlayBlow(AttackCharacter, animInfo, UserAnimator, eHitPosition);
        }
        // Skill hits always shake the camera as unblocked hits.
        m_CameraShake.PlayCameraShake(isUser, false);
    }

    /// <summary>
    /// The UI gets an extra flag when the KO happened while the winner was in fever.
    /// </summary>
    public void UpdateHP(InGameUser isUser, bool bDamage = false, bool isRecoveryHP = false)
    {
        bool isKOFever = false;

        if (m_GameState == InGameState.KO_FEVER)
            isKOFever = true;

        m_InGameUI.UpdateHP(isUser, bDamage, isRecoveryHP, isKOFever);
    }

    public void Down(InGameUser isUser)
    {
        InGameRule.SetDown(isUser);
    }

    /// <summary>
    /// The rule records the KO first. A PvP timeout only stops the skill background. Otherwise the
    /// finish sequence runs only when the rule reports StoryModeFinish: KO effect, finish sound,
    /// finish camera for the winner, dark red background and KOAnimStop slow motion.
    /// </summary>
    public void KO(InGameUser isUser, bool isPvPBattleTimeOut = false)
    {
        m_InGameRule.SetKO(isUser);

        CharacterEffect TargetCharacter = (isUser == InGameUser.Player) ? m_PlayerCharacter.CharacterEffect : m_NPCCharacter.CharacterEffect;

        m_InGameUI.m_PanelMSG.Stop(MSG_Type.HP_WARNING, InGameUser.Player);

        if (isPvPBattleTimeOut)
        {
            TargetCharacter.PlaySkillBackground(false);
            return;
        }


        if (m_InGameRule.StoryModeFinish)
        {

            TargetCharacter.PlayFinishKO();
            TargetCharacter.PlaySkillBackground(false);

            if (null == m_Audio_Finish_Effect)
            {
                InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("Finish_Effect.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_Audio_Finish_Effect);
            }
            AudioManager.Instance.PlayAudioClip(m_Audio_Finish_Effect);

            m_CameraAnimation.PlayFinishKO(m_InGameRule.Winner);

            m_InGameUI.SetBackgroundFadeColor(new Color(0.5f, 0.0f, 0.0f, 1.0f));
            // With these arguments both animators nearly freeze 0.2 seconds after the KO. Two
            // seconds later the winner runs at full speed and the loser at 0.2.
            StartCoroutine(KOAnimStop(0.0f, 2.0f));
        }
    }

    /// <summary>
    /// Waits on realtimeSinceStartup, so the waits keep counting even when timeScale is 0. Example:
    /// (0.1, 0.5, 0, 1) sets timeScale to 0 after 0.1 s real time and back to 1 half a second
    /// later.
    /// </summary>
    IEnumerator TimePause(float stopTime1,float stopTime2, float fromTimeScale, float toTimeScale)
    {
        float pauseEndTime1 = Time.realtimeSinceStartup + stopTime1;
        while (Time.realtimeSinceStartup < pauseEndTime1)
        {
            yield return 0;
        }

        Time.timeScale = fromTimeScale;

        float pauseEndTime = Time.realtimeSinceStartup + stopTime2;
        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            yield return 0;
        }
        Time.timeScale = toTimeScale;
        
    }
    /// <summary>
    /// Sets both character animators to fromSpeed, waits stopTime in real time, then sets them to
    /// toSpeed.
    /// </summary>
    IEnumerator PlayerPause(float stopTime, float fromSpeed,float toSpeed)
    {
        m_CharacterManager.AnimatorPlayer.speed = fromSpeed;
        m_CharacterManager.AnimatorNPC.speed = fromSpeed;
        float pauseEndTime = Time.realtimeSinceStartup + stopTime;
        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            yield return 0;
        }
        m_CharacterManager.AnimatorPlayer.speed = toSpeed;
        m_CharacterManager.AnimatorNPC.speed = toSpeed;

    }
    /// <summary>
    /// Chooses between KO and KO_FEVER for a KO. isPlayer true checks the NPC's fever, and false
    /// checks the player's. The KO_FEVER state needs the other side in fever and the state not
    /// Skill, and only then does the method return true. In both cases the animator's Fever bool is
    /// set to match.
    /// </summary>
    bool CheckFeverLast(bool isPlayer)
    {
        if(isPlayer)
        {
            if (m_bFeverNPCMode && m_GameState != InGameState.Skill)
            {
                NPCCharacter.GetAnimator.SetBool("Fever", true);
                m_GameState = InGameState.KO_FEVER;
                return true;
            }
            else
            {
                NPCCharacter.GetAnimator.SetBool("Fever", false);
                m_GameState = InGameState.KO;
            }
        }
        else
        {
            if (m_bFeverPlayerMode && m_GameState != InGameState.Skill)
            {
                PlayerCharacter.GetAnimator.SetBool("Fever", true);

                m_GameState = InGameState.KO_FEVER;
                return true;
            }
            else
            {
                PlayerCharacter.GetAnimator.SetBool("Fever", false);
                m_GameState = InGameState.KO;
            }
        }
        return false;
    }
    public void PlayChaAniVictory()
    {
        m_InGameRule.PlayVictoryAnimation();
    }

    public void PlayAniFinish()
    {
        m_InGameUI.Finish();
    }

    /// <summary>
    /// Refuses while KO, KO_FEVER or Skill, for a skill of SkillType 3, or while the opponent's
    /// animator is in a Skill-tagged state. It also refuses when either side is Invincible or the
    /// caster is counter-stunned. Index must be a valid slot and its skill id must be in
    /// StaticData's dictionary, or the lookup throws.
    /// </summary>
    public void PlaySkill(int Index, InGameUser isUser = InGameUser.Player)
    {
        if (m_GameState == InGameState.KO)
            return;

        if (m_GameState == InGameState.KO_FEVER)
            return;

        if (m_GameState == InGameState.Skill)
            return;

        if (isUser == InGameUser.NPC)
        {
            Dictionary<int, iSkillInfo> tempdic = StaticData.Instance.GetSkillInfo;
            iSkillInfo TempInfo = tempdic[NPCCharacter.GetSkillID[Index]];

            if (TempInfo.SkillType == 3)
                return;
        }
        else
        {
            Dictionary<int, iSkillInfo> tempdic = StaticData.Instance.GetSkillInfo;
            iSkillInfo TempInfo = tempdic[PlayerCharacter.GetSkillID[Index]];

            if (TempInfo.SkillType == 3)
                return;
        }

        AnimatorStateInfo animInfo = (isUser == InGameUser.NPC) ? PlayerCharacter.GetAnimator.GetCurrentAnimatorStateInfo(0) : NPCCharacter.GetAnimator.GetCurrentAnimatorStateInfo(0);

        if (animInfo.IsTag("Skill"))
            return;

        //스킬시전 불가능 조건
        bool isCounterAttackStun = (isUser == InGameUser.Player) ? m_PlayerCharacter.GetCounterAttackStun : m_NPCCharacter.GetCounterAttackStun;


        bool bPlayerInvincibleState = m_PlayerCharacter.GetAnimator.GetBool("Invincible");
        bool bNPCInvincibleState = m_NPCCharacter.GetAnimator.GetBool("Invincible");

        if (bNPCInvincibleState || bPlayerInvincibleState)
            return;

        if (isCounterAttackStun)
            return;
        //스킬시전

        m_GameState = InGameState.Skill;
        // Setting Skill here stops a second PlaySkill and normal hits until SkillAttackEnd or
        // BuffandDeBuffSkillEndDelayTime sets Play again.
        m_ePlaySkillUser = isUser;

        m_iSkillIndex = Index;
        // Both sides' speech bubbles are cleared so only the new caster's speech is shown.
        m_InGameUI.StopSkillSpeech(InGameUser.Player);
        m_InGameUI.StopSkillSpeech(InGameUser.NPC);

        Dictionary<int, iSkillInfo> dic = StaticData.Instance.GetSkillInfo;

        if (m_bTestAnimation)
        {
            m_sSkillInfo = dic[m_strTestSkillID];            
            m_CharacterManager.AnimatorPlayer.SetBool(m_sSkillInfo.SkillAnimationID, true);
        }
        else
        {
			if(isUser == InGameUser.Player)
			{
				
				// The caster's blows are disabled for the cast, and its skill info is loaded and
				// raised by rune level before the animator bool starts the skill.
				m_PlayerCharacter.SetBlowDisable();
			
                m_sSkillInfo = dic[m_PlayerCharacter.GetSkillID[Index]];

                ApplySkillLevel(Index, isUser);

                if (Define.Instance.InGamePlayerAutoBattle)
                {
                    // The player's cooldown starts here only in auto battle; the NPC's cooldown
                    // always starts here. Either way the current cooldown is set to the slot's
                    // full value.
                    m_InGameUI.SkillPlayerCurrentCoolTime[Index] = m_InGameUI.SkillPlayerCoolTime[Index];
                }
                
                m_PlayerCharacter.GetAnimator.SetBool(m_sSkillInfo.SkillAnimationID, true);

			}
			else
			{
				
                m_NPCCharacter.SetBlowDisable();

                m_sSkillInfo = dic[m_NPCCharacter.GetSkillID[Index]];
                
                ApplySkillLevel(Index, isUser);

                m_InGameUI.SkillNPCCurrentCoolTime[Index] = m_InGameUI.SkillNPCCoolTime[Index];

                m_NPCCharacter.GetAnimator.SetBool(m_sSkillInfo.SkillAnimationID, true);
                
			}
        }

        // Buff and heal skills play speech and voice at once. Other skills get their speech from
        // the camera-move event; here they start the object effect, skill background, skill
        // camera, background dimming and fever-in sound.
        if (m_sSkillInfo.SkillAnimationID == "buff" || m_sSkillInfo.SkillAnimationID == "heal")
        {
            m_InGameUI.PlaySkillSpeech(m_sSkillInfo.SpeechKey, isUser);
            Character TempCharacter = (isUser == InGameUser.Player) ? m_PlayerCharacter : NPCCharacter;

            iSkillSound SoundData = TempCharacter.GetCharacterSkillSound(m_sSkillInfo.ID);
            if (SoundData.strAtkVoice != null)   // 스킬 음성
            {
                InGameAudioManager.Instance.LoadAudioClipFromAssetBundle(SoundData.AtkVoice, INGAMEAUDIO_TYPE.EFFECT, out m_Audio_SkillSpeech);
                AudioManager.Instance.PlayAudioClip(m_Audio_SkillSpeech, false, true, SoundData.voiceVolume);
            }
        }
        else
        {
            //object 관련 스킬 돌리기
            if (m_sSkillInfo.ObjectSkillEffectID > 0)
            {
                m_ObjectSkillEffect.PlayObjectSkillEffect((EObjectSkillEffect)m_sSkillInfo.ObjectSkillEffectID, isUser);
            }


            if (isUser == InGameUser.Player)
            {
                m_PlayerCharacter.CharacterEffect.PlaySkillBackground(true);
            }
            else
            {
                m_NPCCharacter.CharacterEffect.PlaySkillBackground(false);
            }

            m_CameraAnimation.CameraSkillPlay(isUser);

            m_InGameUI.SetBackgroundSkill(false, 0.5f);

            if (null == m_Audio_FeverIn)
            {
                InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("Fever_In.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_Audio_FeverIn);
            }
            AudioManager.Instance.PlayAudioClip(m_Audio_FeverIn);
        }

        m_InGameUI.PlayAtrrIndicate(isUser);
        // Both characters play 0.55 seconds of the skill, freeze for 0.55 seconds, then resume.
        StartCoroutine(SkillAnimStop(0.55f, 0.55f));
     
    }

    /// <summary>
    /// Raises m_sSkillInfo by the rune level of the slot; level 1 or no rune changes nothing.
    /// Normal growth uses the level minus one, and level 7 counts as 6. Example: level 5 with
    /// NormalLvlUpValue 10 adds 40, and level 7 adds 50 plus the last-level bonus. Attribute
    /// selector 1 or 2 picks that slot, and any other value picks slot 3.
    /// </summary>
    void ApplySkillLevel(int index, InGameUser isUser = InGameUser.Player)
    {
        ESKILL_NORMAL_LEVEL_UP_TYPE eNormalLvlUpType = (ESKILL_NORMAL_LEVEL_UP_TYPE)m_sSkillInfo.NormalLvlUpType;
        ESKILL_LAST_LEVEL_UP_TYPE eLastLvlUpType = (ESKILL_LAST_LEVEL_UP_TYPE)m_sSkillInfo.LastLvlUpType;

        int SkillID = (isUser == InGameUser.Player) ? PlayerCharacter.GetSkillRunID[index] : NPCCharacter.GetSkillRunID[index];
        int Lvl = 1;

        if (SkillID > 0)
        {
            iSkillStoneItem StoneInfo = (isUser == InGameUser.Player) ? StaticData.Instance.GetSkillStoneItem[SkillID] : StaticData.Instance.GetSkillStoneItem[SkillID];

            Lvl = StoneInfo.SkillLvl;
        }

        //레벨에 따른 정보 조접
        if (Lvl > 1)
        {
            switch (eNormalLvlUpType)
            {
                case ESKILL_NORMAL_LEVEL_UP_TYPE.IncAttribute:
                    int iv = Lvl;

                    if (Lvl >= 7)
                        iv = Lvl - 1;

                    int SetValue = (iv - 1) * m_sSkillInfo.NormalLvlUpValue;

                    if (m_sSkillInfo.NormalLvlUpAttribute == 1)
                    {
                        m_sSkillInfo.AttributeValue1 += SetValue;
                    }
                    else if (m_sSkillInfo.NormalLvlUpAttribute == 2)
                    {
                        m_sSkillInfo.AttributeValue2 += SetValue;
                    }
                    else
                    {
                        m_sSkillInfo.AttributeValue3 += SetValue;
                    }
                    break;

                case ESKILL_NORMAL_LEVEL_UP_TYPE.IncKeepTime:
                    float fKeeyTime = 0.0f;

                    int iv2 = Lvl;

                    if (Lvl >= 7)
                        iv2 = Lvl - 1;


                    fKeeyTime = (iv2 - 1) * m_sSkillInfo.NormalLvlUpValue;

                    // A KeepTime under 1000 is taken as seconds, so the increment is divided by
                    // 1000. Example: level 3 with value 500 adds 1.0 in that case, or 1000
                    // otherwise.
                    if (m_sSkillInfo.KeepTime < 1000.0f)
                        fKeeyTime = fKeeyTime / 1000.0f;

                    m_sSkillInfo.KeepTime += fKeeyTime;
                    break;

                case ESKILL_NORMAL_LEVEL_UP_TYPE.IncAttributeProb:


                    int iv3 = Lvl;

                    if (Lvl >= 7)
                        iv3 = Lvl - 1;

                    int SetValue2 = (iv3 - 1) * m_sSkillInfo.NormalLvlUpValue;

                    if (m_sSkillInfo.NormalLvlUpAttribute == 1)
                    {
                        m_sSkillInfo.AttributeProb1 += SetValue2;
                    }
                    else if (m_sSkillInfo.NormalLvlUpAttribute == 2)
                    {
                        m_sSkillInfo.AttributeProb2 += SetValue2;
                    }
                    else
                    {
                        m_sSkillInfo.AttributeProb3 += SetValue2;
                    }

                    break;
            }

            if (Lvl == 7)
            {
                switch (eLastLvlUpType)
                {
                    case ESKILL_LAST_LEVEL_UP_TYPE.IncAttribute:

                        if (m_sSkillInfo.LastLvlUpAttribute == 1)
                        {
                          m_sSkillInfo.AttributeValue1 += m_sSkillInfo.LastLvlUpValue;
                        }
                        else if (m_sSkillInfo.LastLvlUpAttribute == 2)
                        {
                            //Check debuff attribyte
                            if(m_sSkillInfo.AttributeType2 == (int)ESKILL_ATTR_TYPE.eSkillAttrType_Recovery ||
                               m_sSkillInfo.AttributeType2 == (int)ESKILL_ATTR_TYPE.eSkillAttrType_AmplificationHealthPoint ||
                               m_sSkillInfo.AttributeType2 == (int)ESKILL_ATTR_TYPE.eSkillAttrType_TargetNowHP)
                               {
                                    // For these three attribute types the last-level value is
                                    // subtracted from AttributeValue2 instead of added.
                                    m_sSkillInfo.AttributeValue2 -=  m_sSkillInfo.LastLvlUpValue;
                               }
                               else {
                                    m_sSkillInfo.AttributeValue2 +=  m_sSkillInfo.LastLvlUpValue;
                               }
                        }
                        else
                        {
                             m_sSkillInfo.AttributeValue3 += m_sSkillInfo.LastLvlUpValue;
                        }
                        break;

                    case ESKILL_LAST_LEVEL_UP_TYPE.IncKeepTime:
                        float fKeeyTime = 0.0f;

                        fKeeyTime = m_sSkillInfo.LastLvlUpValue;


                        if (m_sSkillInfo.KeepTime < 1000.0f)
                            fKeeyTime = fKeeyTime / 1000.0f;

                        m_sSkillInfo.KeepTime += fKeeyTime;
                        break;

                    case ESKILL_LAST_LEVEL_UP_TYPE.IncAttributeProb:

                        if (m_sSkillInfo.LastLvlUpAttribute == 1)
                        {
                             m_sSkillInfo.AttributeProb1 += m_sSkillInfo.LastLvlUpValue;
                        }
                        else if (m_sSkillInfo.LastLvlUpAttribute == 2)
                        {
                             m_sSkillInfo.AttributeProb2 += m_sSkillInfo.LastLvlUpValue;
                        }
                        else
                        {
                             m_sSkillInfo.AttributeProb3 += m_sSkillInfo.LastLvlUpValue;
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Saves both animator speeds before the wait. After the freeze it restores them, unless the
    /// story finish has begun; then the winner runs at 1.0 and the loser at 0.2.
    /// </summary>
    IEnumerator SkillAnimStop(float startStopTime, float restoreTime)
    {
        float npcAnimSpeed = m_NPCCharacter.GetAnimator.speed;
        float playerAnimSpeed = m_PlayerCharacter.GetAnimator.speed;

        yield return new WaitForSeconds(startStopTime);

        m_NPCCharacter.GetAnimator.speed = 0.0f;
        m_PlayerCharacter.GetAnimator.speed = 0.0f;
        
        yield return new WaitForSeconds(restoreTime);

        if (m_InGameRule.StoryModeFinish)
        {
            m_NPCCharacter.GetAnimator.speed = (InGameUser)m_InGameRule.Winner == InGameUser.Player ? 0.2f : 1.0f;
            m_PlayerCharacter.GetAnimator.speed = (InGameUser)m_InGameRule.Winner == InGameUser.Player ? 1.0f : 0.2f;
        }
        else
        {
            m_NPCCharacter.GetAnimator.speed = npcAnimSpeed;
            m_PlayerCharacter.GetAnimator.speed = playerAnimSpeed;
        }
    }

    /// <summary>
    /// After a fixed 0.2 s it computes the final speeds from the winner, waits startStopTime and
    /// slows both to 0.005 for restoreTime. It then applies the final speeds, plays the KO voice on
    /// the losing side, resets the camera and shows the finish-KO background.
    /// </summary>
    IEnumerator KOAnimStop(float startStopTime, float restoreTime)
    {
        yield return new WaitForSeconds(0.2f);

        float npcAnimSpeed = (InGameUser)m_InGameRule.Winner == InGameUser.Player ? 0.2f : 1.0f;
        float playerAnimSpeed = (InGameUser)m_InGameRule.Winner == InGameUser.Player ? 1.0f : 0.2f;

        yield return new WaitForSeconds(startStopTime);

        m_NPCCharacter.GetAnimator.speed = 0.005f;
        m_PlayerCharacter.GetAnimator.speed = 0.005f;

        yield return new WaitForSeconds(restoreTime);

        m_NPCCharacter.GetAnimator.speed = npcAnimSpeed;
        m_PlayerCharacter.GetAnimator.speed = playerAnimSpeed;

        Character UserCharacter = (InGameUser)m_InGameRule.Winner == InGameUser.Player ? m_NPCCharacter : m_PlayerCharacter;
        UserCharacter.AudioPlay(CharacterSoundState.KO);

        m_CameraAnimation.ResetCamera();
        m_InGameUI.SetBackgroundFinishKO(true);
    }
    /// <summary>
    /// Same sequence as KOAnimStop, but with no initial 0.2 s wait, and the speeds restored are the
    /// ones saved at the start.
    /// </summary>
    IEnumerator SkillHitAnimStop(float startStopTime, float restoreTime)
    {
        float npcAnimSpeed = m_NPCCharacter.GetAnimator.speed;
        float playerAnimSpeed = m_PlayerCharacter.GetAnimator.speed;

        yield return new WaitForSeconds(startStopTime);

        m_NPCCharacter.GetAnimator.speed = 0.005f;
        m_PlayerCharacter.GetAnimator.speed = 0.005f;

        yield return new WaitForSeconds(restoreTime);

        m_NPCCharacter.GetAnimator.speed = npcAnimSpeed;
        m_PlayerCharacter.GetAnimator.speed = playerAnimSpeed;

        Character UserCharacter = (InGameUser)m_InGameRule.Winner == InGameUser.Player ? m_NPCCharacter : m_PlayerCharacter;
        UserCharacter.AudioPlay(CharacterSoundState.KO);

        m_CameraAnimation.ResetCamera();
        m_InGameUI.SetBackgroundFinishKO(true);
    }


    /// <summary>
    /// A boss phase skill is not started while the player's animator is in a Skill-tagged state.
    /// </summary>
    public void PlayBossPhaseSkill(int SkillID)
    {
        if (PlayerCharacter.GetAnimator.GetCurrentAnimatorStateInfo(0).IsTag("Skill"))
            return;

        m_InGameRule.PlayBossPhaseSkill(SkillID);
    }

    /// <summary>
    /// Returns true when the slot is ready, meaning its current cooldown is 0 or below.
    /// </summary>
    public bool IsCoolTimeSkill(int index, InGameUser isUser)
    {
        float[] fArrayCoolTime = (isUser == InGameUser.Player) ? m_InGameUI.SkillPlayerCurrentCoolTime : m_InGameUI.SkillNPCCurrentCoolTime;

        if (fArrayCoolTime[index] > 0.0f)
        {
            return false;
        }

        return true;
    }
    // 방어 방식에서 예외처리로 끝낼수 없어서 이쪽으로 바꿈....
    public void SkillCoolTimeRecovery(InGameUser isUser)
    {
        // Sets every slot's current cooldown to 0 except slots whose skill has RecoveryCoolTime as
        // its second attribute, so a cooldown-recovery skill does not reset itself.
        Dictionary<int, iSkillInfo> dic = StaticData.Instance.GetSkillInfo;

        Character TempCharacter = (isUser == InGameUser.Player) ? m_PlayerCharacter : m_NPCCharacter;
        float[]  fArrayCoolTime = (isUser == InGameUser.Player) ? m_InGameUI.SkillPlayerCurrentCoolTime : m_InGameUI.SkillNPCCurrentCoolTime;

        for (int i = 0; i < TempCharacter.GetSkillID.Count; i++)
        {
            if (dic[TempCharacter.GetSkillID[i]].AttributeType2 != (int)ESKILL_ATTR_TYPE.eSkillAttrType_RecoveryCoolTime)
                fArrayCoolTime[i] = 0.0f;
        }

        if (isUser == InGameUser.Player)
            m_InGameUI.SkillPlayerCurrentCoolTime = fArrayCoolTime;
        else
            m_InGameUI.SkillNPCCurrentCoolTime = fArrayCoolTime;

    }

	/// <summary>
	/// Puts every slot back to its full cooldown. The full-cooldown array must be at least as long
	/// as the current one.
	/// </summary>
	public void SkillCoolTimeExhaustion(InGameUser isUser)
	{
		float[] fArrayCoolTime = (isUser == InGameUser.Player) ? m_InGameUI.SkillPlayerCurrentCoolTime : m_InGameUI.SkillNPCCurrentCoolTime;
		float[] fArrayCoolTimeOrigin = (isUser == InGameUser.Player) ? m_InGameUI.SkillPlayerCoolTime : m_InGameUI.SkillNPCCoolTime;

		
		for (int i = 0; i < fArrayCoolTime.Length; i++)
		{
			fArrayCoolTime[i] = fArrayCoolTimeOrigin[i];
		}

		if (isUser == InGameUser.Player)
			m_InGameUI.SkillPlayerCurrentCoolTime = fArrayCoolTime;
		else
			m_InGameUI.SkillNPCCurrentCoolTime = fArrayCoolTime;
	}

	/// <summary>
	/// Turns forced AI on or off for one side and stops its current animation. When forced AI is
	/// on, the character plays the given tag and bool pattern.
	/// </summary>
	public void SetForceAi(bool bEnableForceAi, InGameUser eUser, string strAniTag = "", string strAniBool = "", bool bOn = false )
	{
		if(eUser == InGameUser.Player)
		{
			m_PlayerCharacter.IsForceAi = bEnableForceAi;
			m_PlayerCharacter.StopCurAni();

			if(bEnableForceAi)
				m_PlayerCharacter.ForceAIPartten(strAniTag, strAniBool);
		}
		else
		{
			m_NPCCharacter.IsForceAi = bEnableForceAi;
			m_NPCCharacter.StopCurAni();

			if(bEnableForceAi)
				m_NPCCharacter.ForceAIPartten(strAniTag, strAniBool);
		}
	}

    /// <summary>
    /// Called when a skill attack finishes. It stops the skill's object effect and clears the
    /// caster's Attack and Defense bools. During a story-mode finish KO it returns early so the
    /// finish camera and background stay. Otherwise it resets camera and background, and any state
    /// other than KO, including KO_FEVER, becomes Play.
    /// </summary>
    public void SkillAttackEnd(InGameUser isUser)
    {
        if(m_sSkillInfo.ObjectSkillEffectID > 0)
        {
            m_ObjectSkillEffect.StopObjectSkillEffect((EObjectSkillEffect)m_sSkillInfo.ObjectSkillEffectID, isUser);
        }

        if (isUser == InGameUser.Player)
        {
            m_PlayerCharacter.GetAnimator.SetBool("Attack", false);
            m_PlayerCharacter.GetAnimator.SetBool("Defense", false);
        }
        else
        {
            m_NPCCharacter.GetAnimator.SetBool("Attack", false);
            m_NPCCharacter.GetAnimator.SetBool("Defense", false);
        }

        if (m_GameState == InGameState.KO )
        {
            if (m_InGameRule.StoryModeFinish)    
                    return;
        }

        m_CameraAnimation.ResetCamera();

        m_InGameUI.SetBackgroundSkill(true, 0.5f);

        if (isUser == InGameUser.Player)
        {
            m_PlayerCharacter.CharacterEffect.PlaySkillBackground(false);
        }
        else
        {
            m_NPCCharacter.CharacterEffect.PlaySkillBackground(false);
        }

        if (m_GameState != InGameState.KO)
        {
            m_GameState = InGameState.Play;
        }
    }

    public void BuffandDeBuffSkillEnd()
    {
        // Play returns 0.115 seconds after a buff or debuff ends, unless a KO happened in between.
        StartCoroutine(BuffandDeBuffSkillEndDelayTime(0.115f));
    }
    IEnumerator BuffandDeBuffSkillEndDelayTime(float Delaytime)
    {
        yield return new WaitForSeconds(Delaytime);
        if (m_GameState != InGameState.KO)
        {
            m_GameState = InGameState.Play;
        }
    }

    /// <summary>
    /// The debuff goes to the opponent of isUser.
    /// </summary>
    public void DeBuff(InGameUser isUser, iSkillInfo skillInfo)
    {
        iSkillInfo TempInfo = skillInfo;

        if (isUser == InGameUser.Player)
        {
            NPCCharacter.SkilllAttributeCheck(TempInfo);
        }
        else
        {
            PlayerCharacter.SkilllAttributeCheck(TempInfo);
        }
    }

	/// <summary>
	/// Like the attribute helpers below, this applies the effect to the opponent of isUser, never
	/// to isUser.
	/// </summary>
	public void SkillBloodSucking(InGameUser isUser,int iBloodSuckingHealValue)
	{
		if(isUser == InGameUser.Player)
		{
			m_NPCCharacter.BloodSuckingHpUpdate(iBloodSuckingHealValue);
		}
		else
		{
			m_PlayerCharacter.BloodSuckingHpUpdate(iBloodSuckingHealValue);
		}
	}

    /// <summary>
    /// Checks the passive skill of the opponent of isUser for the Hyena attribute. AttributeProb2 /
    /// 100 is a percent rolled against 1 to 100; for example, 5000 succeeds when the roll is 50 or
    /// less. AttributeValue2 is written only on success.
    /// </summary>
    public bool IsSkillHyena(InGameUser isUser, ref int AttributeValue2)
    {
        iSkillInfo TempInfo = m_NPCCharacter.PassiveSkill;

        if(isUser == InGameUser.NPC)
            TempInfo = m_PlayerCharacter.PassiveSkill;

        if (TempInfo.AttributeType2 == (int)ESKILL_ATTR_TYPE.eSkillAttrType_Hyena)
        {
            int prob = TempInfo.AttributeProb2 / 100;
            int ran = UnityEngine.Random.Range(1, 101);

            if (prob >= ran)
            {
                AttributeValue2 = TempInfo.AttributeValue2;

                return true;
            }
        }

        return false;
	}

	/// <summary>
	/// Gives the opponent of isUser the Hyena heal value.
	/// </summary>
	public void SkillHyena(InGameUser isUser, int iHyenaHealValue)
	{
		if(isUser == InGameUser.Player)
		{
			m_NPCCharacter.HyenaHpUpdate(iHyenaHealValue);
		}
		else
		{
			m_PlayerCharacter.HyenaHpUpdate(iHyenaHealValue);
		}
	}

    public void CheckSkillDown(InGameUser isUser)
    {
        if (isUser == InGameUser.Player)
        {
            NPCCharacter.PlaySkillDown();
        }
        else
        {
            PlayerCharacter.PlaySkillDown();
        }
    }

    public void CheckSkillStun(InGameUser isUser)
    {
        if (isUser == InGameUser.Player)
        {
            NPCCharacter.PlaySkillStun();
        }
        else
        {
            PlayerCharacter.PlaySkillStun();
        }
    }

	public void CheckSacrifice(InGameUser isUser)
	{
		if (isUser == InGameUser.Player)
		{
			NPCCharacter.PlayVictimSacrifice();
		}
		else
		{
			PlayerCharacter.PlayVictimSacrifice();
		}
	}

    public void CheckDispel(InGameUser isUser)
    {
        if (isUser == InGameUser.Player)
        {
            NPCCharacter.PlaySkillDispel();
        }
        else
        {
            PlayerCharacter.PlaySkillDispel();
        }
    }

    public void CheckSeal(InGameUser isUser)
    {
        if (isUser == InGameUser.Player)
        {
            NPCCharacter.PlaySkillSeal();
        }
        else
        {
            PlayerCharacter.PlaySkillSeal();
        }
    }

    public void CheckFreezing(InGameUser isUser)
    {
        if (isUser == InGameUser.Player)
        {
            NPCCharacter.PlayFreezing();
        }
        else
        {
            PlayerCharacter.PlayFreezing();
        }
    }

    public void PlayThornsDamage(InGameUser isUser, int iDamage)
    {
        if (isUser == InGameUser.Player)
        {
            NPCCharacter.PlayThonrsDamage(iDamage);
        }
        else
        {
            PlayerCharacter.PlayThonrsDamage(iDamage);
        }
    }

    /// <summary>
    /// Works out the rune level of the current skill slot the same way as ApplySkillLevel. A
    /// level-7 IgnoreGuard rune makes the max-HP damage pierce guard.
    /// </summary>
    public void CheckMaxHPDamage(InGameUser isUser)
    {
        int SkillID = (isUser == InGameUser.Player) ? PlayerCharacter.GetSkillRunID[m_iSkillIndex] : NPCCharacter.GetSkillRunID[m_iSkillIndex];
        int Lvl = 1;

        if (SkillID > 0)
        {
            iSkillStoneItem StoneInfo = (isUser == InGameUser.Player) ? StaticData.Instance.GetSkillStoneItem[SkillID] : StaticData.Instance.GetSkillStoneItem[SkillID];

            Lvl = StoneInfo.SkillLvl;
        }

        ESKILL_LAST_LEVEL_UP_TYPE eLastLvlUpType = (ESKILL_LAST_LEVEL_UP_TYPE)m_sSkillInfo.LastLvlUpType;
        bool IsIgnoreGuard = false;

        if (Lvl == 7 && eLastLvlUpType == ESKILL_LAST_LEVEL_UP_TYPE.IgnoreGuard)
        {
            IsIgnoreGuard = true;
        }

        if (isUser == InGameUser.Player)
        {
            NPCCharacter.PlayMaxHPSkillDamage(IsIgnoreGuard);
        }
        else
        {
            PlayerCharacter.PlayMaxHPSkillDamage(IsIgnoreGuard);
        }
    }

    /// <summary>
    /// Same guard rule as CheckMaxHPDamage, applied to damage based on current HP.
    /// </summary>
    public void CheckCurrentHPDamage(InGameUser isUser)
    {
        int SkillID = (isUser == InGameUser.Player) ? PlayerCharacter.GetSkillRunID[m_iSkillIndex] : NPCCharacter.GetSkillRunID[m_iSkillIndex];
        int Lvl = 1;

        if (SkillID > 0)
        {
            iSkillStoneItem StoneInfo = (isUser == InGameUser.Player) ? StaticData.Instance.GetSkillStoneItem[SkillID] : StaticData.Instance.GetSkillStoneItem[SkillID];

            Lvl = StoneInfo.SkillLvl;
        }

        ESKILL_LAST_LEVEL_UP_TYPE eLastLvlUpType = (ESKILL_LAST_LEVEL_UP_TYPE)m_sSkillInfo.LastLvlUpType;
        bool IsIgnoreGuard = false;

        if (Lvl == 7 && eLastLvlUpType == ESKILL_LAST_LEVEL_UP_TYPE.IgnoreGuard)
        {
            IsIgnoreGuard = true;
        }

        if (isUser == InGameUser.Player)
        {
            NPCCharacter.PlayCurrentHPSkillDamage(IsIgnoreGuard);
        }
        else
        {
            PlayerCharacter.PlayCurrentHPSkillDamage(IsIgnoreGuard);
        }
    }

    /// <summary>
    /// Same level-7 IgnoreGuard test, returned to the caller instead of being applied.
    /// </summary>
    public bool CheckLastLevelSkillIgnoreGuard(InGameUser isUser)
    {
        int SkillID = (isUser == InGameUser.Player) ? PlayerCharacter.GetSkillRunID[m_iSkillIndex] : NPCCharacter.GetSkillRunID[m_iSkillIndex];
        int Lvl = 1;

        if (SkillID > 0)
        {
            iSkillStoneItem StoneInfo = (isUser == InGameUser.Player) ? StaticData.Instance.GetSkillStoneItem[SkillID] : StaticData.Instance.GetSkillStoneItem[SkillID];

            Lvl = StoneInfo.SkillLvl;
        }

        ESKILL_LAST_LEVEL_UP_TYPE eLastLvlUpType = (ESKILL_LAST_LEVEL_UP_TYPE)m_sSkillInfo.LastLvlUpType;
        bool IsIgnoreGuard = false;

        if (Lvl == 7 && eLastLvlUpType == ESKILL_LAST_LEVEL_UP_TYPE.IgnoreGuard)
        {
            IsIgnoreGuard = true;
        }
        return IsIgnoreGuard;
    }

    public void PlaySkillAtrribute(InGameUser isUser, ESKILL_ATTR_TYPE eSkillAttriType)
    {
        CharacterEffect TargetChar = (isUser == InGameUser.Player) ? PlayerCharacter.CharacterEffect : NPCCharacter.CharacterEffect;
        TargetChar.PlaySkillAttribute(eSkillAttriType);

    }
    public void StopSkillAtrribut(InGameUser isUser, ESKILL_ATTR_TYPE eSkillAttriType)
    {
        CharacterEffect TargetChar = (isUser == InGameUser.Player) ? PlayerCharacter.CharacterEffect : NPCCharacter.CharacterEffect;
        TargetChar.StopSkillAttribute(eSkillAttriType);

    }

    /// <summary>
    /// Routes the check to the CommonSkill set up for that side in Start.
    /// </summary>
    public bool CommonActiveSkillCheck(ESKILL_ATTR_TYPE eSkillAttrType, InGameUser isUser)
    {
        CommonSkill TempSkill = (isUser == InGameUser.Player) ? m_CommonPlayerSkill : m_CommonNPCSkill;
        return TempSkill.CommonActiveSkillCheck(eSkillAttrType);
    }

    public void SetUI()
    {
        m_InGameRule.SetUI();
    }

    /// <summary>
    /// Revival puts the NPC's HP bar and the BGM back, clears the KO flag and resumes play.
    /// </summary>
    public void LoadRevivalUI()
    {
        m_InGameRule.SetUI();
        m_InGameUI.UpdateHP(InGameUser.NPC);
        m_InGameUI.PlayBGM();

        m_bKO = false;

        m_InGameUI.m_PanelInGame.SetRevivalUI();
        m_GameState = InGameState.Play;
    }

    public void ChangeCharacter(int index, InGameUser isUser = InGameUser.Player)
    {
        m_InGameRule.ChangeCharacter(index, isUser);
    }

	public void Half_Resume()
	{
		m_InGameRule.Half_Resume();
	}
	public void IndicateHit(InGameUser isUser , bool isCritical,int iDamage)
	{
		if(isCritical)
		{
			m_InGameUI.PlayCriticleFlash();
		}
		m_InGameUI.IndicateHit(isUser, isCritical,iDamage);
	}

	public void RefreshReward(int iCoupon)
	{
		m_InGameUI.RefreshCoupon(iCoupon);
	}

	public Animator GetAnimatorStateInfo(InGameUser isUser)
	{
		if(isUser == InGameUser.Player)
			return m_PlayerCharacter.GetAnimator;
		else
			return m_NPCCharacter.GetAnimator;
			
	}

	public int	GetAttackCount(InGameUser isUser)
	{
		if(isUser == InGameUser.Player)
			return m_PlayerCharacter.AttackCount;
		else
			return m_NPCCharacter.AttackCount;
	}

    public bool UserFeverMode(InGameUser isUser)
    {
        if (isUser == InGameUser.Player)
            return m_bFeverPlayerMode;
        else
            return m_bFeverNPCMode;
    }
   
	/// <summary>
	/// Loads a prefab from Resources by path and attaches it under parent at pos with unit scale. A
	/// path that loads nothing makes Instantiate fail.
	/// </summary>
	public GameObject InstantiateMainPanelMember(string path, Transform parent,Vector3 pos)
	{
		GameObject go = Instantiate(Resources.Load(path)) as GameObject;

		go.transform.parent		= parent;
		go.transform.localPosition= pos;
		go.transform.localScale	= Vector3.one;
		
		return go;
	}

    /// <summary>
    /// Moves both slots to z = -20, hides the player, forces garbage collection and unloads unused
    /// assets. The new NPC is then set up in the CharacterLoad coroutine.
    /// </summary>
    public void LoadInfinityNPCCharacter()
    {
        m_CharacterManager.PlayerSlot._transform.localPosition = new Vector3(0.0f, 0.0f, -20.0f);
        m_CharacterManager.NPCSlot._transform.localPosition = new Vector3(0.0f, 0.0f, -20.0f);

        CharacterSlot TempNPCSlot = m_CharacterManager.NPCSlot;

        PlayerCharacter.SetActive(false);

        System.GC.Collect();
        System.GC.WaitForPendingFinalizers();
        Resources.UnloadUnusedAssets();

        StartCoroutine(CharacterLoad(TempNPCSlot));
    }

    /// <summary>
    /// Waits for the end of the frame, shows network loading, waits 1 s, shows the player again,
    /// waits 1 s and hides loading. It then takes the new NPC from the character manager, rebuilds
    /// UI and AI animator data, and puts the slots back at the origin.
    /// </summary>
    public IEnumerator CharacterLoad(CharacterSlot TempNPCSlot)
    {
        yield return new WaitForEndOfFrame();
        m_InGameUI.StartNetworkLoading();
        yield return new WaitForSeconds(1.0f);
        PlayerCharacter.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        m_InGameUI.StopNetworkLoading();

        NPCCharacter = Instance.m_CharacterManager.CharacterNPC;
        
        m_InGameUI.SetNPCUI();
        NPCCharacter.AI_SetAnimatorInfo();
        PlayerCharacter.AI_SetAnimatorInfo();
        m_InGameUI.SetInteractionCenterUI();

        NPCCharacter.RefereshAnimatorController();
        

        m_CharacterManager.PlayerSlot._transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        TempNPCSlot._transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        // A boss NPC gets the boss notice and background and the state is left unchanged. Any
        // other NPC plays its appearance and the state becomes Play.
        if(NPCCharacter.GetCharacterInfo.DirectingType == DirectingType.Boss)
        {
            m_InGameUI.PlayNoticeBoss();
            m_InGameUI.SetBackgroundBoss(true);
        }
        else
        {
            NPCCharacter.PlayAppearance();
            GameState = InGameState.Play;
        }
        IsKO = false;
    }



    /// <summary>
    /// Returns true when actions are blocked: not ready, between rounds, in KO, KO_FEVER or Skill,
    /// or either character Invincible.
    /// </summary>
    public bool IsAction()
    {
        bool bPlayerInvincibleState = m_CharacterManager.PlayerSlot.GetAnimator.GetBool("Invincible");
        bool bNPCInvincibleState = m_CharacterManager.NPCSlot.GetAnimator.GetBool("Invincible");

        if (IsReady == false)
            return true;

        if (IsNextRoundStart == false)
            return true;

        if (m_GameState == InGameState.KO)
            return true;
        
        if (m_GameState == InGameState.KO_FEVER)
            return true;

        if (m_GameState == InGameState.Skill)
            return true;

        if (bNPCInvincibleState == true || bPlayerInvincibleState == true)
            return true;

        return false;
    }

    /// <summary>
    /// Only PvPBattle counts. RankingArena does not, although the KO timer treats both alike.
    /// </summary>
    public bool IsPvPMode()
    {
        if (StartGameInfo.GameType == EGAME_TYPE.eGameType_PvPBattle)
            return true;

        return false;
    }

    public bool IsSkillAttribute2Apply(InGameUser isUser)
    {
        if(isUser == InGameUser.Player)
            return NPCCharacter.IsSkiilAttribute2Apply;
        else
            return PlayerCharacter.IsSkiilAttribute2Apply;
    }

    /// <summary>
    /// Null until the first Awake has run SetCommonData.
    /// </summary>
    public static InGameSystem Instance
    {
		get { return m_instance; }
    }

    /// <summary>
    /// Both readiness flags come from the current rule, so they need SetMode to have run.
    /// </summary>
    public bool IsReady
    {
        get { return InGameRule.IsReady; }
    }

    public bool IsNextRoundStart
    {
        get { return InGameRule.NextSetpRound; }
    }

    public bool IsKO
    {
        get { return m_bKO; }
        set { m_bKO = value; }
    }

    public bool IsNextCharacter
    {
        get { return m_bNextCharacter; }
    }

    public bool IsUserFinish
    {
        get { return m_bUserFinish; }
    }
    public bool IsGameFinish
    {
        get { return m_bGameFinish; }
    }
    public bool IsFriendCall
    {
        get{return m_InGameRule.IsFriendCall;}
    }

    public bool IsFriendAutoBattle
    {
        get { return m_InGameRule.IsFriendAutoBattle; }
    }

    public Character PlayerCharacter
    {
        get { return m_PlayerCharacter; }
        set { m_PlayerCharacter = value; }
    }

    public Character NPCCharacter
    {
        get { return m_NPCCharacter; }
        set { m_NPCCharacter = value; }
    }

    public iSkillInfo SkillInfo
    {
        get { return m_sSkillInfo; }
        set { m_sSkillInfo = value; }
    }

    public int GetSkillIndex
    {
        get { return m_iSkillIndex; }
    }

    public int SetSkillIndex
    {
        set { m_iSkillIndex = value; }
    }

    public iCharacterInfo[] DummyPlayerInfo
    {
        get { return m_DummyPlayerInfo; }
    }

    public iCharacterInfo[] DummyNPCInfo
    {
        get { return m_DummyNPCInfo; }
    }

    public float PlayTime
    {
        get { return m_PlayTime; }
    }

    public bool FeverPlayerMode
    {
        get { return m_bFeverPlayerMode; }
    }

    public bool FeverNPCMode
    {
        get { return m_bFeverNPCMode; }
    }

    public bool IsFriend
    {
        get { return m_isFriend; }
    }

    public InGameUser PlaySkilUser
    {
        get { return m_ePlaySkillUser; }
        set { m_ePlaySkillUser = value; }
    }

    public float FeverPlayerValue
    {
        get { return m_fFeverPlayerValue; }
    }

    public float FeverNPCValue
    {
        get { return m_fFeverNPCValue; }
    }

    public float FeverPlayerTime
    {
        get { return m_fFeverPlayerTime; }
    }

    public float FeverNPCTime
    {
        get { return m_fFeverNPCTime; }
    }
    
    public InGameState GameState
    {
        get { return m_GameState; }
        set { m_GameState = value; }
    }

    public InGameRule InGameRule
    {
        get { return m_InGameRule; }
    }

    public int NPCCount
    {
        get { return m_iNPCCount; }
        set { m_iNPCCount = value; }
    }

    public int RevivalCount
    {
        get { return m_RevivalCount; }
        set { m_RevivalCount = value; }
    }

    public int NPC_AIType
    {
        get { return m_NPCAIType; }
    }

    public int GetInfinityRound
    {
        get { return m_InfinityRound; }
    }

    public int SetInfinityRound
    {
        set { m_InfinityRound = value; }
    }

    /// <summary>
    /// m_listRoundInfo exists only in infinity battles, so these list members are only valid in
    /// that mode.
    /// </summary>
    public void SetInfinityRoundCountandPlayTime(RoundInfo info)
    {
        m_listRoundInfo.Add(info);
    }

    public void ClearInfinityRoundCountandPlayTime()
    {
        m_listRoundInfo.Clear();
    }

    public List<RoundInfo> GetInfinityRoundCountandPlayTime
    {
        get { return m_listRoundInfo; }
    }

    public bool isPause
    {
        get { return m_bPauese; }
    }

    public bool SetPause
    {
        set { m_bPauese = value; }
    }

    public bool isPvPBattleKOTime
    {
        get { return m_bPvPBattleKOTimeCheck; }
    }

    public bool SetPvPBattleKOTime
    {
        set { m_bPvPBattleKOTimeCheck = value; }
    }
}
