/*
 * Shows one item of the arena or deathmatch point shop. initialize stores the shop type and item,
 * then fills it either as a coupon item with fixed icon, text and Cost, or as a buff item whose
 * level, value and price follow the player's current buff of that type. onClickBuy recomputes the
 * same price, stops with a message when the matching point balance is short, and otherwise hands
 * the item and shop type to UIPanelPointShopConfirm through its static fields before sending the
 * trigger message.
 */
using System;
using UnityEngine;
using SytaLin;
using MuhanDefine;
public class UIPointShopContents : UICustomCell
{
	public GameObject 	m_BtnBuy;

	public UILabel				m_strCost;
	public UISprite				m_goldicon;
	
	public UITexture			m_mainicon;
	public UILabel				m_strHead;
	public UILabel				m_strComment;
	
	GameMain 			m_maingame;
	UIPanelPointShop.TYPE 		m_shoptype;
	iPointShop			m_info;

	void Awake()
	{					    
		m_maingame = GameMain.GetGameMain();
		
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnBuy, onClickBuy);
	}
	void OnEnable()
	{
	}
	void OnDisable()
	{
	}
	void Update()
	{
	}
	/// <summary>
	/// Gives the next level to buy: the level of the first owned buff with the same BuffType plus
	/// one, or 1 when none is owned, so owning level 4 yields 5.
	/// </summary>
	int FindLastBuffLevel(int buffID)
	{
		iBuffInfo refBuffInfo = StaticData.Instance.find_buff(buffID);

		int initLevel = 1;
		foreach(iBuffInfo bfinfo in iLogin.Inst.ArriBuffInfo)
		{
			if (bfinfo.BuffType == refBuffInfo.BuffType)
				return bfinfo.Lv + 1;	// 다음레벨을 요구..
		}
		return initLevel;
	}
	public void initialize(UIPanelPointShop.TYPE type, iPointShop data)
	{
		string filename = (type == UIPanelPointShop.TYPE.Arena) ? "Arena_" : "Deathmatch_";

		m_shoptype = type;
		m_info = data;
		
		if (m_info.CouponID > 0)
		{
			m_mainicon.mainTexture = MuhanDefine.Define.Instance.LoadTextureFromAssetBundle(filename + m_info.ID + ".png", "ShopIconData.ab");
			m_strHead.text = Localization.instance.Get(m_info.CodeName);
			m_strComment.text = Localization.instance.Get(m_info.DescKey);
		}
		else
		{
			int buflvl = FindLastBuffLevel(m_info.BuffID);
			
			// Integer result of level times BuffValue over 100, e.g. level 5 and BuffValue 30 give
			// 150 / 100 = 1.
			int buffvalue = (int) (buflvl * m_info.BuffValue) / 100;
			
			// Buff icons use the item ID plus 4 in the same bundle, so ID 2 loads Arena_6.png or
			// Deathmatch_6.png.
			m_mainicon.mainTexture = MuhanDefine.Define.Instance.LoadTextureFromAssetBundle(filename + (m_info.ID + 4) + ".png", "ShopIconData.ab");
			m_strHead.text = Localization.instance.Get(m_info.CodeName, buflvl);
			m_strComment.text = Localization.instance.Get(m_info.DescKey, buffvalue);
			
			// 30레벨 이상이면 구매불가...
			if (buflvl >= 30)
				MuhanDefine.Define.Instance.SetButtonEnable(m_BtnBuy, false);
		}
		
		// 데스매치상점일때
		if (m_shoptype == UIPanelPointShop.TYPE.DeathMatch)
		{
			int cost = m_info.Cost;
			
			// Buff items ignore Cost and show the absolute value of the level-based deathmatch
			// price, with the level cast to byte.
			if (m_info.CouponID == 0)
			{
				int buflvl = FindLastBuffLevel(m_info.BuffID);
				cost = System.Math.Abs(CGameConfig.GetBuffLvlCostForDeathMatchShop((byte)buflvl));
			}
			
			m_goldicon.spriteName = "IconBuildingPointCoinMiddle";
			
			m_strCost.color = iLogin.Inst.deathMatchInfo.i32DeathMatchPoint < cost ? UnityEngine.Color.red : UnityEngine.Color.black;
			m_strCost.text = cost.ToString();
			
		}
		else
		{
			int cost = m_info.Cost;
			
			if (m_info.CouponID == 0)
			{
				int buflvl = FindLastBuffLevel(m_info.BuffID);
				cost = System.Math.Abs(CGameConfig.GetBuffLvlCostForRankingArenaShop((byte)buflvl));
			}
			
			m_goldicon.spriteName = "IconVSPointMiddle";
			m_strCost.color = iLogin.Inst.RankingArenaPoint < cost ? UnityEngine.Color.red : UnityEngine.Color.black;
			m_strCost.text = cost.ToString();
		}
	}

	void ReponseMessageBox(int clickType)
	{
		if (clickType == UIPanelMessageBox.YES)
		{
		}
	}
	void onClickBuy(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);

		if (m_shoptype == UIPanelPointShop.TYPE.Arena)
		{
			// The affordability check compares the cost shown on the label, which for buff items
			// is level-based rather than m_info.Cost.
			int cost = (m_info.CouponID == 0) ? System.Math.Abs(CGameConfig.GetBuffLvlCostForRankingArenaShop((byte)FindLastBuffLevel(m_info.BuffID))) : m_info.Cost;
			if (cost > iLogin.Inst.RankingArenaPoint)
			{
				m_maingame.OpenMessageBox(KeyTextReader.Instance.Get("NotEnoughPoints"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
				return;
			}
		}
		else if (m_shoptype == UIPanelPointShop.TYPE.DeathMatch)
		{
			int cost = (m_info.CouponID == 0) ? System.Math.Abs(CGameConfig.GetBuffLvlCostForDeathMatchShop((byte)FindLastBuffLevel(m_info.BuffID))) : m_info.Cost;
			if (cost > iLogin.Inst.deathMatchInfo.i32DeathMatchPoint)
			{
				m_maingame.OpenMessageBox(KeyTextReader.Instance.Get("NotEnoughPoints"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
				return;
			}
		}
		
		// The confirm panel's statics are written only after the balance check passes, and before
		// the trigger message is sent.
		UIPanelPointShopConfirm._info = m_info;
		UIPanelPointShopConfirm._shoptype = m_shoptype;
		
		go.SendMessage("onAnimActivityTriggerEvent");
	}
}
