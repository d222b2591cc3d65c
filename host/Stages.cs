namespace Host
{
	/// <summary>
	/// The scene objects, prefabs and clip events of story and special stages and the battle: act, stage and team screens, the Ingame scene's battle objects, results, described as in Program.
	/// </summary>
	public static partial class Program
	{
		static readonly string[][] StageScenes =
		{
		};

		static readonly string[][] StagePrefabs =
		{
		};

		static readonly object[][] StageAnimationEvents =
		{
		};
	}
}
