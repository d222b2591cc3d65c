using UnityEngine;

/// <summary>
/// Shows the level and description text of one skill.
/// </summary>
public class UISkillDescription : MonoBehaviour 
{
    public UILabel m_labelMainText;
    public UILabel m_labelSkillLevel;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    private void SetData(int iSkillLevel, string strDescription)
    {
        m_labelMainText.text = strDescription;
        m_labelSkillLevel.text = iSkillLevel.ToString();
    }
}
