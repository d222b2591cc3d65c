/*
 * Runs a timed NPC-lineup mode: the player hits a row of up to MAX_NPC_COUNT NPCs until the play
 * time reaches 30, earning coins from damage and counting NPC downs. MSG_SPEECH first asks the
 * character manager to bring in the lineup, with AppearanceNPC_PosX spacing the NPCs along a row
 * and KODelegate stunning each one at its slot. After the NPC's speech has begun, MSG_SPEECH plays
 * the ready cue instead. During play, PlayBlow maps hits to animations and coin particles, Damage
 * adds coins, SetDown counts downs and CheckPlayTime ends the game with the player as winner;
 * Result then hands the coin total and the down count to the clear screen.
 */
using UnityEngine;
using MuhanDefine;
using SytaLin;

namespace ModeSystem
{
    public class NpcMatchlessModeSystem : InGameRule
    {
        /// <summary>
        /// Spacing between slots and the position of slot 0. Slot i sits at PLAYER_OFFSET_Z - i *
        /// SIDE_OFFSET, so slot 3 sits at 0.5 - 4.05 = -3.55.
        /// </summary>
        const float SIDE_OFFSET         = 1.35f;
        const float PLAYER_OFFSET_Z     = 0.5f;
        /// <summary>
        /// Size of the lineup. It is also the modulus for picking the next NPC and the point where
        /// slot indices wrap.
        /// </summary>
        const int   MAX_NPC_COUNT       = 11;

        bool m_bFinish		    = false;
        bool m_bReady		    = false;
        bool m_bIntroPlayerAppearace = false;

        bool m_bNextSetpRound = true;

        /// <summary>
        /// Slot of the NPC being replaced in NextNPCCharacter, kept so that MoveToNextPos does not
        /// move that one.
        /// </summary>
        int m_iKOCharacterIndex = -1;
        /// <summary>
        /// Next slot handed out by AppearanceNPC_PosX; it stops growing at MAX_NPC_COUNT.
        /// </summary>
        int m_iAppearanceIndex = 0;
        /// <summary>
        /// Counts NPC downs and replacements. It sets the next NPC's HP and index and is reported
        /// by Result.
        /// </summary>
        int m_iKOCount = 0;

        /// <summary>
        /// Selects which of the two coin particle copies plays next, alternating 0, 1, 0.
        /// </summary>
        int m_iCurrParticleIndex = 0;
        /// <summary>
        /// Kept as a float so fractional amounts from Damage add up; it is truncated to int only
        /// when read.
        /// </summary>
        float m_fCoin = 0;

        ParticleSystem[] m_ptCoin = new ParticleSystem[2] { null, null };

        InGameUser m_eWinner = InGameUser.NPC;

        /// <summary>
        /// Becomes true once the NPC's appearance speech starts. It switches MSG_SPEECH from
        /// bringing in the lineup to the ready cue and silences later player appearance speeches.
        /// </summary>
        bool m_isNPCSpeech = false;
        private AudioClip m_Audio_SkillSpeech;
        
        
        public override void RuleInit()
        {
        }

        public override void SetSound()
        {
        }

        public override void SetDown(InGameUser isUser)
        {
            if (isUser == InGameUser.NPC)
            {
                // Only downs on the NPC side are counted.
                ++m_iKOCount;
            }
        }

        //캐릭터가 KO를 당할 경우
        public override void SetKO(InGameUser isUser)
        {
            // A KO already in progress is ignored.
            var gameState = InGameSystem.Instance.GameState;
            if (gameState == InGameState.KO)
                return;

            // Fever KO가 아닐 경우 게임을 끝낸다.
            if(IsFeverKO(isUser, gameState) == true)
                return;

            // IsFeverKO returns false on every path, so execution always reaches this point after
            // GameState has been set to KO or KO_FEVER. The KO flags go to the NPC's animator
            // whichever side isUser names, and only when the NPC is not already in a Down-tagged
            // state.
            Animator animator = InGameSystem.Instance.NPCCharacter.GetAnimator;      
            var stateInfo = animator.GetCurrentAnimatorStateInfo(0);
            if (stateInfo.IsTag("Down") == false)
            {
                animator.SetBool( "Blow_A", false );
                animator.SetBool( "Blow_B", false );
                animator.SetBool( "Blow_C", false );
                animator.SetBool( "Blow_Bottom_A", false );
                animator.SetBool( "Blow_Bottom_B", false );
                animator.SetBool( "Blow_Bottom_C", false );
                animator.SetBool( "Down", false );

                animator.SetBool( "KO", true );
                animator.SetBool("CheckKO", true);
            }
        }

        /// <summary>
        /// Runs only once GameState has left Play. It shifts every slot one place lower, raises the
        /// KO count and makes the character at m_iKOCount modulo MAX_NPC_COUNT the new NPC, with HP
        /// set by NextCharacter; after the twelfth count, for example, the index is 12 % 11 = 1.
        /// The UI update, the KO event and GameState = Play then let fighting resume.
        /// </summary>
        private void NextNPCCharacter()
        {
            var gameState = InGameSystem.Instance.GameState;
            if (gameState == InGameState.Play)
                return;

            // The outgoing NPC is kept so it can be passed to KoEvent together with the new one.
            Character smallCharacter = InGameSystem.Instance.NPCCharacter;
            m_iKOCharacterIndex = InGameSystem.Instance.m_CharacterManager.NPCSlot.IndexSlot;
            InGameSystem.Instance.m_CharacterManager.IterationCharacterSlot(MoveToNextPos);

            ++m_iKOCount;
            InGameSystem.Instance.m_CharacterManager.SetFirstCharacter(false, (m_iKOCount % MAX_NPC_COUNT));
            InGameSystem.Instance.NPCCharacter = InGameSystem.Instance.m_CharacterManager.NPCSlot.GetCharacter;

            var bigCharacter = InGameSystem.Instance.NPCCharacter;
            bigCharacter.AI_SetAnimatorInfo();
            bigCharacter.PlayAppearance();
            NextCharacter(bigCharacter);

            InGameSystem.Instance.m_InGameUI.SetNPCUI();
            InGameSystemEvent.KoEvent(smallCharacter, bigCharacter);
            InGameSystem.Instance.GameState = InGameState.Play;
            m_bNextSetpRound = true;
        }

        /// <summary>
        /// Called once per slot. A character at IngamePosIndex -1 is skipped; any other moves down
        /// one index, and index 0 wraps to the last slot, so 0 becomes -1 and then 10. Every
        /// shifted character except the one in the KO slot is moved to PLAYER_OFFSET_Z - index *
        /// SIDE_OFFSET.
        /// </summary>
        private void MoveToNextPos(CharacterSlot slot)
        {
            Character character = slot.GetCharacter;
            if (character.IngamePosIndex == -1)
                return;

            const int MIN_POS_INDEX = 0;
            --character.IngamePosIndex;
            if (MIN_POS_INDEX > character.IngamePosIndex)
                character.IngamePosIndex = MAX_NPC_COUNT - 1;

            if (m_iKOCharacterIndex != slot.IndexSlot)
                character.MovePositionAsync(PLAYER_OFFSET_Z + (character.IngamePosIndex * -SIDE_OFFSET), 0.1f, false);
        }

        /// <summary>
        /// Returns the X position for the next appearing NPC and post-increments the slot index.
        /// The first call returns PosX, the second PosX - 1.35, and so on. After MAX_NPC_COUNT
        /// calls the index stays at 11, so every later call returns PosX - 14.85.
        /// </summary>
        private float AppearanceNPC_PosX(float PosX)
        {
            float posX = 0.0f;
            if (MAX_NPC_COUNT > m_iAppearanceIndex) posX = PosX + (m_iAppearanceIndex++ * -SIDE_OFFSET);
            else posX = PosX + (m_iAppearanceIndex * -SIDE_OFFSET);
            return posX;
        }

        /// <summary>
        /// Callback for each lineup NPC: it raises the counter-attack stun flag and places the NPC
        /// at the position of its IngamePosIndex.
        /// </summary>
        private void KODelegate(BaseCharacter baseChar)
        {
            baseChar.GetAnimator.SetBool( "CAttackStun", true );
            baseChar.MovePosition(PLAYER_OFFSET_Z + (baseChar.IngamePosIndex * -SIDE_OFFSET), false);
        }

        /// <summary>
        /// Returns false on every path, so SetKO never stops early here. The call only sets
        /// GameState: KO_FEVER when the other side is in fever mode outside a skill, and otherwise
        /// KO with the fever flags cleared.
        /// </summary>
        private bool IsFeverKO(InGameUser isUser, InGameState GameState)
        {
            Character userCharacter = (isUser == InGameUser.Player) ? InGameSystem.Instance.NPCCharacter : InGameSystem.Instance.PlayerCharacter;
            bool fever = (isUser == InGameUser.Player) ? InGameSystem.Instance.FeverNPCMode : InGameSystem.Instance.FeverPlayerMode;
            if( true == fever)
            {
                if (GameState != InGameState.Skill)
                {
                    userCharacter.SetFeverKO = true;
                    InGameSystem.Instance.GameState = InGameState.KO_FEVER;   
                }
                else
                {
                    userCharacter.SetFeverKO = false;
                    userCharacter.GetAnimator.SetBool("Fever", false);
                    InGameSystem.Instance.GameState = InGameState.KO;
                }

                return false;
            }
            else
            {
                userCharacter.SetFeverKO = false;
                userCharacter.GetAnimator.SetBool("Fever", false);
                InGameSystem.Instance.GameState = InGameState.KO;
                return false;
            }           
        }
        
        //보스 페이즈 스킬을 사용할경우 
        public override void PlayBossPhaseSkill( int iSkillID )
        {
            // Only switches the game to Skill with the NPC as its user; no animation, speech or
            // sound starts in this mode. The call is ignored during a KO, a fever KO or a skill
            // already running.
            var gameState = InGameSystem.Instance.GameState;
            if (gameState == InGameState.KO || gameState == InGameState.KO_FEVER || gameState == InGameState.Skill)
                return;

            InGameSystem.Instance.GameState = InGameState.Skill;
            InGameSystem.Instance.PlaySkilUser = InGameUser.NPC;
        }

        public override void PlayVictoryAnimation() 
        {
            if( false == m_bFinish )
                return;

            Animator animator = ( m_eWinner == InGameUser.Player ) ? InGameSystem.Instance.PlayerCharacter.GetAnimator
                                                                    : InGameSystem.Instance.NPCCharacter.GetAnimator;

            animator.SetBool("Victory" , true );

        }

        public override void SetUI()
        {
            // Binds InGameSystem's references to the manager's current characters before the UI
            // and animator setup read them.
            InGameSystem.Instance.PlayerCharacter = InGameSystem.Instance.m_CharacterManager.CharacterPlayer;
            InGameSystem.Instance.NPCCharacter = InGameSystem.Instance.m_CharacterManager.CharacterNPC;

            InGameSystem.Instance.m_InGameUI.SetPlayerUI();
            InGameSystem.Instance.m_InGameUI.SetNPCUI();
            InGameSystem.Instance.m_InGameUI.SetBreakDownNPCModeUI();

            InGameSystem.Instance.PlayerCharacter.AI_SetAnimatorInfo();
            InGameSystem.Instance.NPCCharacter.AI_SetAnimatorInfo();
        }

        //다음 단계로 갈 경우
        public override void NextCharacter(Character character)
        {
            // HP grows with the KO count at 10 plus 5 per count, so 3 counts give 25 HP. The
            // stress-test game type uses a fixed 100000000 instead.
            const int INIT_HP = 10;
            const int UPGRADE_HP = 5;

            int hp = INIT_HP + (UPGRADE_HP * m_iKOCount);
            if(EGAME_TYPE.eGameType_BreakDownStressForNPC == StartGameInfo.GameType)
                hp = 100000000;

            character.SetHp(hp);
            InGameSystemEvent.NextCharacterEvent(character);
        }
       
        public override void ChangeCharacter( int index, InGameUser isUser )
        {
            // Only the player's character is swapped, and isUser is passed only to the UI. The NPC
            // is forced into Down unless its base-layer state already has the Down tag.
            InGameSystem.Instance.m_PlayerControl.ChangeCharacter( index );

            InGameSystem.Instance.m_InGameUI.SetUIChangeCharacter( isUser, index );

            InGameSystem.Instance.PlayerCharacter = InGameSystem.Instance.m_CharacterManager.CharacterPlayer;

            var PlayerCharacter = InGameSystem.Instance.m_CharacterManager.CharacterPlayer;
            var NPCCharacter    = InGameSystem.Instance.m_CharacterManager.CharacterNPC;

            PlayerCharacter.AI_SetAnimatorInfo();
            PlayerCharacter.PlayChangeCharacterSomoke();
            PlayerCharacter.PlayAppearance();

            var stateInfo = NPCCharacter.GetAnimator.GetCurrentAnimatorStateInfo(0);
            if (stateInfo.IsTag("Down") == false)
            {
                NPCCharacter.GetAnimator.SetBool("Down", true);
            }
        }

        public override bool StoryModeFinish
        {
            get{ return m_bFinish; }
        }
        
        public override bool IsReady
        {
            get { return m_bReady; }
        }
        
        public override bool IsIntroPlayerAppearace
        {
            get { return m_bIntroPlayerAppearace; }
        }

		public override InGameUser Winner
		{
			get { return m_eWinner; }
		}

        public override void CheckPlayTime( float fPlayTime ) 
        {
            // Uses InGameSystem.Instance.PlayTime rather than the fPlayTime argument. The
            // m_bFinish check makes the winner and victory animation apply once, the first time
            // the time reaches 30.0.
            if (m_bFinish == true)
                return;

            if (InGameSystem.Instance.PlayTime >= 30.0f )
            {
                m_eWinner = InGameUser.Player;
                m_bFinish = true;
                
                InGameSystem.Instance.PlayChaAniVictory();
            }
        }

        public override void MSG_SPEECH()
        {
            // Before any NPC appearance speech, the current NPC gets 100000000 HP and
            // MAX_NPC_COUNT characters are brought in, placed by AppearanceNPC_PosX and handled by
            // KODelegate. Once the NPC speech has begun, the next call plays the ready-go cue.
            if (m_isNPCSpeech == false)
            {
                InGameSystem.Instance.NPCCharacter.SetHp(100000000);
                InGameSystem.Instance.m_CharacterManager.CharacterApperance(false, MAX_NPC_COUNT, AppearanceNPC_PosX, KODelegate);
            }
            else
                InGameSystem.Instance.m_InGameUI.PlayReadyGo();
        }

        public override void MSG_READY()
        {
            // Marks the game as ready and starts the background music.
            m_bReady = true;

            InGameSystem.Instance.m_InGameUI.PlayBGM();
        }

        public override void MSG_INTRO_EVENT()
        {
            InGameSystem.Instance.PlayerCharacter.PlayAppearance();
            InGameSystem.Instance.m_InGameUI.Intro();
            m_bIntroPlayerAppearace = true;
        }

        public override void PlayBlow(Character BlowCharacter, AnimatorStateInfo StateInfo, Animator UserAnimator, HitPosition eHitPosition)
        {
            // Hits on a character at 0 HP or less, and hits during a skill or appearance
            // animation, are ignored.
            if (BlowCharacter.CurrentHP <= 0)
                return;

            if (StateInfo.IsTag("Skill") || StateInfo.IsTag("Appearance"))
                return;
            
            // Every other hit plays a coin particle before the hit position is checked, even when
            // OnBlow later returns false.
            PlayCoinParticle();

            var gameState = InGameSystem.Instance.GameState;
            switch (eHitPosition)
            {
                case HitPosition.Upper:
                    {
                        if(BlowCharacter.OnBlow() == false)
                            return;
                        
                        // Blow_A leads to Blow_B and Blow_B to Blow_C; any other state, Blow_C
                        // included, goes back to Blow_A.
                        if (StateInfo.IsTag("Blow_A"))
                        {
                            UserAnimator.SetBool("Blow_B", true);
                        }
                        else if (StateInfo.IsTag("Blow_B"))
                        {
                            UserAnimator.SetBool("Blow_C", true);
                        }
                        else
                            UserAnimator.SetBool("Blow_A", true);

                        break;
                    }
                case HitPosition.Down:
                    {
                        // During a KO or a fever KO, a low hit uses the upper blow chain.
                        if (gameState == InGameState.KO || gameState == InGameState.KO_FEVER)
                        {
                            if (BlowCharacter.OnBlow() == false)
                                return;

                            if (StateInfo.IsTag("Blow_A"))
                            {
                                UserAnimator.SetBool("Blow_B", true);
                            }
                            else if (StateInfo.IsTag("Blow_B"))
                            {
                                UserAnimator.SetBool("Blow_C", true);
                            }
                            else
                                UserAnimator.SetBool("Blow_A", true);

                            return;
                        }

                        // Otherwise the character is knocked down unless it is already down.
                        // OnBlow runs after the flags are set and its result is not checked, so it
                        // never blocks the knock-down.
                        if (StateInfo.IsTag("Down") == false)
                        {                           
                            BlowCharacter.AudioPlay(CharacterSoundState.DownVoice);
                            UserAnimator.SetBool("Down", true);
                            BlowCharacter.OnBlow();
                        }
                        break;
                    }
                case HitPosition.Lower:
                    {
                        if(BlowCharacter.OnBlow() == false)
                            return;

                        // The same three-step chain, using the Blow_Bottom states.
                        if (StateInfo.IsTag("Blow_Bottom_A"))
                        {
                            UserAnimator.SetBool("Blow_Bottom_B", true);
                        }
                        else if (StateInfo.IsTag("Blow_Bottom_B"))
                        {
                            UserAnimator.SetBool("Blow_Bottom_C", true);
                        }
                        else
                            UserAnimator.SetBool("Blow_Bottom_A", true);

                        break;
                    }
                case HitPosition.CounterAttackStun:
                    {
                        // Only the two stun animator flags are set, and only when the character is
                        // not already in a Stun-tagged state.
                        if (false == StateInfo.IsTag("Stun"))
                        {          
                            UserAnimator.SetBool( "CAttackStun", true );
                            UserAnimator.SetBool( "CAttackStuning", true );
                        }

                        break;
                    }
            }
        }

        public override void PlayAppearanceSpeech( InGameUser isUser )
        {
            // Once the NPC's appearance speech has started, later player appearance speeches are
            // suppressed; the NPC's speeches always play.
            if( InGameUser.Player == isUser )
            {
                if ( false == m_isNPCSpeech )
                    InGameSystem.Instance.m_InGameUI.PlayAppearanceSpeech( isUser );
            }
            else
            {
                m_isNPCSpeech = true;

                InGameSystem.Instance.m_InGameUI.PlayAppearanceSpeech(isUser);
            }
        }

        public override void Result()
        {
            // The coin total is truncated to int, and the last argument is always 0.
            InGameSystem.Instance.m_InGameUI.BreakDownStressNPCModeClear((int)m_fCoin, m_iKOCount, 0);
        }

        #region Coin Effect
        void PlayCoinParticle()
        {
            // On first use, creates copies of both coin particle templates from the UI and sets
            // their local z to 7. Both copies are created together, so checking slot 0 is enough.
            if (m_ptCoin [ 0 ] == null)
            {
                GameObject inst_0 = Object.Instantiate( InGameSystem.Instance.m_InGameUI.m_ptCoins[ 0 ].gameObject ) as GameObject;
                m_ptCoin [ 0 ] = inst_0.GetComponent<ParticleSystem>();

                GameObject inst_1 = Object.Instantiate( InGameSystem.Instance.m_InGameUI.m_ptCoins[ 1 ].gameObject ) as GameObject;
                m_ptCoin [ 1 ] = inst_1.GetComponent<ParticleSystem>();

                var pos_0 = m_ptCoin[ 0 ].transform.localPosition;
                pos_0.z = 7;
                m_ptCoin[ 0 ].transform.localPosition = pos_0;

                var pos_1 = m_ptCoin[ 1 ].transform.localPosition;
                pos_1.z = 7;
                m_ptCoin[ 1 ].transform.localPosition = pos_1;
            }

            // Plays one copy and advances the index, wrapping at the array length so that the two
            // copies alternate.
            m_ptCoin[ m_iCurrParticleIndex ].Play();


            if (m_ptCoin.Length <= ++ m_iCurrParticleIndex )
                m_iCurrParticleIndex = 0;
        }
        #endregion

        public override void Damage( int iDamage )
        {
            // Each damage event adds 3 coins plus 0.0075 per damage point. For example, 400 damage
            // adds (1 + 1) * 3 = 6, and 0 damage still adds 3.
            m_fCoin += ( 1.0f + ( iDamage * 0.0025f ) ) * 3.0f;
        }

        public override int InGameKOCount
        {
            get { return m_iKOCount; }
        }

        public override float Coin
        {
            // Truncates the float total, so 7.9 reads as 7.
            get { return (int)m_fCoin; }
        }

        public override bool NextSetpRound
        {
            get{ return m_bNextSetpRound; }
        }

        /// <summary>
        /// Fever multipliers for attack, blow and defense, all fixed at 2.0.
        /// </summary>
        public override float FeverAttackValueRate
        {
            get { return 2.0f; }
        }

        public override float FeverBlowValueRate
        {
            get { return 2.0f; }
        }

        public override float FeverDefenseValueRate
        {
            get { return 2.0f; }
        }
    }
}
