/*
 * Runs a mode in which the player faces a chain of NPC characters. It decides KO outcomes and the
 * winner, drives hit reactions, boss skills, character swaps and friend support, and steps the
 * intro through the appearance and ready messages. SetKO marks the game state, clears
 * m_bNextSetpRound, and then either brings on the next NPC, swaps in another player character, or
 * finishes the match with a winner. SetUI clears the finish flag for a new match.
 */
using UnityEngine;
using System.Collections.Generic;

using SytaLin;
using MuhanDefine;

namespace ModeSystem
{
	public class BuildingModeSystem : InGameRule
	{
		/// <summary>
		/// Static, so the winner is shared by every instance and keeps its value until the next
		/// deciding KO sets it; PlayVictoryAnimation, Result and Winner read it.
		/// </summary>
		static private InGameUser m_eWinner			= InGameUser.NPC;
		
		// 게임오버되었는지
		protected bool m_bFinish						= false;
		
		/// <summary>
		/// Set by MSG_READY. Until then MSG_SPEECH runs the intro steps, and PlayAppearanceSpeech
		/// still lets the zero-valued side speak.
		/// </summary>
		private bool m_bReady						= false;
		
		/// <summary>
		/// Cleared by each processed KO and set again by SetNextStepRound, MSG_NEXTROUND_GO_EVENT,
		/// MSG_SPEECH and the friend swap in SetKO. ChangeCharacter knocks the NPC down only while
		/// it is true.
		/// </summary>
		private bool m_bNextSetpRound				= true;
		
		// 첫번째 캐릭터 입장 체크
		private bool m_bIntroPlayerAppearace		= false;
		
		// 지원군 호출했는지
		private bool m_bFriendCall					= false;
		
		// 지원군의 오토 배틀 bool 값
		private bool m_bFriendAutoBattle			= false;
		
		// 진행된 라운드 
		private int m_iBattleRound					= 0;
	
		static private AudioClip m_Audio_Fever_FinalHit;	// fever 마지막 히트 사운드
		static private AudioClip m_Audio_SkillSpeech;		// Buff, Heal Skill 시 Voice 출력
		static private string m_strSkillSpeechName;		// m_Audio_SkillSpeech 에 로드된 파일 이름
		
		public override void SetSound()
		{
		}
		
		public override void SetKO( InGameUser isUser )
		{
			InGameState eCurrentGameState	= InGameSystem.Instance.GameState;
			
			// KO 즉시 처리를 막기 위함 (KO 처리를 한번 하고 스킬처리를 한 후 충돌처리를 하기 때문)
			if( eCurrentGameState == InGameState.KO ) return;
			
			// IsFeverKO always writes the game state: KO_FEVER when it returns true, KO otherwise.
			// Setting KO is what makes the check above reject repeat calls during a normal KO.
			if( IsFeverKO( isUser, eCurrentGameState ) ) return;

			// Cleared before any branch, so ChangeCharacter, called just below for a friend swap,
			// does not set Down on the NPC. The friend branch sets the flag back afterwards.
			m_bNextSetpRound = false;

			// 실제 피격 당하는 애니메이터를 가져옴.
			Animator userAnimator = System.Convert.ToBoolean( isUser ) ? InGameSystem.Instance.NPCCharacter.GetAnimator : InGameSystem.Instance.PlayerCharacter.GetAnimator;
			
			if( isUser == InGameUser.Player ) {
				// 지원군 友達
				if( m_bFriendAutoBattle ) {
					// While a friend auto battle runs, a player KO does not end the match.
					// ChangeCharacter(0) ends the friend battle, and because the state is KO here
					// it also clears the skill background and resets the camera; then play
					// resumes.
					ChangeCharacter( 0, InGameUser.Player );
					m_bNextSetpRound = true;
					
					InGameSystem.Instance.GameState = InGameState.Play;
					
					return;
				}
				
				m_eWinner	= InGameUser.NPC;
				m_bFinish	= true;                
				m_bFriendCall = false;
				
				// 버프 스킬로 인한 변수 초기화
				InGameSystem.Instance.PlayerCharacter.RestoreAllSkillBuffAttribute();
			}
			else {
				// On an NPC KO the match goes on while another NPC remains, and a round is
				// counted. If this was the last NPC, the match ends and the player wins.
				if( IsNextNPCCharacter() ) {
					m_iBattleRound++;
					InGameSystem.Instance.m_InGameUI.KO();
				}
				else {
					m_bFinish = true;
				}
				
				// 캐릭터가 바뀌진 않았지만 스킬 초기화
				InGameSystem.Instance.NPCCharacter.RestoreAllSkillBuffAttribute();
				m_eWinner = InGameUser.Player;
			}
			
			userAnimator.SetBool( "Blow_Bottom_A" , false );	// "Blow_Bottom_A"
			userAnimator.SetBool( "Blow_Bottom_B" , false );	// "Blow_Bottom_B"
			userAnimator.SetBool( "Blow_Bottom_C" , false );	// "Blow_Bottom_C"
			userAnimator.SetBool( "Blow_A" , false );	 	// "Blow_A"
			userAnimator.SetBool( "Blow_B" , false );	 	// "Blow_B"
			userAnimator.SetBool( "Blow_C" , false );	 	// "Blow_C"
	
			// 스킬용 ( KO 날라가면서 일어나는 현상 강제 KO )
			userAnimator.SetBool( InGameSystem.Instance.SkillInfo.SkillAnimationID , false );
			
			userAnimator.SetBool( "Down" , false );
			userAnimator.SetBool( "KO" 	, true );
			userAnimator.SetBool( "CheckKO" , true );
			
			// A finishing KO plays at one fifth speed with the final hit sound. The clip is loaded
			// from the asset bundle once into the static field and reused afterwards.
			if( m_bFinish ) {
				userAnimator.speed = 0.2f;				
				
				// Voice
				if( null == m_Audio_Fever_FinalHit ) {
					InGameAudioManager.Instance.LoadAudioClipFromAssetBundle( "Fever_FinalHit.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_Audio_Fever_FinalHit );
				}
				
				AudioManager.Instance.PlayAudioClip( m_Audio_Fever_FinalHit );
			}
		}
		
		protected virtual bool IsNextNPCCharacter()
		{
			return InGameSystem.Instance.m_CharacterManager.IsNextNPCCharacterBuildingMode();
		}
		
		// Fever Mode
		private bool IsFeverKO( InGameUser isUser, InGameState GameState )
		{
			// For a nonzero isUser this reads the player character and the player fever flag; for
			// zero it reads the NPC's.
			Character user = System.Convert.ToBoolean( isUser ) ? InGameSystem.Instance.PlayerCharacter 
																: InGameSystem.Instance.NPCCharacter;
			
			bool Mode = System.Convert.ToBoolean( isUser ) ? InGameSystem.Instance.FeverPlayerMode 
															: InGameSystem.Instance.FeverNPCMode;
			
			// Skill발동시, Fever KO 막기 위한 조건
			// Fever 모드이고 스킬 or Blow 계열이 아니면 Fever 모드 상태도 된다 
			if( Mode && GameState != InGameState.Skill && !user.isAniBlowTag() ) {
				user.SetFeverKO = true;
				InGameSystem.Instance.GameState = InGameState.KO_FEVER;
				return true;
			}

			// Otherwise the fever KO flag and the Fever animator bool are cleared, and a normal KO
			// begins.
			user.SetFeverKO = false;
			user.GetAnimator.SetBool( "Fever" , false );
			InGameSystem.Instance.GameState = InGameState.KO;
			return false;
		}
		
		public override void PlayBossPhaseSkill( int iSkillID )
		{
			InGameState Game = InGameSystem.Instance.GameState;
			
			// This guard keeps a boss skill from starting over either KO state or over another
			// skill.
			if( Game == InGameState.KO || Game == InGameState.KO_FEVER || Game == InGameState.Skill ) return;
			
			InGameSystem.Instance.GameState = InGameState.Skill;
			InGameSystem.Instance.PlaySkilUser = InGameUser.NPC;
			
			// 현재 배틀씬에서 NPCs가 싱글모드이기때문에,  CommonSkillSpeech 중지 - 단체모드의 경우 PlayerCharacterSpeech 를 호출한다 
			InGameSystem.Instance.m_InGameUI.StopSkillSpeech( InGameUser.Player );
			InGameSystem.Instance.m_InGameUI.StopSkillSpeech( InGameUser.NPC );
			
			Dictionary<int, iSkillInfo> mmSkillInfo	= StaticData.Instance.GetSkillInfo;
			
			InGameSystem.Instance.NPCCharacter.SetBlowDisable();
			
			// In test animation mode the test skill ID drives the animator named AnimatorPlayer.
			// SkillInfo keeps its earlier value, and the code below uses that value.
			if( InGameSystem.Instance.m_bTestAnimation ) {
				InGameSystem.Instance.m_CharacterManager.AnimatorPlayer.SetBool( InGameSystem.Instance.m_strTestSkillID, true );	
			}
			else {
				// Indexing throws KeyNotFoundException when iSkillID is not in the table. The loop
				// stores the position of the first matching ID in the NPC's skill list; with no
				// match, SetSkillIndex is left unchanged.
				InGameSystem.Instance.SkillInfo = mmSkillInfo[iSkillID];
				
				List<int> skillList = InGameSystem.Instance.NPCCharacter.GetSkillID;
				int Count	= skillList.Count;
				for( int index=0; index<Count; index++ ) {
					if( skillList[index] == iSkillID ) {
						InGameSystem.Instance.SetSkillIndex = index;
						break;
					}
				}
				
				InGameSystem.Instance.NPCCharacter.GetAnimator.SetBool( InGameSystem.Instance.SkillInfo.SkillAnimationID, true );
			}
			
			iSkillInfo skillInfo = InGameSystem.Instance.SkillInfo;
			
			// buff, Heal skill 인 경우
			if( skillInfo.SkillAnimationID == "buff" || skillInfo.SkillAnimationID == "heal" ) {
				InGameSystem.Instance.m_CommonNPCSkill.SetSkillData( skillInfo );
				InGameSystem.Instance.m_InGameUI.PlaySkillSpeech( skillInfo.SpeechKey , InGameUser.NPC );
				
				// Voice
				string strSpeechName = skillInfo.ID + ".ogg";
				// The clip is named after the skill ID, so ID 1201 gives 1201.ogg. It is reloaded
				// only when no clip is cached or the name differs from the last one loaded;
				// repeating 1201 reuses the cached clip.
				if( null == m_Audio_SkillSpeech || m_strSkillSpeechName != strSpeechName ) {
					InGameAudioManager.Instance.LoadAudioClipFromAssetBundle( strSpeechName, INGAMEAUDIO_TYPE.EFFECT, out m_Audio_SkillSpeech );
					m_strSkillSpeechName = strSpeechName;
				}
				
				AudioManager.Instance.PlayAudioClip( m_Audio_SkillSpeech );
			}
			// 나머지 스킬
			else {
				InGameSystem.Instance.NPCCharacter.CharacterEffect.PlaySkillBackground( true );						// Background(스킬 먹물자욱)
				InGameSystem.Instance.m_CameraAnimation.CameraSkillPlay( InGameUser.NPC );
				InGameSystem.Instance.m_InGameUI.SetBackgroundSkill( false, 0.5f );	// 캐릭터 배경 페이드아웃
			}
			
			InGameSystem.Instance.m_InGameUI.PlayAtrrIndicate( InGameUser.NPC );
		}
		
		public override void PlayVictoryAnimation()
		{
			if( !m_bFinish ) return;

			// A nonzero winner value animates the NPC and zero animates the player. Nothing
			// happens until a KO has finished the match.
			Animator userAnimator = System.Convert.ToBoolean( m_eWinner ) ? InGameSystem.Instance.NPCCharacter.GetAnimator : 
																						InGameSystem.Instance.PlayerCharacter.GetAnimator;
			// m_eWinner
			userAnimator.SetBool( "Victory" , true );
		}
		
		/// <summary>
		/// Index 3 on the first such call turns on both friend flags. Any later call made while the
		/// friend battle runs ends that battle instead, whatever the index.
		/// </summary>
		public override void ChangeCharacter( int index, InGameUser isUser )
		{
			// 지원군 호출이 가능하기 이전
			if( index == 3 && !m_bFriendCall ) {
				InGameSystem.Instance.m_InGameUI.PlayBtnFriendActive();		
				m_bFriendCall = true;
				m_bFriendAutoBattle = true;
			}
			else if( m_bFriendAutoBattle ) {
				m_bFriendAutoBattle = false;
				InGameSystem.Instance.m_InGameUI.PlayBtnFriendEnd();

				// 캐릭터 바뀌고 시질을 캐릭터가 스킬을 했을 경우, 상대 캐릭터가 스킬 배경과 짤림현상 방지
				if( InGameSystem.Instance.GameState == InGameState.Skill || InGameSystem.Instance.GameState == InGameState.KO ) {
					// A nonzero PlaySkilUser picks the NPC and zero picks the player. That
					// character's skill background is cleared and the camera is reset.
					Character character = System.Convert.ToBoolean( InGameSystem.Instance.PlaySkilUser ) ? 
													InGameSystem.Instance.NPCCharacter : InGameSystem.Instance.PlayerCharacter;
					
					// Background(스킬 먹물자욱)
					character.CharacterEffect.PlaySkillBackground( false );
									
					// 캐릭터 배경 페이드 인
					InGameSystem.Instance.m_InGameUI.SetBackgroundSkill( true, 0.5f );
					InGameSystem.Instance.m_CameraAnimation.ResetCamera();
				}
			}
			
			// Everything from here runs on every swap. Buffs and attributes are restored on the
			// character bound before the swap, and only then is PlayerCharacter rebound to the
			// manager's current player.
			InGameSystem.Instance.PlayerCharacter.RestoreAllSkillBuffAttribute();
			
			// 캐릭터 속성 관리
			InGameSystem.Instance.PlayerCharacter.AttrRecoveryCondition();	// 캐릭터 바뀌면서 속성 회복
			
			// Input Manage
			InGameSystem.Instance.m_PlayerControl.ChangeCharacter( index );
			
			// Character Management
			InGameSystem.Instance.PlayerCharacter = InGameSystem.Instance.m_CharacterManager.CharacterPlayer;
			
			// Controller 캐릭터 크기값 강제 복원
			InGameSystem.Instance.m_CharacterManager.PlayerSlot.PlaySizeDefaultCharacter();
			
			// UI
			InGameSystem.Instance.m_InGameUI.SetUIChangeCharacter( isUser, index );
			
			// State
			InGameSystem.Instance.m_InGameUI.SetInteractionCenterUI();
			
			Character nextPlayerCharacter		= InGameSystem.Instance.m_CharacterManager.CharacterPlayer;
			Character currentNPCCharacter		= InGameSystem.Instance.m_CharacterManager.CharacterNPC;
			
			nextPlayerCharacter.AI_SetAnimatorInfo();
			
			// Effect
			nextPlayerCharacter.PlayChangeCharacterSomoke();
			
			nextPlayerCharacter.PlayAppearance();
			nextPlayerCharacter.AudioPlay( CharacterSoundState.ChangeAppearance );
		
			// Reads animator layer 0 of the NPC. Down is set only when the NPC is not already down
			// or in a skill and m_bNextSetpRound allows it, so a friend swap inside SetKO leaves
			// Down unset.
			AnimatorStateInfo NPCStateInfo = currentNPCCharacter.GetAnimator.GetCurrentAnimatorStateInfo(0);
			
			// NPC가 쓰러지지 않았을 경우 (NPC 쓰러지는 동안 캐릭터 바꾸기 금지)
			if( !NPCStateInfo.IsTag( "Down" ) &&
				!NPCStateInfo.IsTag( "Skill" ) &&
				m_bNextSetpRound )
			{
				currentNPCCharacter.GetAnimator.SetBool( "Down" , true );
			}
		}
		
		/// <summary>
		/// Binds both sides to the manager's current characters before the UI reads them, and
		/// clears m_bFinish so a new match starts unfinished.
		/// </summary>
		public override void SetUI()
		{
			// 다음 캐릭터 UI 바인드
			InGameSystem.Instance.PlayerCharacter = InGameSystem.Instance.m_CharacterManager.CharacterPlayer;
			InGameSystem.Instance.NPCCharacter = InGameSystem.Instance.m_CharacterManager.CharacterNPC;

			InGameSystem.Instance.m_InGameUI.SetPlayerUI();				// 캐릭터 프로필, HP, 스킬 이미지 연결
			InGameSystem.Instance.m_InGameUI.SetNPCUI();				// 캐릭터 프로필, HP, 스킬 이미지 연결
			
			InGameSystem.Instance.m_InGameUI.SetBuildingModeUIActive();
			
			InGameSystem.Instance.PlayerCharacter.AI_SetAnimatorInfo();
			InGameSystem.Instance.NPCCharacter.AI_SetAnimatorInfo();
			
			m_bFinish = false;
		}
		
		/// <summary>
		/// Brings in the next NPC: counts it, advances the manager, and rebinds NPCCharacter and
		/// its UI. A boss only gets the notice and backdrop here, and its entrance and the Play
		/// state wait for MSG_NOTICE_BOSS_EVENT. A normal NPC appears and play resumes at once.
		/// </summary>
		public override void Half_Resume()
		{
			// 버프 스킬로 인한 변수 초기화
			InGameSystem.Instance.NPCCharacter.RestoreAllSkillBuffAttribute();
			
			// NPC Count
			InGameSystem.Instance.NPCCount++;
			InGameSystem.Instance.m_InGameUI.m_PanelInGame.SetNPCCount();
			
			// 다음 캐릭터
			InGameSystem.Instance.m_CharacterManager.NextCharacter( InGameUser.NPC );
			InGameSystem.Instance.NPCCharacter = InGameSystem.Instance.m_CharacterManager.CharacterNPC;
	
			InGameSystem.Instance.m_InGameUI.SetNPCUI();
			InGameSystem.Instance.NPCCharacter.AI_SetAnimatorInfo();
			
			InGameSystem.Instance.m_InGameUI.SetInteractionCenterUI();
			
			// Boss 캐릭터인 경우
			if( InGameSystem.Instance.NPCCharacter.GetCharacterInfo.DirectingType == DirectingType.Boss ) {
				InGameSystem.Instance.m_InGameUI.PlayNoticeBoss();
				
				// 1. 캐릭터 배경 페이드인
				InGameSystem.Instance.m_InGameUI.SetBackgroundBoss( true );
			}
			else {
				InGameSystem.Instance.NPCCharacter.PlayAppearance();	// 일반적인 방법
				InGameSystem.Instance.GameState = InGameState.Play;
			}

			// NPC Card Info Ani
			InGameSystem.Instance.m_InGameUI.SetHPBarDefault();
		}
		
		public override void Half_Result()
		{
			Half_Resume();
		}
		
		public override void Result()
		{
			InGameSystem.Instance.m_InGameUI.ResultBuilding( m_eWinner );
		}
		
		public override void SetNextStepRound()
		{
			m_bNextSetpRound = true;
		}
		
		/// <summary>
		/// Before ready, the intro runs over two calls. The first call after MSG_INTRO_EVENT ends
		/// the player's speech and brings in the NPC; the second ends the NPC's speech and starts
		/// the ready-go. After ready, a call only ends the NPC speech and allows the next round
		/// step.
		/// </summary>
		public override void MSG_SPEECH()
		{
			if( !m_bReady ) {
				if( m_bIntroPlayerAppearace ) {
					// Speech UI 비활성화 ( PlayerCharacter )
					InGameSystem.Instance.m_InGameUI.StopAppearanceSpeech( InGameUser.Player );
					
					// NPC Appearance Play
					InGameSystem.Instance.NPCCharacter.PlayAppearance();
					
					NextCharacter( InGameSystem.Instance.NPCCharacter );
					
					m_bIntroPlayerAppearace = false;
				}
				else {
					// Speech UI 비활성화 ( NPCCharacter )
					InGameSystem.Instance.m_InGameUI.StopAppearanceSpeech( InGameUser.NPC );
					
					InGameSystem.Instance.m_InGameUI.PlayReadyGo();
					
					m_bNextSetpRound = true;
				}
			}
			else {
				// Speech UI 비활성화 ( NPCCharacter )
				InGameSystem.Instance.m_InGameUI.StopAppearanceSpeech( InGameUser.NPC );
				
				m_bNextSetpRound = true;
			}
		}
		
		public override void MSG_READY()
		{
			m_bReady = true;
			InGameSystem.Instance.m_InGameUI.PlayBGM();
		}
		
		public override void MSG_INTRO_EVENT()
		{
			InGameSystem.Instance.PlayerCharacter.PlayAppearance();
			InGameSystem.Instance.m_InGameUI.Intro();
			
			m_bIntroPlayerAppearace = true;
		}
		
		/** Boss전 입장 스크립트 */
		public override void MSG_NOTICE_BOSS_EVENT()
		{
			InGameSystem.Instance.m_InGameUI.StopNoticeBoss();
			
			InGameSystem.Instance.m_InGameUI.SetBackgroundSkill( true, 2.0f );
			
			// Boss 캐릭터 입장
			InGameSystem.Instance.NPCCharacter.PlayAppearance();
			// Boss 캐릭터는 이펙트로 등장
			InGameSystem.Instance.NPCCharacter.CharacterEffect.PlayBossAura();
			
			InGameSystem.Instance.GameState = InGameState.Play;
		}
		
		public override void MSG_NEXTROUND_GO_EVENT()
		{
			m_bNextSetpRound = true;
		}
		
		/// <summary>
		/// Characters in a Skill or Appearance state take no reaction. During the Skill game state
		/// the skill user is immune; otherwise a character in its counterattack check ignores the
		/// hit. OnBlow returning false also cancels the reaction.
		/// </summary>
		public override void PlayBlow( Character BlowCharacter, AnimatorStateInfo StateInfo, Animator UserAnimator, HitPosition eHitPosition )
		{
			InGameState eCurrentGameState = InGameSystem.Instance.GameState;

			if( StateInfo.IsTag( "Skill" ) ||
				StateInfo.IsTag( "Appearance" ) ) return;
		
			// Skill 상황과 커스텀 상황에서..
			if( eCurrentGameState == InGameState.Skill ) {
				// 스킬을 행사된 Character가 Blow를 당하지 않도록
				if( InGameSystem.Instance.PlaySkilUser == BlowCharacter.IsUser ) return;
			}
			else {
				if( BlowCharacter.isCounterAttackCheck ) return;
			}
		
			switch( eHitPosition ) {
				case HitPosition.Upper:
					if( !BlowCharacter.OnBlow() ) return;
					
					// Repeated upper hits step from Blow_A to Blow_B to Blow_C. From Blow_C or any
					// other state the chain restarts at Blow_A.
					if( StateInfo.IsTag( "Blow_A" ) ) {	// "Blow_A"
						UserAnimator.SetBool( "Blow_B" , true );	// "Blow_B"
					}
					else if( StateInfo.IsTag( "Blow_B" ) ) {		// "Blow_B"
						UserAnimator.SetBool( "Blow_C" , true );	// "Blow_C"
					}
					else {
						UserAnimator.SetBool( "Blow_A" , true );	// "Blow_A"
					}
					break;
					
				// During either KO state a low hit uses the same A, B, C chain as an upper hit.
				// Otherwise it knocks down a character that is not already down and plays the down
				// voice.
				case HitPosition.Down:
					// Fever 피격시 무조건 KOBlow
					if( eCurrentGameState == InGameState.KO || eCurrentGameState == InGameState.KO_FEVER ) {
						if( !BlowCharacter.OnBlow() ) return;

						if( StateInfo.IsTag( "Blow_A" ) ) {	// "Blow_A"
							UserAnimator.SetBool( "Blow_B" , true );	// "Blow_B"
						}
						else if( StateInfo.IsTag( "Blow_B" ) ) {		// "Blow_B"
							UserAnimator.SetBool( "Blow_C" , true );	// "Blow_C"
						}
						else {
							UserAnimator.SetBool( "Blow_A" , true );	// "Blow_A"
						}
					}
					else if( !StateInfo.IsTag( "Down" ) &&
							  !StateInfo.IsTag( "Skill" ) ) {
						if( !BlowCharacter.OnBlow() ) return;
						
						BlowCharacter.AudioPlay( MuhanDefine.CharacterSoundState.DownVoice );
						UserAnimator.SetBool( "Down" , true );		// "Down"
					}
					break;
					
				case HitPosition.Lower:
					if( !BlowCharacter.OnBlow() ) return;
					
					// Lower hits cycle through the bottom chain the same way, restarting at
					// Blow_Bottom_A after C.
					if( StateInfo.IsTag( "Blow_Bottom_A" ) ) {			// "Blow_Bottom_A"
						UserAnimator.SetBool( "Blow_Bottom_B" , true );	// "Blow_Bottom_B"
					}
					else if( StateInfo.IsTag( "Blow_Bottom_B" ) ) {	// "Blow_Bottom_B"
						UserAnimator.SetBool( "Blow_Bottom_C" , true );	// "Blow_Bottom_C"
					}
					else {
						UserAnimator.SetBool( "Blow_Bottom_A" , true );	// "Blow_Bottom_A"
					}
					break;
					
				case HitPosition.CounterAttackStun :
					// A character at zero HP or below is not stunned. Otherwise both stun bools
					// and the stun flag are set together with the stun attribute effect.
					if( BlowCharacter.CurrentHP <= 0 ) return;
					
					if( !StateInfo.IsTag( "Stun" ) &&
					    !StateInfo.IsTag( "Skill" ) ) {
						UserAnimator.SetBool( "CAttackStun" , true );
						UserAnimator.SetBool( "CAttackStuning" , true );
						
						BlowCharacter.SetCounterAttackStun	= true;
						
						BlowCharacter.CharacterEffect.PlaySkillAttribute( SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Sturn , null, 0 );
					}
					break;
			}
		}
		
		public override void PlayAppearanceSpeech( InGameUser isUser )
		{
			// For a zero-valued isUser the speech plays only before ready. A nonzero side always
			// speaks and also shows the round notice.
			if( !System.Convert.ToBoolean( isUser ) ) {
				if( !m_bReady ) {
					InGameSystem.Instance.m_InGameUI.PlayAppearanceSpeech( isUser );
				}
			}
			else {
				InGameSystem.Instance.m_InGameUI.PlayAppearanceSpeech( isUser );
				
				// 라운드 표시
				InGameSystem.Instance.m_InGameUI.PlayNoticeRound();
			}
		}
		
		public override bool NextSetpRound {
			get {
				return m_bNextSetpRound;	
			}
		}
		
		public override bool StoryModeFinish {
			get {
				return m_bFinish;
			}
		}
		
		public override bool IsReady {
			get {
				return m_bReady;
			}
		}

		public override bool IsIntroPlayerAppearace {
			get {
				return m_bIntroPlayerAppearace;
			}
		}
		
		public override bool IsFriendCall {
			get {
				return m_bFriendCall;
			}
		}
		
		public override bool IsFriendAutoBattle {
			get {
				return m_bFriendAutoBattle;	
			}
		}

		public override InGameUser Winner {
			get {
				return m_eWinner;
			}
		}
		
		public override int BattleRoundCount{
			get {
				return m_iBattleRound;
			}
		}
	}
}
