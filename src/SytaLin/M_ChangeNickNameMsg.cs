using GarmeLia.Common; using Newtonsoft.Json;

namespace SytaLin {
public class CChangeNickNameRequest : BaseRequest
{
	[JsonProperty("R01")] public string		strNickName;		// 수신한 유저의 변경할 닉네임	//
};
public class CChangeNickNameNotify : BaseNotify
{
	[JsonProperty("N01")] public string		strNickName;		// 성공시 변경된 유저의 닉네임	//

	/// <summary>
	/// Defaults to -1, so a notify that never sets it stays distinguishable from a zero balance.
	/// </summary>
	[JsonProperty("N02")] public int		i32RemainDiamond	= -1;	// 닉네임 변경하면서 차감된 다이아, (절대값)
};
}
