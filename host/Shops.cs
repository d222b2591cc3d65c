namespace Host
{
	/// <summary>
	/// The scene objects, prefabs and clip events of the shops, gacha, purchases and ads, described as in Program.
	/// </summary>
	public static partial class Program
	{
		static readonly string[][] ShopScenes =
		{
		};

		static readonly string[][] ShopPrefabs =
		{
		};

		static readonly object[][] ShopAnimationEvents =
		{
		};
	}
}
