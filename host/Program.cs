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
	/// Typed lines stand in for touches: "click NAME" clicks the named object, "hold X Y" and "release" hold a finger on the screen, "quit" ends.
	/// </summary>
	public static class Program
	{
		public const string FirstScene = "Logo";

		/// <summary>
		/// Each scene's objects as the scenes would hold them, "PATH:TAG:SCRIPTS[:OPTIONS]". PARENT/NAME is a child object: a script
		/// field above it named NAME (or NAME0, NAME1... for an array) holds it. The options are "hidden" (the object starts inactive),
		/// "-FIELD" (a field the scene leaves empty) and "FIELD=VALUE" (a value the scene sets).
		/// </summary>
		public static readonly string[][] Scenes =
		{
			new[] { "Logo", "GameLogo::GameLogo" },
			new[] { "Title", "GameTitle:GameState:GameTitle", "GameTitle/m_panel_title::Animation,UIAnimationEventListener:-m_object_hooking", "GameTitle/m_panel_msgbox::UIPanelMessageBox:hidden",
				"GameTitle/m_BtnTouchToStart:::hidden", "GameTitle/m_BtnFaceBookSignIn:::hidden" },
			new[] { "Loading", "GameLoading::GameLoading" },
			new[] { "Main", "GameMain:GameState:GameMain:-m_panelTutorial", "AnimationPanelScene::", "AnimationPanelScene/1Main::UIPanelAnimScene", "AnimationPanelScene/2MainAct::UIPanelAnimScene",
				"AnimationPanelScene/3MainStage::UIPanelAnimScene", "AnimationPanelScene/4MainTeam::UIPanelAnimScene", "AnimationPanelScene/20ShopEvent::UIPanelAnimScene",
				"UIPanelMain::UIPanelMain,UIPanel,UIPanelAnimPlayer,Animation,BoxCollider", "UIPanelMain/VIP::Animation", "UIPanelMain/VIP/m_VIPRewardNotify::" },
			new[] { "Ingame", "InGameSystem::InGameSystem", "GameRuns:GameState:GameRuns", "InGameUI::InGameUI", "CharacterManager::CharacterManager", "PlayerControl::PlayerControl", "InGameTutorialSystem::InGameTutorialSystem", "CameraShake::CameraShake", "InGameUI/m_InGameBackground::Animation",
				"CharacterManager/arrPlayerSlot0::CharacterSlot:m_IsPlayer=True,m_Index=0", "CharacterManager/arrPlayerSlot1::CharacterSlot:m_IsPlayer=True,m_Index=1",
				"CharacterManager/arrPlayerSlot2::CharacterSlot:m_IsPlayer=True,m_Index=2", "CharacterManager/arrNPCSlot0::CharacterSlot:m_Index=0",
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
			new[] { "TestResources/Prefab/Tutorials/PanelTutorial", "PanelTutorial::UIPanelTutorial,BoxCollider" },
			new[] { "TestResources/Prefab/InGamePopup/Effect", "Effect::CharacterEffectManager" },
			new[] { "TestResources/Prefab/InGamePopup/PanelIngameStage", "PanelIngameStage::InGamePanelStage,Animation,InGameAnimationEvent" },
			new[] { "TestResources/Prefab/InGamePopup/PanelResultFailed", "PanelResultFailed::Animation,UIPanelGameResultFailed" },
			new[] { "stagesData*", "StageBackground::Animation" },
			new[] { "stageIntroData*", "StageIntro::Animation,InGameAnimationEvent:playAutomatically=False" },
			new[] { "Ingame/MsgFinish", "MsgFinish::InGameAnimationControl", "MsgFinish/m_Animation::Animation,InGameAnimationEvent", "MsgFinish/Finish::", "MsgFinish/Finish/SpriteWin::", "MsgFinish/Finish/SpriteLose::" },
			new[] { "Ingame/MsgRound", "MsgRound::Animation,InGameAnimationEvent" },
			new[] { "Ingame/Msg*", "Msg::InGameAnimationControl", "Msg/m_Animation::Animation,InGameAnimationEvent" },
			new[] { "character*", "Character::Animator,MecanimEventEmitterWithData,Character:defaultState=Appearance", "Character/Model::Renderer" },
			new[] { "TestResources/Prefab/Popup/PanelMainTeam", "PanelMainTeam::UIPanelMainTeam,UIPanel,UIPanelAnimPlayer,Animation,BoxCollider", "PanelMainTeam/m_scrollView::UICustomScrollView,UIDraggablePanel,UIPanel",
				"PanelMainTeam/m_scrollView/m_scrollGrid::UIGrid", "PanelMainTeam/m_stageContents::UIPanelMainStageContents:-m_actDifficultColor" }.Concat(Enumerable.Range(0, 8).SelectMany(i => new[] { "PanelMainTeam/m_stageContents/m_objectNPC" + i + "::",
				"PanelMainTeam/m_stageContents/m_objectNPC" + i + "/m_typicalNPC" + i + "::UITexture", "PanelMainTeam/m_stageContents/m_objectNPC" + i + "/m_typicalNPCStance" + i + "::UISprite",
				"PanelMainTeam/m_stageContents/m_objectNPC" + i + "/m_typicalNPCStanceFrame" + i + "::UISprite" })).ToArray(),
			new[] { "TestResources/Prefab/Popup/PanelShopEvent", "PanelShopEvent::UIPanelShopEvent,UIPanel,UIPanelAnimPlayer,Animation", "PanelShopEvent/Scroll::UIDraggablePanel", "PanelShopEvent/Scroll/m_Grid::UIGrid" },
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
			new object[] { "IngameMsgKO", "KOEnd", null },
			new object[] { "KO", "KO", null },
			new object[] { "KO", "KOEnd", null },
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
			Assembly game = Assembly.Load("Game");
			foreach (string[] scene in Scenes)
				EngineHost.RegisterScene(scene[0], Roots(game, scene.Skip(1)));
			foreach (string[] prefab in Prefabs)
				EngineHost.RegisterPrefab(prefab[0], Roots(game, prefab.Skip(1))[0]);
			foreach (object[] animationEvent in AnimationEvents)
				EngineHost.RegisterAnimationEvent((string)animationEvent[0], (string)animationEvent[1], animationEvent[2]);
			EngineHost.LoadFirstScene(FirstScene);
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
			sceneObject.UnsetFields = options.Where(option => option.StartsWith("-")).Select(option => option.Substring(1)).ToArray();
			sceneObject.Values = options.Where(option => option.Contains("=")).ToDictionary(option => option.Split('=')[0], option => option.Split('=')[1]);
			return sceneObject;
		}

		/// <summary>
		/// One typed line: "click NAME" clicks the named active object as a touch would; "hold X Y" holds a finger on the screen
		/// point until "release"; "quit" ends the run.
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
			else if (line == "release")
			{
				EngineHost.Touches.Clear();
			}
			else if (line.StartsWith("click "))
			{
				string name = line.Substring(6).Trim();
				GameObject target = GameObject.Find(name);
				if (target == null)
					Debug.LogWarning("click: no active object named " + name);
				else
					UICamera.Notify(target, "OnClick", null);
			}
		}
	}
}
