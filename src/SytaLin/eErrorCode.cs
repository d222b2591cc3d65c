/*
 * Defines the result codes as one enum with no explicit values, so each member's number is its
 * position counted from zero: the first member is 0, the next is 1, and the rest follow in written
 * order. Because the numbers come from order alone, inserting, removing or reordering a member
 * renumbers every member below it. That changes the meaning of any value already stored or
 * exchanged as an integer. The final member, eErrorCode_Count, is not a code; its value equals the
 * number of members above it.
 */
namespace SytaLin
{
    /// <summary>
    /// No underlying type is given, so it is int. Casting any int to this enum compiles, including
    /// out-of-range values, and yields an unnamed value; Enum.IsDefined or a comparison against
    /// eErrorCode_Count can screen such values.
    /// </summary>
    public enum eErrorCode
    {
        /// <summary>
        /// Holds 0, which is also default(eErrorCode), so an uninitialized field or a fresh array
        /// element reads as this member rather than as the success member.
        /// </summary>
        eErrorCode_Invalid,
        /// <summary>
        /// Holds 1, not 0, so a test for success must name this member; a test against zero matches
        /// eErrorCode_Invalid instead.
        /// </summary>
        eErrorCode_Common_Successed,
        /// <summary>
        /// Holds 2, the first of the members named as failures, which continue in written order up
        /// to 176.
        /// </summary>
        eErrorCode_Failed_Unknow,
        eErrorCode_Failed_HavePenalty,
        eErrorCode_Failed_HaveUnRegistrationPenalty,
        eErrorCode_Failed_NotExistsUser,
        eErrorCode_Failed_NotExistsOpponentUser,
        eErrorCode_Failed_LowClientVersion,
        eErrorCode_Failed_LowResourceVersion,
        eErrorCode_Failed_HighResourceVersion,
        eErrorCode_Failed_AlreayExistsNickName,
        eErrorCode_Failed_AlreayExistsUser,
        /// <summary>
        /// Worked index: eErrorCode_Failed_DBError is the thirteenth member, so its value is 12;
        /// adding any member above it would move it to 13.
        /// </summary>
        eErrorCode_Failed_DBError,
        eErrorCode_Failed_NotExistDBRecord,
        eErrorCode_Failed_RegistGameUserInfo,
        eErrorCode_Failed_NotEnoughStamina,
        eErrorCode_Failed_NotEnoughDiamond,
        eErrorCode_Failed_NotEnoughGold,
        eErrorCode_Failed_NotEnoughSocialPoint,
        eErrorCode_Failed_NotEmptyCharSlot,
        eErrorCode_Failed_NotEmptyEquipSlot,
        eErrorCode_Failed_NotExistPartyInfo,
        eErrorCode_Failed_CanNotReinforce,
        eErrorCode_Failed_NotEnoughItemCnt,
        eErrorCode_Failed_AlreadyHaveSuperItem,
        eErrorCode_Failed_Reinforce_PartyMemberCanNotUseMaterial,
        eErrorCode_Failed_Reinforce_HighSubCharGrade,
        eErrorCode_Failed_Reinforce_MaxReinforceLvl,
        eErrorCode_Failed_Reinforce_NotExistSubChar,
        eErrorCode_Failed_Party_ChangePartyIdx,
        eErrorCode_Failed_MismatchSessionCheck,
        eErrorCode_Failed_MismatchGameTokenCheck,
        eErrorCode_Failed_CombineChar_MismatchGrade,
        eErrorCode_Failed_CombineChar_NoMaxCharLevel,
        eErrorCode_Failed_CombineChar_NoMaxReinforceLevel,
        eErrorCode_Failed_CombineChar_ImpossibleMaxGrade,
        eErrorCode_Failed_CombineChar_ImpossiblePartyMember,
        eErrorCode_Failed_CombineChar_ImpossiblePvPBattleTeamMember,
        eErrorCode_Failed_RefreshResourceVersion,
        eErrorCode_Failed_MismatchRefreshKey,
        eErrorCode_Failed_CanNotSellPartyMember,
        eErrorCode_Failed_CanNotSellRankingArenaDefenceTeam,
        eErrorCode_Failed_ExistSameAttrTypeBuff,
        eErrorCode_Failed_CloseSpecialAct,
        eErrorCode_Failed_CanNotInviteFriend,
        eErrorCode_Failed_CanNotSendSocialPointToFriend,
        eErrorCode_Failed_CanNotTakeFriend,
        eErrorCode_Failed_CanNotFindRecommendFriend,
        eErrorCode_Failed_NotEnoughPvPBattleCnt,
        eErrorCode_Failed_NotExistPvPBattlePlayerInfo,
        eErrorCode_Failed_NotExistPvPBattleTeamInfo,
        eErrorCode_Failed_CanNotChargePvPBattlePoint,
        eErrorCode_Failed_NotExistMatchingPvPBattlePlayer,
        eErrorCode_Failed_LackUpdatePvPBattleTeamCnt,
        /// <summary>
        /// The four ForUser members at 54 to 57 are matched, in the same order, by the four
        /// ForOpponent members at 58 to 61. Each opponent value is therefore its user counterpart
        /// plus 4, and inserting a member inside either block breaks that offset.
        /// </summary>
        eErrorCode_Failed_CanNotPvPBattleByBattlingDefenderPenaltyForUser,
        eErrorCode_Failed_CanNotPvPBattleByBattlingAttackerPenaltyForUser,
        eErrorCode_Failed_CanNotPvPBattleByGrogyPenaltyForUser,
        eErrorCode_Failed_CanNotPvPBattleByLoginPenaltyForUser,
        eErrorCode_Failed_CanNotPvPBattleByBattlingDefenderPenaltyForOpponent,
        eErrorCode_Failed_CanNotPvPBattleByBattlingAttackerPenaltyForOpponent,
        eErrorCode_Failed_CanNotPvPBattleByGrogyPenaltyForOpponent,
        eErrorCode_Failed_CanNotPvPBattleByLoginPenaltyForOpponent,
        eErrorCode_Failed_CanNotPvPBattleWithOnlineUser,
        eErrorCode_Failed_LosePvPBattleByTimeOut,
        eErrorCode_Failed_CanNotHiringSecurityDueToExistSecurityChar,
        eErrorCode_Failed_Reinforce_PvPBattleTeamMemberCanNotUseMaterial,
        eErrorCode_Failed_ServerStateIsNotExecute,
        eErrorCode_Failed_CurSkillLvlIsMaxPossibleSkillLvl,
        eErrorCode_Failed_ExceedDailyMaxDeleteGameFriendCnt,
        eErrorCode_Failed_ExceedDailyMaxTakeFriendCnt,
        eErrorCode_Failed_ExceedDailyMaxInviteCnt,
        eErrorCode_Failed_ExceedDailyMaxSocialPointCnt,
        eErrorCode_Failed_ExceedMaxSocialPoint,
        eErrorCode_Failed_ExceedMaxStamina,
        eErrorCode_Failed_NotMaxStressPoint,
        eErrorCode_Failed_AlreadyMaxCharInvCnt,
        eErrorCode_Failed_NotRewardPvPBattleDefence,
        eErrorCode_Failed_NotExistGrogyPenaltyForPvPBattle,
        eErrorCode_Failed_CanNotRecvMissionRewards,
        eErrorCode_Failed_GrowChar_AlreadyMaxCharLvl,
        eErrorCode_Failed_UpgradeSkill_AlreadyMaxSkillLvl,
        eErrorCode_Failed_CanNotUpdatePvPBattleTeamDueToGrogyPenalty,
        eErrorCode_Failed_CanNotUpdatePvPBattleTeamDueToDefenderPenalty,
        eErrorCode_Failed_CanNotRevengePvPBattleDueToRewardGold,
        eErrorCode_Failed_PartyLeaderCanOnlybeChange,
        eErrorCode_Failed_Mismatch_ChangeServerStateSecretKey,
        eErrorCode_Failed_HigherFloorsOfMuhanBuildingCanNotEnter,
        eErrorCode_Failed_NotEnoughPenetrateBuildingPlayCnt,
        eErroCode_Failed_CanNotChargeMaxPenetrateBuildingPlayCnt,
        eErrorCode_Failed_AlreadyRewardForReview,
        eErrorCode_Failed_AlreadyRewardForCafe,
        eErrorCode_Failed_AlreadyReceivedMailorNotExistMail,
        eErrorCode_Failed_AlreadyDeletedFriendInfo,
        eErrorCode_Failed_ExceedMaxGameFriendCnt,
        eErrorCode_Failed_ExceedMaxGameFriendCntForFriend,
        /// <summary>
        /// These four ReBirthChar members, at 95 to 98, mirror the CombineChar members at 33, 34,
        /// 36 and 37 under a separate prefix, so each keeps its own number.
        /// </summary>
        eErrorCode_Failed_ReBirthChar_NoMaxCharLevel,
        eErrorCode_Failed_ReBirthChar_NoMaxReinforceLevel,
        eErrorCode_Failed_ReBirthChar_ImpossiblePartyMember,
        eErrorCode_Failed_ReBirthChar_ImpossiblePvPBattleTeamMember,
        eErrorCode_Failed_NewPvPBattle_NotExistNewPvPBattleInfoForUser,
        eErrorCode_Failed_NewPvPBattle_NotExistNewPvPBattleInfoForOpponent,
        eErrorCode_Failed_NewPvPBattle_NotExistWeeklyRewardInfo,
        eErrorCode_Failed_NewPvPBattle_AlreadyRecvWeeklyReward,
        /// <summary>
        /// Values 103 and 104 here, and 111 and 112 in the InfinityPvEBattle group below, give the
        /// weekly-update and not-run manager states separate numbers in each group.
        /// </summary>
        eErrorCode_Failed_NewPvPBattle_NewPvPBattleMgrState_WeeklyUpdate,
        eErrorCode_Failed_NewPvPBattle_NewPvPBattleMgrState_NotRun,
        eErrorCode_Failed_NewPvPBattle_NotEnoughNewPvPBattleTeamCnt,
        eErrorCode_Failed_NewPvPBattle_AlreadyMaxNewPvPBattleCnt,
        eErrorCode_Failed_PvPBattle_NotExistPvPBattleTeamLeader,
        eErrorCode_Failed_NewPvPBattle_NotExistNewPvPBattleTeamLeader,
        eErrorCode_Failed_InfinityPvEBattle_AlreadyRecvWeeklyReward,
        eErrorCode_Failed_InfinityPvEBattle_NotExistWeeklyReward,
        eErrorCode_Failed_InfinityPvEBattle_PvEBattleMgrState_WeeklyUpdate,
        eErrorCode_Failed_InfinityPvEBattle_PvEBattleMgrState_NotRun,
        eErrorCode_Failed_InfinityPvEBattle_NotExistPvEBattleInfoForUser,
        eErrorCode_Failed_InfinityPvEBattle_AlreadyMaxPvEBattleCnt,
        eErrorCode_Failed_FixedGachaCoupon_AlreadyExistGachaIdx,
        eErrorCode_Failed_NotExistPvPBattleUserInfoForOpponent,
        eErrorCode_Failed_Reinforce_HighGradeCharCanNotUseMaterial,
        eErrorCode_Failed_GrowChar_HighGradeCharCanNotUseMaterial,
        eErrorCode_Failed_SellCharToShop_CanNotSellHighGradeChar,
        eErrorCode_Failed_EquipItem_NotExistRuneIdx,
        eErrorCode_Failed_EquipItem_AlreadyAttachedRuneItem,
        eErrorCode_Failed_NotEmptyRuneSlot,
        eErrorCode_Failed_NotEnoughEquipMaterialCnt,
        eErrorCode_Failed_NotExistAttachedEquipItem,
        /// <summary>
        /// Distinct from eErrorCode_Failed_Reinforce_MaxReinforceLvl at 27 and from
        /// eErrorCode_Failed_CombineEquipItem_MaxReinforceLvl at 128; this member is 125, so three
        /// similar names carry three separate values.
        /// </summary>
        eErrorCode_Failed_ReinforceEquipItem_MaxReinforceLvl,
        eErrorCode_Failed_CombineEquipItem_CanNotCombine6EquipGrade,
        eErrorCode_Failed_CombineEquipItem_NotSameEquipGrade,
        eErrorCode_Failed_CombineEquipItem_MaxReinforceLvl,
        eErrorCode_Failed_AttachRuneItem_NotMatchEquipType,
        eErrorCode_Failed_AttachRuneItem_NotExistRuneIdx,
        eErrorCode_Failed_AttachRuneItem_AlreadyAttachedRuneItem,
        eErrorCode_Failed_DetachRuneItem_NotExistRuneIdx,
        eErrorCode_Failed_DismantleEquipItem_HighGradeCharCanNotUseMaterial,
        eErrorCode_Failed_CombineRuneItem_NotSameEquipType,
        eErrorCode_Failed_CombineRuneItem_NotSameRuneGrade,
        eErrorCode_Failed_MakeEquipItem_NotEnoughRecipeEquipItem,
        eErrorCode_Failed_ReinforceChar_CanNotUseSubChar,
        eErrorCode_Failed_MakeLegendChar_NotEnoughRecipeChar,
        eErrorCode_Failed_MakeLegendChar_NoMaxCharLevel,
        eErrorCode_Failed_MakeLegendChar_NoMaxReinforceLvl,
        eErrorCode_Failed_MakeLegendChar_NotEnoughSubCharCnt,
        eErrorCode_Failed_ReinforceEquipItem_CanNotReinforceVehicleEquipItem,
        eErrorCode_Failed_AlreadyMaxEquipInvCnt,
        eErrorCode_Failed_AlreadyMaxRuneInvCnt,
        eErrorCode_Failed_CloseFixedGachaCoupon,
        eErrorCode_Failed_InvalidContentsData,
        eErrorCode_Failed_AwakenChar_NotEnoughMaterialCnt,
        eErrorCode_Failed_AwakenChar_AlreadyAwakenChar,
        eErrorCode_Failed_EvolveChar_NotEnoughSubChar,
        eErrorCode_Failed_EvolveChar_CanNotEvolveMoreThan5Grade,
        eErrorCode_Failed_EvolveChar_MismatchCharGrade,
        eErrorCode_Failed_SkillEnchant_ElementalTypeDifferent,
        eErrorCode_Failed_SkillEnchant_NoHaveStoneSkill,
        eErrorCode_Failed_NotEmptySkillStoneSlot,
        eErrorCode_Failed_ExchangeAwakeMaterial_NotEnoughAwakeMaterialCnt,
        eErrorCode_Failed_InvalidSeed,
        eErrorCode_Failed_AlreadyRecvDailyVIPReward,
        eErrorCode_Failed_DeathMatch_CanNotChallengeBecauseTheEnd,
        eErrorCode_Failed_DeathMatch_NotEnoughResetCnt,
        eErrorCode_Failed_DeathMatch_NotEnoughDeathMatchPoint,
        eErrorCode_Failed_RankingArena_NotEnoughDailyPlayCnt,
        eErrorCode_Failed_RankingArena_NotEnoughDailyResetCnt,
        eErrorCode_Failed_RankingArena_NotEnoughArenaPoint,
        eErrorCode_Failed_RankingArena_StateIsNotRun,
        eErrorCode_Failed_RankingArena_ExistAttackerCoolTimePenalty,
        eErrorCode_Failed_RankingArena_NotExistAttackerCoolTimePenalty,
        eErrorCode_Failed_RankingArena_NotExistBattlingPenalty,
        eErrorCode_Failed_ExceedMaxBuffLvl,
        eErrorCode_Failed_RankingArenaDefenceTeamCharCanNotUseSubChar,
        eErrorCode_Failed_CashShop_RemainExpireMonthlyProductTime,
        eErrorCode_Failed_CashShop_RemainExpireWeeklyProductTime,
        eErrorCode_Failed_NotEnoughDailySpecialStageCnt,
        eErrorCode_Failed_NotEnoughDailyStaminaChargeCnt,
        eErrorCode_Failed_EvolveChar_NotMaxCharLevel,
        eErrorCode_Failed_EvolveChar_NotMaxReinforceLevel,
        /// <summary>
        /// Holds 176, the highest real code. A member added after it and before eErrorCode_Count
        /// takes 177 and raises eErrorCode_Count to 178, while every existing value stays the same.
        /// </summary>
        eErrorCode_Failed_InviteFriend_NotExistInviteFriend,

        /// <summary>
        /// Equals 177, the number of members above it, so every named code lies from 0 up to but
        /// not including this value, and the value can size an array indexed by code.
        /// </summary>
        eErrorCode_Count
    }
}
