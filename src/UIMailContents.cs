/*
 * Fills one mail row of the mailbox list and handles its buttons. initialize stores the mail
 * record and picks a branch from the sender nickname: a stage reward, a fixed gacha reward, a
 * system marker found in m_mailMask (or a "[Present]" extra comment), a user nickname, or a
 * fallback. Each branch builds a localized message and a portrait and hands them to setContents,
 * which fills the labels and chooses the reward icon from the payment type. The click handlers
 * read the same stored record, so initialize must run before any button is pressed.
 */
using SytaLin;
using MuhanDefine;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Awake reads the public widget fields to attach click handlers, so they must already be assigned
/// when the component wakes.
/// </summary>
public class UIMailContents : UICustomCell
{
	public UISprite m_receiveIcon;
	public GameObject m_BtnGet;
	public GameObject m_BtnCopy;
	public GameObject m_BtnDelete;
	public UILabel m_strComment;
	public UILabel m_strRemainTime;
	public UIGrid m_contents_grid;

	/// <summary>
	/// Set only by initialize; setContents, getMailInfo and both click handlers read it, so they
	/// see whatever mail was last passed in.
	/// </summary>
	private iMailBoxInfo m_mailinfo;
	private GameMain m_maingame = null;

    /// <summary>
    /// Maps system sender markers, as they appear in the mail nickname, to the localization key of
    /// the gift message. It is filled once in Awake.
    /// </summary>
    private Dictionary<string, string> m_mailMask = new Dictionary<string,string>();

	void Awake()
	{
		// Cached so that setContents and onClickGetMail can format time, play sounds and open
		// panels without fetching it again.
		m_maingame = GameMain.GetGameMain();

		// The Get and Delete buttons are both wired to onClickGetMail, so either click sends the
		// same receive request after the same slot checks.
		Define.Instance.AddClickEventListener(m_BtnGet, onClickGetMail);
        Define.Instance.AddClickEventListener(m_BtnDelete, onClickGetMail);
        Define.Instance.AddClickEventListener(m_BtnCopy, onClickCopyCode);


        // Several markers share one key. "[GM]" and "[Mission]" share MailGiveGM1,
        // "[WeeklyNewPvPBattle]" and "[RankingArena]" share GM12, and "[DailyGiftPack]" and
        // "[DailyRewardMontylyProduct]" share GM17. Dictionary.Add throws on a repeated key, so
        // each new marker must be distinct.
        m_mailMask.Add("[GM]", "MailGiveGM1");                                      // 일반 선물
        m_mailMask.Add("[Attendance]", "MailGiveGM2");                              // 출석 보상
        m_mailMask.Add("[Coupon]", "MailGiveGM4");                                  // 쿠폰 보상
        m_mailMask.Add("[PenetrateBuilding]", "MailGiveGM3");                       // 침투 건물 돌파
        m_mailMask.Add("[Mission]", "MailGiveGM1");                                 // 미션 보상
        m_mailMask.Add("[CouponForToreOre]", "MailGiveGM8");                        // 토레 결정 사용 쿠폰
        m_mailMask.Add("[CouponForAdvanceReservation]", "MailGiveGM5");             // 사전예약 보상 쿠폰
        m_mailMask.Add("[CouponForFaceBook]", "MailGiveGM6");                       // 페이스북 보상 쿠폰
        m_mailMask.Add("[CouponForInviteFriend]", "MailGiveGM7");                   // 친구 초대 쿠폰
        m_mailMask.Add("[CouponForHungryApp]", "MailGiveGM9");                      // 허기진 앱 보상 쿠폰.
        m_mailMask.Add("[Shop]", "MailGiveGM10");                                   // 상점 아이템.
        m_mailMask.Add("[Present]", "MailGiveGM11");                                // 선물하기
        m_mailMask.Add("[WeeklyNewPvPBattle]", "MailGiveGM12");                     // 실시간 대전 주간 보상
        m_mailMask.Add("[WeeklyInfinityPvEBattle]", "MailGiveGM14");                // 무한 배틀 주간 보상
        m_mailMask.Add("[RankingArena]", "MailGiveGM12");                           // VS Rank
        m_mailMask.Add("[FixedGachaForChar]", "MailGiveGM13");                      // 고정 Gacha 캐릭터
        m_mailMask.Add("[FaceBookLogin]", "MailGiveGM15");                          // 페이스북 로그인 보상
        m_mailMask.Add("[DailyRewardVIP]", "MailGiveGM16");                         // 데일리 상품
        m_mailMask.Add("[DailyGiftPack]", "MailGiveGM17");                          // 데일리특별 상품
        m_mailMask.Add("[DailyRewardMontylyProduct]", "MailGiveGM17");              // 데일리특별 상품
        m_mailMask.Add("[InviteFriend]", "MailGiveGM7");
	}

	void OnEnable()
	{
	}
	// Use this for initialization
	void Start( )
	{	
	}
	
	// Update is called once per frame
	void Update( )
	{	
	}

	/// <summary>
	/// Returns the record stored by initialize, or the field's default if initialize has not run
	/// yet.
	/// </summary>
	public iMailBoxInfo getMailInfo()
	{
		return m_mailinfo;
	}

	/// <summary>
	/// The remaining time and expiry flags are read from m_mailinfo, but the icon is chosen from
	/// info. Every caller passes the stored record, so initialize must assign m_mailinfo before
	/// calling this. strName is put in front of strComment with no separator.
	/// </summary>
	private void setContents(iMailBoxInfo info, Texture portrait, string strComment, string strName = "")
	{
		// This is written first and replaced below when the mail never expires.
		m_strRemainTime.text = m_maingame.getRemainSecTimeToString(m_mailinfo.RemainExpireSec);
		m_strComment.text = strName + strComment;
		m_profile.mainTexture = portrait;

		// A null portrait from any caller falls back to the default user image from the portrait
		// bundle.
		if(m_profile.mainTexture == null )
		{
			m_profile.mainTexture = Define.Instance.LoadTextureFromAssetBundle("defaultUser.png", "portraitData.ab");
		}

		// Both conditions are needed. A zero remaining time on a mail that can expire keeps the
		// formatted time text, and only a non-expiring mail shows the unlimited label.
		if(m_mailinfo.RemainExpireSec == 0 && m_mailinfo.CanExpired == false)
		{
			m_strRemainTime.text = KeyTextReader.Instance.Get("NotLimitTime");		// 무제한
		}

		// Only the icon sprite is set for most payment types. Button visibility is touched only in
		// the None case.
		switch((EPAYMENT_TYPE)info.PaymentType)
		{
		case EPAYMENT_TYPE.ePaymentType_Diamond:
			m_receiveIcon.spriteName = "IconCash";
			break;

		case EPAYMENT_TYPE.ePaymentType_Stamina:
			m_receiveIcon.spriteName = "IconHeart";
			break;

		case EPAYMENT_TYPE.ePaymentType_Gold:
			m_receiveIcon.spriteName = "IconGameMoney";
			break;

		case EPAYMENT_TYPE.ePaymentType_SocialPoint:
			m_receiveIcon.spriteName = "IconSocialPoint";
			break;

		case EPAYMENT_TYPE.ePaymentType_SkillStone:
			m_receiveIcon.spriteName = "IconMail_It_109";
			break;

		case EPAYMENT_TYPE.ePaymentType_Rune:
			m_receiveIcon.spriteName = "IconMail_It_104";
			break;

		case EPAYMENT_TYPE.ePaymentType_Elemental:
			m_receiveIcon.spriteName = "IconMail_It_108";
			break;

		case EPAYMENT_TYPE.ePaymentType_Char:
			StaticData.iMuhan_BT_Char charInfo;
			if(StaticData.Instance.GetMuhanCharacters.TryGetValue(info.ItemID, out charInfo))
			{
				// Character grades are clamped to 1..6 and shifted to an index. Grades 1 and 2
				// (index 0 and 1) give IconMail_Rt_102, and grades 3 to 6 give IconMail_Rt_101. An
				// out-of-range grade such as 9 clamps to 6, which is index 5.
				string[] arrSpriteName = {"IconMail_Rt_102", "IconMail_Rt_102", "IconMail_Rt_101", "IconMail_Rt_101", "IconMail_Rt_101", "IconMail_Rt_101"};
				m_receiveIcon.spriteName = arrSpriteName[Mathf.Clamp(charInfo.BaseGrade, 1, 6) - 1];
			}
			break;

		case EPAYMENT_TYPE.ePaymentType_EquipItem:
			iEquip equipInfo;
			if(StaticData.Instance.GetEquipments.TryGetValue(info.ItemID, out equipInfo))
			{
				// Equipment grades map one to one after clamping. Grade 4 becomes index 3,
				// "IconMail_It_103", and a grade of 0 clamps to 1, which gives "IconMail_It_106".
				// If the ID is not in static data, the sprite is left unchanged.
				string[] arrSpriteName = {"IconMail_It_106", "IconMail_It_105", "IconMail_It_104", "IconMail_It_103", "IconMail_It_102", "IconMail_It_101"};
				m_receiveIcon.spriteName = arrSpriteName[Mathf.Clamp(equipInfo.EquipGrade, 1, 6) - 1];
			}
			break;

		case EPAYMENT_TYPE.ePaymentType_RankingArenaPoint:
			m_receiveIcon.spriteName = "IconVSPointMiddle";
			break;

		case EPAYMENT_TYPE.ePaymentType_Coupon:					// 쿠폰
			// 아이콘을 정한다.
			iCoupon couponInfo = StaticData.Instance.GetCoupon(info.ItemID);

			// Stays 1 unless a matching gacha entry sets it. That covers coupons that are not for
			// equipment or characters, no matching GachaID, or a DataType other than 0 or 1.
			int grade = 1;
			if(couponInfo.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_EquipItem
				|| couponInfo.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_Char)
			{
				// The loop does not stop at a match, so when several entries share the GachaID,
				// the last one decides the grade.
				for(int i = 0; i < StaticData.Instance.GetCouponGacha.Count; i++)
				{
					iCouponGachaInfo gInfo = StaticData.Instance.GetCouponGacha[i];

					if(couponInfo.GachaID == gInfo.GachaID)
					{
						// data type에 따라 보상이 다르다.

						// 무작위 장비 가챠
						if(gInfo.DataType == 0)
						{
							// For DataType 0 the entry's Data is the grade itself. For DataType 1
							// (below) Data is an item or character ID whose grade is looked up.
							grade = gInfo.Data;
						}
						// 고정된 장비면
						else if(gInfo.DataType == 1)
						{
							if(couponInfo.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_EquipItem)
							{
								iEquip eguiptmenInfo;
								StaticData.Instance.GetEquipments.TryGetValue(gInfo.Data, out eguiptmenInfo);

								// The TryGetValue result is ignored, so an ID missing from static data
								// leaves a blank equipment here and grade 0.
								grade = eguiptmenInfo.EquipGrade;
							}
							else
							{
								StaticData.iMuhan_BT_Char couponCharInfo;
								StaticData.Instance.GetMuhanCharacters.TryGetValue(gInfo.Data, out couponCharInfo);

								grade = couponCharInfo.BaseGrade;
							}
						}
					}
				}
			}

			// Rune and other payment types have no case here, so those coupons leave the icon
			// unchanged.
			switch(couponInfo.PaymentType)
			{
			case (int)EPAYMENT_TYPE.ePaymentType_Diamond:
				m_receiveIcon.spriteName = "IconCash";
				break;

			case (int)EPAYMENT_TYPE.ePaymentType_Stamina:
				m_receiveIcon.spriteName = "IconHeart";
				break;

			case (int)EPAYMENT_TYPE.ePaymentType_Gold:
				m_receiveIcon.spriteName = "IconGameMoney";
				break;

			case (int)EPAYMENT_TYPE.ePaymentType_SocialPoint:
				m_receiveIcon.spriteName = "IconSocialPoint";
				break;

			case (int)EPAYMENT_TYPE.ePaymentType_RankingArenaPoint:
				m_receiveIcon.spriteName = "IconVSPointMiddle";
				break;

			case (int)EPAYMENT_TYPE.ePaymentType_Elemental:
				m_receiveIcon.spriteName = "IconMail_It_108";
				break;

			case (int)EPAYMENT_TYPE.ePaymentType_SkillStone:
				m_receiveIcon.spriteName = "IconMail_It_109";
				break;

			case (int)EPAYMENT_TYPE.ePaymentType_EquipItem:
				string[] arrSpriteName = {"IconMail_It_106", "IconMail_It_105", "IconMail_It_104", "IconMail_It_103", "IconMail_It_102", "IconMail_It_101"};
				m_receiveIcon.spriteName = arrSpriteName[Mathf.Clamp(grade, 1, 6) - 1];

				// Stores this mail's ID in a static on the equipment result panel whenever a
				// coupon row that pays equipment is shown, not only when the mail is received.
				UIPanelShopEquipmentResult._isMailboxReceive = info.MailID;
				break;

			case (int)EPAYMENT_TYPE.ePaymentType_Char:
				string[] arrSpriteName2 = {"IconMail_Rt_102", "IconMail_Rt_102", "IconMail_Rt_101", "IconMail_Rt_101", "IconMail_Rt_101", "IconMail_Rt_101"};
				m_receiveIcon.spriteName = arrSpriteName2[Mathf.Clamp(grade, 1, 6) - 1];

				UIPanelCharacterMixResult._isMailboxReceive = info.MailID;
				break;
			}
			break;

		// Mails with no reward show the Copy and Delete buttons and hide Get.
		case EPAYMENT_TYPE.ePaymentType_None:
			m_BtnCopy.SetActive(true);
			m_BtnDelete.SetActive(true);
			m_BtnGet.SetActive(false);
			break;
		}

		// Resizes the sprite to the native size of whichever sprite name was chosen above.
		m_receiveIcon.MakePixelPerfect();
	}

	/// <summary>
	/// Branch order matters. "[Stage]" and "[FixedGachaForChar]" are tested before the m_mailMask
	/// lookup, so the mask entry for "[FixedGachaForChar]" is never used here. Any nickname longer
	/// than one character that is not a marker is treated as a user sender. Some payment and branch
	/// pairs never call setContents, which leaves the row's widgets as they were.
	/// </summary>
	public void initialize(iMailBoxInfo info)
	{
		m_mailinfo = info;

		string sendUserNick = m_mailinfo.NickName;

		// 전투 미개방 보상
		if(sendUserNick == "[Stage]")
		{
			Texture myPortrait;
			myPortrait = Define.Instance.LoadTextureFromAssetBundle("IconProfileLogo.png", "portraitData.ab");

			// 장비 일 경우
			if(info.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_EquipItem)
			{
				iEquip equipInfo;

				if(StaticData.Instance.GetEquipments.TryGetValue(info.ItemID, out equipInfo) == true)
				{
					setContents(m_mailinfo, myPortrait, Localization.instance.Get("MailBattle", Localization.instance.Get(equipInfo.CodeName)), "");
				}
			}
			// 캐릭터 일 경우
			else if(info.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_Char)
			{
				StaticData.iMuhan_BT_Char charInfo;

				if(StaticData.Instance.GetMuhanCharacters.TryGetValue(info.ItemID, out charInfo) == true)
				{
					setContents(m_mailinfo, myPortrait, Localization.instance.Get("MailBattle", charInfo.CharName), "");
				}
			}
			else if(info.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_Gold)
			{
				setContents(info, myPortrait, Localization.instance.Get("MailBattleGold", info.ItemCnt), "");
			}
		}
		else if(sendUserNick == "[FixedGachaForChar]")								// 고정 가챠 보상
		{
			// The fixed gacha text becomes the first argument of the MailGM12 format, and the
			// reward name becomes the second.
			string strMsg = Localization.instance.Get("MailGiveGM13");

			if(info.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_Char)
			{
				StaticData.iMuhan_BT_Char charInfo;

				if(StaticData.Instance.GetMuhanCharacters.TryGetValue(info.ItemID, out charInfo) == true)
				{
					setContents(info, Define.Instance.GetPortrait(charInfo.strID), Localization.instance.Get("MailGM12", strMsg, charInfo.CharName));
				}
			}
			else if(info.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_Rune)
			{
				iRuneInfo runeInfo = new iRuneInfo();
				if(StaticData.Instance.GetRuneData(info.ItemID, ref runeInfo) == true)
				{
					setContents(info, Define.Instance.GetEquipIcon(runeInfo.AssetID), Localization.instance.Get("MailGM12", strMsg, Localization.instance.Get(runeInfo.CodeName)), "");
				}
			}
			else
			{
				iEquip equipInfo;

				if(info.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_EquipItem)
				{
					if(StaticData.Instance.GetEquipments.TryGetValue(info.ItemID, out equipInfo) == true)
					{
						setContents(info, equipInfo.GetPortrait(), Localization.instance.Get("MailGM12", strMsg, equipInfo.GetName()), "");
					}
				}
			}
		}
        else if(m_mailMask.ContainsKey(sendUserNick) == true
            || m_mailinfo.ExtraComments == "[Present]")
        {
            // A "[Present]" extra comment takes this branch even when the nickname is not a
            // marker. Its message key is formatted with the sender nickname.
            string strMsg = Localization.instance.Get("MailGiveGM1");
            if(m_mailinfo.ExtraComments == "[Present]")
            {
                strMsg = Localization.instance.Get(m_mailMask["[Present]"], m_mailinfo.NickName);
            }
            else
            {
                strMsg = Localization.instance.Get(m_mailMask[sendUserNick]);
            }

            // Filled only for coupon mails. The later equipment and character branches test its
            // length (over 2) to tell a coupon name from an empty string.
            string rewardInfo = "";

            // 쿠폰
            if(info.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_Coupon)
            {
                iCoupon couponInfo = StaticData.Instance.GetCoupon(info.ItemID);
                // Replaces the coupon type with the coupon's payout type on the record itself. The
                // chain below then picks the payout's message, and setContents picks the payout's
                // icon instead of reaching its coupon case.
                info.PaymentType = couponInfo.PaymentType;
                rewardInfo = Localization.instance.Get(couponInfo.CodeName);

                int grade = 1;
                if(couponInfo.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_EquipItem
                    || couponInfo.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_Char)
                {
                    // Works out the grade in the same way as the coupon case in setContents.
                    // DataType 0 reads the grade directly, DataType 1 looks up the referenced
                    // item's grade, and the last matching entry wins.
                    for(int i = 0; i < StaticData.Instance.GetCouponGacha.Count; i++)
                    {
                        iCouponGachaInfo gInfo = StaticData.Instance.GetCouponGacha[i];

                        if(couponInfo.GachaID == gInfo.GachaID)
                        {
                            // data type에 따라 보상이 다르다.

                            // 무작위 장비 가챠
                            if(gInfo.DataType == 0)
                            {
                                grade = gInfo.Data;
                            }
                            // 고정된 장비면
                            else if(gInfo.DataType == 1)
                            {
                                if(couponInfo.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_EquipItem)
                                {
                                    iEquip equipInfo;
                                    StaticData.Instance.GetEquipments.TryGetValue(gInfo.Data, out equipInfo);

                                    grade = equipInfo.EquipGrade;
                                }
                                else
                                {
                                    StaticData.iMuhan_BT_Char charInfo;
                                    StaticData.Instance.GetMuhanCharacters.TryGetValue(gInfo.Data, out charInfo);

                                    grade = charInfo.BaseGrade;
                                }
                            }
                        }
                    }

                    iEquip equipInfo2;
                    StaticData.iMuhan_BT_Char charInfo2;

                    // 장비일 경우
                    if(couponInfo.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_EquipItem)
                    {
                        // Takes the first equipment enumerated from static data whose grade equals
                        // the computed grade and writes its ID into the record. If no equipment
                        // has that grade, ItemID keeps the coupon ID and the equipment lookup
                        // below then fails for it.
                        UIPanelShopEquipmentResult._isMailboxReceive = info.MailID;
                        foreach(var pairs in StaticData.Instance.GetEquipments)
                        {
                            if(pairs.Value.EquipGrade == grade)
                            {
                                info.ItemID = pairs.Value.ID;
                                break;
                            }
                        }
                    }
                    // 캐릭터일 경우
                    else
                    {
                        // Same search for characters, using BaseGrade. The branch below then looks
                        // up that character to choose the message.
                        UIPanelCharacterMixResult._isMailboxReceive = info.MailID;
                        foreach(var pairs in StaticData.Instance.GetMuhanCharacters)
                        {
                            if(pairs.Value.BaseGrade == grade)
                            {
                                info.ItemID = pairs.Value.ID;
                                break;
                            }
                        }
                    }
                }
                else if(couponInfo.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_Elemental)
                {
                    // Elemental payouts are shown here because the payment chain below has no
                    // Elemental case, so this is the only call for them.
                    Texture myPortrait;
                    myPortrait = Define.Instance.LoadTextureFromAssetBundle("IconProfileLogo.png", "portraitData.ab");

                    setContents(info, myPortrait, Localization.instance.Get("MailGM12", strMsg, rewardInfo));
                }
            }

            // Every remaining system-sender message uses the profile logo as its portrait.
            Texture myPortrait1;
            myPortrait1 = Define.Instance.LoadTextureFromAssetBundle("IconProfileLogo.png", "portraitData.ab");

            if(info.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_Diamond)
            {
                setContents(info, myPortrait1, Localization.instance.Get("MailGM1", strMsg, info.ItemCnt));
            }
            else if(info.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_Stamina)
            {
                setContents(info, myPortrait1, Localization.instance.Get("MailGM2", strMsg, info.ItemCnt));
            }
            else if(info.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_Gold)
            {
                setContents(info, myPortrait1, Localization.instance.Get("MailGM3", strMsg, info.ItemCnt));
            }
            else if(info.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_EquipItem)
            {
                iEquip equipInfo;
                if(StaticData.Instance.GetEquipments.TryGetValue(info.ItemID, out equipInfo) == true)
                {

                    // Chooses the message key from the equipment type. Types 1 and 3 give
                    // MailGM10, types 2, 4 and 5 give MailGM11, and any other type gives MailGM9.
                    // For example, EquipType 4 formats "MailGM11" with strMsg.
                    int costumeCode = 9;
                    if(equipInfo.EquipType == 1 || equipInfo.EquipType == 3)
                    {
                        costumeCode = 10;
                    }
                    else if(equipInfo.EquipType == 2 || equipInfo.EquipType == 4 || equipInfo.EquipType == 5)
                    {
                        costumeCode = 11;
                    }

                    // A coupon name (longer than 2 characters) uses the generic MailGM12 format
                    // with that name. Otherwise the type-specific key from costumeCode is used.
                    if(rewardInfo.Length>2)
                    {
                        setContents(info, myPortrait1, Localization.instance.Get("MailGM12", strMsg, rewardInfo));
                    }
                    else
                    {
                        setContents(info, myPortrait1, Localization.instance.Get("MailGM" + costumeCode, strMsg));
                    }
                }
            }
            else if(info.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_Char)
            {
                StaticData.iMuhan_BT_Char charInfo;

                // BaseGrade 5 and up uses MailGM4, grades 3 and 4 use MailGM5, and the rest use
                // MailGM6. For example, grade 4 gives "MailGM5". If the character is not found,
                // the row is not filled.
                string reward = "MailGM6";
                if(StaticData.Instance.GetMuhanCharacters.TryGetValue(info.ItemID, out charInfo) == true)
                {
                    if(charInfo.BaseGrade >= 5)
                    {
                        reward = "MailGM4";
                    }
                    else if(charInfo.BaseGrade >= 3)
                    {
                        reward = "MailGM5";
                    }
                    else
                    {
                        reward = "MailGM6";
                    }

                    // 쿠폰인 경우
                    if (rewardInfo.Length > 2)
                    {
                        setContents(info, myPortrait1, Localization.instance.Get("MailGM12", strMsg, rewardInfo));
                    }
                    else
                    {
                        setContents(info, myPortrait1, Localization.instance.Get(reward, strMsg));
                    }
                }
            }
            else if(info.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_SocialPoint)
            {
                setContents(info, myPortrait1, Localization.instance.Get("MailGM7", strMsg, info.ItemCnt));
            }
            else if(info.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_SkillStone)
            {
                // The skill-book reward text always shows a count of 1, whatever ItemCnt holds.
                string strReward = Localization.instance.Get("MySkillbook") + "1" + Localization.instance.Get("CountNum");  // 나의 기술서
                setContents(info, myPortrait1, Localization.instance.Get("MailGM12", strMsg, strReward));
            }
            else if(info.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_RankingArenaPoint)
            {
                string oreString = info.ItemCnt.ToString() + " " + Localization.instance.Get("ArenaPoint");       //토레 아이뎀
                setContents(info, myPortrait1, Localization.instance.Get("MailGM12", strMsg, oreString));
            }
            else if(info.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_Rune)
            {
                string fusionString = Localization.instance.Get("Gem") + info.ItemCnt.ToString() + Localization.instance.Get("CountNum");       //륜석 아이템
                setContents(info, myPortrait1, Localization.instance.Get("MailGM12", strMsg, fusionString));
            }
            else if (info.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_None)
            {
                // Text-only mails show their extra comment through MailUser11, with the nickname
                // put in front.
                setContents(info, myPortrait1, Localization.instance.Get("MailUser11", info.ExtraComments), info.NickName);
            }
        }
		// 유저가 보낸 선물
		else if(m_mailinfo.NickName.Length > 1)
		{
			// get_friend fills friendInfo only when the sender is a friend. Otherwise the portrait
			// comes from the fresh iFriend, and setContents falls back to the default user image
			// if that portrait is null.
			iFriend friendInfo = new iFriend();
			bool isFriend = iLogin.Inst.get_friend(m_mailinfo.NickName, ref friendInfo);

			string nickname = friendInfo.NickName;

			// 신규 우편
            if (!isFriend)
            {
                // For a sender who is not a friend, the name comes from the mail itself, with the
                // game title used only when the nickname is null or empty.
                nickname = (m_mailinfo.NickName != null && m_mailinfo.NickName.Length > 0) ? m_mailinfo.NickName : Localization.instance.Get("GameTitle");
            }
				
			if(info.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_Diamond)
			{
				setContents(m_mailinfo, friendInfo.GetCharacterPortrait(), Localization.instance.Get("MailUser2",info.ItemCnt), nickname);
			}
			else if(info.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_Stamina)
			{
				setContents(m_mailinfo, friendInfo.GetCharacterPortrait(), Localization.instance.Get("MailUser3",info.ItemCnt), nickname);
			}
			else if(info.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_SocialPoint)
			{
				setContents(m_mailinfo, friendInfo.GetCharacterPortrait(), Localization.instance.Get("MailUser1",info.ItemCnt), nickname);
			}
			else if(info.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_Gold)
			{
				setContents(m_mailinfo, friendInfo.GetCharacterPortrait(), Localization.instance.Get("MailUser6",info.ItemCnt), nickname);
			}
			else if(info.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_Rune)
			{
				setContents(m_mailinfo, friendInfo.GetCharacterPortrait(), Localization.instance.Get("MailUser7",info.ItemCnt), nickname);
			}
			else if(info.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_SkillStone)
			{
				setContents(m_mailinfo, friendInfo.GetCharacterPortrait(), Localization.instance.Get("MailUser8",info.ItemCnt), nickname);
			}
			// 쿠폰
			else if(info.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_Coupon)
			{
				// The message key depends on what the coupon pays out, and every coupon message
				// here is formatted with the mail's ItemCnt. A payout type not listed leaves
				// reward as an empty key.
				iCoupon couponInfo = StaticData.Instance.GetCoupon(info.ItemID);

				string reward = "";

				if(couponInfo.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_Char)
				{
					reward = "MailUser4";
				}
				else if(couponInfo.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_EquipItem)
				{
					reward = "MailUser5";
				}
				else if(couponInfo.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_Rune)
				{
					reward = "MailUser7";
				}
				else if(couponInfo.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_SkillStone)
				{
					reward = "MailUser8";
				}
				else if(couponInfo.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_Elemental)
				{
					reward = "MailUser10";
				}

				setContents(m_mailinfo, friendInfo.GetCharacterPortrait(), Localization.instance.Get(reward, info.ItemCnt), nickname);
			}
            else if (info.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_None)
            {
                Texture myPortrait;
                myPortrait = Define.Instance.LoadTextureFromAssetBundle("IconProfileLogo.png", "portraitData.ab");

                setContents(info, myPortrait, Localization.instance.Get("MailUser11", info.ExtraComments), info.NickName);
            }
		}
		else
		{
			// Reached for an empty or one-character nickname. Only coupon mails fill the row here,
			// using the coupon's localized name with no sender prefix.
			Texture myPortrait;
			myPortrait = Define.Instance.LoadTextureFromAssetBundle("IconProfileLogo.png", "portraitData.ab");

			// 쿠폰 인 경우
			if(info.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_Coupon)
			{
				iCoupon couponInfo = StaticData.Instance.GetCoupon(info.ItemID);
				
				setContents(m_mailinfo, myPortrait, Localization.instance.Get(couponInfo.CodeName), "");
			}
		}
	}

	/// <summary>
	/// Checks free slots before asking the mailbox panel to receive. For example, with
	/// ArrChars.Count at 50 and MaxCharacterCount at 50, the slot-full box opens and nothing is
	/// sent.
	/// </summary>
	private void onClickGetMail(GameObject go)
	{
		m_maingame.playAudioClip("UI_Button.ogg", false);

		// 획득가능한 캐릭터, 장비 갯수를 체크해 본다.
		if(this.m_mailinfo.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_Char)
		{
			// Uses >= so that a full inventory is refused. Only character and equipment mails are
			// checked, and other payment types go straight to the send.
			if(iLogin.Inst.ArrChars.Count >= Define.Instance.MaxCharacterCount)
			{
				m_maingame.OpenMessageBox(KeyTextReader.Instance.Get("CharacterSlotFull"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
				return;
			}

			// Records the mail ID on the result panel's static field just before the receive
			// request is sent.
			UIPanelCharacterMixResult._isMailboxReceive = m_mailinfo.MailID;
		}
		else if(this.m_mailinfo.PaymentType == (int)EPAYMENT_TYPE.ePaymentType_EquipItem)
		{
			if(iLogin.Inst.ArrEquip.Count >= Define.Instance.MaxEquipmentCount)
			{
				m_maingame.OpenMessageBox(KeyTextReader.Instance.Get("EquipSlotFull"), UIPanelMessageBox.MsgType.MB_OK, 0, null);
				return;
			}

			UIPanelShopEquipmentResult._isMailboxReceive = m_mailinfo.MailID;
		}

		// Unity SendMessage calls a method named SendReceiveMail on the mailbox panel's object,
		// passing the stored mail record.
		m_maingame.GetPanelMailBox().SendMessage("SendReceiveMail", m_mailinfo);
	}

	/// <summary>
	/// Copies the mail's extra comment text through the native binding. The Copy button is shown
	/// only for mails with payment type None.
	/// </summary>
	private void onClickCopyCode(GameObject go)
	{
		NativeBinding.CopyUID(m_mailinfo.ExtraComments);
	}
}
