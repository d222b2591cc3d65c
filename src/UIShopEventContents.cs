/*
 * Fills one monthly-shop entry with its name, price and main icon. It enables Buy only while the
 * player's monthly shop count is above zero. It shows one of four slot layouts, picked by how many
 * asset fields are set. Each slot either reuses its existing child or gets a clone of
 * m_ObjBonusItem with a label and an icon. Buy stores this entry's index for
 * UIPanelShopEventConfirm and triggers the button's animation event.
 */
using UnityEngine;
using System;
using MuhanDefine;
using SytaLin;

public class UIShopEventContents : MonoBehaviour
{
	public GameObject		m_ObjBonusItem;
	public GameObject		m_BtnBuy;
	public UILabel			m_strPrice;
	public UILabel			m_strHeadName;
	public UITexture		m_MainIcon;
	public Transform		m_tfPos1;
	/// <summary>
	/// Element 0's parent in each array is the group object that gets shown or hidden for that
	/// layout.
	/// </summary>
	public Transform[]		m_tfPos2 = new Transform[2];
	public Transform[]		m_tfPos3 = new Transform[3];
	public Transform[]		m_tfPos4 = new Transform[4];
	
	GameMain				m_maingame;	
	int						m_nIndex;
	
	void Awake()
	{
		m_maingame = GameMain.GetGameMain();
		
		if(null != m_BtnBuy)
			Define.Instance.AddClickEventListener(m_BtnBuy, onClickBuy);
	}
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void initialize(ref iMonthlyShopItem MonthlyShopItem, int nIndex)
	{
		Define.Instance.SetButtonEnable(m_BtnBuy, (iLogin.Inst.i32MonthlyShopCnt > 0));
		
		m_nIndex		= nIndex;
		m_strHeadName.text 	= Localization.instance.Get(MonthlyShopItem.CodeName);
		m_strPrice.text		= MonthlyShopItem.GetCostForWonString();

		m_MainIcon.mainTexture = Define.Instance.LoadTextureFromAssetBundle("Shop_"+MonthlyShopItem.ID+".png", "ShopIconData.ab");

		// All four groups are hidden first, so a reused entry shows only the chosen layout.
		m_tfPos1.parent.gameObject.SetActive(false);
		m_tfPos2[0].parent.gameObject.SetActive(false);
		m_tfPos3[0].parent.gameObject.SetActive(false);
		m_tfPos4[0].parent.gameObject.SetActive(false);
		
		// An asset value of "0" means the slot is empty. The checks run from SubAsset3 down, so
		// the highest filled field picks the layout. For example, if SubAsset3 and SubAsset2 are
		// "0" but SubAsset1 is not, the two-slot layout is used. If all four fields are "0", no
		// group is shown.
		if(!MonthlyShopItem.SubAsset3.Equals("0"))
		{
			m_tfPos4[0].parent.gameObject.SetActive(true);
			
			SetSubPrefab(0, m_tfPos4[0], MonthlyShopItem.MainAsset, MonthlyShopItem.MainDescKey);
			SetSubPrefab(1, m_tfPos4[1], MonthlyShopItem.SubAsset1, MonthlyShopItem.SubDescKey1);
			SetSubPrefab(2, m_tfPos4[2], MonthlyShopItem.SubAsset2, MonthlyShopItem.SubDescKey2);
			SetSubPrefab(3, m_tfPos4[3], MonthlyShopItem.SubAsset3, MonthlyShopItem.SubDescKey3);
		}	
		else if(!MonthlyShopItem.SubAsset2.Equals("0"))
		{
			m_tfPos3[0].parent.gameObject.SetActive(true);
			
			SetSubPrefab(0, m_tfPos3[0], MonthlyShopItem.MainAsset, MonthlyShopItem.MainDescKey);
			SetSubPrefab(1, m_tfPos3[1], MonthlyShopItem.SubAsset1, MonthlyShopItem.SubDescKey1);
			SetSubPrefab(2, m_tfPos3[2], MonthlyShopItem.SubAsset2, MonthlyShopItem.SubDescKey2);
		}
		else if(!MonthlyShopItem.SubAsset1.Equals("0"))
		{
			m_tfPos2[0].parent.gameObject.SetActive(true);
			
			SetSubPrefab(0, m_tfPos2[0], MonthlyShopItem.MainAsset, MonthlyShopItem.MainDescKey);
			SetSubPrefab(1, m_tfPos2[1], MonthlyShopItem.SubAsset1, MonthlyShopItem.SubDescKey1);
		}
		else if(!MonthlyShopItem.MainAsset.Equals("0"))
		{
			m_tfPos1.parent.gameObject.SetActive(true);
			
			SetSubPrefab(0, m_tfPos1, MonthlyShopItem.MainAsset, MonthlyShopItem.MainDescKey);
		}
		
		// The template is hidden after any cloning, which is why each clone is activated
		// explicitly.
		m_ObjBonusItem.SetActive(false);
	}
	
	void SetSubPrefab(int nIndex, Transform tfParent, string strSubAsset, string strSubDescKey )
	{
		GameObject obj = null;
		// Reusing the first child keeps repeated initialize calls from stacking extra clones.
		if( tfParent.childCount > 0 )
		{
			obj = tfParent.GetChild(0).gameObject;
		}
		else
		{
			obj = Instantiate(m_ObjBonusItem, Vector3.zero, Quaternion.identity) as GameObject;
			// Clones are named with a two-digit index, such as Contents00 or Contents03.
			obj.name = "Contents"+nIndex.ToString("D2");
			obj.transform.parent = tfParent;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			obj.SetActive(true);
		}
		
		if(null != obj)
		{
			UILabel label = obj.GetComponentInChildren<UILabel>() as UILabel;
			label.text = Localization.instance.Get(strSubDescKey);
			
			UITexture BonusItemIcon = obj.GetComponentInChildren<UITexture>() as UITexture;
			BonusItemIcon.mainTexture = Define.Instance.LoadTextureFromAssetBundle(
				"Shop_"+strSubAsset+".png", "ShopIconData.ab");
		}
	}	
	void onClickBuy(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);
		
		// The confirm panel reads this static index to know which item was chosen.
		UIPanelShopEventConfirm._nIndex = m_nIndex;
		go.SendMessage("onAnimActivityTriggerEvent");
	}
}
