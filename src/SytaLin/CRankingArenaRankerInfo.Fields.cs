using System;
using System.Collections.Generic;

namespace SytaLin
{
	/// <summary>
	/// 아레나 랭킹 정보
	/// </summary>
	public partial class CRankingArenaRankerInfo
	{
		//---------------------------------------------
		// Property
		//---------------------------------------------
		public Int32 i32Rank;													// 명예의 전당 랭킹
		public Int64 i64PID;													// 플레이어 ID
		/// <summary>
		/// A null nickname writes no C03 key.
		/// </summary>
		public String strNickName;											// 닉네임
		public Int32 i32MainCharID;												// 대표 캐릭터 ID
		/// <summary>
		/// Null members are skipped on both write and read, so the list read back may be shorter.
		/// </summary>
		public List<CTeamCharInfo> listDefenceTeamInfo;							// 방어팀의 캐릭터 정보
		/// <summary>
		/// Team power travels under C06, after the member list.
		/// </summary>
		public Int32 i32TeamPower;												// 캐릭터들의 전력
	}
}
