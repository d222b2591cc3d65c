/*
 * Fills and handles one row of the stage list in UIPanelMainStage. The panel calls
 * initializeContents for story rows or initializeContentsSpecial for special rows. Each reads
 * static stage data for GameMain.m_selectAct and shows the NPC level range, portraits with element
 * icons, stamina cost, title, and lock or new markers. Those calls also set m_isSpecial and
 * m_idnr, which onClickSelectStageEntry later uses to look the stage up again. Entering a stage
 * stores the stage and its stamina cost in GameMain statics and then sends an animation trigger
 * message to the clicked object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using MuhanDefine;

public class UIPanelMainStageContents : UICustomCell
{
	// 스테이지 고유값. 고유ID로써 레벨과는 다른값이다.
	public int m_idnr = 0 ;
	
	public UILabel 		m_strStageNo; // 순서 ID없이 표시되는 스테이지 번호.
	public GameObject	m_objClickObject;
	public GameObject 	m_stageNewIcon;
	
	
	public UILabel 		m_strTitle;
	public GameObject 	m_butEntry;
	private GameMain m_maingame = null;

	public GameObject m_lockObj;

	public UITexture[] m_typicalNPC;
	public UISprite[] m_typicalNPCStance;
	public UISprite[] m_typicalNPCStanceFrame;
	public GameObject[] m_objectNPC;


	public UILabel m_strDeductStamina;
	public GameObject m_stageiden;
	public UILabel m_strClearPersent;
	public UISprite[] m_starSprites;
	public UISlider m_stageSlider;
	public UISprite m_actTypeSprite;
	public UILabel m_strStageNpcLev;
	public UISprite m_actDifficultColor;

	private int m_isSpecial; // 0:normal, 1:special
	
	#region GameObject Methods 
	void Awake()
	{
		m_maingame = GameMain.GetGameMain();
		Define.Instance.AddClickEventListener(m_butEntry, onClickSelectStageEntry); 
		Define.Instance.AddClickEventListener(m_objClickObject, onClickStageClearContent);
	}
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
#endregion // MonoBehaviour's Method
	/// <summary>
	/// A stage is open if it is cleared, is the act's first stage, or follows a cleared stage
	/// (stageID - 1).
	/// </summary>
	private bool isCanEnterStage(int actID, int stageID)
	{
		int firstStageID = StaticData.Instance.getFirstStageID(actID);
		int prevStageID = stageID - 1;
				
		if( iLogin.Inst.isClearStage(actID, stageID) > 0 ) return true;
		if( stageID == firstStageID ) return true;
		if( iLogin.Inst.isClearStage(actID, prevStageID) > 0 ) return true;
		
		return false;
	}

	public void initializeContentsSpecial(int stageID, int index)
	{
		m_isSpecial = 1;
		m_idnr = stageID;
		m_strStageNo.text = index.ToString("D2");
		// The alternate row marker follows the parity of the stage id here, but of the row index
		// in story mode.
		if( m_stageiden != null)
			m_stageiden.SetActive(stageID % 2 == 0);
		
		iStageData stageData;		
		// Searches for the special stage matching both the current act and stageID. If none
		// matches, the portraits, level range and title keep their previous content.
		for(int i = 0 ;i < StaticData.Instance.GetSpecialStage.Count ; i ++)
		{
			stageData = StaticData.Instance.GetSpecialStage[i];
			if(stageData.ActID == GameMain.m_selectAct
				&& stageID == stageData.StageID
				)
			{				
				List<int> arrNPC = new List<int> ();				
				// NPC ids and levels are gathered back to front, skipping entries that are zero or
				// negative.
				for(int j = stageData.NormalNPC.Length - 1; j >= 0 ; j-- )
				{
					if(stageData.NormalNPC[j] > 0 )
						arrNPC.Add(stageData.NormalNPC[j]);
				}
				List<int> arrNPCLev = new List<int> ();				
				for(int j = stageData.NormalNPCLevel.Length - 1; j >= 0 ; j-- )
				{
					if(stageData.NormalNPCLevel[j] > 0 )
						arrNPCLev.Add(stageData.NormalNPCLevel[j]);
				}
				int nMinLev = 0;
				int nMaxLev = 0;
				GetNpcLev( ref arrNPCLev, out nMinLev, out nMaxLev );
				if( m_strStageNpcLev != null ) m_strStageNpcLev.text = nMinLev + "~" + nMaxLev;
				
				setNPCPortrait(stageData.DecStaminaCnt, arrNPC.ToArray());
				arrNPC = null;
				
				if( m_strTitle != null ) m_strTitle.text = Localization.instance.Get(stageData.DescKey);
				
				break;
				
			}
		}

		// Special stages are never locked; only the new icon depends on the clear state.
		bool b = true;
		int c = iLogin.Inst.isClearStage(GameMain.m_selectAct, m_idnr);
		if(m_lockObj != null) m_lockObj.SetActive( !b );
		if(m_butEntry != null) m_butEntry.SetActive(b);
		if(m_stageNewIcon != null) m_stageNewIcon.SetActive( c == 0 );
		if(m_actTypeSprite != null) m_actTypeSprite.color = new Color(1.0f, 0.53f, 0.19f, 1.0f);
	}

	/// <summary>
	/// With an empty list, the results stay at 9999999 and 0, so the label reads 9999999~0.
	/// </summary>
	void GetNpcLev( ref List<int> arrNPC, out int nMinLev, out int nMaxLev )
	{
		nMinLev = 9999999;
		nMaxLev = 0;
		int nSize = arrNPC.Count;
		for(int i = 0; i < nSize; i++)
		{
			if( arrNPC[i] <= nMinLev ) nMinLev = arrNPC[i];
			if( arrNPC[i] >= nMaxLev ) nMaxLev = arrNPC[i];
		}
	}
	
	public void initializeContents(int index)
	{
		m_isSpecial = 0;
		m_idnr = index+1;
		m_strStageNo.text = m_idnr.ToString("D2");
		if( m_stageiden != null)
			m_stageiden.SetActive(index % 2 == 0);
		// 스테이지 정보를 가져온다.
		iStageData stageData = StaticData.Instance.get_stageinfo(GameMain.m_selectAct,m_idnr);
		
		List<int> arrNPC = new List<int> ();				
		for(int i = stageData.NormalNPC.Length - 1; i >= 0 ; i-- )
		{
			if(stageData.NormalNPC[i] > 0 )
				arrNPC.Add(stageData.NormalNPC[i]);
		}
		
		List<int> arrNPCLev = new List<int> ();				
		for(int i = stageData.NormalNPCLevel.Length - 1; i >= 0 ; i-- )
		{
			if(stageData.NormalNPCLevel[i] > 0 )
				arrNPCLev.Add(stageData.NormalNPCLevel[i]);
		}
		int nMinLev = 0;
		int nMaxLev = 0;
		GetNpcLev( ref arrNPCLev, out nMinLev, out nMaxLev );
		if( m_strStageNpcLev != null ) m_strStageNpcLev.text = nMinLev + "~" + nMaxLev;
		
		setNPCPortrait(stageData.DecStaminaCnt, arrNPC.ToArray());

		arrNPC = null;

		// Story stages unlock in order; see isCanEnterStage.
		bool b = isCanEnterStage(GameMain.m_selectAct, m_idnr);
		int c = iLogin.Inst.isClearStage(GameMain.m_selectAct, m_idnr);
		if(m_lockObj != null) m_lockObj.SetActive( !b );
		if(m_butEntry != null) m_butEntry.SetActive(b);
		if(m_stageNewIcon != null) m_stageNewIcon.SetActive( c == 0 );
		if(m_actTypeSprite != null) m_actTypeSprite.color = new Color(0.1f, 0.71f, 1.0f, 1.0f);
		if(m_strTitle != null) m_strTitle.text = Localization.instance.Get(stageData.DescKey);

		if(m_actDifficultColor != null)
		{
			// Indexed by the act type's stored difficulty, so that value must be 0 to 2.
			Color[] _highlightColor = new Color[] {
				new Color(0.6431373f, 0.9411765f, 0.17254902f, 1f), // A5F02B
				new Color(0.101960786f, 0.7137255f, 1f, 1f), // 1AB6FF
				new Color(0.98039216f, 0.3529412f, 1.8196079f) // FA5AFF
			};
			int actType = Define.Instance.GetGameAct(GameMain.m_selectAct);
			int stageDifficult = GameMain.m_selectDifficulty[actType];
			m_actDifficultColor.color = _highlightColor[stageDifficult];
		}
	}

	private void setNPCPortrait(int DecStaminaCnt, int[] NormalNPC)
	{
		if(m_strDeductStamina != null) m_strDeductStamina.text = DecStaminaCnt.ToString();

		// Portraits are set up only when there is more than one portrait slot. The loops below
		// index up to eight slots in each slot array.
		if(m_typicalNPC != null && m_typicalNPC.Length > 1)
		{
			for(int i=0; i<8; i++)
			{
				m_typicalNPC[i].mainTexture = null;
			}
			List<string> ReqLists = new List<string> ();
			for(int i=0; i<NormalNPC.Length; i++)
			{
				StaticData.iMuhan_BT_Char cd;

				if(NormalNPC[i] > 0 && i < 8)
				{
					if( StaticData.Instance.GetMuhanCharacters.TryGetValue(NormalNPC[i], out cd) == true)
					{
						ReqLists.Add(cd.strID + ".png");		
											
						// ElementalType indexes this table, so type 0 gives an empty sprite name.
						string[] element = new string[]{string.Empty, "IconStanceFire", "IconStanceWater", "IconStanceTree", "IconStanceLight", "IconStanceDark"};
						m_typicalNPCStanceFrame[i].color = Define.Instance.GetColorCharacterElementType(cd.ElementalType);
						m_typicalNPCStance[i].spriteName = element[cd.ElementalType];
						m_typicalNPCStance[i].MakePixelPerfect();	
					}
				}
			}
			// Textures are requested from the named asset bundle, then assigned by each NPC's
			// position in NormalNPC. An empty result leaves every slot without a texture.
			Texture[] portraitTextures = Define.Instance.LoadTexturesFromAssetBundle(ReqLists.ToArray(), "portraitDeckData.ab");

			if(portraitTextures.Length > 0)
				for(int i=0; i<NormalNPC.Length; i++)
					if(NormalNPC[i] > 0 && i < 8 && i < portraitTextures.Length)
					{
						m_objectNPC[i].SetActive(true);
						m_typicalNPC[i].mainTexture = portraitTextures[i];
					}
			ReqLists = null;
			portraitTextures = null;

			// Slots from NormalNPC.Length - 1 up to the eighth that still have no texture are
			// hidden.
			for(int i=Math.Max(0, NormalNPC.Length-1); i<8; i++)
			{
				if(m_typicalNPC[i].mainTexture == null)
					m_objectNPC[i].SetActive(false);
			}
		}
	}

#region Button p/r Action
	void onClickSelectStageEntry(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg");
		int staminaCount;
		// Special stages are read by act and m_idnr into a fresh record, and story stages through
		// get_stageinfo. Both branches report the act and stage to Google Analytics.
		if(m_isSpecial > 0)
		{
			iStageData stageData;
			stageData = new iStageData();

			StaticData.Instance.get_specialStageInfo( GameMain.m_selectAct, m_idnr, ref stageData );
			staminaCount = stageData.DecStaminaCnt;
			Define.Instance.SendGoogleAnalyticsEvent(new GAEvent("GAME_ACTION", "Special", string.Format("act:{0}, stg:{1}", stageData.ActID, stageData.StageID) ));
		}
		else
		{
			iStageData stageData = StaticData.Instance.get_stageinfo(GameMain.m_selectAct,m_idnr);
			staminaCount = stageData.DecStaminaCnt;
			Define.Instance.SendGoogleAnalyticsEvent(new GAEvent("GAME_ACTION", "Normal", string.Format("act:{0}, stg:{1}", stageData.ActID, stageData.StageID) ));
		}
		m_maingame.playAudioClip("UI_MenuOpen.ogg");
		GameMain.m_selectstage =  m_idnr;
		GameMain._DeductStaminaNum = staminaCount;
		// DontRequireReceiver lets the message go out even when nothing on the object handles it.
		go.SendMessage("onAnimActivityTriggerEvent", SendMessageOptions.DontRequireReceiver);
	}
	
	void onClickStageClearContent(GameObject go)
	{
		go.SendMessage("onAnimActivityTriggerEvent");
	}
#endregion
}
