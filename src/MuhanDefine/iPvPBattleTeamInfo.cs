namespace MuhanDefine
{
	/// <summary>
	/// The opponent found by the last PvP or arena match: who it is, its team and what a win pays.
	/// guardInfo is the enemy guard slot; a CharID of 0 there means the team has no guard.
	/// </summary>
	public static class iPvPBattleTeamInfo
	{
		public static long OpponentUID;
		public static string NickName = string.Empty;
		public static int TeamPower;
		public static int RewardGold;
		public static iCharacterInfo guardInfo;
		public static iCharacterInfo[] arrPvPBattleTeamInfo = new iCharacterInfo[Define.MaxCharacterJoinRankingArenaCount];

		/// <summary>
		/// Empties the team before a new match fills it.
		/// </summary>
		public static void reset_arrPvPBattleTeamInfo()
		{
			arrPvPBattleTeamInfo = new iCharacterInfo[Define.MaxCharacterJoinRankingArenaCount];
		}
	}
}
