using BraveRix;

using GarmeLia.Common;

using Newtonsoft.Json;

/*
 * Namespace SytaLin Project
 */
namespace SytaLin {
	/**
	 * @see CSendSocialPointToMeNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CSendSocialPointToMeNotify : BaseNotify {

		/// <summary>
		/// This notify has no matching request in this file and carries only the balance.
		/// </summary>
		[JsonProperty(JsonConfig.N01)]
		public int i32RemainSocialPoint = 0;

	}
} // namespace SytaLin
