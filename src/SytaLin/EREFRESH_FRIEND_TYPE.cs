/*
 * Friend refresh kinds 0 and 1; Num is 2 and 255 is invalid.
 */
namespace SytaLin
{
	public enum EREFRESH_FRIEND_TYPE: int
	{
		eRefreshFriendType_Invalid = 255,
		eRefreshFriendType_TakeFriend = 0,
		eRefreshFriendType_SendSocialPoint = 1,
		eRefreshFriendType_Num = 2
	}
}
