/*
 * A grid cell that shows one character's deck portrait and grade, and selects that character in
 * the character book when tapped or clicked. Awake takes the book from
 * UIPanelCharacterBook._PanelDic, so the book must already exist. initialize reads the portrait
 * from the book's cache, so AddDeckPortrait has to run first for that character.
 */
using UnityEngine;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using ICSharpCode.SharpZipLib.Zip;
using SytaLin;

public class UIPanelDeckContents : UICustomCell
{
	public GameObject m_objMaxLv;
	public UISprite m_grade;
	public UITexture m_portrait;

	private int m_charID;
	private string m_strChaID;
	private float m_pressedTime;
	
	private UIPanelCharacterBook m_panelDic;
	private GameMain m_maingame;

	private void Awake()
	{
		m_maingame = GameMain.GetGameMain();
		m_panelDic = UIPanelCharacterBook._PanelDic;
		
		MuhanDefine.Define.Instance.AddClickEventListener(gameObject, onClickPortrait);
	}

	private void LateUpdate()
	{
		if(InputHelper.IsPressed)
		{
			// While a press is held, this keeps updating, so on release it holds the time of the
			// last pressed frame.
			m_pressedTime = Time.realtimeSinceStartup;	
		}
		else if(InputHelper.IsPressedUP && m_panelDic.IsTouched())
		{
			float pressedDuration = Time.realtimeSinceStartup - m_pressedTime;
			// A release counts only if the book reports little movement, the press lasted under
			// 0.5 seconds, and a ray from the touch point hits this cell. It then clears the
			// book's pending-entry flag and selects this character.
			if(pressedDuration < 0.5f)
			{
				RaycastHit hit = new RaycastHit();
				Ray ray = m_maingame.m_uicamera2d.ScreenPointToRay(m_panelDic.GetTouchPosition());
				if(this.collider.Raycast(ray, out hit, 100000.0f))
				{
					m_panelDic.SetTouched(false);
					onClickPortrait(gameObject);
				}
			}
		}

	}

	public void initialize(int charID)
	{
		m_charID = charID;

		StaticData.iMuhan_BT_Char chardata;
		if(StaticData.Instance.GetMuhanCharacters.TryGetValue(m_charID, out chardata))
		{
			bool isOpen = false;
			bool isLimit = false;
			m_strChaID = chardata.strID;
			m_portrait.mainTexture = m_panelDic.GetDeckPortrait(chardata.ID);
			m_portrait.color = isOpen ? Color.white : Color.gray;
			// The sprite name is "IconGrade" followed by the character's grade string.
			m_grade.spriteName = "IconGrade" + chardata.GetGradeString(false);
			m_grade.MakePixelPerfect();
			m_objMaxLv.SetActive(isLimit);
			
			UILabel levelLabel = m_objMaxLv.GetComponentInChildren<UILabel>();
			if(levelLabel != null)
			{
				levelLabel.text = "30";
			}
		}
	}

	public void updateDeckPortrait()
	{
		// Loads the portrait directly by strID instead of from the book cache.
		m_portrait.mainTexture = MuhanDefine.Define.Instance.GetPortraitDeck(m_strChaID);
	}
	
	private void onClickPortrait(GameObject go)
	{
		m_maingame.playAudioClip("UI_Select.ogg");

		m_panelDic.SetDicCurrentCharacter(m_charID);
	}
}
