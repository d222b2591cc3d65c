/*
 * Equipment attribute kinds without a prefix, numbered from None = 0 up to IncCriticalDamage = 15,
 * so Num equals 16.
 */
namespace SytaLin
{
	public enum EEQUIP_ATTR_TYPE : int
	{
		None,
		IncAttackPower,
		IncDefencePower,
		IncHealthPoint,
		IncCriticalRate,
		IncAttackSpeed,
		IncCounterAttackRate,
		IncAcquireGoldRatio,
		IncAcquireExpRatio,
		IncAcquireCharRatio,
		IncAcquireEquipRatio,
		DecSkillCoolTime,
		DecTeamChargeCoolTime,
		IncApplyEffect,
		IncResistEffect,
		IncCriticalDamage,
		Num
	}
}
