using UnityEngine;
using MuhanDefine;

/// <summary>
/// One row of UIPanelLegendCharacter: a legend character that a recipe makes; a tap shows it and
/// its recipe on the panel.
/// </summary>
public class UILegendCharacterContent : UICustomCell
{
	public GameObject m_objSelected;
	public UISprite m_grade;

	private iCharacterInfo m_info;
	private UIPanelLegendCharacter m_parent;

	public void initialize(int charID, iLegendCharacterRecipe recipe, bool isSelected)
	{
		m_parent = NGUITools.FindInParents<UIPanelLegendCharacter>(gameObject);
		StaticData.Instance.CreateCharacter(charID, out m_info, 0);

		m_strName.text = m_info.GetName();
		m_profile.mainTexture = m_info.GetPortrait();
		if (m_grade != null)
		{
			m_grade.spriteName = "IconGrade" + m_info.GetGradeString();
		}
		m_objSelected.SetActive(isSelected);

		// The selected row fills the panel once per selection; redrawing it while scrolling does not.
		if (isSelected && m_parent.m_selectedRecipe.RecipeID != recipe.RecipeID)
		{
			m_parent.initialize_info(m_info);
		}
	}

	public void Deselect()
	{
		m_objSelected.SetActive(false);
	}

	public override void Pressed()
	{
		m_parent.DeselectOther();
		m_objSelected.SetActive(true);
		m_parent.initialize_info(m_info);
	}
}
