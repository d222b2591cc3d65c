using System;
using System.Linq;

namespace Host
{
	/// <summary>
	/// The scene objects, prefabs and clip events of mail, missions, friends, boasting and chat, described as in Program.
	/// </summary>
	public static partial class Program
	{
		/// <summary>
		/// The buttons of a friend row (UIFriendContents) in each of the friend screen's lists: friends, requests waiting, recommended
		/// players and the search result; the rows' other buttons are there but hidden. The recommended list and the search result sit
		/// under the waiting tab's object: UIPanelFriend.asyncClickFriendTabs shows the recommended list with that tab and never hides
		/// it, and InitSearchedList turns that tab off and on before it shows the result.
		/// </summary>
		static readonly string[][] FriendButtons =
		{
			new string[0], new[] { "m_BtnSendStamina", "m_BtnVisit::UIPanelAnimActivity,BoxCollider:first,-m_animPanelScene,m_animPanelSceneWithName=17MainFriend", "m_BtnDelete" }, new[] { "m_BtnFriendAccept", "m_BtnDeleteAcceptFriend" }, new[] { "m_BtnFriendRequest" }, new[] { "m_BtnFriendRequest" },
		};

		static readonly string[] FriendRowButtons = { "m_BtnSendStamina", "m_BtnSendStaminaSleepFriend", "m_BtnVisit", "m_BtnFriendAccept", "m_BtnFriendRequest", "m_BtnDelete", "m_BtnDeleteAcceptFriend", "m_BtnFriendInvite", "m_BtnSelect" };

		/// <summary>
		/// The sleeping friend's send states and wait, parts of the sleeping friend's send button (UIFriendContents shows that button only for a
		/// friend away 7 days or more, and the states with it).
		/// </summary>
		static readonly string[] SleepingFriendSend = { "m_BtnSendStaminaSleepFriendActive::", "m_BtnSendStaminaSleepFriendRemainTimeCount::", "m_BtnSendStaminaSleepFriendRemainTimeCount/m_strReaminTimeStaminaSendSleepFriend::UILabel" };

		/// <summary>
		/// A hidden object of the rows of the lists but the friend list, which holds their send buttons: the row's Awake takes both, and
		/// UIFriendContents.initialize shows m_BtnSendStamina for any row with a player (or the sleeping friend's for one away 7 days),
		/// which keeps it out of sight and out of reach under this object.
		/// </summary>
		const string NoSendButtons = "m_objNoSendButtons";

		/// <summary>
		/// The fields every screen (UIPopupPanel) takes from GameMain when it wakes, so its prefab leaves them empty.
		/// </summary>
		const string PopupFields = "-m_panel_msgbox,-m_panel_loading";

		/// <summary>
		/// The reward slots of the mission-complete popup (UIPanelMissionReward.m_objRewards, by the mission's payment type) and the label
		/// each shows its amount or name on.
		/// </summary>
		static readonly string[] MissionRewardLabels = { "m_labelCashReward", "m_labelStamina", "m_labelGold", "m_labelCharName", "m_labelItemName", "m_labelSocialPoint", "m_labelItemCouponName" };

		static readonly string[][] SocialScenes =
		{
			new[] { "Main", "GameMain/m_panelTop/m_BtnMail::UIPanelAnimActivity,BoxCollider:first,-m_animPanelScene,m_animPanelSceneWithName=20Mail",
				"GameMain/m_panelTop/m_BtnTalk::UIPanelAnimActivity,BoxCollider:first,-m_animPanelScene,m_animPanelSceneWithName=50Chat", "UIPanelMain/m_BtnWebEventNotic::BoxCollider" },
		};

		static readonly string[][] SocialPrefabs =
		{
			new[] { "TestResources/Prefab/Popup/PanelMail", "PanelMail::UIPanelMailBox,UIPanel,UIPanelAnimPlayer,Animation:" + PopupFields, "PanelMail/m_BtnGetAll::BoxCollider", Back("PanelMail/m_BtnClose") }
				.Concat(ScrollListWithRowButtons("PanelMail/m_scrollView", "UIMailContents", "m_BtnGet")).Concat(Enumerable.Range(0, 7).SelectMany(i => new[] { "PanelMail/m_BtnTab" + i + "::UITogglebox,BoxCollider",
				"PanelMail/m_LabelMailCount" + i + "::UILabel", "PanelMail/m_MailCountNoti" + i + "::" })).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelMission", "PanelMission::UIPanelMission,UIPanel,UIPanelAnimPlayer,Animation:-m_maingame,-m_panel_missionReward," + PopupFields, "PanelMission/m_contents::UIMissionContents:hidden", Back("PanelMission/m_BtnClose") }
				.Concat(Enumerable.Range(0, 4).SelectMany(i => new[] { "PanelMission/m_BtnTabs" + i + "::BoxCollider", "PanelMission/m_objCompleteNoti" + i + "::",
				"PanelMission/m_objCompleteNoti" + i + "/m_labelCompleteNoti" + i + "::UILabel" })).Concat(ScrollListWithRowButtons("PanelMission/m_scrollView", "UIMissionContents", "m_BtnGet"))
				.Concat(new[] { "PanelMission/m_contents/m_objRewardPartickle::ParticleSystem:hidden", "PanelMission/m_scrollView/m_customCell/m_objRewardPartickle::ParticleSystem:hidden" }).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelMissionReward", "PanelMissionReward:PopupWindow:UIPanelMissionReward,UIPanel,UIPanelAnimPlayer,Animation:" + PopupFields, "PanelMissionReward/m_BtnGetReward::BoxCollider",
				"PanelMissionReward/m_strMissionTitle::UILabel", "PanelMissionReward/m_strMissinDesc::UILabel", "PanelMissionReward/m_objRewardParticle::ParticleSystem:hidden",
				"PanelMissionReward/m_btnFacebook::BoxCollider", "PanelMissionReward/m_btnFacebook/m_strFacebookPostReward::UILabel", "PanelMissionReward/m_btnTwitter::BoxCollider",
				"PanelMissionReward/m_btnTwitter/m_strTwitterPostReward::UILabel" }.Concat(MissionRewardLabels.SelectMany((label, i) => new[] { "PanelMissionReward/m_objRewards" + i + "::",
				"PanelMissionReward/m_objRewards" + i + "/" + label + "::UILabel" })).Concat(Enumerable.Range(0, 4).Select(i => "PanelMissionReward/m_objMissionType" + i + "::")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelChat", "PanelChat::UIPanelChat,UIPanel,UIPanelAnimPlayer,Animation:" + PopupFields, "PanelChat/m_BtnInputText::BoxCollider", "PanelChat/m_contentsGrid::UIGrid", Back("PanelChat/m_BtnClose") }
				.Concat(new[] { "m_contents_message", "m_contents_objectGet", "m_contents_Me", "m_contents_Notice" }.SelectMany(line => new[] { "PanelChat/m_contentsGrid/" + line + "::UIChatContents",
				"PanelChat/m_contentsGrid/" + line + "/m_strUser::UILabel", "PanelChat/m_contentsGrid/" + line + "/m_strMessage::UILabel", Opens("PanelChat/m_contentsGrid/" + line + "/m_BtnUser", "51ChatFriendInfo") })).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelChatFriendInfo", "PanelChatFriendInfo::UIPanelChatFriendInfo,UIPanel,UIPanelAnimPlayer,Animation:" + PopupFields, Back("PanelChatFriendInfo/m_btnClose"),
				"PanelChatFriendInfo/m_btnVisit::BoxCollider", "PanelChatFriendInfo/m_btnInvite::BoxCollider", "PanelChatFriendInfo/m_panelCharInfo::UIPanelTeamCharacterListContent" },
			new[] { "TestResources/Prefab/Popup/PanelMainFriend", "PanelMainFriend::UIPanelMainFriend,UIPanel,UIPanelAnimPlayer,Animation:" + PopupFields, "PanelMainFriend/m_strName::SysFontText", Back("PanelMainFriend/m_BtnClose"),
				"PanelMainFriend/m_BtnShowCharacters::UIPanelAnimActivity,BoxCollider:first,-m_animPanelScene,m_animPanelSceneWithName=19FriendCharacterInfo" },
			new[] { "TestResources/Prefab/Popup/PanelFriendCharacterInfo", "PanelFriendCharacterInfo::UIPanelFriendCharacterInfo,UIPanel,UIPanelAnimPlayer,Animation:" + PopupFields, "PanelFriendCharacterInfo/m_strMemberCount::UILabel", Back("PanelFriendCharacterInfo/m_BtnClose") }
				.Concat(Enumerable.Range(0, 6).SelectMany(i => new[] { "PanelFriendCharacterInfo/m_equipSlot" + i + "::UIEquipSlot", "PanelFriendCharacterInfo/m_equipSlotEmpty" + i + "::" })).Concat(ScrollListWithRowButtons("PanelFriendCharacterInfo/m_scrollView", "UIPanelTeamCharacterListContent")).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelFriend", "PanelFriend::UIPanelFriend,UIPanel,UIPanelAnimPlayer,Animation:" + PopupFields, "PanelFriend/m_objInputBox::BoxCollider", "PanelFriend/m_BtnSocialPoint::BoxCollider",
				"PanelFriend/m_strInputText::UISysFontLabel", "PanelFriend/m_strSocialPoint::UILabel", Back("PanelFriend/m_BtnClose") }.Concat(Enumerable.Range(0, 3).SelectMany(i => new[] { "PanelFriend/m_BtnTabs" + i + "::UICheckbox,BoxCollider",
				"PanelFriend/m_tabObjects" + i + "::" })).Concat(Enumerable.Range(0, 5).SelectMany(i => ScrollListWithRowButtons("PanelFriend/" + (i < 3 ? "" : "m_tabObjects2/") + "m_scrollView" + i, "UIFriendContents", FriendButtons[i])))
				.Concat(new[] { "PanelFriend/m_tabObjects0/m_strInviteFriendCount::UILabel", "PanelFriend/m_tabObjects0/m_ObjFbLogin::", "PanelFriend/m_tabObjects0/m_ObjFbLogin/m_BtnFbLogin::BoxCollider",
				"PanelFriend/m_tabObjects0/m_ObjFbInvite::", "PanelFriend/m_tabObjects0/m_ObjFbInvite/m_BtnFbInvite::BoxCollider", "PanelFriend/m_tabObjects1/m_strGameFriendCount::UILabel",
				"PanelFriend/m_tabObjects2/m_strGameWaitFriendCount::UILabel", "PanelFriend/m_objWaitingNotify::", "PanelFriend/m_objWaitingNotify/m_strWaitingFriendCnt::UILabel" }).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelFBInvite", "PanelFBInvite::UIPanelFBInvite,UIPanel,UIPanelAnimPlayer,Animation:" + PopupFields, Closes("PanelFBInvite/m_BtnClose"), "PanelFBInvite/m_BtnLinkFriend::BoxCollider",
				"PanelFBInvite/m_tex::UITexture", "PanelFBInvite/m_objIOS::", "PanelFBInvite/m_objAndroid::" },
			new[] { "TestResources/Prefab/Popup/PanelQuest", "PanelQuest:PopupWindow:UIPanelQuest,UIPanel,UIPanelAnimPlayer,Animation:-m_animActivity,m_strQuestTip=0," + GameMainPanels, Back("PanelQuest/m_BtnClose"),
				Back("PanelQuest/m_BtnBGClose"), "PanelQuest/m_BtnClaim::BoxCollider", "PanelQuest/m_strTitle::UILabel" }
				.Concat(Enumerable.Range(0, 3).SelectMany(i => new[] { "PanelQuest/m_objQuestTip" + i + "::", "PanelQuest/m_objQuestTip" + i + "/m_strQuestTip" + i + "::UILabel" })).ToArray(),
		};

		static readonly object[][] SocialAnimationEvents =
		{
		};

		/// <summary>
		/// A screen's scroll list as its prefab holds it: the scroll view with its grid, the blank row and the row cell (its script and
		/// buttons) that UICustomScrollView copies for each row.
		/// </summary>
		static string[] ScrollListWithRowButtons(string scrollView, string cell, params string[] buttons)
		{
			string[] hidden = cell == "UIFriendContents" ? FriendRowButtons.Except(buttons.Select(button => button.Split(':')[0])).ToArray() : new string[0];
			bool noSend = hidden.Contains("m_BtnSendStamina");
			Func<string, string> parent = button => scrollView + "/m_customCell/" + (noSend && button.StartsWith("m_BtnSendStamina") ? NoSendButtons + "/" : "");
			return new[] { scrollView + "::UICustomScrollView,UIDraggablePanel,UIPanel:m_maxCustomCellExtra=5,m_showCustomCell=5,m_contentsHeight=100", scrollView + "/m_scrollGrid::UIGrid",
				scrollView + "/m_dragableBlankContent::UICustomDragPanelContents:hidden,-m_cell", scrollView + "/m_customCell::" + cell + ":hidden" }
				.Concat(noSend ? new[] { scrollView + "/m_customCell/" + NoSendButtons + ":::hidden" } : new string[0])
				.Concat(buttons.Select(button => scrollView + "/m_customCell/" + (button.Contains(':') ? button : button + "::BoxCollider"))).Concat(hidden.Select(button => parent(button) + button + "::BoxCollider:hidden"))
				.Concat(hidden.Contains("m_BtnSendStaminaSleepFriend") ? SleepingFriendSend.Select(part => parent("m_BtnSendStaminaSleepFriend") + "m_BtnSendStaminaSleepFriend/" + part) : new string[0]).ToArray();
		}
	}
}
