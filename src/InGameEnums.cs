/// <summary>
/// Skill attribute targets as the skill table numbers them: 1 the owner, 3 the opponent in front,
/// 4 the opponent's side. Effects on the opponent go to the opponent's shared skill list.
/// </summary>
public enum InGameSkillTarget
{
	Mine = 1,
	Target = 3,
	Enemy = 4,
}

/// <summary>
/// Item grades as the tables number them (1 to 7, shown as C, B, A, S, SS, SSS, L). Gems can be
/// set into Legendary equipment and up; a gem of NightMare grade is the highest a combine makes.
/// </summary>
public enum ItemGradeNumber
{
	Legendary = 4,
	NightMare = 5,
}

/// <summary>
/// Inventory tabs in the order of UIPanelInventoryItemList.m_BtnTabs; End is their count.
/// </summary>
public enum InventoryTabType
{
	All = 0,
	Equip = 1,
	Gem = 2,
	Material = 3,
	End = 4,
}

/// <summary>
/// UIPanelInventoryPopupResult._ResultState values: 0 failure, 1 success, 2 great success.
/// </summary>
public static class ResultState
{
	public const int DevideSuccess = 1;
}
