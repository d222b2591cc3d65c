/*
 * Declares data-only value types and enumerations in two namespaces, with no methods, constructors
 * or validation anywhere. Each struct exposes public fields that callers fill and read directly,
 * so any field nobody assigns keeps its type's default: zero, false, null or DateTime.MinValue.
 * Copying a struct copies its fields, but the arrays, lists and strings it holds are references,
 * so a copy shares them with the original. A few types nest others: SkillStoneInfo embeds an
 * iSkillStoneItem by value, and the PvP and arena records carry lists of iTeamCharInfo.
 */
using System;
using System.Collections.Generic;

namespace MuhanDefine
{
	/// <summary>
	/// The three arrays are independent references, and nothing here keeps their lengths equal.
	/// Code that walks them with one shared index relies on whoever fills the struct to make them
	/// match. A default instance holds null in all three.
	/// </summary>
	public struct AI_BossPhase
	{
		public float[] HpMinRate;
		public float[] HPMaxRate;
		public int[] PhaseSkillID;
	}
	
	/// <summary>
	/// Wraps a single float array, which is null in a default instance, so a reader has to check it
	/// before indexing.
	/// </summary>
	public struct AI_HitTypebyGrade
	{
		public float[] arrHit;
	}
	
	/// <summary>
	/// None is -1, so a field of this type left at its default reads as Normal (0), not None. Code
	/// that needs None has to assign it explicitly.
	/// </summary>
	public enum AttackType
	{
		None = -1,
		Normal = 0,
		Support = 1,
		Skill = 2,
	}
	
	/// <summary>
	/// Lines up with CharacterState by integer value only through Critical_Blow (7). From 8 on,
	/// this enum has DownVoice and DownEffect where CharacterState has a single Down, so later
	/// members shift by one. For example, 9 is DownEffect here but Skill there, and Groggy is 14
	/// here but 13 there. A plain integer cast between the two therefore lands on a differently
	/// named member past 7. ChangeAppearance (15) has no counterpart in CharacterState.
	/// </summary>
	public enum CharacterSoundState
	{
		None = -1,
		Idle = 0,
		Defense = 1,
		Attack = 2,
		Attack_Swing = 3,
		FeverAttack = 4,
		FeverLastAttack = 5,
		Blow = 6,
		Critical_Blow = 7,
		DownVoice = 8,
		DownEffect = 9,
		Skill = 10,
		Appearance = 11,
		KO = 12,
		Victory = 13,
		Groggy = 14,
		ChangeAppearance = 15,
	}
	
	/// <summary>
	/// As with AttackType, the default value 0 is Idle, not None (-1). Its numbering differs from
	/// CharacterSoundState from Down (8) onward.
	/// </summary>
	public enum CharacterState
	{
		None = -1,
		Idle = 0,
		Defense = 1,
		Attack = 2,
		Attack_Swing = 3,
		FeverAttack = 4,
		FeverLastAttack = 5,
		Blow = 6,
		Critical_Blow = 7,
		Down = 8,
		Skill = 9,
		Appearance = 10,
		KO = 11,
		Victory = 12,
		Groggy = 13,
	}
	
	/// <summary>
	/// Unlike the other enums here, None is 0, so an unassigned field of this type already reads as
	/// None. Members run from 0 to 27 with no gaps.
	/// </summary>
	public enum GamePopupType
	{
		None = 0,
		FriendSupport = 1,
		UserLevelUP = 2,
		MisstionReward = 3,
		StrongWay = 4,
		StressBreak = 5,
		VSDefenseRecord = 6,
		GiveFriendHelp = 7,
		ReviewDemand = 8,
		DailyCheck = 9,
		ReviewForMarket = 10,
		FacebookLike = 11,
		ShopPackage = 12,
		CrossPromotion = 13,
		InviteFriend = 14,
		HotDeal = 15,
		NeedFacebookLogin = 16,
		NoticOpenHardMode = 17,
		FacebookInvite = 18,
		AdviceHardMode = 19,
		EventShop = 20,
		OfferLevelUp = 21,
		OfferMonth = 22,
		OfferExpBoost = 23,
		OfferAwakenMat1 = 24,
		OfferAwakenMat2 = 25,
		OfferSkillUp = 26,
		NickNameTutorial = 27,
	}
	
	/// <summary>
	/// A default-initialized value reads as Upper (0), because None is -1.
	/// </summary>
	public enum HitPosition
	{
		None = -1,
		Upper = 0,
		Lower = 1,
		Down = 2,
		CounterAttackStun = 3,
	}
	
	/// <summary>
	/// m_item is embedded by value, so copying a SkillStoneInfo copies the item's fields as well,
	/// and changing the copy leaves the original untouched. m_Slot is a short, limited to
	/// -32768..32767.
	/// </summary>
	public struct SkillStoneInfo
	{
		public iSkillStoneItem m_item;
		
		public short m_Slot;
	}
	
	/// <summary>
	/// Count is 6, which equals the number of tabs before it (0 through 5), so it can size per-tab
	/// arrays or bound loops. A tab inserted before Count keeps that true only if Count's value is
	/// raised along with it.
	/// </summary>
	public enum TeamManageTab
	{
		TeamManage = 0,
		LevelUP = 1,
		SkillUP = 2,
		Enchant = 3,
		Mix = 4,
		OverEnchant = 5,
		Count = 6,
	}
	
	/// <summary>
	/// RemainOpenSec and RemainOpenSecStartup are separate fields, and the struct updates neither.
	/// The four date fields are plain strings, so the struct does no parsing or format checking of
	/// them.
	/// </summary>
	public struct iActData
	{
		public int ActID;
		
		public string CodeName;
		
		public int ActType;
		
		public int DifficultType;
		
		public int CharCouponID;
		
		public int EquipCouponID;
		
		public int GoldCouponID;
		
		public int SkillStoneCouponID;
		
		public int ElementalCouponID;
		
		public float RemainOpenSec;
		
		public DateTime RemainOpenSecStartup;
		
		public int IsWeeklyOpen;
		
		public int EventType;
		
		public int EventValue;
		
		public string OpenDate;
		
		public string CloseDate;
		
		public string EventBeginDate;
		
		public string EventEndDate;
		
		public int AssetID;
		
		public string DescKey;
	}
	
	public struct iAttendanceRewardInfo
	{
		public int DailyID;
		
		public int PaymentType;
		
		public int PaymentValue;
	}
	
	/// <summary>
	/// ElementalType, Grade and Cnt are three separate arrays with no enforced common length. Cost
	/// is a single int beside them.
	/// </summary>
	public struct iAwakenCharRecipe
	{
		public int CharID;
		
		public int[] ElementalType;
		
		public int[] Grade;
		
		public int[] Cnt;
		
		public int Cost;
	}
	
	public struct iAwakenMaterial
	{
		public int Count;
		
		public int PrevCount;
		
		public int Grade;
		
		public int ElementType;
	}
	
	public struct iBreakDownStress
	{
		public int StickerID;
		
		public string CodeName;
		
		public int StageType;
		
		public int AppearanceJobType;
		
		public string AppearanceObjectAssetID;
		
		public string BackGroundAssetID;
		
		public int m_rank;
		
		public int BuffProb;
		
		public int BuffID;
		
		public int MinValue;
		
		public int MaxValue;
		
		public int MinTime;
		
		public int MaxTime;
	}
	
	/// <summary>
	/// CanExpired is an int here but a bool in iMailBoxInfo, so the two cannot be assigned to each
	/// other without a conversion.
	/// </summary>
	public struct iBuffInfo
	{
		public int BuffType;
		
		public int BuffID;
		
		public int BuffGroupID;
		
		public int Value;
		
		public int CanExpired;
		
		public int BuffTime;
		
		public int Lv;
		
		public float RemainBuffSec;
		
		public DateTime RemainBuffSecStartup;
	}
	
	public struct iCoupon
	{
		public int CouponID;
		
		public string CodeName;
		
		public int PaymentType;
		
		public int Value;
		
		public int GachaID;
		
		public string DescKey;
	}
	
	/// <summary>
	/// FreeParam and FreeParamData are separate array references, and both are null until assigned.
	/// </summary>
	public struct iCouponGachaInfo
	{
		public int GachaID;
		
		public int DataType;
		
		public int Data;
		
		public int Prob;
		
		public int FreeParamType;
		
		public int[] FreeParam;
		
		public int[] FreeParamData;
	}
	
	/// <summary>
	/// BeginRank and EndRank are independent ints, and nothing here requires BeginRank to be at
	/// most EndRank.
	/// </summary>
	public struct iDailyRewardArena
	{
		public int RewardID;
		
		public int BeginRank;
		
		public int EndRank;
		
		public int RewardGold;
		
		public int RewardArenaPoint;
		
		public string DescKey;
	}
	
	/// <summary>
	/// NextFloorID refers to another floor only by its integer value, and nothing here checks that
	/// such a floor exists. The four NPC arrays are independent and null by default.
	/// </summary>
	public struct iDeathMatch
	{
		public int FloorID;
		
		public string FloorName;
		
		public int[] NormalNPC;
		
		public int[] NormalNPCLevel;
		
		public int[] NormalNPCGrade;
		
		public int[] DirectingType;
		
		public int BossPhaseID;
		
		public int RewardGold;
		
		public int RewardPoint;
		
		public int NextFloorID;
		
		public string AssetID;
		
		public string DescKey;
	}
	
	public struct iEventInfo
	{
		public int GameMode;
		
		public int ConditionValue;
		
		public int nEventType;
		
		public int Value;
		
		public float RemainEventSec;
		
		public DateTime RemainEventSecStartup;
	}
	
	public struct iFixedGachaCoupon
	{
		public int ID;
		
		public string CodeName;
		
		public int FixedGachaGroupID;
		
		public int FixedGachaType;
		
		public int SpecificResult;
		
		public int IsWeeklyOpen;
		
		public string OpenDate;
		
		public string CloseDate;
		
		public int MoneyType;
		
		public float RemainOpenSec;
		
		public DateTime RemainOpenSecStartup;
		
		public int[] Cost;
		
		public int[] FixedCouponID;
		
		public int[] NoneCouponID;
	}
	
	public struct iHiringSecurityShop
	{
		public int SecurityID;
		
		public string CodeName;
		
		public int SecurityCharID;
		
		public int Cost;
		
		public int SecurityTime;
		
		public string MainDescKey;
		
		public string DetailDescKey;
	}
	
	public struct iInfinityPvEBattleRound
	{
		public int RoundID;
		
		public int NPCID;
		
		public int NPCLevel;
		
		public int DirectingType;
		
		public int InteractionType;
		
		public int BossPhaseID;
		
		public int StandardClearTime;
		
		public int CouponID1;
		
		public int RewardProb1;
		
		public int CouponID2;
		
		public int RewardProb2;
		
		public int CouponID3;
		
		public int RewardProb3;
	}
	
	public struct iInifityPvEReward
	{
		public bool IsReward;
		
		public int PaymentType;
		
		public int Value;
	}
	
	/// <summary>
	/// The five ingredient IDs are fixed fields rather than an array. IngradientSlot is a separate
	/// int, and nothing here ties it to how many of the five hold a value.
	/// </summary>
	public struct iLegendCharacterRecipe
	{
		public int RecipeID;
		
		public int ResultCharacterID;
		
		public int IngradientSlot;
		
		public int IngradientCharID_1;
		
		public int IngradientCharID_2;
		
		public int IngradientCharID_3;
		
		public int IngradientCharID_4;
		
		public int IngradientCharID_5;
		
		public int CostType;
		
		public int CostValue;
	}
	
	/// <summary>
	/// MailID is a long, unlike most IDs in this namespace, which are int.
	/// </summary>
	public struct iMailBoxInfo
	{
		public long MailID;
		
		public int PaymentType;
		
		public int ItemID;
		
		public int ItemCnt;
		
		public string ExtraComments;
		
		public bool CanExpired;
		
		public int RemainExpireSec;
		
		public string NickName;
	}
	
	public struct iMakeItemRecipe
	{
		public int RecipeID;
		
		public int ResultEquipItemID;
		
		public int EquipItemID1;
		
		public int EquipItemID2;
		
		public int EquipItemID3;
		
		public int EquipMaterialCnt;
		
		public int MoneyType;
		
		public int Cost;
	}
	
	public struct iMission
	{
		public int MissionID;
		
		public string CodeName;
		
		public int MissionType;
		
		public int ActType;
		
		public int ActID;
		
		public int StageID;
		
		public int Grade;
		
		public int ConditionType;
		
		public int CompleteValue;
		
		public int RewardPaymentType;
		
		public int RewardItemID;
		
		public int RewardCnt;
		
		public int NextMissionID;
		
		public string DescKey;
		
		public int ProgressType;
		
		public int CurValue;
	}
	
	public struct iNewPvPReward
	{
		public int Priority;
		
		public int PaymentType;
		
		public int Value;
	}
	
	public struct iPointShop
	{
		public int ID;
		
		public int Cost;
		
		public int CouponID;
		
		public int BuffID;
		
		public int BuffValue;
		
		public string CodeName;
		
		public string DescKey;
	}
	
	/// <summary>
	/// arrTeamInfo is a List of structs, so its indexer returns a copy. A statement like
	/// arrTeamInfo[i].CharLv = 5 does not compile; the element has to be read, changed and written
	/// back. The list itself is null in a default instance.
	/// </summary>
	public struct iPvPBattleRecordInfo
	{
		public bool bIsRevenge;
		
		public bool bIsReward;
		
		public List<iTeamCharInfo> arrTeamInfo;
		
		public int i32ElapsePvPBattleTime;
		
		public int i32RewardGold;
		
		public long I64OpponentPID;
		
		public long i64RecordIdx;
		
		public bool bDefenceSuccess;
		
		public string strNickName;
		
		public int i32TeamPower;
	}
	
	public struct iRankingArenaHistoryInfo
	{
		public int i32PrevRank;
		
		public bool bIsWin;
		
		public int i32CurRank;
		
		public int i32ElpaseTime;
		
		public DateTime dtHistoryDate;
		
		public bool bIsOffense;
		
		public long i64HistoryIdx;
		
		public long i64PID;
		
		public long i64OpponentPID;
		
		public string strNickName;
		
		public int i32TeamPower;
		
		public List<iTeamCharInfo> arrTeamInfo;
	}
	
	public struct iRankingArenaRankerInfo
	{
		public int MainCharID;
		
		public int TeamPower;
		
		public int Rank;
		
		public long Pid;
		
		public string NickName;
		
		public List<iTeamCharInfo> arrTeamInfo;
	}
	
	/// <summary>
	/// The three time-related fields use different types: int seconds, a float and a DateTime. The
	/// struct converts between none of them.
	/// </summary>
	public struct iRefreshFriendTimeInfo
	{
		public long UID;
		
		public int RefreshFriendType;
		
		public int RemainRefreshSec;
		
		public float realtimeSinceWakeup;
		
		public DateTime RemainRefreshTime;
	}
	
	public struct iReserveRewardsInfo
	{
		public int ClearNPCStep;
		
		public int RewardType;
		
		public int ItemID;
		
		public int ItemCnt;
		
		public int ElementalType;
	}
	
	public struct iRevengeStress
	{
		public int CharID;
		
		public string DescKey;
	}
	
	public struct iRuneInfo
	{
		public int Slot;
		
		public int RuneID;
		
		public int RuneData;
		
		public string CodeName;
		
		public int Grade;
		
		public int EquipType;
		
		public int AddEquipAttrType;
		
		public int MinAttrValue;
		
		public int MaxAttrValue;
		
		public string DescKey;
		
		public int AssetID;
	}
	
	public struct iSkillStoneItem
	{
		public int SkillStoneID;
		
		public string CodeName;
		
		public int ElementalType;
		
		public int SkillLvl;
		
		public int AssetID;
		
		public string DescKey;
	}
	
	public struct iSpecialAct
	{
		public int ID;
		
		public string CodeName;
		
		public int IsMainDisplay;
		
		public int IsWeeklyOpen;
		
		public string OpenDate;
		
		public string CloseDate;
		
		public int eventType;
		
		public int AssetID;
		
		public string DescKey;
		
		public float RemainOpenSec;
		
		public DateTime RemainOpenSecStartup;
	}
	
	public struct iSpecialStage
	{
		public int ActID;
		
		public int ID;
		
		public int TypicalNPC;
		
		public int BossNPC;
		
		public int BossNPCLevel;
		
		public int BossDirectingType;
		
		public int BossPhaseID;
		
		public int RewardExp;
		
		public int RewardGold;
		
		public int DecStaminaCnt;
		
		public int eventType;
		
		public int EventValue;
		
		public int ClearType;
		
		public int ClearCondition;
		
		public string DescKey;
		
		public string AssetID;
		
		public int ReChallengeCost;
		
		public int[] NormalNPC;
		
		public int[] NormalNPCLevel;
		
		public int[] InteractionType;
		
		public int[] DirectingType;
	}
	
	/// <summary>
	/// State is a byte, so it holds 0..255. The three ClearCharID fields are separate ints rather
	/// than an array.
	/// </summary>
	public struct iStageData
	{
		public byte State;
		
		public int StageID;
		
		public int ActID;
		
		public int DecStaminaCnt;
		
		public int BossPhaseID;
		
		public int RewardUserExp;
		
		public int RewardCharExp;
		
		public int RewardGold;
		
		public int RewardEquipProb;
		
		public int RewardSkillStoneProb;
		
		public int RewardElementalProb;
		
		public int StandardClearTime;
		
		public string DescKey;
		
		public string AssetID;
		
		public string IntroAssetID;
		
		public int ReChallengeCost;
		
		public int ClearTime;
		
		public int ClearCnt;
		
		public int ClearCharID1;
		
		public int ClearCharID2;
		
		public int ClearCharID3;
		
		public int[] NormalNPC;
		
		public int[] NormalNPCLevel;
		
		public int[] NormalNPCGrade;
		
		public int[] DirectingType;
	}
	
	public struct iStageRewardsGroup
	{
		public int GroupID;
		
		public int GroupType;
		
		public int Grade;
		
		public int Prob;
	}
	
	public struct iStageRewardsPolicy
	{
		public int ActID;
		
		public int StageID;
		
		public int ClearNPCStep;
		
		public int RewardExp;
		
		public int RewardGold;
		
		public int NPCRewardProb;
		
		public int CharRewardGroupID;
		
		public int CharRewardProb;
		
		public int EquipRewardGroupID;
		
		public int EquipRewardProb;
		
		public int GoldRewardGroupID;
		
		public int GoldRewardProb;
		
		public int NoneRewardProb;
	}
	
	/// <summary>
	/// CurGrade is a byte (0..255), while CharLv and ReinforceLv are full ints.
	/// </summary>
	public struct iTeamCharInfo
	{
		public int ReinforceLv;
		
		public bool bIsAwakening;
		
		public int CharLv;
		
		public int CharID;
		
		public byte CurGrade;
	}
	
	public struct iUserLevelInfo
	{
		public int Level;
		
		public int NextLevelExp;
		
		public int MaxStaminaCnt;
		
		public int RewardType;
		
		public int RewardValue;
		
		public string DescKey;
	}
	
	/// <summary>
	/// The six coupon ID and count pairs are separate numbered fields. Code that processes them all
	/// has to name each pair, because they cannot be looped over as an array.
	/// </summary>
	public struct iVIPRewardInfo
	{
		public int VIPlevel;
		
		public int RequiredPoint;
		
		public int RewardGold;
		
		public int DailyCouponID1;
		
		public int DailyCoupon1Cnt;
		
		public int DailyCouponID2;
		
		public int DailyCoupon2Cnt;
		
		public int DailyCouponID3;
		
		public int DailyCoupon3Cnt;
		
		public int DailyCouponID4;
		
		public int DailyCoupon4Cnt;
		
		public int DailyCouponID5;
		
		public int DailyCoupon5Cnt;
		
		public int DailyCouponID6;
		
		public int DailyCoupon6Cnt;
		
		public int MaxStaminaRechargeCnt;
		
		public int MaxSpecialStageCommitCnt;
		
		public int MaxPVPCommitCnt;
		
		public int MaxArenaResetCnt;
		
		public int MaxDeathMatchResetCnt;
		
		public string DescKey;
	}
}
namespace NativeDialogModes
{
	/// <summary>
	/// A default-initialized value of this enum is WEBVIEW_DIALOG_MODE (0).
	/// </summary>
	public enum eModes
	{
		WEBVIEW_DIALOG_MODE = 0,
		FAST_APP_SWITCH_SHARE_DIALOG = 1,
	}
}
