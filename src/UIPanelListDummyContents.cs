/*
 * A placeholder block for one element type. It adds that element's portraits to the character
 * book's cache and sizes a dummy sprite to the height the real grid would take.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPanelListDummyContents : MonoBehaviour
{
	private const int m_contentsHeight = 100;

	public int m_type;

	public UISprite m_dummy;

	public GameObject m_currentContents;

	private int m_elementType;

	private UIPanelCharacterBook m_panelDic;

	private float m_totalHeight = 198f;

	private void Awake()
	{
		m_panelDic = UIPanelCharacterBook._PanelDic;
	}

	public void initializeCharacter(int elementType)
	{
		m_elementType = elementType;
		
		int iCount = 0;
		foreach(KeyValuePair<int, StaticData.iMuhan_BT_Char> data in StaticData.Instance.GetMuhanCharacters)
		{
			if(data.Value.ElementalType == elementType)
			{
				if(data.Value.IsExclude == 0)
				{
					m_panelDic.AddDeckPortrait(data.Value.ID, data.Value.strID);
					iCount++;
				}
			}
		}

		// Same layout as the real list: rows of seven at 100 units each, plus 120. For example, 8
		// characters give 320.
		m_totalHeight = 120 + (m_contentsHeight * ((iCount%7 == 0 ? (iCount/7) : ((iCount/7)+1))));

		// The sprite width is fixed at 680 and its height follows the computed total.
		m_dummy.transform.localScale = new Vector3(680.0f, m_totalHeight, 1.0f);
	}

	public float GetTotalHeight()
	{
		return m_totalHeight;
	}

	public int GetElementType()
	{
		return m_elementType;
	}
}
