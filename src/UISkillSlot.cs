/*
 * Displays one character skill slot with its name, icon, elemental badge, lock state and level,
 * plus a press-and-hold info popup. The initialize overload taking a skill id and a character
 * decides whether the skill is opened and reads its level from an equipped skill stone. The
 * overload taking an iSkillInfo only refreshes the icon, the name and the current level.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using GarmeLia.Client;
using MuhanDefine;
using SytaLin;

public class UISkillSlot : MonoBehaviour
{
	public UILabel m_strLv;
	public UILabel m_strName;
	public UITexture m_texIcon;
	public UISprite m_texBadge;
	public UISprite m_texLock;
	public GameObject m_BtnSkill;
	
	public Transform m_pos;
	public int m_index = 0;
	
	GameMain m_maingame;
	
	void Awake ()
	{
		m_maingame = GameMain.GetGameMain();
        Define.Instance.AddClickEventListener(m_BtnSkill, onClickSkill);
	}
	
	iCharacterInfo m_body;
	iSkillInfo m_info = new iSkillInfo();
	
	/// <summary>
	/// Stores the level that the popup uses for the description and updates the label when one
	/// exists.
	/// </summary>
	public void SetLevel(int lv)
	{
		m_lv = lv;
		if(m_strLv != null)
		{
			m_strLv.text = m_lv.ToString();
		}
	}
	
	int m_lv = 0;
	public void initialize(int idx, iCharacterInfo charInfo)
	{
		if(idx == 0)
		{
			this.gameObject.SetActive(false);
			return;
		}
		this.gameObject.SetActive(true);
		m_body = charInfo;

		m_lv = 0;
		
		// A skill the character does not list (index -1) is treated as locked.
		bool fOpened = false;
		int skillIdx = charInfo.GetSkillIndex(idx);
		if(skillIdx > -1)
		{
			fOpened = charInfo.IsOpenedSkill(skillIdx);
		}

		if(StaticData.Instance.GetSkillInfo.TryGetValue(idx, out m_info))
		{
			if(m_strName != null ) // 스킬 이름
			{
				m_strName.text = m_info.GetName();
			}

			if(m_texIcon != null)
			{
				string bgImageName = Define.Instance.GetSkillBGImageName(ref m_info);
				m_texIcon.mainTexture = Define.Instance.GetSkillIcon(bgImageName);
				if( m_texBadge != null )
				{
				    // An empty badge name hides the badge sprite.
				    string badgeImageName = Define.Instance.GetSkillBadgeImageName(ref m_info, charInfo.ElementalType);
				    if( badgeImageName.Equals(string.Empty) == false )
					{
				        m_texBadge.gameObject.SetActive(true);
				        m_texBadge.spriteName = badgeImageName;
				    }
					else
					{
					    m_texBadge.gameObject.SetActive(false);
				    }
				}
				
				m_texIcon.color = Color.white;
			}
			if(m_texLock != null)
			{
				m_texLock.gameObject.SetActive(!fOpened);
				// When a lock sprite exists, locked skills are tinted gray in place of the white
				// set above.
				m_texIcon.color = fOpened?Color.white:Color.gray;
			}
			
			if(fOpened)
			{
				m_lv = 1;	// 열려있는 스킬의 레벨은 무조건 1로 시작 
				// The first matching entry with a stone id above 0 ends the search, and its
				// stone's SkillLvl replaces 1 only if the stone table has that stone; a matching
				// entry without a stone does not stop the loop.
				foreach(KeyValuePair<int, CSkillInfo> skill in charInfo.Skill)
				{
					if(skill.Value.i32SkillID == idx)
					{
						if(skill.Value.i32SkillStoneID > 0)
						{
							iSkillStoneItem stoneItem = new iSkillStoneItem();
							if(StaticData.Instance.GetSkillStoneItem.TryGetValue(skill.Value.i32SkillStoneID, out stoneItem) == true)
							{
								m_lv = stoneItem.SkillLvl;
							}
							break;
						}
					}
				}
			}
			if(m_strLv != null )	// 레벨표시
			{
				m_strLv.text = m_lv.ToString();
			}
		}
	}
	
	float m_touchtimer = 0.0f;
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
				// 투호브는 잠금 해제 레벨을 넘겨 주고나머지는 0 으로
				int i32ReqGear = 0;
				int idx = m_body.GetSkillIndex(m_info.ID);
				// An m_lv of 0, as initialize leaves it for a locked skill, makes the popup also
				// receive the grade needed to open the skill; otherwise 0 is passed.
				if(m_lv == 0 && idx > -1)
				{
					i32ReqGear = m_body.RequiredGradeForSkillOpen( idx );
				}
					
				m_maingame.show_info_popupwindow(GameMain.iPopupInfoType.SkillInfo, m_pos.position,
				m_info.GetName(), m_info.GetDesc(m_lv), m_info.GetLastLevelAdditionalDesc(), i32ReqGear);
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
				
				if(m_BtnSkill.collider.Raycast(wRay, out hit, 100000.0f) )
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
	
	/// <summary>
	/// Keeps the current m_lv, so SetLevel must be called first for the label to show a new level;
	/// this overload uses IconID directly and sets no lock or badge.
	/// </summary>
	public void initialize(iSkillInfo skillInfo)
	{
		this.m_info = skillInfo;
		this.gameObject.SetActive(true);

		if(m_strLv != null )
		{
			m_strLv.text = m_lv.ToString();
		}
	
		if(m_texIcon != null)
		{
			m_texIcon.mainTexture = Define.Instance.GetSkillIcon(m_info.IconID);
		}
		if(m_strName != null ) // 스킬 이름
		{
			m_strName.text = m_info.GetName();
		}
	}
	
	private void onClickSkill(GameObject go)
	{
	}
}
