/*
 * Tooltip panel for a buff: Initialize writes the buff name and effect-range text into its labels,
 * and UIBuffSkill shows and hides the panel.
 */
using UnityEngine;
using MuhanDefine;

public class UIBuffTooltipContent : MonoBehaviour 
{
	public UILabel m_strTooltipEffectRange;
	public UILabel m_strTooltipBuffName;
	public UILabel m_strTooltipEffectRangeGuide;
	
	public GameObject m_BtnClose;
	
	void Awake()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	
	public void Initialize(string bufName, string comment, string range)
	{
		m_strTooltipBuffName.text = bufName;
		m_strTooltipEffectRange.text = range;
	}
	
	//------------------------------
	private void onClickClose(GameObject go)
	{
	}
}
