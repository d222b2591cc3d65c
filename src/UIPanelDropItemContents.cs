/*
 * Fills one drop-item section. It sets a localized title from the item type, then turns a list of
 * coupon gacha entries into cells on a grid. initialize reads the first entry's DataType to choose
 * a grade, ID or type builder. Each builder gathers data and hands it to an Add method, which
 * reuses or clones cells named Contents00, Contents01 and so on under the grid and returns the
 * next free index. SetInactive then hides the leftover cells from that index on, and the grid is
 * flagged to reposition.
 */
using UnityEngine;
using System.Collections.Generic;
using MuhanDefine;

public class UIPanelDropItemContents : MonoBehaviour {

	//////////////////////////////////////////////////////////
	//		GameObject
	//////////////////////////////////////////////////////////
	public UILabel m_strTitle;
	public UIGrid m_Grid;
	/// <summary>
	/// Cell template: used directly as the first cell when no Contents00 exists yet, and cloned for
	/// every later cell.
	/// </summary>
	public GameObject m_contents;
	public UIDraggableCamera m_draggableCamera;
	
////////////////////////////////////////////////////
//		List 
////////////////////////////////////////////////////
	private List<UIPanelListDropItemInfoContents> m_Contents = new List<UIPanelListDropItemInfoContents>();

////////////////////////////////////////////////////
//		Unity Method
////////////////////////////////////////////////////

	// Use this for initialization
	void Awake () {


	}
	
	void Start () {
		
	}

	/// <summary>
	/// Precondition: ListGachaInfo holds at least one entry, since element 0 is read without a
	/// check; the caller in this document only calls with a non-empty list. A type outside the four
	/// cases leaves the title text unchanged.
	/// </summary>
	public void initialize(DropItemType eType, ref List<iCouponGachaInfo>ListGachaInfo){		
		switch(eType){
			case DropItemType.Type_Character:			m_strTitle.text 	= Localization.instance.Get("Mail_Character");				break;
			case DropItemType.Type_EquipItem: 			m_strTitle.text 	= Localization.instance.Get("Equip");						break;
			case DropItemType.Type_SkillStone: 			m_strTitle.text 	= Localization.instance.Get("Skill");						break;
			case DropItemType.Type_AwakeMaterial:		m_strTitle.text 	= Localization.instance.Get("AwakeMaterial");				break;
		}
		
		// The first entry's DataType decides the layout for the whole list: 0 builds by grade, 1
		// by ID, 2 by type. Any other value adds no cells and hides nothing, so the grid keeps
		// whatever it showed before.
		iCouponGachaInfo initInfo = ListGachaInfo[0];
		if( initInfo.DataType == 0 )
			initGradeContents(ref ListGachaInfo, eType);
		else if( initInfo.DataType == 1 )
			initIDContents(ref ListGachaInfo, eType);
		else if( initInfo.DataType == 2 )
			initTypeContents(ref ListGachaInfo, eType);
		
		// Set after the cells change so the grid lays out only the active cells on its next
		// update.
		m_Grid.repositionNow = true;
	}


///////////////////////////////////////////////////////////////
//		AddSkillStoneContents
///////////////////////////////////////////////////////////////
	int AddSkillStoneContents(ref List<iCouponGachaInfo> ListGachaInfo, DropItemType eType){
		Transform gridTrans = m_Grid.transform;
		int nInfoCnt		= ListGachaInfo.Count;
		
		// One cell per entry, with the slot index equal to the list index; the entry's DataType
		// and Data pass through so the cell can tell ID entries apart. The returned count is the
		// next free slot.
		for( int i=0; i < nInfoCnt; i++ ) {
			AddContent(gridTrans, i, eType, ListGachaInfo[i].DataType, ListGachaInfo[i].Data);
		}
		return nInfoCnt;
	}
	
///////////////////////////////////////////////////////////////
//		AddAwakeContent
///////////////////////////////////////////////////////////////
	int AddAwakeContent(ref List<iCouponGachaInfo> ListGachaInfo, DropItemType eType){
		Transform gridTrans = m_Grid.transform;
		int nCount 			= ListGachaInfo.Count;
		int nSkipIndex		= 0;
		for( int i = 0; i < nCount; i ++ )
		{
			// Each entry carries up to three values in FreeParam[0..2]; every value above -1
			// becomes its own cell, with the entry's Data as the cell's data type. Example:
			// FreeParam {2, -1, 0} yields two cells with data 2 and 0. nSkipIndex numbers cells
			// consecutively across entries, so -1 values leave no gaps in slot names.
			for(int j=0; j< 3; j++)
			{
				if( ListGachaInfo[i].FreeParam[j] > -1 )
				{
					AddContent(gridTrans, nSkipIndex, eType, ListGachaInfo[i].Data, ListGachaInfo[i].FreeParam[j]);
					nSkipIndex ++;
				}
			}
		}
		return nSkipIndex;
	}	


///////////////////////////////////////////////////////////////
//		AddContent
///////////////////////////////////////////////////////////////
	void AddContent(Transform gridTrans, int nCount, DropItemType eType, int nDataType, int nData){
		// Slot names are zero-padded to two digits, e.g. index 7 gives Contents07; the same name
		// is searched for and then assigned, so a later call finds and reuses this object.
		string childName 	= "Contents" + nCount.ToString("D2");
		Transform content 	= gridTrans.FindChild(childName);
		
		GameObject gameObj 	= null;
		// An existing slot is reused; otherwise slot 0 takes the template object itself and any
		// other index gets a fresh clone of it.
		if(null != content)
			gameObj 		= content.gameObject;
		else
			gameObj 		= (nCount==0)? m_contents : Instantiate(m_contents) as GameObject;
		
		gameObj.SetActive(true);
		gameObj.name 					= childName;
		// Reparenting under the grid and resetting scale and local position lets the grid place
		// the cell wherever it came from.
		gameObj.transform.parent 		= m_Grid.transform;
		gameObj.transform.localScale 	= Vector3.one;
		gameObj.transform.localPosition = Vector3.zero;
		
		UIPanelListDropItemInfoContents infoContents	= gameObj.GetComponent<UIPanelListDropItemInfoContents>();
		// A cell without the component is still shown and named but gets no data.
		if(infoContents != null) {
			m_Contents.Add(infoContents);
			infoContents.initializeContent(eType, nDataType, nData );
		}
	}
	
	/// <summary>
	/// Hides slots from index nCount upward by name, stopping at the first missing name; childCount
	/// only bounds the loop. Example: with Contents00 to Contents04 present, nCount 2 hides 02, 03
	/// and 04, and nCount 0 hides all five.
	/// </summary>
	void SetInactive(Transform gridTrans, int nCount){
		int child_cnt 	= gridTrans.childCount;
		for(int i=nCount; i<child_cnt; i++){
			string childName	= "Contents" + i.ToString("D2");
			Transform childObj	= gridTrans.FindChild(childName);
			if(null != childObj){
				childObj.gameObject.SetActive(false);
			}else
				break;
		}
	}

////////////////////////////////////////////////////
//	CharIDContents
////////////////////////////////////////////////////
	void initIDContents(ref List<iCouponGachaInfo> ListGachaInfo, DropItemType eType){
		Transform gridTrans = m_Grid.transform;
		int nInfoCnt		= ListGachaInfo.Count;
		int nCount			= 0;
		
		// 캐릭터 
		if(eType == DropItemType.Type_Character)
		{
			List<StaticData.iMuhan_BT_Char> ListCharacterInfo = new List<StaticData.iMuhan_BT_Char>();
			ListCharacterInfo.Clear();
			
			// 캐릭터 ID
			StaticData.iMuhan_BT_Char character;
			// Each entry's Data is treated as a character ID; IDs missing from the table are
			// skipped, so there may be fewer cells than entries.
			for(int j=0; j < nInfoCnt; j++) {
				if (StaticData.Instance.GetMuhanCharacters.TryGetValue(ListGachaInfo[j].Data, out character) )
				{
					ListCharacterInfo.Add(character);
				}
			}
			
			// Starts at slot 0 and returns the slot after the last filled one, which SetInactive
			// takes as its starting index.
			nCount	= AddCharContent(ref ListCharacterInfo, nCount);
		}
		// 장비
		else if(eType == DropItemType.Type_EquipItem){
			List<iEquip> ListEquipItemInfo = new List<iEquip>();
			ListEquipItemInfo.Clear();
			
			// 장비 ID
			iEquip item;
			// Same ID lookup as the character branch, against the equipment table.
			for(int j=0; j < nInfoCnt; j++) {
				if (StaticData.Instance.GetEquipments.TryGetValue(ListGachaInfo[j].Data, out item) )
				{
					ListEquipItemInfo.Add(item);
				}
			}
			
			nCount	= AddEquipContent(ref ListEquipItemInfo, nCount);
		}
		// 스킬 스톤
		else if( eType == DropItemType.Type_SkillStone ){
			nCount	= AddSkillStoneContents( ref ListGachaInfo, eType );
		}	
		// 각성 소재
		else if( eType == DropItemType.Type_AwakeMaterial ){
		}
		
		// For awakening materials, and for a type matching no branch, nCount stays 0, so every
		// existing slot is hidden.
		SetInactive(gridTrans, nCount);
	}
	
////////////////////////////////////////////////////
//	GradeContents
////////////////////////////////////////////////////
	void initGradeContents(ref List<iCouponGachaInfo> ListGachaInfo, DropItemType eType){
		Transform gridTrans = m_Grid.transform;
		int nInfoCnt		= ListGachaInfo.Count;
		int nCount			= 0;
		
		// 캐릭터 
		if(eType == DropItemType.Type_Character)
		{
			List<StaticData.iMuhan_BT_Char> ListCharacterInfo 	= new List<StaticData.iMuhan_BT_Char>();
			ListCharacterInfo.Clear();
			
			// 캐릭터 등급
			for(int j=0; j < nInfoCnt; j++) {
				// Each entry's Data is passed as a grade along with the shared list, so matches
				// from all entries are gathered before one sorted pass fills the cells.
				StaticData.Instance.GetCharInfoz(ListGachaInfo[j].Data, ref ListCharacterInfo);
			}
			
			nCount	= AddCharContent(ref ListCharacterInfo, nCount);
		}
		else if(eType == DropItemType.Type_EquipItem){}
		else if(eType == DropItemType.Type_SkillStone){}	
		else if (eType == DropItemType.Type_AwakeMaterial) { }
		// Only characters are built by grade; for the other types nCount stays 0 and all slots are
		// hidden.
		SetInactive(gridTrans, nCount);
	}
	
////////////////////////////////////////////////////
//	TypeContents
////////////////////////////////////////////////////
	void initTypeContents(ref List<iCouponGachaInfo> ListGachaInfo, DropItemType eType){
		Transform gridTrans = m_Grid.transform;
		int nInfoCnt		= ListGachaInfo.Count;
		int nCount			= 0;
		
		// 캐릭터 
		if(eType == DropItemType.Type_Character)
		{
			List<StaticData.iMuhan_BT_Char> ListCharacterInfo 	= new List<StaticData.iMuhan_BT_Char>();
			ListCharacterInfo.Clear();
			
			// 캐릭터 타입
			for(int j=0; j < nInfoCnt; j++) {
				// FreeParam[0..5] act as six flags: each index above -1 requests type x+1, counted
				// from one, for this entry's Data. Example: FreeParam {-1, 0, -1, -1, 3, -1}
				// requests types 2 and 5.
				for(int x=0; x < 6; x++)
				{
					if(ListGachaInfo[j].FreeParam[x] > -1)
						StaticData.Instance.GetCharInfoz(ListGachaInfo[j].Data, x+1, ref ListCharacterInfo);
				}
			}
		
			nCount	= AddCharContent(ref ListCharacterInfo, nCount);
		}
		// 캐릭터 장비
		else if(eType == DropItemType.Type_EquipItem){
			List<iEquip> ListEquipItemInfo 	= new List<iEquip>();
			ListEquipItemInfo.Clear();
			
			// 캐릭터 장비 
			for(int j=0; j < nInfoCnt; j++) {
				for(int x=0; x < 6; x++)
				{
					// Same six-flag scheme as the character branch, applied to equipment.
					if(ListGachaInfo[j].FreeParam[x] > -1)
						StaticData.Instance.GetEquipItemInfoz(ListGachaInfo[j].Data, x+1, ref ListEquipItemInfo);
				}
			}
			
			nCount	= AddEquipContent(ref ListEquipItemInfo, nCount);
		}
		// 스킬 스톤
		else if(eType == DropItemType.Type_SkillStone){
			
		}	
		// 각성 소재
		else if( eType == DropItemType.Type_AwakeMaterial ){
			// Awakening materials are built straight from the coupon entries, with no static-data
			// lookup in this method.
			nCount = AddAwakeContent(ref ListGachaInfo, eType);
		}
		
		SetInactive(gridTrans, nCount);
	}
	
////////////////////////////////////////////////////
//	AddCharContent
////////////////////////////////////////////////////
	int AddCharContent(ref List<StaticData.iMuhan_BT_Char> ListCharacterInfo, int nNum){
		Transform gridTrans = m_Grid.transform;
		
		// Sorting first fixes the display order, whatever order the lookups filled the list in.
		SortArrCharForGrade(ref ListCharacterInfo);
		
		int nInfoCnt	= ListCharacterInfo.Count;
		for(int j=0; j < nInfoCnt; j++) {
		
			string childName 	= "Contents" + nNum.ToString("D2");
			Transform content 	= gridTrans.FindChild(childName);
			
			GameObject gameObj 	= null;
			// Unlike AddContent, the template-or-clone choice keys on j, the position within this
			// call, not on the slot number nNum; the callers in this class pass 0, so both agree.
			if(null != content)
				gameObj 		= content.gameObject;
			else
				gameObj 		= (j==0)? m_contents : Instantiate(m_contents) as GameObject;
			
			gameObj.SetActive(true);
			gameObj.name 					= childName;
			gameObj.transform.parent 		= m_Grid.transform;
			gameObj.transform.localScale 	= Vector3.one;
			gameObj.transform.localPosition = Vector3.zero;
			
			UIPanelListDropItemInfoContents infoContents	= gameObj.GetComponent<UIPanelListDropItemInfoContents>();
			if(infoContents != null) {
				m_Contents.Add(infoContents);
				infoContents.initializeCharContent(ListCharacterInfo[j]);
			}
			
			// nNum advances even when the cell has no component, which keeps the slot names
			// contiguous.
			nNum++;
		}
		
		return nNum;
	}
	
////////////////////////////////////////////////////
//	AddEquipContent
////////////////////////////////////////////////////
	int AddEquipContent(ref List<iEquip> ListEquipItemInfo, int nNum){
		Transform gridTrans = m_Grid.transform;
		
		// Sorting by grade before placement decides which item lands in Contents00.
		SortArrEquipForGrade(ref ListEquipItemInfo);
		
		int nInfoCnt	= ListEquipItemInfo.Count;
		for(int j=0; j < nInfoCnt; j++) {
		
			string childName 	= "Contents" + nNum.ToString("D2");
			Transform content 	= gridTrans.FindChild(childName);
			
			GameObject gameObj 	= null;
			if(null != content)
				gameObj 		= content.gameObject;
			else
				gameObj 		= (j==0)? m_contents : Instantiate(m_contents) as GameObject;
			
			gameObj.SetActive(true);
			gameObj.name 					= childName;
			gameObj.transform.parent 		= m_Grid.transform;
			gameObj.transform.localScale 	= Vector3.one;
			gameObj.transform.localPosition = Vector3.zero;
			
			UIPanelListDropItemInfoContents infoContents	= gameObj.GetComponent<UIPanelListDropItemInfoContents>();
			if(infoContents != null) {
				m_Contents.Add(infoContents);
				infoContents.initializeEquipContent(ListEquipItemInfo[j]);
			}
			
			nNum++;
		}
		
		return nNum;
	}
	
////////////////////////////////////////////////////
//	SortArrChar
////////////////////////////////////////////////////
 	public void SortArrCharForGrade(ref List<StaticData.iMuhan_BT_Char> ListCharacterInfo)
    {
        // Orders by BaseGrade descending, then ID descending. For grades 3 and 5, the 5 comes
        // first; for equal grades with IDs 10 and 20, the 20 comes first. The sort is in place.
        ListCharacterInfo.Sort(delegate(StaticData.iMuhan_BT_Char x, StaticData.iMuhan_BT_Char y) {
            if (x.BaseGrade < y.BaseGrade) return 1;
            if (x.BaseGrade > y.BaseGrade) return -1;
            if (x.ID < y.ID) return 1;
            if (x.ID > y.ID) return -1;
            return 0;
        });
    }
	
////////////////////////////////////////////////////
//	SortArrEquip
////////////////////////////////////////////////////
 	public void SortArrEquipForGrade(ref List<iEquip> ListEquipInfo)
    {
        // Same descending order as the character sort, keyed on EquipGrade and then ID.
        ListEquipInfo.Sort(delegate(iEquip x, iEquip y) {
            if (x.EquipGrade < y.EquipGrade) return 1;
            if (x.EquipGrade > y.EquipGrade) return -1;
            if (x.ID < y.ID) return 1;
            if (x.ID > y.ID) return -1;
            return 0;
        });
    }
}
