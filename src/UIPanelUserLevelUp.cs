/*
 * Level-up popup that shows the player's new grade and the rewards at the previous, current and
 * next levels. Start calls EnterPanel, which raises m_isEntered, and the next Update then runs
 * SetEntered once to fill every label from iLogin and the StaticData level table. OnEnable shows
 * the Facebook and Twitter post buttons only when the external "EnableBoastFunction" flag and
 * Define._isSocialBoast are both true. Pressing OK hands control back to the result-stage panel
 * through NextShowPopup, disables the buttons and plays the closing animation.
 */
using UnityEngine;
using MuhanDefine;

public class UIPanelUserLevelUp : UIPopupPanel
{
	public GameObject m_BtnOK;
	public GameObject m_BtnFacebookPost;
	public GameObject m_BtnTwitterPost;
	public UILabel m_strTwitterPostReward;
	public UILabel m_strFacebookPostReward;
	public UISprite m_grade;
	public UITexture m_texPortrait;
	public UILabel m_strMessage;
	public GameObject m_objNext;

	public UILabel	m_strCurrentCash;			// 보상 현금.
	public UILabel	m_strCurrentGold;			// 보상 골드
	public UILabel	m_strPreviousMaxHeart;		// 이전 최대하트 값.
	public UILabel	m_strCurrentMaxHeart;		// 현재 최대 하트값.
	public UILabel	m_strNextCash;
	public UILabel	m_strNextGold;
	public UILabel	m_strNextMaxHeart;

	const string strBoastFileName = "Promotion.jpg";

	private UIPanelGameResultStage	m_panelResultStage;
	/// <summary>
	/// Counts down in Update, and when it crosses zero the result-stage panel is asked once for its
	/// next popup.
	/// </summary>
	private float m_timer_out = 0;

	private GameRuns m_maingame;


	private void Awake()
	{
		OnAwake();

		m_maingame = GameRuns.GetGameRuns();
		m_panelResultStage = Object.FindObjectOfType(typeof(UIPanelGameResultStage)) as UIPanelGameResultStage;

		m_panel_loading = InGameSystem.Instance.m_InGameUI.GetPanelLoading;
		m_panel_msgbox = InGameSystem.Instance.m_InGameUI.GetMessageBox;

		Define.Instance.AddClickEventListener(m_BtnOK, onClickOK);
		Define.Instance.AddClickEventListener(m_BtnFacebookPost, onClickFBPost);
		Define.Instance.AddClickEventListener(m_BtnTwitterPost, onClickTWPost);
	}
	/// <summary>
	/// Saves the downloaded profile texture locally against the Facebook profile URL, but only when
	/// the download succeeded.
	/// </summary>
	void OnProfileLoadComplete( WWWImageManager.WWWObject wwwObject )
	{
		if( WWWImageManager.IsSuccessWWWObject( wwwObject ) == false ) {
			return;
		}

		Define.Instance.saveProfileImageToLocal( FacebookManager.Instance.profileImageUrl, wwwObject.Texture );
	}
	private void Start()
	{
		EnterPanel();
	}

	void OnEnable()
	{	
		if( Define.Instance.ExternValue.GetBoolean("EnableBoastFunction") && Define._isSocialBoast ) {
			m_BtnFacebookPost.SetActive(true);
			m_BtnTwitterPost.SetActive(true);

			m_strFacebookPostReward.text = Define.Instance.ExternValue.Get("FacebookBoastGold");
			m_strTwitterPostReward.text = Define.Instance.ExternValue.Get("TwitterBoastGold");
		}else{
			m_BtnFacebookPost.SetActive(false);
			m_BtnTwitterPost.SetActive(false);
		}
	}

	void OnDisable()
	{}

	private void Update()
	{
		if( m_isEntered ) {
			SetEntered();
		}

		if (m_timer_out > 0) {
			m_timer_out -= Time.deltaTime;
			if (m_timer_out <= 0) {
				m_timer_out = 0;
				m_panelResultStage.NextShowPopup();
			}
		}

	}
	/// <summary>
	/// Clears the flag first so that it runs only once per EnterPanel. The three reward tables
	/// default to entries 0, 1 and 2, so the level table needs at least three rows. prevLevel is
	/// kept at 1 or more and nextLevel at no more than the Level of the last row.
	/// </summary>
	private void SetEntered()
	{
		m_isEntered = false;

		// Falls back to the first joined character's portrait when no user profile image is
		// available.
		if( Define.Instance.GetUserProfileImage( iLogin.Inst.profileURL, ref m_texPortrait ) == false )
		{
			iCharacterInfo info = iLogin.Inst.ArrJoinChars[0];
			m_texPortrait.mainTexture = (Texture)info.GetPortrait();
		}

		// At level 5 this gives sprite "UserGrade05" and message key "GradeUpMsg3".
		m_grade.spriteName = string.Format( "UserGrade{0:D2}", iLogin.Inst.UserLevel );
		m_strMessage.text = Localization.instance.Get(string.Format("GradeUpMsg{0}", iLogin.Inst.UserLevel - 2 ));

		int maxLevel = StaticData.Instance.GetUserLevelInfo[StaticData.Instance.GetUserLevelInfo.Count-1].Level;
		iUserLevelInfo prevRewardTable = StaticData.Instance.GetUserLevelInfo[0];
		iUserLevelInfo currRewardTable = StaticData.Instance.GetUserLevelInfo[1];
		iUserLevelInfo nextRewardTable = StaticData.Instance.GetUserLevelInfo[2];

		int prevLevel = iLogin.Inst.UserLevel - 1;
		int nextLevel = iLogin.Inst.UserLevel + 1;

		if( prevLevel <= 1 ) prevLevel = 1;
		if( nextLevel >= maxLevel) nextLevel = maxLevel;

		// Each branch continues, so one row fills at most one table. At level 1 both prevLevel and
		// the user level are 1, so that row goes to prevRewardTable and currRewardTable keeps its
		// default, entry 1.
		foreach( iUserLevelInfo info in StaticData.Instance.GetUserLevelInfo )
		{
			if( info.Level == prevLevel)
			{
				prevRewardTable = info;
				continue;
			}

			if( info.Level == iLogin.Inst.UserLevel)
			{
				currRewardTable = info;
				continue;
			}

			if( info.Level == nextLevel)
			{
				nextRewardTable = info;
				continue;
			}
		}
			

		// 이전값
		m_strPreviousMaxHeart.text = prevRewardTable.MaxStaminaCnt.ToString();

		// 현재 값.
		m_strCurrentMaxHeart.text = currRewardTable.MaxStaminaCnt.ToString();
		if( currRewardTable.RewardType == (int)ConstValue.REWARD_TYPE.GOLD )
		{
			m_strCurrentCash.transform.parent.gameObject.SetActive(false);
			m_strCurrentGold.transform.parent.gameObject.SetActive(true);
			// Gold is shown with group separators, so 12500 becomes "12,500"; cash is shown
			// without them.
			m_strCurrentGold.text = currRewardTable.RewardValue.ToString("#,##0");
		}
		else if( currRewardTable.RewardType == (int)ConstValue.REWARD_TYPE.CASH)
		{
			m_strCurrentCash.transform.parent.gameObject.SetActive(true);
			m_strCurrentGold.transform.parent.gameObject.SetActive(false);
			m_strCurrentCash.text= currRewardTable.RewardValue.ToString("D");
		}

		// 최대 하트값을 넘지 않지만, 기존 하트가 최대하트 이하 일 경우.
		// 최대하트로 무상 보정해 준다.
		iLogin.Inst.MaxStamina = currRewardTable.MaxStaminaCnt;
		// Stamina is only ever raised to the new maximum here and is never lowered.
		if( iLogin.Inst.Stamina < iLogin.Inst.MaxStamina)
		{
			iLogin.Inst.Stamina = iLogin.Inst.MaxStamina;
		}


		// 다음값.
		m_strNextMaxHeart.text = nextRewardTable.MaxStaminaCnt.ToString();
		if( nextRewardTable.RewardType == (int)ConstValue.REWARD_TYPE.GOLD )
		{
			m_strNextCash.transform.parent.gameObject.SetActive(false);
			m_strNextGold.transform.parent.gameObject.SetActive(true);
			m_strNextGold.text = nextRewardTable.RewardValue.ToString("#,##0");
		}
		else if( nextRewardTable.RewardType == (int)ConstValue.REWARD_TYPE.CASH)
		{
			m_strNextCash.transform.parent.gameObject.SetActive(true);
			m_strNextGold.transform.parent.gameObject.SetActive(false);
			m_strNextCash.text= nextRewardTable.RewardValue.ToString("D");
		}

		// 맥스 레벨을 담당했을 경우.
		if( iLogin.Inst.UserLevel >= maxLevel )
		{
			m_objNext.SetActive( false );
		}
	}

	public override void ReponseMessageBox(int clickType )
	{


	}

	/// <summary>
	/// Turns the button colliders back on after onClickOK has turned them off.
	/// </summary>
	public override void EnterPanel()
	{
		GameRuns.GetGameRuns ().playAudioClip ("UI_Voice_RankUp_OK.ogg");
		m_isEntered = true;
		m_popuppanelEntered = true;

		m_BtnOK.collider.enabled = true;
		m_BtnFacebookPost.collider.enabled = true;
		m_BtnTwitterPost.collider.enabled = true;
	}

	public override void ExitPanel()
	{
		m_popuppanelEntered = false;
	}

	public void OnAnimationEvent(int intValue)
	{
		if ((Animation_Event)intValue == Animation_Event.ANIMEVT_COMMON_ENDANIM)
		{}
	}

	/// <summary>
	/// Colliders are disabled so that the buttons cannot fire again while the closing animation
	/// plays.
	/// </summary>
	void onClickOK(GameObject go)
	{
		m_panelResultStage.NextShowPopup();

		m_BtnOK.collider.enabled = false;
		m_BtnFacebookPost.collider.enabled = false;
		m_BtnTwitterPost.collider.enabled = false;

		animation.Play( "UserLevelUp_Default" );
	}


	/// <summary>
	/// Without a Facebook login this starts the login instead of posting. The description text
	/// comes from the external value stored under "Level_" plus the level, such as "Level_5". In
	/// English the description also gets the player's first name as a second argument.
	/// </summary>
	void onClickFBPost(GameObject go)
	{
		if( FB.IsLoggedIn ) {
			string gameName = Localization.instance.Get( "BoastGameName" );
			string title = Localization.instance.Get( "BoastPromotion_FB_Title" );
			string desc = string.Empty;
			if( Localization.instance.currentLanguage == "English" ) {
				string firstName = FacebookManager.Instance.FirstName;
				string value = Define.Instance.ExternValue.Get( "Level_" + iLogin.Inst.UserLevel );
				desc = Localization.instance.Get( "BoastPromotion_FB_Desc", value, firstName );
			}
			else {
				string value = Define.Instance.ExternValue.Get( "Level_" + iLogin.Inst.UserLevel );
				desc = Localization.instance.Get( "BoastPromotion_FB_Desc", value );
			}
			
			string bannerPath = "http://us.event.game-promo.example:25000/bannerNotice/Promotion.jpg";
			m_maingame.onPostFbBoast( gameObject, SytaLin.EBOAST_TYPE.PlayerLvlUp, title, gameName, desc, bannerPath );
		} else {
			m_maingame.LoginFacebook();
		}
	}

	/// <summary>
	/// The external TwitterPost_Suffix value is added after the localized text, and the post uses
	/// the Promotion.jpg file name.
	/// </summary>
	void onClickTWPost(GameObject go)
	{
		string level = Define.Instance.ExternValue.Get( "Level_" + iLogin.Inst.UserLevel );
		string twitterDesc = Localization.instance.Get( "BoastPromotion_Twitter", level );
		string twitterPostSuffix = Define.Instance.ExternValue.Get( "TwitterPost_Suffix" );
		twitterDesc = twitterDesc + twitterPostSuffix;
		m_maingame.onPostTwBoast( gameObject, SytaLin.EBOAST_TYPE.PlayerLvlUp, twitterDesc, strBoastFileName );
	}

	
	/// <summary>
	/// Hides the post button once a post has completed, so the same reward cannot be posted again
	/// from this popup.
	/// </summary>
	void onPostTWBoastComplete()
	{
		m_BtnTwitterPost.SetActive( false );
	}
	
	void onPostFBBoastComplete()
	{
		m_BtnFacebookPost.SetActive( false );
	}
}
