using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Does Unity's part for the game: starts the server stand-ins, points the game's server host names at them,
	/// names each scene's root scripts, opens the first scene and runs the frame loop.
	/// Typed lines stand in for touches: "click NAME" clicks the named object, "quit" ends.
	/// </summary>
	public static class Program
	{
		public const string FirstScene = "Logo";

		/// <summary>
		/// Each scene's root objects as the scenes would hold them: name, tag and scripts.
		/// </summary>
		public static readonly string[][] Scenes =
		{
			new[] { "Logo", "GameLogo::GameLogo" },
			new[] { "Title", "GameTitle:GameState:GameTitle" },
			new[] { "Loading", "GameLoading::GameLoading" },
			new[] { "Main", "GameMain:GameState:GameMain", "UIPanelMain::UIPanelMain" },
			new[] { "Ingame", "InGameSystem::InGameSystem", "GameRuns:GameState:GameRuns", "InGameUI::InGameUI", "CharacterManager::CharacterManager", "PlayerControl::PlayerControl" },
			new[] { "CutScene", "GameCutScene::GameCutScene" },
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
				if (!EngineHost.RunFrame())
					break;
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
				EngineHost.RegisterScene(scene[0], scene.Skip(1).Select(root => SceneObject(game, root)).ToArray());
			EngineHost.LoadFirstScene(FirstScene);
		}

		static EngineHost.SceneObject SceneObject(Assembly game, string description)
		{
			string[] parts = description.Split(':');
			Type[] scripts = parts[2].Split(',').Select(name => game.GetType(name, true)).ToArray();
			return new EngineHost.SceneObject(parts[0], parts[1].Length > 0 ? parts[1] : null, scripts);
		}

		/// <summary>
		/// One typed line: "click NAME" clicks the named active object as a touch would; "quit" ends the run.
		/// </summary>
		public static void Command(string line)
		{
			if (line == "quit")
			{
				Application.Quit();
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
