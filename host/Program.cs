using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Does Unity's part for the game: starts the server stand-ins, points the game's server host names at them,
	/// names each scene's root scripts, opens the first scene and runs the frame loop.
	/// Typed lines stand in for touches: "click NAME" clicks the named object, "touch NAME" taps it, "hold X Y" and "release" hold a finger on the screen,
	/// "type TEXT" finishes the on-screen keyboard, "pause" and "resume" send the app to the background and back, "key escape" presses the back key, "screen" prints
	/// what the screen shows, "quit" ends. Each area's scene objects, prefabs and clip events are in a file of their own beside this one.
	/// </summary>
	public static partial class Program
	{
		public const string FirstScene = "Logo";

		/// <summary>
		/// The screens the Main scene holds under AnimationPanelScene besides 1Main: each name UIPanelMain's CreatePanel* and the
		/// screens open. The number a name starts with is its layer (SceneLayers names the others); layer 100 names, processes and
		/// results but CoveringScreens are popups (they show over the screen they came from).
		/// </summary>
		static readonly string[] AnimationScenes =
		{
			"2MainAct", "3MainStage", "4MainTeam", "6VSSearch", "2VS", "3VSRecord", "4VSTeam", "5VSMatch", "3Rank", "5RankTeam", "3RankRecord", "3RankMuhan", "2MainTower",
			"6Stress", "6StressCharacter", "10Option", "6UserProfile", "6Mission", "99Quest", "6UserGacha9", "6GachaSelect", "11Team", "11InventoryMain", "11CharacterEnchant",
			"11CharacterOverEnchant", "11CharacterLevelUp", "11CharacterMix", "11CharacterSkill", "12Awake", "12LegendEquip", "12CharacterEnchantResult",
			"12CharacterLeveulUpResult", "12CharacterMixResult", "12CharacterMixResultFailed", "13CharacterSuperMixProcess", "13GachaProcess", "13GachaEquipmentProcess",
			"15CharacterInfo", "16Dic", "16CharacterStanceResult", "17DicReward", "17MainFriend", "18Friend", "19FriendCharacterInfo", "20Mail", "20Shop", "20ShopEvent",
			"20PointShop", "21ShopCharacterResult", "21ShopGemResult", "21ShopEquipmentResult", "21ShopNormalResult", "21ShopPresenttResult", "22ShopCharacterProcess",
			"22TutorialCharacterProcess", "22ShopEquipmentProcess", "22AwakeProcess", "22InventoryCombineProcess", "50Chat", "51ChatCharacterInfo", "51ChatFriendInfo",
			"100DailyCheck", "100ShopConfirm", "100ShopEventConfirm", "100PointShopConfirm", "100ShopConfirmFriend", "100UserGradeInfo", "100Top50", "100CharacterEquipMsgBox",
			"100UpgradeInfo", "100ClearGradeInfo", "100Latto", "100Heart", "100Quit", "100RankRewardList", "100MsgBoxMuhan", "100EnchantConfirm", "100InventoryPopupItemSell",
			"100InventoryPopupDevide", "100InventoryPopupMaterialSell", "100InventoryPopupResult", "100InventoryPopupCharSell", "100LegendEquipConfirm", "100LegendCharacter",
			"100LegendCharacterConfirm", "100MissionReward", "100DropItemInfo", "100DropSPItemInfo", "100LoginConfirm", "100UnityAds", "100InventorySkillbookSell",
			"100CharSkillUpgradeConfirm", "100SkillBookList", "100FacebookInvite", "100HelpSkill", "100HelpPromotion", "100HelpAwaken", "100BuyCash", "100BuyGold",
			"100NicknameEdit", "100StressText", "100ServerSelect", "100VIPToday", "100VIPRewardInfo",
		};

		/// <summary>
		/// The results that take the screens under them away (the confirm or draw they came from among them): their OK buttons go back
		/// to the screen below, which enters again (the mailbox, when UIPanelMailBox._DonotPacket is set by these results' OK buttons,
		/// skips its reload then; the gacha board reloads its slots and cost). The legend crafting screen and its confirm too: the
		/// confirm, of its layer, takes the screen off the screen stack and away (its list clears as it hides), and the confirm's
		/// close opens it again in the confirm's place, which builds the list afresh. The arena's top 50 and reward list too:
		/// UIPanelRank sets _NotUpdateLoad and _NotUpdateMatch for its EnterPanel on the way back, which clears them.
		/// </summary>
		static readonly string[] CoveringScreens = { "100LegendCharacter", "100LegendCharacterConfirm", "12CharacterMixResult", "21ShopCharacterResult", "21ShopEquipmentResult", "21ShopGemResult", "21ShopNormalResult", "100Top50", "100RankRewardList" };

		/// <summary>
		/// The screens whose layer is not their name's number: the gacha board is above the coupon list it opens from, so that its
		/// back button goes back there (UIPanelGachaSelect.OnEnable rebuilds the list when it shows again); the gacha draws are with
		/// the shop's draws, above the results they open, so that the result takes the draw off the screen stack.
		/// </summary>
		static readonly Dictionary<string, int> SceneLayers = new Dictionary<string, int> { { "6UserGacha9", 7 }, { "13GachaProcess", 22 }, { "13GachaEquipmentProcess", 22 } };

		/// <summary>
		/// The screens UIPanelMain shows its team list with: their intro players are the screen's and the list's.
		/// </summary>
		static readonly string[] TeamListScenes = { "11CharacterOverEnchant", "11CharacterEnchant", "11CharacterLevelUp", "11CharacterMix", "11CharacterSkill", "11Team", "4VSTeam" };

		/// <summary>
		/// UIPanelMain's menu buttons and the screen each opens (their click handlers send onAnimActivityTriggerEvent to the button).
		/// </summary>
		static readonly string[][] MainButtons =
		{
			new[] { "m_BtnStartStory", "2MainAct" }, new[] { "m_BtnTeam", "11Team" }, new[] { "m_BtnEquip", "11InventoryMain" }, new[] { "m_BtnFriend", "18Friend" },
			new[] { "m_BtnShop", "20Shop" }, new[] { "m_BtnMission", "6Mission" }, new[] { "m_BtnQuest", "99Quest" }, new[] { "m_BtnOption", "10Option" },
			new[] { "m_BtnUserGacha9", "6GachaSelect" }, new[] { "m_Btn3vs3", "2VS" }, new[] { "m_BtnArena", "3Rank" }, new[] { "m_BtnDeathMatch", "2MainTower" },
		};

		/// <summary>
		/// A screen's script takes GameMain's message box and loading panel in Awake: its prefab holds none of its own.
		/// </summary>
		const string GameMainPanels = "-m_panel_msgbox,-m_panel_loading";

		/// <summary>
		/// A button whose UIPanelAnimActivity opens the named screen when its click handler sends onAnimActivityTriggerEvent (it wakes
		/// before the screen's script, whose click handler is kept); with no name it only carries the trigger.
		/// </summary>
		static string Opens(string button, string sceneName)
		{
			return button + "::UIPanelAnimActivity,BoxCollider:first,-m_animPanelScene" + (sceneName.Length > 0 ? ",m_animPanelSceneWithName=" + sceneName : "");
		}

		/// <summary>
		/// A screen's back button: its UIPanelAnimActivity goes back to the screen below (m_isPreviousRestore).
		/// </summary>
		static string Back(string button)
		{
			return button + "::UIPanelAnimActivity,BoxCollider:first,-m_animPanelScene,m_isPreviousRestore=True";
		}

		/// <summary>
		/// A popup's close button: its UIPanelAnimActivity takes the popup on top away (m_isDisappearSelf).
		/// </summary>
		static string Closes(string button)
		{
			return button + "::UIPanelAnimActivity,BoxCollider:first,-m_animPanelScene,m_isDisappearSelf=True";
		}

		static int Layer(string sceneName)
		{
			return SceneLayers.ContainsKey(sceneName) ? SceneLayers[sceneName] : int.Parse(new string(sceneName.TakeWhile(char.IsDigit).ToArray()));
		}

		/// <summary>
		/// Each scene's objects as the scenes would hold them, "PATH:TAG:SCRIPTS[:OPTIONS]". PARENT/NAME is a child object: a script
		/// field above it named NAME (or NAME0, NAME1... for an array) holds it. The options are "hidden" (the object starts inactive), "first"
		/// (its scripts wake before its parent's),
		/// "-FIELD" (a field the scene leaves empty) and "FIELD=VALUE" (a value the scene sets; for an array, its length, the slots empty; for an object field, the object so named above or
		/// below, or a prefab; for a string array, its strings separated by spaces; for a clip, the clip's name; "FIELDn.ENTRYFIELD=VALUE" is a
		/// field of the n-th entry of an array of entries).
		/// </summary>
		public static readonly string[][] Scenes =
		{
			new[] { "Logo", "GameLogo::GameLogo" },
			new[] { "Title", "GameTitle:GameState:GameTitle:m_WebViewPrefab=Title/WebViewObject", "GameTitle/m_panel_title::Animation,UIAnimationEventListener:-m_object_hooking", "GameTitle/m_panel_msgbox::UIPanelMessageBox:hidden",
				"GameTitle/m_BtnTouchToStart:::hidden", "GameTitle/m_BtnFaceBookSignIn:::hidden" },
			new[] { "Loading", "GameLoading::GameLoading", "GameLoading/m_panel_msgbox::UIPanelMessageBox:hidden" },
			new[] { "Main", "GameMain:GameState:GameMain:-m_panelTutorial,m_missionRewardScene=100MissionReward,m_panels=" + (AnimationScenes.Length + 2), "GameMain/m_panel_msgbox:PopupWindow:UIPanelMessageBox:hidden", "GameMain/m_panel_loading::UIPanel:hidden",
				"GameMain/m_GoPrevious::UIPanelAnimActivity:hidden,-m_animPanelScene,m_isPreviousRestore=True", "GameMain/m_GoFriend::UIPanelAnimActivity:-m_animPanelScene,m_animPanelSceneWithName=18Friend",
				"GameMain/m_GoShopNormalResult::UIPanelAnimActivity:-m_animPanelScene,m_animPanelSceneWithName=21ShopNormalResult", "AnimationPanelScene::", "AnimationPanelScene/1Main::UIPanelAnimScene" }.Concat(AnimationScenes.Select(name =>
				"AnimationPanelScene/" + name + "::UIPanelAnimScene:m_Layer=" + Layer(name) + ",m_isPopup=" + ((Layer(name) >= 100 || name.Contains("Result") || name.Contains("Process")) && !CoveringScreens.Contains(name)) + ",m_introPanelBehaviour=" + (TeamListScenes.Contains(name) ? 2 : 1))).Concat(new[] {
				"UIPanelMain::UIPanelMain,UIPanel,UIPanelAnimPlayer,Animation,BoxCollider:m_webviewObject=Title/WebViewObject," + LobbyReturnClip, "UIPanelMain/VIP::Animation", "UIPanelMain/VIP/m_VIPRewardNotify::" }).Concat(MainButtons.Select(button =>
				Opens("UIPanelMain/" + button[0], button[1]))).ToArray(),
			new[] { "Ingame", "InGameSystem::InGameSystem", "GameRuns:GameState:GameRuns", "GameRuns/m_panel_msgbox::UIPanelMessageBox:hidden", "InGameUI::InGameUI:-m_BtnChangeCharacter", "CharacterManager::CharacterManager", "PlayerControl::PlayerControl", "InGameTutorialSystem::InGameTutorialSystem", "CameraShake::CameraShake", "InGameUI/m_InGameBackground::Animation",
				"CharacterManager/arrPlayerSlot0::CharacterSlot,Animation:m_IsPlayer=True,m_Index=0", "CharacterManager/arrPlayerSlot1::CharacterSlot,Animation:m_IsPlayer=True,m_Index=1",
				"CharacterManager/arrPlayerSlot2::CharacterSlot,Animation:m_IsPlayer=True,m_Index=2", "CharacterManager/arrNPCSlot0::CharacterSlot,Animation:m_Index=0",
				"InGameUI/m_PanelInGame::InGamePanel,Animation", "InGameUI/m_PanelInGame/m_AniSkillReadyComplete0::Animation,UISprite", "InGameUI/m_PanelInGame/m_AniSkillReadyComplete1::Animation,UISprite",
				"InGameUI/m_PanelInGame/m_AniSkillReadyComplete2::Animation,UISprite", "InGameUI/m_PanelInGame/m_AniSkillReadyComplete3::Animation,UISprite" },
			new[] { "CutScene", "GameCutScene::GameCutScene" },
		};

		/// <summary>
		/// The prefabs the scripts load and then look for a script on: resource path ("PREFIX*": every asset-bundle prefab of the
		/// bundles so named) and its objects, described as the scenes' are.
		/// </summary>
		public static readonly string[][] Prefabs =
		{
			new[] { "TestResources/Prefab/Tutorials/PanelTutorial", "PanelTutorial::UIPanelTutorial,BoxCollider:" + GameMainPanels, "PanelTutorial/m_animActivity::UIPanelAnimActivity:-m_animPanelScene",
				"PanelTutorial/m_backBlack:::hidden" }.Concat(Enumerable.Range(0, 45).Select(step => "PanelTutorial/m_step" + step + ":::hidden")).Concat(new[] {
				"PanelTutorial/m_step0/m_step1TalkLabel::UILabel", "PanelTutorial/m_step0/m_step1TalkTex1::UISprite", "PanelTutorial/m_step0/m_step1TalkTex2::UISprite",
				"PanelTutorial/m_step4/m_step5TalkLabel::UILabel", "PanelTutorial/m_step4/m_step5Next::BoxCollider", "PanelTutorial/m_step7/m_step8Next::BoxCollider",
				"PanelTutorial/m_step14/m_step15Friend:::hidden", "PanelTutorial/m_step14/m_step15Start:::hidden" }).ToArray(),
			new[] { "TestResources/Prefab/InGamePopup/Effect", "Effect::CharacterEffectManager" },
			new[] { "TestResources/Prefab/InGamePopup/PanelIngameStage", "PanelIngameStage::InGamePanelStage,Animation,InGameAnimationEvent" },
			new[] { "TestResources/Prefab/InGamePopup/PanelResultFailed", "PanelResultFailed::Animation,UIPanelGameResultFailed:-m_panelMissionReward," + GameMainPanels },
			new[] { "stagesData*", "StageBackground::Animation" },
			new[] { "stageIntroData*", "StageIntro::Animation,InGameAnimationEvent:playAutomatically=False" },
			new[] { "Ingame/MsgFinish", "MsgFinish::InGameAnimationControl", "MsgFinish/m_Animation::Animation,InGameAnimationEvent", "MsgFinish/Finish::", "MsgFinish/Finish/SpriteWin::", "MsgFinish/Finish/SpriteLose::" },
			new[] { "Ingame/MsgRound", "MsgRound::Animation,InGameAnimationEvent" },
			new[] { "Ingame/Msg*", "Msg::InGameAnimationControl", "Msg/m_Animation::Animation,InGameAnimationEvent" },
			new[] { "character*", "Character::Animator,MecanimEventEmitterWithData,Character:defaultState=Appearance", "Character/Model::Renderer", "Character/Bip001::", "Character/Bip001/Bip001 Spine::" },
			new[] { "TestResources/Prefab/Popup/PanelMainTeam", "PanelMainTeam::UIPanelMainTeam,UIPanel,UIPanelAnimPlayer,Animation,BoxCollider:" + GameMainPanels, "PanelMainTeam/m_BtnStart::BoxCollider", Back("PanelMainTeam/m_BtnClose"),
				"PanelMainTeam/m_scrollView::UICustomScrollView,UIDraggablePanel,UIPanel:m_maxCustomCellExtra=5,m_showCustomCell=5,m_contentsHeight=100,m_dragableBlankContent=CustomDragableContents,m_customCell=Contents00",
				"PanelMainTeam/m_scrollView/m_scrollGrid::UIGrid", "PanelMainTeam/m_scrollView/CustomDragableContents::UICustomDragPanelContents:hidden,-m_cell",
				"PanelMainTeam/m_scrollView/Contents00::UIPanelSupportContents:hidden", "PanelMainTeam/m_scrollView/Contents00/m_BtnSelect::BoxCollider",
				"PanelMainTeam/m_scrollView/Contents00/m_BtnUnSelect::BoxCollider", "PanelMainTeam/m_stageContents::UIPanelMainStageContents:-m_actDifficultColor" }.Concat(Enumerable.Range(0, 8).SelectMany(i => new[] { "PanelMainTeam/m_stageContents/m_objectNPC" + i + "::",
				"PanelMainTeam/m_stageContents/m_objectNPC" + i + "/m_typicalNPC" + i + "::UITexture", "PanelMainTeam/m_stageContents/m_objectNPC" + i + "/m_typicalNPCStance" + i + "::UISprite",
				"PanelMainTeam/m_stageContents/m_objectNPC" + i + "/m_typicalNPCStanceFrame" + i + "::UISprite" })).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelShopEvent", "PanelShopEvent::UIPanelShopEvent,UIPanel,UIPanelAnimPlayer,Animation:-m_panel_msgbox,-m_panel_loading", "PanelShopEvent/Scroll::UIDraggablePanel", "PanelShopEvent/Scroll/m_Grid::UIGrid",
				"PanelShopEvent/m_BtnClose::UIPanelAnimActivity,BoxCollider:first,m_isPreviousRestore=True", "PanelShopEvent/m_ObjContents::UIShopEventContents:m_tfPos2=0,m_tfPos3=0,m_tfPos4=0",
				"PanelShopEvent/m_ObjContents/m_ObjBonusItem::", "PanelShopEvent/m_ObjContents/m_ObjBonusItem/Desc::UILabel", "PanelShopEvent/m_ObjContents/m_ObjBonusItem/Icon::UITexture",
				"PanelShopEvent/m_ObjContents/m_BtnBuy::UIPanelAnimActivity,BoxCollider:first,-m_animPanelScene,m_animPanelSceneWithName=100ShopEventConfirm" },
			new[] { "Ingame/UIRootFore", "UIRootFore::GetUIRootFore", "UIRootFore/PanelLoading::UIPanel:hidden", "UIRootFore/PanelMessageBox::UIPanelMessageBox:hidden",
				"UIRootFore/PanelLoginConfirm::UIPanelLoginConfirm:hidden", "UIRootFore/PanelAD::UIPanelAD:hidden", "UIRootFore/PanelMissionReward::UIPanelMissionReward:hidden",
				"UIRootFore/PanelStageClearMsgBox::UIPanelStageClearMsgBox:hidden" },
		};

		/// <summary>
		/// The events the scenes' animation clips and animator states send when they end: clip or state, function and its argument.
		/// </summary>
		public static readonly object[][] AnimationEvents =
		{
			new object[] { "Title_Intro", "onEventAnimation", 10 },
			new object[] { "Title_Outro", "onEventAnimation", 20 },
			new object[] { "PanelIngameStage", "MSG_STAGE_INTRO", "" },
			new object[] { "StageIntro", "MSG_INTRO", null },
			new object[] { "Appearance", "AppearancePlayer", 0f },
			new object[] { "Appearance", "AppearanceNPC", 0f },
			new object[] { "IngameMsgText", "MSG_SPEECH", null },
			new object[] { "IngameMsgReadyGo", "MSG_READY", null },
			new object[] { "IngameMsgReadyGo", "MSG_GO", null },
			new object[] { "Attack", "Attack", 1 },
			new object[] { "Attack", "Hit", 0 },
			new object[] { "Blow_A", "UpperBlow", null },
			new object[] { "Blow_B", "UpperBlow", null },
			new object[] { "Blow_C", "UpperBlow", null },
			new object[] { "Blow_Bottom_A", "LowerBlow", null },
			new object[] { "Blow_Bottom_B", "LowerBlow", null },
			new object[] { "Blow_Bottom_C", "LowerBlow", null },
			new object[] { "IngameMsgKO", "KOEnd", null },
			new object[] { "KO", "KO", null },
			new object[] { "KO", "KOEnd", null },
			new object[] { "Down", "Down", null },
			new object[] { "Victory", "Victory", null },
			new object[] { "Victory", "VictoryEnd", null },
			new object[] { "IngameFinish", "MSG_FINISH", null },
		};

		static readonly ConcurrentQueue<string> s_lines = new ConcurrentQueue<string>();

		public static int Main(string[] args)
		{
			int maxFrames = int.MaxValue;
			double maxSeconds = double.MaxValue;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--frames")
					maxFrames = int.Parse(args[i + 1]);
				else if (args[i] == "--seconds")
					maxSeconds = double.Parse(args[i + 1], System.Globalization.CultureInfo.InvariantCulture);
			}
			// The game server stand-in keeps its accounts beside the client's PlayerPrefs, as the server the client logs in to keeps them.
			Servers.GameServer.AccountsFile = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game", "server", "accounts.json");
			Start();
			Console.WriteLine("Scene " + EngineHost.LoadedLevelName);
			Thread reader = new Thread(() =>
			{
				string line;
				while ((line = Console.In.ReadLine()) != null)
					s_lines.Enqueue(line.Trim());
			});
			reader.IsBackground = true;
			reader.Start();
			DateTime end = maxSeconds == double.MaxValue ? DateTime.MaxValue : DateTime.UtcNow.AddSeconds(maxSeconds);
			for (int frame = 0; frame < maxFrames && DateTime.UtcNow < end; frame++)
			{
				string line;
				while (s_lines.TryDequeue(out line))
					Command(line);
				string scene = EngineHost.LoadedLevelName;
				if (!EngineHost.RunFrame())
					break;
				if (EngineHost.LoadedLevelName != scene)
					Console.WriteLine("Scene " + EngineHost.LoadedLevelName);
				Thread.Sleep((int)(EngineHost.FrameStep * 1000));
			}
			Servers.StandIns.Stop();
			return 0;
		}

		/// <summary>
		/// Starts the server stand-ins, sets the proxy setting that sends the game's host names to them,
		/// registers the scenes and opens the first one.
		/// </summary>
		public static void Start()
		{
			string proxy = Servers.StandIns.Start();
			Environment.SetEnvironmentVariable("HTTP_PROXY", proxy);
			Environment.SetEnvironmentVariable("http_proxy", proxy);
			Register();
			EngineHost.LoadFirstScene(FirstScene);
		}

		/// <summary>
		/// Registers every area's scenes (an area's objects of a scene follow the objects above), prefabs and clip events.
		/// </summary>
		public static void Register()
		{
			Assembly game = Assembly.Load("Game");
			IEnumerable<string[]> scenes = new[] { Scenes, LobbyScenes, StageScenes, CharacterScenes, InventoryScenes, ShopScenes, SocialScenes, VersusScenes, BattleScenes, ChallengeScenes }.SelectMany(area => area);
			foreach (IGrouping<string, string[]> scene in scenes.GroupBy(scene => scene[0]))
				EngineHost.RegisterScene(scene.Key, Roots(game, scene.SelectMany(part => part.Skip(1))));
			foreach (string[] prefab in new[] { Prefabs, LobbyPrefabs, StagePrefabs, CharacterPrefabs, InventoryPrefabs, ShopPrefabs, SocialPrefabs, VersusPrefabs, BattlePrefabs, ChallengePrefabs }.SelectMany(area => area))
				EngineHost.RegisterPrefab(prefab[0], Roots(game, prefab.Skip(1))[0]);
			foreach (object[] animationEvent in new[] { AnimationEvents, LobbyAnimationEvents, StageAnimationEvents, CharacterAnimationEvents, InventoryAnimationEvents, ShopAnimationEvents, SocialAnimationEvents, VersusAnimationEvents, BattleAnimationEvents, ChallengeAnimationEvents }.SelectMany(area => area))
				EngineHost.RegisterAnimationEvent((string)animationEvent[0], (string)animationEvent[1], animationEvent[2]);
		}

		static EngineHost.SceneObject[] Roots(Assembly game, IEnumerable<string> descriptions)
		{
			List<EngineHost.SceneObject> roots = new List<EngineHost.SceneObject>();
			foreach (string description in descriptions)
			{
				string[] path = description.Split(':')[0].Split('/');
				EngineHost.SceneObject sceneObject = SceneObject(game, path[path.Length - 1], description);
				if (path.Length == 1)
				{
					roots.Add(sceneObject);
					continue;
				}
				EngineHost.SceneObject parent = roots.First(root => root.Name == path[0]);
				for (int level = 1; level < path.Length - 1; level++)
					parent = parent.Children.First(child => child.Name == path[level]);
				parent.Children = parent.Children.Append(sceneObject).ToArray();
			}
			return roots.ToArray();
		}

		static Type Script(Assembly game, string name)
		{
			return game.GetType(name) ?? typeof(UICamera).Assembly.GetType(name) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + name, true);
		}

		static EngineHost.SceneObject SceneObject(Assembly game, string name, string description)
		{
			string[] parts = description.Split(':');
			Type[] scripts = parts[2].Split(',', StringSplitOptions.RemoveEmptyEntries).Select(script => Script(game, script)).ToArray();
			string[] options = parts.Length > 3 ? parts[3].Split(',') : new string[0];
			EngineHost.SceneObject sceneObject = new EngineHost.SceneObject(name, parts[1].Length > 0 ? parts[1] : null, scripts);
			sceneObject.Active = !options.Contains("hidden");
			sceneObject.WakesFirst = options.Contains("first");
			sceneObject.UnsetFields = options.Where(option => option.StartsWith("-")).Select(option => option.Substring(1)).ToArray();
			sceneObject.Values = options.Where(option => option.Contains("=")).ToDictionary(option => option.Split('=')[0], option => option.Split('=')[1]);
			return sceneObject;
		}

		/// <summary>
		/// One typed line: "click NAME" clicks the named active object as a touch would (not one whose collider is switched off); "touch NAME" taps it for the scripts that
		/// read the finger itself (Input) rather than clicks; "hold X Y" holds a finger on the screen
		/// point until "release"; "type TEXT" finishes the open on-screen keyboard with TEXT; "pause" and "resume" send the app to
		/// the background and back; "key escape" presses the back key; "screen" prints the loaded scene's active objects by path, each label with its text; "quit" ends the run.
		/// </summary>
		public static void Command(string line)
		{
			if (line == "quit")
			{
				Application.Quit();
			}
			else if (line.StartsWith("hold "))
			{
				string[] point = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				EngineHost.Touches.Clear();
				EngineHost.Touches.Add(new Touch { position = new Vector2(float.Parse(point[1]), float.Parse(point[2])), phase = TouchPhase.Stationary });
			}
			else if (line.StartsWith("type "))
			{
				if (EngineHost.Keyboard == null || !EngineHost.Keyboard.active)
					Debug.LogWarning("type: no keyboard is open");
				else
					EngineHost.FinishKeyboard(line.Substring(5));
			}
			else if (line == "pause" || line == "resume")
			{
				EngineHost.SetPaused(line == "pause");
			}
			else if (line == "key escape")
			{
				EngineHost.KeysDown.Add(KeyCode.Escape);
				EngineHost.KeysUp.Add(KeyCode.Escape);
			}
			else if (line == "screen")
			{
				Console.Write(Screen());
			}
			else if (line == "release")
			{
				EngineHost.Lift();
			}
			else if (line.StartsWith("touch "))
			{
				GameObject target = Reached("touch", line.Substring(6).Trim());
				if (target != null)
					EngineHost.Tap(target);
			}
			else if (line.StartsWith("click "))
			{
				GameObject target = Reached("click", line.Substring(6).Trim());
				if (target != null)
					UICamera.Notify(target, "OnClick", null);
			}
		}

		/// <summary>
		/// The named active object if a touch reaches it: not when its collider is switched off (Define.SetButtonEnable), which
		/// NGUI's raycast skips; otherwise warns and gives null.
		/// </summary>
		static GameObject Reached(string command, string name)
		{
			GameObject target = GameObject.Find(name);
			if (target == null)
				Debug.LogWarning(command + ": no active object named " + name);
			else if (target.GetComponent<Collider>() != null && !target.GetComponent<Collider>().enabled)
				Debug.LogWarning(command + ": " + name + " is switched off (its collider is disabled)");
			else
				return target;
			return null;
		}

		/// <summary>
		/// What the renderer would show: the loaded scene's active labels with their text and the active objects a touch reaches
		/// (a collider switched on, or a click listener and no collider), one a line by path.
		/// </summary>
		public static string Screen()
		{
			System.Text.StringBuilder shown = new System.Text.StringBuilder("Screen " + EngineHost.LoadedLevelName + "\n");
			foreach (Transform transform in UnityEngine.Object.FindObjectsOfType<Transform>())
			{
				UILabel label = transform.GetComponent<UILabel>();
				SysFontText text = transform.GetComponent<SysFontText>();
				UISysFontLabel sysFontLabel = transform.GetComponent<UISysFontLabel>();
				string written = label != null && label.enabled ? label.text : text != null && text.enabled ? text.Text : sysFontLabel != null && sysFontLabel.enabled ? sysFontLabel.Text : null;
				Collider collider = transform.GetComponent<Collider>();
				bool touched = collider != null ? collider.enabled : transform.GetComponent<UIEventListener>() != null;
				if (string.IsNullOrEmpty(written) && !touched)
					continue;
				string path = transform.name;
				for (Transform parent = transform.parent; parent != null; parent = parent.parent)
					path = parent.name + "/" + path;
				shown.Append("  " + path + (string.IsNullOrEmpty(written) ? "" : " \"" + written.Replace("\n", "\\n") + "\"") + "\n");
			}
			return shown.ToString();
		}
	}
}
