// Stands in for the game server's story and special stage commands: the special act's open time, its daily plays and stamina, the clear kept, gold and experience paid from the stage table and the player's level kept on the record.
using System;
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
		/// A special stage's start spends its stamina and one of the day's special plays; a cleared story or special stage pays
		/// its experience, and a special one its gold and the clear too (the story ones are paid in GameServer).
		/// </summary>
		static partial void ChangeStage(string command, object request)
		{
			if (command == "StartGameForSpecialMode")
			{
				CStartGameForSpecialModeRequest start = (CStartGameForSpecialModeRequest)request;
				s_current.Login.cPlayerInfo.i16Stamina -= (short)(int)PlayerRecord.StageTable(start.i32ActID, start.i32StageID).Element("DecStaminaCnt");
				s_current.Login.cPlayerInfo.cDailyCntInfo.i16DailySpecialStageCnt--;
			}
			else if (command == "EndGameForSpecialMode" && ((CEndGameForSpecialModeRequest)request).eStageClearType == ESTAGE_CLEAR_TYPE.eStageClearType_Clear)
			{
				CEndGameForSpecialModeRequest end = (CEndGameForSpecialModeRequest)request;
				s_current.Clear(end.i32ActID, end.i32StageID, end.i16ClearTime);
				s_current.Login.cPlayerInfo.i32Gold += (int)PlayerRecord.StageTable(end.i32ActID, end.i32StageID).Element("RewardGold");
				PayExperience(end.i32ActID, end.i32StageID);
			}
			else if (command == "EndGameForStoryMode" && ((CEndGameForStoryModeRequest)request).eStageClearType == ESTAGE_CLEAR_TYPE.eStageClearType_Clear)
			{
				PayExperience(((CEndGameForStoryModeRequest)request).i32ActID, ((CEndGameForStoryModeRequest)request).i32StageID);
			}
		}

		/// <summary>
		/// The stage's RewardUserExp; each NextLevelExp of the player level table reached is a level up, which sets the new
		/// level's MaxStaminaCnt, fills the stamina up to it and pays the level's reward (RewardType a reward type, diamonds or gold).
		/// </summary>
		static void PayExperience(int actID, int stageID)
		{
			CPlayerInfo player = s_current.Login.cPlayerInfo;
			s_previousLevel = player.u8Lvl;
			s_current.Experience += (int)PlayerRecord.StageTable(actID, stageID).Element("RewardUserExp");
			XElement level = PlayerLevel(player.u8Lvl);
			while (level != null && s_current.Experience >= (int)level.Element("NextLevelExp") && PlayerLevel(player.u8Lvl + 1) != null)
			{
				s_current.Experience -= (int)level.Element("NextLevelExp");
				level = PlayerLevel(++player.u8Lvl);
				player.i16MaxStamina = (short)(int)level.Element("MaxStaminaCnt");
				player.i16Stamina = Math.Max(player.i16Stamina, player.i16MaxStamina);
				s_current.Pay((EREWARD_TYPE)(int)level.Element("RewardType") == EREWARD_TYPE.eRewardType_Gold ? EPAYMENT_TYPE.ePaymentType_Gold : EPAYMENT_TYPE.ePaymentType_Diamond, (int)level.Element("RewardValue"));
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
		/// The game server's Login (not the community server's): the open special acts (the acts table's ActType 2 between OpenDate and CloseDate, with the seconds left); the
		/// special start's party and the day's plays left; a clear's level info: the level before and after the stage's
		/// experience and, after a level up, the new stamina and the reward.
		/// </summary>
		static partial void AnswerStage(string command, object request, BaseNotify notify)
		{
			CPlayerInfo player = s_current != null ? s_current.Login.cPlayerInfo : null;
			CProvideRewardsInfo reward = null;
			switch (command)
			{
				case "Login":
					if (!(notify is CLoginNotify))
					{
						break;
					}
					((CLoginNotify)notify).DicRemainSpecialActOpenSec = PlayerRecord.Table("Muhan_BT_Acts").Where(act => (int)act.Element("ActType") == 2 && DateTime.Parse((string)act.Element("OpenDate")) <= DateTime.Now
						&& DateTime.Now < DateTime.Parse((string)act.Element("CloseDate"))).ToDictionary(act => (int)act.Element("ID"), act => (int)(DateTime.Parse((string)act.Element("CloseDate")) - DateTime.Now).TotalSeconds);
					break;
				case "StartGameForSpecialMode":
					CStartGameForSpecialModeNotify start = (CStartGameForSpecialModeNotify)notify;
					start.listPartyCharInfo = s_current.Login.listCharInvInfo.FindAll(character => character.u8PartyIdx > 0);
					start.i16DailySpecialStageCnt = player.cDailyCntInfo.i16DailySpecialStageCnt;
					break;
				case "EndGameForSpecialMode":
					if (((CEndGameForSpecialModeRequest)request).eStageClearType == ESTAGE_CLEAR_TYPE.eStageClearType_Clear)
					{
						reward = ((CEndGameForSpecialModeNotify)notify).cRewardInfo;
						reward.i32RemainGold = player.i32Gold;
					}
					break;
				case "EndGameForStoryMode":
					if (((CEndGameForStoryModeRequest)request).eStageClearType == ESTAGE_CLEAR_TYPE.eStageClearType_Clear)
					{
						reward = ((CEndGameForStoryModeNotify)notify).cRewardInfo;
					}
					break;
			}
			if (reward == null)
			{
				return;
			}
			reward.cPlayerLevelInfo.u8Lvl = player.u8Lvl;
			reward.cPlayerLevelInfo.u8ExpRatio = player.u8ExpRatio;
			reward.cPlayerLevelInfo.u8PrevLvl = s_previousLevel;
			if (player.u8Lvl != s_previousLevel)
			{
				XElement level = PlayerLevel(player.u8Lvl);
				reward.i32RemainDiamond = player.i32Diamond;
				reward.i32RemainGold = player.i32Gold;
				reward.cPlayerLevelInfo.cPlayerLevelUpRewardInfo = new CPlayerLevelUpRewardInfo();
				reward.cPlayerLevelInfo.cPlayerLevelUpRewardInfo.i16MaxStamina = player.i16MaxStamina;
				reward.cPlayerLevelInfo.cPlayerLevelUpRewardInfo.i16Stamina = player.i16Stamina;
				reward.cPlayerLevelInfo.cPlayerLevelUpRewardInfo.eRewardType = (EREWARD_TYPE)(int)level.Element("RewardType");
				reward.cPlayerLevelInfo.cPlayerLevelUpRewardInfo.i32RewardValue = (int)level.Element("RewardValue");
			}
		}
	}

	public partial class PlayerRecord
	{
		/// <summary>
		/// The experience the player holds toward the next level (the record's level info keeps only its ratio).
		/// </summary>
		public int Experience;

		/// <summary>
		/// A new account's special plays for the day: the first VIP level's MaxSpecialStageCnt.
		/// </summary>
		partial void StockStage()
		{
			CPlayerDailyCntInfo daily = Login.cPlayerInfo.cDailyCntInfo;
			daily.i16DailySpecialStageCnt = daily.i16MaxSpecialStageCnt = (short)(int)Table("Muhan_BT_VIPInfo").First().Element("MaxSpecialStageCnt");
		}
	}
}
