using System.Linq;

namespace Host
{
	/// <summary>
	/// The scene objects, prefabs and clip events of the shops, gacha, purchases and ads, described as in Program.
	/// </summary>
	public static partial class Program
	{
		/// <summary>
		/// The lobby's monthly-offer counter, which opens the event shop, the shop object the diamond shortcut's store
		/// buttons open the shop through, the top bar's diamond, gold and stamina shortcuts, which open the shop on their tab,
		/// and its video buttons (the diamond one before the day's first video, the gold one after), which open the video popup.
		/// </summary>
		static readonly string[][] ShopScenes =
		{
			new[] { "Main", "UIPanelMain/m_monthTimesLimit::UIPanelAnimActivity,BoxCollider:first,-m_animPanelScene,m_animPanelSceneWithName=20ShopEvent",
				"GameMain/m_goShopObject::UIPanelAnimActivity:-m_animPanelScene,m_animPanelSceneWithName=20Shop", Opens("GameMain/m_panelTop/m_BtnCash", "20Shop"),
				Opens("GameMain/m_panelTop/m_BtnGameMoney", "20Shop"), Opens("GameMain/m_panelTop/m_BtnFist", "20Shop"),
				Opens("GameMain/m_panelTop/m_BtnAdsCash", "100UnityAds"), Opens("GameMain/m_panelTop/m_BtnAdsGold", "100UnityAds") },
		};

		/// <summary>
		/// A screen's prefab: its root with the script, panel, intro player and animation, and its objects under it.
		/// </summary>
		static string[] PopupPrefab(string name, string script, string options, params string[] objects)
		{
			return new[] { "TestResources/Prefab/Popup/" + name, name + "::" + script + ",UIPanel,UIPanelAnimPlayer,Animation:" + options + GameMainPanels }
				.Concat(objects.Select(line => name + "/" + line)).ToArray();
		}

		/// <summary>
		/// A card of the shop's tabs and of its confirm popups: UIShopContents with its buy button (m_BtnBuy) or confirm button
		/// (m_BtnBuyConfirm, opening the screen the purchase goes on to); the other button is there, hidden; no free-draw timer.
		/// </summary>
		static string[] ShopCard(string path, string button, string sceneName, string options)
		{
			return new[] { path + "::UIShopContents:-m_freeGacha,m_freeGacha=0" + options, Opens(path + "/" + button, sceneName),
				path + "/" + (button == "m_BtnBuy" ? "m_BtnBuyConfirm" : "m_BtnBuy") + ":::hidden" };
		}

		/// <summary>
		/// The confirm popup's card per category: hiring and the equipment box go on to their process screens, gold and
		/// stamina to the result.
		/// </summary>
		static readonly string[] ShopConfirmScenes = { "22ShopCharacterProcess", "22ShopEquipmentProcess", "", "21ShopNormalResult", "21ShopNormalResult", "" };

		static string[] ShopConfirm(string name)
		{
			return PopupPrefab(name, "UIPanelShopConfirm", "m_shopContents=0,", Back("m_BtnClose"))
				.Concat(Enumerable.Range(0, 6).SelectMany(card => ShopCard(name + "/m_shopContents" + card, "m_BtnBuyConfirm", ShopConfirmScenes[card], ""))).ToArray();
		}

		/// <summary>
		/// The process screens that play a draw while the server answers: the first clip of their animation is the draw; at its
		/// end m_BtnAutoClose opens the result.
		/// </summary>
		static string[] Process(string name, string script, string resultScene)
		{
			return PopupPrefab(name, script, "", Opens("m_BtnAutoClose", resultScene), Back("m_BtnAutoPrevious"));
		}

		/// <summary>
		/// A list in a UICustomScrollView showing five rows at once: the blank row it copies and the cell with the script named.
		/// </summary>
		static string[] ScrollList(string path, string cell, params string[] cellObjects)
		{
			return new[] { path + "::UICustomScrollView,UIDraggablePanel,UIPanel:m_maxCustomCellExtra=5,m_showCustomCell=5", path + "/m_scrollGrid::UIGrid", path + "/m_dragableBlankContent::UICustomDragPanelContents:-m_cell",
				path + "/m_customCell::" + cell }.Concat(cellObjects.Select(line => path + "/m_customCell/" + line)).ToArray();
		}

		static readonly string[][] ShopPrefabs =
		{
			PopupPrefab("PanelShop", "UIPanelShop", "", Back("m_BtnClose"), "m_BtnReflashPurchase::BoxCollider", Opens("GoLatto", "100Latto"))
				.Concat(Enumerable.Range(0, 7).SelectMany(tab => new[] { "PanelShop/m_BtnTabs" + tab + "::UITogglebox,BoxCollider", "PanelShop/Scroll" + tab + "::UIDraggablePanel",
					"PanelShop/Scroll" + tab + "/m_contentGrid" + tab + "::UIGrid" }))
				.Concat(Enumerable.Range(0, 6).SelectMany(card => ShopCard("PanelShop/m_typecontents" + card, "m_BtnBuy", "", ",hidden"))).ToArray(),
			ShopConfirm("PanelShopConfirm"),
			ShopConfirm("PanelShopConfirmFriend"),
			PopupPrefab("PanelShopNormalResult", "UIPanelShopNormalResult", "", Back("m_BtnOK"), "m_strComment::UILabel"),
			PopupPrefab("PanelLatto", "UIPanelLatto", "", Back("m_BtnOK"), "m_strGold::UILabel"),
			TaggedPopupWindow(PopupPrefab("PanelHeart", "UIPanelHeart", "", Back("m_BtnClose"), Opens("m_BtnBuyHeart", "20Shop"))),
			TaggedPopupWindow(PopupPrefab("PanelBuyCash", "UIPanelBuyCash", "", Back("m_btnClose"), "m_BtnGoVideoAds::BoxCollider", "m_BtnGoStore0::BoxCollider", "m_BtnGoStore1::BoxCollider")),
			TaggedPopupWindow(PopupPrefab("PanelBuyGold", "UIPanelBuyGold", "", Back("m_btnClose"), "m_BtnGoVideoAds::BoxCollider", "m_BtnGoStore0::BoxCollider", "m_BtnGoStore1::BoxCollider")),
			Process("PanelShopCharacterProcess", "UIPanelShopCharacterProcess", "21ShopCharacterResult"),
			Process("PanelTutorialCharacterProcess", "UIPanelTutorialCharacterProcess", "21ShopCharacterResult"),
			Process("PanelShopEquipmentProcess", "UIPanelShopEquipmentProcess", ""),
			Process("PanelGachaProcess", "UIPanelGachaProcess", "21ShopCharacterResult"),
			Process("PanelGachaEquipmentProcess", "UIPanelGachaEquipmentProcess", "21ShopEquipmentResult"),
			PopupPrefab("PanelCharacterMixResult", "UIPanelCharacterMixResult", "", "m_objMix:::first", Back("m_objMix/m_BtnMixOK").Replace("::", ":TutorialNext:"), "m_objBuy:::first",
				Back("m_objBuy/m_BtnBuyOK"), Opens("m_objBuy/m_BtnBuyAgain", "22ShopCharacterProcess"), "m_objBuy/m_strSailPrice::UILabel"),
			PopupPrefab("PanelShopEquipmentResult", "UIPanelShopEquipmentResult", "", Back("m_BtnOK"), "m_cinfo::UIPanelEquipContents", Opens("m_cinfo/m_BtnEquip", "100CharacterEquipMsgBox"),
				Opens("m_cinfo/m_BtnSell", "100CharacterEquipMsgBox")),
			PopupPrefab("PanelShopGemResult", "UIPanelShopGemResult", "", Back("m_BtnOK")),
			PopupPrefab("PanelShopPresentResult", "UIPanelShopPresentResult", "", Back("m_BtnOK")),
			PopupPrefab("PanelGacha9", "UIPanelGacha9", "", Back("m_BtnClose"), "m_strCost::UILabel", "m_strCurrentCash::UILabel", "m_objHeadType0::", "m_objHeadType1::",
				"m_objHeadType2::", "m_objHeadType3::", "m_objHeadType4::UIGemSlot")
				.Concat(Enumerable.Range(0, 9).SelectMany(slot => new[] { Opens("PanelGacha9/m_BtnGachaItem" + slot, ""), "PanelGacha9/m_sprGachaItem" + slot + "::UISprite",
					"PanelGacha9/m_arrCharList" + slot + "::UIPanelTeamCharacterListContent", "PanelGacha9/m_arrEquipList" + slot + "::UIEquipSlot", "PanelGacha9/m_arrGemList" + slot + "::UIGemSlot" })).ToArray(),
			PopupPrefab("PanelGachaSelect", "UIPanelGachaSelect", "", Back("m_BtnClose"), Opens("m_BtnGoGacha", "6UserGacha9"), "m_BtnTab0::UITogglebox,BoxCollider",
				"m_BtnTab1::UITogglebox,BoxCollider", "m_BtnTab2::UITogglebox,BoxCollider", "m_objGachaType0::", "m_objGachaType1::", "m_objGachaType2::", "m_objGachaType3::",
				"m_objGachaType4::", "m_objGachaType5::")
				.Concat(ScrollList("PanelGachaSelect/m_scrollView", "UIPanelGachaSelectContent", "m_BtnSelect::BoxCollider", "m_BtnUnSelect::BoxCollider")).ToArray(),
			PopupPrefab("PanelPointShop", "UIPanelPointShop", "", Back("m_BtnClose"), "m_objArenaHead::", "m_objArenaHead/m_strArenaPoint::UILabel",
				"m_objDeathMatchHead::", "m_objDeathMatchHead/m_strDeathMatchPoint::UILabel")
				.Concat(ScrollList("PanelPointShop/m_scrollView", "UIPointShopContents", Opens("m_BtnBuy", "100PointShopConfirm"), "m_strCost::UILabel", "m_strHead::UILabel")).ToArray(),
			TaggedPopupWindow(PopupPrefab("PanelPointShopConfirm", "UIPanelPointShopConfirm", "", Back("m_BtnClose"), Opens("m_BtnBuyFinal", "21ShopNormalResult"), "m_shopContents::UIPointShopContents",
				"m_shopContents/m_BtnBuy::BoxCollider:hidden")),
			PopupPrefab("PanelShopEventConfirm", "UIPanelShopEventConfirm", "", Back("m_BtnClose"), Opens("m_BtnBuy", "21ShopNormalResult"), "m_shopContent::UIShopEventContents:m_tfPos2=0,m_tfPos3=0,m_tfPos4=0",
				"m_shopContent/m_BtnBuy::BoxCollider:hidden", "m_shopContent/m_ObjBonusItem::", "m_shopContent/m_ObjBonusItem/Desc::UILabel", "m_shopContent/m_ObjBonusItem/Icon::UITexture"),
			TaggedPopupWindow(PopupPrefab("PanelAD", "UIPanelAD", "", Back("m_BtnClose"), "m_strNotice::UILabel", "m_ObjShowAd::", "m_ObjShowAd/m_BtnShowAd::BoxCollider", "m_ObjReward:::hidden",
				"m_ObjReward/m_BtnClaim::BoxCollider")),
			new[] { "TestResources/Prefab/Popup/PanelHotDeal", "PanelHotDeal::UIPanelHotDeal", "PanelHotDeal/m_BtnHide::BoxCollider", "PanelHotDeal/m_BtnPurchase::BoxCollider",
				"PanelHotDeal/m_strPrice::UILabel" },
			new[] { "commonData.ab/PanelCrossPromotion.prefab", "PanelCrossPromotion::UIPanelCrossPromotion,UIPanel", "PanelCrossPromotion/m_BtnHide::BoxCollider",
				"PanelCrossPromotion/m_BtnGoLink::BoxCollider", "PanelCrossPromotion/m_tex::UITexture" },
			new[] { "commonData.ab/PanelShopSale.prefab", "PanelShopSale::UIPanelShopSale,UIPanel", "PanelShopSale/m_BtnHide::BoxCollider", "PanelShopSale/m_BtnGoShop::BoxCollider" },
		};

		static readonly object[][] ShopAnimationEvents =
		{
		};
	}
}
