/*
 * Drives the in-game HUD for the stress-breaking mode: a 30-second countdown, the player's fever
 * gauge, the kill count, the coin total and a stack of up to five NPC HP bars. LateUpdate polls
 * InGameSystem every frame but rewrites a label or slider only when its cached value changes. The
 * static InGameSystemEvent events, added in OnEnable and removed in OnDisable, deliver damage,
 * next-target, critical-flash and fever-effect updates. The pause, auto-battle and speed buttons
 * change Time.timeScale and flags shared through MuhanDefine.Define.Instance. The Escape key opens
 * or closes a pause panel that is created on first use.
 */
using UnityEngine;
using System.Collections;

public class InGamePanelStress : MonoBehaviour
{
	public	UISprite	m_SP_Flash										= null;	
	public	GameObject	m_objFeverBackgroundEffect						= null;	

	public	UISlider	m_SliderPlayerFever								= null;	
	public	UISlider	m_SliderNPCHP									= null;
    public UISprite m_AttributeColorPlayer = null;

    
    public UISprite m_SP_InteractionPlayer= null;

	public UISprite[]	m_SpriteNPCHP									= null;

	public	UILabel[]	m_LabelRemainTime								= null;	
	public	UILabel		m_LabelGold										= null;
	public	UILabel		m_LabelNPCHP									= null;
	public	UILabel		m_LabelKillCount								= null;
	public	UILabel		m_LabelNotice									= null;
	public	UILabel		m_LabelBonusName								= null;

	public	UITexture	m_texPlayer										= null;
	public	UITexture	m_texNPC										= null;

	public	GameObject	m_BtnAuto										= null;	
	public	GameObject	m_BtnPause										= null;

	public	GameObject	m_objEnemy										= null;	
	public	GameObject	m_objNPCName									= null;
		
	public	Animation	m_AniNPCHP										= null;

	public	GameObject	m_BtnNormalSpeed								= null;
	public	GameObject	m_BtnFastSpeed									= null;

	public	UISysFontLabel	m_strNPCName = null;
		
	
	/// <summary>
	/// These hold the last shown values. LateUpdate compares them with the live values so the UI is
	/// written only on change.
	/// </summary>
	float m_PlayerFever													= 0;
	int m_KillCount														= 0;
	/// <summary>
	/// This is the number of NPC HP bar sprites in use, set by NEXT_CHARACTER_EVENT. UpdateHP
	/// divides the NPC's total HP by it.
	/// </summary>
	int m_iHpBarValue													= 0;

	AudioClip m_audioCoin												= null;
		
	/// <summary>
	/// The pause panel is created on the first pause and then reused, shown and hidden rather than
	/// destroyed.
	/// </summary>
	GameObject m_PanelPauseStress										= null;
	
	/////////////////////////////////////////////////////////////////////////////////////
	void Awake()
	{

            // The pause and auto handlers are attached once here, while the speed buttons are
            // attached and detached in OnEnable and OnDisable.
            UIEventListener.Get( m_BtnPause ).onClick							+= OnPause;
            UIEventListener.Get( m_BtnAuto ).onClick                            += OnAuto;


        // Starting at -1 makes the first LateUpdate write the fever slider and the kill label,
        // unless the live values are also -1.
        m_PlayerFever														= -1.0f;
		m_KillCount															= -1;
		m_iHpBarValue														= 0;

		// Sets the speed buttons and Time.timeScale from the stored InGameSpeed flag before the
		// first frame.
		SetGameSpeed();
	}

	void Start( )
	{
		InGameAudioManager.Instance.LoadAudioClipFromAssetBundle( "UI_CoinHit.ogg", INGAMEAUDIO_TYPE.EFFECT, out m_audioCoin );	

		if( MuhanDefine.Define.Instance.InGamePlayerAutoBattle == true )
			m_BtnAuto.animation.Play("BtnAutoActive");
		else
			m_BtnAuto.animation.Play("BtnAutoDefault");        

		MuhanDefine.iCharacterInfo playerChar								= InGameSystem.Instance.PlayerCharacter.GetCharacterInfo;			
		
		SetCharPortrait(ref m_texPlayer, playerChar.Grade, playerChar.strCharID );		

		int iCharacterType													= playerChar.ElementalType;		

		// An ElementalType of 0 or less hides the stance icon. Type n uses the elemental name at
		// index n-1, so type 1 maps to GetEleementalName(0).
		m_SP_InteractionPlayer.gameObject.SetActive( 0 < iCharacterType );

		if( 0 < iCharacterType )
		{
			m_SP_InteractionPlayer.spriteName										= "IconStance" + InGameDefine.GetEleementalName( iCharacterType - 1 );
			m_SP_InteractionPlayer.MakePixelPerfect();

            if (m_AttributeColorPlayer != null)
            {
                m_AttributeColorPlayer.color = MuhanDefine.Define.Instance.GetColorCharacterElementType(playerChar.ElementalType);
            }
        }		

		// The bonus label key and the NPC name row both depend on whether this is the NPC variant
		// of the stress mode. The name from UIPanelStressCharacter is shown only in that variant.
		m_LabelBonusName.text = Localization.instance.Get( MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_BreakDownStressForNPC ? "StressFree_Downcount" : "StressObjectNum" );

		m_objNPCName.SetActive( MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_BreakDownStressForNPC );

		if( m_objNPCName.activeSelf == true )
			m_strNPCName.Text = UIPanelStressCharacter._InputUserName;
}

	void SetCharPortrait(ref UITexture TextureChangePlayer, int nGrade, string strCharID )
	{
		TextureChangePlayer.mainTexture										= MuhanDefine.Define.Instance.GetCharPortrait(nGrade, strCharID, false );	
	}
	
	/////////////////////////////////////////////////////////////////////////////////////
	void OnEnable(){
		InGameAnimationEvent.MSG_INTRO_EVENT								+= MSG_INTRO_EVENT;
		InGameSystemEvent.KO_EVENT 											+= KO_EVENT;		
		InGameSystemEvent.DAMAGE_EVENT 										+= DAMAGE_EVENT;
		InGameSystemEvent.NEXT_CHARACTER_EVENT 								+= NEXT_CHARACTER_EVENT;

		InGameSystemEvent.CRITICAL_EFFECT_EVENT								+= PlayCriticalFlash;
		InGameSystemEvent.FEVER_EFFECT_EVENT								+= SetFeverBackgroundEffect;

		UIEventListener.Get( m_BtnNormalSpeed ).onClick						+= OnClickGameNormalSpeed;
		UIEventListener.Get( m_BtnFastSpeed ).onClick						+= OnClickGameFastSpeed;
	}
	
	/////////////////////////////////////////////////////////////////////////////////////
	void OnDisable(){
		InGameAnimationEvent.MSG_INTRO_EVENT 								-= MSG_INTRO_EVENT;
		
		InGameSystemEvent.KO_EVENT 											-= KO_EVENT;		
		InGameSystemEvent.DAMAGE_EVENT 										-= DAMAGE_EVENT;
		InGameSystemEvent.NEXT_CHARACTER_EVENT 								-= NEXT_CHARACTER_EVENT;

		InGameSystemEvent.CRITICAL_EFFECT_EVENT								-= PlayCriticalFlash;
		InGameSystemEvent.FEVER_EFFECT_EVENT								-= SetFeverBackgroundEffect;

		UIEventListener.Get( m_BtnNormalSpeed ).onClick						-= OnClickGameNormalSpeed;
		UIEventListener.Get( m_BtnFastSpeed ).onClick						-= OnClickGameFastSpeed;
	}

	//////////////////////////////////////////////////////////////////////////////////// 	
	void Update()
	{
		// With auto battle on, an Attack message is sent to the player control every frame once
		// the game is ready.
		if( InGameSystem.Instance.IsReady == true && MuhanDefine.Define.Instance.InGamePlayerAutoBattle == true )
			InGameSystem.Instance.m_PlayerControl.SendMessage("Attack");

		if( Input.GetKeyDown( KeyCode.Escape ) )
		{
			// Escape closes an open pause panel and restores the time scale to 1.5 or 1.0
			// according to InGameSpeed. Otherwise it pauses the game, like the pause button.
			if( null != m_PanelPauseStress && m_PanelPauseStress.activeSelf == true )
			{
				if( true == MuhanDefine.Define.Instance.InGameSpeed )
					Time.timeScale							= 1.5f;
				else
                { 
                    Time.timeScale                          = 1.0f;
                }
				m_PanelPauseStress.SetActive( false );
			}
			else
				OnPause( null );
							
		}
	}

	void LateUpdate()
	{
		TimeUpdate();
		PlayerFeverUpdate();
		
		KillUpdate();
		
		NPCHpUpdate();
	}
	
	//////////////////////////////////////////////////////////////////////////////////// 	
	void LoadandPlayPause(){
		// The panel is instantiated under the main UI root anchor at z -300 the first time only;
		// later pauses reactivate the same object.
		if( m_PanelPauseStress == null && m_PanelPauseStress == null ){
			m_PanelPauseStress										= InGameSystem.Instance.InstantiateMainPanelMember(
				"TestResources/Prefab/InGamePopup/PanelPauseStress",
				InGameSystem.Instance.m_InGameUI.GetMainUIRootAnchor._transform , new Vector3( 0f, 0f, -300.0f ) );
		}
		m_PanelPauseStress.SetActive( true );
	}

	void PlayerFeverUpdate()
	{
		if( m_PlayerFever != InGameSystem.Instance.FeverPlayerValue )
		{
			m_PlayerFever						= InGameSystem.Instance.FeverPlayerValue;			
			m_SliderPlayerFever.sliderValue		= m_PlayerFever;
		}
	}

	/////////////////////////////////////////////////////////////////////////////////////
	public void PlayCriticalFlash()
	{		
		StartCoroutine( DoFloash( 0.1f ) );
	}

	/// <summary>
	/// Fades the flash sprite from alpha 0.75 to 0 over fSec of scaled time. With fSec 0.1 and 0.05
	/// s elapsed, alpha is 0.05 / 0.1 * 0.75 = 0.375. Time.deltaTime follows Time.timeScale, so the
	/// fade runs faster at 1.5 speed and stalls while paused.
	/// </summary>
	IEnumerator DoFloash( float fSec ){
		float fOrgSec = fSec;
		float	fAlpha	= 0.75f;
		Color col = Color.white;
		col.a = fAlpha;
		while( fSec > 0.0f ){
			fSec -= Time.deltaTime;
			// Once the time is used up, the loop exits and the sprite is set fully transparent
			// below instead of being given a negative alpha.
			if( 0.0f >= fSec ){
				break;
			}
			col.a = fSec / fOrgSec * fAlpha;
			m_SP_Flash.color = col;
			yield return new WaitForEndOfFrame();
		}
		col.a = 0.0f;
		m_SP_Flash.color = col;
	}

	public void SetFeverBackgroundEffect( bool bOn )
	{
		m_objFeverBackgroundEffect.SetActive( bOn );
	}

	/////////////////////////////////////////////////////////////////////////////////////
	void NPCHpUpdate(){
	}	
	
	/////////////////////////////////////////////////////////////////////////////////////
	void TimeUpdate(){
		// This is the seconds left of a fixed 30-second round, truncated toward zero: a PlayTime
		// of 12.4 gives 17. Once the value turns negative, the labels keep their last text.
		int remainTime													= ( int )( 30f - InGameSystem.Instance.PlayTime );
		if( remainTime < 0 )											return;
		
		int r															= m_LabelRemainTime.Length;
		
		string strTime													= remainTime.ToString();
		
		// Every label in m_LabelRemainTime gets the same text.
		for( int i = 0; i < r; i++ ){
			m_LabelRemainTime[i].text									= strTime;
		}
	}
	
	void KillUpdate()
	{
		if( m_KillCount != InGameSystem.Instance.InGameRule.InGameKOCount ) {
			m_KillCount													= InGameSystem.Instance.InGameRule.InGameKOCount;
			m_LabelKillCount.text										= m_KillCount.ToString();
		}
	}

	/////////////////////////////////////////////////////////////////////////////////////
	void OnPause( GameObject go ){
		// Scaled time stops here; the Escape branch in Update restores it when it closes the
		// panel.
		Time.timeScale													= 0.0f;				
		LoadandPlayPause();
		
	}

	void OnAuto( GameObject go ){
		// Turning auto off also clears the animator's Defense flag; turning it on leaves the
		// animator alone.
		if( MuhanDefine.Define.Instance.InGamePlayerAutoBattle == true ){
			m_BtnAuto.animation.Play("BtnAutoDefault");
			
			MuhanDefine.Define.Instance.InGamePlayerAutoBattle = false;
			
			InGameSystem.Instance.PlayerCharacter.GetAnimator.SetBool("Defense", false );
		} else {
			m_BtnAuto.animation.Play("BtnAutoActive");			
			
			MuhanDefine.Define.Instance.InGamePlayerAutoBattle = true;			
		}
	}

	/// <summary>
	/// Splits the NPC's HP evenly across m_iHpBarValue bars. Example: TotalHP 7000 over 4 bars
	/// gives 1750 per bar. CurHP 4000 gives ceil(2.29) = 3, so bar index 2 is partial at (4000 -
	/// 2*1750) / 1750 ≈ 0.29, bars 0 and 1 are full and bar 3 is empty.
	/// </summary>
	void UpdateHP(){
		if( null == InGameSystem.Instance.NPCCharacter ){
			return;
		}
		float fCurHP	                    = InGameSystem.Instance.NPCCharacter.CurrentHP;
		float fTotalHP	                    = InGameSystem.Instance.NPCCharacter.TotalHP;
		
		float fCurRatio	                    = fCurHP / fTotalHP;
		
		m_SliderNPCHP.sliderValue			= fCurRatio;
		
		float fForRate                      = fTotalHP / m_iHpBarValue;
		// At an exact multiple such as CurHP 3500, ceil gives 2, so the top bar shows full (ratio
		// 1.0) rather than an extra empty bar.
		int iCurIndex							= ( int )Mathf.Ceil( fCurHP / fForRate );
		
		if( MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_BreakDownStressForNPC ||
		    MuhanDefine.StartGameInfo.GameType == SytaLin.EGAME_TYPE.eGameType_BreakDownStressForObject )
        {
			// In both stress-breaking modes, the label shows how many bars remain, counted before
			// the index is made zero-based.
			m_LabelNPCHP.text                                   = iCurIndex.ToString();			
        }

        iCurIndex--;
		
		float fLeftHp	                    = fCurHP - iCurIndex * fForRate;
		
		float fRatioHP	                    = fLeftHp / fForRate;
		
		// Bars below the current one are shown full.
		for( int i = 0; i < m_iHpBarValue; i++ )
		{
			if( i == iCurIndex )
			{
				m_SpriteNPCHP[i].fillAmount = fRatioHP;
			}
			else if( iCurIndex < i ){
				m_SpriteNPCHP[i].fillAmount = 0.0f;
			}
			else
			{
				m_SpriteNPCHP[i].fillAmount = 1.0f;
			}
		}
		
		// The low-HP animations restart on every UpdateHP call while the ratio stays at or below
		// 0.2, and the 10% clip takes priority.
		if( fCurRatio <= 0.1f )		m_AniNPCHP.Play("IngamePlayerDefault10");
		else if( fCurRatio <= 0.2f )	m_AniNPCHP.Play("IngamePlayerDefault20");
	}

	/////////////////////////////////////////////////////////////////////////////////////
	void MSG_INTRO_EVENT(bool bIntro)									{}	
	void KO_EVENT( Character koChar, Character nextChar )				{}	
	void DAMAGE_EVENT( BaseCharacter damageChar, int damage )			
	{
		// The hit is reported to the rule first, so the coin total read next already includes it.
		// The HP bars are then redrawn and the coin sound plays once per hit.
		InGameSystem.Instance.InGameRule.Damage( damage );
		
		m_LabelGold.text											= System.Convert.ToInt32( InGameSystem.Instance.InGameRule.Coin ).ToString();

        UpdateHP();

		AudioManager.Instance.PlayAudioClip( m_audioCoin );
	}	
	void NEXT_CHARACTER_EVENT( Character nextChar )
	{
		MuhanDefine.iCharacterInfo info										= nextChar.GetCharacterInfo;		
		SetCharPortrait(ref m_texNPC, info.Grade, info.strCharID );
		
		float fTotalHP														= nextChar.TotalHP;
		// There is one bar per 2000 HP, rounded up and capped at 5: 7000 HP gives 4 bars, and
		// 15000 HP gives ceil(7.5) = 8, which is capped to 5.
		int iTotalBarCount													= ( int )Mathf.Ceil( fTotalHP / 2000 );
		if( iTotalBarCount > 5 )
			iTotalBarCount													= 5;
		
		m_iHpBarValue														= iTotalBarCount;
		
		// Resets the low-HP animation for the new target before its bars are drawn.
		m_AniNPCHP.Play("IngamePlayerDefault");		
		UpdateHP();	
	}

	void SetGameSpeed(){
		if( true == MuhanDefine.Define.Instance.InGameSpeed )
		{
			m_BtnFastSpeed.SetActive( true );
			m_BtnNormalSpeed.SetActive( false );
			Time.timeScale							= 1.5f;
		}
		else
		{
			m_BtnFastSpeed.SetActive( false );
			m_BtnNormalSpeed.SetActive( true );
			Time.timeScale							= 1.0f;
		}
	}

	/// <summary>
	/// The visible button shows the current speed. Clicking the normal-speed button switches to
	/// 1.5x and shows the fast button, and OnClickGameFastSpeed does the reverse. The choice is
	/// stored in InGameSpeed, which SetGameSpeed and the Escape handler read.
	/// </summary>
	void OnClickGameNormalSpeed( GameObject go )
	{
		m_BtnNormalSpeed.SetActive( false );
		m_BtnFastSpeed.SetActive( true );
		MuhanDefine.Define.Instance.InGameSpeed	= true;
		Time.timeScale							= 1.5f;
	}
	
	void OnClickGameFastSpeed( GameObject go )
	{
		m_BtnFastSpeed.SetActive( false );
		m_BtnNormalSpeed.SetActive( true );
		MuhanDefine.Define.Instance.InGameSpeed	= false;
		Time.timeScale							= 1.0f;
	}
}
