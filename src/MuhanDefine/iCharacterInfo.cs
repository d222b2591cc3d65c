namespace MuhanDefine
{
	using System.Collections.Generic;
	using UnityEngine;
	using SytaLin;

	/// <summary>
	/// The client's character record: the table row copied by StaticData.CreateCharacter plus what
	/// the server sends in CCharInfo. A value type, so team arrays hold their own copies; Skill,
	/// m_listFullOpenedSkillID and arrAttachEquipInfo are references and stay shared between copies.
	/// Stat getters recompute from CContentsFormular, so they follow level, grade and reinforce.
	/// </summary>
	public struct iCharacterInfo
	{
		public int		CharID;
		public string	strCharID;
		public string	Name;
		public string	CodeName;
		public string	strCharAppearanceSoundID;
		public int		BaseGrade;
		public int		Grade;
		public int		SkillOpenType;
		public int		AtkType;
		public int		MotionType;
		public int		ElementalType;
		public int		AttackPower;
		public int		DefencePower;
		public int		HealthPoint;
		public int		CriticalRate;
		public int		AttSpeed;
		public int		CounterAttackRate;
		public int		EffectApplication;
		public int		EffectResistance;
		public int		MaxAttackCount;
		public int		IsExclude;
		public string	AssetID;
		public int		SubAssetID;
		public string	DescKey;
		public string	SpeechKey;

		public int		Slot;
		public int		Lev;
		public int		Exp;
		public int		ReinforceLvl;
		public int		ReinforcePoint;
		public bool		bIsAwakening;
		public int		PartyIdx;
		public int		PvPBattleTeamIdx;
		public int		ArenaOffenseTeamIdx;
		public int		ArenaDefenceTeamIdx;
		public int		InfinityPvEBattleTeamIdx;

		/// <summary>
		/// Skills open at the current grade, keyed by skill slot (ECHAR_SKILL_SLOT_INDEX).
		/// </summary>
		public Dictionary<int, CSkillInfo> Skill;
		/// <summary>
		/// Every skill ID the character has once fully graded, in slot order.
		/// </summary>
		public List<int> m_listFullOpenedSkillID;
		public iEquip[] arrAttachEquipInfo;

		public CharacterState State;
		public DirectingType DirectingType;

		public string GetName()
		{
			return Localization.instance.Get(CodeName);
		}

		/// <summary>
		/// Grade 1 to 7 maps to C, B, A, S, SS, SSS, L; anything else gives "C". isPlus appends "Plus".
		/// </summary>
		public string GetGradeString(bool isPlus = false)
		{
			string[] strGradeString = new string[] { "C", "B", "A", "S", "SS", "SSS", "L" };
			string strGrade = (Grade < 1 || Grade > 7) ? "C" : strGradeString[Grade - 1];
			return isPlus ? strGrade + "Plus" : strGrade;
		}

		public Texture GetPortrait()
		{
			return Define.Instance.GetCharPortrait(Grade, strCharID, true);
		}

		/// <summary>
		/// Slot of the skill among all the character's skills, or -1 when it has no such skill.
		/// </summary>
		public int GetSkillIndex(int skillID)
		{
			return m_listFullOpenedSkillID == null ? -1 : m_listFullOpenedSkillID.IndexOf(skillID);
		}

		public bool IsOpenedSkill(int skillIndex)
		{
			return Skill != null && Skill.ContainsKey(skillIndex);
		}

		/// <summary>
		/// The lowest grade (1 to 7) at which the skill slot opens, found by sorting the skills at
		/// each grade in turn. A slot that never opens answers 7.
		/// </summary>
		public int RequiredGradeForSkillOpen(int skillIndex)
		{
			StaticData.iMuhan_BT_Char refCharacter;
			if (StaticData.Instance.GetMuhan_BT_Char(CharID, out refCharacter))
			{
				iCharacterInfo gradeInfo = this;
				for (int grade = 1; grade < 7; grade++)
				{
					gradeInfo.Grade = grade;
					if (GameMain.SetSkillSort(refCharacter, gradeInfo).ContainsKey(skillIndex))
						return grade;
				}
			}
			return 7;
		}

		public int GetHealthPoint(bool isAddEquip)
		{
			return CContentsFormular.GetFinalCharHealthPoint((EATTACK_TYPE)AtkType, (EMOTION_TYPE)MotionType, (byte)BaseGrade, (byte)Grade, (byte)Lev, (byte)ReinforceLvl, bIsAwakening, isAddEquip ? GetHealthPointOfEquip() : 0);
		}

		public int GetAttPoint(bool isAddEquip)
		{
			return CContentsFormular.GetFinalCharAttackPower((EATTACK_TYPE)AtkType, (EMOTION_TYPE)MotionType, (byte)BaseGrade, (byte)Grade, (byte)Lev, (byte)ReinforceLvl, bIsAwakening, isAddEquip ? GetAttPointOfEquip() : 0);
		}

		public int GetDefencePoint(bool isAddEquip)
		{
			return CContentsFormular.GetFinalCharDefencePower((EATTACK_TYPE)AtkType, (EMOTION_TYPE)MotionType, (byte)BaseGrade, (byte)Grade, (byte)Lev, (byte)ReinforceLvl, bIsAwakening, isAddEquip ? GetDefencePointOfEquip() : 0);
		}

		/// <summary>
		/// Rates are kept in hundredths of a percent; these return percent, e.g. 1250 gives 12.5.
		/// </summary>
		public float GetCriticalPoint(bool isAddEquip)
		{
			return CContentsFormular.GetFinalCharCriticalRate((EATTACK_TYPE)AtkType, (EMOTION_TYPE)MotionType, (byte)Grade, (byte)Lev, (byte)ReinforceLvl, bIsAwakening, CriticalRate + (isAddEquip ? GetCriticalPointOfEquip() : 0)) / 100f;
		}

		/// <summary>
		/// The character's own counter rate counts only once awakened, as in battle.
		/// </summary>
		public float GetCounterAttackRate(bool isAddEquip)
		{
			return ((bIsAwakening ? CounterAttackRate : 0) + (isAddEquip ? GetCounterAttackPointOfEquip() : 0)) / 100f;
		}

		public float GetEffectApplication(bool isAddEquip)
		{
			return (EffectApplication + (isAddEquip ? GetEffectApplicationPointOfEquip() : 0)) / 100f;
		}

		public float GetEffectResistance(bool isAddEquip)
		{
			return (EffectResistance + (isAddEquip ? GetEffectResistancePointOfEquip() : 0)) / 100f;
		}

		/// <summary>
		/// Overall strength used for team power: health, attack and defence with equipment.
		/// </summary>
		public int GetPower()
		{
			return GetHealthPoint(true) + GetAttPoint(true) + GetDefencePoint(true);
		}

		// Equipment slots follow EEQUIP_TYPE: 0 weapon, 1 jacket, 2 accessory, 3 pants, 4 vehicle,
		// 5 night snack. Each slot adds what BaseCharacter.SetCharacterData adds in battle.
		public int GetAttPointOfEquip()
		{
			if (!HasEquip(0))
				return 0;
			iEquip equip = arrAttachEquipInfo[0];
			return CContentsFormular.GetEquipAttackPower(equip.EquipAttrValue, (byte)equip.ReinforceLvl, equip.arrRuneInfo[0].RuneData);
		}

		public int GetDefencePointOfEquip()
		{
			if (!HasEquip(1))
				return 0;
			iEquip equip = arrAttachEquipInfo[1];
			return CContentsFormular.GetEquipDefencePower(equip.EquipAttrValue, (byte)equip.ReinforceLvl, equip.arrRuneInfo[0].RuneData);
		}

		public int GetHealthPointOfEquip()
		{
			if (!HasEquip(3))
				return 0;
			iEquip equip = arrAttachEquipInfo[3];
			return CContentsFormular.GetEquipHealthPoint(equip.EquipAttrValue, (byte)equip.ReinforceLvl, GetRuneValue(equip, EEQUIP_ATTR_TYPE.IncHealthPoint));
		}

		public int GetCriticalPointOfEquip()
		{
			return GetAttrPointOfEquip(2, EEQUIP_ATTR_TYPE.IncCriticalRate, CContentsFormular.GetEquipCriticalRate);
		}

		public int GetCounterAttackPointOfEquip()
		{
			return GetAttrPointOfEquip(2, EEQUIP_ATTR_TYPE.IncCounterAttackRate, CContentsFormular.GetEquipCounterAttackRate);
		}

		public int GetEffectApplicationPointOfEquip()
		{
			return GetAttrPointOfEquip(5, EEQUIP_ATTR_TYPE.IncApplyEffect, CContentsFormular.GetEquipIncApplyEffect);
		}

		public int GetEffectResistancePointOfEquip()
		{
			return GetAttrPointOfEquip(5, EEQUIP_ATTR_TYPE.IncResistEffect, CContentsFormular.GetEquipIncResistEffect);
		}

		bool HasEquip(int equipType)
		{
			return arrAttachEquipInfo != null && arrAttachEquipInfo[equipType].ID > 0;
		}

		static int GetRuneValue(iEquip equip, EEQUIP_ATTR_TYPE eType)
		{
			return equip.arrRuneInfo[0].AddEquipAttrType == (int)eType ? equip.arrRuneInfo[0].RuneData : 0;
		}

		/// <summary>
		/// The item's own attribute when it is of this type, plus its first rune when that is.
		/// </summary>
		int GetAttrPointOfEquip(int equipType, EEQUIP_ATTR_TYPE eType, System.Func<int, byte, int, int> formular)
		{
			if (!HasEquip(equipType))
				return 0;
			iEquip equip = arrAttachEquipInfo[equipType];
			int value = equip.EquipAttrType == (int)eType ? formular(equip.EquipAttrValue, (byte)equip.ReinforceLvl, 0) : 0;
			return value + GetRuneValue(equip, eType);
		}
	}
}
