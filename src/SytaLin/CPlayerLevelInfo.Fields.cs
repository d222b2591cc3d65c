using System;

namespace SytaLin
{
	/// <summary>
	/// 플레이어의 레벨 정보
	/// </summary>
	public partial class CPlayerLevelInfo
	{
		//---------------------------------------------
		// Property
		//---------------------------------------------
		public Byte u8Lvl;										// 플레이어의 레벨
		/// <summary>
		/// Progress is 0 to 100. It is stored in a byte, so a value above 255 throws when read.
		/// </summary>
		public Byte u8ExpRatio;								// 경험치 진행도(0~100)
		/// <summary>
		/// Filled only for G2C_PLAYER_LEVEL_UP_ANSWER. When null, key C03 is left out.
		/// </summary>
		public CPlayerLevelUpRewardInfo cPlayerLevelUpRewardInfo;
															// 레벨 업 보상 정보. G2C_PLAYER_LEVEL_UP_ANSWER일 때만 값이 있음.
	}
}
