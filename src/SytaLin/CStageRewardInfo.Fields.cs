using System;

namespace SytaLin
{
	/// <summary>
	/// 스테이지에서 얻게 될 보상 정보
	/// </summary>
	public partial class CStageRewardInfo
	{

		//---------------------------------------------
		// Property
		//---------------------------------------------
		public ECLEAR_NPC_STEP	eClearNPCStep;			// 클리어 유형
		/// <summary>
		/// Written as (int) and read back by unboxing. The incoming value must be a boxed Int32, or
		/// the cast throws.
		/// </summary>
		public EREWARD_TYPE			eRewardType;				// 보상 유형
		/// <summary>
		/// Its meaning depends on eRewardType. The converter does not check the pairing.
		/// </summary>
		public Int32								i32ItemID;					// 보상 값
		/// <summary>
		/// This is the count for the reward in i32ItemID.
		/// </summary>
		public Int32								i32ItemCnt;					// 보상 갯수
	}
}
