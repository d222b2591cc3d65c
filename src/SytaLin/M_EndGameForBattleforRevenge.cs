using GarmeLia.Common; using Newtonsoft.Json;

namespace SytaLin {
public class CEndGameForBattleforRevengeRequest : BaseRequest
{
	/// <summary>
	/// Must echo the token returned by the start notify for this battle.
	/// </summary>
	[JsonProperty("R01")] public int			i32GameToken;
	/// <summary>
	/// Gold is a short, so a reported reward above 32767 cannot be sent.
	/// </summary>
	[JsonProperty("R02")] public short			i16RewardGold; //획득한 골드
};
public class CEndGameForBattleforRevengeNotify : BaseNotify
{
	[JsonProperty("N01")] public int			i32RemainGold;					//남은 골드
	/// <summary>
	/// Free and cash revenge counts are tracked separately; each is a byte.
	/// </summary>
	[JsonProperty("N02")] public byte			u8BattleforRevengeCnt;			//복수전 잔여횟수 무료
	[JsonProperty("N03")] public byte			u8BattleforRevengeCntForCash;	//캐시복수전 잔여횟수 캐쉬
	[JsonProperty("N04")] public byte			u8BattleforRevengeWinCnt;		//연승 횟수
};
}
