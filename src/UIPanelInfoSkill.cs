/*
 * Fills a skill info popup's name, description, max-level and unlock-requirement labels, skipping
 * any label that is not assigned.
 */
using UnityEngine;

/// <summary>
/// 스킬 정보 패널 제어 클래스
/// </summary>
public class UIPanelInfoSkill : MonoBehaviour {
    public UILabel m_strName;
    public UILabel m_strComment;
    public UILabel m_strMaxLv;
    public UILabel m_strTermNotic;
    
    // Use this for initialization
    void Start ()
    {
	
    }
	
    // Update is called once per frame
    void Update ()
    {
	
    }

    public void initialize( string strName, string strComment, string strMaxLv, int needSkillGrade )
    {
        if( m_strName != null ) {
            m_strName.text = strName;
        }
       
        if( m_strComment != null ) {
            m_strComment.text = strComment;
        }

        if( m_strMaxLv != null ) {
            m_strMaxLv.text = strMaxLv;
        }

        if( m_strTermNotic != null ) {
            // needSkillGrade indexes this table directly, so it must be 0 to 7; e.g. 3 gives "A".
            string[] strGrade = { "0", "C", "B", "A", "S", "SS", "SSS", "L" };
            // A grade of 0 hides the notice, but its text is still set from entry "0".
            m_strTermNotic.gameObject.SetActive( needSkillGrade > 0 );
            m_strTermNotic.text = Localization.instance.Get( "OpenSkillLevel", strGrade[needSkillGrade] );
        }
    }
}
