/*
 * Keeps one persistent component that advances the client-side countdowns and gives both web
 * clients their per-frame Update call. Each countdown pairs a remaining-seconds value with a start
 * DateTime, and the update helpers recompute it from wall-clock time at 1- or 5-second intervals.
 * The results are written back into the shared iLogin and StaticData lists. Pausing the app
 * schedules local notifications for the free-gacha, stamina and arena timers, and resuming cancels
 * them. Regaining focus after 180 seconds or more asks the server to resync stamina and content
 * timers, and SyncContentsDataTimeCallback handles the reply.
 */
using UnityEngine;
using System;
using MuhanDefine;
using SytaLin;


public class UIMainGameTimer : MonoBehaviour
{
	/// <summary>
	/// Cached by Instance, whose getter reuses an instance already in the scene before it builds a
	/// new host object.
	/// </summary>
	private static UIMainGameTimer m_instance = null;
	/// <summary>
	/// Gathers frame time for update_staminaTime, which runs its check once this reaches 1 second;
	/// OnApplicationFocus also adds the time spent out of focus.
	/// </summary>
	private float m_timer_stamina = 0.0f;
	/// <summary>
	/// Each m_timer_ field below gathers Time.deltaTime for one update helper, which does its work
	/// and resets the field once its 1- or 5-second threshold is passed.
	/// </summary>
	private float m_timer_specialstage = 0.0f;
	private float m_timer_BoastTimer = 0.0f;
	private float m_timer_ShopEvent = 0.0f;
	private float m_timer_Event = 0.0f;
	private float m_timer_fixedGachaCoupon = 0.0f;
	private float m_timer_buffSkill = 0.0f;
	private	float m_timer_periodProduct = 0.0f;
	/// <summary>
	/// Realtime stamp taken when focus is lost; it is set back to 0 when focus returns.
	/// </summary>
	private float m_lasttime = 0.0f;
	/// <summary>
	/// Set by BeginButtonClickTouchTimer; until then update_UIEventListenerClickTime leaves the
	/// global click delay alone, and nothing in this class sets it back to false.
	/// </summary>
	private bool m_time_maxButtonClickEnable = false;
	private System.DateTime m_lastGaHeartBeatTime;
	
	public static UIMainGameTimer Instance
	{
		get
		{
			if(m_instance == null)
			{
				// Reuses an instance already in the scene; only when there is none is a new host
				// object created and kept across scene loads.
				m_instance = FindObjectOfType(typeof(UIMainGameTimer)) as UIMainGameTimer;
				if(m_instance == null)
				{
					GameObject igo = new GameObject("UIMainGameTimer");
					DontDestroyOnLoad(igo);
					m_instance = igo.AddComponent<UIMainGameTimer>();
				}
			}
			return m_instance;
		}
	}
	
	// Use this for initialization
	void Awake()
	{
		// Keeps the component across scene loads, so Update keeps running the countdowns and web
		// client updates in every scene.
		DontDestroyOnLoad(this.gameObject);
		// Clears notifications that a previous pause scheduled; OnApplicationPause schedules them
		// again.
		AlarmControl.CancelLocalNotification();
		
		// GA Visit heartBeat
		m_lastGaHeartBeatTime = System.DateTime.Now;
	}
	
	void Start()
	{
	}
	
	void OnApplicationFocus( bool focusStatus )
	{
		if( focusStatus == true)
		{
			// Seconds spent out of focus: focus lost at 100 s and regained at 400 s gives 300,
			// which is added to the stamina accumulator and triggers a resync because it reaches
			// 180. If no loss was recorded, m_lasttime is 0 and dt equals the full time since
			// startup.
			float dt = Time.realtimeSinceStartup - m_lasttime;
			m_timer_stamina += Time.realtimeSinceStartup - m_lasttime;
		    m_lasttime = 0;
			
			if( dt >= 180.0f ) // 3분
			{
				RefreshSyncDateTime();
			}
		}
		else
		{
			// Remembers when focus was lost so the gap can be measured when focus returns.
			m_lasttime = Time.realtimeSinceStartup;
			// previous. caculate time
		}
	}

	void RefreshSyncDateTime()
	{
		// A resync is sent only from the Main or Ingame scene; any other scene leaves isSend false
		// and nothing is requested.
		bool isSend = false;
		if( Define._currentScene == "Main" )
		{
			GameMain gameMain = GameMain.GetGameMain();
			// The loading indicator started here is stopped in SyncContentsDataTimeCallback.
			gameMain.StartNetworkLoading();
			isSend = true;
		}
		else if( Define._currentScene == "Ingame" )
		{
			GameRuns gameRuns = GameRuns.GetGameRuns();
			gameRuns.StartNetworkLoading();
			isSend = true;
		}
		
		if(isSend)
		{
			// The handler is assigned before the request is sent, so the reply reaches
			// SyncContentsDataTimeCallback.
			WebClient.Instance.EventDelegate.OnSyncContentsDataTime = new MuhanServer_NotifyHandler.EventHandler_SyncContentsDataTime(SyncContentsDataTimeCallback);
			NoneRequest request = new NoneRequest();
			WebClient.Instance.Command.SyncContentsDataTime(request);
		}
	}
	
	/// <summary>
	/// Schedules a reminder for when the HiringShop free-gacha refresh ends, gated by the
	/// stamina-full push setting. The delay is i32RemainRefreshTime minus the seconds since
	/// dtRefreshTime: 600 remaining with 250 elapsed schedules one in 350 seconds, and a result of
	/// 0 or less schedules nothing.
	/// </summary>
	public static void NotificationFullFreeStaff()
	{
		if( Define._isPushNotificationStaminaFull == 1 )
		{
			for(int ii = 0; ii < iLogin.Inst.ArrFreeGachaInfo.Count; ++ii)
			{
				CFreeGachaInfo info =  iLogin.Inst.ArrFreeGachaInfo[ii];
				if( info.eFreeGachaType == EFREE_GACHA_TYPE.HiringShop ) // 무료영입 골드
				{
					if( info.i32RemainRefreshTime > 0 )
					{
						System.DateTime nowtime = DateTime.Now;
						System.TimeSpan sub = nowtime.Subtract(info.dtRefreshTime);
						double totalsec =  sub.TotalSeconds;
						
						int totalseconds = info.i32RemainRefreshTime - (int)totalsec;
						if(totalseconds > 0)
						{
							string msg = Localization.instance.Get("Free_Staff_Full");
							string title = Localization.instance.Get("GameTitle");
							// The remaining totalseconds computed above is passed. Id 0 keeps this
							// reminder apart from gear (1), stamina (2) and arena (3).
							AlarmControl.LocalNotification(totalseconds, msg, title, 0);
						}
					}
					// Stops at the first HiringShop entry whether or not a notification was
					// scheduled.
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Same computation and push-setting gate as NotificationFullFreeStaff, but for the first
	/// EquipItemShop entry, with notification id 1.
	/// </summary>
	public static void NotificationFullFreeGear()
	{
		if( Define._isPushNotificationStaminaFull == 1 )
		{
			for(int ii = 0; ii < iLogin.Inst.ArrFreeGachaInfo.Count; ++ii)
			{
				CFreeGachaInfo info =  iLogin.Inst.ArrFreeGachaInfo[ii];
				if( info.eFreeGachaType == EFREE_GACHA_TYPE.EquipItemShop ) // 무료영입 달유물
				{
					if( info.i32RemainRefreshTime > 0 )
					{
						System.DateTime nowtime = DateTime.Now;
						System.TimeSpan sub = nowtime.Subtract(info.dtRefreshTime);
						double totalsec =  sub.TotalSeconds;
						
						int totalseconds = info.i32RemainRefreshTime - (int)totalsec;
						if(totalseconds > 0)
						{
							string msg = Localization.instance.Get("Free_Gear_Full");
							string title = Localization.instance.Get("GameTitle");
							AlarmControl.LocalNotification(totalseconds, msg, title, 1);
						}
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Schedules a stamina-full reminder at the seconds left on the current charge plus 300 for
	/// each further missing point. With MaxStamina 10, Stamina 7 and 120 seconds left after 20
	/// elapsed, that is 100 + 2*300 = 700 seconds. Nothing is scheduled when stamina is full or the
	/// total is not positive.
	/// </summary>
	public static void NotificationFullStamina()
	{
		if( Define._isPushNotificationStaminaFull == 1 )
		{
			int maxwork = iLogin.Inst.MaxStamina - iLogin.Inst.Stamina;
			if( 0 < maxwork )
			{
				System.DateTime nowtime = DateTime.Now;
				System.TimeSpan sub = nowtime.Subtract(iLogin.Inst.RemainChargeStaminaTimeStartup);
				double totalsec =  sub.TotalSeconds;
				
				int totalseconds = iLogin.Inst.RemainChargeStaminaTime - (int)totalsec;
				int totalwork = totalseconds + ((maxwork-1)*(5*60));
				
				if(totalwork > 0)
				{
					AlarmControl.LocalNotification(totalwork, Localization.instance.Get("StaminaFullCharge"), Localization.instance.Get("GameTitle"), 2);
				}
			}
		}
	}
	
	/// <summary>
	/// Schedules a reminder for 20:55 on the clock returned by UIPanelMain.GetNationTime, moving to
	/// the next day if that moment has passed. At 21:00 the gap is -300 seconds, so the target
	/// becomes 20:55 tomorrow, 86100 seconds away.
	/// </summary>
	public static void NotificationArenaResult()
	{
		if( Define._isPushNotificationArenaResult == 1 )
		{
			DateTime day = UIPanelMain.GetNationTime();
			DateTime dayResultTime = new DateTime(day.Year, day.Month, day.Day, 20, 55, 0);
			System.TimeSpan sub = dayResultTime.Subtract(day);
			int totalCompare = (int)sub.TotalSeconds;
			
			if( totalCompare < 0 )
			{
				dayResultTime = dayResultTime.AddHours(24);
				sub = dayResultTime.Subtract(day);
				totalCompare = (int)sub.TotalSeconds;
			}
			// A gap of exactly 0 seconds skips both the next-day shift and the notification.
			if(totalCompare > 0)
			{
				string msg = Localization.instance.Get("Push_Arena");
				string title = Localization.instance.Get("GameTitle");
				AlarmControl.LocalNotification((int)sub.TotalSeconds , msg, title, 3);
			}
		}
	}

		
	/// <summary>
	/// Pausing schedules all four reminders from the current state; resuming cancels them while the
	/// in-game timers run again.
	/// </summary>
	void OnApplicationPause( bool isPause )
	{
		if(isPause)
		{
			NotificationFullFreeStaff();
			NotificationFullFreeGear();
			NotificationFullStamina();
			NotificationArenaResult();
		}
		else
		{
			AlarmControl.CancelLocalNotification();
		}
	}
	
	public void BeginButtonClickTouchTimer()
	{
		m_time_maxButtonClickEnable = true;
	}
	
	/// <summary>
	/// About once a second, while a charge is pending and stamina is below max, grants stamina from
	/// wall-clock time. An elapsed time since RemainChargeStaminaTimeStartup outside 1..14399
	/// seconds (300*48) skips the recharge but is still used for the label.
	/// </summary>
	private void update_staminaTime()
	{
		m_timer_stamina += Time.deltaTime;
		if( 0 < iLogin.Inst.RemainChargeStaminaTime && m_timer_stamina >= 1.0f &&
			iLogin.Inst.Stamina < iLogin.Inst.MaxStamina )
		{
			m_timer_stamina = 0.0f;
			System.DateTime nowtime = DateTime.Now;
			System.TimeSpan sub = nowtime.Subtract(iLogin.Inst.RemainChargeStaminaTimeStartup);
			double totalsec =  sub.TotalSeconds;
			if(0 < totalsec && (int)totalsec < 300*48)
			{
				int totalseconds = iLogin.Inst.RemainChargeStaminaTime - (int)totalsec;
				if( totalseconds <= 0 )
				{
					// Each 300 seconds of overshoot grants one point. With 100 seconds remaining
					// and 350 elapsed, totalseconds is -250; adding 300 makes 50, adds one point
					// and stores 50 as the new remaining time. Reaching MaxStamina clamps the
					// value and clears the charge time.
					while(totalseconds < 0)
					{
						totalseconds += 300;
						iLogin.Inst.Stamina++;
						if(iLogin.Inst.Stamina >= iLogin.Inst.MaxStamina)
						{
							iLogin.Inst.Stamina = iLogin.Inst.MaxStamina;
							iLogin.Inst.setRemainChargeStaminaTime(0);
							break;
						}
						else
						{
							iLogin.Inst.setRemainChargeStaminaTime(totalseconds);
							// Zeroed so that the label call below receives RemainChargeStaminaTime
							// with nothing subtracted.
							totalsec = 0;
						}
					}
				}
			}
			
			if( Define._currentScene == "Main" )
			{
				GameMain gameMain = FindObjectOfType(typeof(GameMain)) as GameMain;
				if(gameMain != null)
				{
					// Only the Main scene shows the stamina countdown, and the label is refreshed
					// at most once a second from here.
					gameMain.m_panelTop.set_staminaLabel(iLogin.Inst.RemainChargeStaminaTime - (int)totalsec);
				}
			}
		}
	}
	
	/// <summary>
	/// Checks every 5 seconds whether 30 minutes have passed since SocialBoastTimeStartup and sets
	/// Define._isSocialBoast; once it is set, the method returns at once.
	/// </summary>
	private void update_SocialBoastTime()
	{
		if( Define._isSocialBoast) return;
		m_timer_BoastTimer += Time.deltaTime;
		if(m_timer_BoastTimer < 5.0f) return;
		
		m_timer_BoastTimer = 0.0f;
		
		System.DateTime nowtime = DateTime.Now;
		System.TimeSpan sub = nowtime.Subtract(iLogin.Inst.SocialBoastTimeStartup);
		double totalmain =  sub.TotalMinutes;
		
		if(totalmain >= 30)
		{
			Define._isSocialBoast = true;
		}
	}
	
	/// <summary>
	/// Counts the arena cooldown down every frame but refreshes the rank panel only when the
	/// whole-second part changes: 10.02 to 9.98 refreshes, while 9.98 to 9.95 does not.
	/// </summary>
	private void update_newPvPPlayCnt()
	{
		if(iLogin.Inst.RemainCoolTimeForRankingArena > 0)
		{
			float prevtime = iLogin.Inst.RemainCoolTimeForRankingArena;
			iLogin.Inst.RemainCoolTimeForRankingArena -= Time.smoothDeltaTime;
			if((int)prevtime != (int)iLogin.Inst.RemainCoolTimeForRankingArena)
			{
				if(Define._currentScene == "Main")
				{
					UIPanelRank panelRank = FindObjectOfType(typeof(UIPanelRank)) as UIPanelRank;
					if(panelRank != null)
					{
						panelRank.SetPlayCountLable();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// While a fade or a panel animation runs, the global click delay is held at 0.2 seconds; after
	/// that it counts down to 0 and is clamped there.
	/// </summary>
	private void update_UIEventListenerClickTime()
	{
		if(m_time_maxButtonClickEnable)
		{
			if(AutoFadeLevel.Fading || UIPanelAnimListener.Instance.GetAnimPanelCount() > 0)
			{
				UIEventListener._OnClickEnabledTime = 0.2f;
			}
			else if(UIEventListener._OnClickEnabledTime > 0.0f)
			{
				UIEventListener._OnClickEnabledTime -= Time.deltaTime;
				if(UIEventListener._OnClickEnabledTime <= 0.0f)
				{
					UIEventListener._OnClickEnabledTime = 0.0f;
				}
			}
		}
	}
	
	/// <summary>
	/// Every 5 seconds, advances each special act from wall-clock time. A positive RemainOpenSec
	/// counts down the open period and a negative one counts up the wait until opening; a crossing
	/// in either direction re-sorts the list.
	/// </summary>
	private void update_specialstageTime()
	{
		m_timer_specialstage += Time.deltaTime;
		if(m_timer_specialstage < 5.0f) return;
		
		// 5초당한번씩..
		m_timer_specialstage = 0.0f;
		
		bool isUpdate = false;
		System.DateTime nowtime = DateTime.Now;
		for(int ii=0; ii < StaticData.Instance.GetSpecialAct.Count; ++ii)
		{
			MuhanDefine.iActData data = StaticData.Instance.GetSpecialAct[ii];
			if(data.RemainOpenSec > 0)
			{
				System.TimeSpan sub = nowtime.Subtract(data.RemainOpenSecStartup);
				data.RemainOpenSec -= (float)sub.TotalSeconds;
				data.RemainOpenSecStartup = nowtime;
				
				if(data.RemainOpenSec <= 0)
				{
					if( data.IsWeeklyOpen > 0 )
					{
						// A weekly act that closes starts a negative countdown of 604800 seconds
						// (seven days), which the branch below counts up until the act reopens.
						data.RemainOpenSec = -1*60*60*24*7;
					}
					else
					{
						// A non-weekly act ends at exactly 0, which neither branch touches
						// afterwards.
						data.RemainOpenSec = 0.0f;
					}
					isUpdate = true;
				}
				StaticData.Instance.GetSpecialAct[ii] = data;
			}
			else if(data.RemainOpenSec < 0)
			{
				System.TimeSpan sub = nowtime.Subtract(data.RemainOpenSecStartup);
				data.RemainOpenSec += (float)sub.TotalSeconds;
				data.RemainOpenSecStartup = nowtime;
				
				if(data.RemainOpenSec >= 0)
				{
					// prevtime is the overshoot past 0, and the new open time is the
					// OpenDate-to-CloseDate span minus it: a 3600-second span with 2 seconds of
					// overshoot gives 3598.
					float prevtime = data.RemainOpenSec;
					// ParseExact throws if the stored date does not match this format.
					System.DateTime openDate = DateTime.ParseExact(data.OpenDate, "yyyy-MM-dd HH:mm:ss", null);
					System.DateTime closeDate = DateTime.ParseExact(data.CloseDate, "yyyy-MM-dd HH:mm:ss", null);;
					System.TimeSpan diff = closeDate.Subtract(openDate);
					
					data.RemainOpenSec = (float)(diff.TotalSeconds - prevtime);
					data.RemainOpenSecStartup = nowtime;
					isUpdate = true;
				}
				StaticData.Instance.GetSpecialAct[ii] = data;
			}
		}
		if(isUpdate)
		{
			StaticData.Instance.SortSpecialActByTime();
		}
	}
	
	/// <summary>
	/// Every 5 seconds, counts down each monthly shop item's open time, clamps finished items to 0
	/// and re-sorts the list when any item finished.
	/// </summary>
	private void update_ShopEventTime()
	{
		m_timer_ShopEvent += Time.deltaTime;
		if(m_timer_ShopEvent < 5.0f) return;
		
		// 5초당한번씩..
		m_timer_ShopEvent = 0.0f;
		
		bool isUpdate = false;
		System.DateTime nowtime = DateTime.Now;
		for(int ii=0; ii < StaticData.Instance.GetMonthlyShop.Count; ++ii)
		{
			MuhanDefine.iMonthlyShopItem data =  StaticData.Instance.GetMonthlyShop[ii];
			if(data.RemainOpenSec > 0)
			{
				System.TimeSpan sub = nowtime.Subtract(data.RemainOpenSecStartup);
				data.RemainOpenSec -= (float)sub.TotalSeconds;
				data.RemainOpenSecStartup = nowtime;
				
				if(data.RemainOpenSec <= 0)
				{
					data.RemainOpenSec = 0.0f;
					isUpdate = true;
				}
				StaticData.Instance.GetMonthlyShop[ii] = data;
			}
		}
		if(isUpdate)
		{
			StaticData.Instance.SortMonthlyShopByTime();
		}
	}
	
	/// <summary>
	/// Once a second, counts down each event's remaining seconds from wall-clock time and clamps
	/// them at 0; entries already at 0 or below are skipped, and no re-sort happens.
	/// </summary>
	private void update_EvnetTime()
	{
		m_timer_Event += Time.deltaTime;
		if(m_timer_Event < 1.0f) return;
		
		// 1초당한번씩..
		m_timer_Event = 0.0f;
		
		System.DateTime nowtime = DateTime.Now;
		for(int ii=0; ii < iLogin.Inst.ArrEventInfo.Count; ++ii)
		{
			MuhanDefine.iEventInfo data =  iLogin.Inst.ArrEventInfo[ii];
			if(data.RemainEventSec > 0)
			{
				System.TimeSpan sub = nowtime.Subtract(data.RemainEventSecStartup);
				data.RemainEventSec -= (float)sub.TotalSeconds;
				data.RemainEventSecStartup = nowtime;
				
				if(data.RemainEventSec <= 0)
				{
					data.RemainEventSec = 0.0f;
				}
				iLogin.Inst.ArrEventInfo[ii] = data;
			}
		}
	}
	
	/// <summary>
	/// Once a second, counts down each fixed gacha coupon and removes it when 4 seconds or fewer
	/// remain.
	/// </summary>
	private void update_fixedGachaCouponTime()
	{
		m_timer_fixedGachaCoupon += Time.deltaTime;
		if(m_timer_fixedGachaCoupon < 1.0f) return;	// 1초당한번씩..
		
		m_timer_fixedGachaCoupon = 0.0f;
		
		System.DateTime nowtime = DateTime.Now;
		for(int ii=0; ii < StaticData.Instance.GetFixedGachaCoupon.Count; ++ii)
		{
			MuhanDefine.iFixedGachaCoupon data =  StaticData.Instance.GetFixedGachaCoupon[ii];
			if(data.RemainOpenSec > 0)
			{
				System.TimeSpan sub = nowtime.Subtract(data.RemainOpenSecStartup);
				data.RemainOpenSec -= (float)sub.TotalSeconds;
				data.RemainOpenSecStartup = nowtime;
				
				if(data.RemainOpenSec <= 4)
				{
					// ii-- makes the loop revisit the index that the next coupon shifts into after
					// the removal.
					StaticData.Instance.GetFixedGachaCoupon.RemoveAt(ii--);
				}
				else
				{
					StaticData.Instance.GetFixedGachaCoupon[ii] = data;
				}
			}
		}
	}
	
	/// <summary>
	/// Removes a buff once the seconds since RemainBuffSecStartup reach RemainBuffSec; unlike the
	/// countdowns above, the start time is never moved forward.
	/// </summary>
	private void updateBuffSkillTime()
	{
		m_timer_buffSkill += Time.deltaTime;
		if(m_timer_buffSkill < 1.0f) return;	// 1초당한번씩..
		
		System.DateTime nowtime = DateTime.Now;
		for(int ii=0; ii < iLogin.Inst.ArriBuffInfo.Count; ++ii)
		{
			MuhanDefine.iBuffInfo data =  iLogin.Inst.ArriBuffInfo[ii];
			if(data.RemainBuffSec > 0)
			{
				System.TimeSpan sub = nowtime.Subtract(data.RemainBuffSecStartup);
				double remainSec = sub.TotalSeconds;
				
				if( remainSec >= data.RemainBuffSec )
				{
					iLogin.Inst.ArriBuffInfo.RemoveAt(ii--);
				}
			}
		}
		m_timer_buffSkill = 0;
	}
	
	/// <summary>
	/// Applies the same removal rule as updateBuffSkillTime to period products, comparing the
	/// seconds since dtExpireProductTime with i32RemainExpireTime.
	/// </summary>
	private void updatePeriodProductTime()
	{
		m_timer_periodProduct += Time.deltaTime;
		if( m_timer_periodProduct < 1.0f ) return;
		
		System.DateTime nowtime = DateTime.Now;
		for(int ii=0; ii<iLogin.Inst.ArrPeriodProductInfo.Count; ++ii)
		{
			SytaLin.CPeriodProductInfo data = iLogin.Inst.ArrPeriodProductInfo[ii];
			if(data.i32RemainExpireTime > 0)
			{
				System.TimeSpan sub = nowtime.Subtract(data.dtExpireProductTime);
				double remainSec = sub.TotalSeconds;
				
				if( remainSec >= data.i32RemainExpireTime )
				{
					iLogin.Inst.ArrPeriodProductInfo.RemoveAt(ii--);
				}
			}
		}
		m_timer_periodProduct = 0;
	}
		
	// Update is called once per frame
	void Update()
	{
		// The click delay and social boast run in every scene; the data countdowns are skipped on
		// the Title scene.
		update_UIEventListenerClickTime();
		
		update_SocialBoastTime();
		
		if(Define._currentScene != "Title")
		{
			update_staminaTime();
			update_specialstageTime();
			update_newPvPPlayCnt();
			update_EvnetTime();
			update_fixedGachaCouponTime();
			update_ShopEventTime();
			updateBuffSkillTime();
			updatePeriodProductTime();
		}
		
		// Both web clients get their per-frame Update call from here, in every scene.
		WebClient.Instance.Update();
		WebCommunityClient.Instance.Update();
	}
	
	void LateUpdate()
	{
	}
	
	public void calc_finishbattle_time()
	{
		iLogin.Inst.update_allRefreshFriendtimeInfo();
	}
	
	void OnLevelWasLoaded(int iLevelId)
	{
		// A loadingLevel of -1 skips the check; otherwise the activity indicator stops when the
		// loaded level differs from loadingLevel.
		if(Define.Instance.loadingLevel == -1)
		{
			return;
		}
		
		if(Define.Instance.loadingLevel != iLevelId)
		{
			Handheld.StopActivityIndicator();
		}
	}
	
	/// <summary>
	/// Stops the loading indicator that RefreshSyncDateTime started in the same scene. Only on
	/// success does it copy stamina, the PvP count and the refresh data from the server, and it
	/// restarts the PvP charge clock at the current time.
	/// </summary>
	private void SyncContentsDataTimeCallback(CSyncContentsDataTimeNotify notify)
	{
		bool result = notify.Result;
		
		if( Define._currentScene == "Main" )
		{
			GameMain gameMain = GameMain.GetGameMain();
			gameMain.StopNetworkLoading();
		}
		else if( Define._currentScene == "Ingame" )
		{
			GameRuns gameRuns = GameRuns.GetGameRuns();
			gameRuns.StopNetworkLoading();
		}
		
		if(result)
		{
			iLogin.Inst.Stamina = notify.i16StaminaCnt;
			iLogin.Inst.setRemainChargeStaminaTime(notify.i16RemainChargeStaminaTime);
			
			iLogin.Inst.PvPBattleCnt = notify.u8PvPBattleCnt;
			iLogin.Inst.RemainChargePvPBattleCntSec = notify.i16RemainChargePvPBattleCntTime;
			iLogin.Inst.RemainChargePvPBattleCntSecStartup = DateTime.Now;
			
			GameMain.add_arrRefreshFriendtimeInfo(ref notify.listRefreshFriendTimeInfo);
			GameMain.add_arrBuffInfo(ref notify.listBuffInfo, false);
			GameMain.add_arrRemainSpecialActOpenSec(ref notify.DicRemainSpecialActOpenTime);
		}
	}
}
