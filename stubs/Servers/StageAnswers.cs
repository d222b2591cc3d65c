// Stands in for the game server's story and special stage commands: the special act's open time, its daily plays and stamina, the clear kept, gold and experience paid from the stage table, the rewards a story start reserves paid by its clear, the stage missions a clear advances and the player's level kept on the record.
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
		/// The player's level before the last cleared stage paid its experience.
		/// </summary>
		static byte s_previousLevel;

		/// <summary>
		/// The game token of the last story start and the rewards it reserved, each for the NPC step (from 0) whose clear gives it.
		/// </summary>
		static int s_reservedGameToken;
		static List<CStageRewardInfo> s_reservedRewards = new List<CStageRewardInfo>();
		static readonly Random s_rewardRoll = new Random();

		/// <summary>
		/// A special stage's start spends its stamina and one of the day's special plays (refused with none left); a cleared story or special stage pays
		/// its experience, and a special one its gold and the clear too (the story ones are paid in GameServer).
		/// </summary>
		static partial void ChangeStage(string command, object request)
		{
			if (command == "StartGameForSpecialMode")
			{
				CStartGameForSpecialModeRequest start = (CStartGameForSpecialModeRequest)request;
				PlayerRecord.Require(s_current.Login.cPlayerInfo.cDailyCntInfo.i16DailySpecialStageCnt > 0, eErrorCode.eErrorCode_Failed_NotEnoughDailySpecialStageCnt);
				s_current.Pay(EPAYMENT_TYPE.ePaymentType_Stamina, -(int)PlayerRecord.StageTable(start.i32ActID, start.i32StageID).Element("DecStaminaCnt"));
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
		/// The rewards a story start reserves: each of the stage's reward policy rows (one per NPC clear step, from 0) gives one with its
		/// NPCRewardProb (of 10000); its kind is drawn by the row's Char/Equip/Gold/None probabilities, a character's or equipment's grade
		/// by the kind's reward group (Prob) and the item among the character or equipment table's rows of that grade; gold is the row's RewardGold.
		/// </summary>
		static List<CStageRewardInfo> ReserveRewards(int actID, int stageID)
		{
			List<CStageRewardInfo> rewards = new List<CStageRewardInfo>();
			foreach (XElement policy in PlayerRecord.Table("Muhan_BT_StageRewardsPolicy").Where(row => (int)row.Element("ActID") == actID && (int)row.Element("StageID") == stageID))
			{
				string kind = s_rewardRoll.Next(10000) < (int)policy.Element("NPCRewardProb") ? Draw(new[] { "Char", "Equip", "Gold", "None" }, name => (int)policy.Element(name + "RewardProb")) : "None";
				ECLEAR_NPC_STEP step = (ECLEAR_NPC_STEP)(int)policy.Element("ClearNPCStep");
				if (kind == "Gold")
				{
					rewards.Add(new CStageRewardInfo(step, EREWARD_TYPE.eRewardType_Gold, 0, (int)policy.Element("RewardGold")));
				}
				else if (kind != "None")
				{
					int grade = (int)Draw(PlayerRecord.Table("Muhan_BT_StageRewardsGroup").Where(group => (int)group.Element("GroupID") == (int)policy.Element(kind + "RewardGroupID")), group => (int)group.Element("Prob")).Element("Grade");
					XElement item = kind == "Char" ? Draw(PlayerRecord.Table("Muhan_BT_Char").Where(row => (int)row.Element("BaseGrade") == grade), row => 1)
						: Draw(PlayerRecord.Table("Muhan_BT_EquipItems").Where(row => (int)row.Element("EquipGrade") == grade), row => 1);
					rewards.Add(new CStageRewardInfo(step, kind == "Char" ? EREWARD_TYPE.eRewardType_Char : EREWARD_TYPE.eRewardType_EquipItem, (int)item.Element("ID"), 1));
				}
			}
			return rewards;
		}

		/// <summary>
		/// One of the choices, each as likely as its share of the probabilities' sum.
		/// </summary>
		static T Draw<T>(IEnumerable<T> choices, Func<T, int> probability)
		{
			List<T> list = choices.ToList();
			int roll = s_rewardRoll.Next(list.Sum(probability));
			return list.First(choice => (roll -= probability(choice)) < 0);
		}

		/// <summary>
		/// The game server's Login (not the community server's): the open special acts (the acts table's ActType 2 between OpenDate and CloseDate, with the seconds left); the
		/// special start's party and the day's plays left; the story start's reserved rewards, which its clear pays; a clear's stage missions, advanced (not by the tutorial
		/// battle's); a clear's level info: the level before and after the stage's experience and, after a level up, the new stamina and the reward.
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
					start.listPartyCharInfo = s_current.Party();
					start.i16DailySpecialStageCnt = player.cDailyCntInfo.i16DailySpecialStageCnt;
					break;
				case "EndGameForSpecialMode":
					if (((CEndGameForSpecialModeRequest)request).eStageClearType == ESTAGE_CLEAR_TYPE.eStageClearType_Clear)
					{
						reward = ((CEndGameForSpecialModeNotify)notify).cRewardInfo;
						reward.i32RemainGold = player.i32Gold;
						((CEndGameForSpecialModeNotify)notify).listUpdateMissionInfo = s_current.Advance(EMISSION_CONDITION_TYPE.eMissionConditionType_StageClearCnt, 1, ((CEndGameForSpecialModeRequest)request).i32ActID, ((CEndGameForSpecialModeRequest)request).i32StageID);
					}
					break;
				case "StartGameForStoryMode":
					CStartGameForStoryModeRequest storyStart = (CStartGameForStoryModeRequest)request;
					s_reservedGameToken = ((CStartGameForStoryModeNotify)notify).i32GameToken;
					s_reservedRewards = ((CStartGameForStoryModeNotify)notify).cReservedStageRewardInfo.listRewardInfo = ReserveRewards(storyStart.i32ActID, storyStart.i32StageID);
					break;
				case "EndGameForStoryMode":
					CEndGameForStoryModeRequest storyEnd = (CEndGameForStoryModeRequest)request;
					if (storyEnd.eStageClearType == ESTAGE_CLEAR_TYPE.eStageClearType_Clear)
					{
						reward = ((CEndGameForStoryModeNotify)notify).cRewardInfo;
						((CEndGameForStoryModeNotify)notify).listUpdateMissionInfo = s_current.bIsTutorialBattle ? new List<CMissionInfo>()
							: s_current.Advance(EMISSION_CONDITION_TYPE.eMissionConditionType_StageClearCnt, 1, storyEnd.i32ActID, storyEnd.i32StageID);
						foreach (CStageRewardInfo reserved in storyEnd.i32GameToken == s_reservedGameToken ? s_reservedRewards : new List<CStageRewardInfo>())
						{
							if (reserved.eRewardType == EREWARD_TYPE.eRewardType_Char)
							{
								reward.listRewardCharInfo.Add(s_current.GiveChar(PlayerRecord.Row("Muhan_BT_Char", "ID", reserved.i32ItemID)));
							}
							else if (reserved.eRewardType == EREWARD_TYPE.eRewardType_EquipItem)
							{
								reward.listRewardEquipInfo.Add(s_current.GiveEquipItem(reserved.i32ItemID));
							}
							else
							{
								reward.i32RemainGold = s_current.Pay(EPAYMENT_TYPE.ePaymentType_Gold, reserved.i32ItemCnt).i32Value;
							}
						}
					}
					s_reservedGameToken = 0;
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
				reward.cPlayerLevelInfo.cPlayerLevelUpRewardInfo.i16RemainChargeStaminaTime = player.i16RemainChargeStaminaTime;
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
	}
}
