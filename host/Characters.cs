namespace Host
{
	/// <summary>
	/// The scene objects, prefabs and clip events of the character screens: team, growth, skills, legend crafting, book, described as in Program.
	/// </summary>
	public static partial class Program
	{
		static readonly string[][] CharacterScenes =
		{
		};

		static readonly string[][] CharacterPrefabs =
		{
		};

		static readonly object[][] CharacterAnimationEvents =
		{
		};
	}
}
