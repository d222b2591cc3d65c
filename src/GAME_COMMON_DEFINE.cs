public static class GAME_COMMON_DEFINE
{
	/// <summary>
	/// Message box attributes, numbered apart from the other attributes so a reply is never taken
	/// for another box's.
	/// </summary>
	public enum MSG_ATTRIBUTE
	{
		GUILD_STORE_LACK_RESOURCE = 4100,
		CHANGE_GUILD_NAME = 4101,
	}
}
