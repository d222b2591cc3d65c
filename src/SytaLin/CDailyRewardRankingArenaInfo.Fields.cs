using System;

namespace SytaLin
{
	/// <summary>
	/// 아레나 일일 보상 정보
	/// </summary>
	public partial class CDailyRewardRankingArenaInfo
	{
		//---------------------------------------------
		// Property
		//---------------------------------------------
		public Int64 i64PID;									// 플레이어ID
		/// <summary>
		/// This is the rank the daily reward was based on, under C02.
		/// </summary>
		public Int32 i32Rank;									// 보상 기준이 된 랭킹
		/// <summary>
		/// Whether the reward was claimed travels under C03.
		/// </summary>
		public Boolean bIsReward;								// 보상 수령 여부
	}
}
