/*
 * Shows one shop row from one of six static item tables and drives its purchase. initialize picks
 * the table by category, indexes it by kind, and fills price, currency icon, title, description
 * and icon; rows with free-gacha widgets refresh their timer once a second. onClickBuy records
 * category and kind in UIPanelShopConfirm's statics, checks funds and opens the regular or
 * friend-gift confirm scene; onClickBuyConfirmOK reads those statics to start the character or
 * equipment process, defer to the shop panel for gold and stamina, or begin a store purchase.
 * PurchaseComplete applies a store result only in the row that began it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GarmeLia.Common;
using SytaLin;
using BraveRix;
using MuhanDefine;
public class UIShopContents : MonoBehaviour
{
	public UILabel				m_strGameMoney;
	public UILabel				m_strCurrency;
	public UISprite				m_goldicon;
	
	public GameObject 	m_BtnBuy;
	public GameObject 	m_BtnBuyConfirm;
	public UILabel				m_strHead;
	
	public UILabel				m_strNumSale;
	
	public UITexture			m_mainicon;
	public UILabel				m_strLabel1;
	public UILabel				m_strLabel2;
	
	// IMark종류-------------
	public GameObject 	m_markEvent;
	public GameObject 	m_markHot;
	public GameObject 	m_markNew;
	public GameObject 	m_markPersent;
	public GameObject 	m_markSale;
	// ------------------------
	
	// 랜덤소환 - 무료소환
	public GameObject[]	m_freeGacha;
	public UILabel				m_strRemainFreeGacha;
	
	int 				m_category;
	int					m_kind;		// 대분류안에 있는 ShopItem파일의 순서번호(데이터를 가져오는...)
	// 구입아이템 확인창에서 사용하기위해 외부에서도 엑세스 할 수 있도록..
	public static bool _isPriceFreeForced1_0 = false;
	
	bool m_isSuccessPurchase = false;
    /// <summary>
    /// Set just before this row asks the store for a purchase and cleared on the result or when the
    /// row is re-enabled, so completion events reach every enabled row but act only in the one that
    /// started the purchase.
    /// </summary>
    bool m_consumeBegin = false;
	
	GameMain m_maingame;
	iShopItem m_data;
	
	void Awake()
	{					    
		m_maingame = GameMain.GetGameMain();
		
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnBuy, onClickBuy);
		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnBuyConfirm, onClickBuyConfirmOK);
	}
	void	OnEnable()
	{
		m_consumeBegin = false;
        InAppManager.PurchaseCompleteEvent += PurchaseComplete;
    }
	void	OnDisable()
	{
        InAppManager.PurchaseCompleteEvent -= PurchaseComplete;		
    }
	/// <summary>
	/// Called at the end of initialize so a row with a free-gacha entry for m_data's ID shows its
	/// timer at once instead of after the first one-second tick.
	/// </summary>
	void CheckFreeGacha()
	{
		if (m_freeGacha.Length == 0)
			return;
		
		for (int i = 0; i < iLogin.Inst.ArrFreeGachaInfo.Count; i++)
		{
			CFreeGachaInfo freeGacha = iLogin.Inst.ArrFreeGachaInfo[i];
			
			if (freeGacha.i32ID == m_data.ID)
			{
			    SetFreeGachaTime();
				break;
			}
		}
	}
	void SetFreeGachaTime()
	{
		for (int i = 0; i < iLogin.Inst.ArrFreeGachaInfo.Count; i++)
		{
			CFreeGachaInfo freeGacha = iLogin.Inst.ArrFreeGachaInfo[i];
			
			if (freeGacha.i32ID == m_data.ID)
			{
			    // Remaining seconds are the server's remaining time minus seconds elapsed since
			    // dtRefreshTime; 3600 sent 600 seconds ago leaves 3000, which formats as "50Min
			    // 0Seconds".
			    var timediff = DateTime.Now.Subtract(freeGacha.dtRefreshTime);
			    
			    int remaintime = freeGacha.i32RemainRefreshTime - (int)timediff.TotalSeconds;

			    // Only a running timer is formatted, using the largest nonzero unit to choose
			    // between the day, hour, minute and second layouts.
			    if ((freeGacha.i32RemainRefreshTime > 0) && (remaintime > 0))
			    {
					TimeSpan fromS = TimeSpan.FromSeconds (remaintime);
                	if(m_strRemainFreeGacha != null)
						{
			                if(fromS.Days > 0)
							{
			                	m_strRemainFreeGacha.text = string.Format("{0}Day {1}Hour {2}Min", fromS.Days, fromS.Hours, fromS.Minutes);
							}
			                else if(fromS.Hours > 0)
							{
			                	m_strRemainFreeGacha.text = string.Format("{0}Hour {1}Min", fromS.Hours, fromS.Minutes);
							}
			                else if(fromS.Minutes > 0)
							{
			                	m_strRemainFreeGacha.text = string.Format("{0}Min {1}Seconds", fromS.Minutes, fromS.Seconds);
							}
			                else
							{
			                	m_strRemainFreeGacha.text = string.Format("{0}Seconds", fromS.Seconds);
							}
						}
				}

			    // An expired timer swaps to the second widget; an expired or zero timer also
			    // replaces the price with "Free", which the diamond funds check accepts.
			    bool refreshTimeExpire = remaintime <= 0;
				
				m_freeGacha[0].SetActive(!refreshTimeExpire);
				m_freeGacha[1].SetActive(refreshTimeExpire);
				
			    if (refreshTimeExpire || freeGacha.i32RemainRefreshTime == 0)
					m_strGameMoney.text = "Free";
				
				break;
			}
		}
	}
	
	float m_timerFreeGacha = 0f;
	void Update()
	{
		if (m_isSuccessPurchase)
		{
			m_isSuccessPurchase = false;
		}
		// 무료가챠의 경우 1초단위로 갱신..
		if (m_freeGacha.Length > 0)
		{
			m_timerFreeGacha += Time.deltaTime;
			
			// The counter is reset to zero rather than reduced by one second, so the fraction past
			// each second is dropped.
			if (m_timerFreeGacha >= 1.0f)
			{
				m_timerFreeGacha = 0f;
				
				SetFreeGachaTime();
			}
		}
	}
	/// <summary>
	/// Splits at the first newline, so "A\nB\nC" puts "A" in the first label and "B\nC" in the
	/// second; with no newline the second label is emptied, and without a second label everything
	/// goes to the first. Does nothing if the first label is missing.
	/// </summary>
	void insert_commentstring(string str)
	{
		if (m_strLabel1 == null)
			return;
		
		int newlinePos = str.IndexOf("\n");
		
		
		if (newlinePos >= 0 && m_strLabel2 != null)
		{
			string str1 = str.Substring(0, newlinePos);
			string str2 = str.Substring(newlinePos + 1, str.Length - (newlinePos + 1));
			
			m_strLabel1.text = str1;
			m_strLabel2.text = str2;
		}
		else if (null != m_strLabel2)
		{
			m_strLabel1.text = str;
			m_strLabel2.text = string.Empty;
		}
		else
		{
			m_strLabel1.text = str;
		}
	}
	// 공용화, UIShopContents, UIPointShopTrade..
	public static string get_goldsprite(int type)
	{
		if (type == 1)
			return "IconGameMoney";
		else if (type == 2)
			return "IconFist";
		return "IconCash";
	}
	/// <summary>
	/// Hides the event, hot, new and percent marks where assigned; the sale mark is hidden in
	/// initialize instead.
	/// </summary>
	void SetContentsMark(iShopItem item)
	{
		if (m_markEvent != null)
			m_markEvent.SetActive(false);
		if (m_markHot != null)
			m_markHot.SetActive(false);
		if (m_markNew != null)
			m_markNew.SetActive(false);
		if (m_markPersent != null)
			m_markPersent.SetActive(false);
	}

    /// <summary>
    /// Category selects the table (1 characters, 2 equipment, 3 cash, 4 gold, 5 stamina, 6 special)
    /// and kind is the index into it; any other category leaves m_data unchanged. Run this before
    /// clicks or free-gacha refreshes, which read m_data, m_category and m_kind.
    /// </summary>
    public void initialize(int category, int kind)
	{
		m_category = category;
		m_kind = kind;
		
        if (m_markSale != null)
            m_markSale.SetActive(false);

		switch (m_category) 
		{
		case 1: // UITYPE.Shop _ "Content_Char"				// 캐릭터
			{
				iShopItem datas = StaticData.Instance.GetHiringShop[m_kind];
				
				m_data = datas;
				// Prices are grouped in thousands, so 12500 shows as 12,500 with the current
				// culture's separator.
				m_strGameMoney.text = datas.Cost.ToString("#,##0");
				m_strHead.text = Localization.instance.Get(datas.CodeName);
				m_goldicon.spriteName = get_goldsprite(datas.MoneyType);
				m_goldicon.MakePixelPerfect();
				
				m_mainicon.mainTexture = MuhanDefine.Define.Instance.LoadTextureFromAssetBundle("Shop_" + datas.ID + ".png", "ShopIconData.ab");
				
				if (UIShopContents._isPriceFreeForced1_0 && datas.ID == 101)
				{
					m_strGameMoney.text = "Free";
				}
				
				SetContentsMark(datas);
				
				insert_commentstring(Localization.instance.Get(datas.DescKey));		// 설명
			}
			break;
		case 2: // UITYPE.Shop _ "Content_Equip"					// 장비 아이템 및 기타 아이템
			{
				iShopItem datas = StaticData.Instance.GetEquipShop[m_kind];
				
				m_data = datas;
				m_strGameMoney.text = datas.Cost.ToString("#,##0");
				m_strHead.text = Localization.instance.Get(datas.CodeName);
				m_goldicon.spriteName = get_goldsprite(datas.MoneyType);
				m_goldicon.MakePixelPerfect();
				
				m_mainicon.mainTexture = MuhanDefine.Define.Instance.LoadTextureFromAssetBundle("Shop_" + datas.ID + ".png", "ShopIconData.ab");
				
				SetContentsMark(datas);
				
				insert_commentstring(Localization.instance.Get(datas.DescKey));		// 설명
			}
			break;
		case 3: // UITYPE.Shop _ "Content_Cash"					// 스톤구매
			{
				iShopItem datas = StaticData.Instance.GetCashShop[m_kind];
				
				m_data = datas;
				// Cash and special items are bought through the in-app store, so their price text
				// and icon come from the item's own won helpers instead of Cost and
				// get_goldsprite.
				m_strGameMoney.text = datas.GetCostForWonString();
				m_strHead.text = Localization.instance.Get(datas.CodeName);
				m_goldicon.spriteName = datas.GetCostForWonIcon();
				m_goldicon.MakePixelPerfect();
				
				string fileheader = "Shop_";
				// The ShopCashEvent value picks the icon set: 2 prefixes "x1_", 3 prefixes "x2_",
				// any other keeps "Shop_", so ID 7 under 3 loads x2_Shop_7.png.
				int event_shopstone = MuhanDefine.Define.Instance.ExternValue.GetInt32("ShopCashEvent");
				if (event_shopstone == 2)
					fileheader = "x1_" + fileheader;
				else if (event_shopstone == 3)
					fileheader = "x2_" + fileheader;
					
				m_mainicon.mainTexture = MuhanDefine.Define.Instance.LoadTextureFromAssetBundle(fileheader + datas.ID + ".png", "ShopIconData.ab");
				
				if (m_strCurrency != null)
				{
					m_strCurrency.text = MuhanDefine.Define.Instance.GetCurrency(true);
				}
				SetContentsMark(datas);

				insert_commentstring(Localization.instance.Get(datas.DescKey));		// 설명
			}
			break;
		case 4: // UITYPE.Shop _ "Content_Gold"					// 스톤구매
			{
				iShopItem datas = StaticData.Instance.GetGoldShop[m_kind];
				
				m_data = datas;
				m_strGameMoney.text = datas.Cost.ToString("#,##0");
				m_strHead.text = Localization.instance.Get(datas.CodeName);
				// Gold items always show the cash icon from get_goldsprite(0), whatever their
				// MoneyType.
				m_goldicon.spriteName = get_goldsprite(0);
				m_goldicon.MakePixelPerfect();
				
				string fileheader = "Shop_";
				int event_shopstone = MuhanDefine.Define.Instance.ExternValue.GetInt32("ShopGoldEvent");
				if (event_shopstone == 2)
					fileheader = "x1_" + fileheader;
				else if (event_shopstone == 3)
					fileheader = "x2_" + fileheader;
					
				m_mainicon.mainTexture = MuhanDefine.Define.Instance.LoadTextureFromAssetBundle(fileheader + datas.ID + ".png", "ShopIconData.ab");
				
				SetContentsMark(datas);

				insert_commentstring(Localization.instance.Get(datas.DescKey));		// 설명
			}
			break;
		case 5: // UITYPE.Shop _ "Content_Stamina"				// 체력구매
			{
				iShopItem datas = StaticData.Instance.GetStaminaShop[m_kind];
				
				m_data = datas;
				m_strGameMoney.text = datas.Cost.ToString("#,##0");
				m_strHead.text = Localization.instance.Get(datas.CodeName);
				m_goldicon.spriteName = get_goldsprite(datas.MoneyType);
				m_goldicon.MakePixelPerfect();
				
				m_mainicon.mainTexture = MuhanDefine.Define.Instance.LoadTextureFromAssetBundle("Shop_" + datas.ID + ".png", "ShopIconData.ab");

				SetContentsMark(datas);

				insert_commentstring(Localization.instance.Get(datas.DescKey));		// 설명
			}
			break;
		case 6: // UITYPE.Shop _ "Content_Special"				// 스페셜 구매
			{
				iShopItem datas = StaticData.Instance.GetSpecialShop[m_kind];
				
				m_data = datas;
				m_strGameMoney.text = datas.GetCostForWonString();
				m_strHead.text = Localization.instance.Get(datas.CodeName);
				m_goldicon.spriteName = datas.GetCostForWonIcon();
				m_goldicon.MakePixelPerfect();

				string fileheader = "Shop_";
				
				m_mainicon.mainTexture = MuhanDefine.Define.Instance.LoadTextureFromAssetBundle(fileheader + datas.ID + ".png", "ShopIconData.ab");

				if (m_strCurrency != null)
				{
					m_strCurrency.text = MuhanDefine.Define.Instance.GetCurrency(true);
				}

				SetContentsMark(datas);
	
				insert_commentstring(Localization.instance.Get(datas.DescKey));			// 설명
	
				
				// A special item already marked purchased keeps its buy button disabled;
				// SetBuyButtonPurchased sets that mark after a store purchase.
				MuhanDefine.Define.Instance.SetButtonEnable(m_BtnBuy, !datas.isPurchased);
			}
			break;
		}
		
		CheckFreeGacha();
	}
	public iShopItem GetShopData()
	{
		return m_data;
	}
	void ReponseMessageBox(int clickType)
	{
		if (clickType == UIPanelMessageBox.YES)
		{
		}
	}

	/// <summary>
	/// Returns true when the balance for moneyType (0 diamonds, 1 game money, 2 social points)
	/// covers cost, or for diamonds when the price label reads "Free". A shortfall opens the
	/// diamond or gold purchase scene, or a message for social points, and returns false; any other
	/// type returns false silently. Nothing is deducted here.
	/// </summary>
	bool buy_item_moneystatue(int moneyType, int cost)
	{
    	
		if (moneyType == 0)
		{
			if ((iLogin.Inst.Diamond >= cost) || (m_strGameMoney.text.Contains("Free")))
			{
				return true;
			}
			else
			{
				// 다이아구입창으로 이동...(없을 경우)
				m_maingame.find_UIPanelAnimScene("100BuyCash").onBeginEvent();
			}
		}
		else if (moneyType == 1)
		{
			if (iLogin.Inst.GameMoney >= cost)
			{
				return true;
			}
			else
			{
				// 골드구입창으로 이동...(없을 경우)
				m_maingame.find_UIPanelAnimScene("100BuyGold").onBeginEvent();
			}
		}
		else if (moneyType == 2)
		{
			if (iLogin.Inst.SocialPoint >= cost)
			{
				return true;
			}
			else	// FPOINT는 넘어갈 때, 차감이 되므로 여기서는 상태만 체크함...
			{
				m_maingame.OpenMessageBox(KeyTextReader.Instance.Get("NotEnoughFPoint"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
			}
		}
		return false;
	}
	public void	onClickBuy(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);
		
		// Category and kind are stored before the category-0 return, so the confirm panel's
		// statics change even on that early exit.
		UIPanelShopConfirm._Category = m_category;
		UIPanelShopConfirm._Kind = m_kind;

		if (m_category == 0)
			return;

		MuhanDefine.iShopItem datas;

		// 카테고리 6,6(SpecialShop)은 광고버튼은 분리되었으므로(optimaze - 아래 if문 체크..) 비용검사 습합처리한다..
		datas = new MuhanDefine.iShopItem();
		
		if (m_category == 1) // UITYPE.Shop _ "Content_Char"				// 캐릭터
		{
			datas = StaticData.Instance.GetHiringShop[UIPanelShopConfirm._Kind];
			
			// 캐릭터 구입시 가격이 0(무료)인 캐릭터 이벤트(CCharacterEvent)에서 새로고침+구입시 빈슬롯을 체크하여 고가의 캐릭터로만 구입하게 되어
			// UIPanelCharacterMixResult중 Rebuy(다시구매)버튼을 활성화 하지 않고 강제로 구입단가를 RebuyPrice(구입버튼창에서 설정함)로 설정..
			// 최종 BuyPrice를 0(무료)로 맞춤.
			if (datas.MoneyType == 0)
				UIPanelCharacterMixResult._BuyPrice = datas.Cost;
			else
				UIPanelCharacterMixResult._BuyPrice = 0;
		}
		else if (m_category == 2) // UITYPE.Shop _ "Content_Equip"					// 장비 아이템 및 기타 아이템
		{
			datas = StaticData.Instance.GetEquipShop[UIPanelShopConfirm._Kind];
		}
		else if (m_category == 3) // UITYPE.Shop _ "Content_Cash"					// 스톤구매
		{
			datas = StaticData.Instance.GetCashShop[UIPanelShopConfirm._Kind];
		}
		else if (m_category == 4) // UITYPE.Shop _ "Content_Gold"					// 스톤구매
		{
			datas = StaticData.Instance.GetGoldShop[UIPanelShopConfirm._Kind];
		}
		else if (m_category == 5) // UITYPE.Shop _ "Content_Stamina"				// 체력구매
		{
			datas = StaticData.Instance.GetStaminaShop[UIPanelShopConfirm._Kind];
		}
		else if (m_category == 6) // UITYPE.Shop _ "Content_Special"				// 특별상품 구매
		{
			datas = StaticData.Instance.GetSpecialShop[UIPanelShopConfirm._Kind];
		}
		
		// A failed funds check stops here, before any confirm scene opens; the confirm step checks
		// funds again for characters and equipment.
		if (datas.ID > 0)
		{
			bool checkstate = buy_item_moneystatue(datas.MoneyType, datas.Cost);
			if (checkstate == false)
				return;
		}
		
		m_maingame.playAudioClip("UI_MenuOpen.ogg", false);

			// A positive IsPresent routes to the friend-gift confirm scene; either way the scene
			// is attached to the button before its panel is created and the trigger message sent.
			if(datas.IsPresent > 0) {
				UIPanelAnimActivity.InsertActivityTriggerScene(go, "100ShopConfirmFriend");
	        	m_maingame.m_panelMain.CreatePanelShopConfirmFriend();
			} else {
				UIPanelAnimActivity.InsertActivityTriggerScene(go, "100ShopConfirm");
	        	m_maingame.m_panelMain.CreatePanelShopConfirm();
			}

        	go.SendMessage("onAnimActivityTriggerEvent", SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// Scans InAppManager's stored purchase list for the first entry with this ProductID, hands its
	/// index to RestoreConsumProduct and returns true so no new purchase starts. Every entry needs
	/// a "ProductID" key or the dictionary indexer throws.
	/// </summary>
	bool CheckQueryInventoryProduct(string product)
	{
		for (int i = 0; i < InAppManager.Instance.m_listdictPruchaseData.Count; i++)
		{
			Dictionary<string, string> purchaseData = InAppManager.Instance.m_listdictPruchaseData[i];
			string productID = purchaseData["ProductID"];
			
			if (productID == product)
			{
				InAppManager.Instance.RestoreConsumProduct(i);
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Acts on the confirm panel's statics, not this row's own fields, so it uses whatever
	/// onClickBuy last recorded. Test mode returns before any sound or action.
	/// </summary>
	public void	onClickBuyConfirmOK(GameObject go)
	{
		if (Define.Instance.isTestMode)
		{
			return;
		}
		
		m_maingame.playAudioClip("UI_Button.ogg", false);

		switch (UIPanelShopConfirm._Category) 
		{
		case 0:	// UITYPE.Shop _ "Content_GemShop", ... 보석구매
			break;
		case 1: // UITYPE.Shop _ "Content_Char"				// 캐릭터
			// Character purchases are refused once the roster has reached MaxCharacterCount.
			if (iLogin.Inst.ArrChars.Count >= MuhanDefine.Define.Instance.MaxCharacterCount)
			{
				m_maingame.OpenMessageBox(Localization.instance.Get("NotCharBuy"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
			}
			else
			{
				MuhanDefine.iShopItem datas = StaticData.Instance.GetHiringShop[UIPanelShopConfirm._Kind];
				
				bool checkBuyMoney = buy_item_moneystatue(datas.MoneyType, datas.Cost);
				if (checkBuyMoney)
				{
					m_maingame.update_panelMainTopPanel();

					UIPanelShopCharacterProcess._selectBuyTab = datas.ID;

					UIPanelCharacterMixResult._isMailboxReceive = 0;	// 메일함수령 0

					// 무료구입시 재구매 버튼 비활성화...(강제로 구입단가를 무료로 설정됨..)
					if (m_strGameMoney.text.Contains("Free"))
						UIPanelCharacterMixResult._AgainGacha = 0;	// Free
					else
						UIPanelCharacterMixResult._AgainGacha = 1;	// 무료로 재구매 활성화

					m_maingame.playAudioClip("UI_MenuOpen.ogg", false);

					m_maingame.m_panelMain.CreatePanelShopCharacterProcess();
					go.SendMessage("onAnimActivityTriggerEvent");
				}
			}
			
			// Cleared whether or not the purchase went ahead, so the forced free price lasts for a
			// single confirm attempt.
			_isPriceFreeForced1_0 = false;
			break;
		case 2: // UITYPE.Shop _ "Content_Equip"					// 장비 아이템 및 기타 아이템
			iShopItem data = StaticData.Instance.GetEquipShop[UIPanelShopConfirm._Kind];
			
			bool checkCapacity = false;
			
			// IsRune above zero checks rune space and zero checks equipment space; a negative
			// value skips the capacity check.
			if (data.IsRune > 0)		// 보석류
			{
				checkCapacity = MuhanDefine.iLogin.Inst.ArrRune.Count >= MuhanDefine.Define.Instance.MaxRuneInvCount;
			}
			else if (data.IsRune == 0)
			{
				checkCapacity = MuhanDefine.iLogin.Inst.ArrEquip.Count >= MuhanDefine.Define.Instance.MaxEquipmentCount;
			}
			
			if (checkCapacity)
			{
				m_maingame.OpenMessageBox(Localization.instance.Get("NotEquipBuy"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
				return;
			}
			
			bool checkBuyMoney2 = buy_item_moneystatue(data.MoneyType, data.Cost);
			if (checkBuyMoney2 == false)
				return;
			
			m_maingame.update_panelMainTopPanel();

			UIPanelShopEquipmentProcess._selectBuyTab = data.ID;
			
			m_maingame.playAudioClip("UI_MenuOpen.ogg", false);
			m_maingame.m_panelMain.CreatePanelShopEquipProcess();
			go.SendMessage("onAnimActivityTriggerEvent");
			break;
		case 3: // UITYPE.Shop _ "Content_Cash"					// 스톤구매
				bool canBilling = true;
				if(canBilling)
				{
					m_maingame.StartNetworkLoading();

					bool allowBonus = false;
					long userBirthYMD = 0;
				
					// Marks this row as owner of the purchase before the store call so
					// PurchaseComplete accepts the result; the birth date goes to the store as "0"
					// and bonus is off.
					m_consumeBegin = true;
        			iShopItem product_shop = StaticData.Instance.GetCashShop[UIPanelShopConfirm._Kind];
					if(CheckQueryInventoryProduct(product_shop.ProductID) == false)
					{
        				InAppManager.Instance.ConsumPurchase(product_shop.ProductID,  allowBonus, userBirthYMD.ToString());
					}
				}
			break;
		case 4: // UITYPE.Shop _ "Content_Gold"					// 스톤구매
			// Gold and stamina purchases are finished by the shop panel's own confirm handler.
			m_maingame.GetPanelShop().onEventShopConfirm(go);
			break;
		case 5: // UITYPE.Shop _ "Content_Stamina"				// 체력구매
			m_maingame.GetPanelShop().onEventShopConfirm(go);
			break;
		case 6: // UITYPE.Shop _ "Content_Special"				// 스페셜 구매
				bool canBilling2 = true;

				if(canBilling2)
				{
					m_maingame.StartNetworkLoading();

					bool allowBonus = false;
					long userBirthYMD = 0;
				
					m_consumeBegin = true;
        			iShopItem product_shop = StaticData.Instance.GetSpecialShop[UIPanelShopConfirm._Kind];

					if(CheckQueryInventoryProduct(product_shop.ProductID) == false)
					{
        				InAppManager.Instance.ConsumPurchase(product_shop.ProductID,  allowBonus, userBirthYMD.ToString());
					}
				}

			break;
		}
	}
	
	/// <summary>
	/// Acts only for category 6, a matching ProductID and a positive ProductType; the changed item
	/// is assigned back into the table so later initialize calls keep the button disabled.
	/// </summary>
	public void SetBuyButtonPurchased(string productID)
	{
		iShopItem baseData = StaticData.Instance.GetSpecialShop[m_kind];
		
		if (m_category == 6 && productID == baseData.ProductID && baseData.ProductType > 0)
		{
			baseData.isPurchased = true;
			StaticData.Instance.GetSpecialShop[m_kind] = baseData;
			MuhanDefine.Define.Instance.SetButtonEnable(m_BtnBuy, !baseData.isPurchased);
		}
	}

	private void PurchaseComplete(CPurchaseProductFromCashShopNotify notify, string errorMsg)
	{
		// The flag is cleared before handling, so a repeated event for the same purchase is
		// ignored.
		if(m_consumeBegin == false)
			return;

        m_consumeBegin = false;

		if(notify.Result == true)
		{
			// Success copies the notify into login state: mail count when not negative, VIP level
			// and points when the points are zero or more, which also clears the three IsCPM_
			// flags, then buffs, payment info, VIP reward counts and the completion UI.
			MuhanDefine.iLogin.Inst.IsPurchased = true;
    
			UIPanelShop uipanelShop = UnityEngine.GameObject.FindObjectOfType<UIPanelShop>() as UIPanelShop;
			if(uipanelShop != null)
			{
				uipanelShop.m_adnotic.SetActive(false);
			}
			
			// Clears any pending gift recipient, so the present result popup skips its friend
			// lookup until a new one is set.
			UIPanelShopPresentResult._FriendUID = System.String.Empty;

			if(notify.i16MailCnt > -1)
				MuhanDefine.iLogin.Inst.MailCnt = notify.i16MailCnt;
				
			if(notify.i32VIPPoint >= 0)
			{
				MuhanDefine.iLogin.Inst.vipInfo.u8VIPLvl = notify.u8VIPLvl;
				MuhanDefine.iLogin.Inst.vipInfo.i32VIPPoint = notify.i32VIPPoint;
				MuhanDefine.iLogin.Inst.IsNotVIP = false;
				
				MuhanDefine.iLogin.Inst.IsCPM_Full = MuhanDefine.iLogin.Inst.IsCPM_StageEnd = MuhanDefine.iLogin.Inst.IsCPM_Mission = false;
			}
			
			if(m_category == 6) 
			{
				SetBuyButtonPurchased(notify.strProductID);
			}

			// 통합체크
			if(notify.cResultInfo.listBuffInfo != null && notify.cResultInfo.listBuffInfo.Count > 0)
			{
            	// Buffs are merged only when the list has entries, while payment and VIP data are
            	// passed on unconditionally.
            	GameMain.add_arrBuffInfo(ref notify.cResultInfo.listBuffInfo);
			}
            
			GameMain.add_arrPaymentInfo(ref notify.cResultInfo.listPaymentInfo);
			GameMain.UpdateVIPContents(ref notify.cVIPRewardContentsCntInfo);
            
			GameMain.SetPurchaseCompleteEventUI(notify);
			
            m_isSuccessPurchase = true;
		}
		else 
		{	// 에러: 결제에러(임시 구매가 없음 등등...)
			// Only the failure branch stops the loading indicator here; the store's error text is
			// shown unchanged.
			m_maingame.StopNetworkLoading();

			m_maingame.OpenMessageBox(errorMsg, UIPanelMessageBox.MsgType.MB_OK, 0, null);
		}
	}
}
