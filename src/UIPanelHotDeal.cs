/*
 * Shows a special-offer purchase panel for one shop ID. initialize finds that ID in the hot-deal
 * table to fill the price label and product ID, then instantiates a per-ID prefab from the asset
 * bundle under m_ObjParent. The hide button, the purchase button and an OK reply to a BUY_HOT_DEAL
 * message box each destroy that prefab and deactivate the panel; hide and OK also return to the
 * lobby. Purchasing hands m_productID to the in-app manager, so initialize must run first or the
 * ID is still empty.
 */
using UnityEngine;
using MuhanDefine;
using SytaLin;
using System.Xml.Serialization;
using GarmeLia.Common;

/// <summary>
/// 특가 상품 패널 제어 스크립트
/// </summary>
public class UIPanelHotDeal : MonoBehaviour {
    #region public - 퍼블릭 변수

    /// <summary>
    /// Static and shared across instances; this class never assigns it.
    /// </summary>
    public static int _PurchasedItemID = 0; // 현재 구매한 특가 상품 아이템

    // 버튼과 레이블
    public GameObject m_BtnHide;
    public GameObject m_BtnPurchase;
    public UILabel m_strPrice;
    
    public GameObject m_ObjParent; // 특가 상품 생성 부모

    #endregion

    #region private - 프라이빗 변수

    private GameMain m_maingame = null;

    private int m_shopID = 0; // 구매중인 특가 상품 ID
    /// <summary>
    /// Static, so it outlives the panel being closed; this class only ever sets it to true.
    /// </summary>
    public static bool _Purchased = false; // 구매중

    private GameObject m_ObjHotDeal = null; // 특가 상품

    /// <summary>
    /// Stays empty until initialize finds a matching ID; with no match it keeps whatever an earlier
    /// initialize stored.
    /// </summary>
    private string m_productID = string.Empty; // 상품 구매창의 ProductID (ShopItemString_Int 테이블의 ProductID)

    #endregion
    
    #region Unity 가상 함수

    // 초기화
    void Awake()
    {
        m_maingame = GameMain.GetGameMain();
        
        Define.Instance.AddClickEventListener( m_BtnHide, onClickHide );
        Define.Instance.AddClickEventListener( m_BtnPurchase, onClickPurchase );
    }

    #endregion 

    #region public 함수
    
    // 초기화
    public void initialize( int shopID )
    {
        // Re-enabled on every open, so each call to initialize shows the purchase button again.
        m_BtnPurchase.SetActive( true );
        
        m_shopID = shopID;

        // 가격 설정
        foreach( iShopItem shopItem in StaticData.Instance.GetHotDeal )
        {
            // The break means the first entry with this ID wins; later duplicates are ignored.
            if( shopItem.ID == m_shopID )
            {
                m_productID = shopItem.ProductID;                
                // The cost is divided by 100 and shown with two decimals plus the currency suffix,
                // e.g. 499 becomes "4.99" followed by the currency.
                string strPrice = ( (float)(shopItem.CostForDollor / 100.0f) ).ToString( "F2" ) + Define.Instance.GetCurrency();
                string strHotDealPrice = KeyTextReader.Instance.Get( "HotDealPrice", strPrice );
                
                m_strPrice.text = strHotDealPrice;
                break;
            }
        }

        // An existing prefab is kept as is, even if shopID differs from the one it was loaded for;
        // every close path nulls it so the next open loads again.
        if( m_ObjHotDeal == null )
        {            
            // The asset name is built from the ID, e.g. shopID 3 loads "PanelHotDeal3.prefab" from
            // commonData.ab.
            m_ObjHotDeal = Instantiate( Define.Instance.LoadPrefabFromAssetBundle( "PanelHotDeal" + shopID + ".prefab", "commonData.ab" ) ) as GameObject;

            if( m_ObjHotDeal != null )
            {
                // Parenting first, then resetting local position and scale, places the offer at
                // the parent's origin at unit size.
                m_ObjHotDeal.transform.parent        = m_ObjParent.transform;
                m_ObjHotDeal.transform.localPosition = Vector3.zero;
                m_ObjHotDeal.transform.localScale    = Vector3.one;
                m_ObjHotDeal.SetActive( true );
            }
        }
    }
    
    // OK 버튼 클릭 시
    public void ReponseMessageBox( int clickType ) {
        // Only OK on a message box tagged BUY_HOT_DEAL closes the panel; other boxes and buttons
        // are ignored here.
        if( clickType == (int)UIPanelMessageBox.MsgType.MB_OK && UIPanelMessageBox.m_attribute == (int)PopupAttributes.BUY_HOT_DEAL ) {            
            m_maingame.ShowLobbyWindowProcess();
            RemoveObjHotDeal();
            gameObject.SetActive( false );
        }
    }

    #endregion
    
    #region private 함수

    // 특가 상품 닫기 버튼 클릭
    private void onClickHide( GameObject go )
    {
        // Play Sound
        m_maingame.playAudioClip( "UI_Button.ogg", false );

        m_maingame.ShowLobbyWindowProcess();
        RemoveObjHotDeal();
        gameObject.SetActive( false );
    }

    // 특가 상품 구매 버튼 클릭
    private void onClickPurchase( GameObject go )
    {
        // Play Sound
        m_maingame.playAudioClip( "UI_Button.ogg", false );
                
        // The loading bar is started here but never stopped in this class.
        m_maingame.StartNetworkLoading(); // 로딩바
        
        // 프로세스
        _Purchased = true;
        m_maingame.set_isPurchaseRestore( true );
        InAppManager.Instance.ConsumPurchase( m_productID, false, string.Empty );
        
        // The panel closes at once without waiting for the purchase result.
        RemoveObjHotDeal();
        gameObject.SetActive( false );
    }
    
    // Delete Prefab
    private void RemoveObjHotDeal()
    {
        if( m_ObjHotDeal != null ) {
            // Nulling the reference after destruction is what lets the next initialize create a
            // fresh prefab.
            DestroyImmediate( m_ObjHotDeal );
            m_ObjHotDeal = null;
        }
    }

    #endregion
}
