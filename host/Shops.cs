using System.Linq;

namespace Host
{
	/// <summary>
	/// The scene objects, prefabs and clip events of the shops, gacha, purchases and ads, described as in Program.
	/// </summary>
	public static partial class Program
	{
		static readonly string[][] ShopScenes =
		{
		};

		/// <summary>
		/// A popup panel's options: it takes GameMain's message box and loading panel in Awake.
		/// </summary>
		const string Popup = "-m_panel_msgbox,-m_panel_loading";

		/// <summary>
		/// A card of the shop's tabs and of its confirm popup: UIShopContents with its buy button (m_BtnBuy) or confirm button
		/// (m_BtnBuyConfirm, opening the screen the purchase goes on to); the other button is there, hidden.
		/// </summary>
		static string[] ShopCard(string path, string button, string options)
		{
			return new[] { path + "::UIShopContents:-m_freeGacha,m_freeGacha=0" + options, path + "/" + button + "::UIPanelAnimActivity,BoxCollider:first,-m_animPanelScene",
				path + "/" + (button == "m_BtnBuy" ? "m_BtnBuyConfirm" : "m_BtnBuy") + ":::hidden" };
		}

		/// <summary>
		/// The main shop's seven tabs, their grids in scroll views and the six card templates (categories 1 to 6).
		/// </summary>
		static readonly string[] PanelShop = new[] { "PanelShop::UIPanelShop,UIPanel,UIPanelAnimPlayer,Animation:" + Popup,
			"PanelShop/m_BtnClose::UIPanelAnimActivity,BoxCollider:first,m_isPreviousRestore=True", "PanelShop/m_BtnReflashPurchase::BoxCollider" }
			.Concat(Enumerable.Range(0, 7).SelectMany(tab => new[] { "PanelShop/m_BtnTabs" + tab + "::UITogglebox,BoxCollider", "PanelShop/Scroll" + tab + "::UIDraggablePanel",
				"PanelShop/Scroll" + tab + "/m_contentGrid" + tab + "::UIGrid" }))
			.Concat(Enumerable.Range(0, 6).SelectMany(card => ShopCard("PanelShop/m_typecontents" + card, "m_BtnBuy", ",hidden"))).ToArray();

		/// <summary>
		/// The confirm popup's card per category: hiring and the equipment box go on to their process screens, gold and
		/// stamina to the result.
		/// </summary>
		static readonly string[] ShopConfirmScenes = { "22ShopCharacterProcess", "22ShopEquipmentProcess", "", "21ShopNormalResult", "21ShopNormalResult", "" };

		static string[] ShopConfirm(string name)
		{
			return new[] { name + "::UIPanelShopConfirm,UIPanel,UIPanelAnimPlayer,Animation:m_shopContents=0," + Popup, name + "/m_BtnClose::UIPanelAnimActivity,BoxCollider:first,m_isPreviousRestore=True" }
				.Concat(Enumerable.Range(0, 6).SelectMany(card => ShopCard(name + "/m_shopContents" + card, "m_BtnBuyConfirm", "")
				.Select(line => line.EndsWith("-m_animPanelScene") ? line + ",m_animPanelSceneWithName=" + ShopConfirmScenes[card] : line))).ToArray();
		}

		static readonly string[][] ShopPrefabs =
		{
			new[] { "TestResources/Prefab/Popup/PanelShop" }.Concat(PanelShop).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelShopConfirm" }.Concat(ShopConfirm("PanelShopConfirm")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelShopConfirmFriend" }.Concat(ShopConfirm("PanelShopConfirmFriend")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelShopNormalResult", "PanelShopNormalResult::UIPanelShopNormalResult,UIPanel,UIPanelAnimPlayer,Animation:" + Popup,
				"PanelShopNormalResult/m_BtnOK::UIPanelAnimActivity,BoxCollider:first,m_isPreviousRestore=True", "PanelShopNormalResult/m_strComment::UILabel" },
		};

		static readonly object[][] ShopAnimationEvents =
		{
		};
	}
}
