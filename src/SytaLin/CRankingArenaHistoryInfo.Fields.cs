using System;
using System.Collections.Generic;

namespace SytaLin
{
	/// <summary>
	/// 아레나 기록 항목 정보
	/// </summary>
	public partial class CRankingArenaHistoryInfo
	{
		//---------------------------------------------
		// Property
		//---------------------------------------------
		public Int64 i64PID;									// 플레이어 아이디
		/// <summary>
		/// The history ID is a 64-bit value under C02. The opponent PID is under C03.
		/// </summary>
		public Int64 i64HistoryIdx;							// 기록 식별자
		public Int64 i64OpponentPID;							// 대전 상대 PID
		public String strNickName;							// 대전 상대 닉네임
		/// <summary>
		/// Team power travels under C05.
		/// </summary>
		public Int32 i32TeamPower;							// 상대 방어팀 전투력
		/// <summary>
		/// Null members are dropped when writing, so the list read back can be shorter.
		/// </summary>
		public List<CTeamCharInfo> listTeamInfo;			// 상대 방어팀 팀원 정보
		public Boolean bIsOffense;							// 공격 여부
		/// <summary>
		/// The offense flag is under C07 and the win flag under C08.
		/// </summary>
		public Boolean bIsWin;								// 승패 여부
		public Int32 i32PrevRank;							// 대전 이전 순위
		/// <summary>
		/// The previous rank is under C09 and the current rank under C10. A lower number means a
		/// higher rank, if that is how ranks are counted.
		/// </summary>
		public Int32 i32CurRank;							// 대전 이후 순위
		/// <summary>
		/// Elapsed seconds travel under C11.
		/// </summary>
		public Int32 i32ElpaseTime;							// 공격 시작부터 종료까지 걸린 시간(초)
	}
}
