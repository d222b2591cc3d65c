using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using MuhanDefine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// A new guest logged in as the game does it, as in a fresh process (no store, Twitter or purchase listeners
	/// and no panel table left from an earlier test): GameTitle's own RequestRegistration, RegistrationUserCallBack
	/// and LoginCallback against the game server stand-in through WebClient; then the Main scene with GameMain,
	/// UIPanelMain and the screens a test opens.
	/// </summary>
	public static class Session
	{
		static readonly string DataPath = Path.Combine(Path.GetTempPath(), "GameTestsSession-" + Path.GetRandomFileName());

		/// <summary>
		/// With a uid the account the stand-in already holds logs in again, through CheckUserType and
		/// GameTitle's CheckUserTypeCallback as the title's GameLogin state sends it.
		/// </summary>
		public static void LogIn(string uid = null)
		{
			EngineHost.Reset();
			bool firstTime = !Directory.Exists(DataPath);
			EngineHost.PersistentDataPath = DataPath;
			PlayerPrefs.DeleteAll();
			Define.Instance.initialize();
			if (firstTime)
			{
				foreach (string xml in Directory.GetFiles(Path.Combine(EngineHost.DataRoot, "tables"), "Muhan_BT_*.xml"))
					BraveRix.Galnevex_Xts.EncryptFile(xml, Path.Combine(Define.dataPath, Path.GetFileNameWithoutExtension(xml) + ".xts"));
			}
			IEnumerator loading = StaticData.Instance.read_allData();
			while (loading.MoveNext())
			{
			}
			HttpClient.DefaultProxy = new WebProxy(Servers.StandIns.Start());
			Define.GameServerURL = SytaLin.MuhanServerURL.Muhan_Dev;
			WebClient.ReassignInstance();
			WebClient.Instance.SetUrl(Define.GameServerURL + "/HandlingMsg.aspx");
			iLogin.Inst.uid = uid ?? "Guest-" + Guid.NewGuid().ToString("N");
			iLogin.Inst.ArrChars.Clear();
			// The title's friend and collection callbacks add to these lists without emptying them, once a process as the game runs.
			iLogin.Inst.ArrCollectCharListInfo.Clear();
			iLogin.Inst.ArrGameAcceptWaitFriends.Clear();
			iLogin.Inst.ArrGameRecommendFriends.Clear();
			// The arena teams and points and the infinity round a test left stay in iLogin, which the login doesn't fill.
			Array.Clear(iLogin.Inst.ArrArenaDefenceChars, 0, iLogin.Inst.ArrArenaDefenceChars.Length);
			Array.Clear(iLogin.Inst.ArrArenaOffenseChars, 0, iLogin.Inst.ArrArenaOffenseChars.Length);
			iLogin.Inst.RankingArenaPoint = 0;
			iLogin.Inst.InfinityPvEInGameRoundContinued = 0;
			foreach (FieldInfo pluginEvent in typeof(GoogleIABManager).GetFields().Concat(typeof(TwitterManager).GetFields()))
				pluginEvent.SetValue(null, null);
			typeof(InAppManager).GetField("PurchaseCompleteEvent", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			UIPanelAnimActivity.RemoveAnimDelegateFunc();
			UIPanelAnimScene.ClearScene();
			GameMain._ClearLastActNo = GameMain._ClearLastStageNo = GameMain._ClearFirstLastActNo = GameMain._ClearFirstLastStageNo = 0;
			StaticData.Instance.read_CashShop();
			UIMainGameTimer.Instance.BeginButtonClickTouchTimer();
			UnityAdsManager.Instance.Init();
			EngineHost.RegisterPrefab("Session/Title", new EngineHost.SceneObject("Title", "GameState", typeof(GameTitle)));
			GameTitle title = Resources.Load<GameTitle>("Session/Title");
			if (uid == null)
			{
				typeof(GameTitle).GetMethod("RequestRegistration", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(title, null);
			}
			else
			{
				WebClient.Instance.EventDelegate.OnCheckUserType = (SytaLin.MuhanServer_NotifyHandler.EventHandler_CheckUserType)Delegate.CreateDelegate(typeof(SytaLin.MuhanServer_NotifyHandler.EventHandler_CheckUserType), title, "CheckUserTypeCallback");
				SytaLin.CCheckUserTypeRequest request = new SytaLin.CCheckUserTypeRequest();
				request.strUID = uid;
				WebClient.Instance.Command.CheckUserType(request);
			}
			// The title's friend lists come last (the recommended players); a test that ended before them would get them in the next.
			Pump(() => iLogin.Inst.ArrChars.Count > 0 && iLogin.Inst.ArrGameRecommendFriends.Count > 0);
		}

		/// <summary>
		/// The screens (UIPanelAnimScene objects under AnimationPanelScene) the Main scene holds for the tests' panels.
		/// </summary>
		static readonly string[] AnimationScenes = { "1Main", "11InventoryMain", "21ShopNormalResult" };

		/// <summary>
		/// Loads "Main" with AnimationPanelScene, GameMain (tagged GameState) and UIPanelMain, then creates each
		/// screen from a prefab as UIPanelMain's CreatePanel* do, and returns them awake and not yet started. The
		/// player is past the tutorial, so the tutorial panel the scene's wiring gave GameMain goes; the message box
		/// gets the text and buttons its prefab holds; it and the loading panel start hidden, as in the scene.
		/// </summary>
		public static MonoBehaviour[] OpenMain(params Type[] screens)
		{
			EngineHost.SceneObject animationPanelScene = new EngineHost.SceneObject("AnimationPanelScene", null);
			animationPanelScene.Children = AnimationScenes.Select(name => new EngineHost.SceneObject(name, null, typeof(UIPanelAnimScene))).ToArray();
			EngineHost.RegisterScene("Main", animationPanelScene, new EngineHost.SceneObject("GameMain", "GameState", typeof(GameMain)), new EngineHost.SceneObject("UIPanelMain", null, typeof(UIPanelMain)));
			EngineHost.LoadFirstScene("Main");
			GameMain main = GameMain.GetGameMain();
			UnityEngine.Object.DestroyImmediate(main.m_panelTutorial.gameObject);
			UIPanelMessageBox messageBox = main.m_panel_msgbox;
			messageBox.m_strMsg = Objects(1, typeof(UILabel))[0].GetComponent<UILabel>();
			GameObject[] buttons = Objects(3);
			messageBox.m_butOK = buttons[0];
			messageBox.m_butCancel = buttons[1];
			messageBox.m_butOKCenter = buttons[2];
			typeof(UIPanelMessageBox).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(messageBox, null);
			messageBox.gameObject.SetActive(false);
			main.m_panel_loading.gameObject.SetActive(false);
			return screens.Select(screen =>
			{
				EngineHost.RegisterPrefab("Session/" + screen.Name, new EngineHost.SceneObject(screen.Name, null, screen));
				GameObject panel = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Session/" + screen.Name));
				return (MonoBehaviour)panel.GetComponent(screen);
			}).ToArray();
		}

		/// <summary>
		/// Loads "Main" as the start program describes it (host/), for the guest LogIn made, and runs frames until the
		/// lobby takes clicks. By default the guest is past the lobby tutorial and has seen today's entry popups (the daily
		/// check, the event shop, the sale banner) and the day's cross promotion, which comes before them; a test of those sets its own state and
		/// passes false.
		/// </summary>
		public static GameMain Main(bool seenToday = true, bool seenPromotion = true)
		{
			if (seenToday)
			{
				UIPanelTutorial.SetCurrentPage(1000);
				GameTitle._AttendanceReward.DailyID = -1;
				PlayerPrefs.SetString("MonthTimesLimitTimeBinary", DateTime.Now.AddDays(1).ToBinary().ToString());
				PlayerPrefs.SetString("ShopSaleTimeBinary", DateTime.Now.AddDays(1).ToBinary().ToString());
			}
			if (seenPromotion)
			{
				PlayerPrefs.SetString("CrossPromotionTimeBinary", DateTime.Now.AddDays(1).ToBinary().ToString());
			}
			// A web page an earlier test in this process left open would still block the back key.
			GameMain._isBlockBackspace = false;
			Host.Program.Register();
			EngineHost.LoadFirstScene("Main");
			EngineHost.RunFrame();
			// The lobby's intro is queued in the first frame, after the game's click timer has run for it.
			Pump(() => UIEventListener._OnClickEnabledTime <= 0f && UIPanelAnimListener.Instance.GetAnimPanelCount() == 0);
			return GameMain.GetGameMain();
		}

		/// <summary>
		/// Clicks the named active object as the start program's "click NAME" does, once it is there and the game takes
		/// clicks; then runs a frame.
		/// </summary>
		public static void Click(string name)
		{
			Pump(() => GameObject.Find(name) != null && UIEventListener._OnClickEnabledTime <= 0f);
			Host.Program.Command("click " + name);
			EngineHost.RunFrame();
		}

		/// <summary>
		/// The screen a click opened: runs frames until its script is live, and returns it.
		/// </summary>
		public static T Shown<T>() where T : Component
		{
			Pump(() => UnityEngine.Object.FindObjectOfType<T>() != null);
			return UnityEngine.Object.FindObjectOfType<T>();
		}

		/// <summary>
		/// A prefab under Resources as the game ships it: a root with the scripts named.
		/// </summary>
		public static void Prefab(string resourcePath, params Type[] scripts)
		{
			EngineHost.RegisterPrefab(resourcePath, new EngineHost.SceneObject(Path.GetFileName(resourcePath), null, scripts));
		}

		/// <summary>
		/// Objects as a screen's prefab holds them in an array field (tabs, labels), each with the components named.
		/// </summary>
		public static GameObject[] Objects(int count, params Type[] components)
		{
			GameObject[] objects = Enumerable.Range(0, count).Select(index => new GameObject("Object" + index)).ToArray();
			foreach (GameObject gameObject in objects)
				foreach (Type component in components)
					gameObject.AddComponent(component);
			return objects;
		}

		/// <summary>
		/// Cells as a screen's prefab holds them in an array field, each built from a prefab of its own with the script named.
		/// </summary>
		public static T[] Cells<T>(int count) where T : Component
		{
			Prefab("Session/" + typeof(T).Name, typeof(T));
			return Enumerable.Range(0, count).Select(index => ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Session/" + typeof(T).Name))).GetComponent<T>()).ToArray();
		}

		/// <summary>
		/// Clicks a button as a touch would, once the game takes clicks again after fades and panel animations.
		/// </summary>
		public static void Click(GameObject button)
		{
			Pump(() => UIEventListener._OnClickEnabledTime <= 0f);
			UICamera.Notify(button, "OnClick", null);
		}

		/// <summary>
		/// Runs frames (UIMainGameTimer pumps the game's clients) until done holds, at most ~8 s.
		/// </summary>
		public static void Pump(Func<bool> done)
		{
			for (int frame = 0; frame < 800 && !done(); ++frame)
			{
				EngineHost.RunFrame();
				Thread.Sleep(10);
			}
			Assert.True(done());
		}
	}
}
