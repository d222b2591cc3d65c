/*
 * Shows a result in one of two layouts. When the rune's Slot is above -1, a multi slot shows the
 * resulting gem's contents and the material count; otherwise a single slot shows only the material
 * count.
 */
using UnityEngine;
using MuhanDefine;

public class UIResultDevide:MonoBehaviour
{
    public GameObject       m_SingleSlot;
    public GameObject       m_MultiSlot;
    
    public UILabel          m_strMultiMatNum;
    public UILabel          m_strSingleMatNum;

    public UIPanelInventoryGemContents m_GemContents;

    public void Init(ref iRuneInfo _ReslutRuneInfo, int nMatNum)
    {
        if( _ReslutRuneInfo.Slot > -1 )
        {
            SetSlot(true); // multi slot
            m_GemContents.initialize(ref _ReslutRuneInfo, false);
            m_strMultiMatNum.text = nMatNum.ToString();
        }
        else
        {
            SetSlot(false); // single slot
            m_strSingleMatNum.text = nMatNum.ToString();
        }

    }

    void SetSlot( bool bIsMultiSlot )
    {
        // Exactly one of the two slot objects is shown.
        m_SingleSlot.SetActive(!bIsMultiSlot);
        m_MultiSlot.SetActive(bIsMultiSlot);
    }
}
