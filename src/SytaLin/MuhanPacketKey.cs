/*
 * Defines a single class that holds nothing but public string constants, each pairing a C# member
 * name with the exact text other code puts in or reads from keyed data. It derives from
 * BraveRix.BraveRixPacketKey, so callers can reach these constants, and any accessible constants
 * of that base type, through one type name. There is no state, no method and no order of calls:
 * every member is a compile-time constant, which makes it usable in switch case labels and
 * attribute arguments. The literal, not the member name, is what reaches the data, and the
 * literals mix lowercase, PascalCase and camelCase text.
 */
namespace SytaLin
{
    /// <summary>
    /// Every member is a const, and a C# const is implicitly static, so callers write
    /// MuhanPacketKey.Gold and never create an instance. Const values are copied into each assembly
    /// that references them when that assembly is compiled. Editing a literal here therefore leaves
    /// any separately built caller using the old text until it is rebuilt too. Adding a member
    /// whose name matches an accessible base member hides that member and raises a compiler
    /// warning.
    /// </summary>
    public class MuhanPacketKey : BraveRix.BraveRixPacketKey
    {
        /// <summary>
        /// The literals do not follow one casing rule. This one is "PID" in capitals while the next
        /// is all lowercase, so the text of a new or edited key must be copied exactly as the other
        /// side expects it. It cannot be rebuilt from the member name by a casing rule.
        /// </summary>
        public const string PID = "PID";
        public const string NickName = "nickname";
        public const string Diamond = "diamond";
        public const string Gold = "gold";
        public const string SocialPoint = "socialpoint";
        public const string Stamina = "stamina";
        public const string MaxStamina = "maxstamina";
        public const string PrevStamina = "prevstamina";
        public const string ReinforcePoint = "reinforcepoint";
        public const string MaxCharInvCnt = "maxcharinvcnt";
        public const string MaxEquipInvCnt = "maxequipinvcnt";
        /// <summary>
        /// The inventory capacity keys mix styles. MaxCharInvCnt and MaxEquipInvCnt use lowercase
        /// literals, while this one and MaxSkillStoneInvCnt use PascalCase literals identical to
        /// their member names.
        /// </summary>
        public const string MaxRuneInvCnt = "MaxRuneInvCnt";
        public const string MaxSkillStoneInvCnt = "MaxSkillStoneInvCnt";
        public const string StressPoint = "stresspoint";
        public const string DailyDelFriendCnt = "dailydelfriendcnt";
        public const string DailyTakeFriendCnt = "dailytakefriendcnt";
        public const string RemainChargeStaminaTime = "remainchargestaminatime";
        public const string Slot = "slot";
        public const string CharID = "charid";
        public const string CharLvl = "charlvl";
        public const string CharExp = "charexp";
        public const string ReinforceLvl = "reinforcelvl";
        /// <summary>
        /// A PascalCase literal sits among lowercase neighbours here. Any code that matches keys by
        /// comparing text must use this exact spelling.
        /// </summary>
        public const string IsAwakening = "IsAwakening";
        public const string SubReinforceLvl = "subreinforcelvl";
        public const string PartyIdx = "partyidx";
        public const string AttackPower = "attackpower";
        public const string DefencePower = "defencepower";
        public const string HealthPoint = "healthpoint";
        public const string CriticalRate = "criticalrate";
        public const string AttackSpeed = "attackspeed";
        public const string CounterAttackRate = "counterattackrate";
        public const string CriticalPower = "CriticalPower";
        public const string AttackEquip = "attackequip";
        public const string DefenceEquip = "defenceequip";
        public const string AccessoryEquip = "accessoryequip";
        public const string ItemID = "itemid";
        public const string ShopType = "shoptype";
        public const string ItemCnt = "itemcnt";
        public const string ActID = "actid";
        public const string StageID = "stageid";
        public const string ClearTime = "cleartime";
        /// <summary>
        /// The three ClearCharID constants are numbered keys rather than one collection key.
        /// Recording a fourth character would need a new constant with its own literal.
        /// </summary>
        public const string ClearCharID1 = "clearcharid1";
        public const string ClearCharID2 = "clearcharid2";
        public const string ClearCharID3 = "clearcharid3";
        public const string ClearNPCStep = "clearnpcstep";
        public const string RewardType = "rewardtype";
        public const string ClearStageType = "clearstagetype";
        public const string RewardExp = "rewardexp";
        public const string RewardGold = "rewardgold";
        public const string MainSlot = "mainslot";
        public const string SubSlot = "subslot";
        /// <summary>
        /// Success and GreateSuccess are separate keys with differently cased literals. Code that
        /// reads both must look each one up by its own constant.
        /// </summary>
        public const string Success = "success";
        public const string GreateSuccess = "GreateSuccess";
        public const string MoneyType = "moneytype";
        public const string PrevMoneyAmount = "prevmoneyamount";
        public const string MoneyAmount = "moneyamount";
        public const string ShopTabID = "shoptabid";
        public const string CharSlot = "charslot";
        public const string EquipSlot = "equipslot";
        public const string EquipType = "equiptype";
        public const string RefreshKey = "refreshkey";
        public const string GoldID = "goldid";
        public const string BuffID = "buffid";
        public const string AttrType = "attrtype";
        public const string AttrValue = "attrvalue";
        public const string BuffType = "BuffType";
        public const string BuffLvl = "BuffLvl";
        public const string RemainBuffSec = "remainbuffsec";
        /// <summary>
        /// PlayerLevel holds "PlayerLvl", the same text as PlayerLvl further down. Both constants
        /// name the same key, and changing one literal without the other would split them into two
        /// different keys.
        /// </summary>
        public const string PlayerLevel = "PlayerLvl";
        public const string PlayerExp = "PlayerExp";
        public const string RemainOpenSec = "remainopensec";
        public const string MailID = "mailid";
        public const string SenderUID = "senderuid";
        public const string PaymentType = "paymenttype";
        public const string ExtraComments = "extracomments";
        public const string CanExpired = "canexpired";
        public const string RemainExpireSec = "remainexpiresec";
        public const string SpecialID = "specialid";
        public const string Value = "value";
        public const string DiamondID = "diamondid";
        public const string StaminaID = "staminaid";
        public const string PrevGold = "prevgold";
        public const string PrevLevel = "prevlevel";
        public const string PrevPartyIdx = "prevpartyidx";
        public const string SubCharID = "subcharid";
        public const string SubCharLvl = "subcharlvl";
        public const string MainCharID = "maincharid";
        public const string PrevReinforceLvl = "prevreinforcelvl";
        public const string CombineSlot = "combineslot";
        public const string CombineCharID = "combinecharid";
        public const string ReBirthSlot = "rebirthslot";
        public const string ReBirthCharID = "rebirthcharid";
        public const string EquipID = "equipid";
        public const string PrevDiamond = "prevdiamond";
        public const string PrevSocialPoint = "prevsocialpoint";
        public const string PrevValue = "prevvalue";
        public const string ElapseLastLoginSec = "elapselastloginsec";
        public const string RefreshFriendType = "refreshfriendtype";
        public const string RemainRefreshSec = "remainrefreshsec";
        public const string FriendUID = "frienduid";
        public const string InviteCnt = "invitecnt";
        public const string DailyInviteCnt = "dailyinvitecnt";
        public const string CalledCnt = "calledcnt";
        public const string PvPBattleCnt = "pvpbattlecnt";
        public const string SecurityCharID = "securitycharid";
        public const string RemainSecuritySec = "remainsecuritysec";
        /// <summary>
        /// The literal here drops the PvPBattle part that appears in the member name and is only
        /// "DefenceRecordCnt". Anyone searching raw data for this key should search for the literal
        /// text.
        /// </summary>
        public const string PvPBattleDefenceRecordCnt = "DefenceRecordCnt";
        public const string MailCnt = "mailcnt";
        public const string PvPBattleTeamIdx = "pvpbattleteamidx";
        public const string OpponentTrophy = "opponenttrophy";
        public const string SecurityID = "securityid";
        public const string IsWin = "iswin";
        public const string RecordIdx = "recordidx";
        /// <summary>
        /// TeamCharID, TeamCharLevel and ReinforceLvl come in three numbered sets, one per team
        /// position from 1 to 3. The level members spell out "Level" but their literals use "lvl",
        /// so "teamcharlvl2" is the text sent for TeamCharLevel2.
        /// </summary>
        public const string TeamCharID1 = "teamcharid1";
        public const string TeamCharLevel1 = "teamcharlvl1";
        public const string ReinforceLvl1 = "reinforcelvl1";
        public const string TeamCharID2 = "teamcharid2";
        public const string TeamCharLevel2 = "teamcharlvl2";
        public const string ReinforceLvl2 = "reinforcelvl2";
        public const string TeamCharID3 = "teamcharid3";
        public const string TeamCharLevel3 = "teamcharlvl3";
        public const string ReinforceLvl3 = "reinforcelvl3";
        public const string DefenceSuccess = "defencesuccess";
        public const string OffsetTrophy = "offsettrophy";
        public const string CommunityServerURL = "communityserverurl";
        public const string ChargePvPBattlePoints = "chargepvpbattlepoints";
        public const string PrevPvPBattlePoint = "prevpvpbattlepoint";
        public const string PrevPvPBattleTeamIdx = "prevpvpbattleteamidx";
        public const string IsPvPBattleTimeOut = "ispvpbattletimeout";
        /// <summary>
        /// This literal is camelCase, unlike the all-lowercase literals around it. Text matching
        /// must keep the capital N.
        /// </summary>
        public const string OpponentNickName = "opponentNickName";
        public const string SkillIdx = "skillidx";
        public const string SkillLvl = "skilllvl";
        /// <summary>
        /// Four numbered skill level keys run from Skill1Lvl to Skill4Lvl next to the single
        /// SkillLvl and SkillIdx pair. A fifth numbered skill would need a new constant.
        /// </summary>
        public const string Skill1Lvl = "skill1lvl";
        public const string Skill2Lvl = "skill2lvl";
        public const string Skill3Lvl = "skill3lvl";
        public const string Skill4Lvl = "skill4lvl";
        public const string SkillID = "skillid";
        public const string IsRePurchase = "isrepurchase";
        public const string StickerID = "stickerid";
        public const string PvPBattleNotifyType = "pvpbattlenotifytype";
        public const string IsNewChar = "isnewchar";
        public const string IsFirstMaster = "isfirstmaster";
        public const string GrowCharBonusType = "growcharbonustype";
        public const string OffsetExp = "offsetexp";
        public const string OffsetGold = "offsetgold";
        public const string IsMaster = "ismaster";
        public const string ClearCnt = "clearcnt";
        /// <summary>
        /// The literal spells "interaction" in full, even though the member name is spelled
        /// differently. Look at the literal, not the member, when tracing this key through data.
        /// </summary>
        public const string PrevCharInterationType = "prevcharinteractiontype";
        public const string PrevInteractionRatio = "previnteractionratio";
        public const string CharInteractionType = "charinteractiontype";
        public const string InteractionRatio = "interactionratio";
        public const string RewardGoldForSuccessiveWin = "rewardgoldforsuccessivewin";
        /// <summary>
        /// These three numbered interaction keys follow the same per-position pattern as the
        /// TeamCharID set above, with positions 1 to 3.
        /// </summary>
        public const string CharInteractionType1 = "charinteractiontype1";
        public const string CharInteractionType2 = "charinteractiontype2";
        public const string CharInteractionType3 = "charinteractiontype3";
        public const string PvPBattlePenaltyType = "pvpbattlepenaltytype";
        public const string RemainPenaltySec = "remainpenaltysec";
        public const string IsRevenge = "isrevenge";
        public const string RevengeUID = "revengeuid";
        public const string RewardDiamond = "rewarddiamond";
        /// <summary>
        /// Only the first of these four previous-capacity keys keeps "max" in its literal. The
        /// other three literals, such as "PrevEquipInvCnt", leave it out, so none of the four can
        /// be derived from its current-capacity key by adding a prefix.
        /// </summary>
        public const string PrevMaxCharInvCnt = "prevmaxcharinvcnt";
        public const string PrevMaxEquipInvCnt = "PrevEquipInvCnt";
        public const string PrevMaxRuneInvCnt = "PrevRuneInvCnt";
        public const string PrevMaxSkillStoneInvCnt = "PrevSkillStoneInvCnt";
        public const string IsReward = "isreward";
        public const string ElapsePvPBattleSec = "elapsepvpattlesec";
        public const string RewardValue = "rewardvalue";
        public const string RemainChargePvPBattleCntSec = "remainchargepvpbattlecntsec";
        public const string MissionID = "missionid";
        public const string ProgressType = "progresstype";
        public const string CurValue = "curvalue";
        public const string ClearNPCCnt = "clearnpccnt";
        public const string ClearBossCnt = "cleawrbosscnt";
        public const string ClearObjectCnt = "cleawrobjectcnt";
        public const string ReChallengeCnt = "rechallengecnt";
        public const string IsGuest = "isguest";
        public const string GameMode = "gamemode";
        /// <summary>
        /// GameMode has a lowercase literal and GameType a PascalCase one. Two related keys can
        /// differ in case, so each must be used through its own constant.
        /// </summary>
        public const string GameType = "GameType";
        public const string ConditionValue = "conditionvalue";
        public const string EventType = "eventtype";
        public const string RemainEventSec = "remaineventsec";
        public const string GameServerIP = "gameserverip";
        public const string IsReviewServer = "isreviewserver";
        public const string FloorID = "floorid";
        public const string NextFloorID = "nextfloorid";
        public const string RemainPlayCnt = "remainplaycnt";
        public const string RemainChargePlayCntSec = "remainchargeplaycntsec";
        public const string AttendanceCnt = "attendancecnt";
        public const string IsGoogleReview = "isgooglereview";
        public const string IsReviewForGoogle = "isreviewforgoogle";
        public const string IsReviewForFaceBook = "isreviewforfacebook";
        /// <summary>
        /// This literal mixes cases and ends in a capital C, while the three review keys just above
        /// it are all lowercase.
        /// </summary>
        public const string IsReviewForCafe = "isreviewforCafe";
        public const string ReviewType = "reviewtype";
        public const string RemainValue = "remainvalue";
        public const string PrevRemainValue = "prevremainvalue";
        public const string WinCnt = "wincnt";
        public const string LoseCnt = "losecnt";
        public const string RankingPoint = "rankingpoint";
        public const string RankingArenaPlayCnt = "RankingArenaPlayCnt";
        public const string RemainChargeNewPvPBattleCntSec = "remainchargenewpvpbattlecntsec";
        public const string HourlyUpdateRemainSec = "hourlyupdateremainsec";
        public const string Percent = "percent";
        public const string IncRankingPoint = "incrankingpoint";
        public const string Priority = "priority";
        public const string IsAddReward = "isaddreward";
        public const string TeamIdx = "TeamIdx";
        public const string PrevNewPvPBattleTeamIdx = "prevnewpvpbattleteamidx";
        public const string NewPvPBattleNotifyType = "newpvpbattlenotifytype";
        public const string ChargeCnt = "chargecnt";
        public const string RewardID = "rewardid";
        /// <summary>
        /// From here on most new literals are PascalCase and match their member names letter for
        /// letter, unlike the mostly lowercase block above.
        /// </summary>
        public const string Grade = "Grade";
        public const string UpdateGrade = "UpdateGrade";
        public const string IsGrogy = "isgrogy";
        public const string IsPurchased = "ispurchased";
        /// <summary>
        /// The literal text here differs from the member name. Code on the other side of the data
        /// matches the literal.
        /// </summary>
        public const string IsContinue = "IsCountinue";
        public const string BestRoundUnder50R = "BestRoundUnder50R";
        public const string BestPointUnder50R = "BestPointUnder50R";
        public const string PvEBattleCnt = "PvEBattleCnt";
        public const string RemainChargePvEBattleCntSec = "RemainChargePvEBattleCntSec";
        public const string InfinityPvEBattleTeamIdx = "InfinityPvEBattleTeamIdx";
        public const string Round = "Round";
        public const string RoundClearTime = "RoundClearTime";
        public const string UpdateRound = "UpdateRound";
        public const string UpdatePoint = "UpdatePoint";
        public const string BestRound = "BestRound";
        public const string PrevInfinityPvEBattleTeamIdx = "PrevInfinityPvEBattleTeamIdx";
        public const string FixedGachaIdx = "FixedGachaIdx";
        public const string GachaIdx = "GachaIdx";
        public const string IsRefresh = "IsRefresh";
        public const string FixedGachaCouponID = "FixedGachaCouponID";
        public const string TryCnt = "TryCnt";
        public const string UpdateNotifyType = "UpdateNotifyType";
        public const string Is2thAgree = "Is2thAgree";
        public const string TrackrKey = "TrackrKey";
        public const string IsRegistration = "IsRegistration";
        public const string RuneID = "RuneID";
        public const string ItemDBID = "ItemDBID";
        public const string RuneIdx = "RuneIdx";
        public const string RuneData = "RuneData";
        public const string RuneSlot = "RuneSlot";
        public const string IncEquipMaterialCnt = "IncEquipMaterialCnt";
        public const string DecEquipMaterialCnt = "DecEquipMaterialCnt";
        public const string EquipMaterialCnt = "EquipMaterialCnt";
        public const string PrevEquipMaterialCnt = "PrevEquipMaterialCnt";
        public const string RecipeID = "RecipeID";
        public const string ResultID = "ResultID";
        public const string ElementalType = "ElementalType";
        public const string PrevCnt = "PrevCnt";
        /// <summary>
        /// Cnt and PrevCnt pair a current value with an earlier one, the same pattern as PrevGold
        /// and Gold. For each pair, both keys must be used with the same casing shown here.
        /// </summary>
        public const string Cnt = "Cnt";
        public const string SkillStoneID = "SkillStoneID";
        public const string PrevVIPPoint = "PrevVIPPoint";
        public const string VIPPoint = "VIPPoint";
        public const string PrevVIPLvl = "PrevVIPLvl";
        public const string VIPLvl = "VIPLvl";
        public const string PrevDeathMatchPoint = "PrevDeathMatchPoint";
        public const string DeathMatchPoint = "DeathMatchPoint";
        public const string MaxResetCnt = "MaxResetCnt";
        public const string PrevResetCnt = "PrevResetCnt";
        public const string ResetCnt = "ResetCnt";
        public const string PrevRank = "PrevRank";
        public const string Rank = "Rank";
        public const string PrevOpponentRank = "PrevOpponentRank";
        /// <summary>
        /// Like the other Prev pairs, this key and PrevOpponentRank are separate literals, so
        /// sending one does not imply the other.
        /// </summary>
        public const string OpponentRank= "OpponentRank";
        public const string RemoveCoolTimeCnt = "RemoveCoolTimeCnt";
        public const string PrevRankingArenaPoint = "PrevRankingArenaPoint";
        public const string RankingArenaPoint = "RankingArenaPoint";

        /// <summary>
        /// The literals in this group are PascalCase, and the two registration keys contain an
        /// underscore, "Reg_Day" and "Reg_Date". No other literal in the class uses that separator.
        /// </summary>
        public const string UserLogType = "UserLogType";
        public const string DetailLog = "DetailLog";
        public const string RegDay = "Reg_Day";
        public const string RegDate = "Reg_Date";

        /// <summary>
        /// This group goes back to lowercase literals for its first members and then switches to
        /// PascalCase at HandlingMsgType. Casing must be checked one key at a time.
        /// </summary>
        public const string ProfileURL = "profileurl";
        public const string UserType = "usertype";
        public const string PenaltyType = "penaltytype";
        public const string RemainPenaltyTime = "remainpenaltytime";
        public const string GameToken = "gametoken";
        public const string IsOpenProfile = "isopenprofile";
        public const string IsBlockMessage = "isblockmessage";
        /// <summary>
        /// The constant holds only the name of a key and carries no value for it.
        /// </summary>
        public const string ChangeServerStateSecretKey = "changeserverstatesecretkey";
        public const string ServerState = "serverstate";
        public const string Token = "token";
        public const string HandlingMsgType = "HandlingMsgType";
        public const string SessionID = "SessionID";
        public const string ShardID = "ShardID";
        /// <summary>
        /// This constant has the same literal as PlayerLevel. Either name produces the identical
        /// key.
        /// </summary>
        public const string PlayerLvl = "PlayerLvl";
        public const string DeviceID = "DeviceID";
        public const string FaceBookID = "FaceBookID";
        public const string HighestCharGrade = "HighestCharGrade";
        public const string HighestCharLvl = "HighestCharLvl";

        public const string TutorialID = "TutorialID";

        public const string TotalCashPaidCnt = "TotalCashPaidCnt";

        /// <summary>
        /// From this member on, several member names start with a lowercase letter and match their
        /// literals exactly, so the member name is the key text as written.
        /// </summary>
        public const string secretKey = "secretKey";

        /// <summary>
        /// These names, including matketType, are used exactly as written. The member name and the
        /// literal are the same string for each.
        /// </summary>
        public const string gameCode = "gameCode";
        public const string matketType = "matketType";
        public const string data = "data";
        public const string orderIdx = "orderIdx";
        public const string purchaseData = "purchaseData";
        public const string receiptSignature = "receiptSignature";

        public const string result = "result";

        /// <summary>
        /// The member is capitalized because return is a reserved word in C#. Its literal is still
        /// lowercase and is a different key from returns just below.
        /// </summary>
        public const string Return = "return";
        public const string returns = "returns";

        /// <summary>
        /// The short lowercase keys guid and ver match their member names exactly.
        /// </summary>
        public const string guid = "guid";
        public const string ver = "ver";

        /// <summary>
        /// GMT and ElapseLastLoginDays use PascalCase literals, while the related
        /// ElapseLastLoginSec earlier is lowercase. The two elapsed-time keys therefore differ in
        /// case as well as unit.
        /// </summary>
        public const string GMT = "GMT";
        public const string ElapseLastLoginDays = "ElapseLastLoginDays";

        /// <summary>
        /// Members beginning with arr name keys for grouped or list-shaped data. In this first
        /// stretch the literals are all lowercase versions of the member names.
        /// </summary>
        public const string arrCharInvInfo = "arrcharinvinfo";
        public const string arrEquipItemInvInfo = "arrequipiteminvinfo";
        public const string arrCSItemInvInfo = "arrcsiteminvinfo";
        public const string arrSuperItemInvInfo = "arrsuperiteminvinfo";

        public const string arrStageInfo = "arrstageinfo";

        public const string arrRewardCharInfo = "arrrewardcharinfo";
        public const string arrRewardEquipItemInfo = "arrrewardequipiteminfo";

        public const string arrUpdateCharInfo = "arrupdatecharinfo";

        public const string arrReserveRewardsInfo = "arrreserverewardsinfo";
        public const string arrClearStageCharInfo = "arrclearstagecharinfo";

        public const string arrUpdatePartyInfo = "arrupdatepartyinfo";

        public const string arrMoneyInfo = "arrmoneyinfo";
        public const string arrBuffInfo = "arrbuffinfo";

        public const string arrRemainSpecialActOpenSec = "arrremainspecialactopensec";

        public const string arrMailBoxInfo = "arrmailboxinfo";
        public const string arrPaymentInfo = "arrpaymentinfo";
        public const string arrPaymentInfoForEvent = "arrpaymentinfoforevent";
        public const string arrReceiveMailInfo = "arrreceivemailinfo";
        public const string arrFriendUIDInfo = "arrfrienduidinfo";
        public const string arrPlatformFriendInfo = "arrplatformfriendinfo";
        public const string arrGameFriendInfo = "arrgamefriendinfo";
        public const string arrRefreshFriendTimeInfo = "arrrefreshfriendtimeinfo";

        /// <summary>
        /// This literal keeps the member name's mixed case, unlike the lowercase arr literals on
        /// either side. Later arr groups switch to mixed case for good.
        /// </summary>
        public const string arrAcceptWaitingFriendInfo = "arrAcceptWaitingFriendInfo";
        public const string arrPartyCharInfo = "arrpartycharinfo";

        public const string arrCharInfo = "arrcharinfo";

        public const string arrRecommendFriendInfo = "arrrecommendfriendinfo";

        public const string arrPvPBattleTeamInfo = "arrpvpbattleteaminfo";
        public const string arrPvPBattleRecordInfo = "arrpvpbattlerecordinfo";
        public const string arrBreakDownStressInfo = "arrbreakdownstressinfo";

        public const string arrNewCharInfo = "arrnewcharinfo";
        public const string arrSubCharInfo = "arrsubcharinfo";
        public const string arrCollectionCharListInfo = "arrcollectioncharlistinfo";
        public const string arrPvPBattlePenaltyInfo = "arrpvpbattlepenaltyinfo";
        public const string arrUserLevelUpInfo = "arruserlevelupinfo";
        public const string arrMissionInfo = "arrmissioninfo";
        public const string arrEventInfo = "arreventinfo";
        public const string arrRewardInfo = "arrrewardinfo";
        public const string arrAttendanceRewardInfo = "arrattendancerewardinfo";
        public const string arrNewPvPBattleTeamInfo = "arrnewpvpbattleteaminfo";
        /// <summary>
        /// The ForOpp key is a separate literal from the plain team key above it. The two sides of
        /// a match are sent under different keys.
        /// </summary>
        public const string arrNewPvPBattleTeamInfoForOpp = "arrnewpvpbattleteaminfoforopp";
        public const string arrTopRankingInfo = "arrtoprankinginfo";
        public const string arrMyRankingInfo = "arrmyrankinginfo";
        public const string arrWeeklyRewardInfo = "arrweeklyrewardinfo";

        /// <summary>
        /// From this group onward, each arr literal is identical to its member name, so the key can
        /// be read straight from the constant's name.
        /// </summary>
        public const string arrGachaCharInfo = "arrGachaCharInfo";
        public const string arrFixedGachaInfo = "arrFixedGachaInfo";
        public const string arrRemainFixedGachaOpenSec = "arrRemainFixedGachaOpenSec";

        public const string arrContinuePvEBattleInfo = "arrContinuePvEBattleInfo";
        public const string arrPvEBattleTeamInfo = "arrPvEBattleTeamInfo";
        public const string arrPvEBattleRoundInfo = "arrPvEBattleRoundInfo";

        public const string arrBossRewardInfo = "arrBossRewardInfo";

        public const string arrWeeklyRewardInfoForPvEBattle = "arrWeeklyRewardInfoForPvEBattle";
        public const string arrNotifyUpdateInfo = "arrNotifyUpdateInfo";

        public const string arrKakaoCPMInfo = "arrKakaoCPMInfo";

        /// <summary>
        /// Rune and skill stone collections get their own keys here, alongside the single-value
        /// keys RuneID, RuneIdx, RuneSlot and SkillStoneID.
        /// </summary>
        public const string arrRuneItemInvInfo = "arrRuneItemInvInfo";
        public const string arrRuneInfo = "arrRuneInfo";
        public const string arrSkillStoneInfo = "arrSkillStoneInfo";

        /// <summary>
        /// The detach and attach keys are a matched pair with a separate key for deleted runes.
        /// Each must be read through its own constant.
        /// </summary>
        public const string arrDetachEquipInfo = "arrDetachEquipInfo";
        public const string arrAttachEquipInfo = "arrAttachEquipInfo";
        public const string arrDelRuneInfo = "arrDelRuneInfo";

        public const string arrRecipeInfo = "arrRecipeInfo";

        /// <summary>
        /// These slot-list keys sit next to the single-slot keys Slot, EquipSlot and RuneSlot.
        /// arrRuneSlot ("arrRuneSlot") and RuneSlot ("RuneSlot") are different text, so a list and
        /// a single value never share a key.
        /// </summary>
        public const string arrSlot = "arrSlot";
        public const string arrEquipSlot = "arrEquipSlot";
        public const string arrRuneSlot = "arrRuneSlot";
        public const string arrMaterialInfo = "arrMaterialInfo";
        /// <summary>
        /// arrStoneSlot is the last constant in the class. A new key can go anywhere in the class,
        /// since order has no effect on a constant's value.
        /// </summary>
        public const string arrStoneSlot = "arrStoneSlot";
                
    }
}
