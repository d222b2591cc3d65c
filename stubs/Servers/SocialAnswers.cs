// Stands in for the game and community servers' social side: the other accounts, friend search, requests, acceptance, deletion, visits and social points (each friend's wait kept), the mail box, mission rewards and the web event notice.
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
		/// The social points a sender earns for each social point (stamina) sent to a friend.
		/// </summary>
		private const int SocialPointsForSending = 10;

		/// <summary>
		/// The accounts the server holds besides the players who registered. They are made once, the first time a list of
		/// players is asked for: one account for each character of Muhan_BT_Char, with that character leading its party and
		/// named after it. The first time a player asks, the first of them has asked that player to be friends.
		/// </summary>
		public static List<PlayerRecord> OtherPlayers()
		{
			List<PlayerRecord> others = s_players.Values.Where(player => player.bIsOther).ToList();
			if (others.Count == 0)
			{
				others = MakeOtherPlayers();
			}
			if (s_current != null && !s_current.bIsOther && !s_current.bHasMetOthers)
			{
				s_current.bHasMetOthers = true;
				CFriendInfo asking = others[0].FriendInfo();
				CAcceptWaitingFriendInfo waiting = new CAcceptWaitingFriendInfo();
				waiting.i64PID = asking.i64PID;
				waiting.strNickName = asking.strNickName;
				waiting.i32CharID = asking.i32CharID;
				s_current.listAcceptWaitingFriendInfo.Add(waiting);
			}
			return others;
		}

		private static List<PlayerRecord> MakeOtherPlayers()
		{
			List<PlayerRecord> others = new List<PlayerRecord>();
			foreach (XElement character in PlayerRecord.Table("Muhan_BT_Char"))
			{
				PlayerRecord other = new PlayerRecord(++s_lastPID, "Other" + (string)character.Element("ID"), (string)character.Element("CharName"), EPLATFORM_TYPE.ePlatformType_Guest);
				other.bIsOther = true;
				other.Login.cPlayerInfo.strNickName = (string)character.Element("CharName");
				other.Login.listCharInvInfo.Find(owned => owned.u8PartyIdx == 1).i32CharID = (int)character.Element("ID");
				s_players[other.strUID] = other;
				others.Add(other);
			}
			return others;
		}

		static partial void ChangeSocial(string command, object request)
		{
			switch (command)
			{
				case "LoadFriendsInfo":
				case "RecommendFriendList":
				case "FindGameFriend":
					OtherPlayers();
					break;
				case "DeleteGameFriend":
					PlayerRecord deleted = Player(((CDeleteGameFriendRequest)request).i64FriendPID);
					s_current.listFriendInfo.RemoveAll(friend => friend.i64PID == deleted.i64PID);
					deleted.listFriendInfo.RemoveAll(friend => friend.i64PID == s_current.i64PID);
					s_current.u8DailyDelGameFriendCnt++;
					break;
				case "DeleteAcceptWaitingGameFriend":
					s_current.listAcceptWaitingFriendInfo.RemoveAll(waiting => waiting.i64PID == ((CDeleteAcceptWaitingGameFriendRequest)request).i64FriendPID);
					break;
				case "InviteFriend":
					s_current.listInviteFriends.AddRange(((CInviteFriendRequest)request).listFriendUID);
					break;
				case "SendSocialPointToFriend":
					long friendPID = ((CSendSocialPointToFriendRequest)request).i64FriendPID;
					PlayerRecord.Require(!s_current.RefreshFriendTimeInfo().Exists(wait => wait.i64FriendPID == friendPID), eErrorCode.eErrorCode_Failed_CanNotSendSocialPointToFriend);
					PlayerRecord receiver = Player(friendPID);
					receiver.Mail(EPAYMENT_TYPE.ePaymentType_Stamina, 0, 1);
					receiver.listMailBoxInfo.Last().strNickName = s_current.Login.cPlayerInfo.strNickName;
					s_current.Login.cPlayerInfo.i32SocialPoint = System.Math.Min(s_current.Login.cPlayerInfo.i32SocialPoint + SocialPointsForSending, CGameConfig.ci16MaxSocialPoint);
					s_current.dicSendSocialPointTime[friendPID] = System.DateTime.Now;
					break;
			}
		}

		static partial void AnswerSocial(string command, object request, BaseNotify notify)
		{
			switch (command)
			{
				case "RecommendFriendList":
					List<CRecommendFriend> recommended = ((CRecommendFriendListNotify)notify).listRecommendFriendInfo;
					foreach (PlayerRecord other in OtherPlayers().Where(other => !s_current.listFriendInfo.Exists(friend => friend.i64PID == other.i64PID)).Take(CGameConfig.cu8MaxRecommendFriendCnt))
					{
						CFriendInfo shown = other.FriendInfo();
						CRecommendFriend recommend = new CRecommendFriend();
						recommend.i32Idx = recommended.Count;
						recommend.i64PID = shown.i64PID;
						recommend.strNickName = shown.strNickName;
						recommend.u8PlayerLvl = other.Login.cPlayerInfo.u8Lvl;
						recommend.i32MainCharID = shown.i32CharID;
						recommend.u8CharLvl = shown.u8CharLvl;
						recommended.Add(recommend);
					}
					break;
				case "FindGameFriend":
					CFindGameFriendNotify found = (CFindGameFriendNotify)notify;
					PlayerRecord named = s_players.Values.FirstOrDefault(player => player != s_current && player.Login.cPlayerInfo.strNickName == ((CFindGameFriendRequest)request).strNickName);
					if (named == null)
					{
						found.Result = false;
						found.ErrorCode = (int)eErrorCode.eErrorCode_Failed_CanNotFindRecommendFriend;
						break;
					}
					CFriendInfo match = named.FriendInfo();
					found.i64FriendPID = match.i64PID;
					found.strFriendNickName = match.strNickName;
					found.i32CharID = match.i32CharID;
					found.u8CharLvl = match.u8CharLvl;
					break;
				case "InviteFriend":
					CInviteFriendNotify invited = (CInviteFriendNotify)notify;
					invited.listInviteFriends = s_current.listInviteFriends;
					invited.i32TotalInviteCnt = s_current.listInviteFriends.Count;
					invited.listRewardInfo = new List<CRewardInfo>();
					invited.listUpdateMissionInfo = s_current.Advance(EMISSION_CONDITION_TYPE.eMissionConditionType_InviteFriendCnt, ((CInviteFriendRequest)request).listFriendUID.Count);
					break;
				case "SendSocialPointToFriend":
					CSendSocialPointToFriendNotify sent = (CSendSocialPointToFriendNotify)notify;
					sent.i32RemainSocialPoint = s_current.Login.cPlayerInfo.i32SocialPoint;
					sent.eRefreshFriendType = EREFRESH_FRIEND_TYPE.eRefreshFriendType_SendSocialPoint;
					sent.i32RemainRefreshTime = CGameConfig.ci32RefreshTimeForSendSocialPoint;
					sent.listUpdateMissionInfo = s_current.Advance(EMISSION_CONDITION_TYPE.eMissionConditionType_SendSocialPointCnt, 1);
					break;
				case "LoadFriendsInfo":
					((CLoadFriendsInfoNotify)notify).listRefreshFriendTimeInfo = s_current.RefreshFriendTimeInfo();
					break;
				case "SyncContentsDataTime":
					((CSyncContentsDataTimeNotify)notify).listRefreshFriendTimeInfo = s_current.RefreshFriendTimeInfo();
					break;
				case "VisitFriend":
					PlayerRecord visited = Player(((CVisitFriendRequest)request).i64FriendPID);
					((CVisitFriendNotify)notify).u8FriendPlayerLvl = visited.Login.cPlayerInfo.u8Lvl;
					((CVisitFriendNotify)notify).listPartyCharInfo = visited.Party();
					break;
				case "ViewCharListForVisitFriend":
					((CViewCharListForVisitFriendNotify)notify).listCharInfo = Player(((CViewCharListForVisitFriendRequest)request).i64FriendPID).Login.listCharInvInfo;
					break;
			}
		}
	}

	public partial class PlayerRecord
	{
		/// <summary>
		/// An account the server made itself (GameServer.OtherPlayers), not one a player registered.
		/// </summary>
		public bool bIsOther;
		/// <summary>
		/// Whether the other accounts have been shown to this player yet (the first of them then asks to be friends).
		/// </summary>
		public bool bHasMetOthers;
		/// <summary>
		/// The Facebook friends this player has invited, as LoadFriendsInfo lists them.
		/// </summary>
		public List<string> listInviteFriends = new List<string>();
		/// <summary>
		/// The game friends this player has deleted today.
		/// </summary>
		public byte u8DailyDelGameFriendCnt;
		/// <summary>
		/// When this player last sent each friend (by player ID) a social point: the next send to that friend waits
		/// CGameConfig.ci32RefreshTimeForSendSocialPoint from then.
		/// </summary>
		public Dictionary<long, System.DateTime> dicSendSocialPointTime = new Dictionary<long, System.DateTime>();

		/// <summary>
		/// The lobby's web event notice names the content server's notice page.
		/// </summary>
		partial void StockSocial()
		{
			Login.listWebEventURL.Add(ContentServer.NoticeURL);
		}

		/// <summary>
		/// The waits left before this player may send a friend a social point again, as LoadFriendsInfo and SyncContentsDataTime list them.
		/// </summary>
		public List<CRefreshFriendTimeInfo> RefreshFriendTimeInfo()
		{
			List<CRefreshFriendTimeInfo> waits = new List<CRefreshFriendTimeInfo>();
			foreach (KeyValuePair<long, System.DateTime> sent in dicSendSocialPointTime)
			{
				CRefreshFriendTimeInfo wait = new CRefreshFriendTimeInfo();
				wait.i64FriendPID = sent.Key;
				wait.u8RefreshType = (byte)EREFRESH_FRIEND_TYPE.eRefreshFriendType_SendSocialPoint;
				wait.i32RemainRefreshTime = CGameConfig.ci32RefreshTimeForSendSocialPoint - (int)(System.DateTime.Now - sent.Value).TotalSeconds;
				waits.Add(wait);
			}
			return waits.FindAll(wait => wait.i32RemainRefreshTime > 0);
		}

		/// <summary>
		/// Counts an act towards the missions of that condition still in progress whose row names its act and stage (a stage
		/// clear's; 0 and 0 for the acts of no stage); a mission whose count reaches its complete value is complete. Returns the
		/// missions changed.
		/// </summary>
		public List<CMissionInfo> Advance(EMISSION_CONDITION_TYPE condition, int count, int actID = 0, int stageID = 0)
		{
			List<CMissionInfo> changed = Login.listMissionInfo.FindAll(mission =>
			{
				XElement row = Row("Muhan_BT_Mission", "MissionID", mission.i32MissionID);
				return mission.eProgressType == EMISSION_PROGRESS_TYPE.eMissionProgressType_Processing && (int)row.Element("ConditionType") == (int)condition
					&& (int)row.Element("ActID") == actID && (int)row.Element("StageID") == stageID;
			});
			foreach (CMissionInfo mission in changed)
			{
				mission.i32CurValue += count;
				if (mission.i32CurValue >= mission.i32CompleteValue)
				{
					mission.eProgressType = EMISSION_PROGRESS_TYPE.eMissionProgressType_Complete;
				}
			}
			return changed;
		}
	}
}
