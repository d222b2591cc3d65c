/*
 * Revenge-battle start messages: the request sends a cash flag, and the notify returns a game
 * token.
 */
using GarmeLia.Common; using Newtonsoft.Json;

namespace SytaLin {
public class CStartGameForBattleforRevengeRequest : BaseRequest
{
	[JsonProperty("R01")] public bool		blsIsCash;
};
public class CStartGameForBattleforRevengeNotify : BaseNotify
{
	[JsonProperty("N01")] public int			i32GameToken;				//게임 토큰
	[JsonProperty("N02")] public int			i32RemainDiamond;			//남은 다이아
	/// <summary>
	/// Preset so a missing N03 key leaves an object, not null.
	/// </summary>
	[JsonProperty("N03")] public CCharInfo		cLeaderCharInfo = new CCharInfo();		// 대장 캐릭터 정보
};
}
