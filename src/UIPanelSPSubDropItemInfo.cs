/*
 * Shows one special act's drop items as a table of up to four rows, one per coupon kind:
 * character, equipment, skill stone and awakening material. UpdateSubList restarts the
 * CreateDropItemContents coroutine, which hides the view and old rows behind the loading panel. It
 * then fills a row a frame apart for each coupon ID above zero and shows the view again, scrolled
 * to the top.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SytaLin;

public class UIPanelSPSubDropItemInfo : MonoBehaviourObject
{
	public UITable			m_listDropItemTable;  
	public GameObject		m_dummyObjectDropItem;
	public GameObject		m_CamObj;
	public UIScrollBar		m_scrollbar;

	public UIViewport		m_ListViewport;


	public Camera			m_orgCamera;
	public Transform		m_panelListContents;

	private MuhanDefine.iActData	  m_pActData;

	private UIPanel			m_panel_loading;
	private GameMain		m_maingame;

	void Awake()
	{
		m_maingame				= GameMain.GetGameMain();
		m_orgCamera				= m_maingame.m_uicamera2d;
		m_ListViewport.sourceCamera = m_orgCamera;
		m_panel_loading			= m_maingame.m_panel_loading;
	}	

	private string getProfileImageURL(UICustomScrollView scrollView, int indexPath)
	{
		return string.Empty;
	}


	public void remove_contents(UICustomScrollView scrollView, int indexPath)
	{
	}


	private void requestNextInformation(UICustomScrollView scrollView)
	{
	}

	private void requestPrevInformation(UICustomScrollView scrollView)
	{
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	public void UpdateSubList(MuhanDefine.iActData ActData)
	{
		// Stopping by name ends a run still in progress, so quick switching leaves only the newest
		// run, which also turns the loading panel off at its end.
		StopCoroutine("CreateDropItemContents");

		// Scale grows as the UI camera's orthographic size shrinks: a size of 1 gives scale 1, and
		// a size of 0.8 gives 1.2.
		float fScale = 2.0f - m_orgCamera.orthographicSize;
		m_panelListContents.localScale = new Vector3(fScale, fScale, 1.0f);
		m_pActData = ActData;
		StartCoroutine("CreateDropItemContents");
		
		Vector3 vNewPos = m_panelListContents.localPosition;
		vNewPos.y = 0;
		m_panelListContents.localPosition = vNewPos;
	}

	IEnumerator  CreateDropItemContents()
	{
		StartNetworkLoading();

		// The camera object's spring is turned off and the object hidden while rows are rebuilt.
		SpringPosition pSpringPosition = m_CamObj.transform.GetComponent<SpringPosition>();
		if (null != pSpringPosition)
		{
			pSpringPosition.enabled = false;
		}

		m_CamObj.SetActive(false);
		m_scrollbar.scrollValue = 0;

		// Hides rows ListDragDummy00 to ListDragDummy03 left from an earlier act; SetDropItemTable
		// turns on again only the ones it refills.
		for (int i = 0; i < 4; i++)
		{
			string		 strChildName = string.Empty;
			Transform tmpTrans		  = null;

			strChildName = "ListDragDummy" + i.ToString("D2");
			tmpTrans = m_listDropItemTable.gameObject.transform.FindChild(strChildName);
			if (null != tmpTrans)
			{
				tmpTrans.gameObject.SetActive(false);
			}
		}

		yield return new WaitForEndOfFrame();

		// nIndex counts filled rows but does not name them; SetDropItemTable names each row from
		// the coupon type's numeric value.
		int nIndex = 0;
		// 캐릭터 쿠폰....
		if (m_pActData.CharCouponID > 0)
		{
			SetDropItemTable(nIndex, DropItemType.Type_Character, m_pActData.CharCouponID);
			yield return new WaitForEndOfFrame();
			nIndex++;
		}

		if (m_pActData.EquipCouponID > 0)
		{
			SetDropItemTable(nIndex, DropItemType.Type_EquipItem,		m_pActData.EquipCouponID);
			yield return new WaitForEndOfFrame();
			nIndex++;
		}

		if (m_pActData.SkillStoneCouponID > 0)
		{
			SetDropItemTable(nIndex, DropItemType.Type_SkillStone,		m_pActData.SkillStoneCouponID);
			yield return new WaitForEndOfFrame();
			nIndex++;
		}

		if (m_pActData.ElementalCouponID > 0)
		{
			SetDropItemTable(nIndex, DropItemType.Type_AwakeMaterial,	m_pActData.ElementalCouponID);
			yield return new WaitForEndOfFrame();
			nIndex++;
		}

		m_listDropItemTable.repositionNow = true;

		yield return new WaitForSeconds(0.33f);

		m_CamObj.SetActive(true);

		Vector3 vNewPos1 = m_CamObj.transform.localPosition;
		vNewPos1.y = 0;
		m_CamObj.transform.localPosition = vNewPos1;

		StopNetworkLoading();
	}

	/// <summary>
	/// Does nothing when the coupon has no gacha entries. Otherwise it reuses the row with this
	/// type's name, or clones m_dummyObjectDropItem, then resets its transform under the table.
	/// Finally it passes the entries to its UIPanelDropItemContents.
	/// </summary>
	void SetDropItemTable(int nIndex, DropItemType eType, int nCouponID)
	{
		List<MuhanDefine.iCouponGachaInfo> listCouponInfo = new List<MuhanDefine.iCouponGachaInfo>();
		StaticData.Instance.GetCouponGachaInfoz(nCouponID, ref listCouponInfo);
		if (listCouponInfo.Count > 0)
		{
			string strChildName = "ListDragDummy" + ((int)eType).ToString("D2");
			Transform tmpTrans = m_listDropItemTable.gameObject.transform.FindChild(strChildName);

			GameObject gridChild = null;
			if (null != tmpTrans)
			{
				gridChild = tmpTrans.gameObject;
			}
			else
			{
				// 최초인경우..
				gridChild = UnityEngine.Object.Instantiate(m_dummyObjectDropItem) as GameObject;
			}

			gridChild.SetActive(true);
			gridChild.name = strChildName;
			gridChild.transform.parent = m_listDropItemTable.transform;
			gridChild.transform.localScale	 = Vector3.one;
			gridChild.transform.localPosition = Vector3.zero;

			UIPanelDropItemContents objDropItemContents = gridChild.transform.GetComponentInChildren<UIPanelDropItemContents>();
			if (null != objDropItemContents)
			{
				objDropItemContents.initialize(eType, ref listCouponInfo);
			}

			m_listDropItemTable.repositionNow = true;
		}
	}

	private void StartNetworkLoading()
	{
		// 네트워크 로딩 패널 키기.
		if (m_panel_loading != null)
		{
			m_panel_loading.gameObject.SetActive(true);
		}
	}

	private void StopNetworkLoading()
	{
		if (m_panel_loading != null)
		{
			m_panel_loading.gameObject.SetActive(false);
		}
	}
}
