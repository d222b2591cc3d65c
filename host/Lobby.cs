namespace Host
{
	/// <summary>
	/// The scene objects, prefabs and clip events of the lobby: lobby entry and its popups, moving between screens, the lobby tutorial, options, profile, server select, nickname, daily check, VIP, the title's notice pages, described as in Program.
	/// </summary>
	public static partial class Program
	{
		static readonly string[][] LobbyScenes =
		{
		};

		static readonly string[][] LobbyPrefabs =
		{
		};

		static readonly object[][] LobbyAnimationEvents =
		{
		};
	}
}
