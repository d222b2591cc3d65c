/*
 * Computes final attack and defence values from a base stat, a flat bonus, a passive multiplier,
 * invoked skill attributes and active buffs. Each ratio is an integer scaled by 10000, so 10000
 * means ×1.0 and 12000 means ×1.2. The passive factor and some per-skill factors multiply the
 * value directly. Fever-style bonuses are summed into one rate that is applied once at the end.
 * Attack also reads the player or NPC character from InGameSystem to decide whether a skill's
 * second attribute applies.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using SytaLin;

public class InGameFormular
{
	/// <summary>
	/// Example: base 100, with no flat or passive bonus and one BaseAttack skill whose
	/// AttributeValue1 is 15000, gives 150. A 2000 attack buff then lifts the rate to 1.2,
	/// returning 180.
	/// </summary>
	public static int GetFinalCharAttackPower(float f32OverallAttackPower , int i32AddAbility = 0 , InGameUser isUser = InGameUser.Player, float fPassiveAttackPower = 0 , List<MuhanDefine.iSkillInfo> listInvokeSkillAttrInfo = null , List<CContentsFormular.SBuffInfo> listBuffInfo = null)
	{
		float f32FinalAttackPower = f32OverallAttackPower + i32AddAbility;

		// A passive value of zero means none and is skipped; otherwise it multiplies directly, so
		// 5000 halves the value.
		if (0 != fPassiveAttackPower)
		{
			f32FinalAttackPower *= fPassiveAttackPower / (float)10000;
		}

		Character character;
		if (InGameUser.Player == isUser)
		{
			character = InGameSystem.Instance.PlayerCharacter;
		}
		else
		{
			character = InGameSystem.Instance.NPCCharacter;
		}

		// Starts at 1.0 and sums deltas, so two +20% effects give 1.4 rather than 1.44.
		float FeverAttackValueRate = 1f;

		if (null != listInvokeSkillAttrInfo)
		{
			foreach (MuhanDefine.iSkillInfo skillAttrInfo in listInvokeSkillAttrInfo)
			{
				switch (skillAttrInfo.AttributeType1)
				{
				case (int)ESKILL_ATTR_TYPE.eSkillAttrType_BaseAttack:
					f32FinalAttackPower *= skillAttrInfo.AttributeValue1 / (float)10000;
					if (true == character.IsSkiilAttribute2Apply)
					{
						ESKILL_ATTR_TYPE eSkillType2 = (ESKILL_ATTR_TYPE)skillAttrInfo.AttributeType2;
						if (ESKILL_ATTR_TYPE.eSkillAttrType_PercentDamage == eSkillType2)
						{
							if (true == character.IsSkiilAttribute2Apply)
								f32FinalAttackPower *= skillAttrInfo.AttributeValue2 / (float)10000;
						}
					}
					break;
				case (int)ESKILL_ATTR_TYPE.eSkillAttrType_DefenceIgnore:
					f32FinalAttackPower *= skillAttrInfo.AttributeValue1 / (float)10000;
					if (true == character.IsSkiilAttribute2Apply)
					{
						ESKILL_ATTR_TYPE eSkillType2 = (ESKILL_ATTR_TYPE)skillAttrInfo.AttributeType2;
						if (ESKILL_ATTR_TYPE.eSkillAttrType_PercentDamage == eSkillType2)
						{
							if (true == character.IsSkiilAttribute2Apply)
								f32FinalAttackPower *= skillAttrInfo.AttributeValue2 / (float)10000;
						}
					}
					break;
				// Fever effects come only from skills whose first attribute is None.
				// IncAttackPower 12000 adds 0.2 and DecTargetAttackPower 8000 subtracts 0.2, but
				// Buserker adds its full value, so 5000 adds 0.5.
				case (int)ESKILL_ATTR_TYPE.eSkillAttrType_None:
					switch ((ESKILL_ATTR_TYPE)skillAttrInfo.AttributeType2)
					{
					case ESKILL_ATTR_TYPE.eSkillAttrType_IncAttackPower:
						FeverAttackValueRate += (skillAttrInfo.AttributeValue2 / (float)10000 - 1f);
						break;
					case ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetAttackPower:
						FeverAttackValueRate -= (1f - (skillAttrInfo.AttributeValue2 / (float)10000));
						break;
					case ESKILL_ATTR_TYPE.eSkillAttrType_Buserker:
						FeverAttackValueRate += skillAttrInfo.AttributeValue2 / (float)10000;
						break;
					}
					break;
				}
			}
		}

		if (null != listBuffInfo)
		{
			foreach (CContentsFormular.SBuffInfo buffInfo in listBuffInfo)
			{
				// Unlike skill entries, a buff value is the bonus itself, so 2000 adds 0.2.
				if ((int)EBUFF_TYPE.eBuffType_IncAttackPower == (int)buffInfo.eBuffType)
					FeverAttackValueRate += buffInfo.i32Value / (float)10000;
			}
		}

		f32FinalAttackPower *= FeverAttackValueRate;

		// Math.Round rounds halves to even by default, so 2.5 becomes 2 and 3.5 becomes 4.
		return (int)Math.Round(f32FinalAttackPower);
	}
		
	public static int GetFinalCharDefencePower(float f32OverallDefencePower , int i32AddAbility = 0, float fPassiveDefencePower = 0 , List<MuhanDefine.iSkillInfo> listInvokeSkillAttrInfo = null , List<CContentsFormular.SBuffInfo> listBuffInfo = null)
	{
		float f32FinalDefencePower = f32OverallDefencePower + i32AddAbility;
		if (0 != fPassiveDefencePower)
		{
			f32FinalDefencePower *= fPassiveDefencePower / (float)10000;
		}
		
		float FeverDefenseValueRate = 1f;
		
		if (null != listInvokeSkillAttrInfo)
		{
			foreach (MuhanDefine.iSkillInfo skillAttrInfo in listInvokeSkillAttrInfo)
			{
				// Defence switches on AttributeType2 alone, whatever the first type. Here Buserker
				// subtracts, so 5000 lowers the rate by 0.5.
				switch ((ESKILL_ATTR_TYPE)skillAttrInfo.AttributeType2)
				{
				case ESKILL_ATTR_TYPE.eSkillAttrType_IncDefencePower:
					FeverDefenseValueRate += (skillAttrInfo.AttributeValue2 / (float)10000 - 1f);
					break;
				case ESKILL_ATTR_TYPE.eSkillAttrType_DecTargetDefencePower:
					FeverDefenseValueRate -= (1f - (skillAttrInfo.AttributeValue2 / (float)10000));
					break;
				case ESKILL_ATTR_TYPE.eSkillAttrType_Buserker:
					FeverDefenseValueRate -= skillAttrInfo.AttributeValue2 / (float)10000;
					break;
				}
			}
		}

		if (null != listBuffInfo)
		{
			foreach (CContentsFormular.SBuffInfo buffInfo in listBuffInfo)
			{
				if (EBUFF_TYPE.eBuffType_IncDefencePower == buffInfo.eBuffType)
					FeverDefenseValueRate += buffInfo.i32Value / (float)10000;
			}
		}

		f32FinalDefencePower *= FeverDefenseValueRate;

		return (int)Math.Round(f32FinalDefencePower);
	}
}
