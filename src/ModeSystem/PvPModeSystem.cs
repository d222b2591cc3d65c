/*
 * Applies the PvP battle rules through the InGameRule callbacks: knockouts and win counts, round
 * steps, NPC boss-phase skills, character swaps, the intro and ready message sequence, and hit
 * reactions. All of these read and write the shared InGameSystem.Instance, above all its
 * GameState, which gates what each callback may do. The intro runs in order: MSG_INTRO_EVENT plays
 * the player's entrance, the first MSG_SPEECH plays the NPC's entrance, and the second MSG_SPEECH
 * starts ready-go. MSG_READY then marks the match ready. SetKO decides the winner of a round, and
 * PlayVictoryAnimation, StoryModeFinish and Winner report that result.
 */
using System.Collections.Generic;
using UnityEngine;
using SytaLin;
namespace ModeSystem
{
	public class PvPModeSystem : InGameRule
	{
        // PvP Battle Mode.
        public override void SetSound()
        {
        }

        #region EventMessage
        public override void SetKO(InGameUser isUser)
        {
            // The state is read before IsFeverKO runs, because IsFeverKO overwrites GameState.
            InGameState IGState = InGameSystem.Instance.GameState;

            // A second KO in the same knockout is ignored so win counts are not bumped twice; a
            // fever KO after the time-out has been counted already.
            if (IGState == InGameState.KO || (IGState == InGameState.KO_FEVER && InGameSystem.Instance.m_InGameUI.isPvPBattleTimeOutCheck == true))
                return;

            // IsFeverKO also sets GameState to KO or KO_FEVER. When it returns true and the battle
            // time-out flag is not set, SetKO returns with the state left at KO_FEVER, and no win
            // or round is counted.
            if (IsFeverKO(isUser, IGState) == true)
            {
                if (InGameSystem.Instance.m_InGameUI.isPvPBattleTimeOutCheck == true)
                {
                    
                }
                else
                {
                    return;
                }
            }

            // Player Setting KO. because Player don't finish game.
            m_bNextSetpRound = false;

            // This is the animator of the character that was knocked out, and it receives the KO
            // flags below.
            Animator ani = ((isUser == InGameUser.Player) ? InGameSystem.Instance.PlayerCharacter.GetAnimator : InGameSystem.Instance.NPCCharacter.GetAnimator);

            // A knocked-out player ends the match with an NPC win.
            if (isUser == InGameUser.Player)
            {
                m_bFinish = true;
                m_eWinner = InGameUser.NPC;

                ++m_iNPCWinCount;
                
            }
            else
            {
                // A guarded NPC slot is swapped for NPC index 0 and play resumes. This path skips
                // the KO animation and leaves the round and win counts unchanged.
                if (InGameSystem.Instance.m_CharacterManager.NPCSlot.IsGuard == true)
                {
                    ChangeCharacter(0, InGameUser.NPC);
                    m_bNextSetpRound = true;
                    InGameSystem.Instance.GameState = InGameState.Play;
                    return;
                }
                else
                {
                    m_bFinish = true;
                    m_eWinner = InGameUser.Player;
                    ++m_iPlayerWinCount;
                }
            }

            // iSkill Mode
            InGameSystem.Instance.PlayerCharacter.RestoreAllSkillBuffAttribute();
            // Buffs on both sides are restored before the KO animation, whichever side lost.
            InGameSystem.Instance.NPCCharacter.RestoreAllSkillBuffAttribute();
            
            // Every blow flag and the current skill's animation flag are cleared before KO and
            // CheckKO are raised, so only the KO transitions are left requested.
            ani.SetBool("Blow_A", false);
            ani.SetBool("Blow_B", false);
            ani.SetBool("Blow_C", false);
            ani.SetBool("Blow_Bottom_A", false);
            ani.SetBool("Blow_Bottom_B", false);
            ani.SetBool("Blow_Bottom_C", false);

            ani.SetBool(InGameSystem.Instance.SkillInfo.SkillAnimationID, false);
            ani.SetBool("Down", false);
            ani.SetBool("KO", true);
            ani.SetBool("CheckKO", true);

            // The round count goes up once for each KO counted here; the guarded-NPC swap returns
            // before this line.
            ++m_iBattleRound;

            // A finishing KO plays in slow motion at 0.2 speed. The final-hit clip is loaded the
            // first time it is needed and cached in a static field that all instances share.
            if( m_bFinish )
            {
                ani.speed = 0.2f;
                
                if( null == m_Audio_Fever_FinalHit)
                {
                    InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("Fever_FinalHit.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_Audio_Fever_FinalHit);
                }
            
                AudioManager.Instance.PlayAudioClip(m_Audio_Fever_FinalHit);
                
            }
        }

        /// <summary>
        /// isUser is the side that was knocked out, so info and isfever refer to the opponent who
        /// dealt the KO.
        /// </summary>
        bool IsFeverKO(InGameUser isUser, InGameState GameState)
        {
        	Character info = ((isUser == InGameUser.Player) ? InGameSystem.Instance.NPCCharacter : InGameSystem.Instance.PlayerCharacter);

            bool isfever = ((isUser == InGameUser.Player) ? InGameSystem.Instance.FeverNPCMode : InGameSystem.Instance.FeverPlayerMode);

	            // The KO counts as a fever KO only when the opponent is in fever mode, no skill is
	            // playing, and the opponent's current animation is not blow-tagged.
	            if (isfever == true && GameState != InGameState.Skill && !info.isAniBlowTag() )
	            {
		            info.SetFeverKO = true;
		            InGameSystem.Instance.GameState = InGameState.KO_FEVER;
		            return true;
	            }
            	
            	// Otherwise the opponent's fever flag and its Fever animation are turned off, and
            	// the match moves to a plain KO.
            	info.SetFeverKO = false;
            	info.GetAnimator.SetBool("Fever", false);

	            InGameSystem.Instance.GameState = InGameState.KO;
	       		return false;
        }
        
        #region Playskill
        public override void PlayBossPhaseSkill(int iSkillID)
        {
            // A boss-phase skill cannot start during either KO state or while another skill is
            // playing.
            InGameState state = InGameSystem.Instance.GameState;
            if (state == InGameState.KO)
                return;
            else if (state == InGameState.KO_FEVER)
                return;
            else if (state == InGameState.Skill)
                return;

            InGameSystem.Instance.GameState = InGameState.Skill;
            InGameSystem.Instance.PlaySkilUser = InGameUser.NPC;
            InGameSystem.Instance.m_InGameUI.StopSkillSpeech(InGameUser.Player);
            InGameSystem.Instance.m_InGameUI.StopSkillSpeech(InGameUser.NPC);

            Dictionary<int, MuhanDefine.iSkillInfo> SkillInfo = StaticData.Instance.GetSkillInfo;

            InGameSystem.Instance.NPCCharacter.SetBlowDisable();
            if (InGameSystem.Instance.m_bTestAnimation == true)
            {
                InGameSystem.Instance.m_CharacterManager.AnimatorPlayer.SetBool(InGameSystem.Instance.m_strTestSkillID, true);
            }
            else
            {
                // iSkillID must be a key of the static skill table, because the dictionary indexer
                // throws for a missing key. In test-animation mode this line is skipped, and the
                // previous SkillInfo stays in use.
                InGameSystem.Instance.SkillInfo = SkillInfo[iSkillID];

                InGameSystem.Instance.NPCCharacter.GetAnimator.SetBool(InGameSystem.Instance.SkillInfo.SkillAnimationID, true);
            }
			MuhanDefine.iSkillInfo skillInfo = InGameSystem.Instance.SkillInfo;
            // Buff and heal skills play only the NPC's speech and its voice clip. Every other
            // skill gets the skill background, the skill camera and the dimmed background instead.
            if (skillInfo.SkillAnimationID == "buff" || skillInfo.SkillAnimationID == "heal")
            {
                InGameSystem.Instance.m_CommonNPCSkill.SetSkillData(skillInfo);
                InGameSystem.Instance.m_InGameUI.PlaySkillSpeech(skillInfo.SpeechKey, InGameUser.NPC);

                // The clip is static and reloaded whenever the skill's speech file differs from
                // the one last loaded.
                string strSpeechFile = skillInfo.ID + ".ogg";
                if( null == m_Audio_SkillSpeech || m_strSkillSpeechName != strSpeechFile)
                {
                    m_strSkillSpeechName = strSpeechFile;
                                        InGameAudioManager.Instance.LoadAudioClipFromAssetBundle(strSpeechFile, INGAMEAUDIO_TYPE.EFFECT, out m_Audio_SkillSpeech);
                }
                
                AudioManager.Instance.PlayAudioClip(m_Audio_SkillSpeech);
            }
            else
            {
                InGameSystem.Instance.NPCCharacter.CharacterEffect.PlaySkillBackground(true);
                InGameSystem.Instance.m_CameraAnimation.CameraSkillPlay(InGameUser.NPC);
                InGameSystem.Instance.m_InGameUI.SetBackgroundSkill(false, 0.5f);
            }
            InGameSystem.Instance.m_InGameUI.PlayAtrrIndicate(InGameUser.NPC);
        }
        #endregion Playskill
        #region Victory
        public override void PlayVictoryAnimation()
        {
            // The victory animation plays only after SetKO has finished the match, and only for
            // the winner's animator.
            if (!m_bFinish)
                return;

            Animator ani = ((m_eWinner == InGameUser.Player) ? InGameSystem.Instance.PlayerCharacter.GetAnimator : InGameSystem.Instance.NPCCharacter.GetAnimator);

            ani.SetBool("Victory", true);
        }
        #endregion Victory
        #region Changecharacter
        public override void ChangeCharacter(int index, InGameUser isUser)
        {
            if (isUser == InGameUser.Player)
            {
                // Buffs are restored before the swap, so the outgoing character's buffs end with
                // it. After the swap, PlayerCharacter is rebound to the new character.
                InGameSystem.Instance.PlayerCharacter.RestoreAllSkillBuffAttribute();
                InGameSystem.Instance.m_PlayerControl.ChangeCharacter(index);
                InGameSystem.Instance.PlayerCharacter = InGameSystem.Instance.m_CharacterManager.CharacterPlayer;
                InGameSystem.Instance.m_CharacterManager.PlayerSlot.PlaySizeDefaultCharacter();

                Character Player = InGameSystem.Instance.m_CharacterManager.CharacterPlayer;
                Character NPC = InGameSystem.Instance.m_CharacterManager.CharacterNPC;

                InGameSystem.Instance.m_InGameUI.SetUIChangeCharacter(isUser, index);

                Player.AI_SetAnimatorInfo();
                Player.PlayChangeCharacterSomoke();
                Player.PlayAppearance();
                Player.AudioPlay(MuhanDefine.CharacterSoundState.ChangeAppearance);

                AnimatorStateInfo NPCStateInfo = NPC.GetAnimator.GetCurrentAnimatorStateInfo(0);

                // Unless the NPC is already down, the swap knocks it down. If it was in a skill,
                // the skill animation, background and camera are ended first.
                if (!NPCStateInfo.IsTag("Down"))
                {
                    // 매우 유의.
                    if (NPCStateInfo.IsTag("Skill"))
                    {
                        // Skill End By Down State
                        NPC.GetAnimator.SetBool(InGameSystem.Instance.SkillInfo.SkillAnimationID, false);
                        NPC.CharacterEffect.PlaySkillBackground(false);
                        InGameSystem.Instance.m_CameraAnimation.ResetCamera();   //Camera Event 
                        InGameSystem.Instance.m_InGameUI.SetBackgroundSkill(true, 0.5f);

                    }

                    NPC.GetAnimator.SetBool("Down", true);
                }
            }
            else
            {
                // 상대 케릭터 변경 타이머에 의해 변경 

                if (index == 0)
                {
                    if (InGameSystem.Instance.GameState == InGameState.Skill || InGameSystem.Instance.GameState == InGameState.KO)
                    {
                        Character SaveSkill = ((InGameSystem.Instance.PlaySkilUser == InGameUser.Player) ? InGameSystem.Instance.PlayerCharacter : InGameSystem.Instance.NPCCharacter);

                        SaveSkill.CharacterEffect.PlaySkillBackground(false);
                        InGameSystem.Instance.m_InGameUI.SetBackgroundSkill(true, 0.5f);
             
                    }
                }

                // This mirrors the player branch: the NPC's buffs are restored, the NPC is swapped
                // and rebound, and the player is knocked down unless already down.
                InGameSystem.Instance.NPCCharacter.RestoreAllSkillBuffAttribute();
                InGameSystem.Instance.m_CharacterManager.ChangeNPCCharacter(index);
                InGameSystem.Instance.NPCCharacter = InGameSystem.Instance.m_CharacterManager.CharacterNPC;
                InGameSystem.Instance.m_CharacterManager.NPCSlot.PlaySizeDefaultCharacter();

				Character Character1 = InGameSystem.Instance.m_CharacterManager.CharacterPlayer;
				Character Character2 = InGameSystem.Instance.m_CharacterManager.CharacterNPC;

                InGameSystem.Instance.m_InGameUI.SetUIChangeCharacter(isUser, index);
				
				Character2.AI_SetAnimatorInfo();
				Character2.PlayChangeCharacterSomoke();
				Character2.PlayAppearance();
				Character2.AudioPlay(MuhanDefine.CharacterSoundState.ChangeAppearance);


				AnimatorStateInfo Character1StateInfo = Character1.GetAnimator.GetCurrentAnimatorStateInfo(0);

				if (!Character1StateInfo.IsTag("Down"))
				{
					// 매우 유의.
					if (Character1StateInfo.IsTag("Skill"))
					{
						Character1.GetAnimator.SetBool(InGameSystem.Instance.SkillInfo.SkillAnimationID, false);
						  
						Character1.CharacterEffect.PlaySkillBackground(false);
						InGameSystem.Instance.m_CameraAnimation.ResetCamera();   //Camera Event 
                        InGameSystem.Instance.m_InGameUI.SetBackgroundSkill(true, 0.5f);
					}

					Character1.GetAnimator.SetBool("Down", true);
				}
            }

            // Both branches end by refreshing the centre interaction UI.
            InGameSystem.Instance.m_InGameUI.SetInteractionCenterUI();
        }
        #endregion Changecharacter
        #region Setui
        public override void SetUI()
        {
            // The character references are bound before the UI is built, because the UI setup and
            // AI_SetAnimatorInfo below use them.
            InGameSystem.Instance.PlayerCharacter = InGameSystem.Instance.m_CharacterManager.CharacterPlayer;
            InGameSystem.Instance.NPCCharacter = InGameSystem.Instance.m_CharacterManager.CharacterNPC;

            InGameSystem.Instance.m_InGameUI.SetPlayerUI();
            InGameSystem.Instance.m_InGameUI.SetNPCUI();
            InGameSystem.Instance.m_InGameUI.SetPvPModeUI();

			InGameSystem.Instance.PlayerCharacter.AI_SetAnimatorInfo();
			InGameSystem.Instance.NPCCharacter.AI_SetAnimatorInfo();

            // Only the finish flag is reset here; win counts, round count and the static winner
            // keep their values.
            m_bFinish = false;
        }
        #endregion Setui
        #region MiddleResult
        public override void Half_Resume()
        {
            // Brings in the NPC's next character, rebinds NPCCharacter and its UI, announces a
            // boss if that character is one, and returns the match to Play with HP bars reset.
            InGameSystem.Instance.m_CharacterManager.NextCharacter(InGameUser.NPC);
            InGameSystem.Instance.NPCCharacter = InGameSystem.Instance.m_CharacterManager.CharacterNPC;

            InGameSystem.Instance.m_InGameUI.SetNPCUI();
            InGameSystem.Instance.NPCCharacter.AI_SetAnimatorInfo();
            InGameSystem.Instance.NPCCharacter.PlayAppearance();

            if (InGameSystem.Instance.NPCCharacter.GetCharacterInfo.DirectingType == DirectingType.Boss )
                InGameSystem.Instance.m_InGameUI.PlayNoticeBoss();

            InGameSystem.Instance.GameState = InGameState.Play;
            InGameSystem.Instance.m_InGameUI.SetHPBarDefault();
        }

        public override void Half_Result()
        {
            Half_Resume();
        }


        public override void Result()
        {
            // The isPvPBattleKOTime flag is set below, so later calls return here and the result
            // screen is shown only once.
            if (InGameSystem.Instance.isPvPBattleKOTime == true)
                return;
            InGameSystem.Instance.PlayerCharacter.RestoreAllSkillBuffAttribute();
            InGameSystem.Instance.NPCCharacter.RestoreAllSkillBuffAttribute();

            InGameSystem.Instance.m_CommonPlayerSkill.SetAllActive(false);
            InGameSystem.Instance.m_CommonNPCSkill.SetAllActive(false);

            InGameSystem.Instance.SetPvPBattleKOTime = true;

            InGameSystem.Instance.m_InGameUI.ResultPvPBattle();
        }
        #endregion MiddleResult
        #region NEXTROUND
        public override void SetNextStepRound()
        {
            m_bNextSetpRound = true;
        }

        public override void MSG_SPEECH()
        {
            // Before ready, each speech message advances the intro by one step: first the NPC's
            // entrance, then ready-go. After ready, it only stops the NPC's speech and allows the
            // next step.
            if (m_bReady == false)
            {
                if (m_bIntroPlayerAppearace == true)
                {
                    InGameSystem.Instance.m_InGameUI.StopAppearanceSpeech(InGameUser.Player);
                    InGameSystem.Instance.NPCCharacter.PlayAppearance();
                    NextCharacter(InGameSystem.Instance.NPCCharacter);
                    m_bIntroPlayerAppearace = false;
                }
                else
                {
                    InGameSystem.Instance.m_InGameUI.StopAppearanceSpeech(InGameUser.NPC);
                    InGameSystem.Instance.m_InGameUI.PlayPvPReadyGo();
                    m_bNextSetpRound = true;
                }

            }
            else
            {
                InGameSystem.Instance.m_InGameUI.StopAppearanceSpeech(InGameUser.NPC);
                m_bNextSetpRound = true;
            }
        }

        public override void MSG_READY()
        {
            // Ready also makes every later MSG_SPEECH and PlayAppearanceSpeech call take the
            // post-intro path.
            m_bReady = true;
            m_bNextSetpRound = true;

            InGameSystem.Instance.m_InGameUI.m_PanelMSG.Stop(MSG_Type.NOTICE_ROUND_PVPBATTLE, InGameUser.Player);
            InGameSystem.Instance.m_InGameUI.PlayBGM();
        }

        public override void MSG_INTRO_EVENT()
        {
            InGameSystem.Instance.PlayerCharacter.PlayAppearance();
            InGameSystem.Instance.m_InGameUI.Intro();

            m_bIntroPlayerAppearace = true;
        }

        public override void MSG_NEXTROUND_GO_EVENT()
        {
            m_bNextSetpRound = true;
        }
        #endregion NEXTROUND

        #endregion EventMessage
        #region Getcharacter
        #region Blow
        public override void PlayBlow( Character BlowCharacter, AnimatorStateInfo StateInfo, Animator UserAnimator, MuhanDefine.HitPosition eHitPosition )
        {
            InGameState state = InGameSystem.Instance.GameState;

            // A character in a skill or entrance animation does not react to hits.
            if( StateInfo.IsTag("Skill") || StateInfo.IsTag("Appearance") )
                return;

            // While a skill plays, the character using it cannot be hit. The counter-attack check
            // below is tested only when no skill is playing.
            if (state == InGameState.Skill)
            {
                if (InGameSystem.Instance.PlaySkilUser == BlowCharacter.IsUser)
                {
                    return;
                }
            }
            // 타이밍에 의한 반격공격시에는 리턴
            else if (BlowCharacter.isCounterAttackCheck == true)
            {
                return;
            }

            switch (eHitPosition)
            {
		          // Upper hits cycle Blow_A, then Blow_B, then Blow_C. A hit during Blow_C, or
		          // during any other state, starts again at Blow_A. A false result from OnBlow
		          // cancels the reaction.
		          case MuhanDefine.HitPosition.Upper:
		                 {
		                     if (BlowCharacter.OnBlow() == false)
		                         return;
		
		                     if (StateInfo.IsTag("Blow_A"))
		                         UserAnimator.SetBool("Blow_B", true);
		                     else if (StateInfo.IsTag("Blow_B"))
		                         UserAnimator.SetBool("Blow_C", true);
		                     else
		                         UserAnimator.SetBool("Blow_A", true);
		                 }
		                 break;
		             case MuhanDefine.HitPosition.Down:
		                 {
	                        // During either KO state, a down hit uses the upper blow chain instead
	                        // of knocking the character down.
	                        if (state == InGameState.KO || state == InGameState.KO_FEVER)
	                        {
	                            if (BlowCharacter.OnBlow() == false)
	                                return;

	                            if (StateInfo.IsTag("Blow_A"))
	                                UserAnimator.SetBool("Blow_B", true);
	                            else if (StateInfo.IsTag("Blow_B"))
	                                UserAnimator.SetBool("Blow_C", true);
	                            else
	                                UserAnimator.SetBool("Blow_A", true);
	
	                            return;
	                        }
		                    else
		                    {
		                        // Outside a KO, a down hit knocks the character down and plays its
		                        // down voice, unless it is already down or in a skill.
		                        if (!StateInfo.IsTag("Down") && !StateInfo.IsTag("Skill"))
		                        {
		                            if (BlowCharacter.OnBlow() == false)
		                                return;
		
		                            BlowCharacter.AudioPlay( MuhanDefine.CharacterSoundState.DownVoice );
                                    UserAnimator.SetBool("Down", true);
		                        }
		                    }
		                 }
		                 break;
		             case MuhanDefine.HitPosition.Lower:
		                 {

		                     // Lower hits cycle the Blow_Bottom A, B and C flags in the same way
		                     // as upper hits.
		                     if (BlowCharacter.OnBlow() == false)
		                         return;

		                     if (StateInfo.IsTag("Blow_Bottom_A"))
		                         UserAnimator.SetBool("Blow_Bottom_B", true);
		                     else if (StateInfo.IsTag("Blow_Bottom_B"))
		                         UserAnimator.SetBool("Blow_Bottom_C", true);
		                     else
		                         UserAnimator.SetBool("Blow_Bottom_A", true);
		                 }
		                 break;
		             case MuhanDefine.HitPosition.CounterAttackStun:
		                {
		                    // A character with no HP left is not stunned. A character that is
		                    // already stunned or in a skill keeps its state.
		                    if (BlowCharacter.CurrentHP <= 0)
		                        return;
		
		                    if (!StateInfo.IsTag("Stun") && !StateInfo.IsTag("Skill"))
		                    {
		                        UserAnimator.SetBool("CAttackStun", true);
		                        UserAnimator.SetBool("CAttackStuning", true);
		                        BlowCharacter.SetCounterAttackStun = true;
		                        BlowCharacter.CharacterEffect.PlaySkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_Sturn);
		                    }
		                 }
		                 break;
            }     
        }
        #endregion Blow

		public override void PlayAppearanceSpeech( InGameUser isUser )
		{
			if( m_bReady == false )
			{
				InGameSystem.Instance.m_InGameUI.PlayAppearanceSpeech( isUser );

				if( isUser == InGameUser.NPC )
				{
					//PVPBattle - 라운드 시작 연출
	                InGameSystem.Instance.m_InGameUI.PlayNoticeRound();
				}
			}
		}
        #endregion Getcharacter
        #region Get
        public override bool NextSetpRound
        {
            get { return m_bNextSetpRound; }
        }

        public override bool StoryModeFinish
        {
            get { return m_bFinish; }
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

        /// <summary>
        /// Fever attack, blow and defense rates in PvP are each fixed at 2.00.
        /// </summary>
        public override float FeverAttackValueRate
        {
            get { return 2.00f; }
        }

        public override float FeverBlowValueRate
        {
            get { return 2.00f; }
        }

        public override float FeverDefenseValueRate
        {
            get { return 2.00f; }
        }

        public override int PvPBattlePlayerWinCount
        {
            get { return m_iPlayerWinCount; }
        }

        public override int PvPBattleNPCWinCount
        {
            get { return m_iNPCWinCount; }
        }

        public override int BattleRoundCount
        {
            get { return m_iBattleRound; }
        }
        #endregion Get

        bool m_bFinish = false;
		bool m_bReady = false;
        bool m_bIntroPlayerAppearace = false;
        /// <summary>
        /// This starts true, so NextSetpRound reports true before any message has arrived.
        /// </summary>
        bool m_bNextSetpRound = true;
        
        
        /// <summary>
        /// The winner is static, so every instance shares it and it keeps its value across matches
        /// until the next finishing KO.
        /// </summary>
        static InGameUser m_eWinner = InGameUser.NPC;
        int m_iPlayerWinCount = 0;
        int m_iNPCWinCount = 0;
        int m_iBattleRound = 0;
        
        static AudioClip m_Audio_Fever_FinalHit;
        static AudioClip m_Audio_SkillSpeech;
        static string m_strSkillSpeechName;
    }
}
