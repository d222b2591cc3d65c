/*
 * Stage reward data serialized under short keys. Each CStageRewardInfo holds one reward item, and
 * a reserved set holds gold and experience amounts plus a list of such items.
 */
using GarmeLia.Common;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SytaLin
{
    [ProtocolMember]
    public class CStageRewardInfo
    {
        [JsonProperty("C01")]
        public ECLEAR_NPC_STEP eClearNPCStep;

        [JsonProperty("C02")]
        public EREWARD_TYPE eRewardType;

        [JsonProperty("C03")]
        public Int32 i32ItemID;

        [JsonProperty("C04")]
        public Int32 i32ItemCnt;

        /// <summary>
        /// Parameterless constructor leaves all four fields at their defaults.
        /// </summary>
        public CStageRewardInfo() { }

        public CStageRewardInfo(ECLEAR_NPC_STEP eClearNPCStep, EREWARD_TYPE eRewardType, Int32 i32ItemID, Int32 i32ItemCnt)
        {
            this.eClearNPCStep = eClearNPCStep;
            this.eRewardType = eRewardType;
            this.i32ItemID = i32ItemID;
            this.i32ItemCnt = i32ItemCnt;
        }

        /// <summary>
        /// Shorthand for rewards not tied to an NPC clear step; it fixes eClearNPCStep to
        /// eClearNPCStep_None.
        /// </summary>
        public CStageRewardInfo(EREWARD_TYPE eRewardType, Int32 i32ItemID, Int32 i32ItemCnt)
        {
            this.eClearNPCStep = ECLEAR_NPC_STEP.eClearNPCStep_None;
            this.eRewardType = eRewardType;
            this.i32ItemID = i32ItemID;
            this.i32ItemCnt = i32ItemCnt;
        }
    }

    [ProtocolMember]
    public class CReservedStageRewardInfo
    {
        /// <summary>
        /// The three amounts default to -1 and serialize as -1 when never assigned; the list starts
        /// empty, not null.
        /// </summary>
        [JsonProperty("C01")]
        public Int32 i32RewardGold = -1;

        [JsonProperty("C02")]
        public Int32 i32RewardUserExp = -1;

        [JsonProperty("C03")]
        public Int32 i32RewardCharExp = -1;

        [JsonProperty("C04")]
        public List<CStageRewardInfo> listRewardInfo = new List<CStageRewardInfo>();
    }
}
