/*
 * Plain data class serialized by Newtonsoft.Json under short keys C01 to C03 for its three fields.
 */
using GarmeLia.Common;
using System;
using Newtonsoft.Json;

namespace SytaLin
{
	[ProtocolMember]
	public class CContinuePvEBattleInfo
	{
		[JsonProperty("C01")]
		public Int16 i16BestRoundUnder50R;

		[JsonProperty("C02")]
		public Int32 i32BestPointUnder50R;

		[JsonProperty("C03")]
		public Int32 i32RemainGold;
	}
}
