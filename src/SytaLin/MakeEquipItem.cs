/*
 * Request and notify messages for making equipment from a recipe. The request gives the recipe and
 * sub-equipment slots. The notify returns the new slot, item identifiers, removed slots, a
 * material count and a money type and amount.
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
	 * @see CMakeEquipItemRequest : GarmeLia.Common.BaseRequest
	 * @brief class : public
	 */
	public class CMakeEquipItemRequest : BaseRequest {

		[JsonProperty(JsonConfig.R01)]
		public int i32RecipeID = 0;
		[JsonProperty(JsonConfig.R02)]
		public List<Int16> listSubEquipSlot = new List<Int16>();

	}
	/**
	 * @see CMakeEquipItemNotify : GarmeLia.Common.BaseNotify
	 * @brief class : public
	 */
	public class CMakeEquipItemNotify : BaseNotify {

		[JsonProperty(JsonConfig.N01)]
		public short i16MakeEquipSlot = 0;
		[JsonProperty(JsonConfig.N02)]
		public int i32MakeEquipID = 0;
		/// <summary>
		/// Has no initializer, so it is 0 when the key is absent.
		/// </summary>
		[JsonProperty(JsonConfig.N03)]
		public long i64MakeItemDBID;
		/// <summary>
		/// short and Int16 are the same type, so the List&lt;Int16&gt; initializer matches the
		/// declared List&lt;short&gt;.
		/// </summary>
		[JsonProperty(JsonConfig.N04)]
		public List<short> listDelEquipSlot = new List<Int16>();
		[JsonProperty(JsonConfig.N05)]
		public int i32EquipMaterialCnt = 0;
		[JsonProperty(JsonConfig.N06)]
		public EMONEY_TYPE eMoneyType;
		[JsonProperty(JsonConfig.N07)]
		public int i32MoneyAmount;

	}
} // namespace SytaLin
