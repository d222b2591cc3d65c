namespace MuhanDefine
{
	using System.Collections.Generic;
	using SytaLin;

	/// <summary>
	/// What the next battle starts with. The lobby sets the mode, floor and helper; the server's
	/// start reply sets the token and the rewards reserved for the stage.
	/// </summary>
	public static class StartGameInfo
	{
		public static EGAME_TYPE GameType = EGAME_TYPE.eGameType_StoryMode;
		public static int GameToken;
		public static int SelectedMuhanBuildingFloor;
		public static long RevengeRecordIdx;
		public static bool isRechallengeBattle;
		public static iBreakDownStress BreakDownStress;

		public static long FriendPID;
		public static string FriendName = string.Empty;
		public static string ProfileURL = string.Empty;
		public static iCharacterInfo FriendChar;

		public static int RewardGold;
		public static int RewardUserExp;
		public static int RewardCharExp;
		/// <summary>
		/// Rewards reserved for the stage, each tied to the NPC step (from 0) whose clear gives it.
		/// </summary>
		public static List<iReserveRewardsInfo> arrReserveRewardsInfo = new List<iReserveRewardsInfo>();

		/// <summary>
		/// The stress stage that breaks an object instead of fighting an NPC.
		/// </summary>
		public static bool IsStressMode()
		{
			return GameType == EGAME_TYPE.eGameType_BreakDownStressForObject;
		}

		/// <summary>
		/// Item rewards won up to and including the NPC step; plain gold and experience do not count.
		/// </summary>
		public static int GetCurrentCouponCount(int clearNPCStep)
		{
			int count = 0;
			foreach (iReserveRewardsInfo info in arrReserveRewardsInfo)
			{
				if (info.ClearNPCStep <= clearNPCStep && info.RewardType < (int)EREWARD_TYPE.eRewardType_StagePlayerExp)
					count++;
			}
			return count;
		}
	}
}
