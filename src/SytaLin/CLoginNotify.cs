/*
 * Extends BaseNotify with the player's full state in one object: player records, character,
 * equipment, rune and skill stone inventories, stages, buffs, missions, events, mode data, server
 * URLs, and penalty and limit values, under keys up to N43. Most collections and records start
 * non-null, so absent keys read as empty. The URL strings, cAttendanceInfo, listPeriodProductInfo,
 * DicGameContentsConfig, cProviderCheck, cBoastInfo and listFreeGachaInfo have no initializer and
 * stay null when absent, so readers must null-check them.
 */
namespace SytaLin
{
    using Newtonsoft.Json;
    using GarmeLia.Common;
    using System.Collections.Generic;

    public class CLoginNotify : BaseNotify
    {
        [JsonProperty("N01")]
        public List<CPlayerBaseInfo> listPlayerInfo = new List<CPlayerBaseInfo>();
        [JsonProperty("N02")]
        public CPlayerInfo cPlayerInfo = new CPlayerInfo();
        [JsonProperty("N03")]
        public bool bIsOpenProfile;
        [JsonProperty("N04")]
        public bool bIsBlockMessage;
        /// <summary>
        /// Newtonsoft.Json writes int dictionary keys as JSON property names, so an entry 5 → 120
        /// becomes {"5":120} and is parsed back to int.
        /// </summary>
        [JsonProperty("N05")]
        public Dictionary<int, int> DicRemainSpecialActOpenSec = new Dictionary<int, int>();
        [JsonProperty("N06")]
        public Dictionary<int, int> DicRemainFixedGachaOpenSec = new Dictionary<int, int>();
        [JsonProperty("N07")]
        public List<CCharInfo> listCharInvInfo = new List<CCharInfo>();
        /// <summary>
        /// This dictionary is keyed by a 16-bit slot number, so each slot maps to at most one item
        /// record.
        /// </summary>
        [JsonProperty("N08")]
        public Dictionary<short, CEquipItemInfo> DicEquipItemInvInfo = new Dictionary<short, CEquipItemInfo>();
        [JsonProperty("N09")]
        public Dictionary<short, int> DicRuneItemInvInfo = new Dictionary<short, int>();
        [JsonProperty("N10")]
        public List<CStageInfo> listStageInfo = new List<CStageInfo>();
        [JsonProperty("N11")]
        public List<CBuffInfo> listBuffInfo = new List<CBuffInfo>();
        [JsonProperty("N12")]
        public List<int> listCollectionCharInfo = new List<int>();
        [JsonProperty("N13")]
        public List<CPvPBattleDefenceRecordInfo> listPvPBattleDefenceRecordInfo = new List<CPvPBattleDefenceRecordInfo>();
        [JsonProperty("N14")]
        public Dictionary<int, int> DicBreakDownStressInfo = new Dictionary<int, int>();
        [JsonProperty("N15")]
        public List<CMissionInfo> listMissionInfo = new List<CMissionInfo>();
        [JsonProperty("N16")]
        public List<CEventInfo> listEventInfo = new List<CEventInfo>();
        /// <summary>
        /// This field has no initializer, so it is null when key N17 is absent.
        /// </summary>
        [JsonProperty("N17")]
        public CAttendanceInfo cAttendanceInfo;
        [JsonProperty("N18")]
        public CDeathMatchInfo cDeathMatchInfo = new CDeathMatchInfo();
        [JsonProperty("N19")]
        public List<CAwakenMaterialInfo> listAwakenMaterialInfo = new List<CAwakenMaterialInfo>();
        [JsonProperty("N20")]
        public Dictionary<short, int> DicSkillStoneItemInvInfo = new Dictionary<short, int>();
        [JsonProperty("N21")]
        public CVIPInfo cVIPInfo = new CVIPInfo();
        [JsonProperty("N22")]
        public short i16MailCnt;
        /// <summary>
        /// Both URL strings are null when their keys are absent.
        /// </summary>
        [JsonProperty("N23")]
        public string strCommunityServerURL;
        [JsonProperty("N24")]
        public string strChattingServerURL;
        [JsonProperty("N25")]
        public bool bIsReviewServer;
        /// <summary>
        /// The field starts at ePenaltyType_Invalid, which is the value left when key N26 is
        /// absent.
        /// </summary>
        [JsonProperty("N26")]
        public ePenaltyType PenaltyType = ePenaltyType.ePenaltyType_Invalid;
        /// <summary>
        /// This defaults to -1, so a missing key stays distinct from a 0 that was sent.
        /// </summary>
        [JsonProperty("N27")]
        public int i32RemainPenaltyTime = -1;
        [JsonProperty("N28")]
        public int i32ShardID;
        [JsonProperty("N29")]
        public int i32GMTTime;
        [JsonProperty("N30")]
        public List<CPeriodProductInfo> listPeriodProductInfo;
        /// <summary>
        /// This has no initializer and is null when N31 is absent, so check it for null before any
        /// lookup.
        /// </summary>
        [JsonProperty("N31")]
        public Dictionary<string, bool> DicGameContentsConfig;
        [JsonProperty("N32")]
        public List<string> listWebEventURL = new List<string>();
        [JsonProperty("N33")]
        public short i16LimitCnt;
        [JsonProperty("N34")]
        public int i32RemainRefreshLimitTime;
        [JsonProperty("N35")]
        public Dictionary<int, int> DicMonthlyLimitedCashShopOpenSec = new Dictionary<int, int>();
        [JsonProperty("N36")]
        public int i32CPICnt;
        [JsonProperty("N38")]
        public CProviderCheck cProviderCheck;
        [JsonProperty("N39")]
        public CBoastInfo cBoastInfo;
        [JsonProperty("N40")]
        public List<CFreeGachaInfo> listFreeGachaInfo;
        /// <summary>
        /// All three revenge counters are bytes, so each one is limited to 0 to 255.
        /// </summary>
        [JsonProperty("N41")]
        public byte u8BattleforRevengeCnt;
        [JsonProperty("N42")]
        public byte u8BattleforRevengeCntForCash;
        [JsonProperty("N43")]
        public byte u8BattleforRevengeWinCnt;
    }
}
