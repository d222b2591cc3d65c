namespace MuhanDefine
{
	/// <summary>
	/// UIPanelMessageBox.m_attribute values of the ranking panel's questions, kept clear of the
	/// numbers the other panels use.
	/// </summary>
	public enum MessageBoxType
	{
		ConfirmSold = 4101,
		PvPPlayCntCharge = 4102,
		RankingArenaRemoveCooltime = 4103,
	}

	/// <summary>
	/// iMission.MissionType as the mission table numbers it: 1 daily, 2 weekly, 3 long-term,
	/// 4 quest (the unlock chain behind the lobby's quest button), 5 event.
	/// </summary>
	public enum MissionType
	{
		QUEST = 4,
	}

	/// <summary>
	/// Push-notification settings store 1 for on and NONE for off.
	/// </summary>
	public enum GCMType
	{
		NONE = 0,
	}
}
