using System;

namespace SytaLin
{
	/// <summary>
	/// 각성 재료 아이템 수량 정보
	/// </summary>
	public partial class CAwakenMaterialInfo
	{
		//---------------------------------------------
		// Property
		//---------------------------------------------
		public EELEMENTAL_TYPE eElementalType;
		/// <summary>
		/// The grade is read with Convert.ToByte, so values outside 0 to 255 throw
		/// OverflowException.
		/// </summary>
		public Byte u8Grade;
		/// <summary>
		/// The count is read with Convert.ToInt16, so values above 32767 throw.
		/// </summary>
		public Int16 i16Cnt;
	}
}
