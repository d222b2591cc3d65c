using GarmeLia.Common; using Newtonsoft.Json;

namespace SytaLin {

public class CRewardCPINotify : BaseNotify
{
	/// <summary>
	/// Both values are reported after the reward is applied, not as the amounts granted.
	/// </summary>
	[JsonProperty("N01")] public int		i32CPICnt;				//현재 보유 CPI
	[JsonProperty("N02")] public short		i16MailCnt;				//수령한 메일 갯수	
};
}
