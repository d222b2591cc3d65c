// Stands in for the game and community servers' PvP, ranking arena, tower, stress break, revenge and infinity battle commands: floors, resets, opponents, ranks, points and play counts kept on the player records.
using System.Linq;
using System.Xml.Linq;
using GarmeLia.Common;
using SytaLin;

namespace Servers
{
	public static partial class GameServer
	{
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
		/// <summary>
		/// The tower starts on its first floor (set above) with the resets the VIP level allows, and ends on its last floor.
		/// </summary>
		partial void StockVersus()
		{
			XElement vip = Table("Muhan_BT_VIPInfo").First();
			Login.cDeathMatchInfo.u8MaxResetCnt = Login.cDeathMatchInfo.u8ResetCnt = (byte)(int)vip.Element("MaxDeathMatchResetCnt");
			Login.cDeathMatchInfo.i32EndFloorID = (int)Table("Muhan_BT_DeathMatch").Last().Element("FloorID");
		}
	}
}
