namespace Host
{
	/// <summary>
	/// The scene objects, prefabs and clip events of the inventory, equipment and gem screens, described as in Program.
	/// </summary>
	public static partial class Program
	{
		static readonly string[][] InventoryScenes =
		{
		};

		static readonly string[][] InventoryPrefabs =
		{
		};

		static readonly object[][] InventoryAnimationEvents =
		{
		};
	}
}
