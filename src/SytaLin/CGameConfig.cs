/*
 * Holds game balance values as constants and lookup tables, plus static formulas that turn grades,
 * levels, gaps and counts into costs, prices, probabilities, experience and points. Most costs are
 * returned as negative numbers, while sale prices and rewards are positive. Several probabilities
 * use a 10000 scale, matching the 1..10000 roll in GetCombineRuneGrade and the 10000 entries in
 * the tables. GetCombineCharSuccessProb instead follows the percentage formula in its own comment.
 * Many results are derived from ci32MaxStageClearCnt or cu8MaxReinforceLvl, so changing those
 * constants moves other values too. GetCombineRuneGrade is the only method that reads shared
 * mutable state, the static Rnd.
 */
using System;
using System.Collections.Generic;

namespace SytaLin
{
    public class CGameConfig
    {
        public const Int16 ci16ChargeStaminaInterval = 300;
        public const Int16 ci16ChargePvPBattleCntnterval = 1800;
        public const Int16 ci16ChargeNewPvPBattleCntnterval = 1200;
        public const Int16 ci16ChargeInfinityPvEBattleCntnterval = 1200;
        public const byte cu8MaxDailyRankingArenaPlayCnt = 5;

        public const byte cu8MaxReinforcePoint = 100;
        public const byte cu8MaxReinforceLvl = 5;
        public const byte cu8MaxPlayerLvl = 20;
        public const byte cu8MaxGrade = 6;
        public const Int16 ci16SuperItemCost = -2000;
        /// <summary>
        /// The cast turns the double literal into the integral constant 123532345 at compile time,
        /// because a double constant cannot convert implicitly to int.
        /// </summary>
        public const int ci32RefreshKey = (int)1.23532345e+8;
        public const int ci32SellCharPrice = 50;
        public const int ci32SellEquipItemPrice = 25;
        public const int ci32SellRuneItemPrice = 25;
        public const byte cu8KeepDaysForMailBox = 3;
        /// <summary>
        /// The product evaluates to 86400 and is not computed from cu8KeepDaysForMailBox.
        /// </summary>
        public const int ci32KeepSecondsForMailBox = 24 * 3600;
        public const Int16 ci16RewardStressPoint = 5 * 250;
        /// <summary>
        /// These three refresh times evaluate to 2592000, 86400 and 21600, each written as a
        /// multiple of 3600.
        /// </summary>
        public const int ci32RefreshTimeForInviteFriend = 30 * 24 * 3600;
        public const int ci32RefreshTimeForTakeFriend = 24 * 3600;
        public const int ci32RefreshTimeForSendSocialPoint = 6 * 3600;
        public const byte cu8MaxRecommendFriendCnt = 50;
        public const byte cu8RecommendFriendRatio = 30;
        public const byte cu8MaxPvPBattleCnt = 5;
        public const byte cu8MaxNewPvPBattleCnt = 5;
        public const byte cu8MaxInfinityPvEBattleCnt = 5;
        public const byte cu8MaxPenetrateBuildingCnt = 5;
        public const byte cu8MaxDailyPvPBattleDefenceCnt = 10;

        // NewPvPBalancing
        public const float cf32MinMatchingPointRatio = 0.95f;
        public const short ci16PvPBattlingPenaltyTime = 650;
        public const byte cu8MinPvPBattlePlayerLvl = 5;

        public const int ci32MaxChargePvPBattlePoint = 1000;
        public const int ci32MinTrophyForAI = 1000;
        public const int ci32MaxTrophyForAI = 1300;
        public const byte cu8MaxSkillLvl = 7;
        public const byte cu8MaxDailyDeleteGameFriendCnt = 10;
        public const byte cu8MaxGameFriendCnt = 50;
        public const Int16 c16MaxDailyTakeFriendCnt = 300;
        public const byte cu8MaxDailyInviteCnt = 30;
        public const Int16 ci16MaxRewardGoldForBreakDownStress = 1000;
        /// <summary>
        /// Evaluates to 10000, which fits Int16; a constant expression outside the Int16 range
        /// would fail to compile here.
        /// </summary>
        public const Int16 ci16ObjectHPForBreakDownStress = 20000 / 2;
        public const Int16 ci16BaseHPForBreakDownStress = 10;
        public const Int16 ci16ReChallengeCostForPvPBattle = -10;
        public const Int16 ci16MaxStamina = 4999;
        public const Int16 ci16MaxSocialPoint = 2000;
        public const byte cu8MaxDailySocialPointCnt = 250;
        public const byte cu8MaxSubCharCntForGrow = 10;
        public const byte cu8MaxPvPBattleSuccessiveWinCnt = 30;
        public const Int16 ci16VeryFirstNecessaryCharExp = 500;
        public const Int16 ci16KeepSuccessiveWinCost = -10;
        public const byte cu8ExpandCharInvCnt = 6;
        public const byte cu8ExpandEquipInvCnt = 4;
        public const byte cu8ExpandRuneInvCnt = 4;
        public const byte cu8ExpandSkillStoneInvCnt = 6;
        public const byte cu8MaxCharInvCnt = 120;
        public const byte cu8MaxEquipInvCnt = 100;
        public const byte cu8MaxRuneInvCnt = 100;
        public const byte cu8MaxSkillStoneInvCnt = 120;
        public const Int16 ci16ExpandCharInvCost = -15;
        public const Int16 ci16ExpandEquipInvCost = -10;
        public const Int16 ci16ExpandRuneInvCost = -10;
        public const Int16 ci16ExpandSkillStoneInvCost = -15;
        /// <summary>
        /// Several methods below scale their results from this value:
        /// GetRemoveRankingArenaCoolTimeCost, GetReinforceEquipItemCost, the rune and stone cost
        /// and price methods, GetCombineEquipItemCost, GetRecoveryPvPBattleTeamCost and the upper
        /// clamp in GetSubcharGradeBaseRewardGold. Changing it shifts all of those results.
        /// </summary>
        public const int ci32MaxStageClearCnt = 20;
        public const DayOfWeek cRefreshWeeklyMissionDayOfWeek = System.DayOfWeek.Thursday;
        public const int ci32ChargePlayCntCost = -10;
        public const int ci32RefreshAttendanceMonthlyDay = 22;
        public const byte cu8MaxAttendanceCnt = 28;
        public const int ci32ReBirthCharCost = -300000;
        /// <summary>
        /// Derived from cu8MaxReinforceLvl, so it evaluates to -5 and changes whenever that
        /// constant does.
        /// </summary>
        public const Int16 ci16AddRewardCost = -cu8MaxReinforceLvl;
        public const int ci32ChargeNewPvPBattleCntCost = -30;
        public const int ci32ChargePvEBattleCntCost = -30;
        public const int i32ResetCharInteractionTypeCost = -89;
        public const int i32ElapseHourForRewardQuiescenceUser = 168;//7days
        public const Int16 ci16MaxInfinityPvERound = 70;
        public const byte cu8MaxEquipReinforceLvl = 10;
        public const byte cu8MaxSellEquipItemCnt = 10;
        public const byte cu8MaxBuffLvl = 30;
        /// <summary>
        /// Also serves as the lower clamp (-20) in GetSubcharGradeBaseRewardGold, whose table keys
        /// run from -20 to 20.
        /// </summary>
        public const int ci32ResetRaningArenaPlayCntCost = -20;
        public const int ci32MatchingPvPBattleCost = -50;

        /// <summary>
        /// Seven entries, indexed by grade gap 0..6, on a 10000 scale; GetReinforceSuccessProb
        /// keeps the gap inside that range before indexing.
        /// </summary>
        public static readonly List<Int16> listReinforceProbByGabGrade = new List<Int16>() { 10000, 5000, 2500, 1000, 500, 100, 0 };
        /// <summary>
        /// Indexed directly by sub character grade 0..6 in GetGrowCharCost; grade 0 costs nothing,
        /// and each grade above 1 adds another -50.
        /// </summary>
        public static readonly List<Int16> listGrowCharCost = new List<Int16>() { 0, -400, -450, -500, -550, -600, -650 };
        /// <summary>
        /// The three weights add up to 10000, the same full scale the other probability tables use.
        /// </summary>
        public static readonly Dictionary<EGROW_CHAR_BONUS_TYPE, Int16> DicGrowCharBonusProb = new Dictionary<EGROW_CHAR_BONUS_TYPE, Int16> { { EGROW_CHAR_BONUS_TYPE.eGrowCharBonusType_Good, 8500 }, 
                                                                                                                                      { EGROW_CHAR_BONUS_TYPE.eGrowCharBonusType_Great, 1000 }, 
                                                                                                                                      { EGROW_CHAR_BONUS_TYPE.eGrowCharBonusType_Excellent, 500 } };
        /// <summary>
        /// Keys 1..7 each map to eight entries whose first two are 0; unlike most costs in this
        /// class, these values are positive.
        /// </summary>
        public static readonly Dictionary<byte, List<int>> DicUpgradeSkillCost = new Dictionary<byte, List<int>>
        {
            { 1, new List<int>{ 0, 0, 1100, 1200, 1400, 1400, 1700, 2400 } },
            { 2, new List<int>{ 0, 0, 1500, 1700, 1900, 2000, 2300, 3300 } },
            { 3, new List<int>{ 0, 0, 2100, 2400, 2600, 2800, 3200, 4700 } },
            { 4, new List<int>{ 0, 0, 3000, 3300, 3700, 4000, 4500, 6700 } },
            { 5, new List<int>{ 0, 0, 4200, 4700, 5200, 5700, 6300, 9500 } },
            { 6, new List<int>{ 0, 0, 6000, 6600, 7300, 8100, 9000, 13500 } },
            { 7, new List<int>{ 0, 0, 15000, 18000, 22000, 27000, 33000, 50000 } }
        };
        /// <summary>
        /// Holds twenty-two entries, but GetSumCharGradeCorrectionRatio reads only indices 1..21
        /// and returns 0 for anything else.
        /// </summary>
        public static readonly List<Int16> listSumCharGradeCorrectionRatio = new List<Int16>{ 0, 50, 71, 91, 112, 132, 153, 174, 194, 215, 235, 256, 276, 297, 318, 338, 359, 379, 400, 425, 450, 475 };
        /// <summary>
        /// Indexed by grade gap after GetProvideReinforcePoint clamps it to 0..6, so gap 0 gives 0
        /// points and gap 1 gives 30.
        /// </summary>
        public static readonly List<byte> listReinforcePoint = new List<byte>{ 0, 30, 20, 10, 5, 3, 1 };
        /// <summary>
        /// Random source read by GetCombineRuneGrade; because it is static, every call in the
        /// process draws from one shared sequence.
        /// </summary>
        public static Random Rnd = new Random();
        /// <summary>
        /// Pairs a grade with an Int16 ratio; the constructor sets both fields.
        /// </summary>
        public struct SRatioInfoByGrade
        {
            public byte u8Grade;
            public Int16 i16Ratio;

            public SRatioInfoByGrade(byte u8Grade, Int16 i16Ratio)
            {
                this.u8Grade = u8Grade;
                this.i16Ratio = i16Ratio;
            }
        }
        /// <summary>
        /// Private, so the class cannot be instantiated from outside; its values and formulas are
        /// reached through static members and constants.
        /// </summary>
        private CGameConfig()
        {
        }

        /// <summary>
        /// Computes -500 * 1.38^(level - 1), rounded: level 1 gives -500 and level 2 gives -690.
        /// Levels above 30 count as 30. Because level - 1 is computed as an int, level 0 gives -500
        /// / 1.38, which rounds to -362.
        /// </summary>
        public static int GetBuffLvlCostForDeathMatchShop(byte u8BuffLvl)
        {
            if (u8BuffLvl >= 30)
            {
                u8BuffLvl = 30;
            }
            else
            {
            }

            double dTemp = -1 * (500) * Math.Pow(1.3799999952316284, u8BuffLvl - 1);
            int i32Temp = (int)Math.Round(dTemp);

            return i32Temp;
        }

        /// <summary>
        /// Same shape with a base of -20 and a factor of about 1.4: level 1 gives -20, level 2
        /// gives -28, and level 3 gives -20 * 1.96, which rounds to -39. Levels above 30 count as
        /// 30.
        /// </summary>
        public static int GetBuffLvlCostForRankingArenaShop(byte u8BuffLvl)
        {
            if (u8BuffLvl >= 30)
            {
                u8BuffLvl = 30;
            }
            else
            {
            }

            double dTemp = -1 * (20) * Math.Pow(1.3999999761581420, u8BuffLvl - 1);
            int i32Temp = (int)Math.Round(dTemp);

            return i32Temp;
        }

        /// <summary>
        /// Counts above 6 are treated as 6. With ci32MaxStageClearCnt at 20, counts 0..6 cost -5,
        /// -10, -10, -15, -15, -20 and -20; the integer expression 20 * 3 / 4 gives exactly 15.
        /// </summary>
        public static int GetRemoveRankingArenaCoolTimeCost(byte u8RemoveCnt)
        {
            if (u8RemoveCnt > 6)
            {
                u8RemoveCnt = 6;
            }
            else
            {
            }

            switch (u8RemoveCnt)
            {
                case 0:
                    return -5;
                case 1:
                    return -1 * (ci32MaxStageClearCnt / 2);
                case 2:
                    return -1 * (ci32MaxStageClearCnt / 2);
                case 3:
                    return -1 * (ci32MaxStageClearCnt * 3 / 4);
                case 4:
                    return -1 * (ci32MaxStageClearCnt * 3 / 4);
                case 5:
                    return -1 * ci32MaxStageClearCnt;
                case 6:
                    return -1 * ci32MaxStageClearCnt;
            }

            return 0;
        }

        public static int GetExchangeAwakeMaterialCost(byte u8Grade)
        {
            // Linear in grade: grade 3 gives -3000 and grade 0 gives 0.
            return -u8Grade * 1000;
        }

        /// <summary>
        /// u8UpdateGrade 진화하려는 등급(1~6)
        /// </summary>
        /// <param name="u8UpdateGrade"></param>
        /// <returns></returns>
        public static int GetEvolveCharCost(byte u8UpdateGrade)
        {
            // Only target grades 2..6 carry a cost; any other value, including 1, falls through to
            // 0.
            switch (u8UpdateGrade)
            {
                case 2:
                    return -10000;
                case 3:
                    return -20000;
                case 4:
                    return -50000;
                case 5:
                    return -100000;
                case 6:
                    return -200000;
            }

            return 0;
        }

        /// <summary>
        /// Each grade adds 5 levels to a base of 15, so grade 1 gives 15 and grade 6 gives 40.
        /// Grades of 7 and above are held at 7 and get 10 extra, giving 55. Grade 0 gives 10,
        /// because grade - 1 is computed as an int.
        /// </summary>
        public static byte GetMaxCharLvl(byte u8Grade)
        {
            byte u8AwakeningLvlPlus = 0;

            if (u8Grade >= 7)
            {
                u8Grade = 7;
                u8AwakeningLvlPlus = 10;
            }
            else
            {
            }

            byte u8Temp = (byte)(15 + ((u8Grade - 1) * 5) + u8AwakeningLvlPlus);

            return u8Temp;
        }

        public static byte GetCombineRuneGrade(byte u8PrevRuneGrade)
        {
            byte u8CurRuneGrade = u8PrevRuneGrade;
            // The upper bound of Next is exclusive, so the + 1 makes 10000 itself a possible roll.
            Int16 i16RandOfRuneGrade = (Int16)Rnd.Next(1, 10000 + 1);

            switch (u8PrevRuneGrade)
            {
                // Grade 1: rolls up to 3000 keep the grade (30%), 3001..9500 add one (65%), and
                // 9501..10000 add two (5%).
                case 1:
                    if (i16RandOfRuneGrade > 3000 && i16RandOfRuneGrade <= 9500)
                    {
                        u8CurRuneGrade += 1;
                    }
                    else if (i16RandOfRuneGrade > 9500 && i16RandOfRuneGrade <= 10000)
                    {
                        u8CurRuneGrade += 2;
                    }
                    break;
                // Grade 2: 50% keep the grade, 47% add one and 3% add two.
                case 2:
                    if (i16RandOfRuneGrade > 5000 && i16RandOfRuneGrade <= 9700)
                    {
                        u8CurRuneGrade += 1;
                    }
                    else if (i16RandOfRuneGrade > 9700 && i16RandOfRuneGrade <= 10000)
                    {
                        u8CurRuneGrade += 2;
                    }
                    break;
                // Grade 3: 70% keep the grade, 29% add one and 1% add two.
                case 3:
                    if (i16RandOfRuneGrade > 7000 && i16RandOfRuneGrade <= 9900)
                    {
                        u8CurRuneGrade += 1;
                    }
                    else if (i16RandOfRuneGrade > 9900 && i16RandOfRuneGrade <= 10000)
                    {
                        u8CurRuneGrade += 2;
                    }
                    break;
                // Grade 4 can only add one, on rolls above 9000 (10%); grades outside 1..4 are
                // returned unchanged.
                case 4:
                    if (i16RandOfRuneGrade > 9000 && i16RandOfRuneGrade <= 10000)
                    {
                        u8CurRuneGrade += 1;
                    }
                    break;
            }

            return u8CurRuneGrade;
        }

        /// <summary>
        /// ConvertEquipGradeToInteger로 u8EquipGrade를 int로 변환 필요
        /// </summary>
        /// <param name="u8ReinforceLvl"></param>
        /// <param name="u8EquipGrade"></param>
        /// <returns></returns>
        public static int GetReinforceEquipItemCost(byte u8ReinforceLvl, byte u8EquipGrade)
        {
            // The base is -500, from ci32MaxStageClearCnt * 25.
            int i32ConstantVal = -ci32MaxStageClearCnt * 25;
            // The compound assignment raises the parameter by one and also copies it, so level 0
            // uses exponent 1; the caller's byte was passed by value and is unaffected.
            byte u8VariableVal = u8ReinforceLvl += 1;

            // 1.6 * 0.7 is about 1.12 per level, and 2.2^(log base 3 of grade) scales by grade:
            // level 0 at grade 1 gives -560, and grade 3 multiplies that by 2.2 to about -1232.
            // Grade 0 makes the logarithm negative infinity, so the grade factor and the result
            // both become 0.
            double dTemp = (i32ConstantVal) * Math.Pow(1.6f, u8VariableVal) * Math.Pow(0.7f, u8VariableVal) * Math.Pow(2.2f, Math.Log(u8EquipGrade, 3));
            int i32Temp = (int)Math.Round(dTemp);

            return i32Temp;
        }

        public static int GetCombineRuneItemCost(byte u8RuneGrade)
        {
            // Grade 1 costs -3000 through ci32MaxStageClearCnt; grade 0 and grades above 4 fall
            // through to the grade 4 cost.
            switch (u8RuneGrade)
            {
                case 1:
                    return -ci32MaxStageClearCnt * 150;
                case 2:
                    return -5400;
                case 3:
                    return -9700;
                case 4:
                    return -17000;
            }

            return -17000;
        }

        public static int GetAttachRuneItemCost(byte u8RuneGrade)
        {
            // Grade 1 costs -1000 through ci32MaxStageClearCnt; grades outside 1..5 take the grade
            // 5 cost.
            switch (u8RuneGrade)
            {
                case 1:
                    return -50 * ci32MaxStageClearCnt;
                case 2:
                    return -1900;
                case 3:
                    return -3900;
                case 4:
                    return -7900;
                case 5:
                    return -15000;
            }

            return -15000;
        }

        public static int GetDetachRuneItemCost(byte u8RuneGrade)
        {
            // Grades outside 1..5 take the grade 5 cost of -50000.
            switch (u8RuneGrade)
            {
                case 1:
                    return -5000;
                case 2:
                    return -10000;
                case 3:
                    return -15000;
                case 4:
                    return -25000;
                case 5:
                    return -50000;
            }

            return -50000;
        }

        public static int GetAttachStoneItemCost(Int16 u8SkillLvl)
        {
            // Level 1 is free. Levels 2..7 cost 50, 75, 100, 150, 200 and 250 times
            // ci32MaxStageClearCnt, which is -1000 up to -5000. Any other level, including 0 or a
            // negative one, takes the level 7 cost.
            switch (u8SkillLvl)
            {
                case 1:
                    return 0;
                case 2:
                    return -ci32MaxStageClearCnt * 50;
                case 3:
                    return -(ci32MaxStageClearCnt * 75);
                case 4:
                    return -ci32MaxStageClearCnt * 100;
                case 5:
                    return -(ci32MaxStageClearCnt * 150);
                case 6:
                    return -(ci32MaxStageClearCnt * 200);
                case 7:
                    return -(ci32MaxStageClearCnt * 250);
            }

            return -(ci32MaxStageClearCnt * 250);
        }

        public static int GetDetachStoneItemCost(Int16 u8SkillLvl)
        {
            // Matches GetAttachStoneItemCost case for case, so the two results stay equal unless
            // both tables are edited together.
            switch (u8SkillLvl)
            {
                case 1:
                    return 0;
                case 2:
                    return -ci32MaxStageClearCnt * 50;
                case 3:
                    return -(ci32MaxStageClearCnt * 75);
                case 4:
                    return -ci32MaxStageClearCnt * 100;
                case 5:
                    return -(ci32MaxStageClearCnt * 150);
                case 6:
                    return -(ci32MaxStageClearCnt * 200);
                case 7:
                    return -(ci32MaxStageClearCnt * 250);
            }

            return -(ci32MaxStageClearCnt * 250);
        }

        public static int GetSellStoneItemPrice(Int16 u8SkillLvl)
        {
            // The positive counterpart of the stone costs: level 1 sells for 0, level 2 for 1000,
            // and level 7 or any level outside 1..7 for 5000.
            switch (u8SkillLvl)
            {
                case 1:
                    return 0;
                case 2:
                    return ci32MaxStageClearCnt * 50;
                case 3:
                    return ci32MaxStageClearCnt * 75;
                case 4:
                    return ci32MaxStageClearCnt * 100;
                case 5:
                    return ci32MaxStageClearCnt * 150;
                case 6:
                    return ci32MaxStageClearCnt * 200;
                case 7:
                    return ci32MaxStageClearCnt * 250;
            }

            return ci32MaxStageClearCnt * 250;
        }

        public static int GetEquipMaterialCntForCombineEquipItem(byte u8EquipGrade)
        {
            // Returns material counts as negative numbers, from 5 up to 83 by grade; grades
            // outside 1..5 take the grade 5 count.
            switch (u8EquipGrade)
            {
                case 1:
                    return -5;
                case 2:
                    return -8;
                case 3:
                    return -16;
                case 4:
                    return -35;
                case 5:
                    return -83;
            }

            return -83;
        }

        public static int GetCombineEquipItemCost(byte u8EquipGrade)
        {
            // Grade 1 costs -7000 through ci32MaxStageClearCnt; grades outside 1..5 take the grade
            // 5 cost.
            switch (u8EquipGrade)
            {
                case 1:
                    return -ci32MaxStageClearCnt * 350;
                case 2:
                    return -11400;
                case 3:
                    return -21100;
                case 4:
                    return -43000;
                case 5:
                    return -95000;
            }

            return -95000;
        }

        public static Int16 GetReinforceEquipItemSuccessProb(byte u8ReinforceLvl)
        {
            // Level 0 returns the full 10000, where the formula below would give 7000. Any other
            // level n gives 0.7^(n+1) * 10000, so level 1 gives 4900 and level 2 gives 3430.
            if (u8ReinforceLvl == 0)
            {
                return 10000;
            }
            else
            {
            }

            byte u8VariableVal = u8ReinforceLvl += 1;

            return (Int16)Math.Round(1 * Math.Pow(0.7f, u8VariableVal) * 10000);
        }

        public static Int16 CalcRankingPointForNewPvPBattle(Int16 i16GabGrade, Int16 i16GabCharLevel)
        {
            // Rounds 10 * 0.98^(25 - grade gap) to an integer, multiplies it by 1 + level gap /
            // 150, then by 10. The division is integer division, so level gaps from -149 to 149
            // leave that factor at 1. Grade gap 0 gives round(6.03) = 6 and then 60; grade gap 25
            // gives 100.
            return (Int16)(Math.Round(Math.Round(10 * Math.Pow(0.98f, (25 - i16GabGrade))) * (1 + i16GabCharLevel / 150)) * 10);
        }


        public static int GetRoundPointForInfinityPvEBattle(Int16 i16Round, Int16 i16ClearTime, Int16 i16StandardClearTime)
        {
            // The base is round^(log base 7 of round): round 7 gives 7 and round 49 gives 49^2 =
            // 2401.
            double dTemp = Math.Pow(i16Round, Math.Log(i16Round, 7));
            int i32Temp = (int)Math.Round(dTemp / 1);

            int i32TimeScore = 0;

            // A bonus applies only when the clear time is at or under the standard, and it equals
            // base * (1.1 - clear / standard). In round 7, finishing at half the standard adds
            // round(4.2) = 4 for a total of 11. Finishing exactly on the standard adds round(0.7)
            // = 1.
            if (i16ClearTime <= i16StandardClearTime)
            {
                i32TimeScore = (int)Math.Round(i32Temp * (1.1f - (i16ClearTime * 1.0f / i16StandardClearTime)));
            }
            else
            {
                i32TimeScore = 0;
            }

            int i32RoundPoint = i32Temp + i32TimeScore;

            return i32RoundPoint;
        }


        //==========================================================================================================
        // User Interaction
        //==========================================================================================================
        public static readonly List<Int16> listNPCInteractionRaio = new List<Int16>() { 0, 500, 1000, 1500, 2000, 2500, 3000 };

        public static int GetNPCInteractionRatio(byte u8NPCGrade)
        {
            // Grades 1..6 index the table directly (500 per grade, so grade 4 gives 2000);
            // anything else returns 0.
            if (u8NPCGrade < 1 || u8NPCGrade > 6)
            {
                return 0;
            }

            return listNPCInteractionRaio[u8NPCGrade];
        }

        /// <summary>
        /// 성장 스킬 경험치
        /// </summary>
        /// <param name="bIsAwakening">성장 스킬</param>
        /// <param name="u8SubGrade">소비하려는 서브 캐릭터</param>
        /// <param name="u8SubCharLvl">소비하려는 서브 캐릭터</param>
        /// <returns></returns>
        public static int GetGrowCharExp(bool bIsAwakening, byte u8SubGrade, byte u8SubCharLvl)
        {
            // The multiplier is 1.5, or 3.0 when awakening, plus 0.5 for each grade above 1. It is
            // applied to GetNecessaryCharExp for the sub character's grade and level, so a grade 3
            // sub character while awakening yields 4.0 times that amount.
            float fMultiplicationValue = 1.5f;
            if (bIsAwakening)
                fMultiplicationValue = 3.0f;

            int i32NecessaryCharExp = GetNecessaryCharExp(u8SubGrade, u8SubCharLvl);

            return (int)Math.Round(i32NecessaryCharExp * ((fMultiplicationValue) + (u8SubGrade - 1) * 0.5f));
        }

        public static Int16 GetRecoveryPvPBattleTeamCost(byte u8CharGrade1, byte u8CharLvl1,
                                                        byte u8CharGrade2 = 0, byte u8CharLvl2 = 0,
                                                        byte u8CharGrade3 = 0, byte u8CharLvl3 = 0)
        {
            // Each slot costs -round((b + b * level / 30) * 0.5), with b = 100 + (grade - 1) *
            // ci32MaxStageClearCnt. A grade of 0 marks an empty slot and adds nothing, which is
            // what the default arguments supply. For grade 3 at level 15, b = 140, 140 + 70 = 210,
            // half of that is 105, so the slot costs -105.
            Int16 i16CharGradeLvl1 = (Int16)(-1 * ((u8CharGrade1 == 0) ? 0 : Math.Round((100 + ((u8CharGrade1 - 1) * ci32MaxStageClearCnt) + (100 + ((u8CharGrade1 - 1) * ci32MaxStageClearCnt)) * u8CharLvl1 / 30f) * 0.5f)));
            Int16 i16CharGradeLvl2 = (Int16)(-1 * ((u8CharGrade2 == 0) ? 0 : Math.Round((100 + ((u8CharGrade2 - 1) * ci32MaxStageClearCnt) + (100 + ((u8CharGrade2 - 1) * ci32MaxStageClearCnt)) * u8CharLvl2 / 30f) * 0.5f)));
            Int16 i16CharGradeLvl3 = (Int16)(-1 * ((u8CharGrade3 == 0) ? 0 : Math.Round((100 + ((u8CharGrade3 - 1) * ci32MaxStageClearCnt) + (100 + ((u8CharGrade3 - 1) * ci32MaxStageClearCnt)) * u8CharLvl3 / 30f) * 0.5f)));

            return (Int16)(i16CharGradeLvl1 + i16CharGradeLvl2 + i16CharGradeLvl3);
        }

        public static int GetNecessaryCharExp(byte u8Grade, byte u8CurCharLvl)
        {
            // The level cap comes from the grade before it is clamped, so grade 7 caps the level
            // at 55 even though the formula then uses grade 6.
            byte u8MaxCharLvl = GetMaxCharLvl(u8Grade);

            if (u8CurCharLvl > u8MaxCharLvl)
            {
                u8CurCharLvl = u8MaxCharLvl;
            }
            else
            {
            }

            if (u8Grade < 1)
            {
                u8Grade = 1;
            }
            else if (u8Grade > cu8MaxGrade)
            {
                u8Grade = cu8MaxGrade;
            }
            else
            {
            }

            // base = round(500 * 1.11^level), and the result is base + base^(0.7 * log base 6 of
            // grade). At grade 1 the exponent is 0, so the extra term is 1: level 1 gives 555 + 1
            // = 556. At grade 6 the extra term is base^0.7.
            int i32BaseCharExp = (int)Math.Round(ci16VeryFirstNecessaryCharExp * Math.Pow(1.1099999994039536, u8CurCharLvl));
            int i32NecessaryCharExp = (int)Math.Round(i32BaseCharExp + Math.Pow(i32BaseCharExp, 0.7f * Math.Log(u8Grade, cu8MaxGrade)));

            return i32NecessaryCharExp;
        }

        public static Int16 GetSubcharGradeBaseRewardGold(byte u8UserCharGrade, byte u8OpponentCharGrade)
        {
            // The grade difference is user minus opponent, clamped to -20..20 through
            // ci32MaxStageClearCnt and ci32ResetRaningArenaPlayCntCost. Their values match the
            // table's key range, so the lookup finds a key for any pair of byte grades. User 3
            // against opponent 5 gives -2 and 612 gold.
            Int16 i16DiffGrade = (Int16)(u8UserCharGrade - u8OpponentCharGrade);

            if (i16DiffGrade > ci32MaxStageClearCnt)
            {
                i16DiffGrade = ci32MaxStageClearCnt;
            }
            else if (i16DiffGrade < ci32ResetRaningArenaPlayCntCost)
            {
                i16DiffGrade = ci32ResetRaningArenaPlayCntCost;
            }
            else
            {
            }

            return DicSubCharGradeBaseRewardGold[i16DiffGrade];
        }

        /// <summary>
        /// Keys run from 20 down to -20 with no gaps. Gold rises as the opponent's grade exceeds
        /// the user's, and it levels off at 2600 from -18 on.
        /// </summary>
        public static readonly Dictionary<Int16, Int16> DicSubCharGradeBaseRewardGold = new Dictionary<Int16, Int16>
        {
            {20, 70},
	        {19, 80},
	        {18, 90},
	        {17, 100},
	        {16, 110},
	        {15, 121},
	        {14, 133},
	        {13, 146},
	        {12, 161},
	        {11, 177},
	        {10, 195},
	        {9, 214},
	        {8, 236},
	        {7, 259},
	        {6, 285},
	        {5, 314},
	        {4, 345},
	        {3, 380},
	        {2, 418},
	        {1, 459},
	        {0, 505},
	        {-1, 556},
	        {-2, 612},
	        {-3, 673},
	        {-4, 740},
	        {-5, 814},
	        {-6, 895},
	        {-7, 985},
	        {-8, 1083},
	        {-9, 1192},
	        {-10, 1311},
	        {-11, 1442},
	        {-12, 1586},
	        {-13, 1745},
	        {-14, 1919},
	        {-15, 2111},
	        {-16, 2323},
	        {-17, 2555},
	        {-18, 2600},
	        {-19, 2600},
	        {-20, 2600},
        };

        public static Int16 GetSumCharGradeCorrectionRatio(byte u8SumCharGrade)
        {
            // Only sums 1..21 are read, and any other sum returns 0; for example, sum 3 gives 71.
            if (u8SumCharGrade < 1 || u8SumCharGrade > 21)
            {
                return 0;
            }

            return listSumCharGradeCorrectionRatio[u8SumCharGrade];
        }

        /// <summary>
        /// 카드합성 성공확률
        /// round((서브 캐릭터 LV) + 0.06666667 * (서브 캐릭터 LV) * (서브 캐릭터 강화도)^2) + 20)%
        /// </summary>
        /// <param name="u8SubCharLvl"></param>
        /// <param name="u8SubCharGrade"></param>
        /// <param name="u8SubCharReinforceLvl"></param>
        /// <returns></returns>
        public static byte GetCombineCharSuccessProb(byte u8SubCharLvl, byte u8SubCharGrade, byte u8SubCharReinforceLvl)
        {
            // The level is first capped at the grade's maximum level, and the reinforce level at
            // cu8MaxReinforceLvl.
            byte u8MaxCharLvl = GetMaxCharLvl(u8SubCharGrade);
            if (u8SubCharLvl > u8MaxCharLvl)
            {
                u8SubCharLvl = u8MaxCharLvl;
            }
            else
            {
            }

            if (u8SubCharReinforceLvl > cu8MaxReinforceLvl)
            {
                u8SubCharReinforceLvl = cu8MaxReinforceLvl;
            }
            else
            {
            }

            // Level 20 at reinforce 5 gives 20 + 0.0667 * 20 * 25 = 53.3, which rounds to 53, and
            // adding 20 gives 73. Grade 6 at level 40 and reinforce 5 gives 127.
            byte u8CombineCharSuccessProb = (byte)(Math.Round(u8SubCharLvl + 0.06666667f * u8SubCharLvl * Math.Pow(u8SubCharReinforceLvl, 2)) + 20);

            return u8CombineCharSuccessProb;
        }

        public static Int16 GetGrowCharCost(byte u8MainCharGrade, byte u8SubCharGrade)
        {
            float fGrowCostFactor = 1;
            if (u8SubCharGrade > 6)
            {
                // short.MinValue is returned for a sub grade above 6 in place of a cost.
                return short.MinValue;
            }
            else
            {
                // A grade 7 main character multiplies the cost by 1.5: sub grade 2 gives -450 *
                // 1.5 = -675 instead of -450.
                if (u8MainCharGrade == 7)
                {
                    fGrowCostFactor = 1.5f;
                }
            }

            // The sub grade indexes listGrowCharCost directly, so sub grade 0 costs 0.
            Int16 i16GrowCost = listGrowCharCost[u8SubCharGrade];
            var i16Temp = (Int16)(Math.Round(i16GrowCost * fGrowCostFactor));

            return i16Temp;
        }

        public static Int16 GetReinforceSuccessProb(Int16 i16GabGrade)
        {
            // Gaps above 6 return 0 and negative gaps return the full 10000; gaps 0..6 read the
            // table, so gap 2 gives 2500.
            if (i16GabGrade > 6)
            {
                return 0;
            }
            else if (i16GabGrade < 0)
            {
                return 10000;
            }

            return listReinforceProbByGabGrade[i16GabGrade];
        }

        public static int GetReinforceCost(byte u8CharGrade, byte u8NextReinforceLvl)
        {
            // Out-of-range input returns a positive value instead of a negative cost: 1 for grades
            // above 7 and 2 for levels above cu8MaxReinforceLvl.
            if (u8CharGrade > 7)
            {
                return 1;
            }
            else if (u8NextReinforceLvl > cu8MaxReinforceLvl)
            {
                return 2;
            }

            int i32BaseCost = 1000;
            float fLvlFactor = 0.3f;
            float fGradeFactor = 0.8f;

            // cost = -1000 * 1000^(0.3 * log base 15 of 2n) * 1.8^(ln 2g), where n is the next
            // level and g the grade; level 1 at grade 1 gives about -2554. A level or grade of 0
            // makes a logarithm negative infinity, which drives the result to 0.
            double dTemp = -1f * i32BaseCost * Math.Pow(i32BaseCost, fLvlFactor * Math.Log(2 * u8NextReinforceLvl, 15)) * Math.Pow(1f + fGradeFactor, Math.Log(2 * u8CharGrade));
            int i32Temp = (int)Math.Round(dTemp);

            return i32Temp;
        }

        public static byte GetProvideReinforcePoint(Int16 i16GabGrade, byte u8MaterialCharGrade)
        {
            // The gap is clamped to 0..6 so that it stays inside the seven entries of
            // listReinforcePoint.
            if (i16GabGrade < 0)
            {
                i16GabGrade = 0;
            }
            else if (i16GabGrade > 6)
            {
                i16GabGrade = 6;
            }

            return listReinforcePoint[i16GabGrade];
        }

        public static int GetSellCharPrice(byte u8Grade)
        {
            // Grade times 50, so grade 3 sells for 150 and grade 0 for 0.
            return ci32SellCharPrice * u8Grade;
        }

        public static int GetSellEquipItemPrice(byte u8Grade)
        {
            // Grade times 25, so grade 4 sells for 100.
            return ci32SellEquipItemPrice * u8Grade;
        }

        public static int GetSellRuneItemPrice(byte u8RuneGrade)
        {
            // Grades outside 1..5 sell at the grade 5 price of 1200.
            switch (u8RuneGrade)
            {
                case 1:
                    return 200;
                case 2:
                    return 300;
                case 3:
                    return 500;
                case 4:
                    return 800;
                case 5:
                    return 1200;
            }

            return 1200;
        }
    }
}
