/*
 * Fills one cell of the drop-item list from character, equipment, skill stone or awakening
 * material data. Each init method first hides the optional widgets (grade badge, level label,
 * element icons), then sets the localized name and portrait and shows only the widgets that kind
 * uses. GetGradeString turns a numeric grade into the suffix of an IconGrade sprite name.
 */
using UnityEngine;

public class UIPanelListDropItemInfoContents : MonoBehaviour
{

	//////////////////////////////////////////////////////////
	//		GameObject
	//////////////////////////////////////////////////////////
	public UISprite 			m_grade;
	public UITexture			m_portrait;
	public UILabel				m_strName;
	
	public UILabel				m_strLev;
	
	public UISprite				m_TextureInteractionPlayer;
	public UISprite				m_AttributeColorPlayer;
	
	public static int _ItemShop_Mode		= 0;

	
////////////////////////////////////////////////////
//		Unity Method
////////////////////////////////////////////////////
	void Awake ()
	{
	}
	
	void Start ()
	{	
	}
	
	public string GetGradeString(int nEquipGrade)
	{
		// Grades 1 to 7 map to C, B, A, S, SS, SSS and L; any other value, including 0 or a
		// negative, gives D. Example: grade 4 gives S, so the sprite becomes IconGradeS.
		if(nEquipGrade < 1 || nEquipGrade > 7)	return "D";
		string gradeString = "C";
		string[] gradeStrings 	= {"C", "B", "A", "S", "SS", "SSS", "L"};
		gradeString				= gradeStrings[nEquipGrade-1];
		
		return gradeString;
	}
	
////////////////////////////////////////////////////
//		initializeContent
////////////////////////////////////////////////////
    public void initializeContent(DropItemType eType, int nDataType, int nData)
	{	
		m_TextureInteractionPlayer.gameObject.SetActive(false);
		m_AttributeColorPlayer.gameObject.SetActive(false);
		m_grade.gameObject.SetActive(false);
		m_strLev.gameObject.SetActive(false);
		
		if(eType == DropItemType.Type_SkillStone)
		{
			MuhanDefine.iSkillStoneItem skillstone;
			// Skill stones are looked up only for data type 1, where nData is an ID; any other
			// data type or an unknown ID leaves the cell's previous name and portrait in place.
			if(nDataType == 1)
			{
				if( StaticData.Instance.GetSkillStoneItem.TryGetValue(nData, out skillstone) )
				{
					initializeSkillContent(skillstone);
				}
			}
		}
		else if(eType == DropItemType.Type_AwakeMaterial)
		{
			m_grade.gameObject.SetActive(false);
			m_strLev.gameObject.SetActive(false);
			// Both keys concatenate the two numbers as decimal text: data type 3 and data 2 give
			// WakeElementName32 and IconStance32.png.
			string strCategory = "WakeElementName" + nDataType.ToString()+nData.ToString();
			m_strName.text = Localization.instance.Get(strCategory);
			
			string strBookName = "IconStance"+nDataType.ToString()+nData.ToString()+".png";
			m_portrait.mainTexture = MuhanDefine.Define.Instance.LoadTextureFromAssetBundle(strBookName, "equipmentData.ab");
		}
	}

	
	public void initializeEquipContent(MuhanDefine.iEquip origin)
	{
		m_TextureInteractionPlayer.gameObject.SetActive(false);
		m_AttributeColorPlayer.gameObject.SetActive(false);
		m_grade.gameObject.SetActive(false);
		m_strLev.gameObject.SetActive(false);
		
		m_strName.text 	= Localization.instance.Get(origin.CodeName);
		// AssetID is padded to four digits, e.g. 57 loads 0057.png from the equipment bundle.
		m_portrait.mainTexture 	= MuhanDefine.Define.Instance.LoadTextureFromAssetBundle(origin.AssetID.ToString("D4")+".png", "equipmentData.ab");
		
		m_grade.spriteName	= "IconGrade" + GetGradeString(origin.EquipGrade);
		m_grade.gameObject.SetActive(true);
	}
	
	public void initializeCharContent(StaticData.iMuhan_BT_Char origin)
	{
		m_grade.gameObject.SetActive(false);
		m_strLev.gameObject.SetActive(false);
		
		m_strName.text	= Localization.instance.Get(origin.CodeName);
		m_portrait.mainTexture 	= MuhanDefine.Define.Instance.GetPortrait(origin.strID);
		
		m_grade.spriteName	= "IconGrade" + GetGradeString(origin.BaseGrade);
		m_grade.gameObject.SetActive(true);
	
		int nType			=  origin.ElementalType;
		// ElementalType 0 or below hides both element widgets. Otherwise the icon name uses a
		// zero-based index (type 2 looks up name 1), while the color uses the original value.
		if(nType > 0)
		{
			m_TextureInteractionPlayer.gameObject.SetActive(true);
			m_AttributeColorPlayer.gameObject.SetActive(true);

			nType--;
			m_TextureInteractionPlayer.spriteName = "IconStance" + InGameDefine.GetEleementalName(nType);
			m_TextureInteractionPlayer.MakePixelPerfect();

			m_AttributeColorPlayer.color = MuhanDefine.Define.Instance.GetColorCharacterElementType(origin.ElementalType);
		}
		else
		{
			m_TextureInteractionPlayer.gameObject.SetActive(false);
			m_AttributeColorPlayer.gameObject.SetActive(false);
		}
	}
	
	public void initializeSkillContent(MuhanDefine.iSkillStoneItem origin)
	{
		m_TextureInteractionPlayer.gameObject.SetActive(false);
		m_AttributeColorPlayer.gameObject.SetActive(false);
		m_grade.gameObject.SetActive(false);
		m_strLev.gameObject.SetActive(false);
		
		// Ten book images per element, one per skill level: element 2 at level 3 gives index 22,
		// so SkillBook22.png is loaded.
		int nBOOKindex	= ((origin.ElementalType)*10) + (origin.SkillLvl - 1) ;
		string strBookName = "SkillBook" + nBOOKindex.ToString();

		m_strName.text 			= Localization.instance.Get(origin.CodeName);
		m_portrait.mainTexture 	= MuhanDefine.Define.Instance.LoadTextureFromAssetBundle(strBookName + ".png", "equipmentData.ab");

		m_strLev.gameObject.SetActive(true);
		// A skill level of 3 displays as Lev3.
		m_strLev.text		= "Lev" + origin.SkillLvl;
	}
}
