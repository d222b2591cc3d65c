// Stands in for the game and community servers' PvP, ranking arena, tower, stress break, revenge and infinity battle commands: floors, resets, opponents, ranks, points and play counts kept on the player records.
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
		/// Another account the stand-in holds to be matched against: the player's account made last, else the last of the
		/// others, or a new one made from the tables as a registration makes it.
		/// </summary>
		static PlayerRecord Opponent()
		{
			PlayerRecord opponent = s_players.Values.LastOrDefault(player => player != s_current && !player.bIsOther) ?? s_players.Values.LastOrDefault(player => player != s_current);
			if (opponent == null)
			{
				opponent = new PlayerRecord(++s_lastPID, null, null, EPLATFORM_TYPE.ePlatformType_Guest);
				s_players[opponent.strUID] = opponent;
			}
			return opponent;
		}

		/// <summary>
		/// A won match pays the reward gold; the opponent's defence record keeps the attack, with the attacker's team, so
		/// that the opponent can take its reward or its revenge.
		/// </summary>
		static void EndPvPBattle(bool isWin)
		{
			PlayerRecord opponent = s_players.Values.FirstOrDefault(player => player.i64PID == s_current.i64MatchedOpponentPID);
			if (isWin)
			{
				s_current.Pay(EPAYMENT_TYPE.ePaymentType_Gold, s_current.i32MatchedRewardGold);
			}
			if (opponent == null)
			{
				return;
			}
			CPvPBattleDefenceRecordInfo record = new CPvPBattleDefenceRecordInfo();
			record.i64RecordIdx = opponent.Login.listPvPBattleDefenceRecordInfo.Count + 1;
			record.I64OpponentPID = s_current.i64PID;
			record.strNickName = s_current.Login.cPlayerInfo.strNickName;
			record.i32TeamPower = PlayerRecord.TeamPower(s_current.PvPTeam());
			record.bDefenceSuccess = !isWin;
			record.i32RewardGold = isWin ? 0 : s_current.i32MatchedRewardGold;
			foreach (CCharInfo character in s_current.PvPTeam())
			{
				CTeamCharInfo member = new CTeamCharInfo();
				member.i32CharID = character.i32CharID;
				member.u8CurGrade = character.u8CurGrade;
				member.u8CharLvl = character.u8CharLvl;
				member.u8ReinforceLvl = character.u8ReinforceLvl;
				member.bIsAwakening = character.bIsAwakening;
				record.listTeamCharInfo.Add(member);
			}
			opponent.Login.listPvPBattleDefenceRecordInfo.Add(record);
		}

		static partial void ChangeVersus(string command, object request)
		{
			CDeathMatchInfo tower = s_current == null ? null : s_current.Login.cDeathMatchInfo;
			switch (command)
			{
				case "ResetDeathMatchInfo":
					if (tower.u8ResetCnt > 0)
					{
						tower.u8ResetCnt--;
						tower.i32CurFloorID = (int)PlayerRecord.Table("Muhan_BT_DeathMatch").First().Element("FloorID");
						tower.bIsReward = false;
					}
					break;
				case "MatchingPvPBattle":
					CMatchingPvPBattleRequest matching = (CMatchingPvPBattleRequest)request;
					CPvPBattleDefenceRecordInfo avenged = s_current.Login.listPvPBattleDefenceRecordInfo.Find(record => record.i64RecordIdx == matching.i64RecordIdx);
					s_current.i64MatchedOpponentPID = matching.bIsRevenge && avenged != null ? avenged.I64OpponentPID : Opponent().i64PID;
					s_current.Spend(EMONEY_TYPE.eMoneyType_Gold, -CGameConfig.ci32MatchingPvPBattleCost);
					break;
				case "StartGameForPvPBattle":
					s_current.u8PvPBattleCnt--;
					break;
				case "EndGameForPvPBattle":
					EndPvPBattle(((CEndGameForPvPBattleRequest)request).bIsWin);
					break;
				case "RewardPvPBattleDefence":
					// A held defence pays its reward gold once.
					CPvPBattleDefenceRecordInfo defence = s_current.Login.listPvPBattleDefenceRecordInfo.Find(record => record.i64RecordIdx == ((CRewardPvPBattleDefenceRequest)request).i64RecordIdx);
					if (!defence.bIsReward)
					{
						defence.bIsReward = true;
						s_current.Pay(EPAYMENT_TYPE.ePaymentType_Gold, defence.i32RewardGold);
					}
					break;
				case "EndGameForDeathMatch":
					// The last floor has no next floor: clearing it takes its reward and the tower stays on it.
					if (((CEndGameForDeathMatchRequest)request).eStageClearType == ESTAGE_CLEAR_TYPE.eStageClearType_Clear && (int)PlayerRecord.DeathMatchFloor(tower.i32CurFloorID).Element("NextFloorID") == 0)
					{
						tower.bIsReward = true;
					}
					break;
			}
		}

		static partial void AnswerVersus(string command, object request, BaseNotify notify)
		{
			switch (command)
			{
				case "LoadPvPBattleInfo":
					((CLoadPvPBattleInfoNotify)notify).i16DefenceRecordCnt = (short)s_current.Login.listPvPBattleDefenceRecordInfo.Count;
					break;
				case "MatchingPvPBattle":
					CMatchingPvPBattleNotify match = (CMatchingPvPBattleNotify)notify;
					PlayerRecord opponent = Player(s_current.i64MatchedOpponentPID);
					match.i64OpponentPID = opponent.i64PID;
					match.strNickName = opponent.Login.cPlayerInfo.strNickName;
					match.listMatchingTeamInfo = opponent.PvPTeam();
					match.i32TeamPower = PlayerRecord.TeamPower(match.listMatchingTeamInfo);
					match.i32RewardGold = s_current.i32MatchedRewardGold = CGameConfig.GetSubcharGradeBaseRewardGold(PlayerRecord.SumGrade(s_current.PvPTeam()), PlayerRecord.SumGrade(match.listMatchingTeamInfo));
					match.i32RemainGold = s_current.Login.cPlayerInfo.i32Gold;
					break;
				case "StartGameForPvPBattle":
					CStartGameForPvPBattleNotify pvpStart = (CStartGameForPvPBattleNotify)notify;
					pvpStart.u8RemainPvPBattleCnt = s_current.u8PvPBattleCnt;
					pvpStart.i16RemainChargePvPBattleTime = CGameConfig.ci16ChargePvPBattleCntnterval;
					pvpStart.listTeamInfo = s_current.PvPTeam();
					break;
				case "RewardPvPBattleDefence":
					((CRewardPvPBattleDefenceNotify)notify).i32RemainGold = s_current.Login.cPlayerInfo.i32Gold;
					break;
				case "EndGameForPvPBattle":
					((CEndGameForPvPBattleNotify)notify).bIsWin = ((CEndGameForPvPBattleRequest)request).bIsWin;
					((CEndGameForPvPBattleNotify)notify).i32RemainGold = s_current.Login.cPlayerInfo.i32Gold;
					break;
				case "ResetDeathMatchInfo":
					CResetDeathMatchInfoNotify reset = (CResetDeathMatchInfoNotify)notify;
					reset.u8ResetCnt = s_current.Login.cDeathMatchInfo.u8ResetCnt;
					reset.i32FloorID = s_current.Login.cDeathMatchInfo.i32CurFloorID;
					break;
				case "StartGameForDeathMatch":
					CStartGameForDeathMatchNotify floorStart = (CStartGameForDeathMatchNotify)notify;
					floorStart.i32FloorID = s_current.Login.cDeathMatchInfo.i32CurFloorID;
					floorStart.listPartyCharInfo = s_current.Login.listCharInvInfo.FindAll(character => character.u8PartyIdx > 0);
					break;
			}
		}
	}

	public partial class PlayerRecord
	{
		public byte u8MaxPvPBattleCnt;
		public byte u8PvPBattleCnt;
		/// <summary>
		/// The opponent of the last 3v3 match and the gold a win against that team brings.
		/// </summary>
		public long i64MatchedOpponentPID;
		public int i32MatchedRewardGold;

		public List<CCharInfo> PvPTeam()
		{
			return Login.listCharInvInfo.FindAll(character => character.u8PvPBattleTeamIdx > 0);
		}

		/// <summary>
		/// A team's power: its characters' attack, defence and health from Muhan_BT_Char.
		/// </summary>
		public static int TeamPower(List<CCharInfo> team)
		{
			return team.Sum(character => new[] { "AttackPower", "DefencePower", "HealthPoint" }.Sum(column => (int)Row("Muhan_BT_Char", "ID", character.i32CharID).Element(column)));
		}

		public static byte SumGrade(List<CCharInfo> team)
		{
			return (byte)team.Sum(character => character.u8CurGrade);
		}

		/// <summary>
		/// The tower starts on its first floor (set above) with the resets the VIP level allows, and ends on its last floor.
		/// </summary>
		partial void StockVersus()
		{
			XElement vip = Table("Muhan_BT_VIPInfo").First();
			u8MaxPvPBattleCnt = u8PvPBattleCnt = (byte)(int)vip.Element("MaxPvPBattleCnt");
			foreach (CCharInfo character in Login.listCharInvInfo)
			{
				character.u8PvPBattleTeamIdx = character.u8PartyIdx;
			}
			Login.cDeathMatchInfo.u8MaxResetCnt = Login.cDeathMatchInfo.u8ResetCnt = (byte)(int)vip.Element("MaxDeathMatchResetCnt");
			Login.cDeathMatchInfo.i32EndFloorID = (int)Table("Muhan_BT_DeathMatch").Last().Element("FloorID");
		}
	}
}
