/*
 * Builds and fills a grid of deck cells for one element type, with a title, a comment, a
 * collected/total count and a computed height. createContents must run before initialize, because
 * initialize indexes the cell list that createContents fills. LateUpdate sends OnLastPositionShow
 * once the draggable camera moves below this block.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPanelListCharacterContents : MonoBehaviour
{
	private const int m_contentsHeight = 100;
	private const int MaxContents = 30;

	public UILabel m_strDeckTitle;
	public UILabel m_strDeckComment;
	public UILabel m_strCharacterCount;
	public UIGrid m_deckGrid;
	
	public GameObject m_contents;
	public GameObject m_eventReceiver;

	public bool m_isActive;
	public bool m_isLastPosition;

	private int m_elementType;
	
	public UIDraggableCamera m_draggableCamera;

	private float m_totalHeight = 198f;

	private List<UIPanelDeckContents> m_deckContents = new List<UIPanelDeckContents>();

	private void Awake()
	{
	}
	
	private void Start () 
	{
	}

	/// <summary>
	/// Reuses existing children named DeckContents00, 01, … or creates them. Index 0 uses the
	/// m_contents template itself, and later indices clone it. Named leftovers up to 30 are then
	/// hidden, stopping at the first missing name.
	/// </summary>
	public void createContents(int elementType)
	{
		int iCount = 0;
		foreach(KeyValuePair<int, StaticData.iMuhan_BT_Char> data in StaticData.Instance.GetMuhanCharacters)
		{
			if(data.Value.ElementalType == elementType)
			{
				if(data.Value.IsExclude == 0)
				{
					iCount++;
				}
			}
		}

		Transform grid = m_deckGrid.transform;
		Transform ta;
		string str = string.Empty;
		for(int i=0; i<iCount; ++i)
		{
			str = "DeckContents" + i.ToString("D2");
			ta = grid.FindChild(str);
			GameObject item = null;
			if(null != ta)
			{
				item = ta.gameObject;
			}
			else
			{
				item = i == 0 ? m_contents : Instantiate(m_contents) as GameObject;
			}
			item.name = str;
			item.transform.parent = m_deckGrid.transform;
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.zero;
			
			UIPanelDeckContents com = item.GetComponent<UIPanelDeckContents>();
			if(com != null)
			{
				m_deckContents.Add(com);
			}
		}

		for(int i=iCount; i<MaxContents; ++i)
		{
			str = "DeckContents" + i.ToString("D2");
			ta = grid.FindChild(str);
			if(null != ta)
			{
				ta.gameObject.SetActive(false);
			}
			else
			{
				break;
			}
		}
	}

	public void initialize(int elementType)
	{
		m_elementType = elementType;
		// The keys use the element as two digits. For example, element 3 gives
		// "CombiDescKey_1103".
		m_strDeckTitle.text = Localization.instance.Get("CombiDescKey_11" + m_elementType.ToString("D2"));
		m_strDeckComment.text = Localization.instance.Get("TeamDescKey_11" + m_elementType.ToString("D2"));

		int iCount = 0;
		int iOpenCount = 0;
		foreach(KeyValuePair<int, StaticData.iMuhan_BT_Char> data in StaticData.Instance.GetMuhanCharacters)
		{
			if(data.Value.ElementalType == elementType)
			{
				if(data.Value.IsExclude == 0)
				{
					UIPanelDeckContents deckContent = m_deckContents[iCount++];
					if(deckContent != null)
					{
						deckContent.gameObject.SetActive(true);
						deckContent.initialize(data.Value.ID);

						if(MuhanDefine.iLogin.Inst.ArrCollectCharListInfo.ContainsKey(data.Value.ID))
						{
							iOpenCount++;
						}
					}
				}
			}
		}
		
		for(int i=iCount; i<MaxContents; ++i)
		{
			if(i >= m_deckContents.Count)
				break;
			m_deckContents[i].gameObject.SetActive(false);
		}

		m_strCharacterCount.text = iOpenCount + "/" + iCount.ToString();
		// Rows of seven at 100 units each, plus 120. For example, 15 characters give 3 rows and a
		// height of 420, and 14 give 2 rows and 320.
		m_totalHeight = 120 + (m_contentsHeight * ((iCount%7 == 0 ? (iCount/7) : ((iCount/7)+1))));
		m_deckGrid.repositionNow = true;
	}

	public float GetTotalHeight()
	{
		return m_totalHeight;
	}

	private void LateUpdate()
	{
		// Fires once: the flag is cleared after the message is sent and must be set again to
		// repeat.
		if(m_isLastPosition)
		{
			if(m_draggableCamera)
			{
				if(m_draggableCamera.transform.position.y < this.transform.position.y)
				{
		            if (null != m_eventReceiver)
		            {
		               	m_eventReceiver.SendMessage("OnLastPositionShow", SendMessageOptions.DontRequireReceiver);
		            }
		            m_isLastPosition = false;
				}
			}
		}
	}
}
