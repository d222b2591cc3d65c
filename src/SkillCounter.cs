/*
 * On play, the skill stores AttributeValue2 in m_iSaveValue and starts the attribute effect a
 * second time.
 */
using UnityEngine;
using SytaLin;

public class SkillCounter : BaseSkill
{
    public override void PlaySkill()
    {
        base.PlaySkill();

        int fValue = m_SkillInfo.AttributeValue2;
        m_iSaveValue.Int = fValue;
        m_Effect.PlaySkillAttribute((ESKILL_ATTR_TYPE)m_SkillInfo.AttributeType2);
    }
}
