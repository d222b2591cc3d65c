/*
 * Shows one skill's level and icon. While the player holds a press on its button for 0.3 seconds,
 * it opens the main info popup with the skill's name and description, and hides the popup on
 * release.
 */
using UnityEngine;

using GarmeLia.Client;
using MuhanDefine;
using SytaLin;

public class UISkillInfomation : MonoBehaviour
{
	public UILabel m_strLv;
	public UITexture m_texIcon;
	public GameObject m_BtnSkill;
	
	public Transform m_pos;
	public int m_index = 0;
	
	GameMain m_maingame;
	
	void Awake ()
	{
		m_maingame = GameMain.GetGameMain();
        Define.Instance.AddClickEventListener(m_BtnSkill, onClickSkill);
	}
	
	iSkillInfo m_info = new iSkillInfo();
	/// <summary>
	/// Index 0 hides the view; an index missing from the skill table leaves the labels untouched
	/// but still stores the level.
	/// </summary>
	public void initialize(int idx, int lv)
	{
		if(idx == 0)
		{
			this.gameObject.SetActive(false);
			return;
		}
		
		m_lv = lv;
		
		if(StaticData.Instance.GetSkillInfo.TryGetValue(idx, out m_info))
		{
			m_strLv.text = m_lv.ToString();
			m_texIcon.mainTexture = Define.Instance.GetSkillIcon(m_info.IconID);
		}
	}
	
	int m_lv = 0;
	float m_touchtimer = 0.0f;
	/// <summary>
	/// A press whose ray hits the button collider starts the timer at 0.02, after which it grows
	/// with smoothDeltaTime. The popup opens in the frame the timer reaches the 0.3 cap and only
	/// once, since the timer stays capped. Releasing at any point hides the popup and resets the
	/// timer to 0.
	/// </summary>
	void update_popuptouch()
	{
		if(m_touchtimer > 0.0f)
		{
			float prevtime = m_touchtimer;
			m_touchtimer += Time.smoothDeltaTime;
			if(m_touchtimer >= 0.3f)
			{
				m_touchtimer = 0.3f;
			}
			if(m_touchtimer >= 0.3f && prevtime < 0.3f)
			{
				m_maingame.show_info_popupwindow(GameMain.iPopupInfoType.SkillInfo, m_pos.position,
				m_info.GetName(), m_info.GetDesc(m_lv), m_info.GetLastLevelAdditionalDesc(), 0);
			}
			
			if(!InputHelper.IsPress)
			{
				m_maingame.hide_info_popupwindow();
				m_touchtimer = 0.0f;
			}
		}
		else
		{
			if(InputHelper.IsPress && m_touchtimer == 0.0f)
			{
				RaycastHit hit;
				Ray wRay = m_maingame.m_uicamerafore.ScreenPointToRay(InputHelper.TouchPos);
				
				if(m_BtnSkill != null && m_BtnSkill.collider.Raycast(wRay, out hit, 100000.0f) )
				{
					m_touchtimer = 0.02f;
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		update_popuptouch();
	}
	
	private void onClickSkill(GameObject go)
	{
	}
}
