namespace SytaLin
{
	/// <summary>
	/// Keys of a character's Skill dictionary: the server packs the skills it has into slots 0 to 3.
	/// </summary>
	public enum ECHAR_SKILL_SLOT_INDEX
	{
		ECHAR_SKILL_SLOT_INDEX_1 = 0,
		ECHAR_SKILL_SLOT_INDEX_2 = 1,
		ECHAR_SKILL_SLOT_INDEX_3 = 2,
		ECHAR_SKILL_SLOT_INDEX_4 = 3,
		ECHAR_SKILL_SLOT_INDEX_MAX = 4,
	}

	/// <summary>
	/// The act number Define.GetGameAct reads from an act ID (1020 gives act 2).
	/// </summary>
	public enum GAME_ACT
	{
		GA_ONE = 1,
	}

	/// <summary>
	/// A stage's clear record; none means the stage was never cleared.
	/// </summary>
	public enum ESTAR_RATING
	{
		ESR_NONE = 0,
	}

	/// <summary>
	/// Error codes the server answers beyond eErrorCode. They are numbered after its last member so
	/// they never take the value of one of its codes.
	/// </summary>
	public enum ECONTENTS_ERROR_CODE
	{
		ECONTENTSERR_BOAST_LIMIT_EXHAUSTED = eErrorCode.eErrorCode_Count + 1,
		ECONTENTSERR_BOAST_LIMIT_EXHAUSTED_DAILY_ARENA,
		ECONTENTSERR_BOAST_LIMIT_EXHAUSTED_DAILY_PVP,
	}

	/// <summary>
	/// Billing errors beyond eErrorCode: a receipt the server has already credited.
	/// </summary>
	public enum EOperationErrorCode
	{
		Failed_DuplicatedReceipt = ECONTENTS_ERROR_CODE.ECONTENTSERR_BOAST_LIMIT_EXHAUSTED_DAILY_PVP + 1,
	}

	/// <summary>
	/// Whom a passive skill's effect (AttributeTarget) reaches: the owner alone or the whole team.
	/// </summary>
	public enum ESKILL_ATTR_EFFECT_TARGET
	{
		Self = 1,
		All = 2,
	}
}
