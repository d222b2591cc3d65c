using System; using GarmeLia.Common; using Newtonsoft.Json;

namespace SytaLin {

[ProtocolMember()] public class CBoastInfo
{
	/// <summary>
	/// Byte counters hold at most 255; the wire key, not the field name, is what is serialized.
	/// </summary>
	[JsonProperty("C01")] public byte	u8DailyPvPBattleWinCnt = 0; //  하루동안의 PvP 전투 승리횟수
	[JsonProperty("C02")] public byte	u8DailyMissionCompleteCnt = 0; // 하루동안의 미션 완료 횟수 
	[JsonProperty("C03")] public byte	u8DailyRankingArenaWinCnt = 0; // 하루동안의 랭킹아레나 전투 승리 횟수
    /// <summary>
    /// JsonIgnore keeps this server-side only; clients never receive the refresh time.
    /// </summary>
    [JsonIgnore]public DateTime		dtRefreshDailyTime;		// 자랑하기정보가 갱신된 일시
};
}
