/*
 * Sale popup with two buttons, one that closes it back to the lobby and one that opens a shop tab.
 * Both buttons store a time one day ahead in PlayerPrefs before the panel hides itself.
 */
using UnityEngine;
using MuhanDefine;
using System;

public class UIPanelShopSale : MonoBehaviour
{
	public GameObject	m_BtnHide;
	public GameObject	m_BtnGoShop;
	
	private GameMain m_maingame;
	
    void Awake()
    {
		m_maingame = GameMain.GetGameMain();
		
    	Define.Instance.AddClickEventListener(m_BtnHide, onClickHide);
    	Define.Instance.AddClickEventListener(m_BtnGoShop, onClickGoShop);
	}
	
	void Start()
	{
	}
	
	private void onClickHide(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);
		m_maingame.ShowLobbyWindowProcess();
		SaveTommorrow();
		gameObject.SetActive(false);
	}
	
	private void onClickGoShop(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);
		
		string saleTabKey = "ShopPackageTab";
		// The shop tab index comes from the external config value "ShopPackageTab".
		int shopTabIndex = Define.Instance.ExternValue.GetInt32(saleTabKey);
		
		SaveTommorrow();
		
		m_maingame.m_panelTop.GoShopToIndex(shopTabIndex);
		gameObject.SetActive(false);
	}
	
	private void SaveTommorrow()
	{
		// The time is stored as the text of DateTime.ToBinary, so whoever reads it needs
		// long.Parse followed by DateTime.FromBinary.
		DateTime day = DateTime.Now.AddDays(1);
		PlayerPrefs.SetString("ShopSaleTimeBinary", day.ToBinary().ToString());
	}
}
