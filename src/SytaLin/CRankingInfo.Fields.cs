using System;

namespace SytaLin
{
	/// <summary>
	/// 랭킹 정보
	/// </summary>
	public partial class CRankingInfo
	{
		//---------------------------------------------
		// Property
		//---------------------------------------------
		public Int64	i64PID;									// LiveRankingType::Level에서만 사용
		/// <summary>
		/// This is filled only for LiveRankingType::Level. A null nickname writes no C02 key, and
		/// reading then leaves the field unchanged.
		/// </summary>
		public String	strNickName;						// LiveRankingType::Level에서만 사용
		public Int32	i32MainCharID;					// LiveRankingType::Level에서만 사용
		/// <summary>
		/// Rank travels under C04.
		/// </summary>
		public Int32	i32Rank;
		/// <summary>
		/// The meaning of the score changes with the ranking type, so compare values only within
		/// one type.
		/// </summary>
		public Int32	RankingPoint;						// 스테이지 메니아우선 점수/상위 n% 점수/VIP 레벨/레벨/태마파크 점수
	}
}
