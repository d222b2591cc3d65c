/*
 * Fills one cell of the daily attendance calendar with the day number, a reward label and icon
 * chosen by reward type, and a stamp for days already checked. UIPanelDailyCheck creates each cell
 * and calls Initialize once with that day's data. Reward types other than Diamond, Stamina, Gold
 * and Coupon leave the prefab's label and icon as they are.
 */
using UnityEngine;
using System.Text;

using MuhanDefine;
using BraveRix;

public class UIDailyAttendanceContent : MonoBehaviour {
	
	public UILabel m_strDayIndication;
	public UILabel m_strRewardValue;
	public UISprite m_textureRewardType;
	public GameObject m_objStamp;
	
	/// <summary>
	/// Numbering starts at 1, so the int reward type from the data maps Diamond=1 through
	/// RankingArenaPoint=11, and a value outside that range matches no case.
	/// </summary>
	private enum EAttendanceReward
	{
		Diamond = 1,
		Stamina,
		Gold,
		Character,
		Equipment,
		SocialPoint,
		Coupon,
		Rune,
		SkillBook,
		AwakenMaterial,
		RankingArenaPoint,
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void Initialize(int iDay, int iRewardType, int iRewardValue, bool isChecked, bool bEnableCheckEffect ) {
		m_strDayIndication.text  = iDay.ToString();

		{
			switch((EAttendanceReward)iRewardType)
			{
			case EAttendanceReward.Diamond:
				// The "#,##0" format adds group separators, so 12500 shows as 12,500 followed by
				// the localized suffix, while Stamina below uses plain ToString.
				m_strRewardValue.text = iRewardValue.ToString("#,##0") + KeyTextReader.Instance.Get( "CommonRewardCashDesc" );
				m_textureRewardType.spriteName = "RewardIconCashSmall";
				break;
			case EAttendanceReward.Stamina:
				m_strRewardValue.text = iRewardValue.ToString() + KeyTextReader.Instance.Get( "CommonRewardHeartDesc" );
				m_textureRewardType.spriteName = "RewardIconHeartSmall";
				break;
			case EAttendanceReward.Gold:
				m_strRewardValue.text = iRewardValue.ToString("#,##0") + KeyTextReader.Instance.Get( "CommonRewardGoldDesc" );
				m_textureRewardType.spriteName = "RewardIconGoldSmall";
				break;
			case EAttendanceReward.Character:
				break;
			case EAttendanceReward.Equipment:
				break;
			case EAttendanceReward.SocialPoint:
				break;
			case EAttendanceReward.Rune:
				break;
			case EAttendanceReward.SkillBook:
				break;
			case EAttendanceReward.AwakenMaterial:
				break;
			case EAttendanceReward.RankingArenaPoint:
				break;
			case EAttendanceReward.Coupon:
				// For coupons the value is a coupon ID: ID 7 reads the localization key
				// CouponCodeName_7, and the same ID looks up the coupon whose PaymentType picks
				// the icon; a PaymentType not listed keeps the current sprite.
				string couponName = Localization.instance.Get("CouponCodeName_"+iRewardValue.ToString());
				m_strRewardValue.text = couponName;
				iCoupon matchedData = StaticData.Instance.GetCoupon(iRewardValue);
				if(matchedData.PaymentType == (int)StaticData.CouponType.EXPB)
				{
					m_textureRewardType.spriteName = "RewardIconItem11";
				}
				else if(matchedData.PaymentType == (int)StaticData.CouponType.GLDB)
				{
					m_textureRewardType.spriteName = "RewardIconItem12";
				}
				else if(matchedData.PaymentType == (int)StaticData.CouponType.ARNA)
				{
					m_textureRewardType.spriteName = "RewardIconItem10";
				}				
				else if(matchedData.PaymentType == (int)StaticData.CouponType.CRTF)
				{
					m_textureRewardType.spriteName = "RewardIconItem8";
				}
				else if(matchedData.PaymentType == (int)StaticData.CouponType.DMCP)
				{
					m_textureRewardType.spriteName = "RewardIconItem9";
				}				
				break;
			}
		}
		// The stamp is shown for checked days, and its animation plays automatically only when the
		// caller asks for the check effect.
		m_objStamp.SetActive( isChecked );
		m_objStamp.animation.playAutomatically = bEnableCheckEffect;

		UISprite sprite = m_objStamp.GetComponent<UISprite>();
		if(sprite != null)
		{
			sprite.MakePixelPerfect();
		}
	}	
}
