/*
 * Adds nothing to BaseSkill, so all of its timer and effect behaviour applies unchanged.
 */
using UnityEngine;

public class SkillBuserker : BaseSkill
{
}
