namespace SytaLin
{
	using System.Collections.Generic;
	#if NETFX_CORE && UNITY_5_5_OR_NEWER && !UNITY_EDITOR
	#endif

    public class MuhanServer_RequestHandler : GarmeLia.Client.BaseRequestHandler
    {
					
		public MuhanServer_RequestHandler()
		{
		}


		public void AttachStoneItem(CAttachStoneItemRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CAttachStoneItemRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("AttachStoneItem", tjsonRequest);
		}
		public void AwakenChar(CAwakenCharRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CAwakenCharRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("AwakenChar", tjsonRequest);
		}
		public void ChangeNickName(CChangeNickNameRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CChangeNickNameRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("ChangeNickName", tjsonRequest);
		}
		public void ClickCrossPromotionBanner(NoneRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_NoneRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("ClickCrossPromotionBanner", tjsonRequest);
		}
		public void DetachStoneItem(CDetachStoneItemRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CDetachStoneItemRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("DetachStoneItem", tjsonRequest);
		}
		public void EndGameForBattleforRevenge(CEndGameForBattleforRevengeRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CEndGameForBattleforRevengeRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("EndGameForBattleforRevenge", tjsonRequest);
		}
		public void EndGameForDeathMatch(CEndGameForDeathMatchRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CEndGameForDeathMatchRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("EndGameForDeathMatch", tjsonRequest);
		}
		public void EndGameForSpecialMode(CEndGameForSpecialModeRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CEndGameForSpecialModeRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("EndGameForSpecialMode", tjsonRequest);
		}
		public void AcceptGameFriend(CAcceptGameFriendRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CAcceptGameFriendRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("AcceptGameFriend", tjsonRequest);
		}
		public void AttachEquipItem(CAttachEquipItemRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CAttachEquipItemRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("AttachEquipItem", tjsonRequest);
		}
		public void AttachRuneItem(CAttachRuneItemRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CAttachRuneItemRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("AttachRuneItem", tjsonRequest);
		}
		public void BoastToFriend(CBoastToFriendRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CBoastToFriendRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("BoastToFriend", tjsonRequest);
		}
		public void CheckUserType(CCheckUserTypeRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CCheckUserTypeRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("CheckUserType", tjsonRequest);
		}
		public void CheckValidContentsData(CCheckValidContentsDataRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CCheckValidContentsDataRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("CheckValidContentsData", tjsonRequest);
		}
		public void CombineEquipItem(CCombineEquipItemRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CCombineEquipItemRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("CombineEquipItem", tjsonRequest);
		}
		public void CombineRuneItem(CCombineRuneItemRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CCombineRuneItemRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("CombineRuneItem", tjsonRequest);
		}
		public void DeleteAcceptWaitingGameFriend(CDeleteAcceptWaitingGameFriendRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CDeleteAcceptWaitingGameFriendRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("DeleteAcceptWaitingGameFriend", tjsonRequest);
		}
		public void DeleteGameFriend(CDeleteGameFriendRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CDeleteGameFriendRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("DeleteGameFriend", tjsonRequest);
		}
		public void DetachEquipItem(CDetachEquipItemRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CDetachEquipItemRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("DetachEquipItem", tjsonRequest);
		}
		public void DetachRuneItem(CDetachRuneItemRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CDetachRuneItemRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("DetachRuneItem", tjsonRequest);
		}
		public void DismantleEquipItem(CDismantleEquipItemRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CDismantleEquipItemRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("DismantleEquipItem", tjsonRequest);
		}
		public void EndGameForBreakDownStress(CEndGameForBreakDownStressRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CEndGameForBreakDownStressRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("EndGameForBreakDownStress", tjsonRequest);
		}
		public void EndGameForStoryMode(CEndGameForStoryModeRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CEndGameForStoryModeRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("EndGameForStoryMode", tjsonRequest);
		}
		public void EvolveChar(CEvolveCharRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CEvolveCharRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("EvolveChar", tjsonRequest);
		}
		public void ExchangeAwakeMaterial(CExchangeAwakeMaterialRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CExchangeAwakeMaterialRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("ExchangeAwakeMaterial", tjsonRequest);
		}
		public void ExpandCharInventory(NoneRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_NoneRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("ExpandCharInventory", tjsonRequest);
		}
		public void ExpandEquipItemInventory(NoneRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_NoneRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("ExpandEquipItemInventory", tjsonRequest);
		}
		public void ExpandRuneItemInventory(NoneRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_NoneRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("ExpandRuneItemInventory", tjsonRequest);
		}
		public void ExpandSkillStoneItemInventory(NoneRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_NoneRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("ExpandSkillStoneItemInventory", tjsonRequest);
		}
		public void FindGameFriend(CFindGameFriendRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CFindGameFriendRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("FindGameFriend", tjsonRequest);
		}
		public void GeneratePurchaseTokenFromCashShop(CGeneratePurchaseTokenFromCashShopRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CGeneratePurchaseTokenFromCashShopRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("GeneratePurchaseTokenFromCashShop", tjsonRequest);
		}
		public void GrowChar(CGrowCharRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CGrowCharRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("GrowChar", tjsonRequest);
		}
		public void InviteFriend(CInviteFriendRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CInviteFriendRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("InviteFriend", tjsonRequest);
		}
		public void IsExistPlatformUser(CIsExistPlatformUserRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CIsExistPlatformUserRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("IsExistPlatformUser", tjsonRequest);
		}
		public void LoadFixedGachaCouponInfoForUser(CLoadFixedGachaCouponInfoForUserRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CLoadFixedGachaCouponInfoForUserRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("LoadFixedGachaCouponInfoForUser", tjsonRequest);
		}
		public void LoadFriendsInfo(NoneRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_NoneRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("LoadFriendsInfo", tjsonRequest);
		}
		public void Login(CLoginRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CLoginRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("Login", tjsonRequest);
		}
		public void MakeEquipItem(CMakeEquipItemRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CMakeEquipItemRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("MakeEquipItem", tjsonRequest);
		}
		public void MakeLegendChar(CMakeLegendCharRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CMakeLegendCharRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("MakeLegendChar", tjsonRequest);
		}
		public void NoticeCheck(CNoticeCheckRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CNoticeCheckRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("NoticeCheck", tjsonRequest);
		}
		public void ProgressTutorial(CProgressTutorialRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CProgressTutorialRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("ProgressTutorial", tjsonRequest);
		}
		public void PurchaseCharFromHirngShop(CPurchaseCharFromHiringShopRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CPurchaseCharFromHiringShopRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("PurchaseCharFromHirngShop", tjsonRequest);
		}
		public void PurchaseEquipItemFromEquipItemShop(CPurchaseEquipItemFromEquipItemShopRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CPurchaseEquipItemFromEquipItemShopRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("PurchaseEquipItemFromEquipItemShop", tjsonRequest);
		}
		public void PurchaseProductFromCashShop(CPurchaseProductFromCashShopRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CPurchaseProductFromCashShopRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("PurchaseProductFromCashShop", tjsonRequest);
		}
		public void PurchaseProductFromDeathMatchShop(CPurchaseProductFromDeathMatchShopRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CPurchaseProductFromDeathMatchShopRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("PurchaseProductFromDeathMatchShop", tjsonRequest);
		}
		public void PurchaseProductFromRankingArenaShop(CPurchaseProductFromRankingArenaShopRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CPurchaseProductFromRankingArenaShopRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("PurchaseProductFromRankingArenaShop", tjsonRequest);
		}
		public void PurchaseStaminaFromStaminaShop(CPurchaseStaminaFromStaminaShopRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CPurchaseStaminaFromStaminaShopRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("PurchaseStaminaFromStaminaShop", tjsonRequest);
		}
		public void ReceiveMail(CReceiveMailRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CReceiveMailRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("ReceiveMail", tjsonRequest);
		}
		public void RecommendFriendList(CRecommendFriendListRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CRecommendFriendListRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("RecommendFriendList", tjsonRequest);
		}
		public void RecvDailyVIPReward(NoneRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_NoneRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("RecvDailyVIPReward", tjsonRequest);
		}
		public void Registration(CRegistrationRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CRegistrationRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("Registration", tjsonRequest);
		}
		public void ReinforceChar(CReinforceCharRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CReinforceCharRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("ReinforceChar", tjsonRequest);
		}
		public void ReinforceEquipItem(CReinforceEquipItemRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CReinforceEquipItemRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("ReinforceEquipItem", tjsonRequest);
		}
		public void RequestGameFriend(CRequestGameFriendRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CRequestGameFriendRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("RequestGameFriend", tjsonRequest);
		}
		public void ResetDeathMatchInfo(NoneRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_NoneRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("ResetDeathMatchInfo", tjsonRequest);
		}
		public void RewardCPI(NoneRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_NoneRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("RewardCPI", tjsonRequest);
		}
		public void RewardMission(CRewardMissionRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CRewardMissionRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("RewardMission", tjsonRequest);
		}
		public void RewardReview(CRewardReviewRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CRewardReviewRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("RewardReview", tjsonRequest);
		}
		public void SelectFixedGachaCouponForUser(CSelectFixedGachaCouponForUserRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CSelectFixedGachaCouponForUserRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("SelectFixedGachaCouponForUser", tjsonRequest);
		}
		public void SellEquipItemToShop(CSellEquipItemToShopRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CSellEquipItemToShopRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("SellEquipItemToShop", tjsonRequest);
		}
		public void SellEquipMaterialToShop(CSellEquipMaterialToShopRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CSellEquipMaterialToShopRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("SellEquipMaterialToShop", tjsonRequest);
		}
		public void SellEquipNRuneItemToShop(CSellEquipNRuneItemToShopRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CSellEquipNRuneItemToShopRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("SellEquipNRuneItemToShop", tjsonRequest);
		}
		public void SellStoneItemToShop(CSellStoneItemToShopRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CSellStoneItemToShopRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("SellStoneItemToShop", tjsonRequest);
		}
		public void SendSocialPointToFriend(CSendSocialPointToFriendRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CSendSocialPointToFriendRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("SendSocialPointToFriend", tjsonRequest);
		}
		public void SendSocialPointToMe(NoneRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_NoneRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("SendSocialPointToMe", tjsonRequest);
		}
		public void StartGameForBattleforRevenge(CStartGameForBattleforRevengeRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CStartGameForBattleforRevengeRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("StartGameForBattleforRevenge", tjsonRequest);
		}
		public void StartGameForBreakDownStress(CStartGameForBreakDownStressRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CStartGameForBreakDownStressRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("StartGameForBreakDownStress", tjsonRequest);
		}
		public void StartGameForDeathMatch(NoneRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_NoneRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("StartGameForDeathMatch", tjsonRequest);
		}
		public void StartGameForSpecialMode(CStartGameForSpecialModeRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CStartGameForSpecialModeRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("StartGameForSpecialMode", tjsonRequest);
		}
		public void StartGameForStoryMode(CStartGameForStoryModeRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CStartGameForStoryModeRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("StartGameForStoryMode", tjsonRequest);
		}
		public void SyncContentsDataTime(NoneRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_NoneRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("SyncContentsDataTime", tjsonRequest);
		}
		public void TakeFriend(CTakeFriendRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CTakeFriendRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("TakeFriend", tjsonRequest);
		}
		public void UnRegistration(NoneRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_NoneRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("UnRegistration", tjsonRequest);
		}
		public void UpdatePartyInfo(CUpdatePartyInfoRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CUpdatePartyInfoRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("UpdatePartyInfo", tjsonRequest);
		}
		public void UpdatePvPBattleTeamInfo(CUpdatePvPBattleTeamInfoRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CUpdatePvPBattleTeamInfoRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("UpdatePvPBattleTeamInfo", tjsonRequest);
		}
		public void UpdateUserGameConfig(CUpdateUserGameConfigRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CUpdateUserGameConfigRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("UpdateUserGameConfig", tjsonRequest);
		}
		public void ViewCharListForVisitFriend(CViewCharListForVisitFriendRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CViewCharListForVisitFriendRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("ViewCharListForVisitFriend", tjsonRequest);
		}
		public void ViewMailBoxInfo(NoneRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_NoneRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("ViewMailBoxInfo", tjsonRequest);
		}
		public void ViewRankBreakDownStressInfo(NoneRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_NoneRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("ViewRankBreakDownStressInfo", tjsonRequest);
		}
		public void VisitFriend(CVisitFriendRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CVisitFriendRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("VisitFriend", tjsonRequest);
		}
		public void PurchaseGoldFromGoldShop(CPurchaseGoldFromGoldShopRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CPurchaseGoldFromGoldShopRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("PurchaseGoldFromGoldShop", tjsonRequest);
		}
		public void SellCharToShop(CSellCharToShopRequest reqeust)
		{
			var tjsonRequest = new Dictionary<string, object>();
			SytaLin.JsonConvert.Serialize_CSellCharToShopRequest(reqeust, ref tjsonRequest);
			this._AddReqeust("SellCharToShop", tjsonRequest);
		}
	}
}
