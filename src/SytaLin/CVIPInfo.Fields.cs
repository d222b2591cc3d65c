using System;

namespace SytaLin
{
	/// <summary>
	/// VIP 레벨 보상 정보
	/// </summary>
	public partial class CVIPInfo
	{
		//---------------------------------------------
		// Property
		//---------------------------------------------
		public Byte u8VIPLvl;								// 플레이어의 VIP 레벨
		/// <summary>
		/// VIP points travel under C02.
		/// </summary>
		public Int32 i32VIPPoint;							// 플레이어의 보유 VIP포인트
		/// <summary>
		/// This shows whether today's reward has been claimed. It travels under C03.
		/// </summary>
		public Boolean bIsDailyReward;						// 일일 보상 수령 여부
	}
}
