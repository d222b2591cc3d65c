/*
 * Routes a server notification, named by a command string and carried as a parsed JSON dictionary,
 * to the matching strongly typed callback. Response looks the command up in a static map from name
 * to index. The map is built on the first call and shared by all instances. The index selects a
 * switch case that creates that command's notify object, fills it through the JsonConvert
 * deserializer for its type, and passes it to the public delegate field for that command. Callers
 * subscribe by assigning those fields before responses arrive, and Response returns true only when
 * a delegate was actually invoked.
 */
namespace SytaLin
{
    using GarmeLia.Client;
    using System.Collections.Generic;

    /// <summary>
    /// Overrides Response from BaseNotifyHandler. The callback members below are public delegate
    /// fields, not events, so any code holding the instance can replace or clear a subscriber with
    /// plain assignment. Using += instead chains several handlers, which then run in subscription
    /// order on each matching response.
    /// </summary>
    public class MuhanServer_NotifyHandler : BaseNotifyHandler
    {
        /// <summary>
        /// Fields are declared in switch-index order: this field receives index 0, and each
        /// following field matches the next index, up to OnSellCharToShop at 81. Indices 0 to 7 are
        /// alphabetical, 8 to 79 form a second alphabetical run, and 80 and 81 are appended. A null
        /// field makes Response return false for its command, even though the notify has already
        /// been deserialized.
        /// </summary>
        public EventHandler_AttachStoneItem OnAttachStoneItem;
        public EventHandler_AwakenChar OnAwakenChar;
        public EventHandler_ChangeNickName OnChangeNickName;
        public EventHandler_ClickCrossPromotionBanner OnClickCrossPromotionBanner;
        public EventHandler_DetachStoneItem OnDetachStoneItem;
        public EventHandler_EndGameForBattleforRevenge OnEndGameForBattleforRevenge;
        public EventHandler_EndGameForDeathMatch OnEndGameForDeathMatch;
        public EventHandler_EndGameForSpecialMode OnEndGameForSpecialMode;
        /// <summary>
        /// Index 8 starts the second alphabetical run, which continues through OnVisitFriend at
        /// index 79.
        /// </summary>
        public EventHandler_AcceptGameFriend OnAcceptGameFriend;
        public EventHandler_AttachEquipItem OnAttachEquipItem;
        public EventHandler_AttachRuneItem OnAttachRuneItem;
        public EventHandler_BoastToFriend OnBoastToFriend;
        public EventHandler_CheckUserType OnCheckUserType;
        public EventHandler_CheckValidContentsData OnCheckValidContentsData;
        public EventHandler_CombineEquipItem OnCombineEquipItem;
        public EventHandler_CombineRuneItem OnCombineRuneItem;
        public EventHandler_DeleteAcceptWaitingGameFriend OnDeleteAcceptWaitingGameFriend;
        public EventHandler_DeleteGameFriend OnDeleteGameFriend;
        public EventHandler_DetachEquipItem OnDetachEquipItem;
        public EventHandler_DetachRuneItem OnDetachRuneItem;
        public EventHandler_DismantleEquipItem OnDismantleEquipItem;
        public EventHandler_EndGameForBreakDownStress OnEndGameForBreakDownStress;
        public EventHandler_EndGameForStoryMode OnEndGameForStoryMode;
        public EventHandler_EvolveChar OnEvolveChar;
        public EventHandler_ExchangeAwakeMaterial OnExchangeAwakeMaterial;
        public EventHandler_ExpandCharInventory OnExpandCharInventory;
        public EventHandler_ExpandEquipItemInventory OnExpandEquipItemInventory;
        public EventHandler_ExpandRuneItemInventory OnExpandRuneItemInventory;
        public EventHandler_ExpandSkillStoneItemInventory OnExpandSkillStoneItemInventory;
        public EventHandler_FindGameFriend OnFindGameFriend;
        public EventHandler_GeneratePurchaseTokenFromCashShop OnGeneratePurchaseTokenFromCashShop;
        public EventHandler_GrowChar OnGrowChar;
        public EventHandler_InviteFriend OnInviteFriend;
        public EventHandler_IsExistPlatformUser OnIsExistPlatformUser;
        public EventHandler_LoadFixedGachaCouponInfoForUser OnLoadFixedGachaCouponInfoForUser;
        public EventHandler_LoadFriendsInfo OnLoadFriendsInfo;
        public EventHandler_Login OnLogin;
        public EventHandler_MakeEquipItem OnMakeEquipItem;
        public EventHandler_MakeLegendChar OnMakeLegendChar;
        /// <summary>
        /// This handler receives a CNotifyCheckNotify rather than a type named after NoticeCheck.
        /// Any change to either name must keep the field, its delegate type and case 0x27 in step.
        /// </summary>
        public EventHandler_NoticeCheck OnNoticeCheck;
        public EventHandler_ProgressTutorial OnProgressTutorial;
        /// <summary>
        /// This field's name and its notify type CPurchaseCharFromHiringShopNotify are spelled
        /// differently. The string key "PurchaseCharFromHirngShop" must match the command text
        /// exactly, so renaming the field alone does not change which responses reach it.
        /// </summary>
        public EventHandler_PurchaseCharFromHirngShop OnPurchaseCharFromHirngShop;
        public EventHandler_PurchaseEquipItemFromEquipItemShop OnPurchaseEquipItemFromEquipItemShop;
        public EventHandler_PurchaseProductFromCashShop OnPurchaseProductFromCashShop;
        public EventHandler_PurchaseProductFromDeathMatchShop OnPurchaseProductFromDeathMatchShop;
        public EventHandler_PurchaseProductFromRankingArenaShop OnPurchaseProductFromRankingArenaShop;
        public EventHandler_PurchaseStaminaFromStaminaShop OnPurchaseStaminaFromStaminaShop;
        public EventHandler_ReceiveMail OnReceiveMail;
        public EventHandler_RecommendFriendList OnRecommendFriendList;
        public EventHandler_RecvDailyVIPReward OnRecvDailyVIPReward;
        public EventHandler_Registration OnRegistration;
        public EventHandler_ReinforceChar OnReinforceChar;
        public EventHandler_ReinforceEquipItem OnReinforceEquipItem;
        public EventHandler_RequestGameFriend OnRequestGameFriend;
        public EventHandler_ResetDeathMatchInfo OnResetDeathMatchInfo;
        public EventHandler_RewardCPI OnRewardCPI;
        public EventHandler_RewardMission OnRewardMission;
        public EventHandler_RewardReview OnRewardReview;
        public EventHandler_SelectFixedGachaCouponForUser OnSelectFixedGachaCouponForUser;
        public EventHandler_SellEquipItemToShop OnSellEquipItemToShop;
        public EventHandler_SellEquipMaterialToShop OnSellEquipMaterialToShop;
        public EventHandler_SellEquipNRuneItemToShop OnSellEquipNRuneItemToShop;
        public EventHandler_SellStoneItemToShop OnSellStoneItemToShop;
        public EventHandler_SendSocialPointToFriend OnSendSocialPointToFriend;
        public EventHandler_SendSocialPointToMe OnSendSocialPointToMe;
        public EventHandler_StartGameForBattleforRevenge OnStartGameForBattleforRevenge;
        public EventHandler_StartGameForBreakDownStress OnStartGameForBreakDownStress;
        public EventHandler_StartGameForDeathMatch OnStartGameForDeathMatch;
        public EventHandler_StartGameForSpecialMode OnStartGameForSpecialMode;
        public EventHandler_StartGameForStoryMode OnStartGameForStoryMode;
        public EventHandler_SyncContentsDataTime OnSyncContentsDataTime;
        public EventHandler_TakeFriend OnTakeFriend;
        public EventHandler_UnRegistration OnUnRegistration;
        public EventHandler_UpdatePartyInfo OnUpdatePartyInfo;
        public EventHandler_UpdatePvPBattleTeamInfo OnUpdatePvPBattleTeamInfo;
        public EventHandler_UpdateUserGameConfig OnUpdateUserGameConfig;
        public EventHandler_ViewCharListForVisitFriend OnViewCharListForVisitFriend;
        public EventHandler_ViewMailBoxInfo OnViewMailBoxInfo;
        public EventHandler_ViewRankBreakDownStressInfo OnViewRankBreakDownStressInfo;
        public EventHandler_VisitFriend OnVisitFriend;
        /// <summary>
        /// Takes index 80, appended after the alphabetical run, as does OnSellCharToShop at 81. A
        /// new command would take 82 and needs a field, a delegate type, a map entry and a case.
        /// </summary>
        public EventHandler_PurchaseGoldFromGoldShop OnPurchaseGoldFromGoldShop;
        public EventHandler_SellCharToShop OnSellCharToShop;
        /// <summary>
        /// Maps each command name to its switch index. It stays null until the first Response call
        /// with a non-null command builds it, and it is then reused by all instances because it is
        /// static. Lookups use the default string comparer, so a command matches only with exact,
        /// case-sensitive spelling.
        /// </summary>
        private static Dictionary<string, int> commandIndexMap;

        /// <summary>
        /// Gives true only after a delegate has run with the deserialized notify. A null command,
        /// an unknown name or an unassigned field gives false. Exceptions from a deserializer or a
        /// subscriber are not caught here and pass straight to the caller.
        /// </summary>
        public override bool Response(string command, Dictionary<string, object> json)
        {
            // A null command skips map building and lookup and falls to the final return false.
            // Testing for null first also keeps TryGetValue from throwing ArgumentNullException on
            // a null key.
            if (command != null)
            {
                // Receives the index from TryGetValue and is read only when that lookup succeeds.
                int num;
                // The map is built only when the static field is still null, so the cost of adding
                // the entries is paid on the first call that reaches here. Later calls go straight
                // to the lookup.
                if (commandIndexMap == null)
                {
                    Dictionary<string, int> dictionary = new Dictionary<string, int>(61);
                    // Keys must be unique, because Add throws ArgumentException on a duplicate.
                    // That would abort this first call before commandIndexMap is assigned, and
                    // every later call would then rebuild the map and throw again. The values must
                    // equal the case labels in the switch below.
                    dictionary.Add("AttachStoneItem", 0);
                    dictionary.Add("AwakenChar", 1);
                    dictionary.Add("ChangeNickName", 2);
                    dictionary.Add("ClickCrossPromotionBanner", 3);
                    dictionary.Add("DetachStoneItem", 4);
                    dictionary.Add("EndGameForBattleforRevenge", 5);
                    dictionary.Add("EndGameForDeathMatch", 6);
                    dictionary.Add("EndGameForSpecialMode", 7);
                    // Second alphabetical group begins here at 8, mirroring the field order.
                    dictionary.Add("AcceptGameFriend", 8);
                    dictionary.Add("AttachEquipItem", 9);
                    dictionary.Add("AttachRuneItem", 10);
                    dictionary.Add("BoastToFriend", 11);
                    dictionary.Add("CheckUserType", 12);
                    dictionary.Add("CheckValidContentsData", 13);
                    dictionary.Add("CombineEquipItem", 14);
                    dictionary.Add("CombineRuneItem", 15);
                    // Hex and decimal literals are mixed but the values stay consecutive: 0x10 is
                    // 16, directly after 15 on the line above.
                    dictionary.Add("DeleteAcceptWaitingGameFriend", 0x10);
                    dictionary.Add("DeleteGameFriend", 0x11);
                    dictionary.Add("DetachEquipItem", 0x12);
                    dictionary.Add("DetachRuneItem", 0x13);
                    // Decimal 20 equals 0x14, so it sits between 0x13 (19) and 0x15 (21).
                    dictionary.Add("DismantleEquipItem", 20);
                    dictionary.Add("EndGameForBreakDownStress", 0x15);
                    dictionary.Add("EndGameForStoryMode", 0x16);
                    dictionary.Add("EvolveChar", 0x17);
                    dictionary.Add("ExchangeAwakeMaterial", 0x18);
                    dictionary.Add("ExpandCharInventory", 0x19);
                    dictionary.Add("ExpandEquipItemInventory", 0x1a);
                    dictionary.Add("ExpandRuneItemInventory", 0x1b);
                    dictionary.Add("ExpandSkillStoneItemInventory", 0x1c);
                    dictionary.Add("FindGameFriend", 0x1d);
                    // Decimal 30 equals 0x1e, between 0x1d (29) and 0x1f (31); the other decimal
                    // literals in this list (40, 50, 60, 70, 80) fill gaps the same way.
                    dictionary.Add("GeneratePurchaseTokenFromCashShop", 30);
                    dictionary.Add("GrowChar", 0x1f);
                    dictionary.Add("InviteFriend", 0x20);
                    dictionary.Add("IsExistPlatformUser", 0x21);
                    dictionary.Add("LoadFixedGachaCouponInfoForUser", 0x22);
                    dictionary.Add("LoadFriendsInfo", 0x23);
                    // Example: Response("Login", json) finds 0x24, which is 36. It selects case
                    // 0x24, deserializes a CLoginNotify and passes it to OnLogin, then returns
                    // true if OnLogin is set.
                    dictionary.Add("Login", 0x24);
                    dictionary.Add("MakeEquipItem", 0x25);
                    dictionary.Add("MakeLegendChar", 0x26);
                    dictionary.Add("NoticeCheck", 0x27);
                    dictionary.Add("ProgressTutorial", 40);
                    dictionary.Add("PurchaseCharFromHirngShop", 0x29);
                    dictionary.Add("PurchaseEquipItemFromEquipItemShop", 0x2a);
                    dictionary.Add("PurchaseProductFromCashShop", 0x2b);
                    dictionary.Add("PurchaseProductFromDeathMatchShop", 0x2c);
                    dictionary.Add("PurchaseProductFromRankingArenaShop", 0x2d);
                    dictionary.Add("PurchaseStaminaFromStaminaShop", 0x2e);
                    dictionary.Add("ReceiveMail", 0x2f);
                    dictionary.Add("RecommendFriendList", 0x30);
                    dictionary.Add("RecvDailyVIPReward", 0x31);
                    dictionary.Add("Registration", 50);
                    dictionary.Add("ReinforceChar", 0x33);
                    dictionary.Add("ReinforceEquipItem", 0x34);
                    dictionary.Add("RequestGameFriend", 0x35);
                    dictionary.Add("ResetDeathMatchInfo", 0x36);
                    dictionary.Add("RewardCPI", 0x37);
                    dictionary.Add("RewardMission", 0x38);
                    dictionary.Add("RewardReview", 0x39);
                    dictionary.Add("SelectFixedGachaCouponForUser", 0x3a);
                    dictionary.Add("SellEquipItemToShop", 0x3b);
                    dictionary.Add("SellEquipMaterialToShop", 60);
                    dictionary.Add("SellEquipNRuneItemToShop", 0x3d);
                    dictionary.Add("SellStoneItemToShop", 0x3e);
                    dictionary.Add("SendSocialPointToFriend", 0x3f);
                    dictionary.Add("SendSocialPointToMe", 0x40);
                    dictionary.Add("StartGameForBattleforRevenge", 0x41);
                    dictionary.Add("StartGameForBreakDownStress", 0x42);
                    dictionary.Add("StartGameForDeathMatch", 0x43);
                    dictionary.Add("StartGameForSpecialMode", 0x44);
                    dictionary.Add("StartGameForStoryMode", 0x45);
                    dictionary.Add("SyncContentsDataTime", 70);
                    dictionary.Add("TakeFriend", 0x47);
                    dictionary.Add("UnRegistration", 0x48);
                    dictionary.Add("UpdatePartyInfo", 0x49);
                    dictionary.Add("UpdatePvPBattleTeamInfo", 0x4a);
                    dictionary.Add("UpdateUserGameConfig", 0x4b);
                    dictionary.Add("ViewCharListForVisitFriend", 0x4c);
                    dictionary.Add("ViewMailBoxInfo", 0x4d);
                    dictionary.Add("ViewRankBreakDownStressInfo", 0x4e);
                    dictionary.Add("VisitFriend", 0x4f);
                    // The last two entries, 80 and 81, fall outside the alphabetical order used by
                    // the entries above them.
                    dictionary.Add("PurchaseGoldFromGoldShop", 80);
                    dictionary.Add("SellCharToShop", 0x51);
                    // The static field is assigned only after the last Add succeeds, so the null
                    // test above keeps triggering a rebuild until a complete map exists.
                    commandIndexMap = dictionary;
                }
                // An unknown name leaves num unused and falls through to return false, without
                // creating or deserializing any notify.
                if (commandIndexMap.TryGetValue(command, out num))
                {
                    // Each case follows one pattern. It creates the notify type for that command,
                    // fills it from json through its type-specific deserializer, and then invokes
                    // the delegate field. When the field is null, the case returns false. A case
                    // that invoked its delegate breaks to the shared return true.
                    switch (num)
                    {
                        // Index 0 comes from "AttachStoneItem" and routes a CAttachStoneItemNotify
                        // to OnAttachStoneItem.
                        case 0:
                        {
                            // The notify is passed by ref, so the deserializer may fill this
                            // instance or replace it. The handler receives whatever obj2 holds
                            // after that call.
                            CAttachStoneItemNotify obj2 = new CAttachStoneItemNotify();
                            // Deserialization runs before the null check below, so when no
                            // subscriber is set, the filled object is discarded and the work is
                            // lost.
                            JsonConvert.Deserialize_CAttachStoneItemNotify(ref obj2, json);
                            // Invoking a null delegate would throw NullReferenceException. This
                            // check turns a missing subscriber into a false result instead.
                            if (this.OnAttachStoneItem != null)
                            {
                                // If several handlers were combined with +=, each runs in turn. An
                                // exception from one stops the rest and propagates out of
                                // Response.
                                this.OnAttachStoneItem(obj2);
                            }
                            else
                            {
                                return false;
                            }
                            // break leads to the shared return true after the switch.
                            break;
                        }
                        // Index 1 comes from "AwakenChar" and routes CAwakenCharNotify to
                        // OnAwakenChar.
                        case 1:
                        {
                            CAwakenCharNotify obj3 = new CAwakenCharNotify();
                            JsonConvert.Deserialize_CAwakenCharNotify(ref obj3, json);
                            if (this.OnAwakenChar != null)
                            {
                                this.OnAwakenChar(obj3);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // Index 2 comes from "ChangeNickName" and routes CChangeNickNameNotify to
                        // OnChangeNickName.
                        case 2:
                        {
                            CChangeNickNameNotify obj4 = new CChangeNickNameNotify();
                            JsonConvert.Deserialize_CChangeNickNameNotify(ref obj4, json);
                            if (this.OnChangeNickName != null)
                            {
                                this.OnChangeNickName(obj4);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // Index 3 comes from "ClickCrossPromotionBanner". It is one of four
                        // commands, with 13, 40 and 72, whose payload is the shared NoneNotify
                        // type, read through Deserialize_NoneNotify.
                        case 3:
                        {
                            NoneNotify obj5 = new NoneNotify();
                            JsonConvert.Deserialize_NoneNotify(ref obj5, json);
                            if (this.OnClickCrossPromotionBanner != null)
                            {
                                this.OnClickCrossPromotionBanner(obj5);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // Index 4 comes from "DetachStoneItem", the counterpart by name of index
                        // 0. It routes CDetachStoneItemNotify to OnDetachStoneItem.
                        case 4:
                        {
                            CDetachStoneItemNotify obj6 = new CDetachStoneItemNotify();
                            JsonConvert.Deserialize_CDetachStoneItemNotify(ref obj6, json);
                            if (this.OnDetachStoneItem != null)
                            {
                                this.OnDetachStoneItem(obj6);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // Index 5 comes from "EndGameForBattleforRevenge". The matching start
                        // command by name is index 65 (0x41).
                        case 5:
                        {
                            CEndGameForBattleforRevengeNotify obj7 = new CEndGameForBattleforRevengeNotify();
                            JsonConvert.Deserialize_CEndGameForBattleforRevengeNotify(ref obj7, json);
                            if (this.OnEndGameForBattleforRevenge != null)
                            {
                                this.OnEndGameForBattleforRevenge(obj7);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // Index 6 comes from "EndGameForDeathMatch". The start command by name is
                        // index 67 (0x43).
                        case 6:
                        {
                            CEndGameForDeathMatchNotify obj8 = new CEndGameForDeathMatchNotify();
                            JsonConvert.Deserialize_CEndGameForDeathMatchNotify(ref obj8, json);
                            if (this.OnEndGameForDeathMatch != null)
                            {
                                this.OnEndGameForDeathMatch(obj8);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // Index 7 comes from "EndGameForSpecialMode", the last entry of the first
                        // alphabetical group. The start command by name is index 68 (0x44).
                        case 7:
                        {
                            CEndGameForSpecialModeNotify obj9 = new CEndGameForSpecialModeNotify();
                            JsonConvert.Deserialize_CEndGameForSpecialModeNotify(ref obj9, json);
                            if (this.OnEndGameForSpecialMode != null)
                            {
                                this.OnEndGameForSpecialMode(obj9);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // Index 8 comes from "AcceptGameFriend" and routes CAcceptGameFriendNotify
                        // to OnAcceptGameFriend.
                        case 8:
                        {
                            CAcceptGameFriendNotify obj10 = new CAcceptGameFriendNotify();
                            JsonConvert.Deserialize_CAcceptGameFriendNotify(ref obj10, json);
                            if (this.OnAcceptGameFriend != null)
                            {
                                this.OnAcceptGameFriend(obj10);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // Index 9 comes from "AttachEquipItem". Its detach counterpart by name is
                        // index 18 (0x12).
                        case 9:
                        {
                            CAttachEquipItemNotify obj11 = new CAttachEquipItemNotify();
                            JsonConvert.Deserialize_CAttachEquipItemNotify(ref obj11, json);
                            if (this.OnAttachEquipItem != null)
                            {
                                this.OnAttachEquipItem(obj11);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // Index 10 comes from "AttachRuneItem". Its detach counterpart by name is
                        // index 19 (0x13).
                        case 10:
                        {
                            CAttachRuneItemNotify obj12 = new CAttachRuneItemNotify();
                            JsonConvert.Deserialize_CAttachRuneItemNotify(ref obj12, json);
                            if (this.OnAttachRuneItem != null)
                            {
                                this.OnAttachRuneItem(obj12);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // Index 11 comes from "BoastToFriend" and routes CBoastToFriendNotify to
                        // OnBoastToFriend.
                        case 11:
                        {
                            CBoastToFriendNotify obj13 = new CBoastToFriendNotify();
                            JsonConvert.Deserialize_CBoastToFriendNotify(ref obj13, json);
                            if (this.OnBoastToFriend != null)
                            {
                                this.OnBoastToFriend(obj13);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // Index 12 comes from "CheckUserType" and routes CCheckUserTypeNotify to
                        // OnCheckUserType.
                        case 12:
                        {
                            CCheckUserTypeNotify obj14 = new CCheckUserTypeNotify();
                            JsonConvert.Deserialize_CCheckUserTypeNotify(ref obj14, json);
                            if (this.OnCheckUserType != null)
                            {
                                this.OnCheckUserType(obj14);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // Index 13 comes from "CheckValidContentsData" and carries a NoneNotify,
                        // like indices 3, 40 and 72.
                        case 13:
                        {
                            NoneNotify obj15 = new NoneNotify();
                            JsonConvert.Deserialize_NoneNotify(ref obj15, json);
                            if (this.OnCheckValidContentsData != null)
                            {
                                this.OnCheckValidContentsData(obj15);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // Index 14 comes from "CombineEquipItem" and routes
                        // CCombineEquipItemNotify to OnCombineEquipItem.
                        case 14:
                        {
                            CCombineEquipItemNotify obj16 = new CCombineEquipItemNotify();
                            JsonConvert.Deserialize_CCombineEquipItemNotify(ref obj16, json);
                            if (this.OnCombineEquipItem != null)
                            {
                                this.OnCombineEquipItem(obj16);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // Index 15 comes from "CombineRuneItem", the last case written with a
                        // decimal label before the hex run starting at 0x10.
                        case 15:
                        {
                            CCombineRuneItemNotify obj17 = new CCombineRuneItemNotify();
                            JsonConvert.Deserialize_CCombineRuneItemNotify(ref obj17, json);
                            if (this.OnCombineRuneItem != null)
                            {
                                this.OnCombineRuneItem(obj17);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x10 is 16 and comes from "DeleteAcceptWaitingGameFriend". It routes
                        // CDeleteAcceptWaitingGameFriendNotify to the matching field.
                        case 0x10:
                        {
                            CDeleteAcceptWaitingGameFriendNotify obj18 = new CDeleteAcceptWaitingGameFriendNotify();
                            JsonConvert.Deserialize_CDeleteAcceptWaitingGameFriendNotify(ref obj18, json);
                            if (this.OnDeleteAcceptWaitingGameFriend != null)
                            {
                                this.OnDeleteAcceptWaitingGameFriend(obj18);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x11 is 17 and comes from "DeleteGameFriend". It routes
                        // CDeleteGameFriendNotify to OnDeleteGameFriend.
                        case 0x11:
                        {
                            CDeleteGameFriendNotify obj19 = new CDeleteGameFriendNotify();
                            JsonConvert.Deserialize_CDeleteGameFriendNotify(ref obj19, json);
                            if (this.OnDeleteGameFriend != null)
                            {
                                this.OnDeleteGameFriend(obj19);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x12 is 18 and comes from "DetachEquipItem". It routes
                        // CDetachEquipItemNotify to OnDetachEquipItem.
                        case 0x12:
                        {
                            CDetachEquipItemNotify obj20 = new CDetachEquipItemNotify();
                            JsonConvert.Deserialize_CDetachEquipItemNotify(ref obj20, json);
                            if (this.OnDetachEquipItem != null)
                            {
                                this.OnDetachEquipItem(obj20);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x13 is 19 and comes from "DetachRuneItem". It routes
                        // CDetachRuneItemNotify to OnDetachRuneItem.
                        case 0x13:
                        {
                            CDetachRuneItemNotify obj21 = new CDetachRuneItemNotify();
                            JsonConvert.Deserialize_CDetachRuneItemNotify(ref obj21, json);
                            if (this.OnDetachRuneItem != null)
                            {
                                this.OnDetachRuneItem(obj21);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // Index 20 (0x14) comes from "DismantleEquipItem" and routes
                        // CDismantleEquipItemNotify to OnDismantleEquipItem.
                        case 20:
                        {
                            CDismantleEquipItemNotify obj22 = new CDismantleEquipItemNotify();
                            JsonConvert.Deserialize_CDismantleEquipItemNotify(ref obj22, json);
                            if (this.OnDismantleEquipItem != null)
                            {
                                this.OnDismantleEquipItem(obj22);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x15 is 21 and comes from "EndGameForBreakDownStress". The start command
                        // by name is 0x42 (66).
                        case 0x15:
                        {
                            CEndGameForBreakDownStressNotify obj23 = new CEndGameForBreakDownStressNotify();
                            JsonConvert.Deserialize_CEndGameForBreakDownStressNotify(ref obj23, json);
                            if (this.OnEndGameForBreakDownStress != null)
                            {
                                this.OnEndGameForBreakDownStress(obj23);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x16 is 22 and comes from "EndGameForStoryMode". The start command by
                        // name is 0x45 (69).
                        case 0x16:
                        {
                            CEndGameForStoryModeNotify obj24 = new CEndGameForStoryModeNotify();
                            JsonConvert.Deserialize_CEndGameForStoryModeNotify(ref obj24, json);
                            if (this.OnEndGameForStoryMode != null)
                            {
                                this.OnEndGameForStoryMode(obj24);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x17 is 23 and comes from "EvolveChar". It routes CEvolveCharNotify to
                        // OnEvolveChar.
                        case 0x17:
                        {
                            CEvolveCharNotify obj25 = new CEvolveCharNotify();
                            JsonConvert.Deserialize_CEvolveCharNotify(ref obj25, json);
                            if (this.OnEvolveChar != null)
                            {
                                this.OnEvolveChar(obj25);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x18 is 24 and comes from "ExchangeAwakeMaterial". The notify type is
                        // spelled CExChangeAwakeMaterialNotify, with its own deserializer of the
                        // same spelling, so both must change together.
                        case 0x18:
                        {
                            CExChangeAwakeMaterialNotify obj26 = new CExChangeAwakeMaterialNotify();
                            JsonConvert.Deserialize_CExChangeAwakeMaterialNotify(ref obj26, json);
                            if (this.OnExchangeAwakeMaterial != null)
                            {
                                this.OnExchangeAwakeMaterial(obj26);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x19 is 25 and comes from "ExpandCharInventory". It is the first of four
                        // inventory expansion commands, 25 to 28.
                        case 0x19:
                        {
                            CExpandCharInventoryNotify obj27 = new CExpandCharInventoryNotify();
                            JsonConvert.Deserialize_CExpandCharInventoryNotify(ref obj27, json);
                            if (this.OnExpandCharInventory != null)
                            {
                                this.OnExpandCharInventory(obj27);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x1a is 26 and comes from "ExpandEquipItemInventory". It routes
                        // CExpandEquipItemInventoryNotify to its field.
                        case 0x1a:
                        {
                            CExpandEquipItemInventoryNotify obj28 = new CExpandEquipItemInventoryNotify();
                            JsonConvert.Deserialize_CExpandEquipItemInventoryNotify(ref obj28, json);
                            if (this.OnExpandEquipItemInventory != null)
                            {
                                this.OnExpandEquipItemInventory(obj28);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x1b is 27 and comes from "ExpandRuneItemInventory". It routes
                        // CExpandRuneItemInventoryNotify to its field.
                        case 0x1b:
                        {
                            CExpandRuneItemInventoryNotify obj29 = new CExpandRuneItemInventoryNotify();
                            JsonConvert.Deserialize_CExpandRuneItemInventoryNotify(ref obj29, json);
                            if (this.OnExpandRuneItemInventory != null)
                            {
                                this.OnExpandRuneItemInventory(obj29);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x1c is 28 and comes from "ExpandSkillStoneItemInventory", the last of
                        // the inventory expansion group.
                        case 0x1c:
                        {
                            CExpandSkillStoneItemInventoryNotify obj30 = new CExpandSkillStoneItemInventoryNotify();
                            JsonConvert.Deserialize_CExpandSkillStoneItemInventoryNotify(ref obj30, json);
                            if (this.OnExpandSkillStoneItemInventory != null)
                            {
                                this.OnExpandSkillStoneItemInventory(obj30);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x1d is 29 and comes from "FindGameFriend". It routes
                        // CFindGameFriendNotify to OnFindGameFriend.
                        case 0x1d:
                        {
                            CFindGameFriendNotify obj31 = new CFindGameFriendNotify();
                            JsonConvert.Deserialize_CFindGameFriendNotify(ref obj31, json);
                            if (this.OnFindGameFriend != null)
                            {
                                this.OnFindGameFriend(obj31);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // Index 30 (0x1e) comes from "GeneratePurchaseTokenFromCashShop". It is a
                        // separate command from PurchaseProductFromCashShop at 0x2b (43), with its
                        // own notify type.
                        case 30:
                        {
                            CGeneratePurchaseTokenFromCashShopNotify obj32 = new CGeneratePurchaseTokenFromCashShopNotify();
                            JsonConvert.Deserialize_CGeneratePurchaseTokenFromCashShopNotify(ref obj32, json);
                            if (this.OnGeneratePurchaseTokenFromCashShop != null)
                            {
                                this.OnGeneratePurchaseTokenFromCashShop(obj32);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x1f is 31 and comes from "GrowChar". It routes CGrowCharNotify to
                        // OnGrowChar.
                        case 0x1f:
                        {
                            CGrowCharNotify obj33 = new CGrowCharNotify();
                            JsonConvert.Deserialize_CGrowCharNotify(ref obj33, json);
                            if (this.OnGrowChar != null)
                            {
                                this.OnGrowChar(obj33);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x20 is 32 and comes from "InviteFriend". It routes CInviteFriendNotify
                        // to OnInviteFriend.
                        case 0x20:
                        {
                            CInviteFriendNotify obj34 = new CInviteFriendNotify();
                            JsonConvert.Deserialize_CInviteFriendNotify(ref obj34, json);
                            if (this.OnInviteFriend != null)
                            {
                                this.OnInviteFriend(obj34);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x21 is 33 and comes from "IsExistPlatformUser". It routes
                        // CIsExistPlatformUserNotify to OnIsExistPlatformUser.
                        case 0x21:
                        {
                            CIsExistPlatformUserNotify obj35 = new CIsExistPlatformUserNotify();
                            JsonConvert.Deserialize_CIsExistPlatformUserNotify(ref obj35, json);
                            if (this.OnIsExistPlatformUser != null)
                            {
                                this.OnIsExistPlatformUser(obj35);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x22 is 34 and comes from "LoadFixedGachaCouponInfoForUser". The related
                        // selection command by name is 0x3a (58).
                        case 0x22:
                        {
                            CLoadFixedGachaCouponInfoForUserNotify obj36 = new CLoadFixedGachaCouponInfoForUserNotify();
                            JsonConvert.Deserialize_CLoadFixedGachaCouponInfoForUserNotify(ref obj36, json);
                            if (this.OnLoadFixedGachaCouponInfoForUser != null)
                            {
                                this.OnLoadFixedGachaCouponInfoForUser(obj36);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x23 is 35 and comes from "LoadFriendsInfo". It routes
                        // CLoadFriendsInfoNotify to OnLoadFriendsInfo.
                        case 0x23:
                        {
                            CLoadFriendsInfoNotify obj37 = new CLoadFriendsInfoNotify();
                            JsonConvert.Deserialize_CLoadFriendsInfoNotify(ref obj37, json);
                            if (this.OnLoadFriendsInfo != null)
                            {
                                this.OnLoadFriendsInfo(obj37);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x24 is 36 and comes from "Login". This is the case traced in the
                        // example at the map entry above.
                        case 0x24:
                        {
                            CLoginNotify obj38 = new CLoginNotify();
                            JsonConvert.Deserialize_CLoginNotify(ref obj38, json);
                            if (this.OnLogin != null)
                            {
                                this.OnLogin(obj38);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x25 is 37 and comes from "MakeEquipItem". It routes
                        // CMakeEquipItemNotify to OnMakeEquipItem.
                        case 0x25:
                        {
                            CMakeEquipItemNotify obj39 = new CMakeEquipItemNotify();
                            JsonConvert.Deserialize_CMakeEquipItemNotify(ref obj39, json);
                            if (this.OnMakeEquipItem != null)
                            {
                                this.OnMakeEquipItem(obj39);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x26 is 38 and comes from "MakeLegendChar". It routes
                        // CMakeLegendCharNotify to OnMakeLegendChar.
                        case 0x26:
                        {
                            CMakeLegendCharNotify obj40 = new CMakeLegendCharNotify();
                            JsonConvert.Deserialize_CMakeLegendCharNotify(ref obj40, json);
                            if (this.OnMakeLegendChar != null)
                            {
                                this.OnMakeLegendChar(obj40);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x27 is 39 and comes from "NoticeCheck". Its notify type is
                        // CNotifyCheckNotify, whose name differs from the command key.
                        case 0x27:
                        {
                            CNotifyCheckNotify obj41 = new CNotifyCheckNotify();
                            JsonConvert.Deserialize_CNotifyCheckNotify(ref obj41, json);
                            if (this.OnNoticeCheck != null)
                            {
                                this.OnNoticeCheck(obj41);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // Index 40 (0x28) comes from "ProgressTutorial" and is the third
                        // NoneNotify command, after 3 and 13.
                        case 40:
                        {
                            NoneNotify obj42 = new NoneNotify();
                            JsonConvert.Deserialize_NoneNotify(ref obj42, json);
                            if (this.OnProgressTutorial != null)
                            {
                                this.OnProgressTutorial(obj42);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x29 is 41. The map key and field use the spelling "Hirng", while the
                        // notify type and deserializer use "Hiring". The key must stay exactly as
                        // the command text arrives.
                        case 0x29:
                        {
                            CPurchaseCharFromHiringShopNotify obj43 = new CPurchaseCharFromHiringShopNotify();
                            JsonConvert.Deserialize_CPurchaseCharFromHiringShopNotify(ref obj43, json);
                            if (this.OnPurchaseCharFromHirngShop != null)
                            {
                                this.OnPurchaseCharFromHirngShop(obj43);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x2a is 42 and comes from "PurchaseEquipItemFromEquipItemShop". It
                        // routes CPurchaseEquipItemFromEquipItemShopNotify to its field.
                        case 0x2a:
                        {
                            CPurchaseEquipItemFromEquipItemShopNotify obj44 = new CPurchaseEquipItemFromEquipItemShopNotify();
                            JsonConvert.Deserialize_CPurchaseEquipItemFromEquipItemShopNotify(ref obj44, json);
                            if (this.OnPurchaseEquipItemFromEquipItemShop != null)
                            {
                                this.OnPurchaseEquipItemFromEquipItemShop(obj44);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x2b is 43 and comes from "PurchaseProductFromCashShop". It is the first
                        // of three PurchaseProduct shops, 43 to 45.
                        case 0x2b:
                        {
                            CPurchaseProductFromCashShopNotify obj45 = new CPurchaseProductFromCashShopNotify();
                            JsonConvert.Deserialize_CPurchaseProductFromCashShopNotify(ref obj45, json);
                            if (this.OnPurchaseProductFromCashShop != null)
                            {
                                this.OnPurchaseProductFromCashShop(obj45);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x2c is 44 and comes from "PurchaseProductFromDeathMatchShop". It routes
                        // its own notify type to the matching field.
                        case 0x2c:
                        {
                            CPurchaseProductFromDeathMatchShopNotify obj46 = new CPurchaseProductFromDeathMatchShopNotify();
                            JsonConvert.Deserialize_CPurchaseProductFromDeathMatchShopNotify(ref obj46, json);
                            if (this.OnPurchaseProductFromDeathMatchShop != null)
                            {
                                this.OnPurchaseProductFromDeathMatchShop(obj46);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x2d is 45 and comes from "PurchaseProductFromRankingArenaShop". It
                        // routes its own notify type to the matching field.
                        case 0x2d:
                        {
                            CPurchaseProductFromRankingArenaShopNotify obj47 = new CPurchaseProductFromRankingArenaShopNotify();
                            JsonConvert.Deserialize_CPurchaseProductFromRankingArenaShopNotify(ref obj47, json);
                            if (this.OnPurchaseProductFromRankingArenaShop != null)
                            {
                                this.OnPurchaseProductFromRankingArenaShop(obj47);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x2e is 46 and comes from "PurchaseStaminaFromStaminaShop". It routes
                        // CPurchaseStaminaFromStaminaShopNotify to its field.
                        case 0x2e:
                        {
                            CPurchaseStaminaFromStaminaShopNotify obj48 = new CPurchaseStaminaFromStaminaShopNotify();
                            JsonConvert.Deserialize_CPurchaseStaminaFromStaminaShopNotify(ref obj48, json);
                            if (this.OnPurchaseStaminaFromStaminaShop != null)
                            {
                                this.OnPurchaseStaminaFromStaminaShop(obj48);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x2f is 47 and comes from "ReceiveMail". The mailbox view command by
                        // name is 0x4d (77).
                        case 0x2f:
                        {
                            CReceiveMailNotify obj49 = new CReceiveMailNotify();
                            JsonConvert.Deserialize_CReceiveMailNotify(ref obj49, json);
                            if (this.OnReceiveMail != null)
                            {
                                this.OnReceiveMail(obj49);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x30 is 48 and comes from "RecommendFriendList". It routes
                        // CRecommendFriendListNotify to OnRecommendFriendList.
                        case 0x30:
                        {
                            CRecommendFriendListNotify obj50 = new CRecommendFriendListNotify();
                            JsonConvert.Deserialize_CRecommendFriendListNotify(ref obj50, json);
                            if (this.OnRecommendFriendList != null)
                            {
                                this.OnRecommendFriendList(obj50);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x31 is 49 and comes from "RecvDailyVIPReward". It routes
                        // CRecvDailyVIPRewardNotify to OnRecvDailyVIPReward.
                        case 0x31:
                        {
                            CRecvDailyVIPRewardNotify obj51 = new CRecvDailyVIPRewardNotify();
                            JsonConvert.Deserialize_CRecvDailyVIPRewardNotify(ref obj51, json);
                            if (this.OnRecvDailyVIPReward != null)
                            {
                                this.OnRecvDailyVIPReward(obj51);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // Index 50 (0x32) comes from "Registration". It uses a
                        // CRegistrationNotify, while UnRegistration at 72 uses NoneNotify.
                        case 50:
                        {
                            CRegistrationNotify obj52 = new CRegistrationNotify();
                            JsonConvert.Deserialize_CRegistrationNotify(ref obj52, json);
                            if (this.OnRegistration != null)
                            {
                                this.OnRegistration(obj52);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x33 is 51 and comes from "ReinforceChar". It routes
                        // CReinforceCharNotify to OnReinforceChar.
                        case 0x33:
                        {
                            CReinforceCharNotify obj53 = new CReinforceCharNotify();
                            JsonConvert.Deserialize_CReinforceCharNotify(ref obj53, json);
                            if (this.OnReinforceChar != null)
                            {
                                this.OnReinforceChar(obj53);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x34 is 52 and comes from "ReinforceEquipItem". It routes
                        // CReinforceEquipItemNotify to OnReinforceEquipItem.
                        case 0x34:
                        {
                            CReinforceEquipItemNotify obj54 = new CReinforceEquipItemNotify();
                            JsonConvert.Deserialize_CReinforceEquipItemNotify(ref obj54, json);
                            if (this.OnReinforceEquipItem != null)
                            {
                                this.OnReinforceEquipItem(obj54);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x35 is 53 and comes from "RequestGameFriend". The acceptance command by
                        // name is index 8.
                        case 0x35:
                        {
                            CRequestGameFriendNotify obj55 = new CRequestGameFriendNotify();
                            JsonConvert.Deserialize_CRequestGameFriendNotify(ref obj55, json);
                            if (this.OnRequestGameFriend != null)
                            {
                                this.OnRequestGameFriend(obj55);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x36 is 54 and comes from "ResetDeathMatchInfo". It routes
                        // CResetDeathMatchInfoNotify to its field.
                        case 0x36:
                        {
                            CResetDeathMatchInfoNotify obj56 = new CResetDeathMatchInfoNotify();
                            JsonConvert.Deserialize_CResetDeathMatchInfoNotify(ref obj56, json);
                            if (this.OnResetDeathMatchInfo != null)
                            {
                                this.OnResetDeathMatchInfo(obj56);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x37 is 55 and comes from "RewardCPI". It is the first of three Reward
                        // commands, 55 to 57.
                        case 0x37:
                        {
                            CRewardCPINotify obj57 = new CRewardCPINotify();
                            JsonConvert.Deserialize_CRewardCPINotify(ref obj57, json);
                            if (this.OnRewardCPI != null)
                            {
                                this.OnRewardCPI(obj57);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x38 is 56 and comes from "RewardMission". It routes
                        // CRewardMissionNotify to OnRewardMission.
                        case 0x38:
                        {
                            CRewardMissionNotify obj58 = new CRewardMissionNotify();
                            JsonConvert.Deserialize_CRewardMissionNotify(ref obj58, json);
                            if (this.OnRewardMission != null)
                            {
                                this.OnRewardMission(obj58);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x39 is 57 and comes from "RewardReview". It routes CRewardReviewNotify
                        // to OnRewardReview.
                        case 0x39:
                        {
                            CRewardReviewNotify obj59 = new CRewardReviewNotify();
                            JsonConvert.Deserialize_CRewardReviewNotify(ref obj59, json);
                            if (this.OnRewardReview != null)
                            {
                                this.OnRewardReview(obj59);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x3a is 58 and comes from "SelectFixedGachaCouponForUser". It routes
                        // CSelectFixedGachaCouponForUserNotify to its field.
                        case 0x3a:
                        {
                            CSelectFixedGachaCouponForUserNotify obj60 = new CSelectFixedGachaCouponForUserNotify();
                            JsonConvert.Deserialize_CSelectFixedGachaCouponForUserNotify(ref obj60, json);
                            if (this.OnSelectFixedGachaCouponForUser != null)
                            {
                                this.OnSelectFixedGachaCouponForUser(obj60);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x3b is 59 and comes from "SellEquipItemToShop". It is the first of the
                        // Sell commands at 59 to 62; SellCharToShop sits apart at 81.
                        case 0x3b:
                        {
                            CSellEquipItemToShopNotify obj61 = new CSellEquipItemToShopNotify();
                            JsonConvert.Deserialize_CSellEquipItemToShopNotify(ref obj61, json);
                            if (this.OnSellEquipItemToShop != null)
                            {
                                this.OnSellEquipItemToShop(obj61);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // Index 60 (0x3c) comes from "SellEquipMaterialToShop". It routes
                        // CSellEquipMaterialToShopNotify to its field.
                        case 60:
                        {
                            CSellEquipMaterialToShopNotify obj62 = new CSellEquipMaterialToShopNotify();
                            JsonConvert.Deserialize_CSellEquipMaterialToShopNotify(ref obj62, json);
                            if (this.OnSellEquipMaterialToShop != null)
                            {
                                this.OnSellEquipMaterialToShop(obj62);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x3d is 61 and comes from "SellEquipNRuneItemToShop". It routes
                        // CSellEquipNRuneItemToShopNotify to its field.
                        case 0x3d:
                        {
                            CSellEquipNRuneItemToShopNotify obj63 = new CSellEquipNRuneItemToShopNotify();
                            JsonConvert.Deserialize_CSellEquipNRuneItemToShopNotify(ref obj63, json);
                            if (this.OnSellEquipNRuneItemToShop != null)
                            {
                                this.OnSellEquipNRuneItemToShop(obj63);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x3e is 62 and comes from "SellStoneItemToShop". It routes
                        // CSellStoneItemToShopNotify to OnSellStoneItemToShop.
                        case 0x3e:
                        {
                            CSellStoneItemToShopNotify obj64 = new CSellStoneItemToShopNotify();
                            JsonConvert.Deserialize_CSellStoneItemToShopNotify(ref obj64, json);
                            if (this.OnSellStoneItemToShop != null)
                            {
                                this.OnSellStoneItemToShop(obj64);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x3f is 63 and comes from "SendSocialPointToFriend". It has a separate
                        // notify type from SendSocialPointToMe at 64.
                        case 0x3f:
                        {
                            CSendSocialPointToFriendNotify obj65 = new CSendSocialPointToFriendNotify();
                            JsonConvert.Deserialize_CSendSocialPointToFriendNotify(ref obj65, json);
                            if (this.OnSendSocialPointToFriend != null)
                            {
                                this.OnSendSocialPointToFriend(obj65);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x40 is 64 and comes from "SendSocialPointToMe". It routes
                        // CSendSocialPointToMeNotify to its field.
                        case 0x40:
                        {
                            CSendSocialPointToMeNotify obj66 = new CSendSocialPointToMeNotify();
                            JsonConvert.Deserialize_CSendSocialPointToMeNotify(ref obj66, json);
                            if (this.OnSendSocialPointToMe != null)
                            {
                                this.OnSendSocialPointToMe(obj66);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x41 is 65 and comes from "StartGameForBattleforRevenge", the first of
                        // five StartGame commands, 65 to 69. Each has an EndGame counterpart by
                        // name elsewhere in the map.
                        case 0x41:
                        {
                            CStartGameForBattleforRevengeNotify obj67 = new CStartGameForBattleforRevengeNotify();
                            JsonConvert.Deserialize_CStartGameForBattleforRevengeNotify(ref obj67, json);
                            if (this.OnStartGameForBattleforRevenge != null)
                            {
                                this.OnStartGameForBattleforRevenge(obj67);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x42 is 66 and comes from "StartGameForBreakDownStress". The end command
                        // by name is 0x15 (21).
                        case 0x42:
                        {
                            CStartGameForBreakDownStressNotify obj68 = new CStartGameForBreakDownStressNotify();
                            JsonConvert.Deserialize_CStartGameForBreakDownStressNotify(ref obj68, json);
                            if (this.OnStartGameForBreakDownStress != null)
                            {
                                this.OnStartGameForBreakDownStress(obj68);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x43 is 67 and comes from "StartGameForDeathMatch". The end command by
                        // name is index 6.
                        case 0x43:
                        {
                            CStartGameForDeathMatchNotify obj69 = new CStartGameForDeathMatchNotify();
                            JsonConvert.Deserialize_CStartGameForDeathMatchNotify(ref obj69, json);
                            if (this.OnStartGameForDeathMatch != null)
                            {
                                this.OnStartGameForDeathMatch(obj69);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x44 is 68 and comes from "StartGameForSpecialMode". The end command by
                        // name is index 7.
                        case 0x44:
                        {
                            CStartGameForSpecialModeNotify obj70 = new CStartGameForSpecialModeNotify();
                            JsonConvert.Deserialize_CStartGameForSpecialModeNotify(ref obj70, json);
                            if (this.OnStartGameForSpecialMode != null)
                            {
                                this.OnStartGameForSpecialMode(obj70);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x45 is 69 and comes from "StartGameForStoryMode". The end command by
                        // name is 0x16 (22).
                        case 0x45:
                        {
                            CStartGameForStoryModeNotify obj71 = new CStartGameForStoryModeNotify();
                            JsonConvert.Deserialize_CStartGameForStoryModeNotify(ref obj71, json);
                            if (this.OnStartGameForStoryMode != null)
                            {
                                this.OnStartGameForStoryMode(obj71);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // Index 70 (0x46) comes from "SyncContentsDataTime". It routes
                        // CSyncContentsDataTimeNotify to OnSyncContentsDataTime.
                        case 70:
                        {
                            CSyncContentsDataTimeNotify obj72 = new CSyncContentsDataTimeNotify();
                            JsonConvert.Deserialize_CSyncContentsDataTimeNotify(ref obj72, json);
                            if (this.OnSyncContentsDataTime != null)
                            {
                                this.OnSyncContentsDataTime(obj72);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x47 is 71 and comes from "TakeFriend". It routes CTakeFriendNotify to
                        // OnTakeFriend.
                        case 0x47:
                        {
                            CTakeFriendNotify obj73 = new CTakeFriendNotify();
                            JsonConvert.Deserialize_CTakeFriendNotify(ref obj73, json);
                            if (this.OnTakeFriend != null)
                            {
                                this.OnTakeFriend(obj73);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x48 is 72 and comes from "UnRegistration", the fourth and last
                        // NoneNotify command.
                        case 0x48:
                        {
                            NoneNotify obj74 = new NoneNotify();
                            JsonConvert.Deserialize_NoneNotify(ref obj74, json);
                            if (this.OnUnRegistration != null)
                            {
                                this.OnUnRegistration(obj74);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x49 is 73 and comes from "UpdatePartyInfo". It is the first of three
                        // Update commands, 73 to 75.
                        case 0x49:
                        {
                            CUpdatePartyInfoNotify obj75 = new CUpdatePartyInfoNotify();
                            JsonConvert.Deserialize_CUpdatePartyInfoNotify(ref obj75, json);
                            if (this.OnUpdatePartyInfo != null)
                            {
                                this.OnUpdatePartyInfo(obj75);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x4a is 74 and comes from "UpdatePvPBattleTeamInfo". It routes
                        // CUpdatePvPBattleTeamInfoNotify to its field.
                        case 0x4a:
                        {
                            CUpdatePvPBattleTeamInfoNotify obj76 = new CUpdatePvPBattleTeamInfoNotify();
                            JsonConvert.Deserialize_CUpdatePvPBattleTeamInfoNotify(ref obj76, json);
                            if (this.OnUpdatePvPBattleTeamInfo != null)
                            {
                                this.OnUpdatePvPBattleTeamInfo(obj76);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x4b is 75 and comes from "UpdateUserGameConfig". It routes
                        // CUpdateUserGameConfigNotify to its field.
                        case 0x4b:
                        {
                            CUpdateUserGameConfigNotify obj77 = new CUpdateUserGameConfigNotify();
                            JsonConvert.Deserialize_CUpdateUserGameConfigNotify(ref obj77, json);
                            if (this.OnUpdateUserGameConfig != null)
                            {
                                this.OnUpdateUserGameConfig(obj77);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x4c is 76 and comes from "ViewCharListForVisitFriend". It is distinct
                        // from VisitFriend at 79, with its own notify type.
                        case 0x4c:
                        {
                            CViewCharListForVisitFriendNotify obj78 = new CViewCharListForVisitFriendNotify();
                            JsonConvert.Deserialize_CViewCharListForVisitFriendNotify(ref obj78, json);
                            if (this.OnViewCharListForVisitFriend != null)
                            {
                                this.OnViewCharListForVisitFriend(obj78);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x4d is 77 and comes from "ViewMailBoxInfo". It routes
                        // CViewMailBoxInfoNotify to OnViewMailBoxInfo.
                        case 0x4d:
                        {
                            CViewMailBoxInfoNotify obj79 = new CViewMailBoxInfoNotify();
                            JsonConvert.Deserialize_CViewMailBoxInfoNotify(ref obj79, json);
                            if (this.OnViewMailBoxInfo != null)
                            {
                                this.OnViewMailBoxInfo(obj79);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x4e is 78 and comes from "ViewRankBreakDownStressInfo". It routes
                        // CViewRankBreakDownStressInfoNotify to its field.
                        case 0x4e:
                        {
                            CViewRankBreakDownStressInfoNotify obj80 = new CViewRankBreakDownStressInfoNotify();
                            JsonConvert.Deserialize_CViewRankBreakDownStressInfoNotify(ref obj80, json);
                            if (this.OnViewRankBreakDownStressInfo != null)
                            {
                                this.OnViewRankBreakDownStressInfo(obj80);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x4f is 79 and comes from "VisitFriend", the last entry of the second
                        // alphabetical run.
                        case 0x4f:
                        {
                            CVisitFriendNotify obj81 = new CVisitFriendNotify();
                            JsonConvert.Deserialize_CVisitFriendNotify(ref obj81, json);
                            if (this.OnVisitFriend != null)
                            {
                                this.OnVisitFriend(obj81);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // Index 80 (0x50) comes from "PurchaseGoldFromGoldShop", appended after
                        // the alphabetical run. It routes CPurchaseGoldFromGoldShopNotify to its
                        // field.
                        case 80:
                        {
                            CPurchaseGoldFromGoldShopNotify obj82 = new CPurchaseGoldFromGoldShopNotify();
                            JsonConvert.Deserialize_CPurchaseGoldFromGoldShopNotify(ref obj82, json);
                            if (this.OnPurchaseGoldFromGoldShop != null)
                            {
                                this.OnPurchaseGoldFromGoldShop(obj82);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // 0x51 is 81 and comes from "SellCharToShop", the highest index the map
                        // holds.
                        case 0x51:
                        {
                            CSellCharToShopNotify obj83 = new CSellCharToShopNotify();
                            JsonConvert.Deserialize_CSellCharToShopNotify(ref obj83, json);
                            if (this.OnSellCharToShop != null)
                            {
                                this.OnSellCharToShop(obj83);
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        }
                        // Reached only if the map holds an index with no case. Indices 0 to 81
                        // each have a case, so this fires only when a map entry is added without a
                        // matching case, and that command then quietly returns false.
                        default:
                            return false;
                    }
                    // Shared success exit. Only cases that invoked their delegate break to this
                    // line.
                    return true;
                }
            }
            // Reached for a null command or a name absent from the map.
            return false;
        }

        // Nested Types
        public delegate void EventHandler_AcceptGameFriend(CAcceptGameFriendNotify notify);

        /// <summary>
        /// Each nested delegate takes one notify and returns void, so Response cannot learn whether
        /// a subscriber handled the notify. It reports true simply because the delegate was
        /// invoked. These types are declared alphabetically, unlike the field order.
        /// </summary>
        public delegate void EventHandler_AttachEquipItem(CAttachEquipItemNotify notify);

        public delegate void EventHandler_AttachRuneItem(CAttachRuneItemNotify notify);

        /// <summary>
        /// Type of OnAttachStoneItem, invoked from case 0.
        /// </summary>
        public delegate void EventHandler_AttachStoneItem(CAttachStoneItemNotify notify);

        public delegate void EventHandler_AwakenChar(CAwakenCharNotify notify);

        public delegate void EventHandler_BoastToFriend(CBoastToFriendNotify notify);

        public delegate void EventHandler_ChangeNickName(CChangeNickNameNotify notify);

        public delegate void EventHandler_CheckUserType(CCheckUserTypeNotify notify);

        /// <summary>
        /// Type of OnCheckValidContentsData, invoked from case 13 with a NoneNotify.
        /// </summary>
        public delegate void EventHandler_CheckValidContentsData(NoneNotify notify);

        /// <summary>
        /// Type of OnClickCrossPromotionBanner. It shares the NoneNotify parameter with three other
        /// delegate types but remains a distinct type, so one type's method group cannot be
        /// assigned to another type's field without conversion.
        /// </summary>
        public delegate void EventHandler_ClickCrossPromotionBanner(NoneNotify notify);

        public delegate void EventHandler_CombineEquipItem(CCombineEquipItemNotify notify);

        public delegate void EventHandler_CombineRuneItem(CCombineRuneItemNotify notify);

        public delegate void EventHandler_DeleteAcceptWaitingGameFriend(CDeleteAcceptWaitingGameFriendNotify notify);

        public delegate void EventHandler_DeleteGameFriend(CDeleteGameFriendNotify notify);

        public delegate void EventHandler_DetachEquipItem(CDetachEquipItemNotify notify);

        public delegate void EventHandler_DetachRuneItem(CDetachRuneItemNotify notify);

        public delegate void EventHandler_DetachStoneItem(CDetachStoneItemNotify notify);

        public delegate void EventHandler_DismantleEquipItem(CDismantleEquipItemNotify notify);

        /// <summary>
        /// Type of OnEndGameForBattleforRevenge, invoked from case 5.
        /// </summary>
        public delegate void EventHandler_EndGameForBattleforRevenge(CEndGameForBattleforRevengeNotify notify);

        public delegate void EventHandler_EndGameForBreakDownStress(CEndGameForBreakDownStressNotify notify);

        public delegate void EventHandler_EndGameForDeathMatch(CEndGameForDeathMatchNotify notify);

        public delegate void EventHandler_EndGameForSpecialMode(CEndGameForSpecialModeNotify notify);

        public delegate void EventHandler_EndGameForStoryMode(CEndGameForStoryModeNotify notify);

        public delegate void EventHandler_EvolveChar(CEvolveCharNotify notify);

        /// <summary>
        /// The parameter uses the CExChangeAwakeMaterialNotify spelling. Handlers assigned to
        /// OnExchangeAwakeMaterial must accept that type.
        /// </summary>
        public delegate void EventHandler_ExchangeAwakeMaterial(CExChangeAwakeMaterialNotify notify);

        public delegate void EventHandler_ExpandCharInventory(CExpandCharInventoryNotify notify);

        public delegate void EventHandler_ExpandEquipItemInventory(CExpandEquipItemInventoryNotify notify);

        public delegate void EventHandler_ExpandRuneItemInventory(CExpandRuneItemInventoryNotify notify);

        public delegate void EventHandler_ExpandSkillStoneItemInventory(CExpandSkillStoneItemInventoryNotify notify);

        public delegate void EventHandler_FindGameFriend(CFindGameFriendNotify notify);

        public delegate void EventHandler_GeneratePurchaseTokenFromCashShop(CGeneratePurchaseTokenFromCashShopNotify notify);

        public delegate void EventHandler_GrowChar(CGrowCharNotify notify);

        public delegate void EventHandler_InviteFriend(CInviteFriendNotify notify);

        public delegate void EventHandler_IsExistPlatformUser(CIsExistPlatformUserNotify notify);

        public delegate void EventHandler_LoadFixedGachaCouponInfoForUser(CLoadFixedGachaCouponInfoForUserNotify notify);

        public delegate void EventHandler_LoadFriendsInfo(CLoadFriendsInfoNotify notify);

        /// <summary>
        /// Type of OnLogin, invoked from case 0x24 (36) with a CLoginNotify.
        /// </summary>
        public delegate void EventHandler_Login(CLoginNotify notify);

        public delegate void EventHandler_MakeEquipItem(CMakeEquipItemNotify notify);

        public delegate void EventHandler_MakeLegendChar(CMakeLegendCharNotify notify);

        /// <summary>
        /// Type of OnNoticeCheck. Its parameter is CNotifyCheckNotify, matching case 0x27 (39).
        /// </summary>
        public delegate void EventHandler_NoticeCheck(CNotifyCheckNotify notify);

        /// <summary>
        /// Type of OnProgressTutorial, invoked from case 40 with a NoneNotify.
        /// </summary>
        public delegate void EventHandler_ProgressTutorial(NoneNotify notify);

        /// <summary>
        /// Its parameter is CPurchaseCharFromHiringShopNotify, while the delegate and field names
        /// keep the "Hirng" spelling of the map key.
        /// </summary>
        public delegate void EventHandler_PurchaseCharFromHirngShop(CPurchaseCharFromHiringShopNotify notify);

        public delegate void EventHandler_PurchaseEquipItemFromEquipItemShop(CPurchaseEquipItemFromEquipItemShopNotify notify);

        /// <summary>
        /// Declared here in alphabetical position, although its field and map index 80 place it
        /// after the alphabetical run.
        /// </summary>
        public delegate void EventHandler_PurchaseGoldFromGoldShop(CPurchaseGoldFromGoldShopNotify notify);

        public delegate void EventHandler_PurchaseProductFromCashShop(CPurchaseProductFromCashShopNotify notify);

        public delegate void EventHandler_PurchaseProductFromDeathMatchShop(CPurchaseProductFromDeathMatchShopNotify notify);

        public delegate void EventHandler_PurchaseProductFromRankingArenaShop(CPurchaseProductFromRankingArenaShopNotify notify);

        public delegate void EventHandler_PurchaseStaminaFromStaminaShop(CPurchaseStaminaFromStaminaShopNotify notify);

        public delegate void EventHandler_ReceiveMail(CReceiveMailNotify notify);

        public delegate void EventHandler_RecommendFriendList(CRecommendFriendListNotify notify);

        public delegate void EventHandler_RecvDailyVIPReward(CRecvDailyVIPRewardNotify notify);

        /// <summary>
        /// Type of OnRegistration, invoked from case 50 with a CRegistrationNotify.
        /// </summary>
        public delegate void EventHandler_Registration(CRegistrationNotify notify);

        public delegate void EventHandler_ReinforceChar(CReinforceCharNotify notify);

        public delegate void EventHandler_ReinforceEquipItem(CReinforceEquipItemNotify notify);

        public delegate void EventHandler_RequestGameFriend(CRequestGameFriendNotify notify);

        public delegate void EventHandler_ResetDeathMatchInfo(CResetDeathMatchInfoNotify notify);

        public delegate void EventHandler_RewardCPI(CRewardCPINotify notify);

        public delegate void EventHandler_RewardMission(CRewardMissionNotify notify);

        public delegate void EventHandler_RewardReview(CRewardReviewNotify notify);

        public delegate void EventHandler_SelectFixedGachaCouponForUser(CSelectFixedGachaCouponForUserNotify notify);

        /// <summary>
        /// Alphabetical position again. Its field takes index 81, the last case in the switch.
        /// </summary>
        public delegate void EventHandler_SellCharToShop(CSellCharToShopNotify notify);

        public delegate void EventHandler_SellEquipItemToShop(CSellEquipItemToShopNotify notify);

        public delegate void EventHandler_SellEquipMaterialToShop(CSellEquipMaterialToShopNotify notify);

        public delegate void EventHandler_SellEquipNRuneItemToShop(CSellEquipNRuneItemToShopNotify notify);

        public delegate void EventHandler_SellStoneItemToShop(CSellStoneItemToShopNotify notify);

        public delegate void EventHandler_SendSocialPointToFriend(CSendSocialPointToFriendNotify notify);

        public delegate void EventHandler_SendSocialPointToMe(CSendSocialPointToMeNotify notify);

        /// <summary>
        /// Type of OnStartGameForBattleforRevenge, invoked from case 0x41 (65).
        /// </summary>
        public delegate void EventHandler_StartGameForBattleforRevenge(CStartGameForBattleforRevengeNotify notify);

        public delegate void EventHandler_StartGameForBreakDownStress(CStartGameForBreakDownStressNotify notify);

        public delegate void EventHandler_StartGameForDeathMatch(CStartGameForDeathMatchNotify notify);

        public delegate void EventHandler_StartGameForSpecialMode(CStartGameForSpecialModeNotify notify);

        public delegate void EventHandler_StartGameForStoryMode(CStartGameForStoryModeNotify notify);

        /// <summary>
        /// Type of OnSyncContentsDataTime, invoked from case 70.
        /// </summary>
        public delegate void EventHandler_SyncContentsDataTime(CSyncContentsDataTimeNotify notify);

        public delegate void EventHandler_TakeFriend(CTakeFriendNotify notify);

        /// <summary>
        /// Type of OnUnRegistration, the last of the four NoneNotify delegate types, invoked from
        /// case 0x48 (72).
        /// </summary>
        public delegate void EventHandler_UnRegistration(NoneNotify notify);

        public delegate void EventHandler_UpdatePartyInfo(CUpdatePartyInfoNotify notify);

        public delegate void EventHandler_UpdatePvPBattleTeamInfo(CUpdatePvPBattleTeamInfoNotify notify);

        public delegate void EventHandler_UpdateUserGameConfig(CUpdateUserGameConfigNotify notify);

        public delegate void EventHandler_ViewCharListForVisitFriend(CViewCharListForVisitFriendNotify notify);

        /// <summary>
        /// Type of OnViewMailBoxInfo, invoked from case 0x4d (77).
        /// </summary>
        public delegate void EventHandler_ViewMailBoxInfo(CViewMailBoxInfoNotify notify);

        public delegate void EventHandler_ViewRankBreakDownStressInfo(CViewRankBreakDownStressInfoNotify notify);

        /// <summary>
        /// Type of OnVisitFriend, invoked from case 0x4f (79), and the last delegate type declared.
        /// </summary>
        public delegate void EventHandler_VisitFriend(CVisitFriendNotify notify);
    }
}
