using System;
using System.Collections.Generic;

namespace SytaLin
{
	/// <summary>
	/// 예약된 스테이지 보상 정보
	/// </summary>
	public partial class CReservedStageRewardInfo
	{
		//---------------------------------------------
		// Property
		//---------------------------------------------
		public Int32								i32RewardGold;					// 보상 골드
		/// <summary>
		/// Player experience travels under C02, and character experience under C03.
		/// </summary>
		public Int32								i32RewardUserExp;				// 보상 플레이어 경험치
		public Int32								i32RewardCharExp;				// 보상 캐릭터 경험치
		/// <summary>
		/// Null entries are skipped when writing. A list of 3 with one null comes back with 2
		/// entries.
		/// </summary>
		public List<CStageRewardInfo>	listRewardInfo;					// 보상 정보 리스트
	}
}
