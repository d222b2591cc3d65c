/*
 * Fills one row of the tower floor list from a static DeathMatch entry and is called from
 * UIPanelTower.cellForRowAtIndexPath whenever the scroll view binds a row. It compares the entry
 * with the player's current floor ID to set the clear stamps and the lock. On the row that matches
 * the tower panel's clear floor, it shows the player's portrait instead of the floor number.
 */
using UnityEngine;
using System;

using MuhanDefine;
using SytaLin;
using BraveRix;
using GarmeLia.Common;
using GarmeLia.Client;

public class UIPanelTowerContents : UICustomCell {
	public UITexture m_texMe;	
	public UILabel m_strFloor;
	public UISprite m_rewardIcon1;
	public UISprite m_clearStamp1;
	public UISprite m_rewardIcon2;
	public UISprite m_clearStamp2;		
	public GameObject m_lock;
	public GameObject m_rewardType1;
	public GameObject m_rewardType2;
	public GameObject m_deco1;
	public GameObject m_deco2;	
	private iDeathMatch m_floor;
	private UIPanelTower m_panelTower;
	void Awake() {
		// The tower panel is looked up once so that initialize can call GetClearFloor.
		m_panelTower = FindObjectOfType(typeof(UIPanelTower)) as UIPanelTower;
	}	
	
	public int GetFloorIndex() {
		return m_floor.FloorID - 3000;
	}	
	
	void OnProfileLoadCompleteMe(WWWImageManager.WWWObject wwwObject) {
		// A successful download is shown and saved locally under the profile URL.
		if(WWWImageManager.IsSuccessWWWObject(wwwObject)) {
			m_texMe.mainTexture = wwwObject.Texture;
			Define.Instance.saveProfileImageToLocal(iLogin.Inst.profileURL, m_texMe.mainTexture as Texture2D);
		}
	}
		
	public void initialize(iDeathMatch floor) {
		int floorIndex = floor.FloorID - 3000;
		m_floor = floor;
		
		// 보상종류가 2개이면 m_rewardType2를 활성화 아니면 m_rewardType1을 활성화
		m_rewardType2.SetActive((floor.RewardGold > 0 && floor.RewardPoint > 0));
		// Exactly one reward layout is active, the two-reward one only when both gold and points
		// are positive.
		m_rewardType1.SetActive(!m_rewardType2.activeSelf);	
		// 2개의 타입중 랜덤으로 하나 활성화 한다.
		m_deco1.SetActive(UnityEngine.Random.Range(0,100) < 50);
		m_deco2.SetActive(!m_deco1.activeSelf);	
		
		bool bIsCleared = floor.FloorID < iLogin.Inst.deathMatchInfo.i32CurFloorID;
		if(m_floor.FloorID == iLogin.Inst.deathMatchInfo.i32CurFloorID && iLogin.Inst.deathMatchInfo.bIsReward)
			bIsCleared = true;
		m_clearStamp1.gameObject.SetActive(bIsCleared);
		m_clearStamp2.gameObject.SetActive(bIsCleared);
		
		m_texMe.transform.parent.gameObject.SetActive(m_panelTower.GetClearFloor() == floorIndex);
		if(m_texMe.transform.parent.gameObject.activeSelf)
		{
			// A profile URL longer than four characters goes through GetProfileImageFromLocal with
			// OnProfileLoadCompleteMe as callback; otherwise the first joined character's portrait
			// is used.
			if(iLogin.Inst.profileURL.Length>4)
				m_texMe.mainTexture = Define.Instance.GetProfileImageFromLocal(iLogin.Inst.profileURL, OnProfileLoadCompleteMe);
			else
				m_texMe.mainTexture = iLogin.Inst.ArrJoinChars[0].GetPortrait();
		}
		
		m_strFloor.text = floorIndex.ToString();		
		m_strFloor.gameObject.SetActive(!m_texMe.transform.parent.gameObject.activeSelf);
		
		if(m_lock != null)
		{
			m_lock.SetActive(m_floor.FloorID > iLogin.Inst.deathMatchInfo.i32CurFloorID);
		}
	}
}
