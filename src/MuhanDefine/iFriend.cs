namespace MuhanDefine
{
	using UnityEngine;

	/// <summary>
	/// A friend as the client keeps it, filled from SytaLin.CFriendInfo (Define.CreateFriendInfo)
	/// and the other friend lists of the server. profileImage is a picture URL for platform
	/// friends and the leader's padded character ID otherwise.
	/// </summary>
	public struct iFriend
	{
		public long		i64PID;
		public string	NickName;
		public string	profileImage;
		public int		UserLevel;
		public int		CharID;
		public int		CharLvl;
		public int		CharGrade;
		public int		ReinforceLvl;
		public bool		bIsAwakening;
		public int		ElapseLastLoginSec;
		public bool		isGameFriend;

		/// <summary>
		/// The portrait of the friend's leader character at its current grade.
		/// </summary>
		public Texture GetCharacterPortrait()
		{
			return Define.Instance.GetCharPortrait(CharGrade, StaticData.Instance.GetCharacterStrCharID(CharID), false);
		}
	}
}
