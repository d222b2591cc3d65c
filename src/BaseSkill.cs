/*
 * Runs a timed skill effect for one side of a fight: SetSkill stores the skill data, the
 * CharacterEffect and the owning side, and it must be called before PlaySkill or StopSkill,
 * because both use the effect. PlaySkill restarts the timer, marks the skill on and starts the
 * effect for AttributeType2. Unity's Update then calls UpdateSkill every frame, which stops the
 * skill once its keep time has passed or its own character is knocked out. Subclasses override
 * PlaySkill, StopSkill or UpdateSkill and keep their per-skill number in m_iSaveValue.
 */
using UnityEngine;
using SytaLin;

public class BaseSkill : MonoBehaviour
{
	protected MuhanDefine.iSkillInfo m_SkillInfo;
	protected InGameUser m_eUser;
	protected CharacterEffect m_Effect;
	protected bool m_bSkillOnOff;
	protected float m_fKeepTime;
    protected float m_fMiddleKeepTime;
    /// <summary>
    /// Holds the value a subclass records when the skill plays. StopSkill resets it to 0, and
    /// GetSaveValue exposes it.
    /// </summary>
    protected sAntiHackInt m_iSaveValue;
	
	public virtual void Awake()
	{
		m_SkillInfo = new MuhanDefine.iSkillInfo();
		m_iSaveValue.Init();
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void OnEnable()
	{
	}
	
	public virtual void OnDisable()
	{
	}
	
	public virtual void Update()
	{
		UpdateSkill();
	}
	
	public virtual void SetSkill( MuhanDefine.iSkillInfo info, CharacterEffect effect, InGameUser isUser )
	{
		m_SkillInfo = info;
		m_Effect = effect;
		m_eUser = isUser;
	}
	
	public virtual void PlaySkill()
	{
        // Passing the skill's own type always matches, so replaying a running skill restarts its
        // timer from zero.
        OverlapSkillKeepTimeReset((ESKILL_ATTR_TYPE)m_SkillInfo.AttributeType2);
		m_bSkillOnOff = true;
		m_Effect.PlaySkillAttribute((ESKILL_ATTR_TYPE)m_SkillInfo.AttributeType2);
	}
	
	public virtual void StopSkill()
	{
		m_bSkillOnOff = false;
		m_fKeepTime = 0;
        m_fMiddleKeepTime = 0;
        m_iSaveValue.Int = 0;
        m_Effect.StopSkillAttribute((ESKILL_ATTR_TYPE)m_SkillInfo.AttributeType2);
	}
	
	public virtual void UpdateSkill()
	{
		if( m_bSkillOnOff )
		{
			m_fKeepTime += Time.deltaTime;

            // A knockout moves the timer straight to the limit, so the check below stops the skill
            // in this same frame.
            if (IsKO() == true)
            {
                m_fKeepTime = m_SkillInfo.KeepTime*0.001f;
            }
	
			// KeepTime is in milliseconds and is scaled to seconds to match deltaTime; for
			// example, a KeepTime of 3000 stops the skill after 3 seconds.
			if( m_fKeepTime >= m_SkillInfo.KeepTime*0.001f )
			{
				StopSkill();
			}
		}
	}

    public virtual void OverlapSkillKeepTimeReset(ESKILL_ATTR_TYPE AttributeType)
    {
        if (m_SkillInfo.AttributeType2 == (int)AttributeType)
        {
            m_fKeepTime = 0;
            m_fMiddleKeepTime = 0;
        }
    }

    public virtual bool IsSkillOnOffState(ESKILL_ATTR_TYPE eAttributeType)
    {
        if (m_SkillInfo.AttributeType2 == (int)eAttributeType)
            if (m_bSkillOnOff == true)
                return true;

        return false;
    }

    public virtual bool IsKO()
    {
        // Returns true only while the match is in a KO state and the character on this skill's own
        // side is itself in the KO state.
        if (InGameSystem.Instance.GameState == InGameState.KO || InGameSystem.Instance.GameState == InGameState.KO_FEVER)
        {
            Character pCharacter = (m_eUser == InGameUser.Player) ? InGameSystem.Instance.PlayerCharacter : InGameSystem.Instance.NPCCharacter;
            
            if (pCharacter.GetCharacterInfo.State == MuhanDefine.CharacterState.KO)
                return true;
        }

        return false;
    }

	public virtual MuhanDefine.iSkillInfo GetSkillInfo
	{
		get { return m_SkillInfo; }
	}
	
	public virtual InGameUser GetUser
	{
		get { return m_eUser; }
	}
	
	public virtual bool GetSkillOnOffState
	{
		get { return m_bSkillOnOff; }
	}
	
	public virtual int GetSaveValue
	{
		get { return m_iSaveValue.Int; }
	}
}
