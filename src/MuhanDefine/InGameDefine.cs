/*
 * Defines sound tables for skills and characters, a static catalogue of animator tags, UI
 * animation names, audio keys and battle tuning values, and small yes/no rule checks for battle
 * code. The two sound structs hold arrays of candidate clip names and pick one at random on each
 * property read, so two reads of the same property can return different clips. The InGameDefine
 * checks keep no state of their own. They read StartGameInfo.GameType and the GameMain selection
 * statics, so their answers change with the current game mode and stage selection.
 */
using UnityEngine;
using SytaLin;
using MuhanDefine;

namespace MuhanDefine
{
    /// <summary>
    /// Sound set for one skill: candidate voice and effect clip names, a volume for each, and an
    /// offset value. All of it is left to the caller to apply.
    /// </summary>
    public struct iSkillSound
    {
        public string[] strAtkVoice;
        public string[] strAtkEffect;
        public float offset;
        public float voiceVolume;
        public float effectVolume;
        /// <summary>
        /// Random.Range with int arguments excludes the upper bound, so any index from 0 to
        /// Length-1 can be drawn. An empty array draws index 0 and the read throws, and a null
        /// array throws as well. AtkEffect works the same way.
        /// </summary>
        public string AtkVoice { get { return strAtkVoice[Random.Range(0, strAtkVoice.Length)]; } }
        public string AtkEffect { get { return strAtkEffect[Random.Range(0, strAtkEffect.Length)]; } }

        /// <summary>
        /// Builds a multi-line dump in which each array starts on its own line with its names
        /// joined by " : ", followed by the volumes and the offset. With voices {a, b} the first
        /// part reads "SkillSound AtkVoice : a : b". Both arrays must be non-null or the foreach
        /// throws.
        /// </summary>
        public override string ToString()
        {
            string strResult = string.Empty;
            strResult += "\nSkillSound AtkVoice";
            foreach (var it in strAtkVoice)
            {
                strResult += " : " + it;
            }

            strResult += "\nSkillSound AtkEffect";
            foreach (var it in strAtkEffect)
            {
                strResult += " : " + it;
            }

            strResult += "\nvoiceVolume " + voiceVolume;
            strResult += "\neffectVolume " + effectVolume;
            strResult += "\noffset " + offset;
            return strResult;
        }
    }

    /// <summary>
    /// Per-character sound table keyed by charId. It holds a clip-name array and a volume for each
    /// event, plus a list of per-skill sound sets read through GetSkillSound.
    /// </summary>
    public struct iCharacterSound
    {
        public int charId;

        public string[] strHitVoice;
        public float hitVolume;
        public string[] strBehitVoice;
        public float beHitVolume;
        public string[] strDownEffect;
        public float downEffectVolume;
        public string[] strDeadVoice;
        public float deadVolume;
        public string[] strVictoryVoice;
        public float victoryVolume;

        //----- 캐릭터 출현시
        public string[] strAppearanceVoice;
        public float appearanceVoiceVolume;

        //----- 캐릭터 출현 팩트 시
        public string[] strAppearanceEffect;
        public float appearanceEffectVolume;

        public System.Collections.Generic.List<iSkillSound> listSkillSound;

        /// <summary>
        /// Each event property draws a random entry from its array in the same way as
        /// iSkillSound.AtkVoice, and it throws the same way on an empty or null array.
        /// </summary>
        public string hitVoice { get { return strHitVoice[Random.Range(0, strHitVoice.Length)]; } }
        public string beHitVoice { get { return strBehitVoice[Random.Range(0, strBehitVoice.Length)]; } }
        public string deadVoice { get { return strDeadVoice[Random.Range(0, strDeadVoice.Length)]; } }
        public string victoryVoice { get { return strVictoryVoice[Random.Range(0, strVictoryVoice.Length)]; } }
        public string appearanceVoice { get { return strAppearanceVoice[Random.Range(0, strAppearanceVoice.Length)]; } }
        public string appearanceEffect { get { return strAppearanceEffect[Random.Range(0, strAppearanceEffect.Length)]; } }
        public string DownEffect { get { return strDownEffect[Random.Range(0, strDownEffect.Length)]; } }

        /// <summary>
        /// Prints only the character id and each skill's dump; the per-event arrays are left out.
        /// listSkillSound must be assigned first, because a default struct leaves it null and the
        /// foreach would throw.
        /// </summary>
        public override string ToString()
        {
            string strResult = "CharacterSound";

            strResult += " CharID : " + charId.ToString();

            foreach (var skill in listSkillSound)
            {
                strResult += skill.ToString();
            }
            return strResult;
        }

        /// <summary>
        /// Returns the skill sound at iIndex, or null when the list is empty or iIndex is at or
        /// past Count. For Count 3, index 2 gives the third entry and index 3 gives null. The
        /// struct is returned by value, so changing the result does not change the list entry.
        /// </summary>
        public iSkillSound? GetSkillSound(int iIndex)
        {
            if (0 < listSkillSound.Count &&
                iIndex < listSkillSound.Count)
            {
                return listSkillSound[iIndex];
            }
            return null;
        }
    }
}

/// <summary>
/// Shared constants for battle animation, UI messages and audio, plus static checks that turn a
/// skill attribute or the current game mode into a yes/no answer.
/// </summary>
public class InGameDefine
{
    public const int DEFAULT_SKILL_LEVEL = 1;
    public const int MAX_SKILL_LEVEL = 7;
    /// <summary>
    /// IsBlow matches the six blow tags below against the current Animator state with
    /// AnimatorStateInfo.IsTag. Ani_TagCharacterSkill and Ani_TagSkill hold the same text, so
    /// either one matches the same states.
    /// </summary>
    public const string Ani_TagIdle = "Idle";
    public const string Ani_TagCharacterSkill = "Skill";

    public const string Ani_TagBlow_A = "Blow_A";
    public const string Ani_TagBlow_B = "Blow_B";
    public const string Ani_TagBlow_C = "Blow_C";
    public const string Ani_TagBlowBottom_A = "Blow_Bottom_A";
    public const string Ani_TagBlowBottom_B = "Blow_Bottom_B";
    public const string Ani_TagBlowBottom_C = "Blow_Bottom_C";

    public const string Ani_TagAttack = "Attack";
    public const string Ani_TagSkill = "Skill";
    public const string Ani_TagFever = "Fever";
    public const string Ani_TagDown = "Down";
    public const string Ani_TagDefense = "Defense";
    public const string Ani_TagGroggy = "Groggy";
    public const string Ani_TagAppearance = "Appearance";
    public const string Ani_TagKO = "KO";
    public const string Ani_TagCounterAttackStun = "Stun";

    public const string Ani_TagVictory = "Victory";

    /// <summary>
    /// Many of these strings equal an Ani_Tag value: Attack, Fever, Defense, Down, the six Blow
    /// strings, Victory, KO and Groggy. Changing one text does not change its twin.
    /// </summary>
    public const string Ani_BoolAttack = "Attack";
    public const string Ani_BoolFever = "Fever";
    public const string Ani_BoolDefense = "Defense";
    public const string Ani_BoolDown = "Down";
    public const string Ani_BoolBlow_Bottom_A = "Blow_Bottom_A";
    public const string Ani_BoolBlow_Bottom_B = "Blow_Bottom_B";
    public const string Ani_BoolBlow_Bottom_C = "Blow_Bottom_C";
    public const string Ani_BoolBlow_Upper_A = "Blow_A";
    public const string Ani_BoolBlow_Upper_B = "Blow_B";
    public const string Ani_BoolBlow_Upper_C = "Blow_C";
    public const string Ani_BoolVictory = "Victory";
    public const string Ani_BoolKO = "KO";
    public const string Ani_BoolFeverLast = "Fever_Last";
    public const string Ani_BoolSkill_Heal = "heal";
    public const string Ani_BoolSkill_Buff = "buff";
    public const string Ani_BoolGroggy = "Groggy";
    public const string Ani_BoolKOCheck = "CheckKO";
    public const string Ani_BoolInvincible = "Invincible";
    public const string Ani_BoolCounterStun = "CAttackStun";
    public const string Ani_BoolCounterStuning = "CAttackStuning";


    /// <summary>
    /// Ani_MsgCombo_1 and Ani_MsgCombo_10 differ from Ani_MsgCombo only by a trailing "0" or "00".
    /// </summary>
    public const string Ani_MsgKO = "IngameMsgKO";
    public const string Ani_MsgFinish = "IngameFinish";
    public const string Ani_MsgAppearance = "IngameMsgText";
    public const string Ani_MsgReadyGo = "IngameMsgReadyGo";
    public const string Ani_MsgPvPReadyGo = "IngameMsgReadyGoVS";
    public const string Ani_MsgNewPvPReadyGo = "IngameMsgReadyGoRank";
    
    public const string Ani_MsgCombo_1 = "IngameMsgCombo0";
    public const string Ani_MsgCombo_10 = "IngameMsgCombo00";
    public const string Ani_MsgCombo = "IngameMsgCombo";
    public const string Ani_MsgHitCritical = "IngameMsgHitCritical";
    public const string Ani_MsgSkill = "IngameMsgSkill";
    public const string Ani_MsgFever = "IngameMsgFever";
    public const string Ani_MsgNoticeRound = "IngameMsgRound";
    public const string Ani_MsgNoticeBoss = "IngameMsgBoss";
    public const string Ani_MsgSkillAttr = "IngameSkillMessage";
    public const string Ani_MsgDamage = "IngameMsgDamage";
    public const string Ani_MsgEnemyDamage = "IngameMsgDamageEnemy";
    public const string Ani_MsgDamageCritical = "IngameMsgDamageCritical";
    public const string Ani_MsgCounterAttack = "IngameMsgCounterattack";
    public const string Ani_MsgHPWarning = "IngameMsgHPWarning";         
    public const string Ani_MsgHPWarningDefault = "IngameMsgHPWarningDefault";
    public const string Ani_MsgRage = "IngameMsgRage";
    public const string Ani_MsgAttributeTypeSkillMiss = "IngameMsgMiss";

    public const string Ani_Stage = "IngameStage";
    public const string Ani_Intro = "Intro01";
    public const string Ani_StageIntro = "IngameStageIntro";
    
    public const string Ani_SkillEffectDefenseUp = "IngameEffectDefenseUp";

    public const string Ani_BtnAutoDefault = "BtnAutoDefault";
    public const string Ani_BtnAutoActive = "BtnAutoActive";

    public const string Ani_ChangePlayerDie = "IngamePlayerSubDie";

    public const string Ani_BtnSummonDefault = "BtnSummonDefault";
    public const string Ani_BtnSummonActive = "BtnSummonActive";
    public const string Ani_BtnSummonOutro = "BtnSummonOutro";


    public const string Ani_InteractionForcePlayer = "IngameStanceForcePlayer";
    public const string Ani_InteractionForceEnemy = "IngameStanceForceEnemy";
    public const string Ani_InteractionForceEqual = "IngameStanceForceEqual";
    public const string Ani_InteractionForceResistance = "IngameStanceForceResistance";

    public const string Ani_CharacterSizeUp = "IngameCharacterSizeUp";
    public const string Ani_CharacterSizeDown = "IngameCharacterSizeDown";

    public const string Ani_SkillIngameEffectHeartBreaker = "IngameEffectHeartBreaker";
    public const string Ani_SkillIngameEffectSkillLock = "IngameEffectSkillLock";

    public const string Ani_SkillEffectReady = "IngameEffectSkillReady";

    public const string AnimationIngameEffectFeverBarDefault = "IngameEffectFeverBarDefault";
    public const string AnimationIngameEffectFeverBar50 = "IngameEffectFeverBar50";
    public const string AnimationIngameEffectFeverBar75 = "IngameEffectFeverBar75";
    public const string AnimationIngameEffectFeverBar100 = "IngameEffectFeverBar100";

    public const string AnimationIngameHPDefault = "IngamePlayerDefault";
    public const string AnimationIngameHP10 = "IngamePlayerDefault10";
    public const string AnimationIngameHP20 = "IngamePlayerDefault20";
    public const string AnimationIngameHP0 = "IngamePlayerDie";

    public const string AnimationIngameHPDamage = "IngamePlayerDamage";

    public const string AnimationIngameStressApperance = "Appearance";
    public const string AnimationIngameStressBlowA = "BlowA";
    public const string AnimationIngameStressBlowB = "BlowB";
    public const string AnimationIngameStressKo = "Ko";

    /// <summary>
    /// Asset bundle names ending in .ab, kept apart from the .ogg sound keys that follow.
    /// </summary>
    public const string AudioAssetBundle_AppearanceEffect = "AppearanceEffect.ab";
    public const string AudioAssetBundle_AppearanceSpeech = "AppearanceSpeech.ab";
    public const string AudioAssetBundle_DieSpeech = "DieSpeech.ab";

    //sound key
    public const string Audio_BGMBattle = "BGM_Battle.ogg";
    public const string Audio_BGMResult = "BGM_Result.ogg";
    public const string Audio_BGM_Boss = "BGM_Boss.ogg";
    public const string Audio_BGM_StressTapa = "BGM_StressTapa.ogg";
    /// <summary>
    /// Holds the same clip name as Audio_BGM_StressTapa, so both keys play the same file.
    /// </summary>
    public const string Audio_BGM_NewPvPBattle = "BGM_StressTapa.ogg";
    
    public const string Audio_BossAlert = "UI_BossAlert.ogg";
    public const string Audio_UI_Critical = "UI_Critical.ogg";
    public const string Audio_UI_Skill = "UI_Skill.ogg";
    public const string Audio_UI_Skill_Motion = "UI_Skill_Motion.ogg";
    public const string Audio_Fever_In = "Fever_In.ogg";
    public const string Audio_FeverIn_Voice = "UI_Voice_Fever.ogg";
    public const string Audio_Fever_FinalHit = "Fever_FinalHit.ogg";

    public const string Audio_Ready = "IN_035.ogg";
    public const string Audio_GO = "IN_037.ogg";
    public const string Audio_KO = "IN_038.ogg";

    public const string Audio_Finish = "UI_Voice_GameOver.ogg";
    public const string Audio_Win = "UI_Voice_Win.ogg";
    public const string Audio_Lose = "UI_Voice_Lose.ogg";

    public const string Audio_Hit1 = "Hit1.ogg";
    public const string Audio_Hit2 = "Hit2.ogg";
    public const string Audio_Defense = "Defense.ogg";

    public const string Audio_PlayerCriticalBlow_1 = "PlayerCriticalBlow_1.ogg";
    public const string Audio_PlayerCriticalBlow_2 = "PlayerCriticalBlow_2.ogg";
    public const string Audio_PlayerCriticalBlow_3 = "PlayerCriticalBlow_3.ogg";

    public const string Audio_Swing = "Swing.ogg";

    /// <summary>
    /// Unlike the other audio keys, this one has no .ogg extension and ends in an underscore.
    /// </summary>
    public const string Audio_Appearance = "APP_";

    public const string Audio_Finish_Effect = "Finish_Effect.ogg";
    public const string Audio_UI_Button = "UI_Button.ogg";
    public const string Audio_Camera_Finish_KO = "UI_CameraAngleChange.ogg";

    public const string Audio_CoolTimeBackSkill = "UI_CoolTimeBackSkill.ogg";
    public const string Audio_BtnAutoBattleOn = "UI_AutoFight_On.ogg";
    public const string Audio_BtnAutoBattleOff = "UI_AutoFight_Off.ogg";

    public const string Audio_CoolTimeBackCharChange = "UI_CoolTimeBackParty.ogg";
    public const string Audio_BtnCharChange = "UI_TagChange.ogg";

    public const string Audio_Coin = "UI_CoinHit.ogg";

    public const string Audio_StressGlass1 = "Stress_GlassTapa1.ogg";
    public const string Audio_StressGlass2 = "Stress_GlassTapa2.ogg";
    public const string Audio_StressMetal1 = "Stress_MetalTapa1.ogg";
    public const string Audio_StressMetal2 = "Stress_MetalTapa2.ogg";
    public const string Audio_StressMetal3 = "Stress_MetalTapa3.ogg";
    public const string Audio_StressStone1 = "Stress_StoneTapa1.ogg";
    public const string Audio_StressStone2 = "Stress_StoneTapa2.ogg";

    public const string Audio_StressCar1 = "StressTapa_Car1.ogg";
    public const string Audio_StressCar2 = "StressTapa_Car2.ogg";
    public const string Audio_StressBurst = "StressTapa_CarBurst.ogg";




    //Texture
    private static string[] m_arrTextureElementalName = new string[]{
        "Fire",
        "Water",
		"Tree",
		"Light",
        "Dark"
    };

    /// <summary>
    /// Indexes the five-entry name array, so valid types are 0 to 4 in the order Fire, Water, Tree,
    /// Light, Dark. For example, 1 returns "Water", and any value outside 0 to 4 throws
    /// IndexOutOfRangeException. Reordering the array changes which name each type gets.
    /// </summary>
    public static string GetEleementalName(int iElementalType)
    {
        return m_arrTextureElementalName[iElementalType];
    }
    //PanelName
    public const string PanelIngameIntroName = "PanelIngameIntro";

    /// <summary>
    /// Battle tuning values. They are only declared here, and the code that reads them decides
    /// their units and how they are applied.
    /// </summary>
    public const float RealRandomttackPowerRate = 0.05f;
    public const float DefenseAttackPower = 0.2f;
    public const float FeverAttackPower = 0.4f;
    public const float FeverAttackValue = 0.03f;

    public const float FeverBlowValue = 0.04f;
    public const float FeverDefenseValue = 0.01f;
    public const float CameraFlashSecValue = 0.1f;
    public const float CameraStartAlphaValue = 0.75f;

    public const float BackgroundFadeInTime = 0.5f;
    public const float BackgroundFadeColorValue = 0.7f;

    public const float BackgroundBossFadeOutTime = 0.5f;
    public const float BackgroundBossFadeOutColorValue = 0.2f;
    public const float BackgroundBossFadeInTime = 2f;

    public const float FinishAnimationSpeed = 0.2f;

    public const int FeverLastCombo = 18;

    public const float BloodSuckingHealValue = 0.5f;

    public const float HPBarValue = 2000f;

    public const int PvPNpcHP = 10;

    public const int pVpNpcHpAdd = 5;

    public const int PvPBattleTimeAttack = 200;
    public const float PvPBattleKOTime = 15.0f;

    public const int MaxHPBar = 5;

    public const float BreakDownObjectStressTimeAttackSec = 30f;
    public const float BreakDownNPCStressTimeAttackSec = 30f;

    public const int DEFENSE_MIN = 1;
    public const int DEFENSE_MAX = 3;

    public const float FRIEND_CALL_TIME = 15.0f;

    public const int MAX_CHARACTER_GRADE = 6;

    public const float CHANGE_CHARACTER_COOLTIME = 30f;
    public const float RECOVERY_CHANGE_CHARACTER = 60f;

    public const float RECOVERY_CHANGE_VALUE = 0.003f;

    private sAntiHackInt m_iXORCriticalRatePower;

    /// <summary>
    /// Returns true when the current state carries any of the six blow tags. A state tagged
    /// "Blow_Bottom_B" gives true, and one tagged "Attack" gives false.
    /// </summary>
    static public bool IsBlow(AnimatorStateInfo animator)
    {
        if (animator.IsTag(Ani_TagBlow_A) ||
            animator.IsTag(Ani_TagBlow_B) ||
            animator.IsTag(Ani_TagBlow_C) ||
            animator.IsTag(Ani_TagBlowBottom_A) ||
            animator.IsTag(Ani_TagBlowBottom_B) ||
            animator.IsTag(Ani_TagBlowBottom_C))
        {
            return true;
        }

        return false;
    }

    private const bool m_IFACT1STAGE3 = true;

    /// <summary>
    /// The result depends on StartGameInfo.GameType read at call time. For the NPC side, only
    /// PvPBattle, RankingArena and InfinityPvEBattle give false. For any other side,
    /// BreakDownStressForObject, BreakDownStressForNPC and StoryMode also give false. So an NPC in
    /// StoryMode gets true, while the player in StoryMode gets false.
    /// </summary>
    static public bool IsShare(InGameUser isUser)
    {
        if (isUser == InGameUser.NPC)
        {
            if (StartGameInfo.GameType == EGAME_TYPE.eGameType_PvPBattle) return false;

            if (StartGameInfo.GameType == EGAME_TYPE.eGameType_RankingArena) return false;

            if (StartGameInfo.GameType == EGAME_TYPE.eGameType_InfinityPvEBattle) return false;
        }
        else
        {
            if (StartGameInfo.GameType == EGAME_TYPE.eGameType_InfinityPvEBattle) return false;

            if (StartGameInfo.GameType == EGAME_TYPE.eGameType_PvPBattle) return false;

            if (StartGameInfo.GameType == EGAME_TYPE.eGameType_RankingArena) return false;

            if (StartGameInfo.GameType == EGAME_TYPE.eGameType_BreakDownStressForObject) return false;

            if (StartGameInfo.GameType == EGAME_TYPE.eGameType_BreakDownStressForNPC) return false;

            if (StartGameInfo.GameType == EGAME_TYPE.eGameType_StoryMode) return false;
        }

        return true;
    }

    /// <summary>
    /// Mirrors IsShare with the sides swapped. A non-NPC side is refused only in PvPBattle,
    /// RankingArena and InfinityPvEBattle. The NPC side is also refused in the two BreakDownStress
    /// modes and StoryMode. An NPC in StoryMode gets false, and the player in StoryMode gets true.
    /// </summary>
    static public bool IsSplash(InGameUser isUser)
    {
        if (isUser != InGameUser.NPC)
        {
            if (StartGameInfo.GameType == EGAME_TYPE.eGameType_PvPBattle) return false;

            if (StartGameInfo.GameType == EGAME_TYPE.eGameType_RankingArena) return false;

            if (StartGameInfo.GameType == EGAME_TYPE.eGameType_InfinityPvEBattle) return false;

        }
        else
        {
            if (StartGameInfo.GameType == EGAME_TYPE.eGameType_InfinityPvEBattle) return false;

            if (StartGameInfo.GameType == EGAME_TYPE.eGameType_PvPBattle) return false;

            if (StartGameInfo.GameType == EGAME_TYPE.eGameType_RankingArena) return false;

            if (StartGameInfo.GameType == EGAME_TYPE.eGameType_BreakDownStressForObject) return false;

            if (StartGameInfo.GameType == EGAME_TYPE.eGameType_BreakDownStressForNPC) return false;

            if (StartGameInfo.GameType == EGAME_TYPE.eGameType_StoryMode)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Returns true for exactly nine attribute types and false for every other type, including
    /// None. IsDeBuffAddComponent returns false for these same nine, so a new keep-time debuff has
    /// to be added to both lists to stay consistent.
    /// </summary>
    static public bool IsKeepTimeDeBuff(ESKILL_ATTR_TYPE eAttributeType)
    {
        //디버프 적용 상태로 유지되는 시간이 패턴에 영향을 미친 경우
        //디버프 생성후 다시 충전되는 방식인 Component에서 복사해서 사용

        if (eAttributeType == ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackSpeed)         //무거운 몸
        {
            return true;
        }

        if (eAttributeType == ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackPower)        //노예의 낙인
        {
            return true;
        }

        if (eAttributeType == ESKILL_ATTR_TYPE.eSkillAttrType_Seal)        //잊혀진 물약
        {
            return true;
        }

        if (eAttributeType == ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetDefencePower)        //노예의 낙인
        {
            return true;
        }

        if (eAttributeType == ESKILL_ATTR_TYPE.eSkillAttrType_DotDamege)           //피의 시위
        {
            return true;
        }

        if (eAttributeType == ESKILL_ATTR_TYPE.eSkillAttrType_ExhaustionTargetCoolTime)        //페버전면봉쇄 스킬
        {
            return true;
        }

        if (eAttributeType == ESKILL_ATTR_TYPE.eSkillAttrType_Dispel)        //상성 반전
        {
            return true;
        }

        //역린 상태 이상일때 타임어택모드 20150626
        if (eAttributeType == ESKILL_ATTR_TYPE.eSkillAttrType_Explosion)
        {
            return true;
        }

        if (eAttributeType == ESKILL_ATTR_TYPE.eSkillAttrType_Sturn)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns false for the nine keep-time debuffs listed in IsKeepTimeDeBuff plus Freezing, and
    /// true for every other type. Freezing is the one type refused here that IsKeepTimeDeBuff does
    /// not accept.
    /// </summary>
    static public bool IsDeBuffAddComponent(ESKILL_ATTR_TYPE _AttributeType)
    {
        if (_AttributeType == ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackSpeed)         //무거운 몸
        {
            return false;
        }

        if (_AttributeType == ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackPower)        //노예의 낙인
        {
            return false;
        }

        if (_AttributeType == ESKILL_ATTR_TYPE.eSkillAttrType_Seal)        //잊혀진 물약
        {
            return false;
        }

        if (_AttributeType == ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetDefencePower)        //노예의 낙인
        {
            return false;
        }

        if (_AttributeType == ESKILL_ATTR_TYPE.eSkillAttrType_DotDamege)           //피의 시위
        {
            return false;
        }

        if (_AttributeType == ESKILL_ATTR_TYPE.eSkillAttrType_ExhaustionTargetCoolTime)        //페버전면봉쇄 스킬
        {
            return false;
        }

        if (_AttributeType == ESKILL_ATTR_TYPE.eSkillAttrType_Sturn)
        {
            return false;
        }

        if (_AttributeType == ESKILL_ATTR_TYPE.eSkillAttrType_Explosion)
        {
            return false;
        }

        if (_AttributeType == ESKILL_ATTR_TYPE.eSkillAttrType_Dispel)        //상성 반전
        {
            return false;
        }

        //speed로 하는 스턴도 해당 칸은 타이머 유지로 체크 필요하지만
        //Timer없이 바로 스탑이 풀려버림.

        if (_AttributeType == ESKILL_ATTR_TYPE.eSkillAttrType_Freezing)
        {
            return false;
        }

        return true;
    }


    /// <summary>
    /// Returns true for every attribute type except eSkillAttrType_None.
    /// </summary>
    static public bool IsAddComponentBaseSkill(ESKILL_ATTR_TYPE _AttributeType)
    {
        if (_AttributeType == ESKILL_ATTR_TYPE.eSkillAttrType_None)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Always returns false outside StoryMode, before any selection state is read.
    /// </summary>
    static public bool IsAct1Difficult0Stage3Below() // 1막 노말 3스테이지 이하 처리용
    {
        if (StartGameInfo.GameType != EGAME_TYPE.eGameType_StoryMode) return false;

        // The act number from GetGameAct is used directly as an index into m_selectDifficulty, so
        // it must lie within that array.
        int iGameAct = Define.Instance.GetGameAct(GameMain.m_selectAct);

        int sel = GameMain.m_selectDifficulty[iGameAct];

        // Act one on Normal with stage 3 gives true, and stage 4 gives false. Any other act or
        // difficulty gives false whatever the stage.
        if (iGameAct == (int)SytaLin.GAME_ACT.GA_ONE && sel == (int)SytaLin.EDIFFICULTY_TYPE.eDifficultyType_Normal && GameMain.m_selectstage <= 3)
        {
            return true;
        }

        return false;
    }

}
