// Stands in for the game server's account and lobby commands: unregistration, the shards an account can play on, the day's attendance, the tutorial's reward, helper and progress, and nickname changes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using GarmeLia.Common;
using SytaLin;

namespace Servers
{
	public static partial class GameServer
	{
		/// <summary>
		/// The shards the server runs; an account has a player of its own on each shard it registered on.
		/// </summary>
		private static readonly int[] s_shardIDs = { 1, 2 };
		/// <summary>
		/// Every player by account and shard; s_players holds each account's player on the shard it last logged into.
		/// </summary>
		private static readonly Dictionary<string, PlayerRecord> s_shardPlayers = new Dictionary<string, PlayerRecord>();

		private static string ShardKey(string uid, int shardID)
		{
			return uid + "/" + shardID;
		}

		static partial void ChangeLobby(string command, object request)
		{
			switch (command)
			{
				case "CheckUserType":
					CCheckUserTypeRequest check = (CCheckUserTypeRequest)request;
					if (check.i32ShardID > 0)
					{
						s_shardPlayers.TryGetValue(ShardKey(check.strUID ?? string.Empty, check.i32ShardID), out s_current);
						if (s_current != null)
						{
							s_players[s_current.strUID] = s_current;
						}
					}
					break;
				case "Registration":
					int shardID = ((CRegistrationRequest)request).i32ShardID;
					if (shardID > 0)
					{
						s_current.Login.i32ShardID = shardID;
					}
					s_shardPlayers[ShardKey(s_current.strUID, s_current.Login.i32ShardID)] = s_current;
					TakeHelperFriend();
					break;
				case "UnRegistration":
					string uid = s_current.strUID;
					s_players.Remove(uid);
					foreach (int shard in s_shardIDs)
					{
						s_shardPlayers.Remove(ShardKey(uid, shard));
					}
					s_current = null;
					break;
				case "ProgressTutorial":
					s_current.i32TutorialID = Math.Max(s_current.i32TutorialID, ((CProgressTutorialRequest)request).i32TutorialID);
					break;
				case "ChangeNickName":
					s_current.Login.cPlayerInfo.i16NickNameChangeCnt++;
					break;
				case "Login":
					// The day's first game login: a new record's reports the first attendance day (mailed at its creation); a later
					// day's goes on to the table's next day (after the last, the first again) and mails its reward; the daily counts start again.
					if (request is CLoginRequest && s_current.dtAttendanceDay < DateTime.Today)
					{
						if (s_current.dtAttendanceDay != default(DateTime))
						{
							s_current.i32AttendanceRow = (s_current.i32AttendanceRow + 1) % PlayerRecord.Table("Muhan_BT_Attendance").Count();
							s_current.MailAttendance();
						}
						s_current.dtAttendanceDay = DateTime.Today;
						s_current.StockDailyCounts();
						s_attendance = Attendance();
					}
					break;
				case "TakeFriend":
					s_current.u8DailyTakeFriendCnt++;
					break;
				case "StartGameForStoryMode":
					s_current.bIsTutorialBattle = ((CStartGameForStoryModeRequest)request).i32ActID == TutorialActID;
					break;
				case "EndGameForStoryMode":
					if (s_current.bIsTutorialBattle && ((CEndGameForStoryModeRequest)request).eStageClearType == ESTAGE_CLEAR_TYPE.eStageClearType_Clear)
					{
						s_tutorialReward = s_current.GiveEquipItem((int)PlayerRecord.Table("Muhan_BT_EquipItems").Where(equip => (int)equip.Element("EquipType") == (int)EEQUIP_TYPE.eEquipType_Accessary)
							.OrderByDescending(equip => (int)equip.Element("EquipGrade")).First().Element("ID"));
					}
					break;
			}
		}

		/// <summary>
		/// The act GameTitle starts the tutorial battle with (its end is reported as act 1010's first stage).
		/// </summary>
		private const int TutorialActID = 9000;

		/// <summary>
		/// The item the won tutorial battle pays: the best accessory, which the lobby tutorial finds first in the bag and
		/// waits for in the accessory place (UIPanelTutorial page 45).
		/// </summary>
		private static CRecvEquipItemInfo s_tutorialReward;

		/// <summary>
		/// The attendance the day's first login reports; none on the day's later logins.
		/// </summary>
		private static CAttendanceInfo s_attendance;

		/// <summary>
		/// A new player finds one of the server's other accounts among its game friends (the last; the first asks to be
		/// one): the lobby tutorial's story stage takes it as the helper (UIPanelTutorial pages 55-57).
		/// </summary>
		private static void TakeHelperFriend()
		{
			PlayerRecord helper = OtherPlayers().Last();
			if (!s_current.listFriendInfo.Exists(friend => friend.i64PID == helper.i64PID))
			{
				s_current.listFriendInfo.Add(helper.FriendInfo());
				helper.listFriendInfo.Add(s_current.FriendInfo());
			}
		}

		static partial void AnswerLobby(string command, object request, BaseNotify notify)
		{
			CLoginNotify login = notify as CLoginNotify;
			if (login != null)
			{
				login.listPlayerInfo = s_shardIDs.Select(Shard).ToList();
				login.cAttendanceInfo = s_attendance;
				s_attendance = null;
			}
			switch (command)
			{
				case "TakeFriend":
					CTakeFriendNotify taken = (CTakeFriendNotify)notify;
					taken.cLeaderCharInfo = Player(taken.i64FriendPID).Login.listCharInvInfo.Find(character => character.u8PartyIdx == 1);
					taken.eRefreshFriendType = EREFRESH_FRIEND_TYPE.eRefreshFriendType_TakeFriend;
					taken.i32RemainRefreshTime = CGameConfig.ci32RefreshTimeForTakeFriend;
					break;
				case "EndGameForStoryMode":
					if (s_tutorialReward != null)
					{
						((CEndGameForStoryModeNotify)notify).cRewardInfo.listRewardEquipInfo.Add(s_tutorialReward);
						s_tutorialReward = null;
					}
					break;
			}
		}

		/// <summary>
		/// The attendance a player's first login of the day reports: the day the record has reached, whose reward it was mailed.
		/// </summary>
		private static CAttendanceInfo Attendance()
		{
			XElement day = PlayerRecord.Table("Muhan_BT_Attendance").ElementAt(s_current.i32AttendanceRow);
			CAttendanceInfo attendance = new CAttendanceInfo();
			attendance.u8AttendanceCnt = (byte)(int)day.Element("DailyID");
			attendance.ePaymentType = (EPAYMENT_TYPE)(int)day.Element("PaymentType");
			attendance.i32Value = (int)day.Element("PaymentValue");
			return attendance;
		}

		/// <summary>
		/// A shard as the server list shows it to the current account: its own player's nickname and level there, none
		/// where it has no player yet; the newest shard is the recommended one.
		/// </summary>
		private static CPlayerBaseInfo Shard(int shardID)
		{
			PlayerRecord player;
			s_shardPlayers.TryGetValue(ShardKey(s_current.strUID, shardID), out player);
			CPlayerBaseInfo shard = new CPlayerBaseInfo();
			shard.i32ShardID = shardID;
			shard.strShardName = shardID.ToString();
			shard.bIsRecommendShard = shardID == s_shardIDs.Max();
			shard.strNickName = player != null ? player.Login.cPlayerInfo.strNickName : null;
			shard.u8Lvl = player != null ? player.Login.cPlayerInfo.u8Lvl : (byte)0;
			return shard;
		}
	}

	public partial class PlayerRecord
	{
		/// <summary>
		/// The furthest tutorial step ProgressTutorial reported.
		/// </summary>
		public int i32TutorialID;
		/// <summary>
		/// The helpers this player has taken into a stage today.
		/// </summary>
		public byte u8DailyTakeFriendCnt;
		/// <summary>
		/// Whether the last story game started is the tutorial battle (act 9000, whose end the client reports as 1010-1).
		/// </summary>
		public bool bIsTutorialBattle;
		/// <summary>
		/// The day this player's attendance was last reported at login (none yet: the next login starts a new day).
		/// </summary>
		public DateTime dtAttendanceDay;
		/// <summary>
		/// The row of Muhan_BT_Attendance (from 0) this player's attendance has reached: a new record is on the first.
		/// </summary>
		public int i32AttendanceRow;

		/// <summary>
		/// Mails the reward of the attendance day reached, from the attendance sender.
		/// </summary>
		public void MailAttendance()
		{
			XElement day = Table("Muhan_BT_Attendance").ElementAt(i32AttendanceRow);
			Mail((EPAYMENT_TYPE)(int)day.Element("PaymentType"), 0, (int)day.Element("PaymentValue"));
			listMailBoxInfo.Last().strNickName = "[Attendance]";
		}

		/// <summary>
		/// The day's counts as a new account holds them, given back by the day's first login: the VIP level's stamina charges, special
		/// plays, 3v3 plays, tower and arena resets, the arena's daily plays and the free revenges; no VIP reward, boast, rewarded video,
		/// helper taken, friend deleted or arena cool time removed yet; the daily missions (MissionType 1) in progress from 0.
		/// </summary>
		public void StockDailyCounts()
		{
			XElement vip = Table("Muhan_BT_VIPInfo").First(row => (int)row.Element("VIPLvl") == Login.cVIPInfo.u8VIPLvl);
			CPlayerDailyCntInfo daily = Login.cPlayerInfo.cDailyCntInfo;
			daily.u8MaxStaminaChargeCnt = daily.u8DailyStaminaChargeCnt = (byte)(int)vip.Element("MaxStaminaChargeCnt");
			daily.i16DailySpecialStageCnt = daily.i16MaxSpecialStageCnt = (short)(int)vip.Element("MaxSpecialStageCnt");
			u8MaxPvPBattleCnt = u8PvPBattleCnt = (byte)(int)vip.Element("MaxPvPBattleCnt");
			Login.cDeathMatchInfo.u8MaxResetCnt = Login.cDeathMatchInfo.u8ResetCnt = (byte)(int)vip.Element("MaxDeathMatchResetCnt");
			CRankingArenaDailyCntInfo arenaCounts = cRankingArenaInfo.cDailyCntInfo;
			arenaCounts.u8MaxResetCnt = arenaCounts.u8DailyResetCnt = (byte)(int)vip.Element("MaxArenaResetCnt");
			arenaCounts.u8DailyPlayCnt = CGameConfig.cu8MaxDailyRankingArenaPlayCnt;
			arenaCounts.u8DailyCoolTimeRemoveCnt = 0;
			Login.u8BattleforRevengeCnt = 5;
			Login.cVIPInfo.bIsDailyReward = false;
			Login.cBoastInfo = null;
			Login.i32CPICnt = 0;
			u8DailyTakeFriendCnt = 0;
			u8DailyDelGameFriendCnt = 0;
			foreach (CMissionInfo mission in Login.listMissionInfo.FindAll(mission => (int)Row("Muhan_BT_Mission", "MissionID", mission.i32MissionID).Element("MissionType") == (int)EMISSION_TYPE.eMissionType_DailyMission))
			{
				mission.i32CurValue = 0;
				mission.eProgressType = EMISSION_PROGRESS_TYPE.eMissionProgressType_Processing;
			}
		}
	}
}
