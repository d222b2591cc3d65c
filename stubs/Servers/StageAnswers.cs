// Stands in for the game server's story stage commands: experience paid from the stage table and the player's level kept on the record.
using System.Linq;
using System.Xml.Linq;
using GarmeLia.Common;
using SytaLin;

namespace Servers
{
	public static partial class GameServer
	{
		/// <summary>
		/// The player's level before the last cleared stage paid its experience.
		/// </summary>
		static byte s_previousLevel;

		/// <summary>
		/// A cleared story stage pays its RewardUserExp; each NextLevelExp of the player level table reached is a level up.
		/// </summary>
		static partial void ChangeStage(string command, object request)
		{
			if (command != "EndGameForStoryMode" || ((CEndGameForStoryModeRequest)request).eStageClearType != ESTAGE_CLEAR_TYPE.eStageClearType_Clear)
			{
				return;
			}
			CEndGameForStoryModeRequest end = (CEndGameForStoryModeRequest)request;
			CPlayerInfo player = s_current.Login.cPlayerInfo;
			s_previousLevel = player.u8Lvl;
			s_current.Experience += (int)PlayerRecord.StageTable(end.i32ActID, end.i32StageID).Element("RewardUserExp");
			XElement level = PlayerLevel(player.u8Lvl);
			while (level != null && s_current.Experience >= (int)level.Element("NextLevelExp") && PlayerLevel(player.u8Lvl + 1) != null)
			{
				s_current.Experience -= (int)level.Element("NextLevelExp");
				level = PlayerLevel(++player.u8Lvl);
			}
			player.u8ExpRatio = (byte)(level != null ? s_current.Experience * 100 / (int)level.Element("NextLevelExp") : 0);
		}

		/// <summary>
		/// The player level table's row of the level, or null past the table's last level.
		/// </summary>
		static XElement PlayerLevel(int level)
		{
			return PlayerRecord.Table("Muhan_BT_PlayerLevelInfo").FirstOrDefault(row => (int)row.Element("Level") == level);
		}

		/// <summary>
		/// The story end's level info: the level before and after the stage's experience.
		/// </summary>
		static partial void AnswerStage(string command, object request, BaseNotify notify)
		{
			if (command == "EndGameForStoryMode" && ((CEndGameForStoryModeRequest)request).eStageClearType == ESTAGE_CLEAR_TYPE.eStageClearType_Clear)
			{
				((CEndGameForStoryModeNotify)notify).cRewardInfo.cPlayerLevelInfo.u8PrevLvl = s_previousLevel;
			}
		}
	}

	public partial class PlayerRecord
	{
		/// <summary>
		/// The experience the player holds toward the next level (the record's level info keeps only its ratio).
		/// </summary>
		public int Experience;
	}
}
