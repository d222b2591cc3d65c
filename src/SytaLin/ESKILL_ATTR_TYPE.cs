namespace SytaLin
{
	/// <summary>
	/// Values are grouped in bands: 10001 and up, 20001 and up, 30001 and up.
	/// </summary>
	public enum ESKILL_ATTR_TYPE: int
	{
		eSkillAttrType_Invalid = 255,
		eSkillAttrType_None = 0,
		/// <summary>
		/// Values 10001 to 10004 form the first band.
		/// </summary>
		eSkillAttrType_BaseAttack = 10001,
		eSkillAttrType_DefenceIgnore = 10002,
		eSkillAttrType_TargetMaxHP = 10003,
		eSkillAttrType_TargetNowHP = 10004,
		/// <summary>
		/// 20001 to 20050 form the largest band; the next new member here would be 20051.
		/// </summary>
		eSkillAttrType_PercentDamage = 20001,
		eSkillAttrType_FixedDamage = 20002,
		eSkillAttrType_BloodSucking = 20003,
		eSkillAttrType_Sturn = 20004,
		eSkillAttrType_DotDamege = 20005,
		eSkillAttrType_ContinuousRecovery = 20006, // 지속 회복스킬
		eSkillAttrType_Invincible = 20007, // 지속 무적스킬
		eSkillAttrType_Recovery = 20008, // 회복 스킬
		eSkillAttrType_IncAttackPower = 20009,
		eSkillAttrType_IncAttackSpeed = 20010,
		eSkillAttrType_IncDefencePower = 20011,
		eSkillAttrType_DecTargetAttackPower = 20012,
		eSkillAttrType_DecTargetAttackSpeed = 20013,
		eSkillAttrType_DecTargetDefencePower = 20014,
		eSkillAttrType_RecoveryCoolTime = 20015,
		eSkillAttrType_ExhaustionTargetCoolTime = 20016,
		eSkillAttrType_RecoveryCondition = 20017, // 회복조건 스킬
		eSkillAttrType_Dead = 20018, // 사망
		eSkillAttrType_AmplificationHealthPoint = 20019, // 최대 체력 증폭
		eSkillAttrType_ThornsAura = 20020, // 가시 오라스킬
		eSkillAttrType_Buserker = 20021, // 광전사스킬
		eSkillAttrType_Shield = 20022, // 보호막
		eSkillAttrType_Counter = 20023, // 반격
		eSkillAttrType_Dispel = 20024, // 해제
		eSkillAttrType_Seal = 20025, // 봉인
		eSkillAttrType_LeaderIncAttackPower = 20026, // 대장 공격력 상승
		eSkillAttrType_LeaderIncDefencePower = 20027, // 대장 방어력 상승
		eSkillAttrType_LeaderIncAttackSpeed = 20028, // 대장 공격 속도 상승
		eSkillAttrType_LeaderAmplificationHealthPoint = 20029, // 대장 최대 체력 상승
		eSkillAttrType_LeaderCritical = 20030, // 대장 치명타
		eSkillAttrType_LeaderCount = 20031, // 대장 횟수
		eSkillAttrType_LeaderConcentrate = 20032, // 대장 집중
		eSkillAttrType_LeaderResist = 20033, // 대장 상태이상 저항
		eSkillAttrType_Hyena = 20034,
		eSkillAttrType_Reuse = 20035,
		eSkillAttrType_Repeatedly = 20036,
		eSkillAttrType_Freezing = 20037,
		eSkillAttrType_Explosion = 20038,
		eSkillAttrType_Fever = 20039,
		eSkillAttrType_Polymorph = 20040,
		eSkillAttrType_Splash = 20041,
		eSkillAttrType_Share = 20042,
		eSkillAttrType_Protect = 20043,
		eSkillAttrType_Escape = 20044,
		eSkillAttrType_Fury = 20045,
		eSkillAttrType_Kill = 20046,
		eSkillAttrType_Deadly = 20047,
		eSkillAttrType_ReuseColleague = 20048,
		eSkillAttrType_FeverCharge = 20049,
		eSkillAttrType_FeverRob = 20050,
		/// <summary>
		/// The 30001 band; keep new numbers unique across all bands.
		/// </summary>
		eSkillAttrType_KnockDown = 30001, // 넉백
		eSkillAttrType_PercentDamageIgnoreGuard = 30002 // 타겟의 방어력을 무시하고 몬스터의 공격력만큼 깍는다.
	}
}
