/*
 * Mission condition kinds, numbered implicitly from 0 to 45, with 255 as the invalid marker. There
 * is no count member, and each value's number depends on its position, so a kind inserted anywhere
 * but after EvolveCharCnt shifts every later code.
 */
namespace SytaLin
{
	public enum EMISSION_CONDITION_TYPE: int
	{
		eMissionConditinoType_Invalid = 0xff,
		/// <summary>
		/// Implicit numbering starts here at 0; the invalid member above is explicitly 255 and does
		/// not affect it.
		/// </summary>
		eMissionConditionType_StageClearCnt = 0,
		eMissionConditionType_BossClearCnt,
		eMissionConditionType_TakeFriendCnt,
		eMissionConditionType_ActClearNPCCnt,
		eMissionConditionType_BreakDownStressPlayCnt,
		eMissionConditionType_BreakDownStressForNPCCnt,
		eMissionConditionType_BreakDownStressForObjectCnt,
		eMissionConditionType_PVPBattlePlayCnt,
		eMissionConditionType_PvPBattleRevengeCnt,
		eMissionConditionType_PvPBattleRevengeSuccessCnt,
		eMissionConditionType_PlayerLevelUp,
		eMissionConditionType_AcquireSpecificGradeCharCnt,
		/// <summary>
		/// Codes 12 to 17 follow EEQUIP_TYPE's slot order, so a slot value plus 12 gives the
		/// matching code; for example, Pants 3 becomes 15.
		/// </summary>
		eMissionConditionType_AcquireSpecificGradeWeaponCnt,
		eMissionConditionType_AcquireSpecificGradeJacketCnt,
		eMissionConditionType_AcquireSpecificGradeAccessoryCnt,
		eMissionConditionType_AcquireSpecificGradePantsCnt,
		eMissionConditionType_AcquireSpecificGradeVehicleCnt,
		eMissionConditionType_AcquireSpecificGradeNightSnackCnt,
		eMissionConditionType_GrowCharTryCnt,
		eMissionConditionType_GreatGrowCntCnt,
		eMissionConditionType_ExcellectGrowCharCnt,
		eMissionConditionType_ReinforceCharTryCnt,
		eMissionConditionType_ReinforceCharSuccessCnt,
		eMissionConditionType_UpgradeSkillTryCnt,
		eMissionConditionType_UpgradeSkillMasterCnt,
		eMissionConditionType_InviteFriendCnt,
		eMissionConditionType_SendSocialPointCnt,
		eMissionConditionType_RegistRecommendFriendCnt,
		eMissionConditionType_PaymentCnt,
		eMissionConditionType_FirstPayment,
		eMissionConditionType_PaymentAmount,
		eMissionConditionType_FailedStageClearCnt,
		eMissionConditionType_ExpandCharInventoryCnt,
		eMissionConditionType_ExpandEquipInventoryCnt,
		eMissionConditionType_ExpandRuneInventoryCnt,
		eMissionConditionType_ExpandSkillStoneInventoryCnt,
		eMissionConditionType_ScoutHiringCnt,
		eMissionConditionType_AwakenCharCnt,
		eMissionConditionType_ReinforceEquipTryCnt,
		eMissionConditionType_ReinforceEquipSuccessCnt,
		eMissionConditionType_AttachRuneCnt,
		eMissionConditionType_DismantleEquipCnt,
		eMissionConditionType_VIPLevel,
		eMissionConditionType_RankingArenaPlayCnt,
		eMissionConditionType_DeathMatchPlayCnt,
		/// <summary>
		/// Value 45, the highest code.
		/// </summary>
		eMissionConditionType_EvolveCharCnt,
	}
}
