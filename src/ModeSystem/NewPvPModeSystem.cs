/*
 * Runs a round-based duel between the player side and the NPC side. Each round ends either by a KO
 * through SetKO or by Result deciding a round that had no KO. The match continues until five
 * rounds have been counted or either side has three wins. SetKO and Result both record the winner,
 * raise the round counter and one win counter, and set m_bFinish; Result counts a round itself
 * only while m_bFinish is still false, so a round already scored by SetKO is not counted again.
 * Between rounds, Half_Resume moves both sides to their next character, rebuilds the UI and puts
 * GameState back to Play, while the MSG_* handlers use m_bReady and m_bIntroPlayerAppearace to
 * order the appearance speeches, the ready call and the next-round call.
 */
using UnityEngine;
using MuhanDefine;
using SytaLin;
using Mathf = UnityEngine.Mathf;

namespace ModeSystem
{
    public class NewPvPModeSystem : InGameRule
    {
        /// <summary>
        /// Set once a round has a winner, by SetKO or Result, and cleared by SetUI and Half_Resume.
        /// PlayVictoryAnimation does nothing while it is false, and Result uses it to tell a KO
        /// round from one it must score itself.
        /// </summary>
        bool m_bFinish		    = false;
        /// <summary>
        /// Becomes true in MSG_READY and is never cleared in this class, so MSG_SPEECH uses it to
        /// tell the opening intro from the speeches between later rounds.
        /// </summary>
        bool m_bReady		    = false;

        /// <summary>
        /// True while the player's appearance is showing and the NPC's has not started yet.
        /// MSG_INTRO_EVENT and Half_Resume set it, and MSG_SPEECH clears it when it plays the NPC
        /// appearance.
        /// </summary>
        bool m_bIntroPlayerAppearace = false;

        /// <summary>
        /// Read through NextSetpRound. SetKO clears it when a round ends, and MSG_SPEECH,
        /// MSG_READY, MSG_NEXTROUND_GO_EVENT and SetNextStepRound set it again.
        /// </summary>
        bool m_bNextSetpRound = true;

        /// <summary>
        /// Win and round counters exposed by the properties at the end of the class. Result reads
        /// them to decide whether another round follows, and nothing in this class resets them.
        /// </summary>
        int m_iPlayerWinCount = 0;
        int m_iNPCWinCount = 0;
        int m_iBattleRound = 0;
        
        /// <summary>
        /// Static, so every instance of this class shares one winner value, and it keeps its value
        /// from one instance to the next.
        /// </summary>
        static InGameUser m_eWinner = InGameUser.NPC;

        /// <summary>
        /// Clips cached in static fields and loaded from the asset bundle on first use.
        /// m_strSkillSpeechName remembers which file m_Audio_SkillSpeech holds, so a different
        /// skill's speech is loaded in its place.
        /// </summary>
        private static AudioClip m_Audio_Fever_FinalHit;
        private static AudioClip m_Audio_SkillSpeech;
        private static string m_strSkillSpeechName;

        public override void SetSound()
        {
        }

        //어떤 player가 KO를 당할 경우
        public override void SetKO(InGameUser isUser)
        {
            // A KO already in progress ends here, so a second KO report for the same round scores
            // nothing.
            var gameState = InGameSystem.Instance.GameState;
            if (gameState == InGameState.KO)
                return;

            // Fever KO가 아닐 경우 게임을 끝낸다.
            if(IsFeverKO(isUser, gameState ) && InGameSystem.Instance.m_InGameUI.isPvPBattleTimeOutCheck == false)
                return;

            // Past this point the round is over, and NextSetpRound reads false until a later
            // message sets it again. A fever KO returns above and leaves the state at KO_FEVER,
            // unless the PvP time-out check is set; in that case the round is still scored here.
            m_bNextSetpRound = false;

            // isUser is the side that was knocked out, so its animator receives the KO flags.
            Animator animator = ( isUser == InGameUser.Player )
                                    ? InGameSystem.Instance.PlayerCharacter.GetAnimator
                                    : InGameSystem.Instance.NPCCharacter.GetAnimator;

            //누가 졌는지 체크한다.
            if ( isUser == InGameUser.Player )
            {
                m_bFinish      = true;
                m_eWinner      = InGameUser.NPC;

                ++m_iNPCWinCount;
            }
            else
            {
                m_bFinish      = true;
                m_eWinner      = InGameUser.Player;

                ++m_iPlayerWinCount;
            }

            // Clears every blow, attack and down flag and the current skill's animation flag
            // before raising KO, so none of them is still requested once KO is set.
            animator.SetBool( "Blow_A", false );
            animator.SetBool( "Blow_B", false );
            animator.SetBool( "Blow_C", false );
            animator.SetBool( "Blow_Bottom_A", false );
            animator.SetBool( "Blow_Bottom_B", false );
            animator.SetBool( "Blow_Bottom_C", false );
            animator.SetBool( InGameSystem.Instance.SkillInfo.SkillAnimationID, false );

            animator.SetBool( "Attack", false );
            animator.SetBool( "Down", false );
            animator.SetBool( "KO", true );
            animator.SetBool("CheckKO", true); 

            // Counted here for KO rounds; Result adds a round only when it finds m_bFinish still
            // false.
            ++m_iBattleRound;

            // Both branches above set m_bFinish, so the slow-down to 0.2 speed and the final-hit
            // sound follow every KO scored here.
            if (m_bFinish == true)
            {
                animator.speed = 0.2f;

                if (null == m_Audio_Fever_FinalHit)
                {
                    InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("Fever_FinalHit.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_Audio_Fever_FinalHit);
                }

                AudioManager.Instance.PlayAudioClip(m_Audio_Fever_FinalHit);
            }
        }

        /// <summary>
        /// isUser is the side that was knocked out, so userCharacter and fever both belong to the
        /// opposite side. If that side is in fever mode, the state is not Skill and isAniBlowTag()
        /// returns false, it gets SetFeverKO, the game moves to KO_FEVER and the method returns
        /// true. In every other case the fever flags are cleared, the state becomes KO and the
        /// method returns false, so GameState has always changed before SetKO continues.
        /// </summary>
        private bool IsFeverKO (InGameUser isUser, InGameState GameState)
        {
            Character userCharacter = (isUser == InGameUser.Player) ? InGameSystem.Instance.NPCCharacter : InGameSystem.Instance.PlayerCharacter;
            bool fever = (isUser == InGameUser.Player) ? InGameSystem.Instance.FeverNPCMode : InGameSystem.Instance.FeverPlayerMode;

            if (true == fever)
            {
                if (GameState != InGameState.Skill && userCharacter.isAniBlowTag() == false)
                {
                    userCharacter.SetFeverKO = true;
                    InGameSystem.Instance.GameState = InGameState.KO_FEVER;
                    return true;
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
            // Ignored during a KO, a fever KO or another skill, so only one skill runs at a time
            // and none starts after a KO.
            var gameState = InGameSystem.Instance.GameState;
            if ( gameState == InGameState.KO ||
                 gameState == InGameState.KO_FEVER ||
                 gameState == InGameState.Skill )
                return;

            // Records the NPC as the skill user. While the state stays at Skill, PlayBlow reads
            // PlaySkilUser to make the NPC ignore blows.
            InGameSystem.Instance.GameState = InGameState.Skill;
            InGameSystem.Instance.PlaySkilUser = InGameUser.NPC;

            // Both sides' skill speeches are stopped so that only the NPC's new speech shows.
            InGameSystem.Instance.m_InGameUI.StopSkillSpeech(InGameUser.Player);
            InGameSystem.Instance.m_InGameUI.StopSkillSpeech(InGameUser.NPC);

            var dicSkillInfo = StaticData.Instance.GetSkillInfo;

            InGameSystem.Instance.NPCCharacter.SetBlowDisable();
            // In test mode the player animator plays the test skill id and SkillInfo is left
            // unchanged, so the code below works on whichever skill was last stored there.
            if (InGameSystem.Instance.m_bTestAnimation)
                InGameSystem.Instance.m_CharacterManager.AnimatorPlayer.SetBool(InGameSystem.Instance.m_strTestSkillID, true);
            else 
            {
                // Looks up the skill by iSkillID in the static skill table and starts its
                // animation on the NPC.
                InGameSystem.Instance.SkillInfo = dicSkillInfo[iSkillID];
                InGameSystem.Instance.NPCCharacter.GetAnimator.SetBool(InGameSystem.Instance.SkillInfo.SkillAnimationID, true);
            }

            iSkillInfo skillInfo = InGameSystem.Instance.SkillInfo;

            // buff and heal skills go through m_CommonNPCSkill with a speech and a voice clip.
            // Every other skill gets the skill background, the skill camera and a dimmed UI
            // background instead.
            if ((skillInfo.SkillAnimationID == "buff" || skillInfo.SkillAnimationID == "heal"))
            {
                InGameSystem.Instance.m_CommonNPCSkill.SetSkillData(skillInfo);
                InGameSystem.Instance.m_InGameUI.PlaySkillSpeech(skillInfo.SpeechKey, InGameUser.NPC);

                // The clip name is the skill's ID plus .ogg. The clip is reloaded only when a
                // different name is asked for, so using the same skill twice in a row loads it
                // once and plays it twice.
                string strSkillSpeechName = skillInfo.ID + ".ogg";
                if (null == m_Audio_SkillSpeech || m_strSkillSpeechName != strSkillSpeechName)
                {
                    InGameAudioManager.Instance.LoadAudioClipFromAssetBundle(strSkillSpeechName, INGAMEAUDIO_TYPE.EFFECT, out m_Audio_SkillSpeech);
                    m_strSkillSpeechName = strSkillSpeechName;
                }

                AudioManager.Instance.PlayAudioClip(m_Audio_SkillSpeech);
            }
            else 
            {
                InGameSystem.Instance.NPCCharacter.CharacterEffect.PlaySkillBackground( true );
                InGameSystem.Instance.m_CameraAnimation.CameraSkillPlay( InGameUser.NPC );
                InGameSystem.Instance.m_InGameUI.SetBackgroundSkill( false, 0.50f );
            }

            InGameSystem.Instance.m_InGameUI.PlayAtrrIndicate( InGameUser.NPC );
        }

        public override void PlayVictoryAnimation() 
        {
            // Only a round with a recorded winner plays the victory animation.
            if( false == m_bFinish )
                return;

            Animator animator = ( m_eWinner == InGameUser.Player ) ? InGameSystem.Instance.PlayerCharacter.GetAnimator
                                                                    : InGameSystem.Instance.NPCCharacter.GetAnimator;

            animator.SetBool("Victory" , true );
        }

        public override bool NextSetpRound
        {
            get{ return m_bNextSetpRound; }
        }

        /// <summary>
        /// Each branch first restores buffs and recovers attributes on the outgoing character. It
        /// then swaps in the character at index for the given side, updates InGameSystem's
        /// reference to it and plays its entrance. Finally it forces the opposite side into Down,
        /// unless that side's base-layer state already carries the Down tag.
        /// </summary>
        public override void ChangeCharacter( int index, InGameUser isUser )
        {
            if ( isUser == InGameUser.Player )
            {
                InGameSystem.Instance.PlayerCharacter.RestoreAllSkillBuffAttribute();
                InGameSystem.Instance.PlayerCharacter.AttrRecoveryCondition();

                InGameSystem.Instance.m_PlayerControl.ChangeCharacter( index );
                InGameSystem.Instance.PlayerCharacter = InGameSystem.Instance.m_CharacterManager.CharacterPlayer;

                InGameSystem.Instance.m_CharacterManager.PlayerSlot.PlaySizeDefaultCharacter();

                var PlayerCharacter = InGameSystem.Instance.m_CharacterManager.CharacterPlayer;
                var NPCCharacter    = InGameSystem.Instance.m_CharacterManager.CharacterNPC;

                InGameSystem.Instance.m_InGameUI.SetUIChangeCharacter( isUser, index );

                PlayerCharacter.AI_SetAnimatorInfo();
                PlayerCharacter.PlayChangeCharacterSomoke();
                PlayerCharacter.PlayAppearance();
                PlayerCharacter.AudioPlay(CharacterSoundState.ChangeAppearance);

                var stateInfo = NPCCharacter.GetAnimator.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.IsTag("Down") == false)
                {
                    NPCCharacter.GetAnimator.SetBool("Down", true);
                }
            }
            else
            {
                // Switching the NPC to its first slot while a skill or a KO is showing turns off
                // the skill background of whoever used the skill and restores the UI background.
                if (index == 0)
                {
                    if (InGameSystem.Instance.GameState == InGameState.Skill || InGameSystem.Instance.GameState == InGameState.KO)
                    {
                        var character = (InGameSystem.Instance.PlaySkilUser == InGameUser.Player) ? InGameSystem.Instance.PlayerCharacter
                                                                                                    : InGameSystem.Instance.NPCCharacter;

                        character.CharacterEffect.PlaySkillBackground(false);
                        InGameSystem.Instance.m_InGameUI.SetBackgroundSkill(true, 0.50f);
                    }
                }

                InGameSystem.Instance.NPCCharacter.RestoreAllSkillBuffAttribute();
                InGameSystem.Instance.NPCCharacter.AttrRecoveryCondition();

                InGameSystem.Instance.m_CharacterManager.ChangeNPCCharacter( index );
                InGameSystem.Instance.NPCCharacter = InGameSystem.Instance.m_CharacterManager.CharacterNPC;

                var PlayerCharacter = InGameSystem.Instance.m_CharacterManager.CharacterPlayer;
                var NPCCharacter    = InGameSystem.Instance.m_CharacterManager.CharacterNPC;

                InGameSystem.Instance.m_InGameUI.SetUIChangeCharacter( isUser, index );

                NPCCharacter.AI_SetAnimatorInfo();
                NPCCharacter.PlayChangeCharacterSomoke();
                NPCCharacter.PlayAppearance();
                NPCCharacter.AudioPlay(CharacterSoundState.ChangeAppearance);

                var stateInfo = PlayerCharacter.GetAnimator.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.IsTag("Down") == false)
                {
                    PlayerCharacter.GetAnimator.SetBool("Down", true);
                }
            }

            InGameSystem.Instance.m_InGameUI.SetInteractionCenterUI();
        }

        /// <summary>
        /// Binds InGameSystem's player and NPC references to the characters the manager currently
        /// holds before the UI and animator setup read them. It also clears m_bFinish, so the first
        /// round starts unscored.
        /// </summary>
        public override void SetUI()
        {
            InGameSystem.Instance.PlayerCharacter = InGameSystem.Instance.m_CharacterManager.CharacterPlayer;
            InGameSystem.Instance.NPCCharacter = InGameSystem.Instance.m_CharacterManager.CharacterNPC;

            InGameSystem.Instance.m_InGameUI.SetPlayerUI();
            InGameSystem.Instance.m_InGameUI.SetNPCUI();
            InGameSystem.Instance.m_InGameUI.SetNewPvPModeUIActive();

            InGameSystem.Instance.PlayerCharacter.AI_SetAnimatorInfo();
            InGameSystem.Instance.NPCCharacter.AI_SetAnimatorInfo();

            m_bFinish = false;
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

        /// <summary>
        /// Restores buffs on the current pair, then advances both sides to their next character,
        /// rebinds InGameSystem's references, rebuilds the UI and round display, and resets the KO
        /// time and IsKO. Setting m_bIntroPlayerAppearace first makes the next MSG_SPEECH play the
        /// NPC's appearance. GameState returns to Play and m_bFinish is cleared, so the new round
        /// can be scored.
        /// </summary>
        public override void Half_Resume()
        {
            m_bIntroPlayerAppearace = true;

            InGameSystem.Instance.PlayerCharacter.RestoreAllSkillBuffAttribute();
            InGameSystem.Instance.NPCCharacter.RestoreAllSkillBuffAttribute();

            InGameSystem.Instance.m_PlayerControl.NextCharacter();
            InGameSystem.Instance.m_CharacterManager.NextCharacter( InGameUser.NPC );

            InGameSystem.Instance.PlayerCharacter = InGameSystem.Instance.m_CharacterManager.CharacterPlayer;
            InGameSystem.Instance.NPCCharacter = InGameSystem.Instance.m_CharacterManager.CharacterNPC;

            InGameSystem.Instance.m_InGameUI.SetPlayerUI();
            InGameSystem.Instance.m_InGameUI.SetNPCUI();
            InGameSystem.Instance.m_InGameUI.SetNewPvPBattleRound();

            InGameSystem.Instance.PlayerCharacter.AI_SetAnimatorInfo();
            InGameSystem.Instance.NPCCharacter.AI_SetAnimatorInfo();
            InGameSystem.Instance.PlayerCharacter.PlayAppearance();
            InGameSystem.Instance.ReSetPvPBattleKOTime();
            // KO 초기화.
            InGameSystem.Instance.IsKO = false;

            m_bFinish = false;

			InGameSystem.Instance.GameState = InGameState.Play;
            InGameSystem.Instance.m_InGameUI.SetHPBarDefault();
        }

        public override void Half_Result()
        {
            // Ending a half is handled exactly like resuming after a round.
            Half_Resume();
            return;
        }

        /// <summary>
        /// The isPvPBattleKOTime check lets a round reach this point only once, and the flag is set
        /// straight after it. If no winner has been recorded yet, the NPC loses only when its HP is
        /// 0 or less; a round where both sides still have HP goes to the NPC.
        /// </summary>
        public override void Result()
        {
            if (InGameSystem.Instance.isPvPBattleKOTime == true)
                return;
            InGameSystem.Instance.SetPvPBattleKOTime = true;

            if (m_bFinish == false)
            {
                m_bFinish = true;
                m_iBattleRound += 1;

                if (InGameSystem.Instance.NPCCharacter.CurrentHP <= 0)
                {
                    m_eWinner = InGameUser.Player;
                    m_iPlayerWinCount += 1;
                }
                else
                {
                    m_eWinner = InGameUser.NPC;
                    m_iNPCWinCount += 1;
                }
            }

            // Another round follows while fewer than five rounds have been counted and neither
            // side has three wins. For example, at 2-1 after three rounds the match resumes. At
            // 3-1 after four rounds, or at any score after the fifth round, ResultNewPvPBattle
            // shows the match result.
            if (InGameSystem.Instance.InGameRule.BattleRoundCount < 5 && InGameSystem.Instance.InGameRule.PvPBattlePlayerWinCount < 3 && InGameSystem.Instance.InGameRule.PvPBattleNPCWinCount < 3) 
            {    
                Half_Resume();
            }
            else
                InGameSystem.Instance.m_InGameUI.ResultNewPvPBattle();
        }

        public override void SetNextStepRound()
        {
            m_bNextSetpRound = true;
        }

        /// <summary>
        /// Advances the appearance sequence each time a speech ends. Before MSG_READY, the first
        /// call hands over from the player's appearance to the NPC's and passes the NPC to
        /// NextCharacter; the next call plays the ready-go cue and allows the next step. After
        /// MSG_READY it plays the NPC appearance that Half_Resume set up, and then the next-round
        /// cue.
        /// </summary>
        public override void MSG_SPEECH()
        {
            if( false == m_bReady )
            {
                if( true == m_bIntroPlayerAppearace )
                {
                    InGameSystem.Instance.m_InGameUI.StopAppearanceSpeech( InGameUser.Player );
                    InGameSystem.Instance.NPCCharacter.PlayAppearance();

                    NextCharacter( InGameSystem.Instance.NPCCharacter );
                    m_bIntroPlayerAppearace = false;
                }
                else
                {
                    InGameSystem.Instance.m_InGameUI.StopAppearanceSpeech( InGameUser.NPC );
                    InGameSystem.Instance.m_InGameUI.PlayNewPvPReadyGo();
                    m_bNextSetpRound = true;
                }
            }
            else
            {
                if( true == m_bIntroPlayerAppearace )
                {
                    InGameSystem.Instance.m_InGameUI.StopAppearanceSpeech( InGameUser.Player );
                    InGameSystem.Instance.NPCCharacter.PlayAppearance();
                    m_bIntroPlayerAppearace = false;
                }
                else
                {
                    InGameSystem.Instance.m_InGameUI.PlayNewPvPNextRound();
                }
            }
        }

        /// <summary>
        /// Marks the match as started, which switches MSG_SPEECH to its between-round branch. It
        /// also stops the new-PvP round notice and starts the background music.
        /// </summary>
        public override void MSG_READY()
        {
            m_bReady = true;
            m_bNextSetpRound = true;

            InGameSystem.Instance.m_InGameUI.m_PanelMSG.Stop( MSG_Type.NOTICE_ROUND_NEW_PVPBATTLE, InGameUser.Player );

            InGameSystem.Instance.m_InGameUI.PlayBGM();
        }

        /// <summary>
        /// Starts the intro with the player's appearance; the flag makes the next MSG_SPEECH hand
        /// over to the NPC.
        /// </summary>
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

        /// <summary>
        /// Turns a hit on BlowCharacter into animator flags on UserAnimator. It skips hits during a
        /// skill or appearance animation, hits on the skill user while GameState is Skill, and,
        /// outside Skill, hits on a character with isCounterAttackCheck set. Every case except
        /// CounterAttackStun also needs OnBlow() to return true before any flag is set.
        /// </summary>
        public override void PlayBlow(Character BlowCharacter, AnimatorStateInfo StateInfo, Animator UserAnimator, HitPosition eHitPosition)
        {
            var gameState = InGameSystem.Instance.GameState;

            // 등장, 스킬 사용시 강타, 페럴 사용시 PvP모드 큐브 비활성화 강타일 때.
            if (StateInfo.IsTag("Skill") || StateInfo.IsTag("Appearance"))
                return;
            else if (gameState == InGameState.Skill)
            {
                if (InGameSystem.Instance.PlaySkilUser == BlowCharacter.IsUser)
                    return;
            }

            else if (BlowCharacter.isCounterAttackCheck == true)
                return;

            switch (eHitPosition)
            {
                case HitPosition.Upper:
                    {
                        if(BlowCharacter.OnBlow() == false)
                            return;

                        // Upper hits step through a chain: Blow_A goes to Blow_B and Blow_B goes
                        // to Blow_C. Any other state, Blow_C included, starts again at Blow_A.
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
                        // During a KO or a fever KO, a low hit plays the upper blow chain instead
                        // of knocking the character down.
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

                        // Outside a KO, a low hit knocks the character down with a voice line,
                        // unless it is already down or in a skill.
                        if (StateInfo.IsTag("Down") == false && StateInfo.IsTag("Skill") == false)
                        {
                            if (BlowCharacter.OnBlow() == false)
                                return;

                            BlowCharacter.AudioPlay(CharacterSoundState.DownVoice);

                            UserAnimator.SetBool("Down", true);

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
                        // A character at 0 HP or less is not stunned, and one already stunned or
                        // in a skill is left as it is.
                        if (BlowCharacter.CurrentHP <= 0)
                            break;

                        if (StateInfo.IsTag("Stun") == false && StateInfo.IsTag("Skill") == false)
                        {
                            UserAnimator.SetBool( "CAttackStun", true );
                            UserAnimator.SetBool( "CAttackStuning", true );

                            BlowCharacter.SetCounterAttackStun = true;
                            BlowCharacter.CharacterEffect.PlaySkillAttribute( ESKILL_ATTR_TYPE.eSkillAttrType_Sturn, null,0 );
                        }

                        break;
                    }
            }
        }

        public override void PlayAppearanceSpeech( InGameUser isUser )
        {
            if( InGameUser.Player == isUser )
                InGameSystem.Instance.m_InGameUI.PlayAppearanceSpeech( isUser );
            else
            {
                // UI 대사 출력 상의 오류로 인게임 조작상 문제는 없지만 2연속으로 출력될 경우 강제로 이전 대사를 출력을 중지 시키는 코드입니다.
                InGameSystem.Instance.m_InGameUI.StopAppearanceSpeech(InGameUser.Player );
                InGameSystem.Instance.m_InGameUI.PlayAppearanceSpeech( isUser );
            }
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

        /// <summary>
        /// Fever multipliers for attack, blow and defense, all fixed at 2.0 in this mode.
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
