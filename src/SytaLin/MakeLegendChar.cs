/*
 * Request and notify messages for making a legend character from a recipe. The request carries the
 * recipe, sub-character slots and recipe sub-info. The notify returns the made character, removed
 * slots and a money type and amount.
 */
using System;
using System.Collections.Generic;
using BraveRix;

using GarmeLia.Common;

using Newtonsoft.Json;

/*
 * Namespace SytaLin Project
 */
namespace SytaLin {
	/**
	 * @see CMakeLegendCharRequest : GarmeLia.Common.BaseRequest
	 * @brief class : public
	 */
	public class CMakeLegendCharRequest : BaseRequest {

		[JsonProperty(JsonConfig.R01)]
		public int i32RecipeID = 0;
		[JsonProperty(JsonConfig.R02)]
		public List<Int16> listSubCharSlot = new List<Int16>();
		[JsonProperty(JsonConfig.R02)]
		public List<CMakeCharRecipeSubInfo> listMakeCharRecipeSubInfo = new List<CMakeCharRecipeSubInfo>();

	}
	/**
	 * @see CMakeLegendCharNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CMakeLegendCharNotify : BaseNotify {

		/// <summary>
		/// Preset to an empty object, so it is non-null when the key is missing.
		/// </summary>
		[JsonProperty(JsonConfig.N01)]
		public CRecvCharInfo cMakeCharInfo = new CRecvCharInfo();
		[JsonProperty(JsonConfig.N02)]
		public List<Int16> listDelCharSlot = new List<Int16>();
		[JsonProperty(JsonConfig.N03)]
		public EMONEY_TYPE eMoneyType;
		/// <summary>
		/// Starts at 0 and stays 0 if the key is absent.
		/// </summary>
		[JsonProperty(JsonConfig.N04)]
		public int int32MoneyAmount = 0;

	}
} // namespace SytaLin
