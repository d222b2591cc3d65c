/*
 * Describes one PvP defence record: its index, the opponent's player ID and nickname, team power,
 * outcome, gold reward and flags, elapsed time, and a list of CTeamCharInfo entries.
 */
using Newtonsoft.Json;
using GarmeLia.Common;
using System.Collections.Generic;

namespace SytaLin
{
    [ProtocolMember]
    public class CPvPBattleDefenceRecordInfo
    {
        [JsonProperty("C01")]
        public long i64RecordIdx;

        [JsonProperty("C02")]
        public long I64OpponentPID;

        [JsonProperty("C03")]
        public string strNickName;

        [JsonProperty("C04")]
        public int i32TeamPower;

        [JsonProperty("C05")]
        public bool bDefenceSuccess;

        [JsonProperty("C06")]
        public int i32RewardGold;

        [JsonProperty("C07")]
        public bool bIsReward;

        [JsonProperty("C08")]
        public bool bIsRevenge;

        [JsonProperty("C09")]
        public int i32ElapsePvPBattleTime;

        /// <summary>
        /// Starts empty rather than null, so callers can add entries without a null check.
        /// </summary>
        [JsonProperty("C10")]
        public List<CTeamCharInfo> listTeamCharInfo = new List<CTeamCharInfo>();
    }
}
