/*
 * Defines plain data classes marked ProtocolMember that carry ranking, reward, awakening material,
 * level, VIP, arena and period product state. Newtonsoft.Json writes each public field under a
 * short key such as C01 instead of its field name. Renaming a field therefore leaves the JSON
 * unchanged, while changing a key changes the payload format. Fields marked JsonIgnore are neither
 * written nor read, so a deserialized object holds their default values. Some classes nest others:
 * arena info holds its daily counts, and history and ranker entries hold team lists.
 */
using System;
using System.Collections.Generic;
using GarmeLia.Common;
using Newtonsoft.Json;

namespace SytaLin
{
    [ProtocolMember]
    public class CRankingInfo
    {
        [JsonProperty("C01")]
        public Int64 i64PID;
        [JsonProperty("C02")]
        public string strNickName;
        [JsonProperty("C03")]
        public int i32MainCharID;
        [JsonProperty("C04")]
        public int i32Rank;
        [JsonProperty("C05")]
        public int RankingPoint;
    }

    [ProtocolMember]
    public class CPriorityRewardInfo
    {
        /// <summary>
        /// A Byte, so priority ranges from 0 to 255.
        /// </summary>
        [JsonProperty("C01")]
        public Byte u8Priority;
        [JsonProperty("C02")]
        public EPAYMENT_TYPE ePaymentType;
        [JsonProperty("C03")]
        public int i32ItemID;
        [JsonProperty("C04")]
        public int i32ItemCnt;

        public CPriorityRewardInfo() { }
        /// <summary>
        /// Sets all four serialized fields at once. The parameterless constructor beside it leaves
        /// them at zero and the default enum value, and deserialization then fills them in.
        /// </summary>
        public CPriorityRewardInfo(Byte u8Priority, EPAYMENT_TYPE ePaymentType, int i32ItemID, int i32ItemCnt)
        {
            this.u8Priority = u8Priority;
            this.ePaymentType = ePaymentType;
            this.i32ItemID = i32ItemID;
            this.i32ItemCnt = i32ItemCnt;
        }
    }

    [ProtocolMember]
    public class CAwakenMaterialInfo
    {
        [JsonProperty("C01")]
        public EELEMENTAL_TYPE eElementalType;
        [JsonProperty("C02")]
        public Byte u8Grade;
        [JsonProperty("C03")]
        public Int16 i16Cnt;
        /// <summary>
        /// Not serialized, and neither constructor sets it, so it stays zero unless assigned later.
        /// </summary>
        [JsonIgnore]
        public Int16 i16PrevCnt;

        public CAwakenMaterialInfo() { }
        /// <summary>
        /// The parameter eElementType fills the field eElementalType, and i16PrevCnt is left at
        /// zero.
        /// </summary>
        public CAwakenMaterialInfo(EELEMENTAL_TYPE eElementType, Byte u8Grade, Int16 i16Cnt)
        {
            this.eElementalType = eElementType;
            this.u8Grade = u8Grade;
            this.i16Cnt = i16Cnt;
        }
    }
    [ProtocolMember]
    public class CPlayerLevelInfo
    {
        [JsonProperty("C01")]
        public Byte u8Lvl;
        /// <summary>
        /// Excluded from JSON, so only the current level travels in C01 and this field is zero
        /// after deserialization.
        /// </summary>
        [JsonIgnore]
        public Byte u8PrevLvl;
        [JsonProperty("C02")]
        public Byte u8ExpRatio;
        /// <summary>
        /// Nested reward object serialized under C03. It is null unless assigned.
        /// </summary>
        [JsonProperty("C03")]
        public CPlayerLevelUpRewardInfo cPlayerLevelUpRewardInfo;
    }
    /// <summary>
    /// The blank line does not detach this attribute, so it still applies to CCharLevelInfo.
    /// </summary>
    [ProtocolMember]

    public class CCharLevelInfo
    {
        [JsonProperty("C01")]
        public Int16 i16Slot;
        [JsonProperty("C02")]
        public Byte u8CharLvl;
        /// <summary>
        /// Character ID, grade and previous level stay off the wire, so the JSON carries only slot,
        /// level and experience.
        /// </summary>
        [JsonIgnore]
        public Int32 i32CharID;
        [JsonProperty("C03")]
        public Int32 i32CharExp;
        [JsonIgnore]
        public Byte u8CurGrade;
        [JsonIgnore]
        public Byte u8PrevCharLvl;
    }
    [ProtocolMember]
    public class CPlayerBaseInfo
    {
        [JsonProperty("C01")]
        public int i32ShardID;
        [JsonProperty("C02")]
        public string strShardName;
        [JsonProperty("C03")]
        public bool bIsRecommendShard;
        [JsonProperty("C04")]
        public string strNickName;
        [JsonProperty("C05")]
        public byte u8Lvl;
    }
    [ProtocolMember]
    public class CVIPInfo
    {
        [JsonProperty("C01")]
        public byte u8VIPLvl;
        [JsonProperty("C02")]
        public int i32VIPPoint;
        [JsonProperty("C03")]
        public bool bIsDailyReward;
        /// <summary>
        /// Not serialized, so a deserialized instance holds DateTime.MinValue here.
        /// </summary>
        [JsonIgnore]
        public DateTime dtRefreshDailyRewardTime;
    }
    [ProtocolMember]
    public class CVIPRewardContentsCntInfo
    {
        [JsonProperty("C01")]
        public byte u8MaxStaminaChargeCnt;       //스테미나 충전 횟수
        [JsonProperty("C02")]
        public Int16 i16MaxSpeicalStageCnt;     //특별 스테이지 횟수
        [JsonProperty("C03")]
        public byte u8MaxPvPBattleCnt;           //대전 도전 횟수
        [JsonProperty("C04")]
        public byte u8MaxArenaResetCnt;			//경쟁랭킹전 초기화 횟수
        [JsonProperty("C05")]
        public byte u8MaxResetDeathMatchCnt;     //PvP초기화 횟수
    }   

    [ProtocolMember]
    public class CRankingArenaHistoryInfo
    {
        [JsonProperty("C01")]
        public Int64 i64PID;
        [JsonProperty("C02")]
        public Int64 i64HistoryIdx;     // 테이블에 저장되는 히스토리 인덱스
        [JsonProperty("C03")]
        public Int64 i64OpponentPID;
        [JsonProperty("C04")]
        public string strNickName;
        [JsonProperty("C05")]
        public int i32TeamPower;
        [JsonProperty("C06")]
        public List<CTeamCharInfo> listTeamInfo = new List<CTeamCharInfo>();
        [JsonProperty("C07")]
        public bool bIsOffense;
        [JsonProperty("C08")]
        public bool bIsWin;        
        [JsonProperty("C09")]
        public int i32PrevRank;         // 공격 전 랭킹   
        [JsonProperty("C10")]
        public int i32CurRank;          // 공격 후 랭킹

        /// <summary>
        /// Only the integer i32ElpaseTime below is serialized, so this timestamp is
        /// DateTime.MinValue after deserialization.
        /// </summary>
        [JsonIgnore]
        public DateTime dtHistoryDate;  // 몇 시간이 지났는지 계산하기 위해
        [JsonProperty("C11")]
        public int i32ElpaseTime;
    }
    
    [ProtocolMember]
    public class CDailyRewardRankingArenaInfo
    {
        [JsonProperty("C01")]
        public Int64 i64PID;
        [JsonProperty("C02")]
        public int i32Rank;
        [JsonProperty("C03")]
        public bool bIsReward;
    }


    [ProtocolMember]
    public class CRankingArenaRankerInfo
    {
        [JsonProperty("C01")]
        public int i32Rank;
        [JsonProperty("C02")]
        public Int64 i64PID;
        [JsonProperty("C03")]
        public string strNickName;
        [JsonProperty("C04")]
        public int i32MainCharID;
        [JsonProperty("C05")]
        public List<CTeamCharInfo> listDefenceTeamInfo = new List<CTeamCharInfo>();
        [JsonProperty("C06")]
        public int i32TeamPower;
    }

    [System.Serializable]
    [ProtocolMember]
    public class CRankingArenaDailyCntInfo
    {
        [JsonProperty("C01")]
        public byte u8MaxResetCnt;
        [JsonProperty("C02")]
        public byte u8DailyResetCnt;
        [JsonProperty("C03")]
        public byte u8DailyPlayCnt;
        [JsonProperty("C04")]
        public Int16 i16DailyDefenceSuccessCnt;
        [JsonProperty("C05")]
        public byte u8DailyCoolTimeRemoveCnt;

        /// <summary>
        /// Not serialized, so like the VIP refresh time it reads DateTime.MinValue after
        /// deserialization.
        /// </summary>
        [JsonIgnore]
        public DateTime dtRefreshDailyCntTime;
    }

    [System.Serializable]
    [ProtocolMember]
    public class CRankingArenaInfo
    {
        [JsonProperty("C01")]
        public Int64 i64PID;
        [JsonProperty("C02")]
        public string strNickName;
        [JsonProperty("C03")]
        public int i32Rank;
        [JsonProperty("C04")]
        public int i32ArenaPoint;
        [JsonProperty("C05")]
        public int i32MainCharID;
        [JsonProperty("C06")]
        public byte u8DefenceTeamCnt;   // 배치팀 유무 확인
        [JsonProperty("C07")]        
        public CRankingArenaDailyCntInfo cDailyCntInfo = new CRankingArenaDailyCntInfo();
        [JsonProperty("C08")]
        public bool bHasHistory = false;
    }
    // PeriodProductTable 기본 테이블에서 유아이에 보여줄때 사용하는 정보
    [ProtocolMember]
    public class CPeriodProductInfo
    {
        [JsonProperty("C01")]
        public int i32ProductID;            // 상품 ID
        [JsonProperty("C02")]
        public EPRODUCT_TYPE eProductType;  // 기간제 타입 , 월정액 , 주정액
        [JsonProperty("C03")]
        public int i32RemainExpireTime;     // 만료되는 기간
        /// <summary>
        /// DateTime.Now is evaluated in local time at each construction. Because the field is not
        /// serialized, a deserialized object gets the moment it was deserialized, not a transmitted
        /// expiry.
        /// </summary>
        [JsonIgnore]
        public DateTime dtExpireProductTime = DateTime.Now;     // 만료되는 시간
        [JsonIgnore]
        public DateTime dtRefreshDailyRewardTime = DateTime.Now;    // 일일 리셋되는 시간
    }
    [ProtocolMember]
    public class CCharExtraInfo
    {
        /// <summary>
        /// Starts at 1, so a payload without C01 leaves the level at 1 rather than 0.
        /// </summary>
        [JsonProperty("C01")]
        public byte u8CharLvl = 1;

        [JsonProperty("C02")]
        public byte u8ReinforceLvl;

        [JsonProperty("C03")]
        public bool bIsAwakening = false;

        public CCharExtraInfo() {}
    }

}
