// Stands in for the game server's stress break, revenge and infinity battle commands: the stress gauge story battles fill, the stickers each player broke and their ranking, the revenge counts and win streak, the gold the results bring and the infinity battle's character check.
using System;
using System.Linq;
using GarmeLia.Common;
using SytaLin;

namespace Servers
{
	public static partial class GameServer
	{
		/// <summary>
		/// A full stress gauge: a stress break spends it all.
		/// </summary>
		const short FullStressPoint = 10000;
		/// <summary>
		/// The diamonds a revenge battle costs once the free ones are used (the act screen asks for them).
		/// </summary>
		const int RevengeCashCost = 10;
		/// <summary>
		/// The longest revenge win streak: the result screen's bonus grows up to it.
		/// </summary>
		const byte MaxRevengeWinCnt = 7;

		static partial void ChangeChallenge(string command, object request)
		{
			CLoginNotify login = s_current == null ? null : s_current.Login;
			switch (command)
			{
				case "StartGameForStoryMode":
					// Each story battle fills the stress gauge by its reward, up to full.
					login.cPlayerInfo.i16StressPoint = (short)Math.Min(login.cPlayerInfo.i16StressPoint + CGameConfig.ci16RewardStressPoint, FullStressPoint);
					break;
				case "EndGameForBreakDownStress":
					login.cPlayerInfo.i32Gold += Math.Min(((CEndGameForBreakDownStressRequest)request).i16RewardGold, CGameConfig.ci16MaxRewardGoldForBreakDownStress);
					break;
				case "StartGameForBattleforRevenge":
					if (((CStartGameForBattleforRevengeRequest)request).blsIsCash)
					{
						login.u8BattleforRevengeCntForCash--;
						s_current.Spend(EMONEY_TYPE.eMoneyType_Diamond, RevengeCashCost);
					}
					else
					{
						login.u8BattleforRevengeCnt--;
					}
					break;
				case "EndGameForBattleforRevenge":
					// Gold taken is a win that lengthens the streak; leaving with none ends it.
					short rewardGold = ((CEndGameForBattleforRevengeRequest)request).i16RewardGold;
					login.cPlayerInfo.i32Gold += rewardGold;
					login.u8BattleforRevengeWinCnt = rewardGold > 0 ? (byte)Math.Min(login.u8BattleforRevengeWinCnt + 1, MaxRevengeWinCnt) : (byte)0;
					break;
			}
		}

		static partial void AnswerChallenge(string command, object request, BaseNotify notify)
		{
			switch (command)
			{
				case "ViewRankBreakDownStressInfo":
					// The eight stickers broken most by all players, from rank 1.
					byte rank = 0;
					foreach (IGrouping<int, int> sticker in s_players.Values.SelectMany(player => player.Login.DicBreakDownStressInfo).GroupBy(breaks => breaks.Key, breaks => breaks.Value).OrderByDescending(sticker => sticker.Sum()).Take(8))
					{
						((CViewRankBreakDownStressInfoNotify)notify).DicRankBreakDownStress[++rank] = sticker.Key;
					}
					break;
				case "StartGameForBreakDownStress":
					// The full gauge is spent on the sticker, one more break of it by this player.
					CLoginNotify login = s_current.Login;
					if (login.cPlayerInfo.i16StressPoint < FullStressPoint)
					{
						notify.Result = false;
						notify.ErrorCode = (int)eErrorCode.eErrorCode_Failed_NotMaxStressPoint;
						break;
					}
					CStartGameForBreakDownStressNotify stress = (CStartGameForBreakDownStressNotify)notify;
					int breaks;
					login.DicBreakDownStressInfo.TryGetValue(stress.i32StickerID, out breaks);
					login.DicBreakDownStressInfo[stress.i32StickerID] = breaks + 1;
					stress.i16StressPoint = login.cPlayerInfo.i16StressPoint = 0;
					stress.cLeaderCharInfo = login.listCharInvInfo.Find(character => character.u8PartyIdx == 1);
					break;
				case "StartGameForBattleforRevenge":
					CStartGameForBattleforRevengeNotify revenge = (CStartGameForBattleforRevengeNotify)notify;
					revenge.cLeaderCharInfo = s_current.Login.listCharInvInfo.Find(character => character.u8PartyIdx == 1);
					revenge.i32RemainDiamond = s_current.Login.cPlayerInfo.i32Diamond;
					break;
				case "EndGameForBreakDownStress":
					((CEndGameForBreakDownStressNotify)notify).i32RemainGold = s_current.Login.cPlayerInfo.i32Gold;
					break;
				case "EndGameForBattleforRevenge":
					((CEndGameForBattleforRevengeNotify)notify).i32RemainGold = s_current.Login.cPlayerInfo.i32Gold;
					break;
				case "CheckValidContentsData":
					// The character fighting must be the one the player holds in that slot.
					CCheckValidContentsDataRequest check = (CCheckValidContentsDataRequest)request;
					if (!s_current.Login.listCharInvInfo.Exists(character => character.i16Slot == check.i16CharSlot && character.i32CharID == check.i32CharID))
					{
						notify.Result = false;
						notify.ErrorCode = (int)eErrorCode.eErrorCode_Failed_InvalidContentsData;
					}
					break;
			}
		}
	}

	public partial class PlayerRecord
	{
		/// <summary>
		/// A new player has the party as the infinity battle's team (the free revenge battles are StockDailyCounts').
		/// </summary>
		partial void StockChallenge()
		{
			foreach (CCharInfo character in Login.listCharInvInfo)
			{
				character.u8InfinityPvEBattleTeamIdx = character.u8PartyIdx;
			}
		}
	}
}
