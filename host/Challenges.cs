namespace Host
{
	/// <summary>
	/// The scene objects, prefabs and clip events of the stress break, revenge and infinity battles, described as in Program.
	/// </summary>
	public static partial class Program
	{
		static readonly string[][] ChallengeScenes =
		{
		};

		static readonly string[][] ChallengePrefabs =
		{
		};

		static readonly object[][] ChallengeAnimationEvents =
		{
		};
	}
}
