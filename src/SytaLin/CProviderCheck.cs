using System; using GarmeLia.Common; using Newtonsoft.Json;
namespace SytaLin {
[ProtocolMember()] public class CProviderCheck
{
	/// <summary>
	/// The short JsonProperty keys are the wire names, so renaming a field is safe but changing a
	/// key breaks older clients.
	/// </summary>
	[JsonProperty("C01")] public string	strPromoCode; // 프로모션 코드
	[JsonProperty("C02")] public int	i32Category = 0;
	[JsonProperty("C03")] public string	strCategoryValue; // Category 0 : -1, Category 1 : -2, Category 2 : Uid, Category 3 : -3
	[JsonProperty("C04")] public string strBannerImgURL; // 배너 이미지 URL
	[JsonProperty("C05")] public string strBannerMarketLinkURL; // 배너를 터치하였을 경우 마켓으로 이동할 URL 
};
}
