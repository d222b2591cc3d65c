using System;

namespace SytaLin
{
	/// <summary>
	/// 아레나 일일 횟수 정보
	/// </summary>
	public partial class CRankingArenaDailyCntInfo
	{
		//---------------------------------------------
		// Property
		//---------------------------------------------
		public Byte u8MaxResetCnt;							// 하루 최대 초기화 횟수
		/// <summary>
		/// Today's reset count travels under C02, separate from the daily maximum in C01.
		/// </summary>
		public Byte u8DailyResetCnt;							// 오늘 초기화 횟수
		public Byte u8DailyPlayCnt;							// 오늘 도전 횟수
		/// <summary>
		/// The defence success count is the only Int16 in this record. The others are bytes.
		/// </summary>
		public Int16 i16DailyDefenceSuccessCnt;				// 오늘 방어 성공 횟수
		/// <summary>
		/// The cooldown removal count travels under C05.
		/// </summary>
		public Byte u8DailyCoolTimeRemoveCnt;				// 오늘 쿨타임 제거 횟수
	}
}
