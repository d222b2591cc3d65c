/*
 * Shows the in-battle popups (ready-go, KO, finish, round notices, speech bubbles, damage numbers,
 * fever, critical, skill and miss banners) and a timed chat notification strip. Play creates each
 * popup the first time it is requested, by loading its prefab from Resources under m_tfMsg, and
 * caches it in a field. Per-side popups use two-slot arrays. Each later Play refreshes the popup's
 * labels from the current game state and restarts its animation, and Stop halts a cached popup if
 * one exists. ReceivevSocketMessage turns server notify messages into localized text and sets a
 * 10-second timer, which Update counts down to hide the strip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InGamePanelMSG : MonoBehaviour
{
	private const string ATTR_ATTACK = "TextSkillHPDown";

	private const string ATTR_INC_ATTACK_POWER = "TextSkillAttackUp";

	private const string ATTR_INC_ATTACK_SPEED = "TextSkillSpeedUp";

	private const string ATTR_INC_DEFENSE_POWER = "TextSkillDefenseUp";

	private const string ATTR_DEC_ATTTACK_POWER = "TesxtSkillAttackDown";

	private const string ATTR_DEC_ATTACK_SPEED = "TextSkillSpeedDown";

	private const string ATTR_DEC_DEFENSE_POWER = "TextSkillDefenseDown";

	private const string ATTR_DOT_DAMAGE = "TextSkillHPDownDot";

	private const string ATTR_DOT_HP = "TextSkillHpUpDot";

	private const string ATTR_INVINCIBLE = "TextSkillInvincible";

	private const string ATTR_STUN = "TextSkillStern";

	private const string ATTR_RECOVERY_CONDITION = "TextSkillDebuff";

	private const string ATTR_RECOVERY_COOLTIME = "TextSkillCoolTimeUp";

	private const string ATTR_EXHAUSTION_COOLTIME = "TextSkillCoolTimeDown";

	private const string ATTR_HP_HEAL = "TextSkillHPUp";

	public GameObject m_chatContents;

	public SysFontText m_strChatContentsText;

	public UISprite m_spriteChatBack;

	public Transform m_tfMsg;

	/// <summary>
	/// This array and the other two-element arrays below are per-side slots. Index 0 holds the
	/// player's popup and index 1 the other side's, and each slot is filled by Play on first use
	/// and reused afterwards.
	/// </summary>
	private Animation[] m_SkillAttr = new Animation[2];

	private UILabel[] m_SkillAttrText = new UILabel[2];

	private InGameAnimationControl[] m_Damage = new InGameAnimationControl[2];

	private InGameAnimationControl[] m_CounterAttack = new InGameAnimationControl[2];

	private InGameAnimationControl[] m_Appearance_Speech = new InGameAnimationControl[2];

	private InGameAnimationControl[] m_Skill_Speech = new InGameAnimationControl[2];

	private UILabel[] m_Skill_Speech_Text = new UILabel[2];

	private InGameAnimationControl[] m_FeverMode = new InGameAnimationControl[2];

	private InGameAnimationControl[] m_CriticalHit = new InGameAnimationControl[2];

	private InGameAnimationControl[] m_MaxReinTranscendRage = new InGameAnimationControl[2];

	private InGameAnimationControl[] m_AttributeTypeSkillMiss = new InGameAnimationControl[2];

	private UILabel[] m_AttributeTypeSkillLabel = new UILabel[2];

	private UILabel[] m_Damage_Text = new UILabel[2];

	private UISysFontLabel[] m_Appearance_Speech_Text = new UISysFontLabel[2];

	private Animation m_HPWarning;

	private Animation m_NextRoundGo;

	private Animation m_Notice_Round;

	private UILabel m_Notice_RoundName_Text;

	private UISprite m_NoticeRound_Interaction_Texture;

	private UISprite m_NoticeRound_Grade_Texture;

	/// <summary>
	/// The single popups below are shared by both sides and are also created on their first Play.
	/// </summary>
	private InGameAnimationControl m_Ready_Go;

	private InGameAnimationControl m_Ko;

	private InGameAnimationControl m_Finish;

	private InGameAnimationControl m_Notice_Boss;

	private GameObject m_objFinishPlayerWin;

	private GameObject m_objFinishPlayerLose;

	private InGameNewPvPNoticeRound m_NewPvPNoticeRound;

	private InGameInfinityPvENoticeRound m_InfinityPvENoticeRound;

	private InGamePvPBattleRoundSoundEvent m_InGamePvPBattleRoundSoundEvent;

	private Animation m_Notice_Round_PvPBattle;

	/// <summary>
	/// Only its Length is read, to drive the round-marker loop in the PvP notice. The marker
	/// objects that loop toggles come from the sound-event component's own array.
	/// </summary>
	private GameObject[] m_objNotice_Round_PvPCount = new GameObject[3];

	/// <summary>
	/// Seconds left before the chat strip hides. ReceiveChatNotify sets it to 10 and
	/// updateChatObject counts it down, and 0 means idle.
	/// </summary>
	private float m_timer_chatcontents;

	/// <summary>
	/// Hold the clips most recently loaded for the round-number voice and the next-round start
	/// voice. Each new load overwrites them.
	/// </summary>
	private AudioClip m_Audio_Voice_Round;

	private AudioClip m_Audio_Voice_Start;

	/// <summary>
	/// Stays null until Play with SKILL_SPEECH has created that side's popup and found a Skill
	/// child holding a label.
	/// </summary>
	public UILabel GetSkillSpeechText(int iIndex)
	{
		return m_Skill_Speech_Text[iIndex];
	}

	/// <summary>
	/// Most cases follow one pattern. If the cached instance is null, Play instantiates its prefab
	/// with a fixed local position, rotation and scale and looks up its child labels once. It then
	/// sets the text from current state and starts the clip. Because child lookups run only at
	/// creation, a child missing the first time is never searched for again.
	/// </summary>
	public void Play(MSG_Type Msg, InGameUser isUser = InGameUser.Player, int iDamage = 0)
	{
		// Any side other than Player maps to slot 1, so an NPC damage popup goes to m_Damage[1].
		int index = ((isUser != InGameUser.Player) ? 1 : 0);
		switch (Msg)
		{
		case MSG_Type.READY_GO:
			if (null == m_Ready_Go)
			{
				m_Ready_Go = GetInGameAnimationControl("Ingame/MsgReadyGo", Vector3.zero, Vector3.zero, Vector3.one);
			}
			if (null != m_Ready_Go)
			{
				m_Ready_Go.Play("IngameMsgReadyGo");
			}
			break;
		case MSG_Type.KO:
			if (null == m_Ko)
			{
				m_Ko = GetInGameAnimationControl("Ingame/MsgKO", Vector3.zero, Vector3.zero, Vector3.one);
			}
			if (null != m_Ko)
			{
				m_Ko.Play("IngameMsgKO");
			}
			break;
		case MSG_Type.FINISH:
			if (null == m_Finish)
			{
				m_Finish = GetInGameAnimationControl("Ingame/MsgFinish", Vector3.zero, Vector3.zero, Vector3.one);
				if (null != m_Finish)
				{
					// The win and lose sprites are found once, under the Finish child, and later
					// FINISH calls reuse them.
					Transform finishNode = m_Finish.transform.FindChild("Finish");
					if (null != finishNode)
					{
						m_objFinishPlayerWin = finishNode.FindChild("SpriteWin").gameObject;
						// In InfinityPvE battles the lose slot holds the Spritefinish sprite
						// instead of SpriteLose.
						if (MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_InfinityPvEBattle || MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_InfinityPvEBattle)
						{
							m_objFinishPlayerLose = finishNode.FindChild("Spritefinish").gameObject;
						}
						else
						{
							m_objFinishPlayerLose = finishNode.FindChild("SpriteLose").gameObject;
						}
					}
				}
			}
			// InfinityPvE always shows the lose-slot sprite and calls SetKO with the player on the
			// rule object. Other modes choose the win or lose sprite from InGameRule.Winner.
			if (MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_InfinityPvEBattle || MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_InfinityPvEBattle)
			{
				m_objFinishPlayerWin.SetActive(false);
				m_objFinishPlayerLose.SetActive(true);
				if (MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_InfinityPvEBattle)
				{
					InGameSystem.Instance.InGameRule.SetKO(InGameUser.Player);
				}
			}
			else if (InGameSystem.Instance.InGameRule.Winner == InGameUser.Player)
			{
				m_objFinishPlayerWin.SetActive(true);
				m_objFinishPlayerLose.SetActive(false);
			}
			else
			{
				m_objFinishPlayerWin.SetActive(false);
				m_objFinishPlayerLose.SetActive(true);
			}
			if (null != m_Finish)
			{
				m_Finish.Play("IngameFinish");
			}
			break;
		case MSG_Type.NOTICE_ROUND:
		{
			// The NPC info is read on every call, so the name, grade and stance follow the current
			// round's NPC even though the popup itself is cached.
			MuhanDefine.iCharacterInfo npcInfo = InGameSystem.Instance.NPCCharacter.GetCharacterInfo;
			if (null == m_Notice_Round)
			{
				Vector3 pos = new Vector3(900f, -81f, 0f);
				Vector3 rot = new Vector3(0f, 0f, 1f);
				m_Notice_Round = GetInGameAnimation("Ingame/MsgRound", pos, rot, Vector3.one);
				Transform nameNode = m_Notice_Round.transform.FindChild("LabelName");
				if (null != nameNode)
				{
					m_Notice_RoundName_Text = nameNode.GetComponent<UILabel>();
				}
				Transform stanceNode = m_Notice_Round.transform.FindChild("Stance");
				if (null != stanceNode)
				{
					m_NoticeRound_Interaction_Texture = stanceNode.GetComponentInChildren<UISprite>();
				}
				Transform gradeNode = m_Notice_Round.transform.FindChild("Grade");
				if (null != gradeNode)
				{
					m_NoticeRound_Grade_Texture = gradeNode.GetComponentInChildren<UISprite>();
				}
			}
			if (null != m_Notice_RoundName_Text)
			{
				m_Notice_RoundName_Text.text = Localization.instance.Get(npcInfo.Name);
			}
			if (null != m_NoticeRound_Grade_Texture)
			{
				// The sprite name is built by concatenation, so the atlas needs an IconGradeBig
				// entry for each grade string. MakePixelPerfect resizes the sprite to its source
				// size.
				m_NoticeRound_Grade_Texture.spriteName = "IconGradeBig" + npcInfo.GetGradeString(false);
				m_NoticeRound_Grade_Texture.MakePixelPerfect();
			}
			// ElementalType 0 hides the stance icon. A positive type is shifted to a zero-based
			// index, so type 1 asks GetEleementalName for entry 0.
			int elementalType = npcInfo.ElementalType;
			if (m_NoticeRound_Interaction_Texture != null)
			{
				m_NoticeRound_Interaction_Texture.gameObject.SetActive(elementalType > 0);
				if (elementalType > 0)
				{
					m_NoticeRound_Interaction_Texture.spriteName = "IconStanceBig" + InGameDefine.GetEleementalName(elementalType - 1);
					m_NoticeRound_Interaction_Texture.MakePixelPerfect();
				}
			}
			if (null != m_Notice_Round)
			{
				// QueueMode.PlayNow starts the clip at once instead of waiting behind clips that
				// are already running.
				m_Notice_Round.PlayQueued("IngameMsgRound", QueueMode.PlayNow);
			}
			break;
		}
		case MSG_Type.NOTICE_ROUND_PVPBATTLE:
		{
			// Fixed slots 0 and 1 in the sound-event component's arrays hold the player's data and
			// the opponent's data.
			int playerSide = 0;
			int npcSide = 1;
			if (null == m_Notice_Round_PvPBattle)
			{
				m_Notice_Round_PvPBattle = GetInGameAnimation("Ingame/MsgReadyGoVS", new Vector3(0f, 0f, -9f), Vector3.zero, Vector3.one);
				if (null != m_Notice_Round_PvPBattle)
				{
					m_InGamePvPBattleRoundSoundEvent = m_Notice_Round_PvPBattle.gameObject.GetComponent<InGamePvPBattleRoundSoundEvent>();
				}
			}
			if (null != m_InGamePvPBattleRoundSoundEvent)
			{
				m_InGamePvPBattleRoundSoundEvent.m_Notice_Round_PvPUser_Text[playerSide].Text = MuhanDefine.iLogin.Inst.nickname;
				m_InGamePvPBattleRoundSoundEvent.m_Notice_Round_PvPUser_Text[npcSide].Text = MuhanDefine.iPvPBattleTeamInfo.NickName;
				m_InGamePvPBattleRoundSoundEvent.m_Notice_Round_PvPWinCount[playerSide].text = InGameSystem.Instance.InGameRule.PvPBattlePlayerWinCount.ToString();
				m_InGamePvPBattleRoundSoundEvent.m_Notice_Round_PvPWinCount[npcSide].text = InGameSystem.Instance.InGameRule.PvPBattleNPCWinCount.ToString();
				// Both portraits use the first character of each team's PvP lineup, taking its
				// grade and character id.
				m_InGamePvPBattleRoundSoundEvent.m_Notice_Round_PvPUser_Texture[playerSide].mainTexture = MuhanDefine.Define.Instance.GetCharPortrait(MuhanDefine.iLogin.Inst.ArrPvPChars[0].Grade, MuhanDefine.iLogin.Inst.ArrPvPChars[0].strCharID, false);
				m_InGamePvPBattleRoundSoundEvent.m_Notice_Round_PvPUser_Texture[npcSide].mainTexture = MuhanDefine.Define.Instance.GetCharPortrait(MuhanDefine.iPvPBattleTeamInfo.arrPvPBattleTeamInfo[0].Grade, MuhanDefine.iPvPBattleTeamInfo.arrPvPBattleTeamInfo[0].strCharID, false);
				// Each particle system is cleared before it plays, so particles left from the
				// previous round's notice are removed.
				for (int i = 0; i < m_InGamePvPBattleRoundSoundEvent.m_Notice_Round_Particle.Length; i++)
				{
					m_InGamePvPBattleRoundSoundEvent.m_Notice_Round_Particle[i].Clear();
					m_InGamePvPBattleRoundSoundEvent.m_Notice_Round_Particle[i].Play();
				}
				// Only the marker whose index equals BattleRoundCount is shown. For example, a
				// count of 1 lights the second of three markers and hides the others.
				for (int j = 0; j < m_objNotice_Round_PvPCount.Length; j++)
				{
					if (j == InGameSystem.Instance.InGameRule.BattleRoundCount)
					{
						m_InGamePvPBattleRoundSoundEvent.m_objNotice_Round_PvPCount[j].SetActive(true);
					}
					else
					{
						m_InGamePvPBattleRoundSoundEvent.m_objNotice_Round_PvPCount[j].SetActive(false);
					}
				}
			}
			// The voice file number is one-based: BattleRoundCount 0 loads UI_Voice_Round1.ogg and
			// 1 loads UI_Voice_Round2.ogg. The clip is played right after loading.
			MuhanDefine.Define.Instance.LoadAudioClipFromAssetBundle("UI_Voice_Round" + (InGameSystem.Instance.InGameRule.BattleRoundCount + 1) + ".ogg", "IngameSound.ab", out m_Audio_Voice_Round);
			AudioManager.Instance.PlayAudioClip(m_Audio_Voice_Round, false, true);
			if (null != m_Notice_Round_PvPBattle)
			{
				m_Notice_Round_PvPBattle.Play("IngameMsgReadyGoVS");
			}
			break;
		}
		case MSG_Type.NOTICE_ROUND_NEW_PVPBATTLE:
			if (null == m_NewPvPNoticeRound)
			{
				m_NewPvPNoticeRound = GetInGameNewPvPNoticeRound("Ingame/MsgReadyGoNewPvP", new Vector3(0f, 0f, -50f), Vector3.zero, Vector3.one);
			}
			if (null != m_NewPvPNoticeRound)
			{
				// SetRound is called before the main animation, so the round data is updated
				// before the notice starts playing.
				m_NewPvPNoticeRound.SetRound();
				m_NewPvPNoticeRound.PlayMainAnimation();
			}
			break;
		case MSG_Type.NOTICE_ROUND_INFINITY_PVPBATTLE:
			if (null == m_InfinityPvENoticeRound)
			{
				m_InfinityPvENoticeRound = GetInGameInfinityPvENoticeRound("Ingame/MsgReadyGoNewPvE", Vector3.zero, Vector3.zero, Vector3.one);
			}
			if (null != m_InfinityPvENoticeRound)
			{
				m_InfinityPvENoticeRound.SetRound();
				m_InfinityPvENoticeRound.PlayMainAnimation();
			}
			break;
		case MSG_Type.APPEARANCE_SPEECH:
		{
			// The non-player side uses the NPC character for both the voice and the default speech
			// text.
			Character character = ((isUser != InGameUser.Player) ? InGameSystem.Instance.NPCCharacter : InGameSystem.Instance.PlayerCharacter);
			AudioClip voiceClip;
			MuhanDefine.Define.Instance.LoadAudioClipFromAssetBundle(character.CharacterSound.appearanceVoice, "IngameSound.ab", out voiceClip);
			// The voice is skipped when the clip could not be loaded, but the popup still plays.
			if (voiceClip != null)
			{
				AudioManager.Instance.PlayAudioClip(voiceClip, false, true, character.CharacterSound.appearanceVoiceVolume, 0f);
			}
			if (null == m_Appearance_Speech[index])
			{
				// The prefab path appends the slot, so the player loads Ingame/MsgText0 and the
				// other side loads Ingame/MsgText1.
				m_Appearance_Speech[index] = GetInGameAnimationControl("Ingame/MsgText" + index, Vector3.zero, Vector3.zero, Vector3.one);
				Transform textNode = m_Appearance_Speech[index].transform.FindChild("Skill");
				if (null != textNode)
				{
					m_Appearance_Speech_Text[index] = textNode.GetComponentInChildren<UISysFontLabel>();
				}
			}
			string speech = Localization.instance.Get(character.GetCharacterInfo.SpeechKey);
			if (MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_InfinityPvEBattle)
			{
				// In InfinityPvE the player's typed message replaces the localized speech only
				// when it is at most 20 characters long, and longer input keeps the default. The
				// NPC always takes the stored NPC message.
				if (isUser == InGameUser.Player && UIPanelStressCharacter._InputUserMessage.Length <= 20)
				{
					speech = UIPanelStressCharacter._InputUserMessage;
				}
				else if (isUser == InGameUser.NPC)
				{
					speech = UIPanelStressCharacter._SpeechNPCMessage;
				}
			}
			if (null != m_Appearance_Speech_Text[index])
			{
				m_Appearance_Speech_Text[index].Text = speech;
			}
			if (null != m_Appearance_Speech[index])
			{
				m_Appearance_Speech[index].PlayNow("IngameMsgText");
			}
			break;
		}
		case MSG_Type.NOTICE_BOSS:
			if (null == m_Notice_Boss)
			{
				m_Notice_Boss = GetInGameAnimationControl("Ingame/MsgBoss", Vector3.zero, Vector3.zero, Vector3.one);
			}
			if (null != m_Notice_Boss)
			{
				m_Notice_Boss.Play("IngameMsgBoss");
			}
			break;
		case MSG_Type.SKILL_SPEECH:
			if (null == m_Skill_Speech[index])
			{
				m_Skill_Speech[index] = GetInGameAnimationControl("Ingame/MsgSkill" + index, Vector3.zero, Vector3.zero, Vector3.one);
				Transform skillNode = m_Skill_Speech[index].transform.FindChild("Skill");
				if (null != skillNode)
				{
					// This case never changes the label's text. Callers reach the label through
					// GetSkillSpeechText to fill it.
					m_Skill_Speech_Text[index] = skillNode.GetComponentInChildren<UILabel>();
				}
			}
			if (null != m_Skill_Speech[index])
			{
				m_Skill_Speech[index].PlayNow("IngameMsgSkill");
			}
			break;
		case MSG_Type.FEVERMODE:
			if (null == m_FeverMode[index])
			{
				// The player's fever popup sits at x -250, and slot 1 mirrors it to x 250 at the
				// same height.
				Vector3 pos = new Vector3(-250f, 180f, 0f);
				Vector3 rot = Vector3.zero;
				Vector3 scale = Vector3.one;
				if (index == 1)
				{
					pos.x = 250f;
				}
				m_FeverMode[index] = GetInGameAnimationControl("Ingame/MsgFever" + index, pos, rot, scale);
			}
			if (null != m_FeverMode[index])
			{
				m_FeverMode[index].PlayNow("IngameMsgFever");
			}
			break;
		case MSG_Type.CRITICALHIT:
			// DAMAGE and this case share m_Damage and m_Damage_Text with the same prefab and
			// placement. Whichever case runs first creates the popup, and both reuse it
			// afterwards.
			if (null == m_Damage[index])
			{
				Vector3 pos = new Vector3(-200f, -20f, 0f);
				Vector3 rot = Vector3.zero;
				// An x scale of -1 flips the player's popup horizontally. Slot 1 uses normal scale
				// at x 160.
				Vector3 scale = new Vector3(-1f, 1f, 1f);
				if (index == 1)
				{
					pos.x = 160f;
					rot = Vector3.zero;
					scale = Vector3.one;
				}
				m_Damage[index] = GetInGameAnimationControl("Ingame/MsgDamage" + index, pos, rot, scale);
				Transform damageNode = m_Damage[index].transform.FindChild("Damage");
				if (null != damageNode)
				{
					m_Damage_Text[index] = damageNode.GetComponentInChildren<UILabel>();
				}
			}
			if (null != m_Damage_Text[index])
			{
				m_Damage_Text[index].text = iDamage.ToString();
			}
			if (null != m_Damage[index])
			{
				// A critical hit plays two things: the shared damage popup with its critical clip,
				// and a separate critical banner.
				m_Damage[index].PlayNow("IngameMsgDamageCritical");
			}
			if (null == m_CriticalHit[index])
			{
				Vector3 pos = new Vector3(-150f, 0f, 0f);
				Vector3 rot = Vector3.zero;
				Vector3 scale = new Vector3(-1f, 1f, 1f);
				if (index == 1)
				{
					pos.x = 150f;
					scale = Vector3.one;
				}
				m_CriticalHit[index] = GetInGameAnimationControl("Ingame/MsgCritical" + index, pos, rot, scale);
			}
			if (null != m_CriticalHit[index])
			{
				m_CriticalHit[index].PlayNow("IngameMsgHitCritical");
			}
			break;
		case MSG_Type.SKILL_ATTR:
			if (null == m_SkillAttr[index])
			{
				Vector3 rot = Vector3.zero;
				if (index == 1)
				{
					// Slot 1 is turned 180 degrees about y to mirror this message, unlike the
					// other popups, which mirror with a negative x scale.
					rot = new Vector3(0f, -180f, 0f);
				}
				m_SkillAttr[index] = GetInGameAnimation("Ingame/MsgSkillMessage" + index, Vector3.zero, rot, Vector3.one);
				Transform messageNode = m_SkillAttr[index].transform.FindChild("SkillMessage");
				if (null != messageNode)
				{
					m_SkillAttrText[index] = messageNode.GetComponentInChildren<UILabel>();
				}
			}
			if (null != m_SkillAttrText[index])
			{
				// The text comes from the skill currently stored in InGameSystem.SkillInfo, so
				// that field must hold this skill before Play is called.
				m_SkillAttrText[index].text = Localization.instance.Get(InGameSystem.Instance.SkillInfo.CodeName);
			}
			if (null != m_SkillAttr[index])
			{
				m_SkillAttr[index].Play();
			}
			break;
		case MSG_Type.DAMAGE:
			if (null == m_Damage[index])
			{
				Vector3 pos = new Vector3(-200f, -20f, 0f);
				Vector3 rot = Vector3.zero;
				Vector3 scale = new Vector3(-1f, 1f, 1f);
				if (index == 1)
				{
					pos.x = 160f;
					rot = Vector3.zero;
					scale = Vector3.one;
				}
				m_Damage[index] = GetInGameAnimationControl("Ingame/MsgDamage" + index, pos, rot, scale);
				Transform damageNode = m_Damage[index].transform.FindChild("Damage");
				if (null != damageNode)
				{
					m_Damage_Text[index] = damageNode.GetComponentInChildren<UILabel>();
				}
			}
			if (null != m_Damage_Text[index])
			{
				m_Damage_Text[index].text = iDamage.ToString();
			}
			if (null != m_Damage[index])
			{
				// Damage in the player slot plays IngameMsgDamage, and damage for any other side
				// plays IngameMsgDamageEnemy.
				if (isUser == InGameUser.Player)
				{
					m_Damage[index].PlayNow("IngameMsgDamage");
				}
				else
				{
					m_Damage[index].PlayNow("IngameMsgDamageEnemy");
				}
			}
			break;
		case MSG_Type.COUNTER_ATTACK:
			if (null == m_CounterAttack[index])
			{
				Vector3 pos = new Vector3(-150f, 0f, 0f);
				Vector3 rot = Vector3.zero;
				Vector3 scale = new Vector3(-1f, 1f, 1f);
				if (index == 1)
				{
					pos.x = 150f;
					rot = Vector3.zero;
					scale = Vector3.one;
				}
				m_CounterAttack[index] = GetInGameAnimationControl("Ingame/MsgCounterattack" + index, pos, rot, scale);
			}
			if (null != m_CounterAttack[index])
			{
				m_CounterAttack[index].PlayNow("IngameMsgCounterattack");
			}
			break;
		case MSG_Type.NEXT_ROUND_GO:
			// The start voice is loaded and played on every call, before the popup is created or
			// played.
			MuhanDefine.Define.Instance.LoadAudioClipFromAssetBundle("IN_037.ogg", "IngameSound.ab", out m_Audio_Voice_Start);
			AudioManager.Instance.PlayAudioClip(m_Audio_Voice_Start, false, true);
			if (null == m_NextRoundGo)
			{
				m_NextRoundGo = GetInGameAnimation("Ingame/MsgGo", Vector3.zero, Vector3.zero, Vector3.one);
			}
			if (null != m_NextRoundGo)
			{
				m_NextRoundGo.Play();
			}
			break;
		case MSG_Type.HP_WARNING:
			if (null == m_HPWarning)
			{
				m_HPWarning = GetInGameAnimation("Ingame/MsgHPWarning", Vector3.zero, Vector3.zero, Vector3.one);
			}
			if (null != m_HPWarning)
			{
				m_HPWarning.Play("IngameMsgHPWarning");
			}
			break;
		case MSG_Type.MAX_TRANSCENDREIN_FORCE_RAGE:
			if (null == m_MaxReinTranscendRage[index])
			{
				// The rage popup for the player sits at x -512, y 320, and slot 1 mirrors it to x
				// 512.
				Vector3 pos = new Vector3(-512f, 320f, -3.8f);
				Vector3 rot = Vector3.zero;
				Vector3 scale = Vector3.one;
				if (index == 1)
				{
					pos.x = 512f;
				}
				m_MaxReinTranscendRage[index] = GetInGameAnimationControl("Ingame/MsgRage" + index, pos, rot, scale);
			}
			if (null != m_MaxReinTranscendRage[index])
			{
				m_MaxReinTranscendRage[index].Play("IngameMsgRage");
			}
			break;
		case MSG_Type.SKILL_ATTRIBUTETYPE_MISS:
		{
			// The slot order is reversed here: the NPC uses slot 0 and any other side uses slot 1.
			// The NPC popup sits at negative x and is flipped, and the other side's popup sits at
			// positive x.
			index = ((isUser != InGameUser.NPC) ? 1 : 0);
			if (null == m_AttributeTypeSkillMiss[index])
			{
				Vector3 pos = new Vector3(342.4833f, -100.5191f, 0f);
				Vector3 rot = Vector3.zero;
				Vector3 scale = Vector3.one;
				if (isUser == InGameUser.NPC)
				{
					pos = new Vector3(-342.4833f, -100.5191f, 0f);
					scale = new Vector3(-1f, 1f, 1f);
				}
				m_AttributeTypeSkillMiss[index] = GetInGameAnimationControl("Ingame/MsgMiss" + index, pos, rot, scale);
				// The label lookup runs only while the popup is being created. It expects a Miss
				// child that contains LabelMissType.
				if (m_AttributeTypeSkillLabel[index] == null)
				{
					Transform missNode = m_AttributeTypeSkillMiss[index].transform.FindChild("Miss");
					Transform labelNode = missNode.transform.FindChild("LabelMissType");
					m_AttributeTypeSkillLabel[index] = labelNode.GetComponent<UILabel>();
				}
			}
			if (null != m_AttributeTypeSkillMiss[index])
			{
				m_AttributeTypeSkillMiss[index].PlayNow("IngameMsgMiss");
			}
			if (null != m_AttributeTypeSkillLabel[index])
			{
				// The localization key is Skillmiss_ followed by the current skill's
				// AttributeType2 value. The label is set right after the clip has started.
				m_AttributeTypeSkillLabel[index].text = Localization.instance.Get("Skillmiss_" + InGameSystem.Instance.SkillInfo.AttributeType2);
			}
			break;
		}
		}
	}

	/// <summary>
	/// Uses the same slot mapping as Play and acts only on instances that already exist. Message
	/// types without a case here, such as SKILL_ATTR and SKILL_ATTRIBUTETYPE_MISS, are ignored.
	/// </summary>
	public void Stop(MSG_Type Msg, InGameUser isUser = InGameUser.Player)
	{
		int index = ((isUser != InGameUser.Player) ? 1 : 0);
		switch (Msg)
		{
		case MSG_Type.READY_GO:
			if (null != m_Ready_Go)
			{
				m_Ready_Go.Stop();
			}
			break;
		case MSG_Type.KO:
			if (null != m_Ko)
			{
				m_Ko.Stop();
			}
			break;
		case MSG_Type.FINISH:
			if (null != m_Finish)
			{
				m_Finish.Stop();
			}
			break;
		case MSG_Type.NOTICE_BOSS:
			if (null != m_Notice_Boss)
			{
				m_Notice_Boss.Stop();
			}
			break;
		case MSG_Type.NOTICE_ROUND:
			if (null != m_Notice_Round)
			{
				m_Notice_Round.Stop();
			}
			break;
		case MSG_Type.NOTICE_ROUND_PVPBATTLE:
			if (null != m_Notice_Round_PvPBattle)
			{
				// The VS notice is cached as an Animation, so its InGameAnimationControl is
				// fetched from the same object in order to stop it.
				InGameAnimationControl control = m_Notice_Round_PvPBattle.GetComponent<InGameAnimationControl>();
				control.Stop();
			}
			break;
		case MSG_Type.NOTICE_ROUND_NEW_PVPBATTLE:
			if (null != m_NewPvPNoticeRound)
			{
				m_NewPvPNoticeRound.StopMainAnimation();
			}
			break;
		case MSG_Type.NOTICE_ROUND_INFINITY_PVPBATTLE:
			if (null != m_InfinityPvENoticeRound)
			{
				m_InfinityPvENoticeRound.StopMainAnimation();
			}
			break;
		case MSG_Type.APPEARANCE_SPEECH:
			if (null != m_Appearance_Speech[index])
			{
				m_Appearance_Speech[index].Stop();
			}
			break;
		case MSG_Type.SKILL_SPEECH:
			if (null != m_Skill_Speech[index])
			{
				m_Skill_Speech[index].Stop();
			}
			break;
		case MSG_Type.FEVERMODE:
			if (null != m_FeverMode[index])
			{
				m_FeverMode[index].Stop();
			}
			break;
		case MSG_Type.CRITICALHIT:
			if (null != m_CriticalHit[index])
			{
				m_CriticalHit[index].Stop();
			}
			break;
		case MSG_Type.DAMAGE:
			if (null != m_Damage[index])
			{
				m_Damage[index].Stop();
			}
			break;
		case MSG_Type.COUNTER_ATTACK:
			if (null != m_CounterAttack[index])
			{
				m_CounterAttack[index].Stop();
			}
			break;
		case MSG_Type.NEXT_ROUND_GO:
			if (null != m_NextRoundGo)
			{
				m_NextRoundGo.Stop();
			}
			break;
		case MSG_Type.HP_WARNING:
			if (null != m_HPWarning)
			{
				// The HP warning is not stopped. It is switched to its IngameMsgHPWarningDefault
				// clip instead.
				m_HPWarning.Play("IngameMsgHPWarningDefault");
			}
			break;
		case MSG_Type.MAX_TRANSCENDREIN_FORCE_RAGE:
			if (null != m_MaxReinTranscendRage[index])
			{
				m_MaxReinTranscendRage[index].Stop();
			}
			break;
		}
	}

	/// <summary>
	/// Counts the timer down by frame time. When it reaches zero or below, it is clamped to 0 and
	/// the strip is hidden; otherwise the strip is kept active. For example, 0.01 s left and a
	/// 0.016 s frame gives -0.006, so the timer becomes 0 and the strip hides. A timer already at 0
	/// does nothing.
	/// </summary>
	private void updateChatObject()
	{
		if (m_timer_chatcontents > 0f)
		{
			m_timer_chatcontents -= Time.deltaTime;
			if (m_timer_chatcontents <= 0f)
			{
				m_timer_chatcontents = 0f;
				m_chatContents.SetActive(false);
			}
			else if (!m_chatContents.activeSelf)
			{
				m_chatContents.SetActive(true);
			}
		}
	}

	private void Update()
	{
		// In test mode the timer is never counted down, so the strip stays as it is.
		if (!MuhanDefine.Define.Instance.isTestMode)
		{
			updateChatObject();
		}
	}

	/// <summary>
	/// Returns early on null input or a dictionary without protocolname. The chat background is
	/// reparented under m_chatContents for any named protocol, but only notify is processed
	/// further.
	/// </summary>
	public void ReceivevSocketMessage(Dictionary<string, object> dict)
	{
		if (dict == null || !dict.ContainsKey("protocolname"))
		{
			return;
		}
		string protocolName = Convert.ToString(dict["protocolname"]);
		m_spriteChatBack.transform.parent = m_chatContents.transform;
		if (protocolName == "notify")
		{
			ReceiveChatNotify(dict);
			// The strip is activated here even when ReceiveChatNotify ignored the notify id or
			// found no matching character.
			m_chatContents.SetActive(true);
		}
	}

	private void ReceiveChatNotify(Dictionary<string, object> dict)
	{
		// Notify ids fall into three groups: 1 is a server message, 2 to 5 and 11, 14, 15 and 17
		// announce a player's character, and 101 is a fixed text. Any other id leaves the strip
		// unchanged. Each group restarts the 10-second timer when it writes text.
		int notifyId = Convert.ToInt32(dict["notifyid"]);
		if (notifyId == 1)
		{
			Dictionary<string, object> body = (Dictionary<string, object>)dict["notifybody"];
			string message = Convert.ToString(body["message"]);
			m_strChatContentsText.gameObject.SetActive(true);
			// Notify1 serves as a format, with the server message passed as its argument.
			m_strChatContentsText.Text = Localization.instance.Get("Notify1", message);
			TrimAndResizeChatObject();
			m_timer_chatcontents = 10f;
		}
		else if ((notifyId >= 2 && notifyId <= 5) || notifyId == 11 || notifyId == 14 || notifyId == 15 || notifyId == 17)
		{
			// The text is cleared before the lookup, so an unknown charid leaves the strip empty
			// and does not restart the timer.
			m_strChatContentsText.Text = string.Empty;
			Dictionary<string, object> body = (Dictionary<string, object>)dict["notifybody"];
			string nickname = Convert.ToString(body["nickname"]);
			int charId = Convert.ToInt32(body["charid"]);
			int gradenum = Convert.ToInt32(body["Grade"]);
			StaticData.iMuhan_BT_Char charData;
			if (StaticData.Instance.GetMuhanCharacters.TryGetValue(charId, out charData))
			{
				m_strChatContentsText.gameObject.SetActive(true);
				string prefix = string.Empty;
				// Only one prefix is used, checked in the order charlvl, reinforcelvl,
				// IsAwakening. Only the presence of each key matters, not its value.
				if (body.ContainsKey("charlvl"))
				{
					prefix = Localization.instance.Get("ChatNotify_MaxLevel");
				}
				else if (body.ContainsKey("reinforcelvl"))
				{
					prefix = Localization.instance.Get("ChatNotify_MaxPower");
				}
				else if (body.ContainsKey("IsAwakening"))
				{
					prefix = Localization.instance.Get("ChatNotify_Awakened");
				}
				// Id 3 keeps its own Notify3 format, and every other id in this group shares
				// Notify4. For example, notifyId 11 uses Notify4.
				int notifyKey = ((notifyId == 3) ? notifyId : 4);
				string nicknameTag = "[" + nickname + "]";
				// Grade is one-based: Grade 1 picks C, 4 picks S and 7 picks L. This gives text
				// such as " [S <localized grade word>] " followed by the character name.
				string[] gradeNames = new string[7] { "C", "B", "A", "S", "SS", "SSS", "L" };
				string charText = " [" + gradeNames[gradenum - 1] + " " + Localization.instance.Get("Grade") + "] " + charData.CharName;
				string line = prefix + Localization.instance.Get("Notify" + notifyKey, nicknameTag, charText);
				m_strChatContentsText.Text += line;
				m_timer_chatcontents = 10f;
			}
		}
		else if (notifyId == 101)
		{
			m_strChatContentsText.gameObject.SetActive(true);
			// The id itself forms the localization key, giving Notify101.
			m_strChatContentsText.Text = Localization.instance.Get("Notify" + notifyId);
			m_timer_chatcontents = 10f;
		}
	}

	private void TrimObjectsBackForObjectGetNotify(float nSizeX, float nSizeY, float nSizeZ)
	{
	}

	private void TrimAndResizeChatObject()
	{
	}

	/// <summary>
	/// Loads the prefab from Resources by path and clones it. The parent is set first, so the
	/// position, scale and rotation that follow are applied relative to that parent.
	/// </summary>
	public GameObject InstantiateMainPanelMember(string path, Transform parent, Vector3 pos, Vector3 rot, Vector3 scale)
	{
		GameObject instance = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path));
		instance.transform.parent = parent;
		instance.transform.localPosition = pos;
		instance.transform.localScale = scale;
		instance.transform.localEulerAngles = rot;
		return instance;
	}

	private InGameAnimationControl GetInGameAnimationControl(string path, Vector3 pos, Vector3 rot, Vector3 scale)
	{
		// Returns null when instantiation yields nothing and when the clone lacks the component.
		// Play's null checks after each creation cover both cases.
		GameObject instance = InstantiateMainPanelMember(path, m_tfMsg, pos, rot, scale);
		if (null != instance)
		{
			return instance.GetComponent<InGameAnimationControl>();
		}
		return null;
	}

	private Animation GetInGameAnimation(string path, Vector3 pos, Vector3 rot, Vector3 scale)
	{
		GameObject instance = InstantiateMainPanelMember(path, m_tfMsg, pos, rot, scale);
		if (null != instance)
		{
			return instance.GetComponent<Animation>();
		}
		return null;
	}

	/// <summary>
	/// The vectors are passed on by position. The caller's third vector fills the rotation slot of
	/// InstantiateMainPanelMember and the fourth fills the scale slot, whatever the parameter names
	/// here say.
	/// </summary>
	private InGameNewPvPNoticeRound GetInGameNewPvPNoticeRound(string path, Vector3 pos, Vector3 scale, Vector3 rot)
	{
		GameObject instance = InstantiateMainPanelMember(path, m_tfMsg, pos, scale, rot);
		if (null != instance)
		{
			return instance.GetComponent<InGameNewPvPNoticeRound>();
		}
		return null;
	}

	private InGameInfinityPvENoticeRound GetInGameInfinityPvENoticeRound(string path, Vector3 pos, Vector3 scale, Vector3 rot)
	{
		// The vectors are passed on in the same order as in GetInGameNewPvPNoticeRound. The
		// caller's Vector3.zero becomes the rotation and Vector3.one becomes the scale.
		GameObject instance = InstantiateMainPanelMember(path, m_tfMsg, pos, scale, rot);
		if (null != instance)
		{
			return instance.GetComponent<InGameInfinityPvENoticeRound>();
		}
		return null;
	}
}
