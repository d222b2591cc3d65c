using System;
using System.Collections.Generic;

namespace SytaLin
{
	/// <summary>
	/// 명예의 전당 공격팀 상대 정보
	/// </summary>
	public partial class CRankingArenaAttackTeamInfo
	{
		//---------------------------------------------
		// Property
		//---------------------------------------------
		public List<CRankingArenaRankerInfo> listRankerInfo;
														// 상대 리스트
		public Int32 i32NewNextExecuteSec; 			// 다음 리스트 갱신까지 남은 시간(초)
	}
}
