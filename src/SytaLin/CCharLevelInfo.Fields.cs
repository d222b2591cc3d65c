using System;

namespace SytaLin
{
	/// <summary>
	/// 캐릭터 레벨 정보
	/// </summary>
	public partial class CCharLevelInfo
	{
		//---------------------------------------------
		// Property
		//---------------------------------------------
		public Int16 i16Slot;								// Slot Number : [-1 유닛 패시브, 0~5 : 팀] 
		/// <summary>
		/// Level is read with Convert.ToByte, which caps it at 255.
		/// </summary>
		public Byte u8CharLvl;							// 캐릭터의 레벨
		/// <summary>
		/// Experience travels under C03.
		/// </summary>
		public Int32 i32CharExp;							// 캐릭터의 경험치
	}
}
