namespace Host
{
	/// <summary>
	/// The Ingame scene's battle objects and the prefabs the battle loads (skills, character change, friend call, auto battle, pause, half result, boss notice), described as in Program.
	/// </summary>
	public static partial class Program
	{
		static readonly string[][] BattleScenes =
		{
		};

		static readonly string[][] BattlePrefabs =
		{
		};

		static readonly object[][] BattleAnimationEvents =
		{
		};
	}
}
