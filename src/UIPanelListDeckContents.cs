/*
 * A grid of up to 30 deck cells for a combination list. Awake creates or reuses all the cells,
 * named DeckContents00 to 29, and leaves each one inactive. updateDeck reloads the portrait of
 * every cell. LateUpdate sends OnLastPositionShow once the draggable camera drops below this
 * object, then clears its flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPanelListDeckContents : MonoBehaviour
{
	private const int m_contentsHeight = 100;
	private const int MaxContents = 30;

	public UILabel m_strDeckTitle;
	public UILabel m_strStatusTitle;
	public UILabel m_strCombPoint;
	public UIGrid m_deckGrid;
	public UILabel m_strMemberCount;
	
	public GameObject m_contents;
	public GameObject m_eventReceiver;

	public bool m_isActive;

	public bool m_isLastPosition;

	private int m_combiIDX;
		
	public UIDraggableCamera m_draggableCamera;

	private float m_totalHeight = 198f;

	private List<UIPanelDeckContents> m_deckContents = new List<UIPanelDeckContents>();

	private void Awake()
	{
		Transform grid = m_deckGrid.transform;
		Transform ta;
		string str = string.Empty;
		for(int i=0; i < MaxContents; ++i)
		{
			str ="DeckContents" + i.ToString("D2");
			ta = grid.FindChild(str);
			GameObject item = null;
			if(null != ta)
			{
				item = ta.gameObject;
			}
			else
			{
				// The first slot uses the template itself, and the rest are clones of it.
				item = i == 0 ? m_contents : Instantiate(m_contents) as GameObject;
			}
			item.name = str;	
			item.transform.parent = m_deckGrid.transform;
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.zero;
			item.SetActive(false);
			
			UIPanelDeckContents com = item.GetComponent<UIPanelDeckContents>();
			if(com != null)
			{
				m_deckContents.Add(com);
			}
		}
	}

	public void initialize(int combiIDX)
	{
	}

	public void updateDeck()
	{
		// Without includeInactive, GetComponentsInChildren skips inactive objects, so only visible
		// cells are refreshed.
		UIPanelDeckContents[] deckContent =	m_deckGrid.GetComponentsInChildren<UIPanelDeckContents>();
		foreach(UIPanelDeckContents content in deckContent)
		{
			content.updateDeckPortrait();
		}
	}
		
	public float GetTotalHeight()
	{
		return m_totalHeight;
	}
	
	private void LateUpdate()
	{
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
