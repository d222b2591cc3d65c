/*
 * Runs a temporary HP amplification: playing the skill doubles the owner's current HP and enlarges
 * its character. When the keep time ends, the HP is halved and a share of the damage recorded
 * through SetDamageValue is added. The result is clamped, and the size returns to default. The
 * skill stops on its own timer and ignores KO.
 */
using UnityEngine;
using SytaLin;

public class SkillAmplificationHealthPoint : BaseSkill
{
    sAntiHackInt m_iDamageValue;

    public override void Awake()
    {
        base.Awake();
        m_iDamageValue.Init();
        m_iDamageValue.Int = 0;
    }
	
	public override void PlaySkill()
    {
        base.PlaySkill();

        Character Target;

        if( m_eUser == InGameUser.Player)
            Target = InGameSystem.Instance.PlayerCharacter;
        else
            Target = InGameSystem.Instance.NPCCharacter;

        // For example, 150 HP becomes 300, and that value is kept in m_iSaveValue.
        Target.m_iCurrentHP *= 2;
        m_iSaveValue.Int = Target.m_iCurrentHP;

        if (m_eUser == InGameUser.Player)
            InGameSystem.Instance.m_CharacterManager.PlayerSlot.PlaySizeUpCharacter();
        else
            InGameSystem.Instance.m_CharacterManager.NPCSlot.PlaySizeUpCharacter();

        InGameSystem.Instance.UpdateHP(m_eUser);
    }

    public override void StopSkill()
    {
        // This override does not call the base StopSkill, so m_fMiddleKeepTime and m_iSaveValue
        // are not reset here.
        SecondStop();
    }

	/// <summary>
	/// Unlike the base version, there is no KO check, so only the keep time ends the skill.
	/// </summary>
	public override void UpdateSkill()
	{
        if (m_bSkillOnOff)
        {
            m_fKeepTime += Time.deltaTime;

            if (m_fKeepTime >= m_SkillInfo.KeepTime * 0.001f)
            {
                SecondStop();
            }
        }
	}

    private void SecondStop()
    {
        m_bSkillOnOff = false;
        m_fKeepTime = 0;

        Character Target = (m_eUser == InGameUser.Player) ? InGameSystem.Instance.PlayerCharacter : InGameSystem.Instance.NPCCharacter;

        float value = Target.CurrentHP * 0.5f;
        // AttributeValue2 is read in ten-thousandths. For example, 200 current HP, 40 recorded
        // damage and a value of 5000 give 100 + 20 = 120 HP.
        float damage = (GetDamageValue * (m_SkillInfo.AttributeValue2/10000f));
        value += damage;
        m_iDamageValue.Int = 0;

        // A result between 0 and 1 is raised to 1. A result of 0 or less is truncated and stored
        // as it is. Anything above TotalHP is capped at TotalHP.
        if (value < 1)
        {
            if (value > 0)
                value = 1;
            Target.CurrentHP = (int)value;
        }
        else if ((int)value > Target.TotalHP)
            Target.CurrentHP = Target.TotalHP;
        else
            Target.CurrentHP = (int)value;

        InGameSystem.Instance.UpdateHP(m_eUser);

        if (m_eUser == InGameUser.Player)
            InGameSystem.Instance.m_CharacterManager.PlayerSlot.PlaySizeDefaultCharacter();
        else
            InGameSystem.Instance.m_CharacterManager.NPCSlot.PlaySizeDefaultCharacter();

        // The effect is stopped by the fixed AmplificationHealthPoint type rather than
        // AttributeType2.
        m_Effect.StopSkillAttribute(ESKILL_ATTR_TYPE.eSkillAttrType_AmplificationHealthPoint);
    }

    public int GetDamageValue
    {
        get { return m_iDamageValue.Int; }
    }

    public int SetDamageValue
    {
        set { m_iDamageValue.Int = value; }
    }
}
