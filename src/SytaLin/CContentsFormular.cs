/*
 * Computes character stats, equipment values and battle damage as whole numbers from table rows
 * and fixed ratios. Character stats go through GetOverallCharStat. It averages the matching rows
 * of StaticData's character table and scales that average by one combined ratio. The attack,
 * defence and health getters differ only in which column they pass in. The final attack and
 * defence methods start from those overall values: attack buffs are applied here, and defence is
 * handed to InGameFormular. Every equipment getter shares one reinforce formula, and GetDamage
 * combines attack, defence and an element bonus with no state kept between calls.
 */
using System;
using System.Collections.Generic;

namespace SytaLin
{
	/// <summary>
	/// Character and equipment formulas. Ratios are in units of 1/10000. A character's base stats
	/// are those of its kind in the character table: the average of the rows with the same attack
	/// type, motion type and base grade. Level, grade above the base grade, reinforce level and
	/// awakening each raise them by a share of that base.
	/// </summary>
	public static class CContentsFormular
	{
		/// <summary>
		/// Pairs a buff kind with its value. For eBuffType_IncAttackPower the value is read in
		/// units of 1/10000 and added to the attack rate.
		/// </summary>
		public struct SBuffInfo
		{
			public EBUFF_TYPE eBuffType;
			public int i32Value;

			public SBuffInfo(EBUFF_TYPE eBuffType, int i32Value)
			{
				this.eBuffType = eBuffType;
				this.i32Value = i32Value;
			}
		}

		/// <summary>
		/// In units of 1/10000: 500 is 5% per level, 2000 is 20% per grade above base, 1000 is 10%
		/// per reinforce level or for awakening, and 2000 is the 20% elemental swing.
		/// </summary>
		const int ci32CharLvlRatio = 500;
		const int ci32CharGradeRatio = 2000;
		const int ci32CharReinforceRatio = 1000;
		const int ci32AwakeningRatio = 1000;
		const int ci32EquipReinforceRatio = 1000;
		const int ci32ElementalRatio = 2000;

		//==========================================================================================================
		// Character
		//==========================================================================================================
		public static int GetOverallCharAttackPower(EATTACK_TYPE eAttackType, EMOTION_TYPE eMotionType, byte u8BaseGrade, byte u8Grade, byte u8CharLvl, byte u8ReinforceLvl, bool bIsAwakening)
		{
			// The lambda chooses which column is averaged, and all other inputs are handled
			// identically for the three stat getters.
			return GetOverallCharStat(eAttackType, eMotionType, u8BaseGrade, u8Grade, u8CharLvl, u8ReinforceLvl, bIsAwakening, row => row.AttackPower);
		}

		public static int GetOverallCharDefencePower(EATTACK_TYPE eAttackType, EMOTION_TYPE eMotionType, byte u8BaseGrade, byte u8Grade, byte u8CharLvl, byte u8ReinforceLvl, bool bIsAwakening)
		{
			return GetOverallCharStat(eAttackType, eMotionType, u8BaseGrade, u8Grade, u8CharLvl, u8ReinforceLvl, bIsAwakening, row => row.DefencePower);
		}

		public static int GetFinalCharHealthPoint(EATTACK_TYPE eAttackType, EMOTION_TYPE eMotionType, byte u8BaseGrade, byte u8Grade, byte u8CharLvl, byte u8ReinforceLvl, bool bIsAwakening, int i32AddAbility = 0)
		{
			// i32AddAbility is added after rounding, so level, grade, reinforce and awakening do
			// not scale it.
			return GetOverallCharStat(eAttackType, eMotionType, u8BaseGrade, u8Grade, u8CharLvl, u8ReinforceLvl, bIsAwakening, row => row.HealthPoint) + i32AddAbility;
		}

		/// <summary>
		/// Overall attack plus i32AddAbility, raised by the attack buffs in listBuffInfo.
		/// </summary>
		public static int GetFinalCharAttackPower(EATTACK_TYPE eAttackType, EMOTION_TYPE eMotionType, byte u8BaseGrade, byte u8Grade, byte u8CharLvl, byte u8ReinforceLvl, bool bIsAwakening, int i32AddAbility = 0, List<SBuffInfo> listBuffInfo = null)
		{
			// Here the bonus is added before the buffs, so buffs scale it too. Example: overall
			// 1000 plus 100 with two 1000 buffs gives a rate of 1.2 and a result of 1320.
			float f32AttackPower = GetOverallCharAttackPower(eAttackType, eMotionType, u8BaseGrade, u8Grade, u8CharLvl, u8ReinforceLvl, bIsAwakening) + i32AddAbility;
			float f32BuffRate = 1f;
			// A null list leaves the rate at 1. Buffs of other types are skipped, and matching
			// buffs add to one rate rather than multiplying each other.
			if (null != listBuffInfo)
			{
				foreach (SBuffInfo buffInfo in listBuffInfo)
				{
					if (EBUFF_TYPE.eBuffType_IncAttackPower == buffInfo.eBuffType)
						f32BuffRate += buffInfo.i32Value / 10000f;
				}
			}
			return (int)Math.Round(f32AttackPower * f32BuffRate);
		}

		/// <summary>
		/// In battle: the overall attack with equipment, skills and buffs, as InGameFormular gives it
		/// for the player.
		/// </summary>
		public static int GetFinalCharAttackPower(float f32OverallAttackPower, int i32AddAbility, List<MuhanDefine.iSkillInfo> listInvokeSkillAttrInfo, List<SBuffInfo> listBuffInfo)
		{
			return InGameFormular.GetFinalCharAttackPower(f32OverallAttackPower, i32AddAbility, InGameUser.Player, 0, listInvokeSkillAttrInfo, listBuffInfo);
		}

		public static int GetFinalCharDefencePower(EATTACK_TYPE eAttackType, EMOTION_TYPE eMotionType, byte u8BaseGrade, byte u8Grade, byte u8CharLvl, byte u8ReinforceLvl, bool bIsAwakening, int i32AddAbility = 0, List<MuhanDefine.iSkillInfo> listInvokeSkillAttrInfo = null, List<SBuffInfo> listBuffInfo = null)
		{
			int i32OverallDefencePower = GetOverallCharDefencePower(eAttackType, eMotionType, u8BaseGrade, u8Grade, u8CharLvl, u8ReinforceLvl, bIsAwakening);
			// Only the overall table defence is worked out here. Bonuses, skills and buffs are
			// combined inside InGameFormular, with 0 in its third argument.
			return InGameFormular.GetFinalCharDefencePower(i32OverallDefencePower, i32AddAbility, 0, listInvokeSkillAttrInfo, listBuffInfo);
		}

		/// <summary>
		/// i32CriticalRate already holds the character's rate with its equipment; reinforcing and
		/// awakening raise it like the other stats.
		/// </summary>
		public static int GetFinalCharCriticalRate(EATTACK_TYPE eAttackType, EMOTION_TYPE eMotionType, byte u8Grade, byte u8CharLvl, byte u8ReinforceLvl, bool bIsAwakening, int i32CriticalRate)
		{
			// Unlike GetOverallCharStat, the reinforce and awakening factors multiply. Example:
			// rate 1000 at reinforce 2, awakened, gives 1000 * 1.2 * 1.1 = 1320.
			float f32Ratio = (1f + u8ReinforceLvl * ci32CharReinforceRatio / 10000f) * (bIsAwakening ? 1f + ci32AwakeningRatio / 10000f : 1f);
			return (int)Math.Round(i32CriticalRate * f32Ratio);
		}

		static int GetOverallCharStat(EATTACK_TYPE eAttackType, EMOTION_TYPE eMotionType, byte u8BaseGrade, byte u8Grade, byte u8CharLvl, byte u8ReinforceLvl, bool bIsAwakening, Func<StaticData.iMuhan_BT_Char, int> stat)
		{
			int i32Sum = 0;
			int i32Count = 0;
			// The whole table is scanned on every call, and a row counts only when attack type,
			// motion type and base grade all match.
			foreach (StaticData.iMuhan_BT_Char row in StaticData.Instance.GetMuhanCharacters.Values)
			{
				if (row.AttackType == (int)eAttackType && row.MotionType == (int)eMotionType && row.BaseGrade == u8BaseGrade)
				{
					i32Sum += stat(row);
					i32Count++;
				}
			}
			// With no matching row the stat is 0 whatever the level or buffs, and the average
			// below never divides by zero.
			if (i32Count == 0)
				return 0;

			// Level 1 and the base grade add nothing; e.g. level 11 adds 50% of the base.
			float f32Ratio = 1f + Math.Max(0, u8CharLvl - 1) * ci32CharLvlRatio / 10000f;
			// A grade at or below the base adds nothing, so a grade lower than base cannot reduce
			// the stat.
			f32Ratio += Math.Max(0, u8Grade - u8BaseGrade) * ci32CharGradeRatio / 10000f;
			f32Ratio += u8ReinforceLvl * ci32CharReinforceRatio / 10000f;
			if (bIsAwakening)
				f32Ratio += ci32AwakeningRatio / 10000f;

			// The float division keeps the average's fraction until the last rounding. Example:
			// sum 3000 over 3 rows averages 1000. Level 11, one grade up, reinforce 2 and awakened
			// give 1 + 0.5 + 0.2 + 0.2 + 0.1 = 2.0, so 2000.
			return (int)Math.Round((float)i32Sum / i32Count * f32Ratio);
		}

		//==========================================================================================================
		// Equipment: the item's attribute value raised by its reinforce level, plus what a rune adds.
		//==========================================================================================================
		public static int GetEquipAttackPower(int i32AttrValue, byte u8ReinforceLvl, int i32AddValue) { return GetEquipValue(i32AttrValue, u8ReinforceLvl, i32AddValue); }
		public static int GetEquipDefencePower(int i32AttrValue, byte u8ReinforceLvl, int i32AddValue) { return GetEquipValue(i32AttrValue, u8ReinforceLvl, i32AddValue); }
		public static int GetEquipHealthPoint(int i32AttrValue, byte u8ReinforceLvl, int i32AddValue) { return GetEquipValue(i32AttrValue, u8ReinforceLvl, i32AddValue); }
		public static int GetEquipCriticalRate(int i32AttrValue, byte u8ReinforceLvl, int i32AddValue) { return GetEquipValue(i32AttrValue, u8ReinforceLvl, i32AddValue); }
		public static int GetEquipAttackSpeed(int i32AttrValue, byte u8ReinforceLvl, int i32AddValue) { return GetEquipValue(i32AttrValue, u8ReinforceLvl, i32AddValue); }
		public static int GetEquipCounterAttackRate(int i32AttrValue, byte u8ReinforceLvl, int i32AddValue) { return GetEquipValue(i32AttrValue, u8ReinforceLvl, i32AddValue); }
		public static int GetEquipAcquireGoldRatio(int i32AttrValue, byte u8ReinforceLvl, int i32AddValue) { return GetEquipValue(i32AttrValue, u8ReinforceLvl, i32AddValue); }
		public static int GetEquipAcquireExpRatio(int i32AttrValue, byte u8ReinforceLvl, int i32AddValue) { return GetEquipValue(i32AttrValue, u8ReinforceLvl, i32AddValue); }
		public static int GetEquipAcquireCharRatio(int i32AttrValue, byte u8ReinforceLvl, int i32AddValue) { return GetEquipValue(i32AttrValue, u8ReinforceLvl, i32AddValue); }
		public static int GetEquipAcquireEquipRatio(int i32AttrValue, byte u8ReinforceLvl, int i32AddValue) { return GetEquipValue(i32AttrValue, u8ReinforceLvl, i32AddValue); }
		public static int GetEquipDecSkillCoolTime(int i32AttrValue, byte u8ReinforceLvl, int i32AddValue) { return GetEquipValue(i32AttrValue, u8ReinforceLvl, i32AddValue); }
		public static int GetEquipDecTeamChangeCoolTime(int i32AttrValue, byte u8ReinforceLvl, int i32AddValue) { return GetEquipValue(i32AttrValue, u8ReinforceLvl, i32AddValue); }
		public static int GetEquipIncApplyEffect(int i32AttrValue, byte u8ReinforceLvl, int i32AddValue) { return GetEquipValue(i32AttrValue, u8ReinforceLvl, i32AddValue); }
		public static int GetEquipIncResistEffect(int i32AttrValue, byte u8ReinforceLvl, int i32AddValue) { return GetEquipValue(i32AttrValue, u8ReinforceLvl, i32AddValue); }
		public static int GetEquipIncCriticalDamage(int i32AttrValue, byte u8ReinforceLvl, int i32AddValue) { return GetEquipValue(i32AttrValue, u8ReinforceLvl, i32AddValue); }

		/// <summary>
		/// Every equipment getter lands here. The rune's i32AddValue is added after rounding, so
		/// reinforce does not scale it.
		/// </summary>
		static int GetEquipValue(int i32AttrValue, byte u8ReinforceLvl, int i32AddValue)
		{
			// Each reinforce level adds 10% of the item's value; e.g. 200 at +3 gives 260.
			return (int)Math.Round(i32AttrValue * (1f + u8ReinforceLvl * ci32EquipReinforceRatio / 10000f)) + i32AddValue;
		}

		//==========================================================================================================
		// Battle
		//==========================================================================================================
		/// <summary>
		/// Attack against defence, atk * atk / (atk + def), so equal values halve the attack. The
		/// stronger element deals 20% more and the weaker 20% less: water beats fire, fire beats tree,
		/// tree beats water, and light and darkness each beat the other.
		/// </summary>
		public static int GetDamage(int i32AttackPower, EELEMENTAL_TYPE eAttackerElementalType, int i32DefencePower, EELEMENTAL_TYPE eDefenderElementalType)
		{
			// Zero or negative attack returns 0 before the division. Together with clamping
			// defence at 0, this keeps the divisor positive.
			if (i32AttackPower <= 0)
				return 0;

			// The float cast comes before the multiply so that attack squared cannot overflow int.
			// Example: attack 1000 against defence 1000 gives 500, and against defence 0 gives
			// 1000.
			float f32Damage = (float)i32AttackPower * i32AttackPower / (i32AttackPower + Math.Max(0, i32DefencePower));
			// The stronger side is checked first, then the reverse. Pairs where neither wins, such
			// as the same element or water against light, keep the damage as it is. Example: 500
			// becomes 600 when stronger and 400 when weaker.
			if (IsStrongerElement(eAttackerElementalType, eDefenderElementalType))
				f32Damage *= 1f + ci32ElementalRatio / 10000f;
			else if (IsStrongerElement(eDefenderElementalType, eAttackerElementalType))
				f32Damage *= 1f - ci32ElementalRatio / 10000f;

			return (int)Math.Round(f32Damage);
		}

		static bool IsStrongerElement(EELEMENTAL_TYPE eElementalType, EELEMENTAL_TYPE eOtherElementalType)
		{
			// Each element beats exactly one other. Any value not listed falls through to false,
			// so it neither gains nor loses against anything.
			switch (eElementalType)
			{
			case EELEMENTAL_TYPE.eElementalType_Water:		return eOtherElementalType == EELEMENTAL_TYPE.eElementalType_Fire;
			case EELEMENTAL_TYPE.eElementalType_Fire:		return eOtherElementalType == EELEMENTAL_TYPE.eElementalType_Tree;
			case EELEMENTAL_TYPE.eElementalType_Tree:		return eOtherElementalType == EELEMENTAL_TYPE.eElementalType_Water;
			case EELEMENTAL_TYPE.eElementalType_Light:		return eOtherElementalType == EELEMENTAL_TYPE.eElementalType_Darkness;
			case EELEMENTAL_TYPE.eElementalType_Darkness:	return eOtherElementalType == EELEMENTAL_TYPE.eElementalType_Light;
			}
			return false;
		}
	}
}
