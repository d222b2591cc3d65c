/*
 * Applies the game rules for the object-hitting mode. The match ends once system play time reaches
 * 30 seconds, and the player is always the winner. Each blow plays the next coin particle from the
 * stress object's effect, each damage amount adds to a fractional coin total, and each SetKO
 * raises the KO count that Result reports. MSG_READY, MSG_SPEECH and the intro handlers set the
 * ready, intro and next-round flags that outside code reads through the properties. The NPC
 * rotation helpers place up to MAX_NPC_COUNT characters on a line spaced 0.7 apart.
 */
namespace ModeSystem
{
	using UnityEngine;
	
	public class ObjectMatchlessModeSystem : InGameRule
	{
		private const float SIDE_OFFSET = 0.7f;
		private const float PLAYER_OFFSET_Z = 0.5f;
		private const int MAX_NPC_COUNT = 11;
		
		private bool m_bFinish				= false;
		
		private int  m_iAppearanceIndex		= 0;
		private int  m_iKOCount				= 0;
		/// <summary>
		/// Slot index of the character just knocked out, or -1; MoveToNextPos leaves this slot in
		/// place.
		/// </summary>
		private int  m_iKOCharacterIndex	= -1;
		/// <summary>
		/// Index into the coin particle array; it wraps back to 0 at the end.
		/// </summary>
		private int  m_iCurrParticleIndex   = 0;
		
		/// <summary>
		/// Held as a float so fractional gains add up; it is truncated when read or reported.
		/// </summary>
		private float m_fCoin				= 0.0f;
		private InGameUser m_eWinner		= InGameUser.NPC;
		
		private bool m_bReady				= false;
		private bool m_bIntroPlayerAppearace = false;
		private bool m_bNextSetpRound        = true;
		
		private AudioClip m_Audio_SkillSpeech;		// 스킬 발동 시 나오는 음성용 
		
		public override void RuleInit()
		{
		}
		
		public override void SetSound()
		{
			
		}
		
		/// <summary>
		/// Called by BreakDownStressObject.Damage when the object's HP reaches zero.
		/// </summary>
		public override void SetKO(InGameUser isUser)
		{
			++m_iKOCount;
		}
		
		//캐릭터가 다운되어서 처리된 이후에 한번 호출해줍니다 .	
		void NextNPCCharacter()
		{
			// Only runs outside Play, after a knockdown has been handled.
			if (InGameState.Play == InGameSystem.Instance.GameState)
				return ;
				//해임시 이전 NPC캐릭터를 읽어옵니다.
			Character prevChar = InGameSystem.Instance.NPCCharacter;
			
			// Must be recorded before MoveToNextPos runs, which skips moving this slot.
			m_iKOCharacterIndex = InGameSystem.Instance.m_CharacterManager.NPCSlot.IndexSlot;
			
			//인게임 순서에 맞게 다음 캐릭터를 보정해 줍니다.
			InGameSystem.Instance.m_CharacterManager.IterationCharacterSlot(new System.Action<CharacterSlot>( MoveToNextPos) );
			
			//새로운 NPC캐릭터를 세팅해 줍니다.
			InGameSystem.Instance.m_CharacterManager.SetFirstCharacter(false ,++m_iKOCount%MAX_NPC_COUNT);
			
			// This increments m_iKOCount as well, and the result wraps on 11: a count of 10
			// becomes 11, which picks character 0.
			InGameSystem.Instance.NPCCharacter  = InGameSystem.Instance.m_CharacterManager.NPCSlot.GetCharacter;
			InGameSystem.Instance.NPCCharacter.AI_SetAnimatorInfo();
			
			InGameSystem.Instance.NPCCharacter.PlayAppearance();
			
			//다음턴 세팅입니다.......
			NextCharacter(InGameSystem.Instance.NPCCharacter);
			
			//새로운 UI세팅을 해줍니다.
			InGameSystem.Instance.m_InGameUI.SetNPCUI();
			
			//타임시즈 스페셜 어빌리티 이벤트를 날려줍니다.
			InGameSystemEvent.KoEvent(prevChar, InGameSystem.Instance.NPCCharacter);
			
			InGameSystem.Instance.GameState = InGameState.Play;
			
			m_bNextSetpRound = true;
		}
		
		void MoveToNextPos(CharacterSlot slot)
		{
			Character character = slot.GetCharacter;
			
			// Index -1 marks a character that is not on the line.
			if (-1 == character.IngamePosIndex)
				return ;
				
				//1 ->0 (totalCount -1) index count 0배열
			if (0 > --character.IngamePosIndex)
			{
				character.IngamePosIndex = 10;
			}
			
			// Others slide to x = 0.5 - 0.7 × index, so index 3 goes to -1.6.
			if (m_iKOCharacterIndex != slot.IndexSlot)
				character.MovePositionAsync(0.5f + character.IngamePosIndex * -0.7f, 0.1f, false);
		}
		
		float AppearanceNPC_PosX(float PosX)
		{
			// Offsets the first 11 calls by 0, -0.7 and so on down to -7.0, advancing the index
			// each time. After that the index stays at 11 and every call returns -7.7.
			return PosX + ((MAX_NPC_COUNT > m_iAppearanceIndex) ? m_iAppearanceIndex++ * (-0.7f) : m_iAppearanceIndex * (-0.7f));
		}
				
		void KODelegate(BaseCharacter baseChar)
		{
			baseChar.GetAnimator.SetBool("CAttackStun", true);
			baseChar.MovePosition(0.5f + baseChar.IngamePosIndex * -0.7f, false);
		}
		
		bool IsFeverKO(InGameUser isUser, InGameState GameState)
		{
			// Works on the opponent of isUser: the NPC when the player scored the KO, and the
			// player otherwise.
			Character character = (InGameUser.Player == isUser) ? InGameSystem.Instance.NPCCharacter : InGameSystem.Instance.PlayerCharacter;
			bool feverMode= (InGameUser.Player == isUser) ? InGameSystem.Instance.FeverNPCMode : InGameSystem.Instance.FeverPlayerMode;
				
			//보스 피버 스킬 사용시에는 보스가 피버모드가 아님에도 사망 에니메이션으로 넘어가는 문제가 있어서 수정함.
			if (feverMode && GameState != InGameState.Skill)
			{
				character.SetFeverKO = true;
				InGameSystem.Instance.GameState = InGameState.KO_FEVER;
			}
			else
			{
				character.SetFeverKO = false;
				character.GetAnimator.SetBool("Fever", false);
				InGameSystem.Instance.GameState = InGameState.KO;
			}
				
			return false;
		}
		
		public override void PlayBossPhaseSkill(int iSkillID)
		{
			InGameState gameState = InGameSystem.Instance.GameState;
			// Ignored during a KO or a running skill, so it cannot override those states.
			if (InGameState.KO == gameState || InGameState.KO_FEVER == gameState || InGameState.Skill == gameState)
			{
				return;
			}
			
			InGameSystem.Instance.GameState = InGameState.Skill;
			InGameSystem.Instance.PlaySkilUser = InGameUser.NPC;
		}
		
		public override void PlayVictoryAnimation()
		{
			// Only acts once CheckPlayTime has ended the match and chosen the winner.
			if (!m_bFinish)
				return;
			
			Animator anim = (InGameUser.Player == m_eWinner) ? 
				InGameSystem.Instance.PlayerCharacter.GetAnimator : InGameSystem.Instance.NPCCharacter.GetAnimator;
			anim.SetBool("Victory", true);
		}
		
		public override void SetUI()
		{
			InGameSystem.Instance.PlayerCharacter = InGameSystem.Instance.m_CharacterManager.CharacterPlayer;
			InGameSystem.Instance.m_InGameUI.SetBreakDownObjectModeUI();
		}
		
		public override void NextCharacter(Character character)
		{
		}
		
		public override void ChangeCharacter(int index, InGameUser isUser)
		{
			
		}
		
		public override void CheckPlayTime(float fPlayTime)
		{
			// Guard so the victory is triggered only once.
			if (m_bFinish)
				return ;
			
			
			// Checks the system's play time, not the argument. At 30 seconds the player wins.
			if (30f <= InGameSystem.Instance.PlayTime)
			{
				m_eWinner = InGameUser.Player;
				m_bFinish = true;
				
				InGameSystem.Instance.PlayChaAniVictory();
			}
		}
		
		public override void MSG_SPEECH()
		{
			// Before MSG_READY it starts Ready-Go; afterwards it only stops the NPC's appearance
			// speech.
			if (!m_bReady)
			{
				m_bIntroPlayerAppearace = false;
				
				InGameSystem.Instance.m_InGameUI.PlayReadyGo();
			}
			else
			{
				InGameSystem.Instance.m_InGameUI.StopAppearanceSpeech(InGameUser.NPC);
			}
			
			m_bNextSetpRound = true;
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
		
		public override void PlayBlow(Character BlowCharacter, AnimatorStateInfo StateInfo, 
			Animator UserAnimator, MuhanDefine.HitPosition eHitPosition)
		{
			PlayCoinParticle();
		}
		
		public override void PlayAppearanceSpeech(InGameUser isUser)
		{
			// Only the player's speech is handled; NPC calls change nothing.
			if (InGameUser.Player == isUser)
			{
				if (!m_bReady)
				{
					m_bIntroPlayerAppearace = false;
					InGameSystem.Instance.m_InGameUI.PlayReadyGo();
					
					NextCharacter(InGameSystem.Instance.NPCCharacter);
				}
				else
				{
					InGameSystem.Instance.m_InGameUI.StopAppearanceSpeech(InGameUser.NPC);
				}
				//컨트롤 제어권을 여기에서 플레이어에게 넘겨줍니다.	
				
				m_bNextSetpRound = true;
			}
		}
		
		public override void Result()
		{
			// Coins are truncated, so 3.75 is reported as 3.
			InGameSystem.Instance.m_InGameUI.BreakDownStressNPCModeClear((int) m_fCoin, 0, m_iKOCount);
		}
		
		private void PlayCoinParticle()
		{
			// Needs the stress object to exist with its effect set and at least one coin particle.
			InGameSystem.Instance.m_CharacterManager.StressObject.GetCharacterEffect.m_ParCoin[m_iCurrParticleIndex].Play();
			
			++m_iCurrParticleIndex;
			// Cycles through the array: with 3 particles the order is 0, 1, 2, 0.
			if (InGameSystem.Instance.m_CharacterManager.StressObject.GetCharacterEffect.m_ParCoin.Length <= m_iCurrParticleIndex)
			{
				m_iCurrParticleIndex = 0;
			}
		}
		
		public override void Damage(int iDamage)
		{
			// A damage of 100 adds (1 + 0.25) × 3 = 3.75 coins; a damage of 0 still adds 3.
			m_fCoin += ((1 + iDamage * 0.0025f) * 3);
		}
		
		public override bool NextSetpRound
		{
			get
			{
				return m_bNextSetpRound;
			}
		}
		public override bool StoryModeFinish
		{
			get
			{
				return m_bFinish;
			}
		}
		public override bool IsReady
		{
			get
			{
				return m_bReady;
			}
		}	
		public override bool IsIntroPlayerAppearace
		{
			get
			{
				return m_bIntroPlayerAppearace;
			}
		}
		
		public override InGameUser Winner
		{
			get
			{
				return m_eWinner;
			}
		}
		
		public override float FeverAttackValueRate
		{
			get
			{
				return 2.0f;
			}
		}
		public override float FeverBlowValueRate
		{
			get
			{
				return 2.0f;
			}
		}
		public override float FeverDefenseValueRate
		{
			get
			{
				return 2.0f;
			}
		}

		public override int InGameKOCount
		{
			get
			{
				return m_iKOCount;
			}
		}
		
	    public override float Coin
		{
			get
			{
				// Truncates to a whole number, but the value is returned as a float.
				return (int)m_fCoin;
			}
		}
	}
}
