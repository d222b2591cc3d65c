/*
 * Payload holding two int-keyed string maps, which Json.NET writes under the short keys N01 and
 * N02.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SytaLin
{
	public class CNotifyCheckNotify : GarmeLia.Common.BaseNotify
	{
		[JsonProperty("N01")]
		public Dictionary<int, string> DicNoticeURL;

		[JsonProperty("N02")]
		public Dictionary<int, string> DicEventURL;


		/// <summary>
		/// Both maps start empty rather than null.
		/// </summary>
		public CNotifyCheckNotify()
		{
			DicNoticeURL = new Dictionary<int, string>();
			DicEventURL = new Dictionary<int, string>();
		}


	}
}
