/*
 * Shows a single skill slot with its icon, an optional badge, a level label, and markers for
 * selection, upgrade notice and lock. SetSkillInfo looks the skill up in static data to choose the
 * icon and badge, and the other setters only toggle the markers.
 */
using UnityEngine;

public class UISkillContent : MonoBehaviour 
{
	
	public GameObject m_objNotiImage;
	public GameObject m_objSelected;

    public UITexture m_texSkillIcon;
    public UISprite m_texSkillBadge;
    public UILabel m_labelSKillLevel;

    public GameObject m_objLockImage;

    public int m_iSkillID;

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    public void SetSkillInfo( int iSkillID, int iSkillLevel, int charElementType )
    {
        // Ids of zero or below return at once and leave the previous skill's contents in place.
        if (iSkillID <= 0) return;

        m_iSkillID = iSkillID;

        MuhanDefine.iSkillInfo info;
        // If the id is not in the skill table, the icon and badge stay unchanged, but the level
        // label below is still updated.
        if (StaticData.Instance.GetSkillInfo.TryGetValue(iSkillID, out info))
        {
            string strIconName = MuhanDefine.Define.Instance.GetSkillBGImageName(ref info);
            m_texSkillIcon.mainTexture = MuhanDefine.Define.Instance.GetSkillIcon(strIconName);

            if (m_texSkillBadge != null)
            {
                string strBadgeName = MuhanDefine.Define.Instance.GetSkillBadgeImageName(ref info, charElementType);
                // The badge is hidden when no badge name comes back for this skill and element
                // type.
                if (strBadgeName.Equals(string.Empty) == false)
                {
                    m_texSkillBadge.gameObject.SetActive(true);
                    m_texSkillBadge.spriteName = strBadgeName;
                }
                else
                {
                    m_texSkillBadge.gameObject.SetActive(false);
                }
            }
        }

        m_labelSKillLevel.text = iSkillLevel.ToString();
    }

    void RefreshGUI()
    {

    }

    public void SetThisSelect(bool bSelect)
    {
        m_objSelected.SetActive(bSelect);
    }

    public void SetEnableUpgradeNoti(bool bEnable)
    {
        m_objNotiImage.SetActive(bEnable);
    }

    public void SetSkillLock(bool bLock)
    {
        // Without a lock image nothing changes, not even the icon tint; otherwise a locked skill
        // shows a gray icon and an unlocked one a white icon.
        if (m_objLockImage != null)
        {
            m_objLockImage.SetActive(bLock);

            if (bLock)
            {
                m_texSkillIcon.color = Color.gray;
            }
            else
            {
                m_texSkillIcon.color = Color.white;
            }
        }
    }
	
}
