using UnityEngine;
using MuhanDefine;

/// <summary>
/// One recipe row of UIPanelLegendEquip: shows the item the recipe makes; a tap selects the recipe.
/// </summary>
public class UIPanelLegendEquipListContent : UICustomCell
{
	public GameObject m_BtnSelect;
	public GameObject m_BtnUnSelect;
	public UISprite m_grade;

	private int m_indexPath;
	private int m_recipeID;
	private UIPanelLegendEquip m_parent;

	public void initialize(int indexPath, UIPanelLegendEquip parent)
	{
		m_indexPath = indexPath;
		m_parent = parent;

		iMakeItemRecipe recipe = StaticData.Instance.GetMakeItemRecipe[indexPath];
		m_recipeID = recipe.RecipeID;

		iEquip resultItem;
		StaticData.Instance.GetEquipments.TryGetValue(recipe.ResultEquipItemID, out resultItem);
		m_strName.text = resultItem.GetName();
		m_profile.mainTexture = resultItem.GetPortrait();
		if (m_grade != null)
		{
			m_grade.spriteName = "IconGrade" + resultItem.GetGradeString();
		}

		// A reused row may still show the highlight of the recipe it showed before.
		m_BtnSelect.SetActive(false);
		m_BtnUnSelect.SetActive(true);
	}

	public int GetRecipeIdnr()
	{
		return m_recipeID;
	}

	public override void Pressed()
	{
		m_parent.unselectedCell(m_indexPath, this);
	}
}
