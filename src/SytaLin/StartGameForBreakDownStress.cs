using System;
using BraveRix;

using GarmeLia.Common;

using Newtonsoft.Json;

/*
 * Namespace SytaLin Project
 */
namespace SytaLin {
	/**
	 * @see CStartGameForBreakDownStressRequest : GarmeLia.Common.BaseRequest
	 * @brief class : public
	 */
	public class CStartGameForBreakDownStressRequest : BaseRequest {

		/// <summary>
		/// The notify echoes the sticker id back.
		/// </summary>
		[JsonProperty(JsonConfig.R01)]
		public int i32StickerID = 0;

	}
	/**
	 * @see CStartGameForBreakDownStressNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CStartGameForBreakDownStressNotify : BaseNotify {

		[JsonProperty(JsonConfig.N01)]
		public int i32StickerID = 0;
		/// <summary>
		/// An Int16, capped at 32767.
		/// </summary>
		[JsonProperty(JsonConfig.N02)]
		public Int16 i16StressPoint = 0;
		/// <summary>
		/// The token issued when a game starts. The end-game requests return a field of the same
		/// name.
		/// </summary>
		[JsonProperty(JsonConfig.N03)]
		public int i32GameToken = 0;
		/// <summary>
		/// Always non-null by default.
		/// </summary>
		[JsonProperty(JsonConfig.N04)]
		public CCharInfo cLeaderCharInfo = new CCharInfo();

	}
} // namespace SytaLin
