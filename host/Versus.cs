namespace Host
{
	/// <summary>
	/// The scene objects, prefabs and clip events of PvP, ranking arena, tower, stress break, revenge and infinity battles, described as in Program.
	/// </summary>
	public static partial class Program
	{
		static readonly string[][] VersusScenes =
		{
		};

		static readonly string[][] VersusPrefabs =
		{
		};

		static readonly object[][] VersusAnimationEvents =
		{
		};
	}
}
