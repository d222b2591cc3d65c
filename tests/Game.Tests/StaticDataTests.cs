/*
 * Loads the table files from the data root once for the whole class and checks row counts and
 * sample rows through the StaticData getters. LoadFromShippedTables points the persistent path at
 * a temp folder and initializes Define. It then writes each Muhan_BT_*.xml as an .xts file under
 * dataPath through Galnevex_Xts.EncryptFile, and drives read_allData to the end. The shop tables
 * are read by their own calls in the first test.
 */
using System.Collections;
using System.IO;
using Xunit;

public class StaticDataTests
{
	/// <summary>
	/// The field is static, so the tables load once for this class and both tests share the same
	/// StaticData.Instance.
	/// </summary>
	static readonly StaticData Data = LoadFromShippedTables();

	static StaticData LoadFromShippedTables()
	{
		UnityEngine.EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "StaticDataTests-" + Path.GetRandomFileName());
		MuhanDefine.Define.Instance.initialize();
		foreach (string xml in Directory.GetFiles(Path.Combine(UnityEngine.EngineHost.DataRoot, "tables"), "Muhan_BT_*.xml"))
			BraveRix.Galnevex_Xts.EncryptFile(xml, Path.Combine(MuhanDefine.Define.dataPath, Path.GetFileNameWithoutExtension(xml) + ".xts"));

		StaticData data = StaticData.Instance;
		IEnumerator loading = data.read_allData();
		// read_allData is an iterator, so calling MoveNext until it returns false runs every step
		// without a frame loop.
		while (loading.MoveNext())
		{
		}
		return data;
	}

	[Fact]
	public void ReadAllDataLoadsEveryTableFromTheDataPath()
	{
		StaticData data = Data;
		Assert.True(data.isDataLoaded());
		Assert.Equal(6, data.GetMuhanCharacters.Count);
		Assert.Equal(3, data.GetRuneInfo.Count);
		Assert.Equal(2, data.GetActs[0].Count);
		Assert.Equal(3, data.GetAiHitInfos.Count);
		// get_stageinfo takes an act and a stage number; these checks read NPC IDs at positions 0
		// and 10 of NormalNPC.
		Assert.Equal(1101, data.get_stageinfo(9000, 1).NormalNPC[0]);
		Assert.Equal(1101, data.get_stageinfo(1010, 3).NormalNPC[10]);
		Assert.Equal(10, data.get_stageCount(1010));

		Assert.Equal(20, data.GetSkillInfo.Count);
		Assert.Equal(6, data.GetEquipments.Count);
		Assert.Equal(3, data.GetSkillStoneItem.Count);
		Assert.Equal(5, data.GetUserLevelInfo.Count);
		Assert.Equal(3, data.GetVIPRewardInfo.Count);
		Assert.Equal(4, data.GetMissionInfo.Count);
		Assert.Equal(2, data.GetDeathMatch.Count);
		Assert.Equal(5, data.GetCoupons.Count);
		Assert.Equal(5, data.GetCouponGacha.Count);
		Assert.Equal(2, data.GetFixedGachaCoupon.Count);
		Assert.Single(data.GetMonthlyShop);
		Assert.Single(data.GetBuffs);
		Assert.Equal(8, data.GetBreakDownStress.Count);
		Assert.Single(data.GetHiringSecurityShop);
		Assert.Single(data.GetRankingArenaPointShop);
		Assert.Single(data.GetDeathMatchPointShop);
		Assert.Single(data.GetDailyRewardArena);
		Assert.Equal(7, data.GetAttendanceRewardInfo.Count);
		Assert.Equal(2, data.GetInfinityPvEBattleRound.Count);
		Assert.Equal(6, data.GetLegendCharRecipe.Count);
		Assert.Single(data.GetAwakenCharRecipe);
		Assert.Equal(3, data.GetStageRewardsGroup.Count);
		Assert.Equal(4, data.GetStageRewardPolicy.Count);
		Assert.Equal(5, data.GetRevengestress.Count);
		Assert.Equal(1101, data.get_CharacterSound(1101).charId);
		Assert.Equal(3, data.get_AIBossPhase(1).PhaseSkillID.Length);
		Assert.NotNull(data.get_NewPvPAIInfo(3, 9, 5, 3).GetInfo());
		Assert.NotNull(data.get_AIInfo(3, 0, 0).GetInfo());

		// The shop lists are checked only after these calls. GetSpecialShop and GetHotDeal are
		// also read after read_CashShop.
		data.read_hiringShop();
		data.read_EquipItemShop();
		data.read_goldShop();
		data.read_staminaShop();
		data.read_makeitemRecipe();
		data.read_CashShop();
		Assert.Single(data.GetHiringShop);
		Assert.Single(data.GetEquipShop);
		Assert.Equal(2, data.GetGoldShop.Count);
		Assert.Single(data.GetStaminaShop);
		Assert.Single(data.GetMakeItemRecipe);
		Assert.Equal(2, data.GetCashShop.Count);
		Assert.Single(data.GetSpecialShop);
		Assert.Equal(717, data.GetHotDeal[0].ID);
	}

	[Fact]
	public void CharacterRowsComeBackThroughTheGetters()
	{
		StaticData data = Data;
		StaticData.iMuhan_BT_Char row;
		Assert.True(data.GetMuhan_BT_Char(1003, out row));
		Assert.Equal("Muhan_Char1003", row.CodeName);
		Assert.Equal(2, row.BaseGrade);
		// Skill holds IDs as strings; each one, parsed to an int, must be a key of GetSkillInfo.
		Assert.Equal(new[] { "1003001", "1003002", "1003003", "1003004", "1003005" }, row.Skill);
		Assert.Equal("1003", data.GetCharacterStrCharID(1003));
		foreach (string skill in row.Skill)
			Assert.True(data.GetSkillInfo.ContainsKey(int.Parse(skill)));

		MuhanDefine.iCharacterInfo info;
		Assert.True(data.CreateCharacter(1001, out info));
		Assert.Equal(1001, info.CharID);
		Assert.Equal(1, info.Grade);
		// An unknown ID answers false instead of throwing.
		Assert.False(data.GetMuhan_BT_Char(4242, out row));
	}
}
