/*
 * A popup panel that browses every non-excluded character, by element tab or all together, and
 * shows the chosen one as a rotatable 3D model with its speech line and skills. Awake wires the
 * close button, the six tab buttons and the scroll view callbacks. When the appear animation ends,
 * DidEndedAppearAnim raises m_isEntered, and the next LateUpdate runs SetEntered, which builds and
 * sorts the lists and opens the first tab. Choosing a character in SetDicCurrentCharacter fills in
 * its info and skills and arms the m_3dcharacterCount frame countdown. When that countdown reaches
 * zero, LateUpdate sets the speech text and loads the model, which Update then spins as the player
 * drags.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using SytaLin;

public class UIPanelCharacterBook : UIPopupPanel
{
	private const int m_maxCharContents = 24;
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so cells and lists created after this panel can reach
	/// it through this field.
	/// </summary>
	public static UIPanelCharacterBook _PanelDic = null;
	
	private void Awake()
	{
		_PanelDic = this;

		OnAwake();

		m_maingame = GameMain.GetGameMain();
		m_panel_msgbox = m_maingame.m_panel_msgbox;
		m_panel_loading = m_maingame.m_panel_loading;

		MuhanDefine.Define.Instance.AddClickEventListener(m_BtnClose, onClickClose);
		m_orgCamera = m_maingame.m_uicamera2d;
		m_character3dViewport.sourceCamera = m_orgCamera;

		m_scrollView.getProfileImage += getProfileImageURL;
		m_scrollView.cellForRowAtIndexPath += cellForRowAtIndexPath;
		m_scrollView.removeCellContents += remove_contents;
		m_scrollView.requestNextInformation += requestNextInformation;
		m_scrollView.requestPrevInformation += requestPrevInformation;

		// Handles tab buttons 0 to 5, so m_TabBtn needs at least six entries.
		for(int i=0; i<6; ++i)
		{
			MuhanDefine.Define.Instance.AddClickEventListener(m_TabBtn[i], onClickElementTab);
		}
	}

	IEnumerator SortLocalCharList(List<int> charIDList)
	{
		// The order is ascending BaseGrade, then descending four-digit ID prefix, then descending
		// ElementalType. Cells are drawn from the end of the list, so the highest grade comes
		// first on screen.
		charIDList.Sort(delegate(int x, int y)
		{
			StaticData.iMuhan_BT_Char xchar;
			StaticData.Instance.GetMuhan_BT_Char(x, out xchar);
			
			StaticData.iMuhan_BT_Char ychar;
			StaticData.Instance.GetMuhan_BT_Char(y, out ychar);
			
			string xID = xchar.strID;
			string yID = ychar.strID;
			// strID must start with four digits, or Substring or ToInt32 throws. For example,
			// "1203..." becomes 1203.
			xID = xID.Substring(0, 4);
			yID = yID.Substring(0, 4);
			
			int xiID = System.Convert.ToInt32(xID);
			int yiID = System.Convert.ToInt32(yID);
			
			//등급
			if(xchar.BaseGrade > ychar.BaseGrade)
				return 1;
			else if(xchar.BaseGrade < ychar.BaseGrade)
				return -1;
			
			//ID
			if(xiID < yiID)
				return 1;
			else if(xiID > yiID)
				return -1;
			
			//속성
			if(xchar.ElementalType < ychar.ElementalType)
				return 1;
			else if(xchar.ElementalType > ychar.ElementalType)
				return -1;
			
			return 0;
		});

		// The sort happens before this first yield, so StartCoroutine has already sorted the list
		// by the time it returns.
		yield return null;
	}

	private void FixNoneCharacterIndex()
	{
		// For each ID group with fewer than five entries, inserts enough zeros to make five,
		// placed before the first list value whose value/10 equals the key. For example, a count
		// of 3 inserts two zeros. Zero entries are drawn as hidden cells.
		foreach(KeyValuePair<int, int> info in m_dicElementCountByID)
		{
			if(info.Value <  5)
			{
				int index = m_listCharIDList.FindIndex(x=>(x/10 == info.Key));

				int addCount = 5 - info.Value;

				if(index >= 0)
				for(int i=0; i<addCount; ++i)
					m_listCharIDList.Insert(index, 0);
			}
		}
	}

	/// <summary>
	/// 컬렉션 획득여부
	/// </summary>
	/// <returns><c>true</c> if this instance is collected the specified idnr; otherwise, <c>false</c>.</returns>
	/// <param name="idnr">Idnr.</param>
	private bool isCollected(int idnr)
	{
		if(MuhanDefine.iLogin.Inst.ArrCollectCharListInfo.ContainsKey(idnr))
			return true;
		
		return false;
	}

	/// <summary>
	/// Fills one scroll cell. Row indices are reversed, so with 10 entries, indexPath 0 shows
	/// m_listTemporary[9]. Indices past the list are left untouched.
	/// </summary>
	private void cellForRowAtIndexPath(UICustomScrollView scrollView, UICustomDragPanelContents content, int indexPath)
	{
		if(content.m_cell == null)
			return;
		
		StartNetworkLoading();
		
		int listCount = m_listTemporary.Count;
		if(indexPath < listCount)
		{
			UIPanelTeamCharacterListContent portraitContent = (UIPanelTeamCharacterListContent)content.m_cell;
			int listIndex = listCount - indexPath - 1;
			int idnr = m_listTemporary[listIndex];
			if(idnr != 0)
			{
				StaticData.iMuhan_BT_Char mchar;
				StaticData.Instance.GetMuhan_BT_Char(m_listTemporary[listIndex], out mchar);

				MuhanDefine.iCharacterInfo info;
				mchar.Copy(out info);
			portraitContent.set_charinfo(info);
				// Characters that are not collected are tinted dark grey (0.2 for each channel).
				portraitContent.m_portrait.color = isCollected(info.CharID) ? Color.white : new Color(0.2f, 0.2f, 0.2f);
				// The click handler is attached only while onClick is still null, so a reused cell
				// never gets a second handler.
				if(content.GetComponentInChildren<UIPanelTeamCharacterListContent>() != null && 
				   UIEventListener.Get(content.gameObject).onClick == null)
				{
					UIEventListener.Get(content.gameObject).onClick = onClickCharPortrait;
				}
			}
			else
			{
				// A zero entry (the padding from FixNoneCharacterIndex) hides the portrait instead
				// of looking up a character.
				portraitContent.gameObject.SetActive(false);
			}
		}
		
		StopNetworkLoading();
	}
	
	private string getProfileImageURL(UICustomScrollView scrollView, int indexPath)
	{
		return string.Empty;
	}
	
	private void remove_contents(UICustomScrollView scrollView, int indexPath)
	{
	}
	
	private void requestNextInformation(UICustomScrollView scrollView)
	{
	}
	
	private void requestPrevInformation(UICustomScrollView scrollView)
	{
	}
	
	private void Start()
	{
		MuhanDefine.Define.Instance.SendGoogleAnalyticsEvent(new GAEvent("GAME_ACTION", "Character Book"));
		MuhanDefine.Define.Instance.SendGoogleAnalyticsScreen("Character Book");
		
		m_dragdummy.alpha = 0.0f;
	}
	
	private void OnEnable()
	{
		m_charParent.SetActive(false);

		animation.Stop();
		animation.Play("PopUp_DefaultIntro");
	}
	
	private void OnDestroy()
	{
		_PanelDic = null;
	}

	/// <summary>
	/// Reuses the model already under m_charParent when its Animator object's name contains the
	/// CharID padded to four digits (ID 12 matches "0012"). Otherwise it loads a new one.
	/// </summary>
	private IEnumerator setCharacter3D(MuhanDefine.iCharacterInfo ib)
	{
		m_charParent.SetActive(true);

		bool isCreate = true;
		Animator beforeAnimator = m_charParent.GetComponentInChildren<Animator>();
		if(null != beforeAnimator)
		{
			if(beforeAnimator.gameObject.name.Contains(ib.CharID.ToString("D4")))
			{
				isCreate = false;
			}
		}
		if(isCreate)
		{
			Vector3 vBackup = m_charParent.transform.localPosition;
			// The parent is parked 10000 units down while the model loads and its animation is
			// applied. It comes back only after one frame, so the model is not seen before it is
			// set up.
			m_charParent.transform.localPosition = new Vector3(0, -10000f, 0);
			m_maingame.load_character(ib, m_charParent.transform, LayerMask.NameToLayer("GUI3DViewport"), false, true);
			m_maingame.apply_characterAnim(m_charParent.GetComponentInChildren<Animator>(), false);
			yield return null;
				
			m_charParent.transform.localPosition = vBackup;
		}
	}
 
	/// <summary>
	/// A tap counts only if the tracked position is still within 2 units of where the press began.
	/// A larger drag, such as spinning the model, is not a tap.
	/// </summary>
	public bool IsTouched()
	{
		if(m_isTouched)
		{
			if((m_mouseposition - m_beginTouchPos).magnitude < 2.0f)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Writes m_isEntered, the flag LateUpdate uses to run SetEntered. UIPanelDeckContents passes
	/// false to cancel a pending run.
	/// </summary>
	public void SetTouched(bool eb)
	{
		m_isEntered = eb;
	}

	public Vector3 GetTouchPosition()
	{
		return m_mouseposition;
	}

	private void Update()
	{
		if(InputHelper.IsPressed)
		{
			m_isTouched = true;
			// Records where the press began. IsTouched measures distance from this point.
			m_beginTouchPos = InputHelper.TouchPos;
		}

		update_spin_character();
	}

	private void LateUpdate()
	{
		if(m_isEntered)
		{
			m_isEntered = false;
			SetEntered();
		}

		// Frame countdown armed by SetEntered (5) or SetDicCurrentCharacter (1). When it reaches
		// zero, the speech animation restarts, the text is set from the current character's
		// SpeechKey, and the 3D model loads.
		if(m_3dcharacterCount > 0)
		{
			if(--m_3dcharacterCount == 0)
			{
				if(m_strSpeech.transform.parent.animation != null)
				{
					m_strSpeech.transform.parent.animation.Stop();
					m_strSpeech.transform.parent.animation.Play();
				}
				m_strSpeech.text = Localization.instance.Get(m_charinfo.get_info().SpeechKey);
				StartCoroutine(setCharacter3D(m_charinfo.get_info()));
			}
		}
	}

	private void SetEntered()
	{
		int prevCharID = 0;
		int iCount = 0;

		// The lists are built only once. A later entry reuses them and only refreshes the count
		// label and the first tab.
		if(m_listCharIDList.Count == 0)
		{
			foreach(KeyValuePair<int, StaticData.iMuhan_BT_Char> data in StaticData.Instance.GetMuhanCharacters)
			{
				if(data.Value.IsExclude == 0)
				{
					m_totalCharacterCount++;
					
					string id = data.Value.strID;
					id = id.Substring(0, 4);
					
					int iID = System.Convert.ToInt32(id);
					// Counts runs of the same four-digit prefix in enumeration order. A run is
					// stored only when the prefix changes, so an ID that appears again later, not
					// next to its run, is added twice and Add throws.
					if(iID != prevCharID)
					{
						if(prevCharID != 0)
							m_dicElementCountByID.Add(prevCharID, iCount);
						
						prevCharID = iID;
						iCount = 1;
					}
					else
					{
						iCount++;
					}
					
					// Element types 1 to 5 each go to their own tab list. Every non-excluded
					// character also goes into m_listCharIDList, the list for tab 5.
					switch(data.Value.ElementalType)
					{
					case 1:
						m_listFire.Add(data.Key);
						break;
					case 2:
						m_listWater.Add(data.Key);
						break;
					case 3:
						m_listTree.Add(data.Key);
						break;
					case 4:
						m_listLight.Add(data.Key);
						break;
					case 5:
						m_listDark.Add(data.Key);
						break;
					}
					
					m_listCharIDList.Add(data.Key);
				}
			}
		
			StartNetworkLoading();
			
			StartCoroutine(SortLocalCharList(m_listFire));
			StartCoroutine(SortLocalCharList(m_listWater));
			StartCoroutine(SortLocalCharList(m_listTree));
			StartCoroutine(SortLocalCharList(m_listLight));
			StartCoroutine(SortLocalCharList(m_listDark));
			StartCoroutine(SortLocalCharList(m_listCharIDList));
			
			StopNetworkLoading();
		}

		// Shown as collected/total, for example "12/80".
		m_strTotalGetCharacter.text = MuhanDefine.iLogin.Inst.ArrCollectCharListInfo.Count + "/" + m_totalCharacterCount;
		
		// Starts a five-frame delay before the first model loads. SetDicCurrentCharacter, reached
		// through onClickElementTab, can shorten it to 1.
		m_3dcharacterCount = 5;
		
		// m_iCurrentTabIndex starts at -1, so tab 0 never matches it and the first tab always
		// opens.
		onClickElementTab(m_TabBtn[0]);
	}

	void update_spin_character()
	{
		if(InputHelper.IsPress)
		{
			if(m_dragcharacter == null)
			{
				m_mouseposition = InputHelper.TouchPos;
				
				Ray ray = m_maingame.m_uicamera2d.ScreenPointToRay(InputHelper.TouchPos);
				RaycastHit hit = new RaycastHit();
				// A drag starts only when the press hits the m_dragdummy collider.
				if(m_charParent != null && m_dragdummy.collider.Raycast(ray, out hit, 100000.0f))
				{
					m_dragcharacter = m_charParent;
				}
			}
			else
			{
				Vector3 movement = (m_mouseposition - InputHelper.TouchPos);
				
				if(movement.x != 0.0f)
				{
					float fRot_Speed = 1.0f;
					// Horizontal movement turns the model one degree per unit around Y. For
					// example, the touch moving 30 units left gives movement.x = 30, which turns
					// the model by 30°. Multiplying on the left applies the turn in the parent's
					// space.
					m_dragcharacter.transform.localRotation = Quaternion.Euler(0, (movement.x)*fRot_Speed, 0) * m_dragcharacter.transform.localRotation;
				}
				
				m_mouseposition = InputHelper.TouchPos;
			}
		}
		else
		{
			// Releasing ends the drag, so the next press must hit the dummy again.
			m_dragcharacter = null;
		}
	}

	public override void EnterPanel()
	{
		m_popuppanelEntered = true;

		int charID = 0;
		foreach(KeyValuePair<int, StaticData.iMuhan_BT_Char> data in StaticData.Instance.GetMuhanCharacters)
		{
			if(data.Value.ElementalType == 1)
			{
				charID = data.Value.ID;
				break;
			}
		}

		// Hands the viewport camera setup to the base panel as the panel opens.
		SetViewportCameraToGameMain();
	}

	public override void DidEndedAppearAnim()
	{
		// Defers SetEntered to the next LateUpdate, after the intro animation has finished.
		m_isEntered = true;
	}

	public override void ExitPanel()
	{
		m_popuppanelEntered = false;
	}
	
	public override void ReponseMessageBox(int clickType)
	{
		
	}

	/// <summary>
	/// Loads a portrait only for an ID not yet cached. A null texture is not stored, so it is
	/// requested again on the next call.
	/// </summary>
	public void AddDeckPortrait(int charID, string strCharID)
	{
		if(!m_arrDicPortrait.ContainsKey(charID))
		{
			Texture texture = MuhanDefine.Define.Instance.GetPortraitDeck(strCharID);
			if(texture != null)
			{
				m_arrDicPortrait.Add(charID, texture);
			}
		}
	}

	public Texture GetDeckPortrait(int charID)
	{
		Texture texture;
		if(m_arrDicPortrait.TryGetValue(charID, out texture))
			return texture;
		
		return null;
	}

	/// <summary>
	/// ID 0 (a padding cell) is ignored. Choosing the character already shown returns early, so
	/// nothing reloads.
	/// </summary>
	public void SetDicCurrentCharacter(int charID)
	{
		if (charID == 0)
		{
			return;
		}
		if (StaticData.Instance.CreateCharacter(charID, out _cinfo, 0))
		{
			if (m_charinfo.get_info().CharID == _cinfo.CharID)
			{
				return;
			}

			StaticData.iMuhan_BT_Char mchar;
			StaticData.Instance.GetMuhan_BT_Char(_cinfo.CharID, out mchar);
			// Grade 7 characters are shown at level 50 and grade 7. All others are shown at level
			// 40 and grade 6.
			byte Grade = _cinfo.Grade == 7 ? (byte)50 : (byte)40;
			// Lets the next LateUpdate load the model and speech.
			m_3dcharacterCount = 1;
			
			_cinfo.Lev = Grade;
			_cinfo.Grade = _cinfo.Grade == 7 ? (byte)7 : (byte)6;
			m_charinfo.set_charinfo(_cinfo);

			Dictionary<int, CSkillInfo> sskillInfo = GameMain.SetSkillSort(mchar, _cinfo);
			_cinfo.Skill.Clear();
			// Skill slots are filled by sorted key 0, 1, … up to the skill count. Slots beyond
			// that are hidden. An index below the count but missing from the dictionary leaves its
			// slot as it was.
			for (int i=0; i<m_slot_skill.Length; ++i)
			{
				if (i < sskillInfo.Count)
				{
					CSkillInfo sskill;
					if (sskillInfo.TryGetValue(i, out sskill))
					{
						m_slot_skill[i].initialize(sskill.i32SkillID, _cinfo);
						m_slot_skill[i].gameObject.SetActive(true);
					}
				}
				else
				{
					m_slot_skill[i].gameObject.SetActive(false);
				}
			}
		}
	}

	private void onClickClose(GameObject go)
	{
		m_maingame.playAudioClip("UI_Cancel.ogg");
		// The close itself is handed to the button's animation handler through SendMessage.
		go.SendMessage("onAnimActivityTriggerEvent");
	}

	private void onClickCharPortrait(GameObject go)
	{
		UICustomDragPanelContents content = go.GetComponent<UICustomDragPanelContents>();
		UIPanelTeamCharacterListContent portraitContent = content.GetComponentInChildren<UIPanelTeamCharacterListContent>();
		// Assumes the clicked object has a UICustomDragPanelContents with a portrait child, which
		// cellForRowAtIndexPath checks before attaching this handler.
		SetDicCurrentCharacter(portraitContent.get_info().CharID);
	}

	private void onClickElementTab(GameObject go)
	{
		for(int i=0; i<m_TabBtn.Length; ++i)
		{
			if(go == m_TabBtn[i])
			{
				// Clicking the tab that is already current stops the loop, so no rebuild happens
				// and later toggles are left as they are.
				if(i == m_iCurrentTabIndex)
				{
					break;
				}

				m_scrollView.RemoveAllObject();
				m_TabBtn[i].GetComponent<UITogglebox>().isChecked = true;
				// Tabs 0 to 4 map to element types 1 to 5. Tab 5 shows every character.
				switch(i)
				{
				case 0:
					m_listTemporary = m_listFire;
					break;
				case 1:
					m_listTemporary = m_listWater;
					break;
				case 2:
					m_listTemporary = m_listTree;
					break;
				case 3:
					m_listTemporary = m_listLight;
					break;
				case 4:
					m_listTemporary = m_listDark;
					break;
				case 5:
					m_listTemporary = m_listCharIDList;
					break;

				}
				m_scrollView.initialize(m_listTemporary.Count, true);
				// Selects the last entry, which is the first row on screen because rows are
				// reversed. The chosen list must be non-empty.
				SetDicCurrentCharacter(m_listTemporary[m_listTemporary.Count-1]);
			}
			else
			{
				m_TabBtn[i].GetComponent<UITogglebox>().isChecked = false;
			}
		}
	}

	public UISprite m_dragdummy;
	public UISkillSlot[] m_slot_skill;
	public UIPanel m_panelListContentsCharacter;
	public UIPanel m_panelListContentsDeck;

	public GameObject m_charViewport;
	public GameObject m_deckViewport;

	public GameObject m_BtnClose;
	public UICharacterInfo m_charinfo;

	public UILabel m_strTotalGetCharacter;

	public GameObject m_charParent;

	public Camera m_orgCamera;

	public UILabel m_strSpeech;

	public GameObject[] m_TabBtn;

	public MuhanDefine.iCharacterInfo _cinfo = new MuhanDefine.iCharacterInfo();
	
	public UIViewport	m_character3dViewport;
	public UIViewport	m_characterListViewport;
	public UIViewport	m_deckListViewport;
	
	private bool m_isLoadedCharacters;

	public UICustomScrollView m_scrollView;

	private Dictionary<int, Texture> m_arrDicPortrait = new Dictionary<int, Texture>();

	private GameMain	m_maingame;

	/// <summary>
	/// Frames left before LateUpdate loads the current character's model. Zero means idle.
	/// </summary>
	private int m_3dcharacterCount = 0;
	private GameObject m_dragcharacter = null;
	private Vector3	m_mouseposition = Vector3.zero;
	private Vector3	m_beginTouchPos = Vector3.zero;
	private bool m_isTouched = false;

	/// <summary>
	/// Points at one of the lists below rather than a copy. The scroll cells read it by reversed
	/// index.
	/// </summary>
	private List<int>	m_listTemporary = new List<int>();
	private List<int>	m_listCharIDList = new List<int>();
	/// <summary>
	/// Number of characters for each four-digit strID prefix, filled by SetEntered.
	/// </summary>
	private Dictionary<int, int> m_dicElementCountByID = new Dictionary<int, int>();
	private List<int>	m_listFire	= new List<int>();
	private List<int>	m_listWater	= new List<int>();
	private List<int>	m_listTree	= new List<int>();
	private List<int>	m_listLight = new List<int>();
	private List<int>	m_listDark	= new List<int>();
	private int			m_iCurrentTabIndex = -1;

	private int m_totalCharacterCount = 0;
}
