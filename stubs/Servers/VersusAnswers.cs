// Stands in for the game and community servers' PvP, ranking arena, tower, stress break, revenge and infinity battle commands: floors, resets, opponents, ranks, points and play counts kept on the player records.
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
		/// The arena's teams of five, the opponents a search offers, the top ranking's length, and the attacker cool time a
		/// started match sets (the client sets the same on its side).
		/// </summary>
		const int ArenaTeamSize = 5;
		const int ArenaMatchCount = 3;
		const int ArenaTopRankCount = 50;
		const int ArenaCoolTimeSeconds = 900;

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
			record.listTeamCharInfo = s_current.PvPTeam().ConvertAll(PlayerRecord.TeamMember);
			opponent.Login.listPvPBattleDefenceRecordInfo.Add(record);
		}

		/// <summary>
		/// Ranks the players who have none yet below the last rank: the other accounts first (each with the first five of its
		/// characters as its defence team, as it never sets one itself), then the player.
		/// </summary>
		static void RankArenaPlayers()
		{
			foreach (PlayerRecord player in OtherPlayers().Append(s_current).Where(player => player.cRankingArenaInfo.i32Rank == 0))
			{
				player.cRankingArenaInfo.i32Rank = s_players.Values.Max(ranked => ranked.cRankingArenaInfo.i32Rank) + 1;
				if (player.bIsOther)
				{
					player.SetArenaDefenceTeam(player.Login.listCharInvInfo.Take(ArenaTeamSize).Select(character => character.i16Slot).ToList());
				}
			}
		}

		/// <summary>
		/// The ranked players with a full defence team, highest rank first, as the arena lists them.
		/// </summary>
		static IEnumerable<PlayerRecord> ArenaRankers()
		{
			return s_players.Values.Where(player => player.cRankingArenaInfo.i32Rank > 0 && player.ArenaDefenceTeam().Count == ArenaTeamSize).OrderBy(player => player.cRankingArenaInfo.i32Rank);
		}

		static CRankingArenaRankerInfo Ranker(PlayerRecord player)
		{
			CRankingArenaRankerInfo ranker = new CRankingArenaRankerInfo();
			ranker.i32Rank = player.cRankingArenaInfo.i32Rank;
			ranker.i64PID = player.i64PID;
			ranker.strNickName = player.Login.cPlayerInfo.strNickName;
			ranker.i32MainCharID = player.ArenaDefenceTeam()[0].i32CharID;
			ranker.listDefenceTeamInfo = player.ArenaDefenceTeam().ConvertAll(PlayerRecord.TeamMember);
			ranker.i32TeamPower = PlayerRecord.TeamPower(player.ArenaDefenceTeam());
			return ranker;
		}

		/// <summary>
		/// One line of a player's arena history: the match against the other side's team, with the player's rank before and after.
		/// </summary>
		static void AddArenaHistory(PlayerRecord player, PlayerRecord opponent, List<CCharInfo> opponentTeam, bool isOffense, bool isWin, int previousRank)
		{
			CRankingArenaHistoryInfo history = new CRankingArenaHistoryInfo();
			history.i64PID = player.i64PID;
			history.i64HistoryIdx = player.listHistoryInfo.Count == 0 ? 1 : player.listHistoryInfo.Max(other => other.i64HistoryIdx) + 1;
			history.i64OpponentPID = opponent.i64PID;
			history.strNickName = opponent.Login.cPlayerInfo.strNickName;
			history.i32TeamPower = PlayerRecord.TeamPower(opponentTeam);
			history.listTeamInfo = opponentTeam.ConvertAll(PlayerRecord.TeamMember);
			history.bIsOffense = isOffense;
			history.bIsWin = isWin;
			history.i32PrevRank = previousRank;
			history.i32CurRank = player.cRankingArenaInfo.i32Rank;
			history.dtHistoryDate = DateTime.Now;
			player.listHistoryInfo.Add(history);
		}

		/// <summary>
		/// A won match against a higher ranked opponent swaps the two ranks; both players' histories keep the match.
		/// </summary>
		static void EndRankingArena(bool isWin)
		{
			PlayerRecord opponent = Player(s_current.i64ArenaOpponentPID);
			int attackerRank = s_current.cRankingArenaInfo.i32Rank;
			int defenderRank = opponent.cRankingArenaInfo.i32Rank;
			if (isWin && defenderRank < attackerRank)
			{
				s_current.cRankingArenaInfo.i32Rank = defenderRank;
				opponent.cRankingArenaInfo.i32Rank = attackerRank;
			}
			AddArenaHistory(s_current, opponent, opponent.ArenaDefenceTeam(), true, isWin, attackerRank);
			AddArenaHistory(opponent, s_current, s_current.ArenaOffenseTeam(), false, !isWin, defenderRank);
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
				case "UpdatePvPBattleTeamInfo":
					CUpdatePvPBattleTeamInfoRequest team = (CUpdatePvPBattleTeamInfoRequest)request;
					s_current.MoveIntoPvPTeam(team.i16CharSlot, (byte)team.eUpdateTeamIdx);
					break;
				case "LoadRankingArenaInfo":
				case "MatchingRankingArena":
				case "ViewRankingArenaTopRankInfo":
					RankArenaPlayers();
					break;
				case "UpdateRankingArenaDefenceTeamInfo":
					s_current.SetArenaDefenceTeam(((CUpdateRankingArenaDefenceTeamInfoRequest)request).listDefenceTeamInfo);
					break;
				case "ResetRankingArenaPlayCnt":
					s_current.Spend(EMONEY_TYPE.eMoneyType_Diamond, -CGameConfig.ci32ResetRaningArenaPlayCntCost);
					s_current.cRankingArenaInfo.cDailyCntInfo.u8DailyResetCnt--;
					s_current.cRankingArenaInfo.cDailyCntInfo.u8DailyPlayCnt = CGameConfig.cu8MaxDailyRankingArenaPlayCnt;
					break;
				case "RemoveRankingArenaCoolTime":
					s_current.Spend(EMONEY_TYPE.eMoneyType_Diamond, -CGameConfig.GetRemoveRankingArenaCoolTimeCost(s_current.cRankingArenaInfo.cDailyCntInfo.u8DailyCoolTimeRemoveCnt));
					s_current.cRankingArenaInfo.cDailyCntInfo.u8DailyCoolTimeRemoveCnt++;
					s_current.dtArenaCoolTimeEnd = DateTime.Now;
					break;
				case "StartGameForRankingArena":
					CStartGameForRankingArenaRequest arenaStart = (CStartGameForRankingArenaRequest)request;
					s_current.i64ArenaOpponentPID = arenaStart.i64OpponentPID;
					foreach (CCharInfo character in s_current.Login.listCharInvInfo)
					{
						character.u8ArenaOffenseTeamIdx = (byte)(arenaStart.listOffenseTeamInfo.IndexOf(character.i16Slot) + 1);
					}
					s_current.cRankingArenaInfo.cDailyCntInfo.u8DailyPlayCnt--;
					s_current.dtArenaCoolTimeEnd = DateTime.Now.AddSeconds(ArenaCoolTimeSeconds);
					break;
				case "EndGameForRankingArena":
					EndRankingArena(((CEndGameForRankingArenaRequest)request).bIsWin);
					break;
				case "DeleteRankingArenaHistory":
					s_current.listHistoryInfo.RemoveAll(history => history.i64HistoryIdx == ((CDeleteRankingArenaHistoryRequest)request).i64HistoryIdx);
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
				case "UpdatePvPBattleTeamInfo":
					foreach (CCharInfo character in s_current.Login.listCharInvInfo)
					{
						((CUpdatePvPBattleTeamInfoNotify)notify).DicUpdateTeamInfo[character.i16Slot] = (EPARTY_INDEX)character.u8PvPBattleTeamIdx;
					}
					break;
				case "LoadRankingArenaInfo":
					CLoadRankingArenaInfoNotify arena = (CLoadRankingArenaInfoNotify)notify;
					arena.cRankingArenaInfo = s_current.RankingArenaInfo();
					arena.i32DefenceTeamPower = PlayerRecord.TeamPower(s_current.ArenaDefenceTeam());
					arena.i32OffenseTeamPower = PlayerRecord.TeamPower(s_current.ArenaOffenseTeam());
					arena.i32RemainAttackerCoolTime = s_current.RemainArenaCoolTime();
					break;
				case "MatchingRankingArena":
					// The three nearest rankers above the player (below, for the first), other than the player.
					List<PlayerRecord> rankers = ArenaRankers().Where(player => player != s_current).ToList();
					List<PlayerRecord> above = rankers.Where(player => player.cRankingArenaInfo.i32Rank < s_current.cRankingArenaInfo.i32Rank).Reverse().Take(ArenaMatchCount).ToList();
					((CMatchingRankingArenaNotify)notify).listMatchingInfo = (above.Count > 0 ? above : rankers.Take(ArenaMatchCount)).Select(Ranker).ToList();
					break;
				case "ViewRankingArenaTopRankInfo":
					((CViewRankingArenaTopRankInfoNotify)notify).listTopRankInfo = ArenaRankers().Take(ArenaTopRankCount).Select(Ranker).ToList();
					break;
				case "ViewRankingArenaHistoryInfo":
					foreach (CRankingArenaHistoryInfo history in s_current.listHistoryInfo)
					{
						history.i32ElpaseTime = (int)(DateTime.Now - history.dtHistoryDate).TotalSeconds;
					}
					break;
				case "ResetRankingArenaPlayCnt":
					CResetRankingArenaPlayCntNotify playCount = (CResetRankingArenaPlayCntNotify)notify;
					playCount.u8RemainPlayCnt = s_current.cRankingArenaInfo.cDailyCntInfo.u8DailyPlayCnt;
					playCount.u8ResetCnt = s_current.cRankingArenaInfo.cDailyCntInfo.u8DailyResetCnt;
					playCount.i32RemainDiamond = s_current.Login.cPlayerInfo.i32Diamond;
					break;
				case "RemoveRankingArenaCoolTime":
					CRemoveRankingArenaCoolTimeNotify coolTime = (CRemoveRankingArenaCoolTimeNotify)notify;
					coolTime.u8RemoveCoolTimeCnt = s_current.cRankingArenaInfo.cDailyCntInfo.u8DailyCoolTimeRemoveCnt;
					coolTime.i32RemainDiamond = s_current.Login.cPlayerInfo.i32Diamond;
					break;
				case "StartGameForRankingArena":
					CStartGameForRankingArenaNotify arenaStart = (CStartGameForRankingArenaNotify)notify;
					arenaStart.u8RemainPlayCnt = s_current.cRankingArenaInfo.cDailyCntInfo.u8DailyPlayCnt;
					arenaStart.listPlayerOffenseTeamInfo = s_current.ArenaOffenseTeam();
					arenaStart.listOpponentDefenceTeamInfo = Player(s_current.i64ArenaOpponentPID).ArenaDefenceTeam();
					break;
				case "EndGameForRankingArena":
					CEndGameForRankingArenaNotify arenaEnd = (CEndGameForRankingArenaNotify)notify;
					arenaEnd.bIsWin = ((CEndGameForRankingArenaRequest)request).bIsWin;
					arenaEnd.i32Rank = s_current.cRankingArenaInfo.i32Rank;
					arenaEnd.i3RemainAttakerCoolTime = s_current.RemainArenaCoolTime();
					break;
				case "ResetDeathMatchInfo":
					CResetDeathMatchInfoNotify reset = (CResetDeathMatchInfoNotify)notify;
					reset.u8ResetCnt = s_current.Login.cDeathMatchInfo.u8ResetCnt;
					reset.i32FloorID = s_current.Login.cDeathMatchInfo.i32CurFloorID;
					break;
				case "StartGameForDeathMatch":
					CStartGameForDeathMatchNotify floorStart = (CStartGameForDeathMatchNotify)notify;
					floorStart.i32FloorID = s_current.Login.cDeathMatchInfo.i32CurFloorID;
					floorStart.listPartyCharInfo = s_current.Party();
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

		/// <summary>
		/// The ranking arena: rank and daily counts, the end of the attacker cool time, the history and the opponent of the
		/// match started last.
		/// </summary>
		public CRankingArenaInfo cRankingArenaInfo = new CRankingArenaInfo();
		public DateTime dtArenaCoolTimeEnd;
		public List<CRankingArenaHistoryInfo> listHistoryInfo = new List<CRankingArenaHistoryInfo>();
		public long i64ArenaOpponentPID;

		public List<CCharInfo> PvPTeam()
		{
			return Login.listCharInvInfo.FindAll(character => character.u8PvPBattleTeamIdx > 0);
		}

		/// <summary>
		/// Puts the character in the 3v3 team's place (none: out of the team); the one who held that place takes the
		/// character's old place.
		/// </summary>
		public void MoveIntoPvPTeam(short slot, byte teamIndex)
		{
			CCharInfo moved = Login.listCharInvInfo.Find(character => character.i16Slot == slot);
			CCharInfo holder = Login.listCharInvInfo.Find(character => teamIndex > 0 && character.u8PvPBattleTeamIdx == teamIndex);
			if (holder != null)
			{
				holder.u8PvPBattleTeamIdx = moved.u8PvPBattleTeamIdx;
			}
			moved.u8PvPBattleTeamIdx = teamIndex;
		}

		public List<CCharInfo> ArenaDefenceTeam()
		{
			return Login.listCharInvInfo.Where(character => character.u8ArenaDefenceTeamIdx > 0).OrderBy(character => character.u8ArenaDefenceTeamIdx).ToList();
		}

		public List<CCharInfo> ArenaOffenseTeam()
		{
			return Login.listCharInvInfo.Where(character => character.u8ArenaOffenseTeamIdx > 0).OrderBy(character => character.u8ArenaOffenseTeamIdx).ToList();
		}

		/// <summary>
		/// The defence team: the characters in these slots, in this order.
		/// </summary>
		public void SetArenaDefenceTeam(List<short> slots)
		{
			foreach (CCharInfo character in Login.listCharInvInfo)
			{
				character.u8ArenaDefenceTeamIdx = (byte)(slots.IndexOf(character.i16Slot) + 1);
			}
		}

		public int RemainArenaCoolTime()
		{
			return (int)Math.Max(0, Math.Ceiling((dtArenaCoolTimeEnd - DateTime.Now).TotalSeconds));
		}

		/// <summary>
		/// The arena as LoadRankingArenaInfo sends it, with the points the arena shop spends.
		/// </summary>
		public CRankingArenaInfo RankingArenaInfo()
		{
			cRankingArenaInfo.i64PID = i64PID;
			cRankingArenaInfo.strNickName = Login.cPlayerInfo.strNickName;
			cRankingArenaInfo.i32ArenaPoint = i32RankingArenaPoint;
			cRankingArenaInfo.u8DefenceTeamCnt = (byte)ArenaDefenceTeam().Count;
			cRankingArenaInfo.i32MainCharID = cRankingArenaInfo.u8DefenceTeamCnt > 0 ? ArenaDefenceTeam()[0].i32CharID : 0;
			cRankingArenaInfo.bHasHistory = listHistoryInfo.Count > 0;
			return cRankingArenaInfo;
		}

		public static CTeamCharInfo TeamMember(CCharInfo character)
		{
			CTeamCharInfo member = new CTeamCharInfo();
			member.i32CharID = character.i32CharID;
			member.u8CurGrade = character.u8CurGrade;
			member.u8CharLvl = character.u8CharLvl;
			member.u8ReinforceLvl = character.u8ReinforceLvl;
			member.bIsAwakening = character.bIsAwakening;
			return member;
		}

		/// <summary>
		/// A team's power as the client counts it (3Rank's m_strPower): each character made as the login makes it (StaticData.CreateCharacter at
		/// its grade, its level, enchant, awakening and worn equipment) and its iCharacterInfo.GetPower().
		/// </summary>
		public static int TeamPower(List<CCharInfo> team)
		{
			return team.Sum(character =>
			{
				MuhanDefine.iCharacterInfo info;
				StaticData.Instance.CreateCharacter(character.i32CharID, out info, character.u8CurGrade);
				info.Lev = character.u8CharLvl;
				info.ReinforceLvl = character.u8ReinforceLvl;
				info.bIsAwakening = character.bIsAwakening;
				GameMain.UpdateCharacterEquipmentInfo(ref character.DicAttachEquipInfo, ref info);
				return info.GetPower();
			});
		}

		public static byte SumGrade(List<CCharInfo> team)
		{
			return (byte)team.Sum(character => character.u8CurGrade);
		}

		/// <summary>
		/// The 3v3 team is the party; the tower starts on its first floor (set above) and ends on its last floor (the day's plays
		/// and resets are StockDailyCounts').
		/// </summary>
		partial void StockVersus()
		{
			foreach (CCharInfo character in Login.listCharInvInfo)
			{
				character.u8PvPBattleTeamIdx = character.u8PartyIdx;
			}
			Login.cDeathMatchInfo.i32EndFloorID = (int)Table("Muhan_BT_DeathMatch").Last().Element("FloorID");
		}
	}
}
