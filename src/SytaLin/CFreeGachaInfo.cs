using GarmeLia.Common; using Newtonsoft.Json;
using System;
namespace SytaLin {
[ProtocolMember()] public class CFreeGachaInfo
{
	/// <summary>
	/// Free gacha types start at 1, so an unset enum field serializes as 0, which matches no shop.
	/// </summary>
	[JsonProperty("C01")] public EFREE_GACHA_TYPE	eFreeGachaType;	// 무료 가챠 타입
	[JsonProperty("C02")] public int				i32ID				= 0;							// 무료 가챠 상품 ID
	[JsonProperty("C03")] public int				i32RemainRefreshTime= 0;							// 무료 가챠 상품 리프레시 시간
    [JsonIgnore]public DateTime					dtRefreshTime;
	/// <summary>
	/// Neither this flag nor dtRefreshTime is sent; only C01 to C03 go on the wire.
	/// </summary>
	[JsonIgnore]public bool						bIsFirst			= false;	// 무료 가챠 상품 첫시간 여부
};
}
