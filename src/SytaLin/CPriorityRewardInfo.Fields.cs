using System;

namespace SytaLin
{
	/// <summary>
	/// 우선 보상 정보
	/// </summary>
	public partial class CPriorityRewardInfo
	{
		//---------------------------------------------------------
		// Field
		//---------------------------------------------------------
		public Byte u8Priority;						// 우선순위
		/// <summary>
		/// Written as (int). Reading unboxes it, so it must arrive as a boxed Int32.
		/// </summary>
		public EPAYMENT_TYPE ePaymentType;			// 재화 유형
		/// <summary>
		/// For a Cash payment, i32ItemCnt holds the cash amount. For an Item payment, this ID names
		/// the currency.
		/// </summary>
		public Int32 i32ItemID;						// 재화 타입ID
		/// <summary>
		/// The count travels under C04 through Convert.ToInt32.
		/// </summary>
		public Int32 i32ItemCnt;					// 재화 아이템 개수
		// EPaymentType::Cash : 캐쉬 갯수
		// EPaymentType::Item : 재화 타입
	}
}
