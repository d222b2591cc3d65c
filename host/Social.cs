namespace Host
{
	/// <summary>
	/// The scene objects, prefabs and clip events of mail, missions, friends, boasting and chat, described as in Program.
	/// </summary>
	public static partial class Program
	{
		static readonly string[][] SocialScenes =
		{
		};

		static readonly string[][] SocialPrefabs =
		{
		};

		static readonly object[][] SocialAnimationEvents =
		{
		};
	}
}
