/*
 * Holds one friend's nickname, user id and profile image URL.
 */
using UnityEngine;
using MiniJSON;

public struct FBFriend
{
	public string nickname{ get; set; }
	public string userid{ get; set; }
	public string profileImageUrl{ get; set; }
}
