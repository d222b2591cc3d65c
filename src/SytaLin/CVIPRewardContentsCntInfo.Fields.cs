using System;

namespace SytaLin
{
	/// <summary>
	/// VIP 보상에 따른 각 컨텐츠 횟수의 증가 정보
	/// </summary>
	public partial class CVIPRewardContentsCntInfo
	{
		//---------------------------------------------
		// Property
		//---------------------------------------------
		public Byte u8MaxStaminaChargeCnt;			// 스테미나 최대 충전 가능 횟수
		/// <summary>
		/// This is the only Int16 in this record. Every other count is a byte capped at 255.
		/// </summary>
		public Int16 i16MaxSpeicalStageCnt;			// 특별 스테이지(매드 타임 스테이지) 최대 플레이 횟수
		/// <summary>
		/// The byte counts under C03 to C05 all throw OverflowException above 255 when read.
		/// </summary>
		public Byte u8MaxPvPBattleCnt;				// PvP 진행 횟수
		public Byte u8MaxArenaResetCnt;				// 아레나 리셋 횟수
		/// <summary>
		/// The death match reset count travels under C05.
		/// </summary>
		public Byte u8MaxResetDeathMatchCnt;				// 데스매치 리셋 횟수
	}
}
