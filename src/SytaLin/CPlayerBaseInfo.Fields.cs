using System;

namespace SytaLin
{
	/// <summary>
	/// 플레이어 기본 정보
	/// </summary>
	public partial class CPlayerBaseInfo
	{
		//---------------------------------------------
		// Property
		//---------------------------------------------
		public Int32 i32ShardID;										// 쉐어드 고유 ID
		/// <summary>
		/// A null shard name writes no C02 key. The same rule applies to the nickname under C04.
		/// </summary>
		public String strShardName;							// 쉐어드 이름
		/// <summary>
		/// Written as a bool and read back with Convert.ToBoolean.
		/// </summary>
		public Boolean bIsRecommendShard;						// 추천 샤드 여부
		public String strNickName;							// 게임 내 닉네임
		/// <summary>
		/// The account level is a byte, 0 to 255.
		/// </summary>
		public Byte u8Lvl;											// 플레이어의 계정 레벨
	}
}
