/*
 * Runs the endless player-versus-NPC mode, where the player fights a stream of NPC opponents.
 * SetKO records who fell. An NPC KO advances the shared infinity round, and the 70th win ends the
 * run. Half_Result and Half_Resume then bring in the next opponent, every fifth and tenth round
 * showing a result screen and every tenth round loading a new NPC set. When the player is KO'd,
 * Result swaps in the player's next character if there is one, or otherwise shows the result. The
 * MSG_* callbacks use m_bReady, m_bIntroPlayerAppearace and m_eWinner to choose which speech and
 * start banner to play next.
 */
using UnityEngine;


using MuhanDefine;

namespace ModeSystem
{
    /// <summary>
    /// 무한 PVE용 K.O 결과 걸릴 경우 
    /// </summary>
    public class InfinityPvEBattleModeSystem : InGameRule
    {
        /// <summary>
        /// Static, so the last winner is shared by every instance and survives until the next KO
        /// overwrites it.
        /// </summary>
        private static InGameUser m_eWinner = InGameUser.NPC;

        /// <summary>
        /// Clips are static; the skill speech clip is reloaded whenever the skill's file differs
        /// from the one last loaded.
        /// </summary>
        private static AudioClip m_Audio_Fever_FinalHit;
        /// <summary>
        /// Cached together with m_strSkillSpeechName so that repeated casts of the same skill reuse
        /// the loaded clip.
        /// </summary>
        private static AudioClip m_Audio_SkillSpeech;
        private static string m_strSkillSpeechName;
        /// <summary>
        /// Reported through NextSetpRound. It is cleared on KO and set again by the ready, speech
        /// and next-round callbacks.
        /// </summary>
        private bool m_bNextSetpRound = true;

        private bool m_bFinish;
        private bool m_bReady;

        /// <summary>
        /// Set while an appearance sequence is running. MSG_SPEECH clears it once the NPC has been
        /// shown, and PlayTotalTutorialGudie checks it to hold back the tutorial.
        /// </summary>
        private bool m_bIntroPlayerAppearace;

        //승리카운트
        private int m_iPlayerWinCount;
        private int m_iNPCWinCount;

        //라운드 카운트
        private int m_iBattleRound;

        // 스킬 오디오
        public override void SetSound()
        {
        }

        //KO 승
        public override void SetKO(InGameUser isUser)
        {
            // A KO already in progress blocks further calls. KO_FEVER does not, because only the
            // plain KO state returns here.
            InGameState eGameState = InGameSystem.Instance.GameState;

            if( eGameState == InGameState.KO )
            {
                return;
            }
            // IsFeverKO also switches the game state to KO or KO_FEVER as a side effect. A fever
            // KO returns here, skipping the rest of the handling, unless the battle timeout check
            // is set.
            if (IsFeverKO(isUser, eGameState) && InGameSystem.Instance.m_InGameUI.isPvPBattleTimeOutCheck == false)
            {
                return;
            }

            // BGM을 멈춘다
            InGameSystem.Instance.m_InGameUI.StopBGM();

            // Blocks round advancement until SetNextStepRound or one of the message callbacks sets
            // the flag again.
            m_bNextSetpRound = false;

            // isUser is the side that was knocked out, so its animator receives the KO flags
            // below.
            Animator eKoUserAni = (isUser == InGameUser.Player ?
                                    InGameSystem.Instance.PlayerCharacter.GetAnimator :
                                    InGameSystem.Instance.NPCCharacter.GetAnimator);
            
            // 사용자가 플레이어 인지 NPC인지 확인
            if (isUser == InGameUser.Player)
            {
                // A player KO always finishes the run here. Result then decides whether a next
                // character can continue.
                m_bFinish = true;
                m_eWinner = InGameUser.NPC;
                m_iNPCWinCount++;
            }
            else
            {
                //무한 라운드 카운트를 올린다.
                InGameSystem.Instance.SetInfinityRound = InGameSystem.Instance.GetInfinityRound + 1;

                //무한 라운드 카운트가 70이면 
                int iRound = InGameSystem.Instance.GetInfinityRound;

                // For example, going from round 69 to 70 sets m_bFinish. Earlier rounds show the
                // plain KO UI instead.
                if (iRound >= 70 )
                {
                    m_bFinish = true;
                }
                else
                {
                    InGameSystem.Instance.m_InGameUI.KO();
                }

                m_eWinner = InGameUser.Player;
                m_iPlayerWinCount++;

                // iRound is the value after the increment, so this passes the round just cleared.
                // For example, moving from 9 to 10 passes 9.
                InGameSystem.Instance.m_InGameUI.GetInfinityPVEBattleSystem.checkUserDataValidation(iRound -1 );
            }
                
            // Clears every hit and attack flag, including the current skill's animation flag,
            // before raising KO. This stops a leftover hit state from competing with the KO state.
            eKoUserAni.SetBool("Blow_A", false);
            eKoUserAni.SetBool("Blow_B", false);
            eKoUserAni.SetBool("Blow_C", false);
            eKoUserAni.SetBool("Blow_Bottom_A", false);
            eKoUserAni.SetBool("Blow_Bottom_B", false);
            eKoUserAni.SetBool("Blow_Bottom_C", false);
            eKoUserAni.SetBool(InGameSystem.Instance.SkillInfo.SkillAnimationID, false);
            eKoUserAni.SetBool("Attack", false);
            eKoUserAni.SetBool("Down", false);
            eKoUserAni.SetBool("KO", true);
            eKoUserAni.SetBool("CheckKO", true);

            //라운드
            m_iBattleRound++;

            if (m_bFinish == true)
            {
                //캐릭터의 체력이 0이 되면 슬로우 모션
                eKoUserAni.speed = 0.2f;
                if (null == m_Audio_Fever_FinalHit)
                {
                    InGameAudioManager.Instance.LoadAudioClipFromAssetBundle("Fever_FinalHit.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_Audio_Fever_FinalHit);
                }

                AudioManager.Instance.PlayAudioClip(m_Audio_Fever_FinalHit);
            }
        }
        /// <summary> 피버 KO T/F 리턴 </summary>
        private bool IsFeverKO(InGameUser isUser, InGameState GameState)
        {
            // Both values come from the side opposite isUser, which is the one landing the KO. For
            // example, when the player falls, the NPC character and the NPC fever flag are
            // checked.
            Character KOCharacter = (isUser == InGameUser.Player ? InGameSystem.Instance.NPCCharacter : InGameSystem.Instance.PlayerCharacter);
            bool FeverCheckOn = (isUser == InGameUser.Player ? InGameSystem.Instance.FeverNPCMode : InGameSystem.Instance.FeverPlayerMode);

            // A fever KO needs the attacker to be in fever mode, the state not to be Skill, and
            // the attacker not to be in a blow animation. In any other case the fever animation
            // flag is cleared and a normal KO is used.
            if (FeverCheckOn == true && GameState != InGameState.Skill && KOCharacter.isAniBlowTag() == false)
            {
                KOCharacter.SetFeverKO = true;
                InGameSystem.Instance.GameState = InGameState.KO_FEVER;
                return true;
            }
            else
            {
                KOCharacter.SetFeverKO = false;
                KOCharacter.GetAnimator.SetBool("Fever", false);
                InGameSystem.Instance.GameState = InGameState.KO;
                return false;
            }
        }
        //보스 스킬 패턴
        public override void PlayBossPhaseSkill( int iSkillID )
        {
            // A skill cannot start during either KO state or while another skill is already
            // running.
            var gameState = InGameSystem.Instance.GameState;

            if (gameState == InGameState.KO ||
                gameState == InGameState.KO_FEVER ||
                gameState == InGameState.Skill)
            {
                return;
            }

            // Set before any other step, so a second call arriving during setup is rejected by the
            // guard above.
            InGameSystem.Instance.GameState = InGameState.Skill;
            InGameSystem.Instance.PlaySkilUser = InGameUser.NPC;

            //스폐셜 대사 출력중이면, 중단 시킨다 
            InGameSystem.Instance.m_InGameUI.StopSkillSpeech(InGameUser.Player);
            InGameSystem.Instance.m_InGameUI.StopSkillSpeech(InGameUser.NPC);

            //스킬데이터
            var iSkillInfoDictionary = StaticData.Instance.GetSkillInfo;
            // Disables incoming blows on the NPC while it casts.
            InGameSystem.Instance.NPCCharacter.SetBlowDisable();

            // The test path only animates the player's animator with the test skill ID. SkillInfo
            // is left unchanged, so the speech logic below uses whatever skill was set before.
            if (InGameSystem.Instance.m_bTestAnimation)
            {
                var animatorplayer = InGameSystem.Instance.m_CharacterManager.AnimatorPlayer;
                animatorplayer.SetBool(InGameSystem.Instance.m_strTestSkillID, true);
            }
            else
            {
                InGameSystem.Instance.SkillInfo = (iSkillInfoDictionary[iSkillID]);
                InGameSystem.Instance.NPCCharacter.GetAnimator.SetBool(InGameSystem.Instance.SkillInfo.SkillAnimationID, true);
            }

            //스폐셜 대사 설정하기 
            MuhanDefine.iSkillInfo iSkillInfo = InGameSystem.Instance.SkillInfo;

            // Buff and heal skills play a speech line and voice clip. Every other skill plays the
            // background, camera and screen effects instead.
            if (iSkillInfo.SkillAnimationID == "buff" ||
                iSkillInfo.SkillAnimationID == "heal")
            {


                InGameSystem.Instance.m_CommonNPCSkill.SetSkillData(iSkillInfo);
                InGameSystem.Instance.m_InGameUI.PlaySkillSpeech(iSkillInfo.SpeechKey, InGameUser.NPC);


                string strSkillSpeechName = iSkillInfo.ID + ".ogg";
                // Reloads only when no clip is cached or the skill ID changed. Casting the same
                // skill again skips the asset bundle load.
                if (null == m_Audio_SkillSpeech || m_strSkillSpeechName != strSkillSpeechName)
                {
                    InGameAudioManager.Instance.LoadAudioClipFromAssetBundle(strSkillSpeechName, INGAMEAUDIO_TYPE.EFFECT, out m_Audio_SkillSpeech);
                    m_strSkillSpeechName = strSkillSpeechName;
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
        //승리 동작
        public override void PlayVictoryAnimation()
        {
            // Nothing plays until the run is finished, so ordinary round KOs show no victory pose.
            if (false == m_bFinish)
            {
                return;
            }

            Animator eVictoryAnimator = m_eWinner == InGameUser.Player ? InGameSystem.Instance.PlayerCharacter.GetAnimator : InGameSystem.Instance.NPCCharacter.GetAnimator;
            eVictoryAnimator.SetBool("Victory", true);
        }

        //캐릭터 체인지
        public override void ChangeCharacter(int index, InGameUser isUser)
        {
            // Character swaps are driven by Result and NextCharacter in this mode, so this
            // override ignores the request.
            return;
        }
        //UI 재설정
        public override void SetUI()
        {
            // Pulls the current characters from the character manager before building the UI,
            // which reads them through InGameSystem.
            InGameSystem.Instance.PlayerCharacter = InGameSystem.Instance.m_CharacterManager.CharacterPlayer;
            InGameSystem.Instance.NPCCharacter = InGameSystem.Instance.m_CharacterManager.CharacterNPC;

            InGameSystem.Instance.m_InGameUI.SetPlayerUI();
            InGameSystem.Instance.m_InGameUI.SetNPCUI();

            InGameSystem.Instance.m_InGameUI.SetInfinityPvEModeUIActive();

            InGameSystem.Instance.PlayerCharacter.AI_SetAnimatorInfo();
            InGameSystem.Instance.NPCCharacter.AI_SetAnimatorInfo();

            // Starts each setup with the run unfinished, whatever state was left from before.
            m_bFinish = false;

            //라운드수 초기화
            InGameSystem.Instance.m_InGameUI.m_PanelInGame.SetRoundCount();

            InGameSystem.Instance.m_InGameUI.m_PanelInGame.SetPlayerCount();
        }
        //절반 처리 (Half)
        public override void Half_Resume()
        {
            // 라운드 정보를 보낸다
            int iGetInfinityRound = InGameSystem.Instance.GetInfinityRound;
            // The round value has already been incremented by SetKO. For example, round 20 gives
            // 0, round 15 gives 5, and round 13 gives 3.
            int iNextCNum = iGetInfinityRound % 10;

            // KO가 됐으니 캐릭터 기본 속성을 회복 ( 남은 디버프 정보 초기화 )
            InGameSystem.Instance.NPCCharacter.AttrRecoveryCondition();
            InGameSystem.Instance.NPCCharacter.RestoreAllSkillBuffAttribute();

            // 상대방 캐릭터 RAGE 이펙트 스탑
            InGameSystem.Instance.m_InGameUI.StopRage(InGameUser.NPC);

            // 다음 번호가 10의 배수인 경우는 다음 보스!! 연출 나가고 싸우기 모드

            if (iNextCNum == 0)
            {
                //10배수 
                InGameSystem.Instance.ClearInfinityRoundCountandPlayTime();

                // The tenth-round path loads a whole new NPC and returns early. It skips the NPC
                // UI refresh, the appearance and the validation call below, so
                // LoadInfinityNPCCharacter has to cover those steps.
                InGameSystem.Instance.LoadInfinityNPCCharacter();
                m_bFinish = false;

                return;
            }
            else if (iNextCNum == 5)
            {
                //중간보스 5 배수 

                // 캐릭터 색상 돌리기
                InGameSystem.Instance.ClearInfinityRoundCountandPlayTime();
                // The fifth-round path clears the stored round data, just like the tenth, but then
                // takes the same next-opponent step as an ordinary round.
                InGameSystem.Instance.m_CharacterManager.NextCharacter(InGameUser.NPC);
            }
            else
            {
                //캐릭터 색상 돌리기
                InGameSystem.Instance.m_CharacterManager.NextCharacter(InGameUser.NPC);
            }

            // NextCharacter changes the manager's NPC, so the InGameSystem reference must be
            // refreshed before the UI and AI read it.
            InGameSystem.Instance.NPCCharacter = InGameSystem.Instance.m_CharacterManager.CharacterNPC;

            InGameSystem.Instance.m_InGameUI.SetNPCUI();
            InGameSystem.Instance.NPCCharacter.AI_SetAnimatorInfo();
            InGameSystem.Instance.m_InGameUI.SetInteractionCenterUI();

            // A boss waits for MSG_NOTICE_BOSS_EVENT to appear and to set the Play state. Other
            // opponents appear and set Play here.
            if (InGameSystem.Instance.NPCCharacter.GetCharacterInfo.DirectingType == DirectingType.Boss)
            {
                InGameSystem.Instance.m_InGameUI.PlayNoticeBoss();
                InGameSystem.Instance.m_InGameUI.SetBackgroundBoss(true);
            }
            else
            {
                InGameSystem.Instance.NPCCharacter.PlayAppearance();
                InGameSystem.Instance.GameState = InGameState.Play;
            }

            InGameSystem.Instance.IsKO = false;
            m_bFinish = false;
            InGameSystem.Instance.m_InGameUI.SetHPBarDefault();
            // Unlike the call in SetKO, this passes the current round without subtracting one.
            InGameSystem.Instance.m_InGameUI.GetInfinityPVEBattleSystem.checkUserDataValidation(iGetInfinityRound);
        }

        public override void Half_Result()
        {
            // Saves the round number and play time before deciding whether to pause on a result
            // screen.
            int iGetInfinityRound = InGameSystem.Instance.GetInfinityRound;
            InGameSystem.Instance.m_InGameUI.SetInfinityBackgroundRound();

            //라운드수
            InGameSystem.Instance.m_InGameUI.m_PanelInGame.SetRoundCount();

            int iGetPlayTime = (int)InGameSystem.Instance.PlayTime;
            RoundInfo roundinfo = new RoundInfo(iGetInfinityRound, iGetPlayTime);
            InGameSystem.Instance.SetInfinityRoundCountandPlayTime(roundinfo);

            // For example, rounds 10 and 15 open the result screen, while round 7 goes straight on
            // to Half_Resume.
            int iNpcNumber = iGetInfinityRound % 10;
            //결과 화면 10N or 5N 번호
            if (iNpcNumber == 0 || iNpcNumber == 5)
            {
                // 10, 5 번호에 걸리면 결과화면 
                InGameSystem.Instance.m_InGameUI.ResultInfinityPvEBattle();
            }
            else
            {
                Half_Resume();
            }
        }

        //결과 화면 
        public override void Result()
        {
            // KO가 됐으니 캐릭터 기본 속성을 회복
            InGameSystem.Instance.PlayerCharacter.AttrRecoveryCondition();
            // Restores the player's base attributes first. Both the result and the continue paths
            // rely on this.
            InGameSystem.Instance.PlayerCharacter.RestoreAllSkillBuffAttribute();

            InGameSystem.Instance.m_InGameUI.StopRage(InGameUser.Player);

            // 이긴 사용자가 누구인지 확인 ( 결과 창 열어야 하니 )
            if (m_eWinner == InGameUser.Player)
            {
                // A player win reaching Result is the finished run after round 70. Its round and
                // time are recorded before the result screen opens.
                int iGetPlayTime = (int)InGameSystem.Instance.PlayTime;
                int iGetInfinityRound = InGameSystem.Instance.GetInfinityRound;
                RoundInfo roundinfo = new RoundInfo(iGetInfinityRound, iGetPlayTime);
                InGameSystem.Instance.SetInfinityRoundCountandPlayTime(roundinfo);
                InGameSystem.Instance.m_InGameUI.ResultInfinityPvEBattle();
            }
            else if (InGameSystem.Instance.m_CharacterManager.IsNextCharacter(InGameUser.Player))
            {
                // Marks an appearance sequence, so the next MSG_SPEECH brings the NPC back in.
                m_bIntroPlayerAppearace = true;

                //무한모드는 캐릭터 위치가 한쪽으로 고정되어 있음 (PlayerControl의 Next로 이동)
                InGameSystem.Instance.m_PlayerControl.NextCharacter();

                //캐릭터 소멸
                InGameSystem.Instance.NPCCharacter.SetActive(false);

                //캐릭터 리셋 - 리셋해주어야 파서스에서 입력 처리함.
                InGameSystem.Instance.NPCCharacter.SetActive(true);
                // Restarts the NPC after the toggle. The fixed local position puts it back at its
                // starting spot for the new match-up.
                InGameSystem.Instance.NPCCharacter.GetAnimator.StartPlayback();

                InGameSystem.Instance.NPCCharacter.transform.localPosition = new Vector3(0.0f, 0.0f, -20.0f);

                // PlayerControl.NextCharacter has changed the manager's player, so the
                // InGameSystem reference is refreshed before the player UI is rebuilt.
                InGameSystem.Instance.PlayerCharacter = InGameSystem.Instance.m_CharacterManager.CharacterPlayer;

                //캐릭체인지
                InGameSystem.Instance.PlayerCharacter.RestoreAllSkillBuffAttribute();
                InGameSystem.Instance.PlayerCharacter.AttrRecoveryCondition();

                InGameSystem.Instance.m_InGameUI.SetPlayerUI();
                InGameSystem.Instance.m_InGameUI.SetInteractionCenterUI();

                // 캐릭터 승리 카운트 표시
                InGameSystem.Instance.m_InGameUI.m_PanelInGame.SetPlayerCount();

                InGameSystem.Instance.PlayerCharacter.AI_SetAnimatorInfo();
                InGameSystem.Instance.PlayerCharacter.PlayAppearance();

                InGameSystem.Instance.IsKO = false;
                m_bFinish = false;
                // Play resumes straight away on this path. There is no ready banner.
                InGameSystem.Instance.GameState = InGameState.Play;
                InGameSystem.Instance.m_InGameUI.SetHPBarDefault();
            }
            else
            {
                // The player lost and has no character left, so the run ends on the result screen.
                InGameSystem.Instance.m_InGameUI.ResultInfinityPvEBattle();
            }
        }

        //다음라운드 대기
        public override void SetNextStepRound()
        {
            // Lets the round flow continue once the caller is ready for the next round.
            m_bNextSetpRound = true;
        }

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

        public override void MSG_SPEECH()
        {
            // Before the first READY, MSG_SPEECH alternates between two steps. With the intro flag
            // set, it shows the NPC after the player's speech and clears the flag. The next call
            // then plays the first ready-go banner.
            if (!m_bReady)
            {
                if(m_bIntroPlayerAppearace)
                {
                    InGameSystem.Instance.m_InGameUI.StopAppearanceSpeech(InGameUser.Player);
                    InGameSystem.Instance.NPCCharacter.PlayAppearance();

                    // Runs the base-class NextCharacter step for the NPC as part of the opening
                    // introduction.
                    NextCharacter(InGameSystem.Instance.NPCCharacter);

                    m_bIntroPlayerAppearace = false;
                }
                else
                {
                    InGameSystem.Instance.m_InGameUI.StopAppearanceSpeech(InGameUser.NPC);

                    //라운드 1 시작
                    InGameSystem.Instance.m_InGameUI.PlaydInfinityPveReadyGo();

                    m_bNextSetpRound = true;
                }
            }
            else if (m_bIntroPlayerAppearace)
            {
                InGameSystem.Instance.m_InGameUI.StopAppearanceSpeech(InGameUser.Player);
                InGameSystem.Instance.NPCCharacter.PlayAppearance();

                m_bIntroPlayerAppearace = false;
            }
            else if (m_eWinner == InGameUser.NPC)
            {
                InGameSystem.Instance.m_InGameUI.StopAppearanceSpeech(InGameUser.NPC);
                InGameSystem.Instance.m_InGameUI.PlaydInfinityPveReadyGo();
            }
            else
            {
                InGameSystem.Instance.m_InGameUI.StopAppearanceSpeech(InGameUser.NPC);
                InGameSystem.Instance.m_InGameUI.PlayNextRoundGo();
            } 
        }

        public override void MSG_READY()
        {
            // Sets the ready flag that sends later MSG_SPEECH calls into their after-ready
            // branches.
            m_bReady = true;
            m_bNextSetpRound = true;
            InGameSystem.Instance.m_InGameUI.m_PanelMSG.Stop(MSG_Type.NOTICE_ROUND_INFINITY_PVPBATTLE, InGameUser.Player);
            InGameSystem.Instance.m_InGameUI.PlayBGM();
        }

        public override void MSG_INTRO_EVENT()
        {
            InGameSystem.Instance.PlayerCharacter.PlayAppearance();
            InGameSystem.Instance.m_InGameUI.Intro();

            // Starts the opening sequence. The flag makes the next MSG_SPEECH call introduce the
            // NPC.
            m_bIntroPlayerAppearace = true;
        }

        public override void MSG_NOTICE_BOSS_EVENT()
        {
            InGameSystem.Instance.m_InGameUI.StopNoticeBoss();
            InGameSystem.Instance.m_InGameUI.SetBackgroundSkill(true, 2.0f);

            //보스를 출력
            InGameSystem.Instance.NPCCharacter.PlayAppearance();
            InGameSystem.Instance.NPCCharacter.CharacterEffect.PlayBossAura();

            // Play starts only after the boss's entrance. Half_Resume leaves the state unchanged
            // for bosses.
            InGameSystem.Instance.GameState = InGameState.Play;
        }


        public override void MSG_NEXTROUND_GO_EVENT()
        {
            //라운드 시작 메세지 후 MSG_READY호출
            m_bNextSetpRound = true;

            // The background music for boss rounds is left alone here.
            if (InGameSystem.Instance.NPCCharacter.GetCharacterInfo.DirectingType != DirectingType.Boss)
            {
                InGameSystem.Instance.m_InGameUI.PlayBGM();
            }

        }



        public override void PlayBlow(Character BlowCharacter, AnimatorStateInfo StateInfo, Animator UserAnimator,
                                      HitPosition eHitPosition)
        {
            var eGameState = InGameSystem.Instance.GameState;

            // Characters in skill or appearance animations ignore every hit.
            if (StateInfo.IsTag("Skill") || StateInfo.IsTag("Appearance"))
            {
                return;
            }

            switch (eHitPosition)
            {
                // Upper hits cycle through three reactions. A state tagged Blow_A leads to Blow_B,
                // Blow_B leads to Blow_C, and any other state, including Blow_C, starts again at
                // Blow_A.
                case HitPosition.Upper:
                    {
                        // OnBlow is checked before any flag is set. When it returns false the hit
                        // has no effect.
                        if (false == BlowCharacter.OnBlow())
                        {
                            return;
                        }

                        if (StateInfo.IsTag("Blow_A"))
                        {
                            UserAnimator.SetBool("Blow_B", true);
                        }
                        else if (StateInfo.IsTag("Blow_B"))
                        {
                            UserAnimator.SetBool("Blow_C", true);
                        }
                        else
                        {
                            UserAnimator.SetBool("Blow_A", true);
                        }
                    }
                    break;

                case HitPosition.Down:
                    {
                        // During a KO, low hits use the upper-hit chain instead of knocking the
                        // character down.
                        if (eGameState == InGameState.KO || eGameState == InGameState.KO_FEVER)
                        {
                            if (false == BlowCharacter.OnBlow())
                            {
                                return;
                            }

                            if (StateInfo.IsTag("Blow_A"))
                            {
                                UserAnimator.SetBool("Blow_B", true);
                            }
                            else if (StateInfo.IsTag("Blow_B"))
                            {
                                UserAnimator.SetBool("Blow_C", true);
                            }
                            else
                            {
                                UserAnimator.SetBool("Blow_A", true);
                            }
                            return;
                        }

                        // Otherwise a down hit plays the down voice and the down animation. A
                        // character that is already down or casting is not knocked down again.
                        if (false == StateInfo.IsTag("Down") &&
                            false == StateInfo.IsTag("Skill"))
                        {
                            if (false == BlowCharacter.OnBlow())
                            {
                                return;
                            }

                            BlowCharacter.AudioPlay(CharacterSoundState.DownVoice);
                            UserAnimator.SetBool("Down", true);
                        }
                    }
                    break;

                // Lower hits cycle through the bottom chain in the same way, from A to B to C and
                // back to A.
                case HitPosition.Lower:
                    {
                        if (false == BlowCharacter.OnBlow())
                        {
                            return;
                        }

                        if (StateInfo.IsTag("Blow_Bottom_A"))
                        {
                            UserAnimator.SetBool("Blow_Bottom_B", true);
                        }
                        else if (StateInfo.IsTag("Blow_Bottom_B"))
                        {
                            UserAnimator.SetBool("Blow_Bottom_C", true);
                        }
                        else
                        {
                            UserAnimator.SetBool("Blow_Bottom_A", true);
                        }
                    }
                    break;

                case HitPosition.CounterAttackStun:
                    {
                        // A character with no HP left cannot be stunned. This case never calls
                        // OnBlow.
                        if (BlowCharacter.CurrentHP <= 0)
                        {
                            return;
                        }

                        if (false == StateInfo.IsTag("Stun") && false == StateInfo.IsTag("Skill"))
                        {
                            UserAnimator.SetBool("CAttackStun", true);
                            UserAnimator.SetBool("CAttackStuning", true);
                            BlowCharacter.SetCounterAttackStun = true;
                            BlowCharacter.CharacterEffect.PlaySkillAttribute(SytaLin.ESKILL_ATTR_TYPE.eSkillAttrType_Sturn, null, 0);
                        }
                    }
                    break;
            }
        }

        //인트로 대사 (등장)
        public override void PlayAppearanceSpeech(InGameUser isUser)
        {
            if (isUser == InGameUser.Player)
            {
                InGameSystem.Instance.m_InGameUI.PlayAppearanceSpeech(isUser);
            }
            else
            {
                // The player's speech is stopped first so that the two appearance lines do not
                // overlap.
                InGameSystem.Instance.m_InGameUI.StopAppearanceSpeech(InGameUser.Player);
                InGameSystem.Instance.m_InGameUI.PlayAppearanceSpeech(isUser);
            }
        }


        public override float FeverAttackValueRate
        {
            // Fixed fever multipliers for this mode. They do not depend on the round or the
            // characters.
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
        // 승리카운트
        public override int PvPBattlePlayerWinCount
        {
            // Counts only the KOs handled in SetKO since this rule instance was created.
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
    }
}
