using System.Linq;

namespace Host
{
	/// <summary>
	/// The scene objects, prefabs and clip events of the lobby: lobby entry and its popups, moving between screens, the lobby tutorial, options, profile, server select, nickname, daily check, VIP, the title's notice pages, described as in Program.
	/// </summary>
	public static partial class Program
	{
		static readonly string[][] LobbyScenes =
		{
			new[] { "Main", "GameMain/m_panelTop::UIPanelMainTop", "GameMain/m_panelTop/NickName::", "GameMain/m_panelTop/NickName/m_strNickName::SysFontText", Opens("GameMain/m_panelTop/m_BtnUserLv", "6UserProfile"), Opens("UIPanelMain/m_BtnVIP", "100VIPToday"),
				"UIPanelMain/m_BtnQuest/m_strQuestTitle::UILabel", "UIPanelMain/m_BtnQuest/m_ObjCompleteQuest::", "UIPanelMain/m_notifyMission::",
				"UIPanelMain/m_notifyMission/m_strNotifyMission::UILabel" },
		};

		static readonly string[][] LobbyPrefabs =
		{
			new[] { "Title/WebViewObject", "WebViewObject::WebViewObject,BoxCollider" },
			new[] { "TestResources/Prefab/Popup/PanelUserProfile", ScreenPrefab("PanelUserProfile", "UIPanelUserProfile"), Back("PanelUserProfile/m_BtnClose"),
				Opens("PanelUserProfile/m_BtnOption", "10Option"), Opens("PanelUserProfile/m_BtnNextGrade", "100UserGradeInfo"), Opens("PanelUserProfile/m_BtnShowDailyCheck", "100DailyCheck"),
				Opens("PanelUserProfile/m_BtnSwitchServer", "100ServerSelect"), Opens("PanelUserProfile/m_BtnNicknameEdit", "100NicknameEdit"), "PanelUserProfile/m_BtnFacebook::BoxCollider",
				"PanelUserProfile/m_BtnCopyUID::BoxCollider" },
			new[] { "TestResources/Prefab/Popup/PanelOption", ScreenPrefab("PanelOption", "UIPanelOption"), Back("PanelOption/m_BtnClose") }.Concat(
				new[] { "ShowMyPhoto", "BGMPlay", "StayOnDisplay", "SoundEffect", "FullStamina", "PushNotifyFreeGift", "PushNotifyForArenaPvP", "FrameRate" }.SelectMany(setting =>
				new[] { "PanelOption/" + setting + "::" }.Concat(Enumerable.Range(0, setting == "FrameRate" ? 3 : 2).Select(index =>
				"PanelOption/" + setting + "/m_Btn" + setting + index + "::UICheckbox,BoxCollider:startsChecked=False,radioButtonRoot=" + setting)))).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelUserGradeInfo", ScreenPrefab("PanelUserGradeInfo", "UIPanelUserGradeInfo"), Closes("PanelUserGradeInfo/m_BtnClose") }.Concat(
				Enumerable.Range(0, 20).Select(index => "PanelUserGradeInfo/m_position" + index + "::")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelDailyCheck", ScreenPrefab("PanelDailyCheck", "UIPanelDailyCheck", PopupWindow), "PanelDailyCheck/m_btnClose::BoxCollider",
				"PanelDailyCheck/m_calanderContent::UIDailyAttendanceContent:hidden", "PanelDailyCheck/m_calanderContent/m_strDayIndication::UILabel", "PanelDailyCheck/m_calanderContent/m_strRewardValue::UILabel",
				"PanelDailyCheck/m_calanderContent/m_objStamp::Animation,UISprite" }.Concat(Enumerable.Range(0, 28).Select(index => "PanelDailyCheck/m_calanderPosition" + index + "::")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelServer", ScreenPrefab("PanelServer", "UIPanelServerSelect", PopupWindow), Closes("PanelServer/m_BtnClose"), "PanelServer/m_BtnSwitchServer::BoxCollider",
				"PanelServer/m_scrollView::UICustomScrollView,UIDraggablePanel,UIPanel:m_maxCustomCellExtra=4,m_showCustomCell=4,m_contentsHeight=100", "PanelServer/m_scrollView/m_scrollGrid::UIGrid",
				"PanelServer/m_scrollView/m_dragableBlankContent::UICustomDragPanelContents:hidden,-m_cell", "PanelServer/m_scrollView/m_customCell::UIServerInfoContent:hidden",
				"PanelServer/m_scrollView/m_customCell/m_objCkeckBox::BoxCollider" },
			new[] { "TestResources/Prefab/Popup/PanelVipToday", ScreenPrefab("PanelVipToday", "UIPanelVIPToday", PopupWindow), Closes("PanelVipToday/m_BtnClose"), "PanelVipToday/m_BtnGetReward::BoxCollider" },
			new[] { "TestResources/Prefab/Popup/PanelNick", ScreenPrefab("PanelNick", "UIPanelNick", PopupWindow), Closes("PanelNick/m_BtnClose"), "PanelNick/m_BtnOK::BoxCollider",
				"PanelNick/m_BtnNickEditbox::BoxCollider", "PanelNick/m_strNickName::SysFontText" },
			new[] { "TestResources/Prefab/Popup/PanelTutorScout", "PanelTutorScout::UIPanelTutorScout,UIPanel", "PanelTutorScout/m_BtnClose::BoxCollider", "PanelTutorScout/m_tex::UITexture" },
			new[] { "TestResources/Prefab/Popup/PanelQuit", ScreenPrefab("PanelQuit", "UIPanelQuit", PopupWindow), Closes("PanelQuit/m_BtnCancel"), "PanelQuit/m_BtnOK::BoxCollider" },
		};

		/// <summary>
		/// The lobby's clip for its return from the event shop: UIPanelMain's UIPanelAnimPlayer plays the clip its m_introAnim names for
		/// the screen the lobby comes back from (the first entry, from none, plays the default clip). Of the entry queue's screens only
		/// the event shop comes back to the lobby without moving the queue on itself. The clip's name stands for the scene's clip.
		/// </summary>
		const string LobbyReturnClip = "m_introAnim0.m_panelScene=20ShopEvent,m_introAnim0.m_animClip=Main_Return";

		/// <summary>
		/// The lobby's return clip moves the entry queue on (UIPanelMain.onEventAnimation): the event shop doesn't itself.
		/// </summary>
		static readonly object[][] LobbyAnimationEvents =
		{
			new object[] { "Main_Return", "onEventAnimation", 820 },
		};

		/// <summary>
		/// The tag of a popup that takes the back key itself: while one is shown, GameMain leaves the key to it.
		/// </summary>
		const string PopupWindow = "PopupWindow";

		/// <summary>
		/// A prefab as an area's helper describes it, its root tagged PopupWindow: its script reads the back key itself.
		/// </summary>
		static string[] TaggedPopupWindow(string[] prefab)
		{
			int tag = prefab[1].IndexOf(':') + 1;
			return new[] { prefab[0], prefab[1].Substring(0, tag) + PopupWindow + prefab[1].Substring(tag) }.Concat(prefab.Skip(2)).ToArray();
		}

		/// <summary>
		/// A screen prefab's root: its script with the panel and its animation player, and its tag if any. The prefab holds no message
		/// box or loading panel of its own (the scripts take GameMain's).
		/// </summary>
		static string ScreenPrefab(string name, string script, string tag = "")
		{
			return name + ":" + tag + ":" + script + ",UIPanel,UIPanelAnimPlayer,Animation:" + GameMainPanels;
		}
	}
}
