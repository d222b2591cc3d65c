/*
 * Overrides PlaySkill with an empty body, so playing it starts no timer and no effect.
 */
using UnityEngine;

public class SkillDead : BaseSkill
{
	public override void PlaySkill()
	{
	}
}
