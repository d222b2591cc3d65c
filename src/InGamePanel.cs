/*
 * Drives the in-battle HUD. It wires button clicks and two static battle events on enable and
 * unwires them on disable. Each frame, Update ticks per-mode timers that all use scaled delta
 * time: skill cooldowns, the helper call, bench-swap cooldowns, bench HP recovery and boss-phase
 * cooldowns. Those timers live in arrays shared by three groups of methods: SetPlayerUI and
 * SetNPCUI fill them, the click handlers and auto-swap logic read them, and the check methods
 * advance them and redraw covers and labels. SetPlayerUI and SetNPCUI must run before the first
 * tick for the bars and covers to mean anything, and Start hides the panel until other code
 * enables it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MuhanDefine;
using SytaLin;

/// <summary>
/// Almost every decision below reads the game mode from MuhanDefine.StartGameInfo.GameType and live
/// battle state from the InGameSystem singleton. The component itself holds only timers, flags and
/// widget references.
/// </summary>
public class InGamePanel : MonoBehaviour
{
	/// <summary>
	/// HP ratio threshold for automatic swaps. ChangeHPCheck swaps out an active character whose
	/// ratio is at or below 0.3. For the player it also requires a bench candidate at 0.3 or above.
	/// It is also the starting value of m_fNPCChangeHPRate until SetData randomizes that.
	/// </summary>
	private const float PLAYER_CHANGE_HP_RATE = 0.3f;

	public GameObject m_BtnCounterAttack;

	/// <summary>
	/// SetPvPRound activates the first N entries, where N is the current win count, so N must never
	/// exceed the array length. Entries are never deactivated here.
	/// </summary>
	public GameObject[] m_objPlayerWinCount;
	public GameObject[] m_objNPcWinCount;

	public UISprite m_SP_Flash;

	public GameObject m_objFeverBackgroundEffect;

	/// <summary>
	/// The skill arrays from here to m_AniSkillReadyComplete run in parallel by skill slot 0 to 3.
	/// m_SkillLock and m_SkillGuide have no entry for slot 0 and are read at slot minus one.
	/// </summary>
	public UISprite[] m_SP_SkillCoolTimeCover;
	public UITexture[] m_SkillBtnTexture;
	public UISprite[] m_SkillBtnBadgeTexture;
	public UILabel[] m_LabelSkillCoolTimeNum;
	public GameObject[] m_BtnSkill;
	public GameObject[] m_PassiveSkillEffect;
	public GameObject[] m_SkillLock;
	public GameObject[] m_SkillGuide;
	public Animation[] m_AniSkillReadyComplete;
	
	public Animation m_AniAutoBattle;
	public GameObject m_BtnAutoBattle;
	public GameObject m_BtnAutoBattleLock;
	public GameObject m_BtnAutoBattleLockMsg;
	/// <summary>
	/// Set in SetPlayerUI for RankingArena. While set, OnClickAutoBattle shows the lock message
	/// instead of toggling, and the skill button colliders are disabled.
	/// </summary>
	private bool m_bIsAutoBattleLock = false;
	/// <summary>
	/// Awake captures the global auto-battle flag in RankingArena and OnDisable writes it back,
	/// because SetPlayerUI forces the flag on for that mode.
	/// </summary>
	private bool m_bOldInGamePlayerAutoBattle;

	public GameObject m_BtnFriendCall;
	public UITexture m_FriendBtnTexture;
	public UILabel m_LabelFriendCoolTimeNum;
	public UISprite m_SP_FriendCoolTimeCover;
	public UISprite m_SP_FriendAttributeColorFrame;
	public UISprite m_SP_FriendAttributeColor;

	public GameObject m_BtnPause;
	public UILabel[] m_LabelNPCCount;

	public GameObject[] m_BtnChangeCharacter;
	public GameObject[] m_BtnNPCChangeCharacter;
	public UISprite[] m_PlayerChangeHPBar;
	public UISprite[] m_NPCChangeHPBar;

	public UITexture m_TexturePlayer;
	public UITexture m_TextureNPC;

	public UISprite m_TextureInteractionPlayer;
	public UISprite m_AttributeColorPlayer;
	public UISprite m_TextureInteractionNPC;
	public UISprite m_AttributeColorNPC;
	public UITexture[] m_TextureChangePlayer;
	public UISprite[] m_AttributeColorChangePlayer;
	public UITexture[] m_TextureChangeNPC;
	public UISprite[] m_AttributeColorChangeNPC;
	public UISprite[] m_TextureChangeInteractionPlayer;
	public UISprite[] m_TextureChangeInteractionNPC;
	public UILabel[] m_LabelPlayerChangeCoolTime;
	public UILabel[] m_LabelNPCChangeCoolTime;
	public UISprite[] m_PlayerTextureCover;
	public UISprite[] m_NPCTextureCover;
	public UISprite m_TextureCenterInteractionPlayer;
	public UISprite m_TextureCenterInteractionNPC;
	public Animation m_AniCenterInteraction;
	public GameObject m_CenterInteractionPlayer;
	public GameObject m_CenterInteractionNPC;
	
	public GameObject[] m_arrChangePlayer;
	public GameObject[] m_arrChangeNPC;

	public UILabel[] m_LabelPlayerWinCount;
	public UILabel[] m_LabelNPCWinCount;

	public SysFontText m_LabelNewPvPBattlePlayerNickName;
	public SysFontText m_LabelNewPvPBattleNPCNickName;

	public GameObject m_objPlayerCount;
	public GameObject m_objRoundCount;
	public GameObject m_objRewardBox;
	public UILabel m_LabelPlayerCount;
	public UILabel m_LabelRoundCount;
	
	public GameObject m_BtnNormalSpeed;
	public GameObject m_BtnFastSpeed;

	public Transform m_tfFeverEnemy;
	public Transform m_tfFeverPlayer;

	/// <summary>
	/// Set in SetData when a helper character exists and cleared once the reuse-colleague skill is
	/// used. SetReuseColleague reads it to decide whether that skill button stays clickable.
	/// </summary>
	private bool m_bFirstReuseColleague = false;
	private float m_timerShowBtnCounterAttack = 0f;
	
	/// <summary>
	/// Created lazily by LoadPause and then reused. It stays null in modes for which LoadPause has
	/// no prefab, and PlayPause then gives up.
	/// </summary>
	private GameObject m_PanelPause;

	/// <summary>
	/// Skill slot that summons the helper instead of casting, or -1 for none. SkillCoolTimeCheck
	/// skips it, and UseSkill branches on it.
	/// </summary>
	public int m_nSkillReuseColleagueIndex = -1;

	/// <summary>
	/// Player skill cooldowns are in seconds. m_fSkillPlayerCoolTime holds each slot's full
	/// duration. The matching Current entry is set to that duration on use and counts down to 0,
	/// and 0 means ready.
	/// </summary>
	private float[] m_fSkillPlayerCoolTime = new float[4];
	private float[] m_fSkillPlayerCurrentCoolTime = new float[4];
	/// <summary>
	/// NPC cooldowns are sized for seven slots. They count down in SkillCoolTimeCheck with no UI,
	/// and other code reaches them through the SkillNPC properties at the end of the class.
	/// </summary>
	private float[] m_fSkillNPCCoolTime = new float[7];
	private float[] m_fSkillNPCCurrentCoolTime = new float[7];
	/// <summary>
	/// One-shot guards, so that the "skill ready" animation and sound play once per cooldown. They
	/// are reset to true whenever the slot's timer is at or below 0.
	/// </summary>
	private bool[] m_bSkillCoolTimeBackSoundCheck = new bool[4] { true, true, true, true };

	/// <summary>
	/// Parallel lists for boss phase skills, filled together in SetNPCUI, where one index means one
	/// phase. Unlike player skills, the Current value counts up toward the full cooldown, and
	/// reaching it means ready.
	/// </summary>
	private List<float> m_fSkillBossPhaseCoolTime = new List<float>();
	private List<float> m_fSkillBossPhaseCurrentCoolTime = new List<float>();
	private List<float> m_fSkillBossPhaseHPMinRate = new List<float>();
	private List<float> m_fSkillBossPhaseHPMaxRate = new List<float>();
	private List<int> m_iSkillBossPhaseID = new List<int>();

	/// <summary>
	/// Slot of the skill whose table SkillType is 3, or -1. SkillCoolTimeCheck skips it, and
	/// SetPlayerUI disables its collider.
	/// </summary>
	public int m_nPassiveSkillIndex = -1;

	/// <summary>
	/// Counts up from 0 while the helper is fighting, after FriendCall resets it.
	/// FriendCoolTimeCheck swaps back to slot 0 once it reaches 15 s, so the initial 15 only
	/// matters until the first call.
	/// </summary>
	private float m_fFriendCallCoolTime = 15f;
	private bool m_bFriendCall = false;

	private Transform m_MainUIRootAnchor;

	/// <summary>
	/// Kept as text because it is only ever appended to the "n/total" NPC counter labels.
	/// </summary>
	private string m_strTotalNPCCount = "1";

	/// <summary>
	/// Bench-swap timers, one per bench slot. They count up, and a slot is ready once its value
	/// reaches the base cooldown minus that character's equipment reduction. Starting at 30 means
	/// that, with no reduction, both slots are ready at once.
	/// </summary>
	private float[] m_fChangePlayerCoolTime = new float[2] { 30f, 30f };
	private float[] m_fChangeNPCCoolTime = new float[2] { 30f, 30f };
	private bool[] m_bChangePlayerCoolTimeBackSoundCheck = new bool[4] { true, true, true, true };
	private bool[] m_bChangeNPCCoolTimeBackSoundCheck = new bool[4] { true, true, true, true };

	/// <summary>
	/// Base swap cooldowns in seconds. The per-character equipment reduction is subtracted from
	/// these at every readiness check.
	/// </summary>
	private float m_fCombiNationChangePlayerCoolTime = 30f;
	private float m_fCombiNationChangeNPCCoolTime = 30f;
	/// <summary>
	/// Minimum HP ratio an NPC bench candidate needs before the NPC auto-swaps. SetData replaces it
	/// with a random value between 0.30 and 0.51.
	/// </summary>
	private float m_fNPCChangeHPRate = PLAYER_CHANGE_HP_RATE;
	/// <summary>
	/// Bench HP recovery state, indexed by bench slot (list position minus one). The arrays hold
	/// total elapsed time (capped at 60 s), a per-second accumulator that triggers each heal tick,
	/// and an active flag.
	/// </summary>
	private float[] m_fRecoveryChangePlayer = new float[2];
	private float[] m_fRecoveryChangeNPC = new float[2];
	private float[] m_fRecoveryChangePlayerCheck = new float[2];
	private float[] m_fRecoveryChangeNPCCheck = new float[2];
	private bool[] m_bRecoveryChangePlayer = new bool[2];
	private bool[] m_bRecoveryChangeNPC = new bool[2];

	/// <summary>
	/// Each clip is loaded from an asset bundle on first use and cached in its field, so later
	/// plays skip the load.
	/// </summary>
	private AudioClip m_AudioSkillBtn;
	private AudioClip m_AudioBtnFriendCall;
	private AudioClip m_AudioCoolTimeBackSkill;
	private AudioClip m_AudioBtnAutoBattleOn;
	private AudioClip m_AudioBtnAutoBattleOff;
	private AudioClip m_AudioCoolTimeBackCharChange;
	private AudioClip m_AudioCharChange;
	private AudioClip m_AudioBtn;
	private AudioClip m_AudioCounterAttack;
	
	private void Awake()
	{
		// SetData runs in Awake, so labels, the helper button and the speed buttons are prepared
		// before Start deactivates the panel.
		SetData();
		if(MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_RankingArena) m_bOldInGamePlayerAutoBattle = MuhanDefine.Define.Instance.InGamePlayerAutoBattle;
	}

	private void Start()
	{
		// isBtnPauseActive returns true in PvPBattle and RankingArena, so in those modes the pause
		// button is hidden.
		if(isBtnPauseActive()) m_BtnPause.SetActive(false);
		// Deactivates this GameObject, which also fires OnDisable. The panel stays hidden until
		// other code activates it, and activation fires OnEnable again.
		thisAnimationStop();
	}
	
	private void OnEnable()
	{
		// Handlers are added here and removed in OnDisable, so repeated enable and disable cycles
		// never stack duplicate subscriptions. Slot 0 gets no press handler because SetSkillGuide
		// reads m_SkillGuide at index minus one.
		UIEventListener.Get(m_BtnSkill[0]).onClick += OnClickSkill_1;
		UIEventListener.Get(m_BtnSkill[1]).onClick += OnClickSkill_2;
		UIEventListener.Get(m_BtnSkill[2]).onClick += OnClickSkill_3;
		UIEventListener.Get(m_BtnSkill[3]).onClick += OnClickSkill_4;
		// Removal in OnDisable works with a freshly created delegate because delegate equality
		// compares target and method, not instance identity.
		UIEventListener.Get(m_BtnSkill[1]).onPress += new UIEventListener.BoolDelegate(OnPressSkill_2);
		UIEventListener.Get(m_BtnSkill[2]).onPress += new UIEventListener.BoolDelegate(OnPressSkill_3);
		UIEventListener.Get(m_BtnSkill[3]).onPress += new UIEventListener.BoolDelegate(OnPressSkill_4);
		
		UIEventListener.Get(m_BtnAutoBattle).onClick += OnClickAutoBattle;

		UIEventListener.Get(m_BtnFriendCall).onClick += OnClickFriendCall;

		UIEventListener.Get(m_BtnPause).onClick += OnClickPause;
		
		UIEventListener.Get(m_BtnChangeCharacter[0]).onClick += OnClickChangeCharacter_1;
		UIEventListener.Get(m_BtnChangeCharacter[1]).onClick += OnClickChangeCharacter_2;

		UIEventListener.Get(m_BtnNormalSpeed).onClick += OnClickGameNormalSpeed;
		UIEventListener.Get(m_BtnFastSpeed).onClick += OnClickGameFastSpeed;

		// These are static events, so the matching removal in OnDisable is what stops them from
		// calling into a disabled or destroyed panel.
		InGameSystemEvent.CRITICAL_EFFECT_EVENT += PlayCriticalFlash;
		InGameSystemEvent.FEVER_EFFECT_EVENT += SetFeverBackgroundEffect;

		UIEventListener.Get( m_BtnCounterAttack ).onClick += onClickCounterAttack;
	}

	private void OnDisable()
	{
		UIEventListener.Get(m_BtnSkill[0]).onClick -= OnClickSkill_1;
		UIEventListener.Get(m_BtnSkill[1]).onClick -= OnClickSkill_2;
		UIEventListener.Get(m_BtnSkill[2]).onClick -= OnClickSkill_3;
		UIEventListener.Get(m_BtnSkill[3]).onClick -= OnClickSkill_4;
		UIEventListener.Get(m_BtnSkill[1]).onPress -= new UIEventListener.BoolDelegate(OnPressSkill_2);
		UIEventListener.Get(m_BtnSkill[2]).onPress -= new UIEventListener.BoolDelegate(OnPressSkill_3);
		UIEventListener.Get(m_BtnSkill[3]).onPress -= new UIEventListener.BoolDelegate(OnPressSkill_4);
		
		UIEventListener.Get(m_BtnAutoBattle).onClick -= OnClickAutoBattle;
		
		UIEventListener.Get(m_BtnFriendCall).onClick -= OnClickFriendCall;
		
		UIEventListener.Get(m_BtnPause).onClick -= OnClickPause;
		
		UIEventListener.Get(m_BtnChangeCharacter[0]).onClick -= OnClickChangeCharacter_1;
		UIEventListener.Get(m_BtnChangeCharacter[1]).onClick -= OnClickChangeCharacter_2;

		UIEventListener.Get(m_BtnNormalSpeed).onClick -= OnClickGameNormalSpeed;
		UIEventListener.Get(m_BtnFastSpeed).onClick -= OnClickGameFastSpeed;
		
		InGameSystemEvent.CRITICAL_EFFECT_EVENT -= PlayCriticalFlash;
		InGameSystemEvent.FEVER_EFFECT_EVENT -= SetFeverBackgroundEffect;

		// Undoes the forced auto-battle of RankingArena so the player's own setting survives the
		// match.
		if( MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_RankingArena) MuhanDefine.Define.Instance.InGamePlayerAutoBattle = m_bOldInGamePlayerAutoBattle;

		UIEventListener.Get( m_BtnCounterAttack ).onClick -= onClickCounterAttack;
	}
	
	private void Update()
	{
		// All timers advance with Time.deltaTime, which follows Time.timeScale. They freeze while
		// paused (scale 0) and run 1.5 times faster in fast-speed mode.
		ModeCheckList();
		// Escape toggles the pause. If the pause panel is open it is closed and play resumes;
		// otherwise PlayPause is attempted under its usual guards.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(m_PanelPause != null && m_PanelPause.activeSelf == true)
			{
				// Resumes at the speed the player chose, matching the 1.5 and 1 values set by the
				// speed buttons.
				if(MuhanDefine.Define.Instance.InGameSpeed == true) Time.timeScale = 1.5f;
				else Time.timeScale = 1f;
				InGameSystem.Instance.SetPause = false;
				m_PanelPause.SetActive(false);
			}
			else PlayPause();
		}

		CheckPlayerDefenceFeverCounterAttack();
	}

	void CheckPlayerDefenceFeverCounterAttack() {
	}
	
	/// <summary>
	/// Nothing ticks once StoryModeFinish is set. For example, in RankingArena only skill cooldowns
	/// tick. In InfinityPvE the boss-phase cooldowns also tick. Every other mode also runs the
	/// helper timer, bench-swap cooldowns and bench recovery.
	/// </summary>
	private void ModeCheckList()
	{
		if(InGameSystem.Instance.InGameRule.StoryModeFinish == false)
		{
			SkillCoolTimeCheck();
			if(!isNewPvPMode())
			{
				if(!isInfinityPvEMode())
				{
					FriendCoolTimeCheck();
					ChangeCharacterCoolTimeCheck();
					RecoveryChangeCharacterCheck();
				}
				SkillBossPhaseCoolTimeCheck();
			}
		}
	}
	
	private void OnApplicationPause(bool isPause)
	{
		// When the application is backgrounded, a pause is requested. PlayPause's own guards may
		// still refuse it, for example in PvP modes.
		if(isPause == true) PlayPause();
	}
	
	private void SetData()
	{
		// The helper button appears when the start info carries a helper with a positive CharID,
		// or when the battle system already flags a helper.
		if(MuhanDefine.StartGameInfo.FriendChar.CharID > 0 || InGameSystem.Instance.IsFriend == true)
		{
			int eType = MuhanDefine.StartGameInfo.FriendChar.ElementalType;
			m_BtnFriendCall.SetActive(true);
			SetCharPortrait(ref m_FriendBtnTexture, MuhanDefine.StartGameInfo.FriendChar.Grade, MuhanDefine.StartGameInfo.FriendChar.strCharID );
			m_LabelFriendCoolTimeNum.text = string.Empty;
			m_SP_FriendCoolTimeCover.fillAmount = 0f;
			
			// Elemental types are stored one-based, and GetEleementalName takes the zero-based
			// index, hence eType - 1.
			m_SP_FriendAttributeColor.spriteName = "IconStance" + InGameDefine.GetEleementalName(eType - 1);
			m_SP_FriendAttributeColor.MakePixelPerfect();

			if( m_SP_FriendAttributeColorFrame != null ) {
				m_SP_FriendAttributeColorFrame.color = Define.Instance.GetColorCharacterElementType(eType);
			}

			m_bFirstReuseColleague = true;
		}
		else m_BtnFriendCall.SetActive(false);
			
		// Story and special modes read the NPC total from the selected act and stage, and other
		// modes use the death-match count. Counters start at "1/total".
		if(MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_StoryMode || MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_SpecialMode) m_strTotalNPCCount = StaticData.Instance.get_stageNPCCount(GameMain.m_selectAct, GameMain.m_selectstage).ToString();
		else m_strTotalNPCCount = StaticData.Instance.get_DeathMatchNPCCount().ToString();
		
		for(int i=0; i<m_LabelNPCCount.Length; i++) m_LabelNPCCount[i].text = "1/" + m_strTotalNPCCount;

		// Random.Range with float arguments includes both ends. For example, a draw of 42 gives a
		// threshold of 0.42.
		m_fNPCChangeHPRate = UnityEngine.Random.Range( 30f, 51f ) / 100f;

		// The speed buttons are configured only once the tutorial page is at least 60, and
		// otherwise timeScale is left as it is. The visible button shows the current speed, and
		// clicking it switches to the other.
		if(IsFastSpeedMode() == true)
		{
			if(MuhanDefine.Define.Instance.InGameSpeed == true)
			{
				m_BtnFastSpeed.SetActive(true);
				m_BtnNormalSpeed.SetActive(false);
				Time.timeScale = 1.5f;
			}
			else
			{
				m_BtnFastSpeed.SetActive(false);
				m_BtnNormalSpeed.SetActive(true);
				Time.timeScale = 1f;
			}
		}

		// Cached as the parent for the pause panel that LoadPause creates later.
		m_MainUIRootAnchor = InGameSystem.Instance.m_InGameUI.GetMainUIRootAnchor._transform;

		m_LabelNewPvPBattlePlayerNickName.Text = MuhanDefine.iLogin.Inst.nickname;
		m_LabelNewPvPBattleNPCNickName.Text = MuhanDefine.iPvPBattleTeamInfo.NickName;

		// InfinityPvE shows player and round counters instead of the NPC "n/total" counter, so
		// those labels are blanked.
		if(MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_InfinityPvEBattle)
		{
			m_objPlayerCount.SetActive(true);
			m_objRoundCount.SetActive(true);
			m_objRewardBox.SetActive(false);

			for(int i=0; i<m_LabelNPCCount.Length; i++) m_LabelNPCCount[i].text = string.Empty;
		}
		else
		{
			m_objPlayerCount.SetActive(false);
			m_objRoundCount.SetActive(false);
		}

		SetChangePlayerCoolTime();
		SetChangeNPCCoolTime();
	}

	/// <summary>
	/// Stress-test modes return before assigning and keep the field's current value. All other
	/// modes set the base player swap cooldown to 30 s.
	/// </summary>
	private void SetChangePlayerCoolTime()
	{
		float fOriginalCoolTime = 30f;
		
		if(MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_BreakDownStressForNPC || MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_BreakDownStressForObject ) {return;}

		m_fCombiNationChangePlayerCoolTime = fOriginalCoolTime;
	}
	
	/// <summary>
	/// The same as the player version, but it also keeps the current value in story, special,
	/// InfinityPvE and PenetrateBuilding modes.
	/// </summary>
	private void SetChangeNPCCoolTime()
	{
		float fOriginalCoolTime = 30f;
		
		if(MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_BreakDownStressForNPC || MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_BreakDownStressForObject ) {return;}
		if(MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_StoryMode || MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_SpecialMode ) {return;}
		if(MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_InfinityPvEBattle || MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_PenetrateBuilding)
		{
			return;
		}

		m_fCombiNationChangeNPCCoolTime = fOriginalCoolTime;
	}

	/// <summary>
	/// Subscribed to FEVER_EFFECT_EVENT, so the event's flag directly shows or hides the background
	/// effect.
	/// </summary>
	public void SetFeverBackgroundEffect(bool bOn)
	{
		m_objFeverBackgroundEffect.SetActive(bOn);
	}

	public void PlayCriticalFlash()
	{
		// Each critical hit starts its own coroutine. Overlapping flashes all write
		// m_SP_Flash.color, so whichever runs last in a frame decides that frame's alpha.
		StartCoroutine(DoFloash(0.1f));
	}
	
	/// <summary>
	/// Fades the flash alpha linearly from 0.75 to 0 over fSec of scaled time. With fSec 0.1, after
	/// 0.05 s the alpha is (0.05 / 0.1) × 0.75 = 0.375. Because deltaTime is 0 at timeScale 0, a
	/// flash started during pause holds its alpha.
	/// </summary>
	private IEnumerator DoFloash(float fSec)
	{
		float fOrgSec = fSec;
		float fAlpha = 0.75f;
		Color col = Color.white;
		col.a = fAlpha;

		while(true)
		{
			fSec -= Time.deltaTime;
			if(fSec <= 0f) break;
			else
			{
				col.a = (fSec / fOrgSec) * fAlpha;
				m_SP_Flash.color = col;
				// Yields once per frame. When the remaining time reaches 0 or below, the loop
				// breaks and the alpha is forced to 0, so no residual tint is left behind.
				yield return new WaitForEndOfFrame();
			}
		}
		col.a = 0f;
		m_SP_Flash.color = col;
	}
	
	private void SkillCoolTimeCheck()
	{
		// The loop is bounded by the player's skill count, not by the array size, so skill slots
		// beyond that count are never touched here.
		int currentCount = InGameSystem.Instance.m_CharacterManager.CharacterPlayer.GetSkillID.Count;
		for(int i=0; i<currentCount; i++)
		{
			if(m_nSkillReuseColleagueIndex == i) continue;
			if(m_nPassiveSkillIndex == i) continue;

			if(m_fSkillPlayerCurrentCoolTime[i] > 0f)
			{
				m_fSkillPlayerCurrentCoolTime[i] -= Time.deltaTime;
				// Mathf.RoundToInt rounds halves to even, so the label reads 0 once 0.5 s or less
				// remains. The ready animation and sound therefore fire slightly before the timer
				// actually reaches 0.
				int index = Mathf.RoundToInt(m_fSkillPlayerCurrentCoolTime[i]);
				
				if(index == 0 )
				{
					if(m_bSkillCoolTimeBackSoundCheck[i] == true)
					{	
						m_bSkillCoolTimeBackSoundCheck[i] = false;
						m_AniSkillReadyComplete[i].PlayQueued("IngameEffectSkillReady", QueueMode.PlayNow);
						if( (UnityEngine.Object)null == (UnityEngine.Object)m_AudioCoolTimeBackSkill ) {
							InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("UI_CoolTimeBackSkill.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_AudioCoolTimeBackSkill );
						}
						AudioManager.Instance.PlayAudioClip(m_AudioCoolTimeBackSkill);
					}
				}
				
				m_LabelSkillCoolTimeNum[i].text = index.ToString();
				// The cover shrinks with the remaining time. For example, 4.5 s left of 9 s gives
				// a fill of 0.5.
				m_SP_SkillCoolTimeCover[i].fillAmount = m_fSkillPlayerCurrentCoolTime[i] / m_fSkillPlayerCoolTime[i];
			}
			else
			{
				// A slot that is at or below 0 shows as ready, and re-arming the guard lets the
				// next cooldown play its ready effect again.
				m_LabelSkillCoolTimeNum[i].text = string.Empty;
				m_SP_SkillCoolTimeCover[i].fillAmount = 0f;
				m_bSkillCoolTimeBackSoundCheck[i] = true;
			}
		}
		
		// NPC timers only count down here and have no UI. A value can dip slightly below 0 on the
		// last frame.
		for(int i=0; i<m_fSkillNPCCurrentCoolTime.Length; i++)
		{
			if(m_fSkillNPCCurrentCoolTime[i] > 0f)
			{
				m_fSkillNPCCurrentCoolTime[i] -= Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// Returns true when the skill must not fire. It blocks if either character's layer-0 animator
	/// state is tagged "Skill", if this slot is cooling down, if an action is in progress, or if
	/// the player is Groggy or counter-attack stunned.
	/// </summary>
	private bool IsSkill(int index)
	{
		AnimatorStateInfo statePlayer = InGameSystem.Instance.PlayerCharacter.GetAnimator.GetCurrentAnimatorStateInfo(0);
		AnimatorStateInfo stateNPC = InGameSystem.Instance.NPCCharacter.GetAnimator.GetCurrentAnimatorStateInfo(0);
		if(statePlayer.IsTag("Skill") == true ||stateNPC.IsTag("Skill") == true) return true;
		if(m_fSkillPlayerCurrentCoolTime[index] > 0f) return true;
		if(InGameSystem.Instance.IsAction() == true) return true;
		if(InGameSystem.Instance.PlayerCharacter.GetCharacterInfo.State == CharacterState.Groggy) return true;
		if(InGameSystem.Instance.PlayerCharacter.GetCounterAttackStun == true) return true;
		
		return false;
	}

	/// <summary>
	/// Any value other than Player is treated as the NPC side.
	/// </summary>
	private bool IsDispelSkill(InGameUser isUser)
	{
		if(isUser == InGameUser.Player)
		{
			if(InGameSystem.Instance.PlayerCharacter.IsDisplSkill == true) return true;
		}
		else
		{
			if(InGameSystem.Instance.NPCCharacter.IsDisplSkill == true) return true;
		}
		return false;
	}

	/// <summary>
	/// Reads the same sides as IsDispelSkill, but checks the seal flag instead.
	/// </summary>
	private bool IsSealSkill(InGameUser isUser)
	{
		if(isUser == InGameUser.Player)
		{
			if(InGameSystem.Instance.PlayerCharacter.IsSeal == true) return true;
		}
		else
		{
			if(InGameSystem.Instance.NPCCharacter.IsSeal == true) return true;
		}
		return false;
	}
	
	public void UseSkill(int index)
	{		
		if( (UnityEngine.Object)null == (UnityEngine.Object)m_AudioSkillBtn ) {
			InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("UI_Skill.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_AudioSkillBtn );
		}
		AudioManager.Instance.PlayAudioClip(m_AudioSkillBtn);

		// On the reuse-colleague slot with a helper present, using the skill summons the helper at
		// change index 3 instead of casting. The helper is healed to full, the swap is made, the
		// HP bar is refreshed, and friend auto-battle starts. No cooldown is started on this path.
		if(InGameSystem.Instance.IsFriend == true && m_nSkillReuseColleagueIndex == index)
		{
			// The helper button is hidden and m_bFirstReuseColleague is cleared. SetReuseColleague
			// will then always disable this slot when the UI is rebuilt.
			m_BtnFriendCall.SetActive(false);
			m_bFirstReuseColleague = false;
			InGameSystem.Instance.PlayerCharacter.IsUseReuseColleague = true;
			Character friendChar = InGameSystem.Instance.m_CharacterManager.GetFriend(3);
			if(friendChar != null) friendChar.SetFullHP();

			InGameSystem.Instance.ChangeCharacter(3, InGameUser.Player);
			InGameSystem.Instance.m_InGameUI.UpdateHP(InGameUser.Player, false, false, false);
			InGameSystem.Instance.InGameRule.OnFriendAutoBattle();

			InGameSystem.Instance.PlayerCharacter.CharacterEffect.PlaySkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_Recovery, null, 0);
		}
		else
		{
			// The countdown starts at the full duration, and SkillCoolTimeCheck draws it down from
			// the next frame.
			m_fSkillPlayerCurrentCoolTime[index] = m_fSkillPlayerCoolTime[index];
			m_SP_SkillCoolTimeCover[index].fillAmount = 1f;

			InGameSystem.Instance.PlaySkill(index, InGameUser.Player);
			InGameTutorialSystem.Instance.OffDefaultSkillGuide();
		}
	}

	/// <summary>
	/// Slot 0 skips the IsOpenedSkill check that slots 1 to 3 make. After that the order is: not
	/// blocked by IsSkill, then not sealed.
	/// </summary>
	private void OnClickSkill_1(GameObject go)
	{
		int index = 0;

		if(!IsSkill(index))
		{
			if(IsSealSkill(InGameUser.Player) == false)
				UseSkill(index);
		}
	}

	private void OnClickSkill_2(GameObject go)
	{
		int index = 1;

		// Locked slots ignore clicks. Their press handler shows the unlock guide instead.
		if(InGameSystem.Instance.m_CharacterManager.CharacterPlayer.GetCharacterInfo.IsOpenedSkill(index) == false) return;
		
		if(!IsSkill(index))
		{
			if(IsSealSkill(InGameUser.Player) == false)
				UseSkill(index);
		}
	}

	private void OnClickSkill_3(GameObject go)
	{
		int index = 2;

		if(InGameSystem.Instance.m_CharacterManager.CharacterPlayer.GetCharacterInfo.IsOpenedSkill(index) == false) return;

		if(!IsSkill(index))
		{
			if(IsSealSkill(InGameUser.Player) == false)
				UseSkill(index);
		}
	}

	private void OnClickSkill_4(GameObject go)
	{
		int index = 3;

		if(InGameSystem.Instance.m_CharacterManager.CharacterPlayer.GetCharacterInfo.IsOpenedSkill(index) == false) return;

		if(!IsSkill(index))
		{
			if(IsSealSkill(InGameUser.Player) == false)
				UseSkill(index);
		}
	}
	
	/// <summary>
	/// Only the press-down edge shows the guide. Release does nothing, and SetSkillGuideHide is
	/// what closes it.
	/// </summary>
	private void OnPressSkill_2(GameObject go, bool isPressed)
	{
		if(isPressed) SetSkillGuide(1);
	}
	
	private void OnPressSkill_3(GameObject go, bool isPressed)
	{
		if(isPressed) SetSkillGuide(2);
	}
	
	private void OnPressSkill_4(GameObject go, bool isPressed)
	{
		if(isPressed) SetSkillGuide(3);
	}

	/// <summary>
	/// Acts only on locked slots. It opens that slot's guide panel (at slot index minus one) with
	/// the grade the character needs to unlock the skill.
	/// </summary>
	private void SetSkillGuide(int index)
	{
		MuhanDefine.iCharacterInfo charinfo = InGameSystem.Instance.m_CharacterManager.CharacterPlayer.GetCharacterInfo;
		if(charinfo.IsOpenedSkill(index) == false)
		{
			m_SkillGuide[index-1].SetActive(true);
			UIPanelInfoSkill skillGuide = m_SkillGuide[index-1].GetComponent<UIPanelInfoSkill>();
			
			int gradeUpRequiredGrade = charinfo.RequiredGradeForSkillOpen(index);
			skillGuide.initialize(string.Empty, string.Empty, string.Empty, gradeUpRequiredGrade);
		}
	}

	public void SetSkillGuideHide()
	{
		for(int i=0; i<m_SkillGuide.Length; i++) m_SkillGuide[i].SetActive(false);
	}

	/// <summary>
	/// Fires phase skills for the boss NPC. Each phase whose HP range contains fHP (both ends
	/// inclusive) and whose cooldown has filled is fired and reset to 0. If several phases match,
	/// all of them fire in the same call.
	/// </summary>
	public void PlayBossPhaseSkill(float fHP)
	{
		if(InGameSystem.Instance.IsAction() == true) return;
		if(InGameSystem.Instance.NPCCharacter.GetCharacterInfo.State == CharacterState.Groggy) return;
		if(InGameSystem.Instance.NPCCharacter.GetCharacterInfo.DirectingType != DirectingType.Boss) return;
		if(InGameSystem.Instance.NPCCharacter.IsStun) return;

		// Early stages of act 1, as decided by InGameDefine, never use phase skills.
		if(InGameDefine.IsAct1Difficult0Stage3Below()) return;

		AnimatorStateInfo statePlayer = InGameSystem.Instance.PlayerCharacter.GetAnimator.GetCurrentAnimatorStateInfo(0);
		if(statePlayer.IsTag("Skill") == true) return;
		
		for(int i=0; i<m_fSkillBossPhaseCurrentCoolTime.Count; i++)
		{
			if(fHP <= m_fSkillBossPhaseHPMaxRate[i] && fHP >= m_fSkillBossPhaseHPMinRate[i])
			{
				if(m_fSkillBossPhaseCoolTime[i] <= m_fSkillBossPhaseCurrentCoolTime[i])
				{
					// Resetting to 0 restarts the count-up in SkillBossPhaseCoolTimeCheck, so this
					// phase cannot fire again for a full cooldown.
					m_fSkillBossPhaseCurrentCoolTime[i] = 0f;
					InGameSystem.Instance.PlayBossPhaseSkill(m_iSkillBossPhaseID[i]);
				}
			}
		}
	}
	
	private void SkillBossPhaseCoolTimeCheck()
	{
		for(int i=0; i<m_fSkillBossPhaseCurrentCoolTime.Count; i++)
		{
			// Counts each phase up toward its full cooldown and stops adding once it gets there.
			// The last frame can overshoot, which is why PlayBossPhaseSkill compares with >=.
			if(m_fSkillBossPhaseCurrentCoolTime[i] < m_fSkillBossPhaseCoolTime[i])
			{
				m_fSkillBossPhaseCurrentCoolTime[i] += Time.deltaTime;
			}
		}
	}
	
	public void PlayAniAutoBattle(string strAniName)
	{
		m_AniAutoBattle.Play(strAniName);
	}

	/// <summary>
	/// Runs from the Invoke in OnClickAutoBattle to hide the lock message 3 s after the last click.
	/// </summary>
	private void OnAutoBattleLockMsg()
	{
		m_BtnAutoBattleLockMsg.SetActive(false);
	}
	
	private void OnClickAutoBattle(GameObject go)
	{
		if(m_bIsAutoBattleLock == true)
		{
			// Cancelling the pending hide first means that each click on the locked button
			// restarts the 3 s timer.
			if(IsInvoking("OnAutoBattleLockMsg")) CancelInvoke("OnAutoBattleLockMsg");
			m_BtnAutoBattleLockMsg.SetActive(true);
			Invoke("OnAutoBattleLockMsg", 3f);
			return;
		}

		// Clicks do nothing while the basic tutorial guide is running.
		if(InGameTutorialSystem.Instance.IsDefaultTutorialGuide == true) return;
		
		// Toggles the global auto-battle flag, plays the matching button animation, and plays an
		// on or off sound.
		if(MuhanDefine.Define.Instance.InGamePlayerAutoBattle == true)
		{
			m_AniAutoBattle.Play("BtnAutoDefault");
			MuhanDefine.Define.Instance.InGamePlayerAutoBattle = false;
			
			if( (UnityEngine.Object)null == (UnityEngine.Object)m_AudioBtnAutoBattleOff ) {
				InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("UI_AutoFight_Off.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_AudioBtnAutoBattleOff );
			}
			AudioManager.Instance.PlayAudioClip(m_AudioBtnAutoBattleOff);
		}
		else
		{
			m_AniAutoBattle.Play("BtnAutoActive");
			MuhanDefine.Define.Instance.InGamePlayerAutoBattle = true;
			
			if( (UnityEngine.Object)null == (UnityEngine.Object)m_AudioBtnAutoBattleOn ) {
				InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("UI_AutoFight_On.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_AudioBtnAutoBattleOn );
			}
			AudioManager.Instance.PlayAudioClip(m_AudioBtnAutoBattleOn);
		}

		// Either toggle clears the player's Defense animator bool, so a held defense does not
		// carry over.
		InGameSystem.Instance.PlayerCharacter.GetAnimator.SetBool("Defense", false);
	}
	
	/// <summary>
	/// Returns true when the helper must not be called. It blocks before the round is ready, during
	/// KO, KO_FEVER or Skill states, while a call is already active, when no helper exists, while
	/// the player is dispelled, and while the tutorial shows a disabled call guide.
	/// </summary>
	private bool IsFriendCall()
	{
		if(InGameSystem.Instance.IsReady == false ||
		   InGameSystem.Instance.IsNextRoundStart == false) return true;
		if(InGameSystem.Instance.GameState == InGameState.KO ||
		   InGameSystem.Instance.GameState == InGameState.KO_FEVER ||
		   InGameSystem.Instance.GameState == InGameState.Skill) return true;
		if(InGameSystem.Instance.IsFriendCall == true) return true;
		if(MuhanDefine.StartGameInfo.FriendChar.CharID <= 0 && InGameSystem.Instance.IsFriend == false) return true;
		if(InGameSystem.Instance.PlayerCharacter.IsDisplSkill == true) return true;
		if(InGameTutorialSystem.Instance.IsFriendCallGuide == true && InGameTutorialSystem.Instance.IsEnableFriendCallGuide == false) return true;
		
		return false;
	}

	public void FriendCall(int index)
	{
		if( (UnityEngine.Object)null == (UnityEngine.Object)m_AudioBtnFriendCall ) {
			InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("UI_TagChange.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_AudioBtnFriendCall );
		}
		AudioManager.Instance.PlayAudioClip(m_AudioBtnFriendCall);

		// Restarting from 0 with the flag set makes FriendCoolTimeCheck count the helper's 15 s
		// stay.
		m_fFriendCallCoolTime = 0f;
		m_bFriendCall = true;
		InGameSystem.Instance.ChangeCharacter(index, InGameUser.Player);
		InGameTutorialSystem.Instance.SetActiveFriendCall(false);
	}

	private void OnClickFriendCall(GameObject go)
	{
		// The helper button always swaps in the character at change index 3.
		int index = 3;
		
		if(!IsFriendCall())
		{
			if(IsDispelSkill(InGameUser.Player) == false)
				FriendCall(index);
		}
	}

	/// <summary>
	/// While the helper is active, the timer counts up. After 6 s, for example, the label shows
	/// round(15 - 6) = 9 and the cover is 6 / 15 = 0.4 full.
	/// </summary>
	private void FriendCoolTimeCheck()
	{
		if(m_bFriendCall == true)
		{
			m_fFriendCallCoolTime += Time.deltaTime;
			if(m_fFriendCallCoolTime >= 15f )
			{
				if(InGameSystem.Instance.InGameRule.StoryModeFinish == false)
				{
					// When 15 s are reached during a Skill or KO_FEVER state, the swap back is
					// deferred. The timer keeps growing and the swap is retried each frame until
					// the state changes.
					if(InGameSystem.Instance.GameState == InGameState.Skill || InGameSystem.Instance.GameState == InGameState.KO_FEVER) {}
					else
					{
						m_bFriendCall = false;
						m_fFriendCallCoolTime = 0f;
						// Change index 0 brings back the player's main character and stops the
						// helper timer.
						InGameSystem.Instance.ChangeCharacter(0, InGameUser.Player);
					}
				}
				else FriendDeactivate();
			}
			else
			{
				int index = Mathf.RoundToInt(15f - m_fFriendCallCoolTime);
				m_LabelFriendCoolTimeNum.text = index.ToString();
				m_SP_FriendCoolTimeCover.fillAmount = m_fFriendCallCoolTime / 15f;
			}
		}
	}
	
	public void FrinedDefault()
	{
		// Plays the button's default animation. SetRevivalUI calls it when a helper is present.
		Animation ani = m_BtnFriendCall.GetComponent<Animation>();
		ani.Play("BtnSummonDefault");
	}
	
	public void FriendActive()
	{
		Animation ani = m_BtnFriendCall.GetComponent<Animation>();
		ani.Play("BtnSummonActive");
	}
	
	/// <summary>
	/// Stops the helper timer and plays the button's outro animation.
	/// </summary>
	public void FriendDeactivate()
	{
		m_bFriendCall = false;
		m_fFriendCallCoolTime = 0f;
		Animation ani = m_BtnFriendCall.GetComponent<Animation>();
		ani.Play("BtnSummonOutro");
	}
	
	private void OnClickPause(GameObject go)
	{
		PlayPause();
	}
	
	/// <summary>
	/// timeScale 0 is applied before the panel opens. The panel itself is only created and shown in
	/// story, tutorial, death match and infinity PvE; in the other modes that get this far, no
	/// pause is applied.
	/// </summary>
	private void PlayPause()
	{
		// The guards run in order: not during the stress intro, only when the tutorial allows
		// pausing, and not when isPause reports that pausing is blocked.
		if(UIPanelIngameStressIntro.IsStressIntro()) return;
		if(InGameTutorialSystem.Instance.IsEnablePause() == false) return;
		if(isPause()) return;
		
		LoadPause();
		// Returns before timeScale is touched when this mode has no pause prefab, so the game
		// keeps running.
		if(m_PanelPause == null) return;
		Time.timeScale = 0f;
		
		if((AudioClip)null == m_AudioBtn )
		{
			// This clip is loaded from the out-of-game sound bundle through Define, not through
			// InGameAudioManager like the other clips here.
			Define.Instance.LoadAudioClipFromAssetBundle("UI_Button.ogg", "OutgameSound.ab", out m_AudioBtn);
		}
		AudioManager.Instance.PlayAudioClip(m_AudioBtn);
		
		// Story and special modes also flag the battle system as paused and pass the play time,
		// truncated to whole seconds, and the NPC count to the pause panel.
		if(MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_StoryMode || MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_SpecialMode)
		{
			InGameSystem.Instance.SetPause = true;
			m_PanelPause.SetActive(true);
			UIPanelPause script = m_PanelPause.GetComponent<UIPanelPause>();
			int gameSec = (int)InGameSystem.Instance.PlayTime;
			int npcCount = InGameSystem.Instance.NPCCount;
			script.start_pausepanel(npcCount, gameSec);
		}
		else if(MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_PenetrateBuilding || MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_InfinityPvEBattle)
		{
			m_PanelPause.SetActive(true);
		}
	}
	
	private void LoadPause()
	{
		// Creates the panel once, under the cached UI anchor. The story and special prefab sits at
		// z -200, the building and InfinityPvE prefab at z -100.
		if(m_PanelPause == null)
		{
			if(MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_StoryMode || MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_SpecialMode)
			{
				m_PanelPause = InGameSystem.Instance.InstantiateMainPanelMember("TestResources/Prefab/InGamePopup/PanelPause", m_MainUIRootAnchor, new Vector3(0f, 0f, -200f));
			}
			else if(MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_PenetrateBuilding || MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_InfinityPvEBattle)
			{
				m_PanelPause = InGameSystem.Instance.InstantiateMainPanelMember("TestResources/Prefab/InGamePopup/PanelPauseBuilding", m_MainUIRootAnchor, new Vector3(0f, 0f, -100f));
			}
		}
	}
	
	public void SetNPCCount()
	{
		for(int i=0; i<m_LabelNPCCount.Length; i++)
		{
			// For example, NPCCount 2 with a total of "5" displays "3/5".
			m_LabelNPCCount[i].text = (InGameSystem.Instance.NPCCount + 1).ToString() + "/" + m_strTotalNPCCount;
		}
	}

	/// <summary>
	/// index is a position in the change list, and only 1 or 2 (the bench slots) are accepted. The
	/// position maps to array slot index minus one and restarts a 60 s heal window for that
	/// character.
	/// </summary>
	public void RecoveryChangeCharacter(InGameUser isUser, int index)
	{
		if(index == 0 || index > 2) return;

		if(isUser == InGameUser.Player)
		{
			m_fRecoveryChangePlayer[index - 1] = 0f;
			m_fRecoveryChangePlayerCheck[index - 1] = 0f;
			m_bRecoveryChangePlayer[index - 1] = true;
		}
		else
		{
			m_fRecoveryChangeNPC[index - 1] = 0f;
			m_fRecoveryChangeNPCCheck[index - 1] = 0f;
			m_bRecoveryChangeNPC[index - 1] = true;
		}
	}
	
	/// <summary>
	/// While a slot is active, a tick fires every second and heals 0.3% of TotalHP, cut to an int.
	/// With TotalHP 10000 a tick heals 30, so about 60 ticks restore about 1800. With TotalHP 300
	/// the heal is 0.9, which truncates to 0 and restores nothing.
	/// </summary>
	private void RecoveryChangeCharacterCheck()
	{
		for(int i=0; i<m_bRecoveryChangePlayer.Length; i++)
		{
			if(m_bRecoveryChangePlayer[i] == true)
			{
				m_fRecoveryChangePlayer[i] += Time.deltaTime;
				
				m_fRecoveryChangePlayerCheck[i] += Time.deltaTime;
				if(m_fRecoveryChangePlayerCheck[i] >= 1f)
				{
					m_fRecoveryChangePlayerCheck[i] = 0f;
					
					List<CharacterSlot> changeChar = InGameSystem.Instance.m_CharacterManager.PlayerChange;
					// Change list entry 0 is the active character, so bench slot i is list entry i
					// + 1.
					CharacterSlot slot = changeChar[i+1];
					
					float fIncrease = slot.GetCharacter.TotalHP * 0.003f;
					// A tick that would reach or pass TotalHP clamps HP to full and ends the
					// window early.
					if(slot.GetCharacter.CurrentHP + (int)fIncrease >= slot.GetCharacter.TotalHP)
					{
						slot.GetCharacter.CurrentHP = slot.GetCharacter.TotalHP;
						
						m_bRecoveryChangePlayer[i] = false;
						m_fRecoveryChangePlayerCheck[i] = 0f;
						m_fRecoveryChangePlayer[i] = 0f;
					}
					else
					{
						slot.GetCharacter.CurrentHP += (int)fIncrease;
					}

					float hp = slot.GetCharacter.CurrentHP;
					float totalHP = slot.GetCharacter.TotalHP;
					
					float fHP = hp / totalHP;
					m_PlayerChangeHPBar[i].fillAmount = fHP;
				}
				
				// The window closes after 60 s of accumulated time, even if HP is not yet full.
				if(m_fRecoveryChangePlayer[i] >= 60f)
				{
					m_bRecoveryChangePlayer[i] = false;
					m_fRecoveryChangePlayerCheck[i] = 0f;
					m_fRecoveryChangePlayer[i] = 0f;
				}
			}
		}
		
		// Recovery for the NPC bench runs only in PvPBattle.
		if(MuhanDefine.StartGameInfo.GameType != EGAME_TYPE.eGameType_PvPBattle) return;
		
		for(int i=0; i<m_bRecoveryChangeNPC.Length; i++)
		{
			if(m_bRecoveryChangeNPC[i] == true)
			{
				m_fRecoveryChangeNPC[i] += Time.deltaTime;
				
				m_fRecoveryChangeNPCCheck[i] += Time.deltaTime;
				if(m_fRecoveryChangeNPCCheck[i] >= 1f)
				{
					m_fRecoveryChangeNPCCheck[i] = 0f;
					
					List<CharacterSlot> changeChar = InGameSystem.Instance.m_CharacterManager.NPCChange;
					CharacterSlot slot = changeChar[i+1];
					
					float fIncrease = slot.GetCharacter.TotalHP * 0.003f;
					if(slot.GetCharacter.CurrentHP + (int)fIncrease >= slot.GetCharacter.TotalHP)
					{
						slot.GetCharacter.CurrentHP = slot.GetCharacter.TotalHP;
						
						m_bRecoveryChangeNPC[i] = false;
						m_fRecoveryChangeNPCCheck[i] = 0f;
						m_fRecoveryChangeNPC[i] = 0f;
					}
					else
					{
						slot.GetCharacter.CurrentHP += (int)fIncrease;
					}

					float hp = slot.GetCharacter.CurrentHP;
					float totalHP = slot.GetCharacter.TotalHP;
					
					float fHP = hp / totalHP;
					m_NPCChangeHPBar[i].fillAmount = fHP;
				}
				
				if(m_fRecoveryChangeNPC[i] >= 60f)
				{
					m_bRecoveryChangeNPC[i] = false;
					m_fRecoveryChangeNPC[i] = 0f;
					m_fRecoveryChangeNPCCheck[i] = 0f;
				}
			}
		}
	}

	private void ChangeCharacterCoolTimeCheck()
	{
		List<CharacterSlot> changeChar = InGameSystem.Instance.m_CharacterManager.PlayerChange;
		// Bench slots are the list entries after the active character. With a helper, the last
		// entry is the helper and is excluded.
		int count = changeChar.Count - 1;
		if(InGameSystem.Instance.IsFriend == true) count -= 1;
		for(int i=0; i<count; i++)
		{
			CharacterSlot slot = changeChar[i+1];
			
			// The ready threshold is the base cooldown minus this character's equipment reduction.
			// For example, 30 - 5 = 25 s.
			float fCoolTime = m_fCombiNationChangePlayerCoolTime - slot.GetCharacter.EquipItemChangeCoolTime;
			
			if(m_fChangePlayerCoolTime[i] < fCoolTime)
			{
				m_fChangePlayerCoolTime[i] += Time.deltaTime;
				float checkTime = fCoolTime - m_fChangePlayerCoolTime[i];
				// The label shows the remaining seconds, and the cover fill is remaining divided
				// by threshold, shrinking from 1 to 0. For example, 10 s elapsed of 25 shows "15"
				// and a fill of 0.6.
				m_LabelPlayerChangeCoolTime[i].text = Mathf.Round(checkTime).ToString();
				
				// As with skills, the ready sound fires once when the rounded remaining time
				// reaches 0.
				if(Mathf.RoundToInt(checkTime) == 0)
				{
					if(m_bChangePlayerCoolTimeBackSoundCheck[i] == true)
					{
						m_bChangePlayerCoolTimeBackSoundCheck[i] = false;
						if( (UnityEngine.Object)null == (UnityEngine.Object)m_AudioCoolTimeBackCharChange ) {
							InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("UI_CoolTimeBackParty.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_AudioCoolTimeBackCharChange );
						}
						AudioManager.Instance.PlayAudioClip(m_AudioCoolTimeBackCharChange);
					}
				}
				
				m_PlayerTextureCover[i].fillAmount = checkTime / fCoolTime;

				// While a slot is cooling, the tutorial swap guide is hidden. Once the slot is
				// ready, UpdateCharChangeGuide is called instead.
				InGameTutorialSystem.Instance.SetActiveCharChangeGuide(false);
			}
			else
			{
				m_bChangePlayerCoolTimeBackSoundCheck[i] = true;
				m_LabelPlayerChangeCoolTime[i].text = string.Empty;
				m_PlayerTextureCover[i].fillAmount = 0f;
				InGameTutorialSystem.Instance.UpdateCharChangeGuide();
			}
		}

		// NPC bench cooldowns are tracked only in PvPBattle.
		if(MuhanDefine.StartGameInfo.GameType != EGAME_TYPE.eGameType_PvPBattle) return;
		
		List<CharacterSlot> npcChangeChar = InGameSystem.Instance.m_CharacterManager.NPCChange;
		int npcCount = npcChangeChar.Count - 1;
		// When the PvP team has a guard, the NPC bench count is reduced by one.
		if(MuhanDefine.iPvPBattleTeamInfo.guardInfo.CharID > 0) npcCount -= 1;
		for(int i=0; i<npcCount; i++)
		{
			CharacterSlot slot = npcChangeChar[i+1];
			
			float fCoolTime = m_fCombiNationChangeNPCCoolTime - slot.GetCharacter.EquipItemChangeCoolTime;
			
			if(m_fChangeNPCCoolTime[i] < fCoolTime)
			{
				m_fChangeNPCCoolTime[i] += Time.deltaTime;
				float checkTime = fCoolTime - m_fChangeNPCCoolTime[i];
				m_LabelNPCChangeCoolTime[i].text = Mathf.Round(checkTime).ToString();
				
				if(Mathf.RoundToInt(checkTime) == 0)
				{
					if(m_bChangeNPCCoolTimeBackSoundCheck[i] == true)
					{
						m_bChangeNPCCoolTimeBackSoundCheck[i] = false;
						if( (UnityEngine.Object)null == (UnityEngine.Object)m_AudioCoolTimeBackCharChange ) {
							InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("UI_CoolTimeBackParty.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_AudioCoolTimeBackCharChange );
						}
						AudioManager.Instance.PlayAudioClip(m_AudioCoolTimeBackCharChange);
					}
				}
				
				m_NPCTextureCover[i].fillAmount = checkTime / fCoolTime;
			}
			else
			{
				m_bChangeNPCCoolTimeBackSoundCheck[i] = true;
				m_LabelNPCChangeCoolTime[i].text = string.Empty;
				m_NPCTextureCover[i].fillAmount = 0f;
			}
		}
	}

	/// <summary>
	/// Sets the texture to the portrait looked up by grade and character ID, with false as the
	/// third argument.
	/// </summary>
	private void SetCharPortrait(ref UITexture TextureChangePlayer, int nGrade, string strCharID )
	{
		TextureChangePlayer.mainTexture = Define.Instance.GetCharPortrait(nGrade, strCharID, false);
	}
	
	private void SetChangePlayerCharacter()
	{
		iCharacterInfo charInfo = InGameSystem.Instance.m_CharacterManager.CharacterPlayer.GetCharacterInfo;
		List<CharacterSlot> listChangeChar = InGameSystem.Instance.m_CharacterManager.PlayerChange;
		
		SetCharPortrait(ref m_TexturePlayer ,charInfo.Grade, charInfo.strCharID);
		int eleType = charInfo.ElementalType;
		// An elemental type of 0 hides the element icon. A positive type is shifted to zero-based
		// for the sprite name, and the element color is applied when the frame exists.
		m_TextureInteractionPlayer.gameObject.SetActive( eleType > 0 );
		if(eleType > 0)
		{
			eleType -= 1;
			m_TextureInteractionPlayer.spriteName = "IconStance" + InGameDefine.GetEleementalName(eleType);
			m_TextureInteractionPlayer.MakePixelPerfect();

			if( m_AttributeColorPlayer != null ) {
				m_AttributeColorPlayer.color = MuhanDefine.Define.Instance.GetColorCharacterElementType( charInfo.ElementalType );
			}
		}
		
		int listCount = listChangeChar.Count;
		// listCount drops the helper entry so that the helper never gets a bench button.
		if(MuhanDefine.StartGameInfo.FriendChar.CharID > 0 || InGameSystem.Instance.IsFriend == true) listCount -= 1;

		{
			bool bOn = false;
			if(InGameTutorialSystem.Instance.IsEnableCharChangeGuide == true)
			{
				bOn = (listCount > 0) ? true : false;
				InGameTutorialSystem.Instance.SetActiveCharChangeGuide(bOn);
				InGameTutorialSystem.Instance.SetEnableCharChangeGuide = bOn;
			}
		}
		
		// In test-animation mode the bench portraits, HP bars and button visibility are left as
		// they are.
		if(InGameSystem.Instance.m_bTestAnimation) return;
		
		// List entries 1 onward fill bench UI slots 0 onward, with the portrait, element icon and
		// color, and the HP bar set to current HP divided by total HP.
		for(int i=1; i<listCount; i++)
		{
			CharacterSlot infoChangeChar = listChangeChar[i];
			float hp = infoChangeChar.GetCharacter.CurrentHP;
			float totalHP = infoChangeChar.GetCharacter.TotalHP;
			int index = infoChangeChar.GetCharacter.GetCharacterInfo.ElementalType;
			
			SetCharPortrait(ref m_TextureChangePlayer[i-1], infoChangeChar.GetCharacter.GetCharacterInfo.Grade, infoChangeChar.GetCharacter.GetCharacterInfo.strCharID);
			m_TextureChangeInteractionPlayer[i-1].gameObject.SetActive( index > 0 );
			if(index > 0)
			{
				index -= 1;
				m_TextureChangeInteractionPlayer[i - 1].spriteName = "IconStance" + InGameDefine.GetEleementalName(index);
				m_TextureChangeInteractionPlayer[i - 1].MakePixelPerfect();
				if( m_AttributeColorChangePlayer[i-1] != null ) {
					m_AttributeColorChangePlayer[i-1].color = MuhanDefine.Define.Instance.GetColorCharacterElementType( infoChangeChar.GetCharacter.GetCharacterInfo.ElementalType );
				}
			}
	
			m_PlayerChangeHPBar[i - 1].fillAmount = hp / totalHP;
		}
		
		// Hides the buttons of bench slots that have no character. For example, the list [active,
		// A, helper] with a helper gives listCount 2, and both buttons are hidden. [active, A, B]
		// gives 3, and both stay as they are. This method only hides buttons and never shows them.
		if(listCount < 2)
		{
			m_BtnChangeCharacter[0].SetActive(false);
			m_BtnChangeCharacter[1].SetActive(false);
		}
		else if(listCount < 3) m_BtnChangeCharacter[1].SetActive(false);
	}
	
	private void SetChangeNPCCharacter()
	{
		iCharacterInfo charInfo = InGameSystem.Instance.m_CharacterManager.CharacterNPC.GetCharacterInfo;
		List<CharacterSlot> listChangeChar = InGameSystem.Instance.m_CharacterManager.NPCChange;
		
		SetCharPortrait( ref m_TextureNPC, charInfo.Grade, charInfo.strCharID);
		int eleType = charInfo.ElementalType;
		m_TextureInteractionNPC.gameObject.SetActive( eleType > 0 );
		if(eleType > 0)
		{
			eleType -= 1;
			m_TextureInteractionNPC.spriteName = "IconStance" + InGameDefine.GetEleementalName(eleType);
			m_TextureInteractionNPC.MakePixelPerfect();
			
			if( m_AttributeColorNPC != null ) {
				m_AttributeColorNPC.color = MuhanDefine.Define.Instance.GetColorCharacterElementType( charInfo.ElementalType );
			}
		}

		// Outside PvPBattle the NPC has no bench buttons at all.
		if(MuhanDefine.StartGameInfo.GameType != EGAME_TYPE.eGameType_PvPBattle)
		{
			for(int i=0; i<m_BtnNPCChangeCharacter.Length; i++) m_BtnNPCChangeCharacter[i].SetActive(false);
		}
		else
		{
			int listCount = listChangeChar.Count;
			
			int start = 1;
			int maxListCount = listCount;

			if(InGameSystem.Instance.m_bTestAnimation) return;

			// If the PvP team has a guard, the bench loop starts at list entry 2. Portraits and the
			// HP bars both use index i − start, so they line up when a guard is present.
			CharacterSlot guardSlot = listChangeChar[0];
			if(MuhanDefine.iPvPBattleTeamInfo.guardInfo.CharID > 0 && guardSlot.IsGuard == true)
			{
				start = 2;
				maxListCount -= 1;
			}
			
			for(int i=start; i<listCount; i++)
			{
				CharacterSlot infoChangeChar = listChangeChar[i];
				float hp = infoChangeChar.GetCharacter.CurrentHP;
				float totalHP = infoChangeChar.GetCharacter.TotalHP;
				
				SetCharPortrait(ref m_TextureChangeNPC[i-start], infoChangeChar.GetCharacter.GetCharacterInfo.Grade, infoChangeChar.GetCharacter.GetCharacterInfo.strCharID);
				int index = infoChangeChar.GetCharacter.GetCharacterInfo.ElementalType;
				m_TextureChangeInteractionNPC[i-start].gameObject.SetActive( index > 0 );
				if(index > 0)
				{
					index -= 1;
					m_TextureChangeInteractionNPC[i - start].spriteName = "IconStance" + InGameDefine.GetEleementalName(index);
					m_TextureChangeInteractionNPC[i - start].MakePixelPerfect();
					if( m_AttributeColorChangeNPC[i-start] != null ) {
						m_AttributeColorChangeNPC[i-start].color = MuhanDefine.Define.Instance.GetColorCharacterElementType( infoChangeChar.GetCharacter.GetCharacterInfo.ElementalType );
					}
				}

				m_NPCChangeHPBar[i - start].fillAmount = hp / totalHP;
			}
			
			// Unlike the player side, this branch explicitly shows the buttons that are needed.
			// For example, four entries with a guard give maxListCount 3, and both buttons are
			// shown.
			if(maxListCount < 2)
			{
				m_BtnNPCChangeCharacter[0].SetActive(false);
				m_BtnNPCChangeCharacter[1].SetActive(false);
			}
			else if(maxListCount < 3)
			{
				m_BtnNPCChangeCharacter[0].SetActive(true);
				m_BtnNPCChangeCharacter[1].SetActive(false);
			}
			else
			{
				for(int i=0; i<m_BtnNPCChangeCharacter.Length; i++) m_BtnNPCChangeCharacter[i].SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Returns true when the swap must not happen: while an action runs, or while bench slot index
	/// (list entry index + 1) is still below its threshold of the base cooldown minus equipment
	/// reduction.
	/// </summary>
	private bool IsChangeCharacter(int index, InGameUser isUser)
	{
		if(InGameSystem.Instance.IsAction() == true) return true;
		
		float fChangeCoolTime = (isUser == InGameUser.Player) ? m_fChangePlayerCoolTime[index] : m_fChangeNPCCoolTime[index];
		
		if(isUser == InGameUser.Player)
		{
			List<CharacterSlot> changeChar = InGameSystem.Instance.m_CharacterManager.PlayerChange;
			CharacterSlot slot = changeChar[index+1];
			if(fChangeCoolTime < m_fCombiNationChangePlayerCoolTime - slot.GetCharacter.EquipItemChangeCoolTime) return true;
		}
		else
		{
			List<CharacterSlot> changeChar = InGameSystem.Instance.m_CharacterManager.NPCChange;
			CharacterSlot slot = changeChar[index+1];
			if(fChangeCoolTime < m_fCombiNationChangeNPCCoolTime - slot.GetCharacter.EquipItemChangeCoolTime) return true;
		}
		
		return false;
	}

	/// <summary>
	/// Sets the timer to the base cooldown, which is at or above any threshold when the reduction
	/// is not negative. The bench slot therefore reads as ready immediately and its cover and label
	/// are cleared.
	/// </summary>
	public void InitChangePlayerCoolTime(int index)
	{
		m_fChangePlayerCoolTime[index] = m_fCombiNationChangePlayerCoolTime;
		m_bChangePlayerCoolTimeBackSoundCheck[index] = true;
		m_LabelPlayerChangeCoolTime[index].text = string.Empty;
		m_PlayerTextureCover[index].fillAmount = 0f;
	}

	/// <summary>
	/// index is the change-list position, 1 or 2. Its timer at index - 1 restarts from 0 before the
	/// swap, so the slot being left begins its cooldown.
	/// </summary>
	public void ChangeCharacter(int index)
	{
		m_fChangePlayerCoolTime[index - 1] = 0f;

		if( (UnityEngine.Object)null == (UnityEngine.Object)m_AudioCharChange ) {
			InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("UI_TagChange.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_AudioCharChange );
		}
		AudioManager.Instance.PlayAudioClip(m_AudioCharChange);

		InGameSystem.Instance.ChangeCharacter(index, InGameUser.Player);
	}
	
	/// <summary>
	/// Button 1 checks bench slot 0 and swaps to list position 1. Button 2 checks bench slot 1 and
	/// swaps to position 2.
	/// </summary>
	private void OnClickChangeCharacter_1(GameObject go)
	{
		int index = 1;

		if(!IsChangeCharacter(0, InGameUser.Player))
		{
			if(IsDispelSkill(InGameUser.Player) == false)
				ChangeCharacter(index);
		}
	}
	
	private void OnClickChangeCharacter_2(GameObject go)
	{
		int index = 2;

		if(!IsChangeCharacter(1, InGameUser.Player))
		{
			if(IsDispelSkill(InGameUser.Player) == false)
				ChangeCharacter(index);
		}
	}

	/// <summary>
	/// Bench HP bars are not handled in RankingArena or InfinityPvE. A recovery first redraws the
	/// bench bars, and damage then may trigger an automatic swap. Both can happen in one call.
	/// </summary>
	public void ChangeCharacterUpdateHP(InGameUser isUser, bool isDamage = false, bool isRecovery = false)
	{
		if(isNewPvPMode()) return;
		if(isInfinityPvEMode()) return;

		if(isRecovery == true) RecoverySkillUpdateHP(isUser);
		
		if(isDamage == true) ChangeHPCheck(isUser);
	}
	
	private void RecoverySkillUpdateHP(InGameUser isUser)
	{
		// The NPC bench is redrawn only in PvPBattle.
		if(MuhanDefine.StartGameInfo.GameType != EGAME_TYPE.eGameType_PvPBattle && isUser == InGameUser.NPC) return;
		
		List<CharacterSlot> changeChar;
		if(isUser == InGameUser.Player) changeChar = InGameSystem.Instance.m_CharacterManager.PlayerChange;
		else changeChar = InGameSystem.Instance.m_CharacterManager.NPCChange;
		int listCount = changeChar.Count;
		// The player side drops its last entry when the start info has a helper. Otherwise, which
		// includes the NPC side, the last entry is dropped whenever the battle flags a helper.
		if(isUser == InGameUser.Player && MuhanDefine.StartGameInfo.FriendChar.CharID > 0) listCount -= 1;
		else if(InGameSystem.Instance.IsFriend == true) listCount -= 1;
		
		for(int i=1; i<listCount; i++)
		{
			CharacterSlot slot = changeChar[i];
			
			if(slot == null) continue;
			float hp = slot.GetCharacter.CurrentHP;
			float totalHP = slot.GetCharacter.TotalHP;
			float fHP = hp / totalHP;
			
			if(isUser == InGameUser.Player) m_PlayerChangeHPBar[i - 1].fillAmount = fHP;
			else m_NPCChangeHPBar[i - 1].fillAmount = fHP;
		}
	}
	
	private void ChangeHPCheck(InGameUser isUser)
	{
		if(isUser == InGameUser.Player)
		{
			if(InGameSystem.Instance.InGameRule.IsFriendAutoBattle == true) return;
			// The player auto-swaps only with auto-battle on, no friend auto-battle running, and
			// no dispel active.
			if(MuhanDefine.Define.Instance.InGamePlayerAutoBattle == false) return;
			if(IsDispelSkill(InGameUser.Player) == true) return;
			float hp = InGameSystem.Instance.PlayerCharacter.CurrentHP;
			float totalHP = InGameSystem.Instance.PlayerCharacter.TotalHP;
			// Picks the ready, non-helper bench slot with the highest HP ratio. Ties keep the
			// earlier slot because the comparison is strict. For example, at 2500/10000 = 0.25, a
			// ready slot A at 0.6 is chosen over slot B at 0.9 if B is still cooling.
			if(hp / totalHP <= PLAYER_CHANGE_HP_RATE)
			{
				float fHighRate = 0f;
				int maxIndex = 0;
				List<CharacterSlot> changeChar = InGameSystem.Instance.m_CharacterManager.PlayerChange;
				for(int i=1; i<changeChar.Count; i++)
				{
					CharacterSlot slot = changeChar[i];
					float slotHP = slot.GetCharacter.CurrentHP;
					float slotTotalHP = slot.GetCharacter.TotalHP;
					float fCalc = slotHP / slotTotalHP;
					
					// Readiness here is checked against the base cooldown minus the equipment
					// reduction, as in IsChangeCharacter below. Helper slots are excluded.
					if(!slot.m_IsFriend && fHighRate < fCalc && m_fChangePlayerCoolTime[i-1] >= m_fCombiNationChangePlayerCoolTime - slot.GetCharacter.EquipItemChangeCoolTime)
					{
						maxIndex = i;
						fHighRate = fCalc;
					}
				}
				
				// When nothing qualifies, fHighRate stays 0 and the swap is skipped. A candidate
				// must also have at least 0.3 of its own HP.
				if(fHighRate >= PLAYER_CHANGE_HP_RATE)
				{
					if(IsChangeCharacter(maxIndex-1, InGameUser.Player) == true) return;
					
					if( (UnityEngine.Object)null == (UnityEngine.Object)m_AudioCharChange ) {
						InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("UI_TagChange.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_AudioCharChange );
					}
					AudioManager.Instance.PlayAudioClip(m_AudioCharChange);
					
					// The chosen bench slot's cooldown restarts from 0 as it is swapped in, just
					// as with a manual swap.
					m_fChangePlayerCoolTime[maxIndex - 1] = 0f;
					InGameSystem.Instance.ChangeCharacter(maxIndex, InGameUser.Player);
				}
			}
		}
		else
		{
			// The NPC swaps only in PvPBattle, never while a guard is active, and not while
			// dispelled.
			if(MuhanDefine.StartGameInfo.GameType != EGAME_TYPE.eGameType_PvPBattle) return;
			if(InGameSystem.Instance.m_CharacterManager.NPCSlot.IsGuard == true) return;
			if(IsDispelSkill(InGameUser.NPC) == true) return;

			float hp = InGameSystem.Instance.NPCCharacter.CurrentHP;
			float totalHP = InGameSystem.Instance.NPCCharacter.TotalHP;
			if(hp / totalHP <= PLAYER_CHANGE_HP_RATE)
			{
				float fHighRate = 0f;
				int maxIndex = 0;
				List<CharacterSlot> changeChar = InGameSystem.Instance.m_CharacterManager.NPCChange;
				for(int i=1; i<changeChar.Count; i++)
				{
					CharacterSlot slot = changeChar[i];
					float slotHP = slot.GetCharacter.CurrentHP;
					float slotTotalHP = slot.GetCharacter.TotalHP;
					float fCalc = slotHP / slotTotalHP;
					
					// NPC readiness uses a fixed 30 s base, and guard slots are never candidates.
					if(fHighRate < fCalc && m_fChangeNPCCoolTime[i-1] >= 30f - slot.GetCharacter.EquipItemChangeCoolTime && !slot.IsGuard)
					{
						maxIndex = i;
						fHighRate = fCalc;
					}
				}
				
				// The candidate must reach the randomized threshold from SetData. For example,
				// with 0.42, a best bench ratio of 0.40 means the NPC keeps fighting.
				if(fHighRate >= m_fNPCChangeHPRate)
				{
					if(IsChangeCharacter(maxIndex-1, InGameUser.NPC) == true) return;
					
					if( (UnityEngine.Object)null == (UnityEngine.Object)m_AudioCharChange ) {
						InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("UI_TagChange.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_AudioCharChange );
					}
					AudioManager.Instance.PlayAudioClip(m_AudioCharChange);
					
					m_fChangeNPCCoolTime[maxIndex - 1] = 0f;
					InGameSystem.Instance.ChangeCharacter(maxIndex, InGameUser.NPC);
				}
			}
		}
	}

	private void onClickCounterAttack( GameObject go ) {
	}
	
	public void SetPlayerCount()
	{
		// The label is the NPC win count plus one, followed by localized suffix text. For example,
		// 2 wins and a suffix give "3" plus that suffix.
		m_LabelPlayerCount.text = (InGameSystem.Instance.InGameRule.PvPBattleNPCWinCount + 1).ToString() + KeyTextReader.Instance.Get("InfinityPvEBattleStaffCount") ;
	}
	
	public void SetRoundCount()
	{
		// Shows the zero-based InfinityPvE round as one-based, followed by localized suffix text.
		m_LabelRoundCount.text = (InGameSystem.Instance.GetInfinityRound + 1).ToString() + KeyTextReader.Instance.Get("InfinityPvEBattleRoundCount") ;
	}

	/// <summary>
	/// The visible button stands for the current speed. Clicking "normal" switches to fast, stores
	/// the choice for resume and for SetData, and sets timeScale 1.5.
	/// </summary>
	private void OnClickGameNormalSpeed(GameObject go)
	{
		m_BtnNormalSpeed.SetActive(false);
		m_BtnFastSpeed.SetActive(true);
		MuhanDefine.Define.Instance.InGameSpeed = true;
		Time.timeScale = 1.5f;
	}
	
	private void OnClickGameFastSpeed(GameObject go)
	{
		m_BtnFastSpeed.SetActive(false);
		m_BtnNormalSpeed.SetActive(true);
		MuhanDefine.Define.Instance.InGameSpeed = false;
		Time.timeScale = 1f;
	}
	
	/// <summary>
	/// Speed switching becomes available once the tutorial has reached page 60.
	/// </summary>
	private bool IsFastSpeedMode()
	{
		int nTutorialProgress = UIPanelTutorial.GetCurrentPage();
		if(nTutorialProgress >= 60) return true;
		
		return false;
	}
	
	public void SetPlayerUI()
	{
		// RankingArena and InfinityPvE hide both bench strips and set only the active portrait.
		// Other modes build the full bench through SetChangePlayerCharacter.
		if(MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_RankingArena || MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_InfinityPvEBattle)
		{
			for(int i=0; i<m_arrChangePlayer.Length; i++) m_arrChangePlayer[i].SetActive(false);
			for(int i=0; i<m_arrChangeNPC.Length; i++) m_arrChangeNPC[i].SetActive(false);

			MuhanDefine.iCharacterInfo charInfo = InGameSystem.Instance.m_CharacterManager.CharacterPlayer.GetCharacterInfo;
			
			SetCharPortrait(ref m_TexturePlayer, charInfo.Grade, charInfo.strCharID);
			int eleType = charInfo.ElementalType;
			m_TextureInteractionPlayer.gameObject.SetActive( eleType > 0 );
			if(eleType > 0)
			{
				eleType -= 1;
				m_TextureInteractionPlayer.spriteName = "IconStance" + InGameDefine.GetEleementalName(eleType);
				m_TextureInteractionPlayer.MakePixelPerfect();

				if( m_AttributeColorPlayer != null ) {
					m_AttributeColorPlayer.color = MuhanDefine.Define.Instance.GetColorCharacterElementType( charInfo.ElementalType );
				}
			}
		}
		else SetChangePlayerCharacter();

		MuhanDefine.iCharacterInfo charinfo = InGameSystem.Instance.m_CharacterManager.CharacterPlayer.GetCharacterInfo;
		Character player = InGameSystem.Instance.m_CharacterManager.CharacterPlayer;
		System.Collections.Generic.Dictionary<int, iSkillInfo> dicInfo = StaticData.Instance.GetSkillInfo;

		// Vehicle equipment can shorten every skill. The reduction is the first rune's RuneData
		// (if its attribute is DecSkillCoolTime) plus the equipment's own value (if its attribute
		// matches), divided by 1000 to get seconds. For example, 500 + 1000 gives 1.5 s.
		int nEquipID = charinfo.arrAttachEquipInfo[(int)(EEQUIP_TYPE.eEquipType_Vehicle)].ID;
		float fRuneCoolTime = 0f;

		if(nEquipID > 0)
		{
			int nRuneData = 0;
			float fAddEquipCoolTime = 0f;

			if(charinfo.arrAttachEquipInfo[(int)(EEQUIP_TYPE.eEquipType_Vehicle)].arrRuneInfo[0].AddEquipAttrType == (int)EEQUIP_ATTR_TYPE.DecSkillCoolTime)
				nRuneData = charinfo.arrAttachEquipInfo[(int)(EEQUIP_TYPE.eEquipType_Vehicle)].arrRuneInfo[0].RuneData;
			
			if(charinfo.arrAttachEquipInfo[(int)(EEQUIP_TYPE.eEquipType_Vehicle)].EquipAttrType == (int)EEQUIP_ATTR_TYPE.DecSkillCoolTime)
				fAddEquipCoolTime += charinfo.arrAttachEquipInfo[(int)(EEQUIP_TYPE.eEquipType_Vehicle)].EquipAttrValue;

			fRuneCoolTime = nRuneData + fAddEquipCoolTime;

			fRuneCoolTime /= 1000f;
		}

		int nMaxSkill = m_BtnSkill.Length;
		// All skill buttons are hidden first. Only slots with a skill, or locked slots below the
		// full-open count, are shown again below.
		for(int i=0; i<nMaxSkill; i++) m_BtnSkill[i].SetActive(false);
		
		m_bIsAutoBattleLock = false;
		m_BtnAutoBattleLockMsg.SetActive(false);
		// RankingArena forces auto-battle on and locks it. The same lock disables every skill
		// button's collider below, so the player cannot cast manually.
		if(MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_RankingArena)
		{
			m_bIsAutoBattleLock = true;
			MuhanDefine.Define.Instance.InGamePlayerAutoBattle = true;
			PlayAniAutoBattle("BtnAutoActive");
			m_BtnAutoBattleLock.SetActive(true);
		}
		else m_BtnAutoBattleLock.SetActive(false);

		m_nPassiveSkillIndex = -1;
		bool bPassive = false;
		int currentCount = player.GetSkillID.Count;
		for(int i=0; i<currentCount; i++)
		{
			if(InGameSystem.Instance.m_bTestAnimation == false)
			{
				// A skill ID of 0 marks an empty slot, and its button stays hidden.
				if(player.GetSkillID[i] != 0)
				{
					iSkillInfo info = dicInfo[player.GetSkillID[i]];
					{
						if(info.SkillType == 3)
						{
							m_nPassiveSkillIndex = i;
							bPassive = true;
						}
						
						ESKILL_NORMAL_LEVEL_UP_TYPE NormalLvlUpType = (ESKILL_NORMAL_LEVEL_UP_TYPE)info.NormalLvlUpType;
						ESKILL_LAST_LEVEL_UP_TYPE LastLvlUpType = (ESKILL_LAST_LEVEL_UP_TYPE)info.LastLvlUpType;
				
						m_BtnSkill[i].SetActive(true);
						if(i > 0) m_SkillLock[i-1].SetActive(false);
				
						UISprite spriteAni = m_AniSkillReadyComplete[i].GetComponent<UISprite>();
						// The ready-effect sprite is set to opaque black here. Its animation plays
						// later, when a cooldown ends.
						spriteAni.color = new Color(0f, 0f, 0f, 1f );
						
						BoxCollider collider = m_BtnSkill[i].GetComponent<BoxCollider>();
						if(collider != null) collider.enabled = !m_bIsAutoBattleLock;
						
						float fCalcSkillReduceCoolTime = 0f;
						// A skill-stone rune shortens this skill. Above level 1, the normal
						// reduction is (level - 1) × NormalLvlUpValue, with levels 7 and up
						// counted one lower. Level 7 also adds LastLvlUpValue. For example, with a
						// value of 200, level 5 gives 800 ms, and level 7 gives 5 × 200 +
						// LastLvlUpValue.
						if(player.GetSkillRunID[i] > 0)
						{
							iSkillStoneItem itemInfo = StaticData.Instance.GetSkillStoneItem[player.GetSkillRunID[i]];
							int nRuneLvl = itemInfo.SkillLvl;
							if(nRuneLvl > 1)
							{
								if(NormalLvlUpType == ESKILL_NORMAL_LEVEL_UP_TYPE.DecCoolTime)
								{
									int nUpgradeValue = nRuneLvl;
									if(nRuneLvl >= 7) nUpgradeValue = nUpgradeValue - 1;
									fCalcSkillReduceCoolTime = (nUpgradeValue - 1) * info.NormalLvlUpValue;
								}
								if(nRuneLvl == 7 && LastLvlUpType == ESKILL_LAST_LEVEL_UP_TYPE.DecCoolTime)
								{
									fCalcSkillReduceCoolTime += (float)info.LastLvlUpValue;
								}
							}
							fCalcSkillReduceCoolTime /= 1000f;
						}
						// The final cooldown is the table's milliseconds in seconds, minus the
						// rune and vehicle reductions. For example, 12000 ms with 1.5 s and 1.5 s
						// off gives 9 s.
						m_fSkillPlayerCoolTime[i] = info.CoolTime / 1000f - fCalcSkillReduceCoolTime - fRuneCoolTime;

						// Every skill starts ready at the beginning of a match.
						m_fSkillPlayerCurrentCoolTime[i] = 0f;
				
						string mstrBGImageName = MuhanDefine.Define.Instance.GetSkillBGImageName(ref info);
						m_SkillBtnTexture[i].mainTexture = MuhanDefine.Define.Instance.GetSkillIcon(mstrBGImageName);
						
						string strBadgeImageName = MuhanDefine.Define.Instance.GetSkillBadgeImageName(ref info, player.ElementalType);
						if(!strBadgeImageName.Equals(string.Empty))
						{
							m_SkillBtnBadgeTexture[i].gameObject.SetActive(true);
							m_SkillBtnBadgeTexture[i].spriteName = strBadgeImageName;
						}
						else m_SkillBtnBadgeTexture[i].gameObject.SetActive(false);

						m_SP_SkillCoolTimeCover[i].fillAmount = 0f;
				
						// bPassive is consumed by the slot that set it. That slot shows its
						// passive effect, cannot be clicked, and shows no timer.
						if(bPassive == true)
						{
							bPassive = false;
							m_PassiveSkillEffect[i].SetActive(true);
					
							BoxCollider collider2 = m_BtnSkill[i].GetComponent<BoxCollider>();
							if(collider2 != null) collider2.enabled = false;
					
							m_LabelSkillCoolTimeNum[i].text = string.Empty;
						}
						else m_PassiveSkillEffect[i].SetActive(false);
					}
				}
			}
		}

		// Slots between the equipped count and the full-open count are shown as locked. Their
		// colliders stay enabled so a press can open the unlock guide, and the cover is kept full.
		int nMax = charinfo.m_listFullOpenedSkillID.Count;
		if(nMax > currentCount)
		{
			for(int i=currentCount; i<nMax; i++)
			{
				m_BtnSkill[i].SetActive(true);
				m_SkillLock[i-1].SetActive(true);
				m_PassiveSkillEffect[i].SetActive(false);
				m_LabelSkillCoolTimeNum[i].text = string.Empty;

				BoxCollider collider = m_BtnSkill[i].GetComponent<BoxCollider>();
				if(collider != null) collider.enabled = true;

				iSkillInfo info = dicInfo[charinfo.m_listFullOpenedSkillID[i]];

				string mstrBGImageName = MuhanDefine.Define.Instance.GetSkillBGImageName(ref info);
				m_SkillBtnTexture[i].mainTexture = MuhanDefine.Define.Instance.GetSkillIcon(mstrBGImageName);

				string strBadgeImageName = MuhanDefine.Define.Instance.GetSkillBadgeImageName(ref info, player.ElementalType);
				if(!strBadgeImageName.Equals(string.Empty))
				{
					m_SkillBtnBadgeTexture[i].gameObject.SetActive(true);
					m_SkillBtnBadgeTexture[i].spriteName = strBadgeImageName;
				}
				else m_SkillBtnBadgeTexture[i].gameObject.SetActive(false);
				
				m_SP_SkillCoolTimeCover[i].fillAmount = 1f;
			}
		}

		// This runs last because it may override the collider and cover that the loop above just
		// set for the reuse slot.
		SetReuseColleague();
	}
	
	private void SetReuseColleague()
	{
		Character player = InGameSystem.Instance.m_CharacterManager.CharacterPlayer;

		m_nSkillReuseColleagueIndex = -1;
		if(player.ReuseColleagueIndex > -1)
		{
			m_nSkillReuseColleagueIndex = player.ReuseColleagueIndex;
		
			// While the helper summon is still available, the slot stays clickable unless it was
			// already used. Without a helper, or when the player is the helper, the slot is always
			// disabled with a full cover.
			if(m_bFirstReuseColleague == true && !player.isFriend() )
			{
				if(player.IsUseReuseColleague == true)
				{
					BoxCollider collider = m_BtnSkill[m_nSkillReuseColleagueIndex].GetComponent<BoxCollider>();
					if(collider != null) collider.enabled = false;
			
					m_SP_SkillCoolTimeCover[m_nSkillReuseColleagueIndex].fillAmount = 1f;
					m_LabelSkillCoolTimeNum[m_nSkillReuseColleagueIndex].text = string.Empty;
				}
			}
			else
			{
				BoxCollider collider = m_BtnSkill[m_nSkillReuseColleagueIndex].GetComponent<BoxCollider>();
				if(collider != null) collider.enabled = false;
			
				m_SP_SkillCoolTimeCover[m_nSkillReuseColleagueIndex].fillAmount = 1f;
				m_LabelSkillCoolTimeNum[m_nSkillReuseColleagueIndex].text = string.Empty;
			}
		}
	}

	public void SetNPCUI()
	{
		// The NPC bench portraits are set up first, then NPC skill cooldowns, then boss phases.
		SetChangeNPCCharacter();

		System.Collections.Generic.Dictionary<int, iSkillInfo> dicInfo = StaticData.Instance.GetSkillInfo;

		MuhanDefine.iCharacterInfo charinfo = InGameSystem.Instance.NPCCharacter.GetCharacterInfo;
		
		Character player = InGameSystem.Instance.NPCCharacter;
		
		int nEquipID = charinfo.arrAttachEquipInfo[(int)(EEQUIP_TYPE.eEquipType_Vehicle)].ID;
		float fRuneCoolTime = 0f;
		
		if(nEquipID > 0)
		{
			int nRuneData = 0;
			float fAddEquipCoolTime = 0f;
			
			if(charinfo.arrAttachEquipInfo[(int)(EEQUIP_TYPE.eEquipType_Vehicle)].arrRuneInfo[0].AddEquipAttrType == (int)EEQUIP_ATTR_TYPE.DecSkillCoolTime)
				nRuneData = charinfo.arrAttachEquipInfo[(int)(EEQUIP_TYPE.eEquipType_Vehicle)].arrRuneInfo[0].RuneData;
			
			if(charinfo.arrAttachEquipInfo[(int)(EEQUIP_TYPE.eEquipType_Vehicle)].EquipAttrType == (int)EEQUIP_ATTR_TYPE.DecSkillCoolTime)
				fAddEquipCoolTime += charinfo.arrAttachEquipInfo[(int)(EEQUIP_TYPE.eEquipType_Vehicle)].EquipAttrValue;

			fRuneCoolTime = nRuneData + fAddEquipCoolTime;
			
			fRuneCoolTime /= 1000f;
		}
		
		int currentCount = InGameSystem.Instance.NPCCharacter.GetSkillID.Count;
		for(int i=0; i<currentCount; i++)
		{
			// Unlike the player side, only positive skill IDs are loaded here.
			if(player.GetSkillID[i] > 0)
			{
				iSkillInfo info = dicInfo[player.GetSkillID[i]];
				
				ESKILL_NORMAL_LEVEL_UP_TYPE NormalLvlUpType = (ESKILL_NORMAL_LEVEL_UP_TYPE)info.NormalLvlUpType;
				ESKILL_LAST_LEVEL_UP_TYPE LastLvlUpType = (ESKILL_LAST_LEVEL_UP_TYPE)info.LastLvlUpType;

				float fCalcSkillReduceCoolTime = 0f;
				if(player.GetSkillRunID[i] > 0)
				{
					iSkillStoneItem itemInfo = StaticData.Instance.GetSkillStoneItem[player.GetSkillRunID[i]];
					int nRuneLvl = itemInfo.SkillLvl;
					if(nRuneLvl > 1)
					{
						int nUpgradeValue = nRuneLvl;
						if(nRuneLvl >= 7) nUpgradeValue = nUpgradeValue - 1;
						
						if(NormalLvlUpType == ESKILL_NORMAL_LEVEL_UP_TYPE.DecCoolTime) fCalcSkillReduceCoolTime = (nUpgradeValue - 1) * info.NormalLvlUpValue;
						if(nRuneLvl == 7 && LastLvlUpType == ESKILL_LAST_LEVEL_UP_TYPE.DecCoolTime) fCalcSkillReduceCoolTime += (float)info.LastLvlUpValue;
					}
				}
				fCalcSkillReduceCoolTime /= 1000f;

				// Rune and vehicle reductions apply to NPC skills only in PvPBattle and
				// RankingArena. Other modes use the raw table cooldown.
				if(MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_PvPBattle || MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_RankingArena ) m_fSkillNPCCoolTime[i] = info.CoolTime / 1000f - fCalcSkillReduceCoolTime - fRuneCoolTime;
				else m_fSkillNPCCoolTime[i] = info.CoolTime / 1000f;
				
				// NPC skills start ready in PvPBattle, RankingArena and InfinityPvE. In other
				// modes they start with 1 s remaining.
				if(MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_PvPBattle || MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_RankingArena || MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_InfinityPvEBattle )
					m_fSkillNPCCurrentCoolTime[i] = 0f;
				else
					m_fSkillNPCCurrentCoolTime[i] = 1f;
			}
		}
		
		if(charinfo.DirectingType == DirectingType.Boss)
		{
			MuhanDefine.AI_BossPhase info;

			// The boss phase table comes from the story stage, the building floor, or the
			// InfinityPvE round. The final branch reads special-stage data.
			if(MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_StoryMode)
			{
				MuhanDefine.iStageData stageInfo = StaticData.Instance.get_stageinfo(GameMain.m_selectAct, GameMain.m_selectstage) ;
				info = StaticData.Instance.get_AIBossPhase(stageInfo.BossPhaseID);
			}
			else if(StartGameInfo.GameType == EGAME_TYPE.eGameType_PenetrateBuilding)
			{
				iDeathMatch DeathMatchInfo = StaticData.Instance.GetDeathMatch[StartGameInfo.SelectedMuhanBuildingFloor];
				info = StaticData.Instance.get_AIBossPhase(DeathMatchInfo.BossPhaseID);
			}
			else if(StartGameInfo.GameType == EGAME_TYPE.eGameType_InfinityPvEBattle)
			{
				iInfinityPvEBattleRound InifintyPvEBattleInfo = StaticData.Instance.GetInfinityPvEBattleRound[InGameSystem.Instance.GetInfinityRound];
				info = StaticData.Instance.get_AIBossPhase(InifintyPvEBattleInfo.BossPhaseID);
			}
			else
			{
				MuhanDefine.iStageData stageInfo = new MuhanDefine.iStageData();
				StaticData.Instance.get_specialStageInfo(GameMain.m_selectAct, GameMain.m_selectstage, ref stageInfo);
				info = StaticData.Instance.get_AIBossPhase(stageInfo.BossPhaseID);
			}

			
			// The lists are cleared before they are refilled, so each boss setup replaces any
			// phases from an earlier boss.
			m_fSkillBossPhaseCoolTime.Clear();
			m_fSkillBossPhaseCurrentCoolTime.Clear();
			m_fSkillBossPhaseHPMinRate.Clear();
			m_fSkillBossPhaseHPMaxRate.Clear();
			m_iSkillBossPhaseID.Clear();
			
			if(info.PhaseSkillID == null) return;
			
			for(int i=0; i<info.PhaseSkillID.Length; i++)
			{
				// Phases with a non-positive HPMaxRate are skipped, so list positions need not
				// match table positions.
				if(info.HPMaxRate[i] > 0f)
				{
					iSkillInfo skillInfo = dicInfo[info.PhaseSkillID[i]];
					// Like player skills, this cooldown is converted from the table's milliseconds
					// to seconds. The current value starts at the full cooldown, so the first
					// phase skill can fire at once.
					m_fSkillBossPhaseCoolTime.Add(skillInfo.CoolTime / 1000f);
					m_fSkillBossPhaseCurrentCoolTime.Add(skillInfo.CoolTime / 1000f);
					
					m_fSkillBossPhaseHPMinRate.Add(info.HpMinRate[i]);
					m_fSkillBossPhaseHPMaxRate.Add(info.HPMaxRate[i]);
					
					m_iSkillBossPhaseID.Add(info.PhaseSkillID[i]);
				}
			}
		}
	}
	
	/// <summary>
	/// After a revival, the helper button is reset to its default look, and every player bench slot
	/// is marked ready at the base cooldown before the center element display is refreshed.
	/// </summary>
	public void SetRevivalUI()
	{
		if(InGameSystem.Instance.IsFriend == true)
		{
			FrinedDefault();
			SetCharPortrait(ref m_FriendBtnTexture, MuhanDefine.StartGameInfo.FriendChar.Grade, MuhanDefine.StartGameInfo.FriendChar.strCharID );
			m_LabelFriendCoolTimeNum.text = string.Empty;
			m_SP_FriendCoolTimeCover.fillAmount = 0f;
		}
		
		for(int i=0; i<m_LabelPlayerChangeCoolTime.Length; i++)
		{
			m_fChangePlayerCoolTime[i] = m_fCombiNationChangePlayerCoolTime;
			m_bChangePlayerCoolTimeBackSoundCheck[i] = true;
			m_LabelPlayerChangeCoolTime[i].text = string.Empty;
			m_PlayerTextureCover[i].fillAmount = 0f;
		}

		SetInteractionCenterUI();
	}

	public void SetPvPRound()
	{
		SetInteractionCenterUI();
		
		int nPlayerWinCount = InGameSystem.Instance.InGameRule.PvPBattlePlayerWinCount;
		int nNPCWinCount = InGameSystem.Instance.InGameRule.PvPBattleNPCWinCount;
		
		// Only activates the markers. Markers from earlier rounds stay on because nothing here
		// turns them off.
		for(int i = 0; i < nPlayerWinCount; i++)
		{
			m_objPlayerWinCount[i].SetActive(true);
		}

		for(int i = 0; i < nNPCWinCount; i++)
		{
			m_objNPcWinCount[i].SetActive(true);
		}

		List<CharacterSlot> changeChar = InGameSystem.Instance.m_CharacterManager.PlayerChange;
		int count = changeChar.Count - 1;
		if(InGameSystem.Instance.IsFriend == true) count -= 1;
		for(int i=0; i<count; i++)
		{
			CharacterSlot slot = changeChar[i+1];

			// Each bench slot starts the round exactly at its own threshold, so every bench
			// character is ready at once.
			m_fChangePlayerCoolTime[i] = m_fCombiNationChangePlayerCoolTime - slot.GetCharacter.EquipItemChangeCoolTime;
			m_bChangePlayerCoolTimeBackSoundCheck[i] = true;
			m_LabelPlayerChangeCoolTime[i].text = string.Empty;
			m_PlayerTextureCover[i].fillAmount = 0f;
		}
		
		List<CharacterSlot> npcChangeChar = InGameSystem.Instance.m_CharacterManager.NPCChange;
		int npcCount = npcChangeChar.Count - 1;
		if(MuhanDefine.iPvPBattleTeamInfo.guardInfo.CharID > 0) npcCount -= 1;
		for(int i=0; i<npcCount; i++)
		{
			CharacterSlot slot = npcChangeChar[i+1];
			
			// The NPC side uses the fixed 30 s base, which matches the threshold in ChangeHPCheck.
			m_fChangeNPCCoolTime[i] = 30f - slot.GetCharacter.EquipItemChangeCoolTime;
			m_bChangeNPCCoolTimeBackSoundCheck[i] = true;
			m_LabelNPCChangeCoolTime[i].text = string.Empty;
			m_NPCTextureCover[i].fillAmount = 0f;
		}
	}
	
	public void SetNewPvPBattleRound()
	{
		SetInteractionCenterUI();
		int nPlayerWinCount = InGameSystem.Instance.InGameRule.PvPBattlePlayerWinCount;
		int nNPCWinCount = InGameSystem.Instance.InGameRule.PvPBattleNPCWinCount;
		
		// Every label in each array shows the same count, which covers duplicated widgets for one
		// side.
		for(int i = 0; i < m_LabelPlayerWinCount.Length; i++)
		{
			m_LabelPlayerWinCount[i].text = nPlayerWinCount.ToString();
		}
		
		for(int i = 0; i < m_LabelNPCWinCount.Length; i++)
		{
			m_LabelNPCWinCount[i].text = nNPCWinCount.ToString();
		}
	}
	
	public void SetInteractionCenterUI()
	{
		int nPlayerElementalType = InGameSystem.Instance.m_CharacterManager.CharacterPlayer.GetCharacterInfo.ElementalType;
		int nNPCElementalType = InGameSystem.Instance.m_CharacterManager.CharacterNPC.GetCharacterInfo.ElementalType;
		
		// An elemental type of 0 leaves the center sprite unchanged. The animation call below
		// still hides that side.
		if(nPlayerElementalType > 0)
		{
			m_TextureCenterInteractionPlayer.spriteName = "IconStanceMiddle" + InGameDefine.GetEleementalName(nPlayerElementalType - 1); 
			m_TextureCenterInteractionPlayer.MakePixelPerfect();
		}
		
		if(nNPCElementalType > 0)
		{
			m_TextureCenterInteractionNPC.spriteName = "IconStanceMiddle" + InGameDefine.GetEleementalName(nNPCElementalType - 1); 
			m_TextureCenterInteractionNPC.MakePixelPerfect();
		}
		
		PlayInteractionCenterAnimation((SytaLin.EELEMENTAL_TYPE)nPlayerElementalType, (SytaLin.EELEMENTAL_TYPE)nNPCElementalType);
	}
	
	private void PlayInteractionCenterAnimation(SytaLin.EELEMENTAL_TYPE ePlayerInteractionType, SytaLin.EELEMENTAL_TYPE eNPCInteractionType)
	{
		// Stopping first makes a new Play restart from the beginning even if the same clip is
		// running.
		m_AniCenterInteraction.Stop();
		
		if(ePlayerInteractionType == SytaLin.EELEMENTAL_TYPE.eElementalType_None)
		{
			m_CenterInteractionPlayer.SetActive(false);
		}
		else
		{
			m_CenterInteractionPlayer.SetActive(true);
		}
		
		if(eNPCInteractionType == SytaLin.EELEMENTAL_TYPE.eElementalType_None)
		{
			m_CenterInteractionNPC.SetActive(false);
		}
		else
		{
			m_CenterInteractionNPC.SetActive(true);
		}
		
		// Plays "ForcePlayer" when the player's element beats the NPC's. In this cycle Fire beats
		// Tree, Water beats Fire and Tree beats Water. "Enemy" plays when the NPC's element wins,
		// for example Fire against Water. A match with the same element, Light or Darkness gives
		// "Equal". Player elements outside these cases play nothing.
		switch (ePlayerInteractionType)
		{
		case SytaLin.EELEMENTAL_TYPE.eElementalType_Fire:
			
			if(eNPCInteractionType == SytaLin.EELEMENTAL_TYPE.eElementalType_Tree)
			{
				m_AniCenterInteraction.Play("IngameStanceForcePlayer");
			}
			else if(eNPCInteractionType == ePlayerInteractionType || eNPCInteractionType == SytaLin.EELEMENTAL_TYPE.eElementalType_Light || eNPCInteractionType == SytaLin.EELEMENTAL_TYPE.eElementalType_Darkness)
			{
				m_AniCenterInteraction.Play("IngameStanceForceEqual");
			}
			else
			{
				m_AniCenterInteraction.Play("IngameStanceForceEnemy");
			}
			break;
		case SytaLin.EELEMENTAL_TYPE.eElementalType_Water :
			
			if(eNPCInteractionType == SytaLin.EELEMENTAL_TYPE.eElementalType_Fire)
			{
				m_AniCenterInteraction.Play("IngameStanceForcePlayer");
			}
			else if(eNPCInteractionType == ePlayerInteractionType || eNPCInteractionType == SytaLin.EELEMENTAL_TYPE.eElementalType_Light || eNPCInteractionType == SytaLin.EELEMENTAL_TYPE.eElementalType_Darkness)
			{
				m_AniCenterInteraction.Play("IngameStanceForceEqual");
			}
			else
			{
				m_AniCenterInteraction.Play("IngameStanceForceEnemy");
			}
			break;
		case SytaLin.EELEMENTAL_TYPE.eElementalType_Tree :
			
			if(eNPCInteractionType == SytaLin.EELEMENTAL_TYPE.eElementalType_Water)
			{
				m_AniCenterInteraction.Play("IngameStanceForcePlayer");
			}
			else if(eNPCInteractionType == ePlayerInteractionType || eNPCInteractionType == SytaLin.EELEMENTAL_TYPE.eElementalType_Light || eNPCInteractionType == SytaLin.EELEMENTAL_TYPE.eElementalType_Darkness)
			{
				m_AniCenterInteraction.Play("IngameStanceForceEqual");
			}
			else
			{
				m_AniCenterInteraction.Play("IngameStanceForceEnemy");
			}
			break;
		case SytaLin.EELEMENTAL_TYPE.eElementalType_Light :
			
			// Light against Darkness, in either order, plays "Resistance". Light or Darkness
			// against anything else plays "Equal".
			if(eNPCInteractionType == SytaLin.EELEMENTAL_TYPE.eElementalType_Darkness)
			{
				m_AniCenterInteraction.Play("IngameStanceForceResistance");
			}
			else
			{
				m_AniCenterInteraction.Play("IngameStanceForceEqual");
			}
			break;
		case SytaLin.EELEMENTAL_TYPE.eElementalType_Darkness:
			if(eNPCInteractionType == SytaLin.EELEMENTAL_TYPE.eElementalType_Light)
			{
				m_AniCenterInteraction.Play("IngameStanceForceResistance");
			}
			else
			{
				m_AniCenterInteraction.Play("IngameStanceForceEqual");
			}
			break;
		case SytaLin.EELEMENTAL_TYPE.eElementalType_None :
			m_AniCenterInteraction.Play("IngameStanceForceEqual");
			break;
		}
	}
	
	private void thisAnimationStop()
	{
		// Hides the whole panel. Despite the name, no animation is stopped here.
		gameObject.SetActive(false);
	}

	public void SetChangCharacterHPBarRefresh(InGameUser isUser)
	{
		if(isUser == InGameUser.Player)
		{
			// RankingArena has no player bench bars, and the NPC bench bars are refreshed only in
			// PvPBattle. The player side leaves out the helper entry, while the NPC side covers
			// every bench entry.
			if(MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_RankingArena) return;
			
			List<CharacterSlot> changeChar = InGameSystem.Instance.m_CharacterManager.PlayerChange;
			int listCount = changeChar.Count;
			if(MuhanDefine.StartGameInfo.FriendChar.CharID > 0 || InGameSystem.Instance.IsFriend == true) listCount -= 1;
			
			for(int i=1; i<listCount; i++)
			{
				CharacterSlot slot = changeChar[i];
				float hp = slot.GetCharacter.CurrentHP;
				float totalHP = slot.GetCharacter.TotalHP;
				float nHP = hp / totalHP;	
				m_PlayerChangeHPBar[i - 1].fillAmount = nHP;
			}
		}
		else
		{
			if(MuhanDefine.StartGameInfo.GameType != EGAME_TYPE.eGameType_PvPBattle) return;
			
			List<CharacterSlot> changeChar = InGameSystem.Instance.m_CharacterManager.NPCChange;
			int listCount = changeChar.Count;
			for(int i=1; i<listCount; i++)
			{
				CharacterSlot slot = changeChar[i];
				float hp = slot.GetCharacter.CurrentHP;
				float totalHP = slot.GetCharacter.TotalHP;
				float nHP = hp / totalHP;	
				m_NPCChangeHPBar[i - 1].fillAmount = nHP;
			}
		}
	}
	
	/// <summary>
	/// Returns true when pausing is not allowed: in PvPBattle, in RankingArena, during KO, or while
	/// the battle is already paused.
	/// </summary>
	private bool isPause()
	{
		if(MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_PvPBattle) return true;
		if(MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_RankingArena) return true;
		if(InGameSystem.Instance.GameState == InGameState.KO) return true;
		if(InGameSystem.Instance.isPause == true) return true;
		
		return false;
	}
	
	/// <summary>
	/// Returns true only for RankingArena. ModeCheckList and ChangeCharacterUpdateHP use it to skip
	/// the bench and helper logic.
	/// </summary>
	private bool isNewPvPMode()
	{
		if(MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_RankingArena)
			return true;
		
		return false;
	}
	
	private bool isInfinityPvEMode()
	{
		if(MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_InfinityPvEBattle)
			return true;
		
		return false;
	}

	/// <summary>
	/// Returns true for the PvP modes, and Start then hides the pause button.
	/// </summary>
	private bool isBtnPauseActive()
	{
		if(MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_PvPBattle) return true;
		if(MuhanDefine.StartGameInfo.GameType == EGAME_TYPE.eGameType_RankingArena) return true;
		return false;
	}

	/// <summary>
	/// Exposes the live arrays, not copies, so outside changes to elements affect the per-frame
	/// checks directly. A replaced array must still cover every slot index that those checks use.
	/// </summary>
	public float[] SkillPlayerCoolTime
	{
		get { return m_fSkillPlayerCoolTime; }
		set { m_fSkillPlayerCoolTime = value; }
	}

	public float[] SkillPlayerCurrentCoolTime
	{
		get { return m_fSkillPlayerCurrentCoolTime; }
		set { m_fSkillPlayerCurrentCoolTime = value; }
	}

	public float[] SkillNPCCoolTime
	{
		get { return m_fSkillNPCCoolTime; }
		set { m_fSkillNPCCoolTime = value; }
	}

	public float[] SkillNPCCurrentCoolTime
	{
		get { return m_fSkillNPCCurrentCoolTime; }
		set { m_fSkillNPCCurrentCoolTime = value; }
	}

	public float[] ChangePlayerCoolTime
	{
		get { return m_fChangePlayerCoolTime; }
		set { m_fChangePlayerCoolTime = value; }
	}

	public float[] ChangeNPCCoolTime
	{
		get { return m_fChangeNPCCoolTime; }
		set { m_fChangeNPCCoolTime = value; }
	}
}
