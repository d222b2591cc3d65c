/*
 * Holds a character's slot, team indexes, growth values, skills and attached equipment, and fills
 * them from SQL rows. CCharInfo.SetData copies one row into the scalar fields and packs four skill
 * column pairs into DicSkillInfo. CEquipItemInfo.SetData copies an item row and builds DicRuneInfo
 * from up to five rune column pairs. CSkillInfo and CRuneInfo are the entries of those
 * dictionaries, and neither SetData fills DicAttachEquipInfo.
 */
using Newtonsoft.Json;
using GarmeLia.Common;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace SytaLin
{
    // 캐릭터 정보
    [Serializable]
    [ProtocolMember]
    public class CCharInfo
    {
        [JsonProperty("C01")]
        public Int16 i16Slot;

        [JsonProperty("C02")]
        public bool bIsAwakening;

        [JsonProperty("C03")]
        public byte u8CurGrade;

        [JsonProperty("C04")]
        public int i32CharID;

        [JsonProperty("C05")]
        public byte u8CharLvl;

        [JsonProperty("C06")]
        public int i32CharExp;

        [JsonProperty("C07")]
        public byte u8ReinforceLvl;

        [JsonProperty("C08")]
        public byte u8ReinforcePoint;

        [JsonProperty("C09")]
        public byte u8PartyIdx;

        [JsonProperty("C10")]
        public byte u8PvPBattleTeamIdx;

        [JsonProperty("C11")]
        public byte u8ArenaDefenceTeamIdx;

        [JsonProperty("C12")]
        public byte u8ArenaOffenseTeamIdx;

        [JsonProperty("C13")]
        public byte u8InfinityPvEBattleTeamIdx;

        /// <summary>
        /// Keys come from a counter in SetData that rises only when a skill is added, so they run
        /// 0, 1, 2 over the non-zero skills rather than matching the column number.
        /// </summary>
        [JsonProperty("C14")]
        public Dictionary<byte, CSkillInfo> DicSkillInfo = new Dictionary<byte, CSkillInfo>(); // <추가장착Idx, Info>

        [JsonProperty("C15")]
        public Dictionary<EEQUIP_TYPE, CEquipItemInfo> DicAttachEquipInfo = new Dictionary<EEQUIP_TYPE, CEquipItemInfo>();

        /// <summary>
        /// Each cast unboxes the column value, so the SQL type must match exactly (Slot smallint,
        /// byte fields tinyint, CharID int), and a DBNull value throws InvalidCastException. Skills
        /// go in with Dictionary.Add, so calling SetData twice on one instance throws on the
        /// repeated key 0 once any skill is non-zero.
        /// </summary>
        public void SetData(SqlDataReader sqlData)
        {
            i16Slot = (Int16)sqlData["Slot"];
            u8PartyIdx = (byte)sqlData["PartyIdx"];
            u8PvPBattleTeamIdx = (byte)sqlData["PvPBattleTeamIdx"];
            u8ArenaDefenceTeamIdx = (byte)sqlData["ArenaDefenceTeamIdx"];
            u8ArenaOffenseTeamIdx = (byte)sqlData["ArenaOffenseTeamIdx"];
            u8InfinityPvEBattleTeamIdx = (byte)sqlData["InfinityPvEBattleTeamIdx"];
            i32CharID = (int)sqlData["CharID"];
            i32CharExp = (int)sqlData["CharExp"];
            u8CharLvl = (byte)sqlData["CharLvl"];
            // The column is read as a tinyint, and Convert.ToBoolean maps 0 to false and any other
            // value to true.
            bIsAwakening = Convert.ToBoolean((byte)sqlData["IsAwakening"]);
            u8CurGrade = (byte)sqlData["CurGrade"];
            u8ReinforceLvl = (byte)sqlData["ReinforceLvl"];
            u8ReinforcePoint = (byte)sqlData["ReinforcePoint"];
            // Slot counter shared by the four blocks below; it advances only after an Add.
            byte u8SkillInvIdx = 0;
            int i32SkillID;
            int i32SkillStoneID;

            // A zero skill ID marks an empty column pair, and that pair's stone ID is dropped with
            // it. Example: Skill1ID 0, Skill2ID 12, Skill3ID 0 and Skill4ID 30 give keys 0 and 1,
            // holding skills 12 and 30.
            i32SkillID = (int)sqlData["Skill1ID"];
            i32SkillStoneID = (int)sqlData["SkillStoneID1"];
            if (i32SkillID != 0)
                DicSkillInfo.Add(u8SkillInvIdx++, new CSkillInfo(i32SkillID, i32SkillStoneID));

            i32SkillID = (int)sqlData["Skill2ID"];
            i32SkillStoneID = (int)sqlData["SkillStoneID2"];
            if (i32SkillID != 0)
                DicSkillInfo.Add(u8SkillInvIdx++, new CSkillInfo(i32SkillID, i32SkillStoneID));

            i32SkillID = (int)sqlData["Skill3ID"];
            i32SkillStoneID = (int)sqlData["SkillStoneID3"];
            if (i32SkillID != 0)
                DicSkillInfo.Add(u8SkillInvIdx++, new CSkillInfo(i32SkillID, i32SkillStoneID));

            i32SkillID = (int)sqlData["Skill4ID"];
            i32SkillStoneID = (int)sqlData["SkillStoneID4"];
            if (i32SkillID != 0)
                DicSkillInfo.Add(u8SkillInvIdx++, new CSkillInfo(i32SkillID, i32SkillStoneID));
        }
    }


    /// <summary>
    /// Its fields have no JsonProperty, so Newtonsoft.Json keys them by field name instead of by a
    /// Cxx code.
    /// </summary>
    [Serializable]
    [ProtocolMember]
    public class CSkillInfo
    {
        public int i32SkillID;
        public int i32SkillStoneID;

        public CSkillInfo() { }
        public CSkillInfo(int i32SkillID, int i32SkillStoneID)
        {
            this.i32SkillID = i32SkillID;
            this.i32SkillStoneID = i32SkillStoneID;
        }
    }


    /// <summary>
    /// u8RuneIdx repeats the DicRuneInfo key the entry is stored under, and CEquipItemInfo.SetData
    /// sets both from the same counter.
    /// </summary>
    [Serializable]
    [ProtocolMember]
    public class CRuneInfo
    {
        [JsonProperty("C01")]
        public byte u8RuneIdx;

        [JsonProperty("C02")]
        public int i32RuneID;

        [JsonProperty("C03")]
        public int i32RuneData;
    }


    // Equip Info
    [Serializable]
    [ProtocolMember]
    public class CEquipItemInfo
    {
        [JsonProperty("C01")]
        public Int64 i64ItemDBID;

        [JsonProperty("C02")]
        public int i32BaseEquipID;

        [JsonProperty("C03")]
        public byte u8ReinforceLvl;

        /// <summary>
        /// Keys run from 0 to RuneCnt − 1 and stop at 4, because SetData checks only five rune
        /// slots.
        /// </summary>
        [JsonProperty("C04")]
        public Dictionary<byte, CRuneInfo> DicRuneInfo = new Dictionary<byte, CRuneInfo>(); // <RuneDeckIndex, CRuneInfo>


        /// <summary>
        /// Reads ItemDBID as bigint, BaseEquipID as int and ReinforceLvl as tinyint, and each cast
        /// throws on DBNull or a mismatched type. Runes go in with Add, so a second call on the
        /// same instance throws on key 0 when RuneCnt is above zero.
        /// </summary>
        public void SetData(SqlDataReader sqlData)
        {
            i64ItemDBID = (Int64)sqlData["ItemDBID"];
            i32BaseEquipID = (int)sqlData["BaseEquipID"];
            u8ReinforceLvl = (byte)sqlData["ReinforceLvl"];

            // RuneCnt sets how many of the five column pairs become entries, but all five pairs
            // are still read, so each RuneIDn and RuneDatan column must exist and be non-null.
            // Example: RuneCnt 2 keeps pairs 1 and 2 under keys 0 and 1; RuneCnt 0 leaves the
            // dictionary empty; RuneCnt 9 still yields five.
            byte u8RuneCnt = (byte)sqlData["RuneCnt"];
            byte u8NowRuneCnt = 0;
            int i32RuneID = (int)sqlData["RuneID1"];
            int i32RuneLevel = (int)sqlData["RuneData1"];
            // Unlike the skill blocks, a rune pair inside the count is added even when its ID is
            // zero.
            if (u8NowRuneCnt < u8RuneCnt)
            {
                CRuneInfo cRuneInfo = new CRuneInfo();
                cRuneInfo.u8RuneIdx = u8NowRuneCnt;
                cRuneInfo.i32RuneID = i32RuneID;
                cRuneInfo.i32RuneData = i32RuneLevel;
                DicRuneInfo.Add(u8NowRuneCnt, cRuneInfo);
            }

            u8NowRuneCnt = 1;
            i32RuneID = (int)sqlData["RuneID2"];
            i32RuneLevel = (int)sqlData["RuneData2"];
            if(u8NowRuneCnt < u8RuneCnt)
            {
                CRuneInfo cRuneInfo = new CRuneInfo();
                cRuneInfo.u8RuneIdx = u8NowRuneCnt;
                cRuneInfo.i32RuneID = i32RuneID;
                cRuneInfo.i32RuneData = i32RuneLevel;
                DicRuneInfo.Add(u8NowRuneCnt, cRuneInfo);
            }

            u8NowRuneCnt = 2;
            i32RuneID = (int)sqlData["RuneID3"];
            i32RuneLevel = (int)sqlData["RuneData3"];
            if (u8NowRuneCnt < u8RuneCnt)
            {
                CRuneInfo cRuneInfo = new CRuneInfo();
                cRuneInfo.u8RuneIdx = u8NowRuneCnt;
                cRuneInfo.i32RuneID = i32RuneID;
                cRuneInfo.i32RuneData = i32RuneLevel;
                DicRuneInfo.Add(u8NowRuneCnt, cRuneInfo);
            }

            u8NowRuneCnt = 3;
            i32RuneID = (int)sqlData["RuneID4"];
            i32RuneLevel = (int)sqlData["RuneData4"];
            if (u8NowRuneCnt < u8RuneCnt)
            {
                CRuneInfo cRuneInfo = new CRuneInfo();
                cRuneInfo.u8RuneIdx = u8NowRuneCnt;
                cRuneInfo.i32RuneID = i32RuneID;
                cRuneInfo.i32RuneData = i32RuneLevel;
                DicRuneInfo.Add(u8NowRuneCnt, cRuneInfo);
            }

            u8NowRuneCnt = 4;
            i32RuneID = (int)sqlData["RuneID5"];
            i32RuneLevel = (int)sqlData["RuneData5"];
            if (u8NowRuneCnt < u8RuneCnt)
            {
                CRuneInfo cRuneInfo = new CRuneInfo();
                cRuneInfo.u8RuneIdx = u8NowRuneCnt;
                cRuneInfo.i32RuneID = i32RuneID;
                cRuneInfo.i32RuneData = i32RuneLevel;
                DicRuneInfo.Add(u8NowRuneCnt, cRuneInfo);
            }
        }
    }
}
