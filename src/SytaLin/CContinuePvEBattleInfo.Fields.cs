using System;

namespace SytaLin
{
	/// <summary>
	/// 연속 PvE 스테이지 전투 정보
	/// </summary>
	public partial class CContinuePvEBattleInfo
	{
		//---------------------------------------------
		// Property
		//---------------------------------------------
		public Int16 i16BestRoundUnder50R;						// 50라운드 이하의 최고 기록 라운드
		/// <summary>
		/// The best record counts only rounds up to 50. It travels under C02.
		/// </summary>
		public Int32 i32BestPointUnder50R;						// 50라운드 이하의 최고 기록 포인트
		/// <summary>
		/// This is the gold left when the battle ended, under C03.
		/// </summary>
		public Int32 i32RemainGold;										// 전투가 종료되었을 때 남은 골드
	}
}
