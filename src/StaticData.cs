/*
 * Loads the game's fixed data tables from encrypted XML files under MuhanDefine.Define.dataPath
 * and serves them from one component that Instance returns. Each read_ method reads a whole file
 * and passes the bytes through Galnevex_Xts.Decrypt. It then walks the XML in one of two ways: a
 * forward-only XmlReader that builds one record per Node element, or an XmlDocument queried with
 * XPath. Each table's collection also acts as its load flag, because a reader does nothing once
 * that collection has entries. A small core set of tables is preloaded by read_allData or
 * read_allDataJust. Other tables load lazily through property getters, or only after a public
 * read_ call. The lookup helpers at the end scan these collections, rebuild the stage and AI keys
 * the readers used, and create fresh character and equipment records from table rows.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Holds every parsed data table for the game in one scene-persistent component. Each reader fills
/// its collection only while it is empty. A table file that yields no rows is therefore read again
/// on every lazy access. Getters without a lazy load return whatever an earlier reader call left,
/// possibly an empty list.
/// </summary>
public class StaticData : MonoBehaviour
{
	/// <summary>
	/// Coupon payment types that follow the EPAYMENT_TYPE range.
	/// </summary>
	public enum CouponType
	{
		/// <summary>
		/// EXPB takes the value of ePaymentType_Num and each following member counts up by one, so
		/// GLDB is that value plus one and DMCP is that value plus four. If ePaymentType_Num
		/// changes, every coupon value shifts with it, including any of these values stored
		/// elsewhere as plain numbers.
		/// </summary>
		EXPB = (int)SytaLin.EPAYMENT_TYPE.ePaymentType_Num,
		GLDB,
		ARNA,
		CRTF,
		DMCP,
	}

	/// <summary>
	/// One row of the character table as parsed. Skill holds up to five shortened skill ID strings.
	/// </summary>
	public struct iMuhan_BT_Char
	{
		/// <summary>
		/// Numeric ID parsed from the ID column. It is the key of m_characters, so it must be
		/// unique across rows, or Dictionary.Add throws during loading.
		/// </summary>
		public int ID;
		/// <summary>
		/// First four characters of the raw ID text, with any leading zeros kept.
		/// GetCharacterStrCharID returns this for known characters.
		/// </summary>
		public string strID;
		/// <summary>
		/// Not read from a column of the row. read_characters fills it at load time by passing
		/// CodeName to Localization.
		/// </summary>
		public string CharName;			// 캐릭터 이름
		/// <summary>
		/// Besides naming the row, this is the source of the appearance sound ID: Copy and
		/// read_legend_characters both cut it from character 10 onward.
		/// </summary>
		public string CodeName;			// 캐릭터 코드 ( 시트 참조 )
		public int BaseGrade;			// 캐릭터 등급
		public int SkillOpenType;		// 스킬 오픈 타입 ( 시트 참조 )
		public int AttackType;			// 공격 타입 ( 시트 참조 )
		public int MotionType;			// 모션 타입 ( 시트 참조 )
		public int ElementalType;		// 속성 타입 ( 시트 참조 ) 
		public int AttackPower;			// 공 
		public int DefencePower;		// 방
		public int HealthPoint;			// 생
		public int CriticalRate;		// 크리율
		public int AttackSpeed;			// 공격속도
		public int CounterAttackRate;	// 반격율
		public int EffectApplication;	// 이펙트적용 
		public int EffectResistance;	// 이펙트저항
		/// <summary>
		/// read_characters allocates five slots per row. A slot whose Skill column is absent from
		/// the row stays null.
		/// </summary>
		public string[] Skill;			// 스킬 ID
		public int MaxAttackCnt;		// 공격횟수
		public int IsExclude;			// 극복 가능 여부	
		public int GachaProb;			// 뽑기 확률
		/// <summary>
		/// AssetID is kept as a string, while SubAssetID below is an integer and must parse as one.
		/// </summary>
		public string AssetID;			// 에셋 ID
		public int SubAssetID;			// 서브 에셋 ID
		public string DescKey;			// key
		public string SpeechKey;		// key
		/// <summary>
		/// BaseGrade 1 to 7 maps to C, B, A, S, SS, SSS, L. Anything outside that range gives "C".
		/// Example: BaseGrade 4 with isPlus gives "SPlus".
		/// </summary>
		public string GetGradeString(bool isPlus = false)
		{
			// The range check keeps the array index in bounds. BaseGrade 0 or 8 would otherwise
			// index -1 or 7 in the seven-entry array.
			if (BaseGrade < 1 || BaseGrade > 7)
				return "C";

			// The array is built on every call. The index is BaseGrade - 1, so grade 1 gives "C"
			// and grade 7 gives "L".
			string[] strGradeString = new string[] { "C", "B", "A", "S", "SS", "SSS", "L" };
			return (isPlus ? strGradeString[BaseGrade - 1] + "Plus" : strGradeString[BaseGrade - 1]);
		}

		/// <summary>
		/// Scans all five Skill slots with int.Parse, so every slot must hold a numeric string.
		/// Returns "0" when no slot matches.
		/// </summary>
		public string GetStringSkillID(int skillID)
		{
			// The loop stops at the first match, so when the same ID sits in two slots the earlier
			// slot's string is returned. Slots are parsed in order: a null slot before the match
			// makes int.Parse throw ArgumentNullException, while a null slot after the match is
			// never reached.
			for (int i = 0; i < 5; ++i)
			{
				// The compared value is the shortened string the reader stored. A nine-character
				// column "123456789" is stored as "1234589", so the skillID that matches it is
				// 1234589, not 123456789.
				if (int.Parse(Skill[i]) == skillID)
					return Skill[i];
			}

			return "0";
		}

		/// <summary>
		/// Builds a fresh character info from this row. Grade starts at BaseGrade, and six empty
		/// equipment slots are filled through CreateEquipment(0).
		/// </summary>
		public void Copy(out MuhanDefine.iCharacterInfo db)
		{
			// db is an out parameter, so it is assigned a new record first. Any field not set
			// below keeps the type's default value.
			db = new MuhanDefine.iCharacterInfo();
			// The skill dictionary starts empty here. CreateCharacter later replaces it with the
			// result of GameMain.SetSkillSort.
			db.Skill = new Dictionary<int, SytaLin.CSkillInfo>();

			db.CharID             = ID;
			db.strCharID          = strID;
			db.CodeName           = CodeName;
			// The sound ID is CodeName from character 10 onward, so CodeName must be at least ten
			// characters long. Example: a 14-character CodeName yields its last four characters.
			db.strCharAppearanceSoundID = CodeName.Substring(10, CodeName.Length - 10);
			// Grade and BaseGrade both start at the table grade. CreateCharacter may overwrite
			// Grade afterwards with a requested grade.
			db.BaseGrade          = db.Grade = BaseGrade;
			db.Name               = CharName;
			db.SkillOpenType      = SkillOpenType;
			db.AtkType            = AttackType;
			db.MotionType         = MotionType;
			db.ElementalType      = ElementalType;
			db.AttackPower        = AttackPower;
			db.DefencePower       = DefencePower;
			db.HealthPoint        = HealthPoint;
			db.CriticalRate       = CriticalRate;
			db.AttSpeed           = AttackSpeed;
			db.CounterAttackRate  = CounterAttackRate;
			db.EffectApplication  = EffectApplication;
			db.EffectResistance   = EffectResistance;
			db.MaxAttackCount     = MaxAttackCnt;
			db.IsExclude          = IsExclude;
			db.AssetID            = AssetID;
			db.SubAssetID         = SubAssetID;
			db.DescKey            = DescKey;
			db.SpeechKey          = SpeechKey;
			// Six attach slots are created on each copy, so no two characters share one equipment
			// array.
			db.arrAttachEquipInfo = new MuhanDefine.iEquip[6];
			// ID 0 takes the blank branch of CreateEquipment, which builds an empty equipment with
			// two blank runes and never touches the equipment table. Copying a character therefore
			// does not load Muhan_BT_EquipItems.xts.
			for (int i = 0; i < 6; i++)
				StaticData.Instance.CreateEquipment(0, out db.arrAttachEquipInfo[i]);
		}
	};

	/// <summary>
	/// Becomes true only at the end of read_allData or read_allDataJust. Individual readers and
	/// lazy getters never change it.
	/// </summary>
	bool m_isDataLoaded = false;
	// 캐릭터 데이터
	static StaticData	m_instance = null;
	/// <summary>
	/// Cache of fonts by name, filled by GetBmFontFromPool. Only fonts that loaded successfully are
	/// stored.
	/// </summary>
	Dictionary<string,UIFont>	m_arrBmFonts = new Dictionary<string,UIFont>();
	/// <summary>
	/// Keyed by the numeric ID column. Filled by read_characters, which runs in both preload paths
	/// and from GetCharInfoz.
	/// </summary>
	Dictionary<int , iMuhan_BT_Char> m_characters = new Dictionary<int, iMuhan_BT_Char>();
	// 장비 데이터
	Dictionary<int, MuhanDefine.iEquip> m_equipments = new Dictionary<int, MuhanDefine.iEquip>();
	/// <summary>
	/// Skills keyed by skill ID, loaded on first access to GetSkillInfo.
	/// </summary>
	Dictionary<int, MuhanDefine.iSkillInfo> m_skillInfos = new Dictionary<int, MuhanDefine.iSkillInfo>();
	// 스테이지 정보
	Dictionary<int, MuhanDefine.iStageData> m_stageinfos = new Dictionary<int, MuhanDefine.iStageData>();
	// ai
	Dictionary<MuhanDefine.AI_ActionTypebyGrade, MuhanDefine.AI_ActionInfo> m_AIInfo = new Dictionary<MuhanDefine.AI_ActionTypebyGrade, MuhanDefine.AI_ActionInfo>();
	/// <summary>
	/// Same key type as m_AIInfo, except that AIType comes from the file instead of being fixed at
	/// 0. Loaded by read_allData, or on the first get_NewPvPAIInfo call.
	/// </summary>
	Dictionary<MuhanDefine.AI_ActionTypebyGrade, MuhanDefine.AI_ActionInfo> m_NewPvPAIInfo = new Dictionary<MuhanDefine.AI_ActionTypebyGrade, MuhanDefine.AI_ActionInfo>();
	/// <summary>
	/// Boss phases keyed by PhaseID. Each phase's three slots are sorted by maximum HP ratio at
	/// load. Loaded on the first get_AIBossPhase call.
	/// </summary>
	Dictionary<int, MuhanDefine.AI_BossPhase> m_AIBossPhase = new Dictionary<int , MuhanDefine.AI_BossPhase>();
	/// <summary>
	/// Keyed by StickerID, loaded on first access to GetBreakDownStress.
	/// </summary>
	Dictionary<int, MuhanDefine.iBreakDownStress> m_breakdownStress = new Dictionary<int, MuhanDefine.iBreakDownStress>();
	// 캐릭터 사운드 정보
	public Dictionary<int, MuhanDefine.iCharacterSound> m_CharacterSound = new Dictionary<int, MuhanDefine.iCharacterSound>();
	/// <summary>
	/// Ten hit values per grade, keyed by grade. Filled by read_AiHit in both preload paths and
	/// never loaded lazily.
	/// </summary>
	Dictionary<int, MuhanDefine.AI_HitTypebyGrade> m_aiHitInfos = new Dictionary<int, MuhanDefine.AI_HitTypebyGrade>();
	// 단장 상점 데이터 
	List<MuhanDefine.iShopItem> m_specialShop = new List<MuhanDefine.iShopItem>();
	/// <summary>
	/// Acts whose ActType is 2, filled by read_acts. Acts of any other type go into m_acts by
	/// difficulty instead.
	/// </summary>
	List<MuhanDefine.iActData> m_specialAct = new List<MuhanDefine.iActData>();
	/// <summary>
	/// Stages whose ActID lies in 2000–2999, filled by read_stageinfo. They have no key and are
	/// found by linear scan.
	/// </summary>
	List<MuhanDefine.iStageData> m_specialStage = new List<MuhanDefine.iStageData>();
	/// <summary>
	/// Gold shop rows in file order, each tagged with Type Gold and Index 0, 1, 2 and so on. Filled
	/// only by calling read_goldShop.
	/// </summary>
	List<MuhanDefine.iShopItem> m_goldShop = new List<MuhanDefine.iShopItem>();
	/// <summary>
	/// Stamina shop rows in file order, filled only by calling read_staminaShop.
	/// </summary>
	List<MuhanDefine.iShopItem> m_staminaShop = new List<MuhanDefine.iShopItem>();
	// 추천 상품 
	List<MuhanDefine.iShopItem> m_recommendShop = new List<MuhanDefine.iShopItem>();
	/// <summary>
	/// Recommended cash-shop rows saved by read_CashShop. read_recommendshop merges them into
	/// m_recommendShop later.
	/// </summary>
	List<MuhanDefine.iShopItem> m_recommendBackup = new List<MuhanDefine.iShopItem>();
	// 경비대 상점
	List<MuhanDefine.iHiringSecurityShop> m_hiringSecurityShop = new List<MuhanDefine.iHiringSecurityShop>();
	// 플레이어 레벨 정보
	List<MuhanDefine.iUserLevelInfo> m_userLevelInfo = new List<MuhanDefine.iUserLevelInfo>();
	// 미션 정보
	List<MuhanDefine.iMission> m_missionInfo = new List<MuhanDefine.iMission>();
	// 룬 정보 
	List<MuhanDefine.iRuneInfo> m_runeInfo = new List<MuhanDefine.iRuneInfo>();
	// 장비류 제작 레시피
	List<MuhanDefine.iMakeItemRecipe> m_makeItemRecipe = new List<MuhanDefine.iMakeItemRecipe>();
	// 랭킹 아레나 보상 정보
	List<MuhanDefine.iDailyRewardArena> m_dailyRewardArena = new List<MuhanDefine.iDailyRewardArena>();
	// 포인트샵
	List<MuhanDefine.iPointShop> m_rankingAreaShop = new List<MuhanDefine.iPointShop>();
	/// <summary>
	/// Death-match point shop, using the same record type and columns as the ranking arena shop.
	/// Loaded on first GetDeathMatchPointShop access.
	/// </summary>
	List<MuhanDefine.iPointShop> m_deathMatchShop = new List<MuhanDefine.iPointShop>();
	// 버프 정보
	List<MuhanDefine.iBuffInfo>  m_buffs = new List<MuhanDefine.iBuffInfo>();
	/// <summary>
	/// Index 0, 1 and 2 hold the acts of DifficultType 0, 1 and 2. The three lists are created by
	/// read_acts, so the array starts out with null elements.
	/// </summary>
	List<MuhanDefine.iActData>[] m_acts = new List<MuhanDefine.iActData>[3];
	/// <summary>
	/// Hiring shop rows tagged as characters, filled only by calling read_hiringShop.
	/// </summary>
	List<MuhanDefine.iShopItem> m_hiringShop = new List<MuhanDefine.iShopItem>();
	/// <summary>
	/// Equipment shop rows, filled only by calling read_EquipItemShop.
	/// </summary>
	List<MuhanDefine.iShopItem> m_equipShop = new List<MuhanDefine.iShopItem>();
	/// <summary>
	/// Reward groups, loaded on first GetStageRewardsGroup access. Repeated group IDs are all kept
	/// because this is a list.
	/// </summary>
	List<MuhanDefine.iStageRewardsGroup> m_stageRewardsGroup = new List<MuhanDefine.iStageRewardsGroup>();
	/// <summary>
	/// Per-stage reward policies, loaded on first GetStageRewardPolicy access. Rows are not keyed
	/// by act or stage.
	/// </summary>
	List<MuhanDefine.iStageRewardsPolicy> m_stageRewardsPolicy = new List<MuhanDefine.iStageRewardsPolicy>();
	/// <summary>
	/// Diamond rows (ShopType 0) from the cash shop, followed by the present copies when presents
	/// are permitted.
	/// </summary>
	List<MuhanDefine.iShopItem> m_cashshop = new List<MuhanDefine.iShopItem>();
	/// <summary>
	/// Cash-shop rows with IsHotDeal above 0. GetCashShopItemData searches these second.
	/// </summary>
	List<MuhanDefine.iShopItem> m_hotdeal = new List<MuhanDefine.iShopItem>();
	/// <summary>
	/// Death-match floors in file order. get_DeathMatchNPCCount indexes this list by position.
	/// </summary>
	List<MuhanDefine.iDeathMatch> m_deathMatch = new List<MuhanDefine.iDeathMatch>();
	/// <summary>
	/// Attendance rewards in file order, loaded on first GetAttendanceRewardInfo access.
	/// </summary>
	List<MuhanDefine.iAttendanceRewardInfo> m_attendanceRewardInfo = new List<MuhanDefine.iAttendanceRewardInfo>();
	/// <summary>
	/// Coupons in file order. GetCoupon falls back to element 0 for an unknown ID.
	/// </summary>
	List<MuhanDefine.iCoupon> m_coupon = new List<MuhanDefine.iCoupon>();
	/// <summary>
	/// Coupon gacha entries. Several rows may share one GachaID, and GetCouponGachaInfoz collects
	/// all of them.
	/// </summary>
	List<MuhanDefine.iCouponGachaInfo> m_couponGacha = new List<MuhanDefine.iCouponGachaInfo>();
	/// <summary>
	/// Fixed gacha coupons, each with nine cost slots. Loaded on first GetFixedGachaCoupon access.
	/// </summary>
	List<MuhanDefine.iFixedGachaCoupon> m_fixedGachaCoupon = new List<MuhanDefine.iFixedGachaCoupon>();
	/// <summary>
	/// Infinity PvE rounds in file order, loaded on first GetInfinityPvEBattleRound access.
	/// </summary>
	List<MuhanDefine.iInfinityPvEBattleRound> m_infinityPvEBattleRound = new List<MuhanDefine.iInfinityPvEBattleRound>();
	/// <summary>
	/// Legend character recipes, loaded on first GetLegendCharRecipe access.
	/// </summary>
	List<MuhanDefine.iLegendCharacterRecipe> m_legendCharacterRecipe = new List<MuhanDefine.iLegendCharacterRecipe>();
	/// <summary>
	/// Grade-7 characters built directly as character infos by read_legend_characters, keyed by
	/// CharID.
	/// </summary>
	Dictionary<int, MuhanDefine.iCharacterInfo> m_legendCharacters = new Dictionary<int, MuhanDefine.iCharacterInfo>();
	/// <summary>
	/// Awakening recipes keyed by CharID, loaded on first GetAwakenCharRecipe access.
	/// </summary>
	Dictionary<int, MuhanDefine.iAwakenCharRecipe> m_awakenCharRecipe = new Dictionary<int, MuhanDefine.iAwakenCharRecipe>();
	/// <summary>
	/// Skill stones keyed by SkillStoneID, loaded on first GetSkillStoneItem access.
	/// </summary>
	Dictionary<int, MuhanDefine.iSkillStoneItem> m_skillStoneItem = new Dictionary<int, MuhanDefine.iSkillStoneItem>();
	// vip리워드 정보
	Dictionary<int, MuhanDefine.iVIPRewardInfo> m_vipReardInfo = new Dictionary<int, MuhanDefine.iVIPRewardInfo>();
	/// <summary>
	/// Monthly limited shop rows. RemainOpenSec must be set elsewhere before SortMonthlyShopByTime
	/// orders them.
	/// </summary>
	List<MuhanDefine.iMonthlyShopItem> m_ListMonthlyShopItem = new List<MuhanDefine.iMonthlyShopItem>();
    /// <summary>
    /// Revenge stress rows held by position only, loaded on first GetRevengestress access.
    /// </summary>
    List<MuhanDefine.iRevengeStress> m_revengestress = new List<MuhanDefine.iRevengeStress>();
	//--------------------
	// 생성 및 파괴자 
	//--------------------
	StaticData()
	{}
	//--------------------
	// 멤버 함수들 
	//--------------------
	public static StaticData Instance
	{
		// A StaticData already present in a scene is destroyed and replaced by a fresh component
		// on a new "_StaticData" object. Anything loaded on the old one is lost. Both branches
		// mark the new object DontDestroyOnLoad so that it outlives scene changes.
		get {
			// Unity overloads == for components. A StaticData destroyed by a scene unload or by
			// other code therefore compares equal to null here, and the getter builds a new one
			// instead of returning the dead object.
			if (null == m_instance)
			{
				// FindObjectOfType searches the active objects in the loaded scenes for any
				// StaticData, including one placed in a scene by hand.
				m_instance = FindObjectOfType(typeof(StaticData)) as StaticData;
				if (null == m_instance)
				{
					// The fresh object carries only this component. All its tables start empty and
					// load again on demand.
					GameObject Go = new GameObject("_StaticData");
					DontDestroyOnLoad(Go);
					m_instance = Go.AddComponent<StaticData>();
				}
				else
				{
					// DestroyImmediate removes the found component's whole GameObject at once,
					// together with any other components on it, before the new object is made.
					DestroyImmediate(m_instance.gameObject);
					m_instance = null;
					GameObject Go = new GameObject("_StaticData");
					DontDestroyOnLoad(Go);
					m_instance = Go.AddComponent<StaticData>();
				}
			}
			return m_instance;
		}
	}

    public bool isDataLoaded()
    {
        // Reports only the preload flag. Tables loaded lazily, or through public read_ calls, do
        // not affect it.
        return m_isDataLoaded;
    }

    /// <summary>
    /// Loads the same tables as read_allData in one frame, except the new PvP AI table, which
    /// get_NewPvPAIInfo loads when first asked. The flag is set even if loading was already done.
    /// </summary>
    public void read_allDataJust()
	{
        // On a second call the readers are skipped entirely. Each reader would also return early
        // on its own, because its collection already has entries.
        if (!m_isDataLoaded)
        {
            // read_characters resolves each CodeName through Localization while parsing, so
            // Localization.instance must exist before this runs.
            read_characters();
            read_runeinfo();
            read_stageinfo();
            // read_acts creates the three difficulty lists. Until this step has run, the act
            // getters dereference null lists.
            read_acts();
            read_AI();
            read_AiHit();
        }

        m_isDataLoaded = true;
	}

    /// <summary>
    /// Coroutine version: it yields after each table so that the loads spread over frames.
    /// isDataLoaded stays false until the last table is read.
    /// </summary>
    public IEnumerator read_allData()
	{
        // Because this is an iterator, the body runs only when Unity steps it, for example through
        // StartCoroutine. Calling the method without that reads nothing at all.
        if (!m_isDataLoaded)
        {
            // Each yield return null hands control back to Unity until the next frame, so at most
            // one table is parsed per frame.
            read_characters();			yield	return	null;
            read_runeinfo();			yield	return	null;
            read_stageinfo();			yield	return	null;
            read_acts();		        yield   return  null;
            read_AI();					yield	return	null;
            read_AiHit();				yield	return	null;
            read_NewPvPAI();            yield   return  null;
        }

        // Reached only if every reader returned normally. An exception in any reader ends the
        // coroutine before this line, and the flag stays false.
        m_isDataLoaded = true;
	}

	//////////////////////////////////////////////////////////////////////////
	// UIFont BMFont pool
	/// <returns>The bm font from pool.</returns>
	/// <param name="strFontName">String font name.</param>
	public UIFont GetBmFontFromPool( string strFontName)
	{
		// Fonts are cached by name. A failed load, meaning a missing prefab or no UIFont on it, is
		// not cached, so the next call tries the asset bundle again.
		UIFont oFont = null;
		// The font found here is returned without touching the asset bundle again.
		if( m_arrBmFonts.ContainsKey(strFontName) )
		{
			oFont = m_arrBmFonts[strFontName];
		}
		else
		{
			// The prefab name is the font name plus ".prefab", looked up in the bundle
			// "bmFontsData.ab". Example: font name "Title" looks for "Title.prefab".
			GameObject goFont = MuhanDefine.Define.Instance.LoadPrefabFromAssetBundle(strFontName+".prefab","bmFontsData.ab");
			if (goFont != null)
			{
				oFont = goFont.GetComponent<UIFont>();

				if( oFont != null )
				{
					m_arrBmFonts.Add(strFontName , oFont );
				}
			}
		}

		// Null when the prefab is missing or carries no UIFont, so callers must check the result.
		return oFont;
	}
#region XML read functions
	void read_characters()
	{
		// An empty dictionary is the only load test. A second call after a successful load does
		// nothing.
		if (m_characters.Count == 0)
		{
			// File.ReadAllBytes throws FileNotFoundException, or another IO exception, when the
			// table file is missing. Nothing here catches it, so the exception reaches the caller.
			byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_Char.xts");
			if (arrData != null)
			{
				iMuhan_BT_Char db = new iMuhan_BT_Char();
				int skillIndex = 0;
				bool isReadingNode = false;

				// The file bytes go through Galnevex_Xts.Decrypt, and the XML parser reads the
				// returned bytes from memory.
				MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
				XmlReader reader = XmlReader.Create(msData);

				// The reader visits every node in document order. Start tags, text and end tags
				// each arrive as separate steps, and fields are filled as their text nodes are
				// passed.
				while (reader.Read())
				{
					// Only the Node element's start and end tags match here, because text nodes
					// have an empty Name. A self-closing <Node/> gives a start tag but no end tag,
					// so its record is never added and the next Node replaces it.
					if (reader.Name.CompareTo("Node") == 0)
					{
						if (reader.NodeType == XmlNodeType.Element)
						{
							isReadingNode = true;
							db = new iMuhan_BT_Char();
							db.Skill = new string[5];
						}
						else if (reader.NodeType == XmlNodeType.EndElement)
						{
							isReadingNode = false;
							skillIndex = 0;
							// db is a struct, so Add stores a copy. A fresh Skill array is
							// allocated per node so that records never share one. A repeated ID
							// throws from Dictionary.Add.
							m_characters.Add(db.ID, db);
						}
					}

					// The Node start tag itself also reaches this block, but its name matches no
					// column, so nothing is read from it.
					if (isReadingNode && reader.NodeType == XmlNodeType.Element)
					{
						// Skill columns are matched only as the next expected number, so they must
						// appear in order Skill1, Skill2, and so on. A skipped or reordered one
						// falls through to the switch and is ignored. At most five fit the array.
						if (reader.Name == "Skill" + (skillIndex + 1))
						{
							// Read steps from the element onto its text node and takes the value
							// from there. Every field handled this way must have non-empty text:
							// Convert.ToInt32 throws on an empty string.
							if (reader.Read())
							{
								string strSkill = Convert.ToString(reader.Value);
								// A value of nine or more characters keeps characters 0–4 and 7–8
								// and drops the rest. Example: "123456789" becomes "1234589".
								// Shorter values are stored unchanged.
								if (strSkill.Length >= 9)
									db.Skill[skillIndex] = strSkill.Substring(0, 5) + strSkill.Substring(7, 2);
								else
									db.Skill[skillIndex] = strSkill;
							}
							// The counter advances even when Read finds nothing, so the next
							// column expected is still Skill n+1.
							skillIndex++;
						}
						else switch (reader.Name)
						{
							case "ID":
								if (reader.Read())
								{
									// ID is parsed as a number, while strID keeps the first four
									// characters of the raw text. Leading zeros survive only in
									// strID: "0012" gives ID 12 and strID "0012". The text must be
									// at least four characters long or Substring throws.
									db.ID = Convert.ToInt32(reader.Value);
									string strID = Convert.ToString(reader.Value);
									db.strID = strID.Substring(0, 4);
								}
								break;
							// Every case below follows the same pattern: Read moves onto the
							// element's text, and the value is converted. Columns not named in any
							// case are skipped without error.
							case "BaseGrade": if (reader.Read()) db.BaseGrade = Convert.ToInt32(reader.Value); break;
							case "CodeName":
								if (reader.Read())
								{
									db.CodeName = Convert.ToString(reader.Value);
									// The display name is resolved through Localization at load
									// time. Localization.instance must exist before this table is
									// read, and the stored name does not follow later language
									// changes.
									db.CharName = Localization.instance.Get(db.CodeName);
								}
								break;
							case "SkillOpenType": if (reader.Read()) db.SkillOpenType = Convert.ToInt32(reader.Value); break;
							case "AttackType": if (reader.Read()) db.AttackType = Convert.ToInt32(reader.Value); break;
							case "MotionType": if (reader.Read()) db.MotionType = Convert.ToInt32(reader.Value); break;
							case "ElementalType": if (reader.Read()) db.ElementalType = Convert.ToInt32(reader.Value); break;
							case "AttackPower": if (reader.Read()) db.AttackPower = Convert.ToInt32(reader.Value); break;
							case "DefencePower": if (reader.Read()) db.DefencePower = Convert.ToInt32(reader.Value); break;
							case "HealthPoint": if (reader.Read()) db.HealthPoint = Convert.ToInt32(reader.Value); break;
							case "CriticalRate": if (reader.Read()) db.CriticalRate = Convert.ToInt32(reader.Value); break;
							case "AttackSpeed": if (reader.Read()) db.AttackSpeed = Convert.ToInt32(reader.Value); break;
							case "CounterAttackRate": if (reader.Read()) db.CounterAttackRate = Convert.ToInt32(reader.Value); break;
							case "EffectApplication": if (reader.Read()) db.EffectApplication = Convert.ToInt32(reader.Value); break;
							case "EffectResistance": if (reader.Read()) db.EffectResistance = Convert.ToInt32(reader.Value); break;
							case "MaxAttackCnt": if (reader.Read()) db.MaxAttackCnt = Convert.ToInt32(reader.Value); break;
							case "IsExclude": if (reader.Read()) db.IsExclude = Convert.ToInt32(reader.Value); break;
							// AssetID is kept as text here, while SubAssetID below must parse as
							// an integer.
							case "AssetID": if (reader.Read()) db.AssetID = Convert.ToString(reader.Value); break;
							case "SubAssetID": if (reader.Read()) db.SubAssetID = Convert.ToInt32(reader.Value); break;
							case "DescKey": if (reader.Read()) db.DescKey = Convert.ToString(reader.Value); break;
							case "SpeechKey": if (reader.Read()) db.SpeechKey = Convert.ToString(reader.Value); break;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Loaded on first use through GetEquipments, get_equipment or GetEquipItemInfoz, or indirectly
	/// by CreateEquipment with a non-zero ID.
	/// </summary>
	private void read_equipments()
	{
		if (m_equipments.Count == 0)
		{
			byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_EquipItems.xts");
			if (arrData != null)
			{
				MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
				XmlReader reader = XmlReader.Create(msData);
				MuhanDefine.iEquip db = new MuhanDefine.iEquip();
				bool isReadingNode = false;

				while (reader.Read())
				{
					// CreateEquipment(0) resets db to a blank equipment with two blank rune slots
					// and returns true, which opens the node. Using ID 0 also keeps it away from
					// GetEquipments, which would call this reader again while the table is still
					// empty.
					if (reader.Name.CompareTo("Node") == 0 && reader.NodeType == XmlNodeType.Element)
						isReadingNode = CreateEquipment(0, out db);
					// This test runs in the same pass as the start test above. A start tag and an
					// end tag are different node types, so at most one of the two fires.
					if (reader.Name.CompareTo("Node") == 0 && reader.NodeType == XmlNodeType.EndElement)
					{
						// The flag guards against an end tag that has no matching start. A
						// repeated equipment ID throws from Add.
						if (isReadingNode)
							m_equipments.Add(db.ID, db);
						isReadingNode = false;
					}

					// As in the character reader, the Node start tag reaches this switch but
					// matches no case.
					if (isReadingNode && reader.NodeType == XmlNodeType.Element)
					{
						switch (reader.Name)
						{
							// The ID column becomes the dictionary key at the end tag, so it must
							// be present and unique in every row.
							case "ID": if (reader.Read()) db.ID = Convert.ToInt32(reader.Value);
								break;
							case "CodeName": if (reader.Read()) db.CodeName = Convert.ToString(reader.Value);
								break;
							case "EquipGrade": if (reader.Read()) db.EquipGrade = Convert.ToInt32(reader.Value);
								break;
							case "EquipType": if (reader.Read()) db.EquipType = Convert.ToInt32(reader.Value);
								break;
							case "EquipAttrType": if (reader.Read()) db.EquipAttrType = Convert.ToInt32(reader.Value);
								break;
							case "EquipAttrValue": if (reader.Read()) db.EquipAttrValue = (int)(Convert.ToInt32(reader.Value));
								break;
							case "RuneCnt": if (reader.Read()) db.RuneCnt = Convert.ToInt32(reader.Value);
								break;
							case "DescKey": if (reader.Read()) db.DescKey = Convert.ToString(reader.Value);
								break;
							case "AssetID": if (reader.Read()) db.AssetID = Convert.ToInt32(reader.Value);
								break;
						}
					}
				}
			}
		}
	}
	void read_runeinfo()
	{
		// Stored as a list, so repeated rune IDs are kept. Lookups return the first match.
		if (m_runeInfo.Count == 0)
		{
			// Run by both preload paths. A missing file throws here, which also stops read_allData
			// partway through.
			byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_RuneItems.xts");
			if (arrData != null)
			{
				bool isReadingNode = false;
				MuhanDefine.iRuneInfo db = new MuhanDefine.iRuneInfo();

				MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
				XmlReader reader = XmlReader.Create(msData);

				while (reader.Read())
				{
					if (reader.Name.CompareTo("Node") == 0)
					{
						if (reader.NodeType == XmlNodeType.Element)
						{
							isReadingNode = true;
							db = new MuhanDefine.iRuneInfo();
						}
						else if (reader.NodeType == XmlNodeType.EndElement)
						{
							isReadingNode = false;
							// Rows are appended in file order. CreateRuneData and GetRuneData scan
							// them in this order.
							m_runeInfo.Add(db);
						}
					}

					if (isReadingNode && reader.NodeType == XmlNodeType.Element)
					{
						switch (reader.Name)
						{
							// RuneID is not a key, so two rows with the same RuneID are both kept.
							case "RuneID": if (reader.Read()) db.RuneID = Convert.ToInt32(reader.Value); break;
							case "CodeName": if (reader.Read()) db.CodeName = Convert.ToString(reader.Value); break;
							case "Grade": if (reader.Read()) db.Grade = Convert.ToInt32(reader.Value); break;
							case "EquipType": if (reader.Read()) db.EquipType = Convert.ToInt32(reader.Value); break;
							// The file's EquipAttrType column is stored in AddEquipAttrType.
							case "EquipAttrType": if (reader.Read()) db.AddEquipAttrType = Convert.ToInt32(reader.Value); break;
							case "MinAttrValue": if (reader.Read()) db.MinAttrValue = Convert.ToInt32(reader.Value); break;
							case "MaxAttrValue": if (reader.Read()) db.MaxAttrValue = Convert.ToInt32(reader.Value); break;
							case "DescKey": if (reader.Read()) db.DescKey = Convert.ToString(reader.Value); break;
							case "AssetID": if (reader.Read()) db.AssetID = Convert.ToInt32(reader.Value); break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// GetMakeItemRecipe does not call this, so it must run before that getter is used.
	/// </summary>
	public void read_makeitemRecipe()
	{
		// Same count-zero guard as the other readers. Once rows are in, later calls return at
		// once.
		if (m_makeItemRecipe.Count == 0)
		{
			byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_MakeItemRecipe.xts");
			if (arrData != null)
			{
				bool isReadingNode = false;
				MuhanDefine.iMakeItemRecipe db = new MuhanDefine.iMakeItemRecipe();

				MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
				XmlReader reader = XmlReader.Create(msData);

				while (reader.Read())
				{
					if (reader.Name.CompareTo("Node") == 0)
					{
						if (reader.NodeType == XmlNodeType.Element)
						{
							isReadingNode = true;
							db = new MuhanDefine.iMakeItemRecipe();
						}
						else if (reader.NodeType == XmlNodeType.EndElement)
						{
							isReadingNode = false;
							// Appended in file order, so GetMakeItemRecipe returns the recipes in
							// the same order as the file.
							m_makeItemRecipe.Add(db);
						}
					}

					if (isReadingNode && reader.NodeType == XmlNodeType.Element)
					{
						switch (reader.Name)
						{
							case "RecipeID": if (reader.Read()) db.RecipeID = Convert.ToInt32(reader.Value); break;
							case "ResultEquipItemID": if (reader.Read()) db.ResultEquipItemID = Convert.ToInt32(reader.Value); break;
							case "EquipItemID1": if (reader.Read()) db.EquipItemID1 = Convert.ToInt32(reader.Value); break;
							case "EquipItemID2": if (reader.Read()) db.EquipItemID2 = Convert.ToInt32(reader.Value); break;
							case "EquipItemID3": if (reader.Read()) db.EquipItemID3 = Convert.ToInt32(reader.Value); break;
							case "EquipMaterialCnt": if (reader.Read()) db.EquipMaterialCnt = Convert.ToInt32(reader.Value); break;
							case "MoneyType": if (reader.Read()) db.MoneyType = Convert.ToInt32(reader.Value); break;
							case "Cost": if (reader.Read()) db.Cost = Convert.ToInt32(reader.Value); break;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Public, and also run lazily by GetDailyRewardArena.
	/// </summary>
	public void read_dailyRewardArena()
	{
		if (m_dailyRewardArena.Count == 0)
		{
			byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_DailyRewardArena.xts");
			if (arrData != null)
			{
				bool isReadingNode = false;
				MuhanDefine.iDailyRewardArena db = new MuhanDefine.iDailyRewardArena();

				MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
				XmlReader reader = XmlReader.Create(msData);

				while (reader.Read())
				{
					if (reader.Name.CompareTo("Node") == 0)
					{
						if (reader.NodeType == XmlNodeType.Element)
						{
							isReadingNode = true;
							db = new MuhanDefine.iDailyRewardArena();
						}
						else if (reader.NodeType == XmlNodeType.EndElement)
						{
							isReadingNode = false;
							m_dailyRewardArena.Add(db);
						}
					}

					if (isReadingNode && reader.NodeType == XmlNodeType.Element)
					{
						switch (reader.Name)
						{
							case "RewardID": if (reader.Read()) db.RewardID = Convert.ToInt32(reader.Value); break;
							// BeginRank and EndRank are stored as read. The reader checks neither
							// their order nor overlaps between rows.
							case "BeginRank": if (reader.Read()) db.BeginRank = Convert.ToInt32(reader.Value); break;
							case "EndRank": if (reader.Read()) db.EndRank = Convert.ToInt32(reader.Value); break;
							case "RewardGold": if (reader.Read()) db.RewardGold = Convert.ToInt32(reader.Value); break;
							case "RewardArenaPoint": if (reader.Read()) db.RewardArenaPoint = Convert.ToInt32(reader.Value); break;
							case "DescKey": if (reader.Read()) db.DescKey = Convert.ToString(reader.Value); break;
						}
					}
				}
			}
		}
	}

	void read_skillinfos()
	{
		// Same load test as the other readers, written as an early return.
		if (m_skillInfos.Count > 0)
			return;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_Skill.xts");
		if (arrData != null)
		{
			bool isReadingNode = false;
			MuhanDefine.iSkillInfo db = new MuhanDefine.iSkillInfo();

			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);

			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.iSkillInfo();
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
					{
						isReadingNode = false;
						// Keyed by skill ID, so a repeated ID throws.
						m_skillInfos.Add(db.ID, db);
					}
				}

				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						// ID must be present before the end tag, because it becomes the dictionary
						// key there.
						case "ID": if (reader.Read()) db.ID = Convert.ToInt32(reader.Value); break;
						case "CodeName": if (reader.Read()) db.CodeName = Convert.ToString(reader.Value); break;
						case "SkillType": if (reader.Read()) db.SkillType = Convert.ToInt32(reader.Value); break;
						case "CoolTime": if (reader.Read()) db.CoolTime = Convert.ToInt32(reader.Value); break;
						case "KeepTime": if (reader.Read()) db.KeepTime = Convert.ToInt32(reader.Value); break;
						case "AttributeType1": if (reader.Read()) db.AttributeType1 = Convert.ToInt32(reader.Value); break;
						case "AttributeValue1": if (reader.Read()) db.AttributeValue1 = Convert.ToInt32(reader.Value); break;
						case "AttributeProb1": if (reader.Read()) db.AttributeProb1 = Convert.ToInt32(reader.Value); break;
						case "AttributeTarget1": if (reader.Read()) db.AttributeTarget1 = Convert.ToInt32(reader.Value); break;
						case "AttributeTargetSub1": if (reader.Read()) db.AttributeTargetSub1 = Convert.ToInt32(reader.Value); break;
						case "AttributeType2": if (reader.Read()) db.AttributeType2 = Convert.ToInt32(reader.Value); break;
						case "AttributeValue2": if (reader.Read()) db.AttributeValue2 = Convert.ToInt32(reader.Value); break;
						case "AttributeProb2": if (reader.Read()) db.AttributeProb2 = Convert.ToInt32(reader.Value); break;
						case "AttributeTarget2": if (reader.Read()) db.AttributeTarget2 = Convert.ToInt32(reader.Value); break;
						case "AttributeTargetSub2": if (reader.Read()) db.AttributeTargetSub2 = Convert.ToInt32(reader.Value); break;
						case "AttributeType3": if (reader.Read()) db.AttributeType3 = Convert.ToInt32(reader.Value); break;
						case "AttributeValue3": if (reader.Read()) db.AttributeValue3 = Convert.ToInt32(reader.Value); break;
						case "AttributeProb3": if (reader.Read()) db.AttributeProb3 = Convert.ToInt32(reader.Value); break;
						case "AttributeTarget3": if (reader.Read()) db.AttributeTarget3 = Convert.ToInt32(reader.Value); break;
						case "AttributeTargetSub3": if (reader.Read()) db.AttributeTargetSub3 = Convert.ToInt32(reader.Value); break;
						case "NormalLvlUpAttribute": if (reader.Read()) db.NormalLvlUpAttribute = Convert.ToInt32(reader.Value); break;
						case "NormalLvlUpType": if (reader.Read()) db.NormalLvlUpType = Convert.ToInt32(reader.Value); break;
						case "NormalLvlUpValue": if (reader.Read()) db.NormalLvlUpValue = Convert.ToInt32(reader.Value); break;
						case "LastLvlUpAttribute": if (reader.Read()) db.LastLvlUpAttribute = Convert.ToInt32(reader.Value); break;
						case "LastLvlUpType": if (reader.Read()) db.LastLvlUpType = Convert.ToInt32(reader.Value); break;
						case "LastLvlUpValue": if (reader.Read()) db.LastLvlUpValue = Convert.ToInt32(reader.Value); break;
						// SkillAnimationID is kept as text, while most of the other skill columns
						// are integers.
						case "SkillAnimationID": if (reader.Read()) db.SkillAnimationID = Convert.ToString(reader.Value); break;
						case "HitCnt": if (reader.Read()) db.HitCnt = Convert.ToInt32(reader.Value); break;
						// The file's IconAssetID and ParticleAssetID columns fill IconID and
						// ObjectSkillEffectID. A rename on either side must update these case
						// labels too.
						case "IconAssetID": if (reader.Read()) db.IconID = Convert.ToString(reader.Value); break;
						case "ParticleAssetID": if (reader.Read()) db.ObjectSkillEffectID = Convert.ToInt32(reader.Value); break;
						case "SpeechKey": if (reader.Read()) db.SpeechKey = Convert.ToString(reader.Value); break;
						case "DescKey": if (reader.Read()) db.DescKey = Convert.ToString(reader.Value); break;
					}
				}
			}
		}
	}

	void read_stageinfo()
	{
		if (m_stageinfos.Count > 0)
			return;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_Stage.xts");
		if (arrData != null)
		{
			// dirNum is the 1-based number of the next NPC group expected. Group n is stored at
			// index n - 1.
			int dirNum = 1;
			bool isReadingNode = false;
			MuhanDefine.iStageData db = new MuhanDefine.iStageData();

			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);

			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.iStageData();
						// There are eleven slots: 0–9 hold NormalNPC1..10 and slot 10 holds the
						// boss columns. More than ten numbered NPC groups would index past the
						// array.
						db.NormalNPC = new int[11];
						db.NormalNPCLevel = new int[11];
						db.NormalNPCGrade = new int[11];
						db.DirectingType = new int[11];
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
					{
						isReadingNode = false;
						// ActID / 1000 == 2 sends acts 2000–2999 to the unkeyed special list.
						// Every other act goes into the keyed dictionary, where a repeated
						// act/stage pair throws from Add.
						int nActType = db.ActID / 1000;
						// Example: ActID 2005 gives 2005 / 1000 = 2 and goes to m_specialStage.
						// ActID 1005 gives 1 and is keyed.
						if (nActType == 2)
						{
							m_specialStage.Add(db);
						}
						else
						{
							// Normal stages are keyed with ActID in the high 16 bits and StageID
							// in the low 16. Example: ActID 1003, StageID 5 gives 1003 * 65536 + 5
							// = 65732613. Keys stay distinct only while StageID is between 0 and
							// 65535. get_stageinfo and get_stageNPCCount build the same key and
							// must match this formula.
							int key = (db.ActID << 16) | db.StageID;
							m_stageinfos.Add(key, db);
						}
						// Reset after every node, so that the next stage starts again at group 1.
						dirNum = 1;
					}
				}

				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					// The per-NPC columns are matched against the current slot number. For each
					// slot n, NormalNPCn, NormalNPCnLevel and NormalNPCnGrade must come before
					// DirectingTypen, because that last column advances to slot n+1. A column that
					// arrives out of order is silently ignored.
					if (reader.Name == "NormalNPC" + dirNum)
					{
						// Example: while dirNum is 3, a NormalNPC3 column writes index 2 of
						// NormalNPC.
						if (reader.Read())
							db.NormalNPC[dirNum - 1] = Convert.ToInt32(reader.Value);
					}
					else if (reader.Name == "NormalNPC" + dirNum + "Level")
					{
						if (reader.Read())
							db.NormalNPCLevel[dirNum - 1] = Convert.ToInt32(reader.Value);
					}
					else if (reader.Name == "NormalNPC" + dirNum + "Grade")
					{
						if (reader.Read())
							db.NormalNPCGrade[dirNum - 1] = Convert.ToInt32(reader.Value);
					}
					else if (reader.Name == "DirectingType" + dirNum)
					{
						if (reader.Read())
							db.DirectingType[dirNum - 1] = Convert.ToInt32(reader.Value);
						// Advancing here, even when Read fails, moves matching on to the next
						// group's columns.
						dirNum++;
					}
					else
					{
						switch (reader.Name)
						{
							// The file's ID column is the stage number within its act. Together
							// with ActID it forms the dictionary key.
							case "ID": if (reader.Read()) db.StageID = Convert.ToInt32(reader.Value); break;
							case "ActID": if (reader.Read()) db.ActID = Convert.ToInt32(reader.Value); break;
							case "BossPhaseID": if (reader.Read()) db.BossPhaseID = Convert.ToInt32(reader.Value); break;
							case "RewardUserExp": if (reader.Read()) db.RewardUserExp = Convert.ToInt32(reader.Value); break;
							case "RewardCharExp": if (reader.Read()) db.RewardCharExp = Convert.ToInt32(reader.Value); break;
							case "RewardEquipProb": if (reader.Read()) db.RewardEquipProb = Convert.ToInt32(reader.Value); break;
							case "RewardSkillStoneProb": if (reader.Read()) db.RewardSkillStoneProb = Convert.ToInt32(reader.Value); break;
							case "RewardElementalProb": if (reader.Read()) db.RewardElementalProb = Convert.ToInt32(reader.Value); break;
							case "RewardGold": if (reader.Read()) db.RewardGold = Convert.ToInt32(reader.Value); break;
							case "DecStaminaCnt": if (reader.Read()) db.DecStaminaCnt = Convert.ToInt32(reader.Value); break;
							case "StandardClearTime": if (reader.Read()) db.StandardClearTime = Convert.ToInt32(reader.Value); break;
							case "DescKey": if (reader.Read()) db.DescKey = Convert.ToString(reader.Value); break;
							case "AssetID": if (reader.Read()) db.AssetID = Convert.ToString(reader.Value); break;
							case "IntroAssetID": if (reader.Read()) db.IntroAssetID = Convert.ToString(reader.Value); break;
							case "ReChallengeCost": if (reader.Read()) db.ReChallengeCost = Convert.ToInt32(reader.Value); break;
							// The boss always lands in the last slot, whatever dirNum has reached.
							case "BossNPC": if (reader.Read()) db.NormalNPC[10] = Convert.ToInt32(reader.Value); break;
							case "BossNPCLevel": if (reader.Read()) db.NormalNPCLevel[10] = Convert.ToInt32(reader.Value); break;
							case "BossNPCGrade": if (reader.Read()) db.NormalNPCGrade[10] = Convert.ToInt32(reader.Value); break;
							case "BossDirectingType": if (reader.Read()) db.DirectingType[10] = Convert.ToInt32(reader.Value); break;
						}
					}
				}
			}
		}
	}
	void read_stageRewardGroup()
	{
		// Loaded through GetStageRewardsGroup. The reader itself is private.
		if (m_stageRewardsGroup.Count > 0)
			return;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_StageRewardsGroup.xts");
		if (arrData != null)
		{
			bool isReadingNode = false;
			MuhanDefine.iStageRewardsGroup db = new MuhanDefine.iStageRewardsGroup();

			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);

			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.iStageRewardsGroup();
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
					{
						isReadingNode = false;
						m_stageRewardsGroup.Add(db);
					}
				}

				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "GroupID": if (reader.Read()) db.GroupID = Convert.ToInt32(reader.Value); break;
						case "GroupType": if (reader.Read()) db.GroupType = Convert.ToInt32(reader.Value); break;
						case "Grade": if (reader.Read()) db.Grade = Convert.ToInt32(reader.Value); break;
						// Prob is kept as an integer, with no scaling at load.
						case "Prob": if (reader.Read()) db.Prob = Convert.ToInt32(reader.Value); break;
					}
				}
			}
		}
	}
	void read_stageRewardPolicy()
	{
		// Loaded through GetStageRewardPolicy. The reader itself is private.
		if (m_stageRewardsPolicy.Count > 0)
			return;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_StageRewardsPolicy.xts");
		if (arrData != null)
		{
			bool isReadingNode = false;
			MuhanDefine.iStageRewardsPolicy db = new MuhanDefine.iStageRewardsPolicy();

			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);

			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.iStageRewardsPolicy();
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
					{
						isReadingNode = false;
						m_stageRewardsPolicy.Add(db);
					}
				}

				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						// ActID and StageID are stored as plain fields. The list is not keyed, so
						// lookups must scan it.
						case "ActID": if (reader.Read()) db.ActID = Convert.ToInt32(reader.Value); break;
						case "StageID": if (reader.Read()) db.StageID = Convert.ToInt32(reader.Value); break;
						case "ClearNPCStep": if (reader.Read()) db.ClearNPCStep = Convert.ToInt32(reader.Value); break;
						case "RewardExp": if (reader.Read()) db.RewardExp = Convert.ToInt32(reader.Value); break;
						case "RewardGold": if (reader.Read()) db.RewardGold = Convert.ToInt32(reader.Value); break;
						case "NPCRewardProb": if (reader.Read()) db.NPCRewardProb = Convert.ToInt32(reader.Value); break;
						case "CharRewardGroupID": if (reader.Read()) db.CharRewardGroupID = Convert.ToInt32(reader.Value); break;
						case "CharRewardProb": if (reader.Read()) db.CharRewardProb = Convert.ToInt32(reader.Value); break;
						case "EquipRewardGroupID": if (reader.Read()) db.EquipRewardGroupID = Convert.ToInt32(reader.Value); break;
						case "EquipRewardProb": if (reader.Read()) db.EquipRewardProb = Convert.ToInt32(reader.Value); break;
						case "GoldRewardGroupID": if (reader.Read()) db.GoldRewardGroupID = Convert.ToInt32(reader.Value); break;
						case "GoldRewardProb": if (reader.Read()) db.GoldRewardProb = Convert.ToInt32(reader.Value); break;
						case "NoneRewardProb": if (reader.Read()) db.NoneRewardProb = Convert.ToInt32(reader.Value); break;
					}
				}
			}
		}
	}

	public void read_hiringShop()
	{
		// Public and never called lazily. GetHiringShop and read_recommendshop see this shop only
		// after a caller has run this reader.
		if (m_hiringShop.Count > 0)
			return;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_HiringShop.xts");
		if (arrData != null)
		{
			int index = 0;
			bool isReadingNode = false;
			MuhanDefine.iShopItem db = new MuhanDefine.iShopItem();

			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);

			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.iShopItem();
						db.Type = MuhanDefine.iShopItem.iType.Character;
						// Index numbers the rows of this shop from 0 in file order. Type marks
						// them as hiring (character) items.
						db.Index = index++;
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
					{
						isReadingNode = false;
						m_hiringShop.Add(db);
					}
				}

				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						// The file uses TabID and TabCodeName, which fill the shared ID and
						// CodeName fields of iShopItem.
						case "TabID": if (reader.Read()) db.ID = Convert.ToInt32(reader.Value); break;
						case "TabCodeName": if (reader.Read()) db.CodeName = Convert.ToString(reader.Value); break;
						case "IsRecommend": if (reader.Read()) db.IsRecommend = Convert.ToInt32(reader.Value); break;
						case "LabelType": if (reader.Read()) db.LabelType = Convert.ToInt32(reader.Value); break;
						case "MoneyType": if (reader.Read()) db.MoneyType = Convert.ToInt32(reader.Value); break;
						case "Cost": if (reader.Read()) db.Cost = Convert.ToInt32(reader.Value); break;
						case "DescKey": if (reader.Read()) db.DescKey = Convert.ToString(reader.Value); break;
					}
				}
			}
		}
	}

	public void read_EquipItemShop()
	{
		// Public and not called by GetEquipShop, so the equipment shop must be read explicitly.
		if (m_equipShop.Count > 0)
			return;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_EquipItemShop.xts");
		if (arrData != null)
		{
			int index = 0;
			bool isReadingNode = false;
			MuhanDefine.iShopItem db = new MuhanDefine.iShopItem();

			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);

			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.iShopItem();
						db.Type = MuhanDefine.iShopItem.iType.Equipment;
						// Index numbers the rows of this shop from 0 in file order.
						db.Index = index++;
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
					{
						isReadingNode = false;
						m_equipShop.Add(db);
					}
				}

				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "TabID": if (reader.Read()) db.ID = Convert.ToInt32(reader.Value); break;
						case "TabCodeName": if (reader.Read()) db.CodeName = Convert.ToString(reader.Value); break;
						case "IsRecommend": if (reader.Read()) db.IsRecommend = Convert.ToInt32(reader.Value); break;
						case "LabelType": if (reader.Read()) db.LabelType = Convert.ToInt32(reader.Value); break;
						// IsRune and EquipType are read only by this shop's reader. Rows from the
						// other shops leave them at zero.
						case "IsRune": if (reader.Read()) db.IsRune = Convert.ToInt32(reader.Value); break;
						case "EquipType": if (reader.Read()) db.EquipType = Convert.ToInt32(reader.Value); break;
						case "MoneyType": if (reader.Read()) db.MoneyType = Convert.ToInt32(reader.Value); break;
						case "Cost": if (reader.Read()) db.Cost = Convert.ToInt32(reader.Value); break;
						case "DescKey": if (reader.Read()) db.DescKey = Convert.ToString(reader.Value); break;
					}
				}
			}
		}
	}

	/// <summary>
	/// m_acts holds three lists indexed by DifficultType 0–2. They are created here, so every act
	/// getter throws before this reader has run.
	/// </summary>
	void read_acts()
	{
		// The lists are built only once. Later calls find m_acts[0] already set and skip this
		// step.
		if (m_acts[0] == null)
		{
			for (int i = 0; i < 3; i++)
				m_acts[i] = new List<MuhanDefine.iActData>();
		}
		// The load test looks only at the difficulty-0 list: the table counts as loaded once that
		// list holds any act.
		if (m_acts[0].Count > 0)
			return;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_Acts.xts");
		if (arrData != null)
		{
			bool isReadingNode = false;
			MuhanDefine.iActData db = new MuhanDefine.iActData();

			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);

			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.iActData();
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
					{
						isReadingNode = false;
						// ActType 2 goes to the special list. Any other act must have a
						// DifficultType of 0, 1 or 2, or the array index throws.
						if (db.ActType == 2)
						{
							m_specialAct.Add(db);
						}
						else
						{
							int nDifficulty = db.DifficultType;
							// Example: DifficultType 1 sends the act to m_acts[1].
							m_acts[nDifficulty].Add(db);
						}
					}
				}

				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "ID": if (reader.Read()) db.ActID = Convert.ToInt32(reader.Value); break;
						case "CodeName": if (reader.Read()) db.CodeName = Convert.ToString(reader.Value); break;
						case "ActType": if (reader.Read()) db.ActType = Convert.ToInt32(reader.Value); break;
						// The file's column is named DifficultyType, while the field is
						// DifficultType.
						case "DifficultyType": if (reader.Read()) db.DifficultType = Convert.ToInt32(reader.Value); break;
						case "CharCouponID": if (reader.Read()) db.CharCouponID = Convert.ToInt32(reader.Value); break;
						case "EquipCouponID": if (reader.Read()) db.EquipCouponID = Convert.ToInt32(reader.Value); break;
						case "GoldCouponID": if (reader.Read()) db.GoldCouponID = Convert.ToInt32(reader.Value); break;
						case "SkillStoneCouponID": if (reader.Read()) db.SkillStoneCouponID = Convert.ToInt32(reader.Value); break;
						case "ElementalCouponID": if (reader.Read()) db.ElementalCouponID = Convert.ToInt32(reader.Value); break;
						case "IsWeeklyOpen": if (reader.Read()) db.IsWeeklyOpen = Convert.ToInt32(reader.Value); break;
						// OpenDate, CloseDate and the event dates stay raw strings. Nothing here
						// parses them.
						case "OpenDate": if (reader.Read()) db.OpenDate = Convert.ToString(reader.Value); break;
						case "CloseDate": if (reader.Read()) db.CloseDate = Convert.ToString(reader.Value); break;
						case "EventType": if (reader.Read()) db.EventType = Convert.ToInt32(reader.Value); break;
						case "EventValue": if (reader.Read()) db.EventValue = Convert.ToInt32(reader.Value); break;
						case "EventBeginDate": if (reader.Read()) db.EventBeginDate = Convert.ToString(reader.Value); break;
						case "EventEndDate": if (reader.Read()) db.EventEndDate = Convert.ToString(reader.Value); break;
						case "AssetID": if (reader.Read()) db.AssetID = Convert.ToInt32(reader.Value); break;
						case "DescKey": if (reader.Read()) db.DescKey = Convert.ToString(reader.Value); break;
					}
				}
			}
		}
	}

	public void read_goldShop()
	{
		// Public and not called by GetGoldShop. read_recommendshop also depends on this having
		// run.
		if (m_goldShop.Count > 0)
			return;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_GoldShop.xts");
		if (arrData != null)
		{
			int index = 0;
			bool isReadingNode = false;
			MuhanDefine.iShopItem db = new MuhanDefine.iShopItem();

			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);

			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.iShopItem();
						db.Type = MuhanDefine.iShopItem.iType.Gold;
						// Index numbers the rows of this shop from 0 in file order.
						db.Index = index++;
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
					{
						isReadingNode = false;
						m_goldShop.Add(db);
					}
				}

				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "ID": if (reader.Read()) db.ID = Convert.ToInt32(reader.Value); break;
						case "CodeName": if (reader.Read()) db.CodeName = Convert.ToString(reader.Value); break;
						// Idx comes from the file, while Index was set from file order at the
						// start tag. The two can differ.
						case "Idx": if (reader.Read()) db.Idx = Convert.ToInt32(reader.Value); break;
						case "IsRecommend": if (reader.Read()) db.IsRecommend = Convert.ToInt32(reader.Value); break;
						case "LabelType": if (reader.Read()) db.LabelType = Convert.ToInt32(reader.Value); break;
						case "Cost": if (reader.Read()) db.Cost = Convert.ToInt32(reader.Value); break;
						// This gold shop has no MoneyType column, unlike the stamina shop below.
						case "BonusAmount": if (reader.Read()) db.BonusAmount = Convert.ToInt32(reader.Value); break;
						case "DescKey": if (reader.Read()) db.DescKey = Convert.ToString(reader.Value); break;
					}
				}
			}
		}
	}
	public void read_staminaShop()
	{
		// Public and not called by GetStaminaShop. read_recommendshop also depends on this having
		// run.
		if (m_staminaShop.Count > 0)
			return;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_StaminaShop.xts");
		if (arrData != null)
		{
			int index = 0;
			bool isReadingNode = false;
			MuhanDefine.iShopItem db = new MuhanDefine.iShopItem();

			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);

			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.iShopItem();
						db.Type = MuhanDefine.iShopItem.iType.Stamina;
						// Index numbers the rows of this shop from 0 in file order.
						db.Index = index++;
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
					{
						isReadingNode = false;
						m_staminaShop.Add(db);
					}
				}

				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "ID": if (reader.Read()) db.ID = Convert.ToInt32(reader.Value); break;
						case "CodeName": if (reader.Read()) db.CodeName = Convert.ToString(reader.Value); break;
						case "Idx": if (reader.Read()) db.Idx = Convert.ToInt32(reader.Value); break;
						case "IsRecommend": if (reader.Read()) db.IsRecommend = Convert.ToInt32(reader.Value); break;
						case "LabelType": if (reader.Read()) db.LabelType = Convert.ToInt32(reader.Value); break;
						case "MoneyType": if (reader.Read()) db.MoneyType = Convert.ToInt32(reader.Value); break;
						case "Cost": if (reader.Read()) db.Cost = Convert.ToInt32(reader.Value); break;
						// StaminaCnt and BonusCnt are stored separately, and nothing here adds
						// them together.
						case "StaminaCnt": if (reader.Read()) db.StaminaCnt = Convert.ToInt32(reader.Value); break;
						case "BonusCnt": if (reader.Read()) db.BonusCnt = Convert.ToInt32(reader.Value); break;
						case "DescKey": if (reader.Read()) db.DescKey = Convert.ToString(reader.Value); break;
					}
				}
			}
		}
	}
	void read_hiringSecurityShop()
	{
		// Loaded on first GetHiringSecurityShop access.
		if ( m_hiringSecurityShop.Count > 0)
			return;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_HiringSecurityShop.xts");
		if (arrData != null)
		{
			bool isReadingNode = false;
			MuhanDefine.iHiringSecurityShop db = new MuhanDefine.iHiringSecurityShop();

			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);

			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.iHiringSecurityShop();
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
					{
						isReadingNode = false;
						m_hiringSecurityShop.Add(db);
					}
				}

				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "SecurityID": if (reader.Read()) db.SecurityID = Convert.ToInt32(reader.Value); break;
						case "CodeName": if (reader.Read()) db.CodeName = Convert.ToString(reader.Value); break;
						// SecurityCharID is stored as a plain number. Nothing here checks it
						// against m_characters.
						case "SecurityCharID": if (reader.Read()) db.SecurityCharID = Convert.ToInt32(reader.Value); break;
						case "Cost": if (reader.Read()) db.Cost = Convert.ToInt32(reader.Value); break;
						case "SecurityTime": if (reader.Read()) db.SecurityTime = Convert.ToInt32(reader.Value); break;
						case "MainDescKey": if (reader.Read()) db.MainDescKey = Convert.ToString(reader.Value); break;
						case "DetailDescKey": if (reader.Read()) db.DetailDescKey = Convert.ToString(reader.Value); break;
					}
				}
			}
		}
	}
	void read_breakdownStress()
	{
		// Loaded on first GetBreakDownStress access.
		if (m_breakdownStress.Count > 0)
			return;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_BreakDownStress.xts");
		if (arrData != null)
		{
			bool isReadingNode = false;
			MuhanDefine.iBreakDownStress db = new MuhanDefine.iBreakDownStress();

			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);

			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.iBreakDownStress();
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
					{
						isReadingNode = false;
						// Keyed by StickerID, so a repeated ID throws.
						m_breakdownStress.Add(db.StickerID, db);
					}
				}

				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "StickerID": if (reader.Read()) db.StickerID = Convert.ToInt32(reader.Value); break;
						case "CodeName": if (reader.Read()) db.CodeName = Convert.ToString(reader.Value); break;
						case "StageType": if (reader.Read()) db.StageType = Convert.ToInt32(reader.Value); break;
						case "AppearanceJobType": if (reader.Read()) db.AppearanceJobType = Convert.ToInt32(reader.Value); break;
						case "AppearanceObjectAssetID": if (reader.Read()) db.AppearanceObjectAssetID = Convert.ToString(reader.Value); break;
						case "BackGroundAssetID": if (reader.Read()) db.BackGroundAssetID = Convert.ToString(reader.Value); break;
						case "BuffProb": if (reader.Read()) db.BuffProb = Convert.ToInt32(reader.Value); break;
						case "BuffID": if (reader.Read()) db.BuffID = Convert.ToInt32(reader.Value); break;
						// MinValue/MaxValue and MinTime/MaxTime are stored as given. Their order
						// is not checked.
						case "MinValue": if (reader.Read()) db.MinValue = Convert.ToInt32(reader.Value); break;
						case "MaxValue": if (reader.Read()) db.MaxValue = Convert.ToInt32(reader.Value); break;
						case "MinTime": if (reader.Read()) db.MinTime = Convert.ToInt32(reader.Value); break;
						case "MaxTime": if (reader.Read()) db.MaxTime = Convert.ToInt32(reader.Value); break;
					}
				}
			}
		}
	}
	void read_userLevelIpInfo()
	{
		// Loaded on first GetUserLevelInfo access.
		if (m_userLevelInfo.Count > 0)
			return;
		
		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_PlayerLevelInfo.xts");

		if (arrData != null)
		{
			bool isReadingNode = false;
			MuhanDefine.iUserLevelInfo db = new MuhanDefine.iUserLevelInfo();

			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);

			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.iUserLevelInfo();
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
					{
						isReadingNode = false;
						// Rows keep file order. The list is not keyed by Level.
						m_userLevelInfo.Add(db);
					}
				}

				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "Level": if (reader.Read()) db.Level = Convert.ToInt32(reader.Value); break;
						case "NextLevelExp": if (reader.Read()) db.NextLevelExp = Convert.ToInt32(reader.Value); break;
						case "MaxStaminaCnt": if (reader.Read()) db.MaxStaminaCnt = Convert.ToInt32(reader.Value); break;
						case "RewardType": if (reader.Read()) db.RewardType = Convert.ToInt32(reader.Value); break;
						case "RewardValue": if (reader.Read()) db.RewardValue = Convert.ToInt32(reader.Value); break;
						// Column matching is case-sensitive, so in this table only the spelling
						// "Desckey" fills DescKey.
						case "Desckey": if (reader.Read()) db.DescKey = Convert.ToString(reader.Value); break;
					}
				}
			}
		}
	}
	void read_missionInfo()
	{
		// Loaded on first GetMissionInfo access.
		if (m_missionInfo.Count > 0)
			return;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_Mission.xts");
		if (arrData != null)
		{
			bool isReadingNode = false;
			MuhanDefine.iMission db = new MuhanDefine.iMission();

			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);

			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.iMission();
					}else if( reader.NodeType == XmlNodeType.EndElement )
					{
						isReadingNode = false;
						m_missionInfo.Add(db);
					}
				}

				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "MissionID": if (reader.Read()) db.MissionID = Convert.ToInt32(reader.Value); break;
						case "CodeName": if (reader.Read()) db.CodeName = Convert.ToString(reader.Value); break;
						case "MissionType": if (reader.Read()) db.MissionType = Convert.ToInt32(reader.Value); break;
						case "ActType": if(reader.Read() ) db.ActType = Convert.ToInt32(reader.Value); break;
						case "ActID": if( reader.Read() ) db.ActID = Convert.ToInt32(reader.Value); break;
						case "StageID": if( reader.Read() ) db.StageID = Convert.ToInt32(reader.Value); break;
						case "Grade": if (reader.Read()) db.Grade = Convert.ToInt32(reader.Value); break;
						case "ConditionType": if (reader.Read()) db.ConditionType = Convert.ToInt32(reader.Value); break;
						case "CompleteValue": if (reader.Read()) db.CompleteValue = Convert.ToInt32(reader.Value); break;
						case "RewardPaymentType": if (reader.Read()) db.RewardPaymentType = Convert.ToInt32(reader.Value); break;
						case "RewardItemID": if (reader.Read()) db.RewardItemID = Convert.ToInt32(reader.Value); break;
						case "RewardCnt": if (reader.Read()) db.RewardCnt = Convert.ToInt32(reader.Value); break;
						// NextMissionID links to another mission by ID. The reader neither follows
						// nor checks the chain.
						case "NextMissionID": if (reader.Read()) db.NextMissionID = Convert.ToInt32(reader.Value); break;
						case "DescKey": if (reader.Read()) db.DescKey = Convert.ToString(reader.Value); break;
					}
				}
			}
		}
	}
	void read_deathmatch()
	{
		// Loaded on first GetDeathMatch access.
		if (m_deathMatch.Count > 0)
			return;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_DeathMatch.xts");
		if (arrData != null)
		{
			// Same group counter as read_stageinfo: NormalNPCn, its Level and Grade columns, then
			// DirectingTypen, which moves on to group n+1. A column that arrives out of that order
			// is ignored.
			int dirNum = 1;
			bool isReadingNode = false;
			MuhanDefine.iDeathMatch db = new MuhanDefine.iDeathMatch();

			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);

			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.iDeathMatch();
						// Eleven slots again: 0–9 for the numbered NPC groups and 10 for the boss
						// columns.
						db.NormalNPC = new int[11];
						db.NormalNPCLevel = new int[11];
						db.DirectingType = new int[11];
						db.NormalNPCGrade = new int[11];
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
					{
						isReadingNode = false;
						m_deathMatch.Add(db);
						// Reset so that the next floor starts again at group 1.
						dirNum = 1;
					}
				}

				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					if (reader.Name == "NormalNPC" + dirNum)
					{
						if (reader.Read())
							db.NormalNPC[dirNum - 1] = Convert.ToInt32(reader.Value);
					}
					else if (reader.Name == "NormalNPC" + dirNum + "Level")
					{
						if (reader.Read())
							db.NormalNPCLevel[dirNum - 1] = Convert.ToInt32(reader.Value);
					}
					else if (reader.Name == "NormalNPC" + dirNum + "Grade")
					{
						if (reader.Read())
							db.NormalNPCGrade[dirNum - 1] = Convert.ToInt32(reader.Value);
					}
					else if (reader.Name == "DirectingType" + dirNum)
					{
						if (reader.Read())
							db.DirectingType[dirNum - 1] = Convert.ToInt32(reader.Value);
						dirNum++;
					}
					else
					{
						switch (reader.Name)
						{
							// FloorID and NextFloorID are stored, but the list is not keyed by
							// either. get_DeathMatchNPCCount reads floors by position.
							case "FloorID":
								if (reader.Read())
									db.FloorID = Convert.ToInt32(reader.Value);
								break;
							case "FloorName":
								if (reader.Read())
									db.FloorName = Convert.ToString(reader.Value);
								break;
							case "BossNPC":
								if (reader.Read())
									db.NormalNPC[10] = Convert.ToInt32(reader.Value);
								break;
							case "BossNPCLevel":
								if (reader.Read())
									db.NormalNPCLevel[10] = Convert.ToInt32(reader.Value);
								break;
							case "BossDirectingType":
								if (reader.Read())
									db.DirectingType[10] = Convert.ToInt32(reader.Value);
								break;
							case "BossNPCGrade":
								if (reader.Read())
									db.NormalNPCGrade[10] = Convert.ToInt32(reader.Value);
								break;
							case "BossPhaseID":
								if (reader.Read())
									db.BossPhaseID = Convert.ToInt32(reader.Value);
								break;
							case "RewardGold":
								if (reader.Read())
									db.RewardGold = Convert.ToInt32(reader.Value);
								break;
							case "RewardPoint":
								if (reader.Read())
									db.RewardPoint = Convert.ToInt32(reader.Value);
								break;
							case "NextFloorID":
								if (reader.Read())
									db.NextFloorID = Convert.ToInt32(reader.Value);
								break;
							case "AssetID":
								if (reader.Read())
									db.AssetID = Convert.ToString(reader.Value);
								break;
							case "DescKey":
								if (reader.Read())
									db.DescKey = Convert.ToString(reader.Value);
								break;
						}
					}
				}
			}
		}
	}
	void read_attendance()
	{
		// Loaded on first GetAttendanceRewardInfo access.
		if (m_attendanceRewardInfo.Count > 0)
			return;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_Attendance.xts");
		if (arrData != null)
		{
			bool isReadingNode = false;
			MuhanDefine.iAttendanceRewardInfo db = new MuhanDefine.iAttendanceRewardInfo();

			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);

			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.iAttendanceRewardInfo();
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
					{
						isReadingNode = false;
						// Kept in file order, not keyed by DailyID.
						m_attendanceRewardInfo.Add(db);
					}
				}

				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "DailyID": if (reader.Read()) db.DailyID = Convert.ToInt32(reader.Value); break;
						case "PaymentType": if (reader.Read()) db.PaymentType = Convert.ToInt32(reader.Value); break;
						case "PaymentValue": if (reader.Read()) db.PaymentValue = Convert.ToInt32(reader.Value); break;
					}
				}
			}
		}
	}
	void read_buff()
	{
		// Loaded on first GetBuffs access, which find_buff also uses.
		if (m_buffs.Count > 0)
			return;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_Buff.xts");
		if (arrData != null)
		{
			bool isReadingNode = false;
			MuhanDefine.iBuffInfo db = new MuhanDefine.iBuffInfo();

			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);

			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.iBuffInfo();
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
					{
						isReadingNode = false;
						m_buffs.Add(db);
					}
				}

				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "BuffID": if (reader.Read()) db.BuffID = Convert.ToInt32(reader.Value); break;
						case "BuffType": if (reader.Read()) db.BuffType = Convert.ToInt32(reader.Value); break;
						case "BuffGroupID": if (reader.Read()) db.BuffGroupID = Convert.ToInt32(reader.Value); break;
						case "Value": if (reader.Read()) db.Value = Convert.ToInt32(reader.Value); break;
						// CanExpired is stored as an integer flag, exactly as read.
						case "CanExpired": if (reader.Read()) db.CanExpired = Convert.ToInt32(reader.Value); break;
						case "BuffTime": if (reader.Read()) db.BuffTime = Convert.ToInt32(reader.Value); break;
					}
				}
			}
		}
	}
	void read_rankingArenaShop()
	{
		// Loaded on first GetRankingArenaPointShop access.
		if (m_rankingAreaShop.Count > 0)
			return;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_RankingArenaShop.xts");
		if (arrData != null)
		{
			bool isReadingNode = false;
			MuhanDefine.iPointShop db = new MuhanDefine.iPointShop();

			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);

			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.iPointShop();
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
					{
						isReadingNode = false;
						m_rankingAreaShop.Add(db);
					}
				}

				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "ID": if (reader.Read()) db.ID = Convert.ToInt32(reader.Value); break;
						case "Cost": if (reader.Read()) db.Cost = Convert.ToInt32(reader.Value); break;
						case "CouponID": if (reader.Read()) db.CouponID = Convert.ToInt32(reader.Value); break;
						case "BuffID": if (reader.Read()) db.BuffID = Convert.ToInt32(reader.Value); break;
						case "BuffValue": if (reader.Read()) db.BuffValue = Convert.ToInt32(reader.Value); break;
						case "DescKey": if (reader.Read()) db.DescKey = Convert.ToString(reader.Value); break;
						case "CodeName": if (reader.Read()) db.CodeName = Convert.ToString(reader.Value); break;
					}
				}
			}
		}
	}
	void read_deathMatchShop()
	{
		// Same columns and record type as the ranking arena shop, read from a different file.
		if (m_deathMatchShop.Count > 0)
			return;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_DeathMatchShop.xts");
		if (arrData != null)
		{
			bool isReadingNode = false;
			MuhanDefine.iPointShop db = new MuhanDefine.iPointShop();

			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);

			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.iPointShop();
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
					{
						isReadingNode = false;
						m_deathMatchShop.Add(db);
					}
				}

				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "ID": if (reader.Read()) db.ID = Convert.ToInt32(reader.Value); break;
						case "Cost": if (reader.Read()) db.Cost = Convert.ToInt32(reader.Value); break;
						case "CouponID": if (reader.Read()) db.CouponID = Convert.ToInt32(reader.Value); break;
						case "BuffID": if (reader.Read()) db.BuffID = Convert.ToInt32(reader.Value); break;
						case "BuffValue": if (reader.Read()) db.BuffValue = Convert.ToInt32(reader.Value); break;
						case "DescKey": if (reader.Read()) db.DescKey = Convert.ToString(reader.Value); break;
						case "CodeName": if (reader.Read()) db.CodeName = Convert.ToString(reader.Value); break;
					}
				}
			}
		}
	}
	void read_infinityPVEBattle()
	{
		// Loaded on first GetInfinityPvEBattleRound access.
		if (m_infinityPvEBattleRound.Count > 0)
			return;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_InfinityPvEBattleRound.xts");
		if (arrData != null)
		{
			bool isReadingNode = false;
			MuhanDefine.iInfinityPvEBattleRound db = new MuhanDefine.iInfinityPvEBattleRound();

			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);

			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.iInfinityPvEBattleRound();
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
					{
						isReadingNode = false;
						m_infinityPvEBattleRound.Add(db);
					}
				}

				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "RoundID": if (reader.Read()) db.RoundID = Convert.ToInt32(reader.Value); break;
						case "NPCID": if (reader.Read()) db.NPCID = Convert.ToInt32(reader.Value); break;
						case "NPCLevel": if (reader.Read()) db.NPCLevel = Convert.ToInt32(reader.Value); break;
						case "DirectingType": if (reader.Read()) db.DirectingType = Convert.ToInt32(reader.Value); break;
						case "InteractionType": if (reader.Read()) db.InteractionType = Convert.ToInt32(reader.Value); break;
						case "BossPhaseID": if (reader.Read()) db.BossPhaseID = Convert.ToInt32(reader.Value); break;
						case "StandardClearTime": if (reader.Read()) db.StandardClearTime = Convert.ToInt32(reader.Value); break;
						// Three fixed coupon/probability pairs per round, each read by exact name
						// into its own field.
						case "CouponID1": if (reader.Read()) db.CouponID1 = Convert.ToInt32(reader.Value); break;
						case "RewardProb1": if (reader.Read()) db.RewardProb1 = Convert.ToInt32(reader.Value); break;
						case "CouponID2": if (reader.Read()) db.CouponID2 = Convert.ToInt32(reader.Value); break;
						case "RewardProb2": if (reader.Read()) db.RewardProb2 = Convert.ToInt32(reader.Value); break;
						case "CouponID3": if (reader.Read()) db.CouponID3 = Convert.ToInt32(reader.Value); break;
						case "RewardProb3": if (reader.Read()) db.RewardProb3 = Convert.ToInt32(reader.Value); break;
					}
				}
			}
		}
	}

	/// <summary>
	/// iShopItem is a struct, so the list indexer hands back a copy. Each match is edited on that
	/// copy and written back into the same slot. Only the first unpurchased entry with that product
	/// ID is marked in each list per period product.
	/// </summary>
	public void SetPeriodProductInfos()
	{
		// The list comes from the login data, so this must run after login has filled it.
		// iLogin.Inst itself is not checked here.
		List<SytaLin.CPeriodProductInfo> arrPeriodProductInfos = MuhanDefine.iLogin.Inst.ArrPeriodProductInfo;

		// For each period product, both shop lists are scanned from the start.
		foreach (SytaLin.CPeriodProductInfo tempProductInfo in arrPeriodProductInfos)
		{
			// Rows already marked are skipped. A second period entry with the same ID therefore
			// marks the next matching row, such as the present copy that read_CashShop appends.
			for (int i = 0; i < m_specialShop.Count; i++)
			{
				MuhanDefine.iShopItem tempShopItem = m_specialShop[i];

				if(tempShopItem.ID == tempProductInfo.i32ProductID && !tempShopItem.isPurchased)
				{
					tempShopItem.isPurchased = true;
					
					// Writing the copy back is what makes the flag stick. Without it the list
					// keeps the old value.
					m_specialShop[i] = tempShopItem;
					
					break;
				}
			}

			// m_recommendShop stays empty until read_recommendshop has run. Calling this earlier
			// marks only the special shop.
			for (int i = 0; i < m_recommendShop.Count; i++)
			{
				MuhanDefine.iShopItem tempShopItem = m_recommendShop[i];
				
				if(tempShopItem.ID == tempProductInfo.i32ProductID && !tempShopItem.isPurchased)
				{
					tempShopItem.isPurchased = true;
					
					m_recommendShop[i] = tempShopItem;
					
					break;
				}
			}
		}
	}

	/// <summary>
	/// Splits cash-shop rows into hot deals, diamond items and special items. Recommended rows are
	/// also kept in m_recommendBackup for read_recommendshop.
	/// </summary>
	public void read_CashShop()
	{
		// The load test looks only at m_cashshop. Hot-deal and special rows do not count toward
		// it.
		if (m_cashshop.Count > 0)
			return;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_CashShop.xts");
		if (arrData != null)
		{
			bool isReadingNode = false;
			MuhanDefine.iShopItem db = new MuhanDefine.iShopItem();

			// Temporary lists of present rows. They are appended to the real shops after parsing,
			// so present items come after all regular rows.
			List<MuhanDefine.iShopItem> arrPresentDiamondData = new List<MuhanDefine.iShopItem>();
			List<MuhanDefine.iShopItem> arrPresentSpecialData = new List<MuhanDefine.iShopItem>();

			// Separate running indexes for the diamond and the special shop. Hot-deal rows use
			// neither.
			int indexDia = 0;
			int indexSpc = 0;
			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);

			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.iShopItem();
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
					{
						isReadingNode = false;

						// Hot-deal rows go only to m_hotdeal. They get no Type or Index and are
						// never checked for present or recommend.
						if (db.IsHotDeal > 0)
						{
							m_hotdeal.Add(db);
						}
						else
						{
							// Rows whose ShopType is neither 0 nor 1 are dropped from every list.
							if (db.ShopType == 0)
							{
								db.Type = MuhanDefine.iShopItem.iType.Diamond;
								// Index counts separately for diamond and special rows, starting
								// at 0 in file order.
								db.Index = indexDia++;

								if (db.IsPresent > 0)
								{
									// The present list gets a copy that still has IsPresent set.
									// Clearing IsPresent afterwards only changes the copy that
									// goes into m_cashshop. A present item can therefore end up
									// listed twice: once here with IsPresent 0, and once more from
									// the loop after parsing.
									arrPresentDiamondData.Add(db);
									db.IsPresent = 0;
								}

								m_cashshop.Add(db);

								if (db.IsRecommend > 0)
								{
									// isContainPeriodProduct reads the login's period list, so the
									// login data must be set before this reader runs.
									if (isContainPeriodProduct(db.ID))
										db.isPurchased = true;

									m_recommendBackup.Add(db);
								}
							}
							else
							if (db.ShopType == 1)
							{
								db.Type = MuhanDefine.iShopItem.iType.Special;
								db.Index = indexSpc++;
								if (db.IsPresent > 0)
								{
									// Same copy order as the diamond branch. The special shop
									// keeps a non-present copy, and the present copy is added
									// again later.
									arrPresentSpecialData.Add(db);
									db.IsPresent = 0;
								}

								// The flag is set before the Add, so the m_specialShop copy and
								// the recommend copy both carry it.
								if (isContainPeriodProduct(db.ID))
									db.isPurchased = true;

								m_specialShop.Add(db);

								if (db.IsRecommend > 0)
								{
									if (isContainPeriodProduct(db.ID))
										db.isPurchased = true;

									m_recommendBackup.Add(db);
								}
							}
						}
					}
				}

				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						// ID is the numeric row ID used for period checks. ProductID below is the
						// string that GetCashShopItemData matches.
						case "ID": if (reader.Read()) db.ID = Convert.ToInt32(reader.Value); break;
						case "ProductID": if (reader.Read()) db.ProductID = Convert.ToString(reader.Value); break;
						case "CodeName": if (reader.Read()) db.CodeName = Convert.ToString(reader.Value); break;
						case "Idx": if (reader.Read()) db.Idx = Convert.ToInt32(reader.Value); break;
						case "ShopType": if (reader.Read()) db.ShopType = Convert.ToInt32(reader.Value); break;
						case "ProductType": if (reader.Read()) db.ProductType = Convert.ToInt32(reader.Value); break;
						case "IsRecommend": if (reader.Read()) db.IsRecommend = Convert.ToInt32(reader.Value); break;
						case "IsPresent": if (reader.Read()) db.IsPresent = Convert.ToInt32(reader.Value); break;
						case "IsHotDeal": if (reader.Read()) db.IsHotDeal = Convert.ToInt32(reader.Value); break;
						case "LabelType": if (reader.Read()) db.LabelType = Convert.ToInt32(reader.Value); break;
						// Both prices are stored, and nothing here picks between them.
						case "CostForWon": if (reader.Read()) db.CostForWon = Convert.ToInt32(reader.Value); break;
						case "CostForDollor": if (reader.Read()) db.CostForDollor = Convert.ToInt32(reader.Value); break;
						case "PaymentType1": if (reader.Read()) db.PaymentType1 = Convert.ToInt32(reader.Value); break;
						case "PaymentCnt1": if (reader.Read()) db.PaymentCnt1 = Convert.ToInt32(reader.Value); break;
						case "PaymentType2": if (reader.Read()) db.PaymentType2 = Convert.ToInt32(reader.Value); break;
						case "PaymentCnt2": if (reader.Read()) db.PaymentCnt2 = Convert.ToInt32(reader.Value); break;
						case "PaymentType3": if (reader.Read()) db.PaymentType3 = Convert.ToInt32(reader.Value); break;
						case "PaymentCnt3": if (reader.Read()) db.PaymentCnt3 = Convert.ToInt32(reader.Value); break;
						case "DescKey": if (reader.Read()) db.DescKey = Convert.ToString(reader.Value); break;
					}
				}
			}

			// When PresentPermission is off, the present copies are dropped. Only the IsPresent-0
			// copies added during parsing remain.
			bool isPresent = MuhanDefine.Define.Instance.ExternValue.GetBoolean("PresentPermission");

			if (!isPresent)
			{
				arrPresentDiamondData.Clear();
				arrPresentSpecialData.Clear();
			}
			// 다이아 추가 
			for (int i = 0; i < arrPresentDiamondData.Count; i++)
			{
				// Present copies still carry IsPresent. They get isPurchased set again from the
				// period list before being appended.
				MuhanDefine.iShopItem tempShopItem = arrPresentDiamondData[i];
				if (isContainPeriodProduct(tempShopItem.ID))
					tempShopItem.isPurchased = true;

				m_cashshop.Add(tempShopItem);
			}

			// 특별 추가 
			for (int i = 0; i < arrPresentSpecialData.Count; i++)
			{
				MuhanDefine.iShopItem tempShopItem = arrPresentSpecialData[i];
				if (isContainPeriodProduct(tempShopItem.ID))
					tempShopItem.isPurchased = true;

				m_specialShop.Add(tempShopItem);
			}

			arrPresentDiamondData = null;
			arrPresentSpecialData = null;
		}
	}

	public void read_MonthlyLimitedCashShop()
	{
		// Public, and also loaded on first GetMonthlyShop access.
		if(m_ListMonthlyShopItem.Count > 0)
			return ;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_MonthlyLimitedCashShop.xts");
		if (arrData != null)
		{
			bool isReadingNode = false;
			MuhanDefine.iMonthlyShopItem db = new MuhanDefine.iMonthlyShopItem();
			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);

			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.iMonthlyShopItem();
					}
					else if( reader.NodeType == XmlNodeType.EndElement )
					{
						isReadingNode = false;
						m_ListMonthlyShopItem.Add(db);
					}
				}
				
				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "ID": if (reader.Read()) db.ID = Convert.ToInt32(reader.Value); break;
						case "ProductID": if (reader.Read()) db.ProductID = Convert.ToString(reader.Value); break;
						case "CodeName": if (reader.Read()) db.CodeName = Convert.ToString(reader.Value); break;
						case "OpenDate": if (reader.Read()) db.OpenDate = Convert.ToString(reader.Value); break;
						// The file's EndDate column fills CloseDate.
						case "EndDate": if (reader.Read()) db.CloseDate = Convert.ToString(reader.Value); break;
						case "Idx": if (reader.Read()) db.Idx = Convert.ToInt32(reader.Value); break;
						case "SaleType": if (reader.Read()) db.SaleType = Convert.ToInt32(reader.Value); break;
						case "CostForWon": if (reader.Read()) db.CostForWon = Convert.ToInt32(reader.Value); break;
						case "CostForDollor": if (reader.Read()) db.CostForDollor = Convert.ToInt32(reader.Value); break;
						// VIPPoint is stored per item, exactly as read.
						case "VIPPoint": if (reader.Read()) db.VIPPoint = Convert.ToInt32(reader.Value); break;
						// Four payment slots, each with a type, a coupon ID and a count, read by
						// exact column name.
						case "PaymentType1": if (reader.Read()) db.PaymentType1 = Convert.ToInt32(reader.Value); break;
						case "CouponID1": if (reader.Read()) db.CouponID1 = Convert.ToInt32(reader.Value); break;
						case "PaymentCnt1": if (reader.Read()) db.PaymentCnt1 = Convert.ToInt32(reader.Value); break;
						case "PaymentType2": if (reader.Read()) db.PaymentType2 = Convert.ToInt32(reader.Value); break;
						case "CouponID2": if (reader.Read()) db.CouponID2 = Convert.ToInt32(reader.Value); break;
						case "PaymentCnt2": if (reader.Read()) db.PaymentCnt2 = Convert.ToInt32(reader.Value); break;
						case "PaymentType3": if (reader.Read()) db.PaymentType3 = Convert.ToInt32(reader.Value); break;
						case "CouponID3": if (reader.Read()) db.CouponID3 = Convert.ToInt32(reader.Value); break;
						case "PaymentCnt3": if (reader.Read()) db.PaymentCnt3 = Convert.ToInt32(reader.Value); break;
						case "PaymentType4": if (reader.Read()) db.PaymentType4 = Convert.ToInt32(reader.Value); break;
						case "CouponID4": if (reader.Read()) db.CouponID4 = Convert.ToInt32(reader.Value); break;
						case "PaymentCnt4": if (reader.Read()) db.PaymentCnt4 = Convert.ToInt32(reader.Value); break;
						case "MainAsset": if (reader.Read()) db.MainAsset = Convert.ToString(reader.Value); break;
						case "MainDescKey": if (reader.Read()) db.MainDescKey = Convert.ToString(reader.Value); break;
						case "SubAsset1": if (reader.Read()) db.SubAsset1 = Convert.ToString(reader.Value); break;
						case "SubDescKey1": if (reader.Read()) db.SubDescKey1 = Convert.ToString(reader.Value); break;
						case "SubAsset2": if (reader.Read()) db.SubAsset2 = Convert.ToString(reader.Value); break;
						case "SubDescKey2": if (reader.Read()) db.SubDescKey2 = Convert.ToString(reader.Value); break;
						case "SubAsset3": if (reader.Read()) db.SubAsset3 = Convert.ToString(reader.Value); break;
						case "SubDescKey3": if (reader.Read()) db.SubDescKey3 = Convert.ToString(reader.Value); break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Searches the cash shop, then hot deals, then the special shop, and returns the first product
	/// ID match. Returns null when none matches. productID must not be null.
	/// </summary>
	public MuhanDefine.iShopItem? GetCashShopItemData(string productID)
	{
		// The search order decides which row wins when one ProductID appears in several lists. The
		// cash shop comes first, including the present copies at its end.
		for (int i = 0 ; i < m_cashshop.Count ; i++)
		{
			// String.CompareTo(null) returns a positive number rather than throwing, so rows with
			// no ProductID never match.
			if (productID.CompareTo(m_cashshop[i].ProductID) == 0)
				return m_cashshop[i];
		}

		for (int i = 0 ; i < m_hotdeal.Count ; i++)
		{
			if (productID.CompareTo(m_hotdeal[i].ProductID) == 0)
				return m_hotdeal[i];
		}

		for (int i = 0 ; i < m_specialShop.Count ; i++)
		{
			if (productID.CompareTo(m_specialShop[i].ProductID) == 0)
				return m_specialShop[i];
		}
		
		// null here is an empty iShopItem?, which callers test with HasValue.
		return null;
	}

	/// <summary>
	/// Linear scan of the login's period products. The login data must already be set.
	/// </summary>
	bool isContainPeriodProduct(int product)
	{
		// Both the count and each element are fetched through iLogin.Inst on every step. An empty
		// list returns false.
		for (int i = 0; i < MuhanDefine.iLogin.Inst.ArrPeriodProductInfo.Count; i++)
		{
			if (MuhanDefine.iLogin.Inst.ArrPeriodProductInfo[i].i32ProductID == product)
				return true;
		}

		return false;
	}

	void read_Coupon()
	{
		// Loaded on first GetCoupons or GetCoupon access.
		if (m_coupon.Count > 0)
			return;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_Coupon.xts");

		if (arrData != null)
		{
			bool isReadingNode = false;
			MuhanDefine.iCoupon db = new MuhanDefine.iCoupon();

			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);

			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.iCoupon();
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
					{
						isReadingNode = false;
						m_coupon.Add(db);
					}
				}

				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "CouponID": if (reader.Read()) db.CouponID = Convert.ToInt32(reader.Value); break;
						case "CodeName": if (reader.Read()) db.CodeName = Convert.ToString(reader.Value); break;
						case "PaymentType": if (reader.Read()) db.PaymentType = Convert.ToInt32(reader.Value); break;
						case "Value": if (reader.Read()) db.Value = Convert.ToInt32(reader.Value); break;
						// GachaID links a coupon to the coupon gacha rows that carry the same ID.
						case "GachaID": if (reader.Read()) db.GachaID = Convert.ToInt32(reader.Value); break;
						case "DescKey": if (reader.Read()) db.DescKey = Convert.ToString(reader.Value); break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Nine Cost/FixedCouponID/NoneCouponID slots per row. NoneCouponIDn closes slot n, so each
	/// slot's Cost and FixedCouponID must come before it.
	/// </summary>
	void read_FixedGachaCoupon()
	{
		if (m_fixedGachaCoupon.Count > 0)
			return;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_FixedGachaCoupon.xts");

		if (arrData != null)
		{
			int dirNum = 1;
			bool isReadingNode = false;
			MuhanDefine.iFixedGachaCoupon db = new MuhanDefine.iFixedGachaCoupon();

			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);

			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						// The slot counter restarts for every row.
						dirNum = 1;
						db = new MuhanDefine.iFixedGachaCoupon();
						// Nine slots per row, indexes 0–8 for columns numbered 1–9.
						db.Cost = new int[9];
						db.FixedCouponID = new int[9];
						db.NoneCouponID = new int[9];
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
					{
						isReadingNode = false;
						m_fixedGachaCoupon.Add(db);
					}
				}

				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					if (reader.Name == ("Cost" + dirNum))
					{
						if (reader.Read())
							db.Cost[dirNum - 1] = Convert.ToInt32(reader.Value);
					}
					else if (reader.Name == ("FixedCouponID" + dirNum))
					{
						if (reader.Read())
							db.FixedCouponID[dirNum - 1] = Convert.ToInt32(reader.Value);
					}
					else if (reader.Name == ("NoneCouponID" + dirNum))
					{
						if (reader.Read())
							db.NoneCouponID[dirNum - 1] = Convert.ToInt32(reader.Value);
						// Example: after NoneCouponID2, matching moves on to Cost3.
						dirNum++;
					}
					else switch (reader.Name)
						{
							case "ID": if (reader.Read()) db.ID = Convert.ToInt32(reader.Value); break;
							case "CodeName": if (reader.Read()) db.CodeName = Convert.ToString(reader.Value); break;
							case "FixedGachaGroupID": if (reader.Read()) db.FixedGachaGroupID = Convert.ToInt32(reader.Value); break;
							case "FixedGachaType": if (reader.Read()) db.FixedGachaType = Convert.ToInt32(reader.Value); break;
							case "SpecificResult": if (reader.Read()) db.SpecificResult = Convert.ToInt32(reader.Value); break;
							case "IsWeeklyOpen": if (reader.Read()) db.IsWeeklyOpen = Convert.ToInt32(reader.Value); break;
							case "OpenDate": if (reader.Read()) db.OpenDate = Convert.ToString(reader.Value); break;
							case "CloseDate": if (reader.Read()) db.CloseDate = Convert.ToString(reader.Value); break;
							case "MoneyType": if (reader.Read()) db.MoneyType = Convert.ToInt32(reader.Value); break;
						}
				}
			}
		}
	}
	void read_CouponGachaInfo()
	{
		// Loaded on the first GetCouponGacha, GetCouponGachaInfo or GetCouponGachaInfoz call.
		if (m_couponGacha.Count > 0)
			return;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_CouponGachaInfo.xts");

		if (arrData != null)
		{
			bool isReadingNode = false;
			MuhanDefine.iCouponGachaInfo db = new MuhanDefine.iCouponGachaInfo();

			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);

			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.iCouponGachaInfo();
						// FreeParam1..6 and their Data columns go into fixed slots 0–5, by name
						// rather than by order.
						db.FreeParam = new int[6];
						db.FreeParamData = new int[6];
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
					{
						isReadingNode = false;
						m_couponGacha.Add(db);
					}
				}

				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "GachaID": if (reader.Read()) db.GachaID = Convert.ToInt32(reader.Value); break;
						case "DataType": if (reader.Read()) db.DataType = Convert.ToInt32(reader.Value); break;
						// Data is interpreted by DataType. The gacha getters treat 0 as a grade
						// and 1 as an item ID.
						case "Data": if (reader.Read()) db.Data = Convert.ToInt32(reader.Value); break;
						case "Prob": if (reader.Read()) db.Prob = Convert.ToInt32(reader.Value); break;
						case "FreeParamType": if (reader.Read()) db.FreeParamType = Convert.ToInt32(reader.Value); break;
						case "FreeParam1": if (reader.Read()) db.FreeParam[0] = Convert.ToInt32(reader.Value); break;
						case "FreeParam1Data": if (reader.Read()) db.FreeParamData[0] = Convert.ToInt32(reader.Value); break;
						case "FreeParam2": if (reader.Read()) db.FreeParam[1] = Convert.ToInt32(reader.Value); break;
						case "FreeParam2Data": if (reader.Read()) db.FreeParamData[1] = Convert.ToInt32(reader.Value); break;
						case "FreeParam3": if (reader.Read()) db.FreeParam[2] = Convert.ToInt32(reader.Value); break;
						case "FreeParam3Data": if (reader.Read()) db.FreeParamData[2] = Convert.ToInt32(reader.Value); break;
						case "FreeParam4": if (reader.Read()) db.FreeParam[3] = Convert.ToInt32(reader.Value); break;
						case "FreeParam4Data": if (reader.Read()) db.FreeParamData[3] = Convert.ToInt32(reader.Value); break;
						case "FreeParam5": if (reader.Read()) db.FreeParam[4] = Convert.ToInt32(reader.Value); break;
						case "FreeParam5Data": if (reader.Read()) db.FreeParamData[4] = Convert.ToInt32(reader.Value); break;
						case "FreeParam6": if (reader.Read()) db.FreeParam[5] = Convert.ToInt32(reader.Value); break;
						case "FreeParam6Data": if (reader.Read()) db.FreeParamData[5] = Convert.ToInt32(reader.Value); break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Merges the recommended entries of the hiring, equipment, gold and stamina shops with the
	/// cash-shop backups kept by read_CashShop. Those shop readers must run first, or their entries
	/// are missing from the result.
	/// </summary>
	public void read_recommendshop()
	{
		// Runs only once. Rows read into the source shops later are not merged by a second call.
		if (m_recommendShop.Count > 0)
			return;
		
		// Merge order before sorting: hiring, equipment, cash-shop backups, gold, stamina.
		foreach( MuhanDefine.iShopItem db in m_hiringShop)
		{
			if (db.IsRecommend > 0 && db.IsPresent == 0 )
				m_recommendShop.Add(db);
		}

		foreach (MuhanDefine.iShopItem db in m_equipShop)
		{
			if (db.IsRecommend > 0 && db.IsPresent == 0)
				m_recommendShop.Add(db);
		}

		// The backups were already filtered on IsRecommend when they were stored, so they are
		// added unchecked.
		foreach (MuhanDefine.iShopItem tempRecommendBackup in m_recommendBackup)
		{
			m_recommendShop.Add(tempRecommendBackup);
		}

		foreach (MuhanDefine.iShopItem db in m_goldShop)
		{
			if (db.IsRecommend > 0 && db.IsPresent == 0 )
				m_recommendShop.Add(db);
		}

		foreach (MuhanDefine.iShopItem db in m_staminaShop)
		{
			if (db.IsRecommend > 0 && db.IsPresent == 0 )
				m_recommendShop.Add(db);
		}
		
		// Higher IsRecommend comes first. List.Sort is not stable, so entries with equal
		// IsRecommend may not keep the merge order.
		m_recommendShop.Sort(
			delegate(MuhanDefine.iShopItem x, MuhanDefine.iShopItem y)
			{
				// Example: IsRecommend 3 sorts before 1, and two rows with 2 compare equal.
				if (x.IsRecommend > y.IsRecommend)
					return -1;
				if (x.IsRecommend < y.IsRecommend)
					return 1;

				return 0;
			}
		);		
	}

	void read_legend_char_recipe()
	{
		// Loaded on first GetLegendCharRecipe access.
		if(	m_legendCharacterRecipe.Count > 0)
			return ;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_MakeCharRecipe.xts");
		if(	arrData != null )
		{
			bool isReadingNode = false;
			MuhanDefine.iLegendCharacterRecipe db = new MuhanDefine.iLegendCharacterRecipe();

			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);

			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.iLegendCharacterRecipe();
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
					{
						isReadingNode = false;
						m_legendCharacterRecipe.Add(db);
					}
				}

				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "RecipeID": if (reader.Read()) db.RecipeID = Convert.ToInt32(reader.Value); break;
						// Several column names differ from the field names: ResultCharID,
						// RecipeSlot, CharID1–5, MoneyType and Cost fill ResultCharacterID,
						// IngradientSlot, IngradientCharID_1–5, CostType and CostValue.
						case "ResultCharID": if (reader.Read()) db.ResultCharacterID = Convert.ToInt32(reader.Value); break;
						case "RecipeSlot": if (reader.Read()) db.IngradientSlot = Convert.ToInt32(reader.Value); break;
						case "CharID1": if (reader.Read()) db.IngradientCharID_1 = Convert.ToInt32(reader.Value); break;
						case "CharID2": if (reader.Read()) db.IngradientCharID_2 = Convert.ToInt32(reader.Value); break;
						case "CharID3": if (reader.Read()) db.IngradientCharID_3 = Convert.ToInt32(reader.Value); break;
						case "CharID4": if (reader.Read()) db.IngradientCharID_4 = Convert.ToInt32(reader.Value); break;
						case "CharID5": if (reader.Read()) db.IngradientCharID_5 = Convert.ToInt32(reader.Value); break;
						case "MoneyType": if (reader.Read()) db.CostType = Convert.ToInt32(reader.Value); break;
						case "Cost": if (reader.Read()) db.CostValue = Convert.ToInt32(reader.Value); break;
					}
				}
			}
		}
	}
	/// <summary>
	/// Re-reads the character file as a DOM and keeps only BaseGrade 7 rows. Every child element
	/// read below must exist in those rows, or SelectSingleNode returns null and the access throws.
	/// </summary>
	void read_legend_characters()
	{
		// Reads the same file as read_characters, independently, so the two can load in either
		// order.
		if (m_legendCharacters.Count == 0)
		{
			byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_Char.xts");
			
			if (arrData != null)
			{
				MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
				XmlDocument xmlDocument = new XmlDocument();
				// With no resolver, the document loads without fetching external resources.
				xmlDocument.XmlResolver = null;
				// Load parses the whole file into memory at once, unlike the streaming readers.
				xmlDocument.Load(msData);
				
				// The XPath requires the root element to be named Muhan_BT_Char. Any other root
				// yields an empty list and no legend characters.
				XmlNodeList xmlList = xmlDocument.SelectNodes("Muhan_BT_Char/Node");
				
				foreach (XmlNode node in xmlList) 
				{
					// BaseGrade is parsed here to filter, and parsed again below to store it.
					if (Convert.ToInt32(node.SelectSingleNode("BaseGrade").InnerText) == 7 )
					{
						MuhanDefine.iCharacterInfo db = new MuhanDefine.iCharacterInfo();
						
						db.Skill = new Dictionary<int, SytaLin.CSkillInfo>();
						
						db.CharID            = Convert.ToInt32(node.SelectSingleNode("ID").InnerText);
						// CharName is read from its own column, whereas read_characters builds the
						// name from CodeName through Localization.
						db.Name              = node.SelectSingleNode("CharName").InnerText;
						db.CodeName          = node.SelectSingleNode("CodeName").InnerText;
						db.Grade             = db.BaseGrade         = Convert.ToInt32(node.SelectSingleNode("BaseGrade").InnerText);
						db.SkillOpenType     = Convert.ToInt32(node.SelectSingleNode("SkillOpenType").InnerText);
						db.AtkType           = Convert.ToInt32(node.SelectSingleNode("AttackType").InnerText);
						db.MotionType        = Convert.ToInt32(node.SelectSingleNode("MotionType").InnerText);
						db.ElementalType     = Convert.ToInt32(node.SelectSingleNode("ElementalType").InnerText);
						db.AttackPower       = Convert.ToInt32(node.SelectSingleNode("AttackPower").InnerText);
						db.DefencePower      = Convert.ToInt32(node.SelectSingleNode("DefencePower").InnerText);
						db.HealthPoint       = Convert.ToInt32(node.SelectSingleNode("HealthPoint").InnerText);
						db.CriticalRate      = Convert.ToInt32(node.SelectSingleNode("CriticalRate").InnerText);
						db.AttSpeed          = Convert.ToInt32(node.SelectSingleNode("AttackSpeed").InnerText);
						db.CounterAttackRate = Convert.ToInt32(node.SelectSingleNode("CounterAttackRate").InnerText);
						db.MaxAttackCount    = Convert.ToInt32(node.SelectSingleNode("MaxAttackCnt").InnerText);
						db.IsExclude         = Convert.ToInt32(node.SelectSingleNode("IsExclude").InnerText);
						db.AssetID           = node.SelectSingleNode("AssetID").InnerText;
						db.SubAssetID        = Convert.ToInt32(node.SelectSingleNode("SubAssetID").InnerText);
						db.DescKey           = Convert.ToString(node.SelectSingleNode("DescKey").InnerText);
						db.SpeechKey         = Convert.ToString(node.SelectSingleNode("SpeechKey").InnerText);
						// Level starts at 1, as CreateCharacter also does for ordinary characters.
						db.Lev				= 1;
						db.strCharID        =  Convert.ToString(node.SelectSingleNode("ID").InnerText);
						// strCharID keeps the first four characters of the ID text, as in
						// read_characters.
						db.strCharID			= db.strCharID.Substring(0, 4);
						db.strCharAppearanceSoundID = db.CodeName.Substring(10, db.CodeName.Length - 10);
						// Keyed by CharID, so a repeated grade-7 ID throws from Add.
						m_legendCharacters.Add (db.CharID, db);
					}
				}
			}
		}
	}
	void read_AwakenCharRecipe()
	{
		// Loaded on first GetAwakenCharRecipe access.
		if (m_awakenCharRecipe.Count > 0)
			return;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_AwakenCharRecipe.xts");
		if (arrData != null)
		{
			bool isReadingNode = false;
			MuhanDefine.iAwakenCharRecipe db = new MuhanDefine.iAwakenCharRecipe();

			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);

			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.iAwakenCharRecipe();
						// Four slots per recipe. Recipes are keyed by CharID, so a repeated CharID
						// throws.
						db.ElementalType = new int[4];
						db.Grade = new int[4];
						db.Cnt = new int[4];
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
					{
						isReadingNode = false;
						m_awakenCharRecipe.Add(db.CharID, db);
					}
				}

				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "CharID": if (reader.Read()) db.CharID = Convert.ToInt32(reader.Value); break;
						// ElementalType, Grade and Cnt columns numbered 1–4 go to indexes 0–3.
						case "ElementalType1": if (reader.Read()) db.ElementalType[0] = Convert.ToInt32(reader.Value); break;
						case "ElementalType2": if (reader.Read()) db.ElementalType[1] = Convert.ToInt32(reader.Value); break;
						case "ElementalType3": if (reader.Read()) db.ElementalType[2] = Convert.ToInt32(reader.Value); break;
						case "ElementalType4": if (reader.Read()) db.ElementalType[3] = Convert.ToInt32(reader.Value); break;
						case "Grade1": if (reader.Read()) db.Grade[0] = Convert.ToInt32(reader.Value); break;
						case "Grade2": if (reader.Read()) db.Grade[1] = Convert.ToInt32(reader.Value); break;
						case "Grade3": if (reader.Read()) db.Grade[2] = Convert.ToInt32(reader.Value); break;
						case "Grade4": if (reader.Read()) db.Grade[3] = Convert.ToInt32(reader.Value); break;
						case "Cnt1": if (reader.Read()) db.Cnt[0] = Convert.ToInt32(reader.Value); break;
						case "Cnt2": if (reader.Read()) db.Cnt[1] = Convert.ToInt32(reader.Value); break;
						case "Cnt3": if (reader.Read()) db.Cnt[2] = Convert.ToInt32(reader.Value); break;
						case "Cnt4": if (reader.Read()) db.Cnt[3] = Convert.ToInt32(reader.Value); break;
						case "Cost": if (reader.Read()) db.Cost = Convert.ToInt32(reader.Value); break;
					}
				}
			} 
		}
	}
	void read_SkillStoneItem()
	{
		// Loaded on first GetSkillStoneItem access.
		if (m_skillStoneItem.Count > 0)
			return;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_StoneItem.xts");
		if (arrData != null)
		{
			bool isReadingNode = false;
			MuhanDefine.iSkillStoneItem db = new MuhanDefine.iSkillStoneItem();
			
			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);
			
			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.iSkillStoneItem();
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
					{
						isReadingNode = false;
						// Keyed by SkillStoneID, so a repeated ID throws.
						m_skillStoneItem.Add(db.SkillStoneID, db);
					}
				}
				
				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "SkillStoneID": if (reader.Read()) db.SkillStoneID = Convert.ToInt32(reader.Value); break;
						case "CodeName": if (reader.Read()) db.CodeName = Convert.ToString(reader.Value); break;
						case "ElementalType": if (reader.Read()) db.ElementalType = Convert.ToInt32(reader.Value); break;
						case "SkillLvl": if (reader.Read()) db.SkillLvl = Convert.ToInt32(reader.Value); break;
						case "AssetID": if (reader.Read()) db.AssetID = Convert.ToInt32(reader.Value); break;
						case "DescKey": if (reader.Read()) db.DescKey = Convert.ToString(reader.Value); break;
					}
				}
			}
		}
	}

	void read_AI()
	{
		// Run by both preload paths. get_AIInfo does not load it.
		if (m_AIInfo.Count > 0)
			return;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_AIPattern.xts");
		if (arrData != null)
		{
			bool isReadingNode = false;
			// One key object is reused within a node. Only OwnerActionType changes between that
			// node's Adds.
			MuhanDefine.AI_ActionTypebyGrade db = new MuhanDefine.AI_ActionTypebyGrade();

			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);

			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.AI_ActionTypebyGrade();
						// AIType is fixed at 0 for this table. get_AIInfo builds its key with
						// AIType 0 to match.
						db.AIType = 0;
					}
					else if (reader.NodeType == XmlNodeType.EndElement) isReadingNode = false;
				}

				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						// Grade and TargetActionType become part of every key added for this node.
						case "Grade": if (reader.Read()) db.Grade = Convert.ToInt32(reader.Value); break;
						case "TargetActionType": if (reader.Read()) db.TargetActionType = Convert.ToInt32(reader.Value); break;
						case "Idle": 
							if (reader.Read())
							{
								// One node produces up to six entries, one per action column: Idle
								// 0, Attack 1, FeverAttack 2, Damage 3, Defense 4, Unbeatable 5.
								// Each Add uses Grade and TargetActionType as already read, so
								// those columns must come before the action columns in each node.
								// A repeated key throws.
								db.OwnerActionType = 0;
								// read_AiActionInfo parses the four probabilities from the cell
								// text.
								MuhanDefine.AI_ActionInfo tempActionInfo = read_AiActionInfo(reader.Value);

								m_AIInfo.Add(db, tempActionInfo);
							}
							break;
						case "Attack": 
							if (reader.Read())
							{
								db.OwnerActionType = 1;
								MuhanDefine.AI_ActionInfo tempActionInfo = read_AiActionInfo(reader.Value);

								m_AIInfo.Add(db, tempActionInfo);
							}
							break;
						case "FeverAttack":
							if (reader.Read())
							{
								db.OwnerActionType = 2;
								MuhanDefine.AI_ActionInfo tempActionInfo = read_AiActionInfo(reader.Value);

								m_AIInfo.Add(db, tempActionInfo);
							}
							break;
						case "Damage": 
							if (reader.Read())
							{
								db.OwnerActionType = 3;
								MuhanDefine.AI_ActionInfo tempActionInfo = read_AiActionInfo(reader.Value);

								m_AIInfo.Add(db, tempActionInfo);
							}
							break;
						case "Defense": 
							if (reader.Read())
							{
								db.OwnerActionType = 4;
								MuhanDefine.AI_ActionInfo tempActionInfo = read_AiActionInfo(reader.Value);

								m_AIInfo.Add(db, tempActionInfo);
							}
							break;
						case "Unbeatable": 
							if (reader.Read())
							{
								db.OwnerActionType = 5;
								MuhanDefine.AI_ActionInfo tempActionInfo = read_AiActionInfo(reader.Value);

								m_AIInfo.Add(db, tempActionInfo);
							}
							break;
					}
				}
			}
		}
	}
	
	void read_NewPvPAI()
	{
		// Run by read_allData, or on the first get_NewPvPAIInfo call when read_allDataJust was
		// used.
		if (m_NewPvPAIInfo.Count > 0)
			return;
		
		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_AINewPattern.xts");
		if (arrData != null)
		{
			bool isReadingNode = false;
			MuhanDefine.AI_ActionTypebyGrade db = new MuhanDefine.AI_ActionTypebyGrade();
			
			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);
			
			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						// The new key starts at its type's defaults, so a node without an AIType
						// column keeps the default AIType.
						db = new MuhanDefine.AI_ActionTypebyGrade();
					}
					else if (reader.NodeType == XmlNodeType.EndElement) isReadingNode = false;
				}
				
				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					switch (reader.Name)
					{
						case "Grade": if (reader.Read()) db.Grade = Convert.ToInt32(reader.Value); break;
						case "TargetActionType": if (reader.Read()) db.TargetActionType = Convert.ToInt32(reader.Value); break;
						// Here AIType comes from the file. Like Grade and TargetActionType, it
						// must precede the action columns so that every Add uses it.
						case "AIType": if (reader.Read()) db.AIType = Convert.ToInt32(reader.Value); break;
						case "Idle": 
							if (reader.Read())
							{
								db.OwnerActionType = 0;
								MuhanDefine.AI_ActionInfo tempActionInfo = read_AiActionInfo(reader.Value);
								
								m_NewPvPAIInfo.Add(db, tempActionInfo);
							}
							break;
						case "Attack": 
							if (reader.Read())
							{
								db.OwnerActionType = 1;
								MuhanDefine.AI_ActionInfo tempActionInfo = read_AiActionInfo(reader.Value);
								
								m_NewPvPAIInfo.Add(db, tempActionInfo);
							}
							break;
						case "FeverAttack":
							if (reader.Read())
							{
								db.OwnerActionType = 2;
								MuhanDefine.AI_ActionInfo tempActionInfo = read_AiActionInfo(reader.Value);
								
								m_NewPvPAIInfo.Add(db, tempActionInfo);
							}
							break;
						case "Damage": 
							if (reader.Read())
							{
								db.OwnerActionType = 3;
								MuhanDefine.AI_ActionInfo tempActionInfo = read_AiActionInfo(reader.Value);
								
								m_NewPvPAIInfo.Add(db, tempActionInfo);
							}
							break;
						case "Defense": 
							if (reader.Read())
							{
								db.OwnerActionType = 4;
								MuhanDefine.AI_ActionInfo tempActionInfo = read_AiActionInfo(reader.Value);
								
								m_NewPvPAIInfo.Add(db, tempActionInfo);
							}
							break;
						case "Unbeatable": 
							if (reader.Read())
							{
								db.OwnerActionType = 5;
								MuhanDefine.AI_ActionInfo tempActionInfo = read_AiActionInfo(reader.Value);
								
								m_NewPvPAIInfo.Add(db, tempActionInfo);
							}
							break;
					}
				}
			}
		}
	}
	
	MuhanDefine.AI_ActionInfo read_AiActionInfo(string strValue)
	{
		MuhanDefine.AI_ActionInfo db = new MuhanDefine.AI_ActionInfo();
		// Split(',') does not trim spaces, but Convert.ToSingle accepts leading and trailing white
		// space, so "5000, 3000" still parses. Parts after the fourth are ignored.
		string[] strList = strValue.Split (',');

		// The cell holds four comma-separated integers scaled by 0.0001, in the order Idle,
		// Attack, Defense, Skill. Example: "5000,3000,1000,1000" gives 0.5, 0.3, 0.1 and 0.1.
		// Fewer than four parts throws IndexOutOfRangeException.
		db.Idle = Convert.ToSingle(strList[0]) * 0.0001f;
		db.Attack = Convert.ToSingle(strList[1]) * 0.0001f;
		db.Defense = Convert.ToSingle(strList[2]) * 0.0001f;
		db.Skill = Convert.ToSingle(strList[3]) * 0.0001f;

        db.GetInfo();

		return db;
	}

	void read_AiHit()
	{
		// Run by both preload paths. GetAiHitInfos returns the dictionary without loading it.
		if (0 < m_aiHitInfos.Count)
			return;

		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_AIHit.xts");
		if( arrData != null )
		{
			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			// One entry per grade with ten hit values, Hit1 to Hit10, stored in ten-thousandths:
			// 2500 becomes 0.25. A repeated grade throws from Add.
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(msData);
			
			// The root must be named Muhan_BT_AIHit for any node to be found.
			XmlNodeList xmlList = xmlDocument.SelectNodes("Muhan_BT_AIHit/Node");

			foreach (XmlNode node in xmlList) 
			{
				// Grade is the dictionary key for this row's ten hit values.
				int grade = Convert.ToInt32(node.SelectSingleNode("Grade").InnerText);
				MuhanDefine.AI_HitTypebyGrade aiHit = new MuhanDefine.AI_HitTypebyGrade();
				aiHit.arrHit = new float[10];
				for (int i = 1; i <= 10; ++i)
				{
					// Example: Hit3 text "1500" goes to index 2 as 0.15. A missing HitN node makes
					// SelectSingleNode return null, and the InnerText access throws.
					aiHit.arrHit[i - 1] = Convert.ToSingle(node.SelectSingleNode("Hit" + i.ToString()).InnerText) * 0.0001f;
				}
				m_aiHitInfos.Add(grade, aiHit);
			}
		}
	}

	/// <summary>
	/// A missing child reads as 0. A present one is scaled by 1/10000.
	/// </summary>
	float read_AiState(XmlNode node, string strName)
	{
		// The child is looked up by its exact element name under the given node.
		XmlNode tempNode = node.SelectSingleNode(strName);
		
		// Example: "2500" returns 0.25. A node without that child gives 0.0 instead of an
		// exception.
		if (tempNode != null)
			return Convert.ToSingle(tempNode.InnerText) / 10000f;
		else
			return 0.0f;
	}

	void read_AIBossPhase()
	{
		// Loaded on the first get_AIBossPhase call.
		if (m_AIBossPhase.Count > 0)
			return;
		
		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_AIPhase.xts");
		if (arrData != null)
		{
			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(msData);

			// The root must be named Muhan_BT_AIPhase for any node to be found.
			XmlNodeList xmlList = xmlDocument.SelectNodes("Muhan_BT_AIPhase/Node");
			
			foreach (XmlNode node in xmlList) 
			{
				MuhanDefine.AI_BossPhase db = new MuhanDefine.AI_BossPhase();

				// Three phases per row. Index i holds the columns numbered i + 1 until the sort
				// below reorders them.
				db.HpMinRate = new float[3];
				db.HPMaxRate = new float[3];
				db.PhaseSkillID = new int[3];

				for( int i = 0 ; i < 3 ; ++ i)
				{
					// Ratios are stored in ten-thousandths: 7000 becomes 0.7.
					db.HPMaxRate[i] = (float)(Convert.ToDouble(node.SelectSingleNode("MaxHPRatio" + (i+1).ToString()).InnerText)) / 10000f;
					// All nine ratio and skill columns must be present, or SelectSingleNode
					// returns null and the access throws.
					db.HpMinRate[i] = (float)(Convert.ToDouble(node.SelectSingleNode("MinHPRatio" + (i+1).ToString()).InnerText)) / 10000f;
					db.PhaseSkillID[i] = Convert.ToInt32(node.SelectSingleNode("PhaseSkillID" + (i+1).ToString()).InnerText);
				}

				// This sorts the three phases in ascending order of HPMaxRate. The matching
				// HpMinRate and PhaseSkillID move with each swap so every phase stays intact.
				// Example: max ratios 1.0, 0.3, 0.6 end up as 0.3, 0.6, 1.0.
				for( int j = 1 ; j < 3 ; ++j)
				{
					for( int i = 0 ; i < 3 ; ++i )
					{
						if( db.HPMaxRate[j] < db.HPMaxRate[i])
						{
							float temp;
							int tempn;
							temp = db.HPMaxRate[i];
							db.HPMaxRate[i] = db.HPMaxRate[j];
							db.HPMaxRate[j] = temp;

							temp = db.HpMinRate[i];
							db.HpMinRate[i] = db.HpMinRate[j];
							db.HpMinRate[j] = temp;

							tempn = db.PhaseSkillID[i];
							db.PhaseSkillID[i] = db.PhaseSkillID[j];
							db.PhaseSkillID[j] = tempn;
						}
					}
				}

				// PhaseID is read after the sort, and a repeated PhaseID throws from Add. A row
				// with PhaseID 0 is stored, but get_AIBossPhase never returns it.
				int key = Convert.ToInt32(node.SelectSingleNode("PhaseID").InnerText);
				m_AIBossPhase.Add(key, db);
			}
		}
	}

	void read_characterSound()
	{
		// Loaded on the first get_CharacterSound call. The dictionary is also public.
		if (m_CharacterSound.Count > 0)
			return;
		
		byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_CharSound.xts");
		if (arrData != null)
		{
			// sc is the 1-based number of the skill sound group currently being read.
			int sc = 1;
			bool isReadingNode = false;
			MuhanDefine.iCharacterSound db = new MuhanDefine.iCharacterSound();
			MuhanDefine.iSkillSound dbSkillSound = new MuhanDefine.iSkillSound();
			MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
			XmlReader reader = XmlReader.Create(msData);
			
			while (reader.Read())
			{
				if (reader.Name.CompareTo("Node") == 0)
				{
					if (reader.NodeType == XmlNodeType.Element)
					{
						isReadingNode = true;
						db = new MuhanDefine.iCharacterSound();
						// Each character gets its own list of skill sound groups, kept in group
						// order.
						db.listSkillSound = new List<MuhanDefine.iSkillSound>();
					}
					else if (reader.NodeType == XmlNodeType.EndElement)
					{
						isReadingNode = false;
						// The group counter restarts for each character node.
						sc = 1;
						// Keyed by CharID, so a repeated character throws.
						m_CharacterSound.Add(db.charId, db);
					}
				}
				
				if (isReadingNode && reader.NodeType == XmlNodeType.Element)
				{
					// A skill sound group opens at Skill_n_Voice, which allocates a new entry, and
					// closes at Skill_n_Offset, which adds it and moves to n+1. Columns for group
					// n that arrive after its Offset no longer match and are dropped. A group
					// without Offset is never added.
					if (reader.Name == "Skill_" + sc + "_Voice")
					{
						if (reader.Read())
						{
							dbSkillSound = new MuhanDefine.iSkillSound();
							// Example: "a,b" becomes { "a", "b" }. The parts are not trimmed.
							dbSkillSound.strAtkVoice = Convert.ToString(reader.Value).Split(',');
						}
					}
					else if (reader.Name == "Skill_" + sc + "_Effect")
					{
						if (reader.Read())
							dbSkillSound.strAtkEffect = Convert.ToString(reader.Value).Split(',');
					}
					else if (reader.Name == "Skill_" + sc + "_Voice_Volume")
					{
						// Volumes and offsets are stored in ten-thousandths: 10000 becomes 1.0.
						if (reader.Read())
							dbSkillSound.voiceVolume = Convert.ToSingle(reader.Value) * 0.0001f;
					}
					else if (reader.Name == "Skill_" + sc + "_Effect_Volume")
					{
						if (reader.Read())
							dbSkillSound.effectVolume = Convert.ToSingle(reader.Value) * 0.0001f;
					}
					else if (reader.Name == "Skill_" + sc + "_Offset")
					{
						if (reader.Read())
						{
							dbSkillSound.offset = Convert.ToSingle(reader.Value) * 0.0001f;
							// A group is added only here, so its Voice, Effect and volume columns
							// must come before its Offset.
							db.listSkillSound.Add(dbSkillSound);
							sc++;
						}
					}
					else 
					switch (reader.Name)
					{
						// CharID must appear before the end tag, since it becomes the key there.
						case "CharID": if (reader.Read()) db.charId = Convert.ToInt32(reader.Value); break;
						// The AtkVoice column fills strHitVoice, and AtkVolume fills hitVolume.
						case "AtkVoice": if (reader.Read()) db.strHitVoice = Convert.ToString(reader.Value).Split(','); break;
						case "AtkVolume": if (reader.Read()) db.hitVolume = Convert.ToSingle(reader.Value) * 0.0001f; break;
						case "BehitVoice": if (reader.Read()) db.strBehitVoice = Convert.ToString(reader.Value).Split(','); break;
						case "BehitVolume": if (reader.Read()) db.beHitVolume = Convert.ToSingle(reader.Value) * 0.0001f; break;
						case "DownEffect": if (reader.Read()) db.strDownEffect = Convert.ToString(reader.Value).Split(','); break;
						case "DownVolume":  if (reader.Read()) db.downEffectVolume = Convert.ToSingle(reader.Value) * 0.0001f; break;
						case "DeadVoice": if (reader.Read()) db.strDeadVoice = Convert.ToString(reader.Value).Split(','); break;
						case "DeadVolume": if (reader.Read()) db.deadVolume = Convert.ToSingle(reader.Value) * 0.0001f; break;
						case "VictoryVoice": if (reader.Read()) db.strVictoryVoice = Convert.ToString(reader.Value).Split(','); break;
						case "VictoryVolume": if (reader.Read()) db.victoryVolume = Convert.ToSingle(reader.Value) * 0.0001f;break;
						case "AppearanceEffect": if (reader.Read()) db.strAppearanceEffect = Convert.ToString(reader.Value).Split(','); break;
						case "AppearanceEffectVolume": if (reader.Read()) db.appearanceEffectVolume = Convert.ToSingle(reader.Value) * 0.0001f; break;
						case "AppearanceVoice": if (reader.Read()) db.strAppearanceVoice = Convert.ToString(reader.Value).Split(','); break;
						case "AppearanceVoiceVolume": if (reader.Read()) db.appearanceVoiceVolume = Convert.ToSingle(reader.Value) * 0.0001f; break;
					}
				}
			}
		}
	}

	void ReadVIPRewardInfo()
	{
		// Every listed column is required in each row. Rows are keyed by VIPLvl, so a repeated
		// level throws.
		if (m_vipReardInfo.Count == 0)
		{
			// Loaded on first GetVIPRewardInfo access.
			byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_VIPInfo.xts");
			if (arrData != null)
			{
                MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(msData);

                // The root must be named Muhan_BT_VIPInfo for any node to be found.
                XmlNodeList xmlList = xmlDocument.SelectNodes("Muhan_BT_VIPInfo/Node");

                foreach (XmlNode node in xmlList)
                {
					MuhanDefine.iVIPRewardInfo info = new MuhanDefine.iVIPRewardInfo();
					// Several column names differ from the field names: VIPLvl, VIPPoint,
					// DailyRewardGold and CntN fill VIPlevel, RequiredPoint, RewardGold and
					// DailyCouponNCnt.
					info.VIPlevel = Convert.ToInt32(node.SelectSingleNode("VIPLvl").InnerText);
					info.RequiredPoint = Convert.ToInt32(node.SelectSingleNode("VIPPoint").InnerText);
					info.RewardGold = Convert.ToInt32(node.SelectSingleNode("DailyRewardGold").InnerText);
					info.DailyCouponID1 = Convert.ToInt32(node.SelectSingleNode("DailyCouponID1").InnerText);
					info.DailyCoupon1Cnt = Convert.ToInt32(node.SelectSingleNode("Cnt1").InnerText);
					info.DailyCouponID2 = Convert.ToInt32(node.SelectSingleNode("DailyCouponID2").InnerText);
					info.DailyCoupon2Cnt = Convert.ToInt32(node.SelectSingleNode("Cnt2").InnerText);
					info.DailyCouponID3 = Convert.ToInt32(node.SelectSingleNode("DailyCouponID3").InnerText);
					info.DailyCoupon3Cnt = Convert.ToInt32(node.SelectSingleNode("Cnt3").InnerText);
					info.DailyCouponID4 = Convert.ToInt32(node.SelectSingleNode("DailyCouponID4").InnerText);
					info.DailyCoupon4Cnt = Convert.ToInt32(node.SelectSingleNode("Cnt4").InnerText);
					info.DailyCouponID5 = Convert.ToInt32(node.SelectSingleNode("DailyCouponID5").InnerText);
					info.DailyCoupon5Cnt = Convert.ToInt32(node.SelectSingleNode("Cnt5").InnerText);
					info.DailyCouponID6 = Convert.ToInt32(node.SelectSingleNode("DailyCouponID6").InnerText);
					info.DailyCoupon6Cnt = Convert.ToInt32(node.SelectSingleNode("Cnt6").InnerText);
					// MaxStaminaChargeCnt, MaxSpecialStageCnt and MaxPvPBattleCnt fill fields with
					// different names.
					info.MaxStaminaRechargeCnt = Convert.ToInt32(node.SelectSingleNode("MaxStaminaChargeCnt").InnerText);
					info.MaxSpecialStageCommitCnt = Convert.ToInt32(node.SelectSingleNode("MaxSpecialStageCnt").InnerText);
					info.MaxPVPCommitCnt = Convert.ToInt32(node.SelectSingleNode("MaxPvPBattleCnt").InnerText);
					info.MaxArenaResetCnt = Convert.ToInt32(node.SelectSingleNode("MaxArenaResetCnt").InnerText);
					info.MaxDeathMatchResetCnt = Convert.ToInt32(node.SelectSingleNode("MaxDeathMatchResetCnt").InnerText);
					info.DescKey = Convert.ToString(node.SelectSingleNode("DescKey").InnerText);
					m_vipReardInfo.Add(info.VIPlevel, info);
                }				
			}
		}
	}

    void read_revengestress()
    {
        // Loaded on first GetRevengestress access.
        if (m_revengestress.Count == 0)
        {
            byte[] arrData = File.ReadAllBytes(MuhanDefine.Define.dataPath + "/Muhan_BT_RevengeStress.xts");
            if (arrData != null)
            {
                bool isReadingNode = false;
                MuhanDefine.iRevengeStress db = new MuhanDefine.iRevengeStress();

                MemoryStream msData = new MemoryStream(BraveRix.Galnevex_Xts.Decrypt(arrData));
                XmlReader reader = XmlReader.Create(msData);

                while (reader.Read())
                {
                    if (reader.Name.CompareTo("Node") == 0)
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            isReadingNode = true;
                            db = new MuhanDefine.iRevengeStress();
                        }
                        else if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            isReadingNode = false;
                            m_revengestress.Add(db);
                        }
                    }

                    if (isReadingNode && reader.NodeType == XmlNodeType.Element)
                    {
                        switch (reader.Name)
                        {
                            case "CharID": if (reader.Read()) db.CharID = Convert.ToInt32(reader.Value); break;
                            case "DescKey": if (reader.Read()) db.DescKey = Convert.ToString(reader.Value); break;
                        }
                    }
                }
            }
        }
    }


#endregion

	/// <summary>
	/// Returns -1 when the list is empty. nDifficulty must be 0–2 and read_acts must have run.
	/// </summary>
	public int getLastActID(bool isSpecial , int nDifficulty )
	{
		// -1 is below any real act ID, so the first act seen replaces it.
		int nActID = -1;

		if (isSpecial == true)
		{
			foreach (MuhanDefine.iActData db in m_specialAct)
			{
				if( db.ActID > nActID )
					nActID = db.ActID;
			}
		}
		else
		{
			// m_acts[nDifficulty] is null before read_acts, and foreach over null throws.
			foreach (MuhanDefine.iActData db in m_acts[nDifficulty])
			{
				if( db.ActID > nActID )
					nActID = db.ActID;
			}
		}

		return nActID;
	}

	/// <summary>
	/// Returns 10000000 when the list is empty. nDifficulty must be 0–2 and read_acts must have
	/// run.
	/// </summary>
	public int getFirstActID(bool isSpecial , int nDifficulty )
	{
		// The start value is meant to sit above any act ID, so the first act seen replaces it.
		int nActID = 10000000;

		if (isSpecial == true)
		{
			foreach (MuhanDefine.iActData db in m_specialAct)
			{
				if( db.ActID < nActID )
					nActID = db.ActID;
			}
		}
		else
		{
			foreach (MuhanDefine.iActData db in m_acts[nDifficulty])
			{
				if( db.ActID < nActID )
					nActID = db.ActID;
			}
		}

		return nActID;
	}
	
	/// <summary>
	/// Counts only stages in the keyed table, so special acts give 0 here.
	/// </summary>
	public int get_stageCount( int act)
	{
		// Scans every keyed stage, because there is no per-act index.
		int nCount = 0;

		foreach (KeyValuePair < int,MuhanDefine.iStageData > kv in m_stageinfos )
		{
			// Example: with stages 1003/1, 1003/2 and 1004/1 loaded, act 1003 counts 2.
			if (act == kv.Value.ActID)
			{
				++nCount;
			}
		}
		return nCount;
	}
	
	/// <summary>
	/// Linear count over the special stage list.
	/// </summary>
	public int get_specialStageCount(int actID)
	{
		int nCount = 0;

		for (int i = 0; i < m_specialStage.Count; ++i)
		{
			if (m_specialStage[i].ActID == actID)
				nCount++;
		}

		return nCount;
	}

	/// <summary>
	/// Acts 2000–8999 are searched in the special list, others in the keyed table. Returns 10000000
	/// when the act has no stages.
	/// </summary>
	public int getFirstStageID( int act)
	{
		int firstid = 10000000;
		// Example: act 2001 is searched in m_specialStage, while acts 1001 and 9001 are searched
		// in m_stageinfos.
		if (act >= 2000 && act < 9000)
		{
			foreach (MuhanDefine.iStageData db in m_specialStage)
			{
				if(act == db.ActID )
				{
					if(db.StageID < firstid)
						firstid = db.StageID;
				}
			}
		}
		else
		{
		foreach (KeyValuePair < int,MuhanDefine.iStageData > kv in m_stageinfos )
		{
			if (act == kv.Value.ActID)
			{
				if (kv.Value.StageID < firstid)
					firstid = kv.Value.StageID;
			}
		}
		}
		return firstid;
	}
	/// <summary>
	/// Same split as getFirstStageID. Returns -1 when the act has no stages.
	/// </summary>
	public int getLastStageID( int act)
	{
		int lastid = -1;
		if (act >= 2000 && act < 9000)
		{
			foreach (MuhanDefine.iStageData db in m_specialStage)
			{
				if(act == db.ActID )
				{
					if(db.StageID > lastid)
						lastid = db.StageID;
				}
			}
		}
		else
		{
		foreach (KeyValuePair < int,MuhanDefine.iStageData > kv in m_stageinfos )
		{
			if (act == kv.Value.ActID)
			{
				if (kv.Value.StageID > lastid)
					lastid = kv.Value.StageID;
			}
		}
		}
		return lastid;
	}
	
	/// <summary>
	/// Throws before read_acts has created the lists.
	/// </summary>
	public int get_actCount(int nDifficulty = 0)
	{
		// An nDifficulty outside 0–2 throws IndexOutOfRangeException.
		return m_acts[nDifficulty].Count;
	}
	
	/// <summary>
	/// A missing stage gives the type's default value, with no error.
	/// </summary>
	public MuhanDefine.iStageData get_stageinfo( int actID , int stageID)
	{
		// Example: actID 1003 and stageID 5 give 65732613, the key read_stageinfo stored for that
		// stage.
		int key = (actID << 16) | stageID;
		MuhanDefine.iStageData db;

		if (!m_stageinfos.TryGetValue(key, out db))
		{
		}

		// db stays at its default when TryGetValue fails, so callers receive an empty stage.
		return db;
	}
	
	/// <summary>
	/// stg is left unchanged when no match is found.
	/// </summary>
	public bool get_specialStageInfo(int actID, int stageID, ref MuhanDefine.iStageData stg)
	{
		// Linear scan. The first row with a matching act and stage wins.
		for (int i = 0; i < m_specialStage.Count; ++i)
		{
			if (m_specialStage[i].ActID == actID)
			{
				if (m_specialStage[i].StageID == stageID)
				{
					stg = m_specialStage[i];
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Counts positive NPC IDs over all eleven slots, boss included. Acts 2000–8999 are searched in
	/// the special list and the rest in the keyed table. Returns 0 when the stage is not found.
	/// </summary>
	public int get_stageNPCCount( int actID , int stageID)
	{
		int count = 0;
		if (actID >= 2000 && actID < 9000)
		{
			foreach (MuhanDefine.iStageData db in m_specialStage)
			{
				if(actID == db.ActID )
				{
					if(db.StageID == stageID)
					{
						// All eleven slots count, boss slot 10 included. Example: NPC IDs 101, 0,
						// 102 and boss 500 give 3.
						foreach( int npcID in db.NormalNPC)
						{
							if( npcID > 0 )
								++count;
						}
						// Stops at the first matching stage.
						break;
					}
				}
			}
		}
		else
		{
			int key = (actID << 16) | stageID;
			MuhanDefine.iStageData db;
			if ( m_stageinfos.TryGetValue(key, out db))
			{
				foreach( int npcID in db.NormalNPC)
				{
					if( npcID > 0 )
						++count;
				}
			}
		}

		return count;
	}

	/// <summary>
	/// The selected floor is used as a position in file order, not as a FloorID. It must be within
	/// the list, and it counts every positive NPC slot, boss included.
	/// </summary>
	public int get_DeathMatchNPCCount()
	{
		int count = 0;
		// GetDeathMatch loads the table if needed. An index past the end throws
		// ArgumentOutOfRangeException.
		MuhanDefine.iDeathMatch db = Instance.GetDeathMatch[MuhanDefine.StartGameInfo.SelectedMuhanBuildingFloor];
		foreach( int npcID in db.NormalNPC)
		{
			if( npcID > 0 )
				++count;
		}

		return count;
	}
	
	/// <summary>
	/// An unknown act ID falls back to the first act of that difficulty. An empty list throws.
	/// </summary>
	public MuhanDefine.iActData get_actinfo( int actID , int nDifficulty)
	{
		// Element 0 is read first as the fallback value, which is why an empty list throws.
		MuhanDefine.iActData act = m_acts[nDifficulty][0];

		foreach (MuhanDefine.iActData db in m_acts[nDifficulty])
		{
			if (db.ActID == actID)
			{
				act = db;
				break;
			}
		}
		return act;
	}

	/// <summary>
	/// An unknown act ID falls back to the first special act. An empty list throws.
	/// </summary>
	public MuhanDefine.iActData get_specialactinfo(int actID)
	{
		MuhanDefine.iActData act = m_specialAct[0];
		
		foreach (MuhanDefine.iActData db in m_specialAct)
		{
			if (db.ActID == actID)
			{
				act = db;
				break;
			}
		}
		return act;
	}

	/// <summary>
	/// An unknown buff ID falls back to the first buff. An empty table throws.
	/// </summary>
	public MuhanDefine.iBuffInfo find_buff(int idnr)
	{
		// GetBuffs loads the buff table on first use.
		foreach (MuhanDefine.iBuffInfo db in GetBuffs)
		{
			if (idnr == db.BuffID)
				return db;
		}

		// GetBuffs is evaluated again here. With an empty table the indexer throws
		// ArgumentOutOfRangeException.
		return GetBuffs[0];
	}
	
	/// <summary>
	/// An ID of 0 gives a blank equipment. A known ID gives a copy with fresh rune slots. An
	/// unknown ID reaches the dictionary indexer, which throws KeyNotFoundException.
	/// </summary>
	public MuhanDefine.iEquip get_equipment(int euipId)
	{
		// Loads the table before CreateEquipment needs it. CreateEquipment would also load it
		// through GetEquipments.
		if (m_equipments.Count <= 0)
			read_equipments();

		MuhanDefine.iEquip db = new MuhanDefine.iEquip();
		// True for ID 0 and for any ID in the table, so only an unknown ID reaches the indexer
		// below.
		if (Instance.CreateEquipment(euipId, out db))
			return db;

		return m_equipments[euipId];
	}

	/// <summary>
	/// Unknown IDs are zero-padded to at least four digits: 7 gives "0007", while 12345 stays
	/// "12345".
	/// </summary>
	public string GetCharacterStrCharID(int charID)
	{
		iMuhan_BT_Char db;

		// Looks only in the loaded table. Before read_characters has run, every ID takes the
		// padded fallback.
		if ( m_characters.TryGetValue( charID, out db))
		{
			return db.strID;
		}
		else
			return charID.ToString("D4");
	}

	/// <summary>
	/// Grade 0 means BaseGrade. SetSkillSort runs twice: first at the real grade for Skill, then
	/// with Grade temporarily set to 7 to collect m_listFullOpenedSkillID. The real grade is
	/// restored afterwards. Returns false, leaving a blank info, when the ID is unknown.
	/// </summary>
	public bool CreateCharacter(int charID, out MuhanDefine.iCharacterInfo charInfo, int Grade = 0)
	{
		// Assigned first because an out parameter must be set on the false path too.
		charInfo = new MuhanDefine.iCharacterInfo();

		iMuhan_BT_Char db;
		// m_characters is not loaded here, so before read_characters every ID returns false.
		if (m_characters.TryGetValue(charID, out db)) {
			db.Copy(out charInfo);
			charInfo.Lev = 1;
			charInfo.ReinforceLvl = 0;
			charInfo.ReinforcePoint = 0;
			// Example: Grade 0 with BaseGrade 3 gives 3, and Grade 5 gives 5 whatever the base
			// grade.
			charInfo.Grade = Grade == 0 ? db.BaseGrade : Grade;
			charInfo.Skill = GameMain.SetSkillSort(db , charInfo);
			int nOpenType = charInfo.Grade;
			// Grade must be put back after this second call, or the character keeps grade 7.
			charInfo.Grade = 7;
			Dictionary<int,SytaLin.CSkillInfo> dicFullOpenSkillInfo = GameMain.SetSkillSort(db , charInfo);
			charInfo.m_listFullOpenedSkillID = new List<int>();
			foreach( KeyValuePair<int, SytaLin.CSkillInfo > kv in dicFullOpenSkillInfo)
			{
				// Only the skill IDs are kept, in the dictionary's enumeration order.
				charInfo.m_listFullOpenedSkillID.Add(kv.Value.i32SkillID);
			}
			charInfo.Grade = nOpenType;
			return true;
		}
		return false;
	}

	public bool GetMuhan_BT_Char( int charID , out iMuhan_BT_Char db)
	{
		// db is the type's default when the ID is missing. The table is not loaded here.
		if ( m_characters.TryGetValue( charID, out db))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// ID 0 gives a blank equipment with two blank runes and returns true. Other IDs are copied
	/// from the equipment table, which loads on first use. Returns false for an unknown ID.
	/// </summary>
	public bool CreateEquipment(int itemID, out MuhanDefine.iEquip data)
	{
		// data is assigned first, so the false path returns a blank equipment.
		data = new MuhanDefine.iEquip();

		if (itemID == 0)
		{
			// Two rune slots, each holding a new blank rune.
			data.arrRuneInfo = new MuhanDefine.iRuneInfo[2];
			for (int i = 0; i < 2; i++)
				data.arrRuneInfo[i] = new MuhanDefine.iRuneInfo();
			return true;
		}
		else
		{
			MuhanDefine.iEquip db;
			// GetEquipments reads the equipment file when it is still empty, so the first non-zero
			// ID triggers the load.
			if (Instance.GetEquipments.TryGetValue(itemID, out db))
			{
				data.arrRuneInfo = new MuhanDefine.iRuneInfo[2];
				for (int i = 0; i < 2; i++)
					data.arrRuneInfo[i] = new MuhanDefine.iRuneInfo();
				// Copy fills data from the table row after the rune slots exist.
				data.Copy(db);
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Returns the first rune with that ID, or a blank rune when there is none.
	/// </summary>
	public MuhanDefine.iRuneInfo CreateRuneData(int runeId)
	{
		MuhanDefine.iRuneInfo rune = new MuhanDefine.iRuneInfo();

		// The rune list is not loaded here. Before read_runeinfo has run, every ID gives the blank
		// rune.
		for (int i = 0; i < m_runeInfo.Count; i++)
		{
			if (runeId == m_runeInfo[i].RuneID)
			{
				rune = m_runeInfo[i];
				break;
			}
		}
		return rune;
	}
	/// <summary>
	/// rune is left untouched on a miss, so callers keep whatever value they passed in.
	/// </summary>
	public bool GetRuneData(int runeId , ref MuhanDefine.iRuneInfo rune)
	{
		for (int i = 0; i < m_runeInfo.Count; i++)
		{
			if (runeId == m_runeInfo[i].RuneID)
			{
				rune = m_runeInfo[i];
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// The key's AIType is 0 to match read_AI. A combination missing from the table throws
	/// KeyNotFoundException.
	/// </summary>
	public MuhanDefine.AI_ActionInfo get_AIInfo(int iGrand, int TargetActionType, int OwnerActionType)
	{
		// iGrand is the grade part of the key.
		MuhanDefine.AI_ActionTypebyGrade db = new MuhanDefine.AI_ActionTypebyGrade();
		
		db.Grade = iGrand;
		db.TargetActionType = TargetActionType;
		db.OwnerActionType = OwnerActionType;
		db.AIType = 0;
		
		// Before read_AI has run the dictionary is empty, and every lookup throws.
		MuhanDefine.AI_ActionInfo actionInfo = m_AIInfo[db];
		
		return actionInfo;
	}

	/// <summary>
	/// Loads the new PvP table on first use. A missing combination throws KeyNotFoundException.
	/// </summary>
	public MuhanDefine.AI_ActionInfo get_NewPvPAIInfo(int iGrand, int TargetActionType, int OwnerActionType, int AIType)
	{
		// Loading here means this works even when read_allDataJust skipped the table.
		if (m_NewPvPAIInfo.Count == 0)
			read_NewPvPAI();

		MuhanDefine.AI_ActionTypebyGrade db = new MuhanDefine.AI_ActionTypebyGrade();
		
		db.Grade = iGrand;
		db.TargetActionType = TargetActionType;
		db.OwnerActionType = OwnerActionType;
		db.AIType = AIType;

		MuhanDefine.AI_ActionInfo actionInfo = m_NewPvPAIInfo[db];
		
		return actionInfo;
	}

	/// <summary>
	/// Key 0 returns an empty phase without a lookup, after making sure the table is loaded. Any
	/// other missing key throws.
	/// </summary>
	public MuhanDefine.AI_BossPhase get_AIBossPhase(int key)
	{
		// The table loads even for key 0, so the first call always reads the file.
		if (m_AIBossPhase.Count == 0)
			read_AIBossPhase();

		if (key == 0)
			return new MuhanDefine.AI_BossPhase();

		MuhanDefine.AI_BossPhase db = m_AIBossPhase[key];

		return db;
	}

	/// <summary>
	/// A character with no sound row throws KeyNotFoundException.
	/// </summary>
	public MuhanDefine.iCharacterSound get_CharacterSound(int key)
	{
		// Loads the sound table on the first call.
		if (m_CharacterSound.Count == 0)
			read_characterSound();

		MuhanDefine.iCharacterSound db = m_CharacterSound[key];
		
		return db;
	}

	/// <summary>
	/// RemainOpenSec is not set by the reader, so it must be filled before this sort. When both
	/// acts have time left: non-weekly acts with less time come first, then non-weekly before
	/// weekly, then less time first. Otherwise more time comes first, which puts acts still open
	/// ahead of those at zero or below.
	/// </summary>
	public void SortSpecialActByTime()
	{
		// List.Sort is not stable, so acts that compare equal may change order.
		m_specialAct.Sort(
			delegate(MuhanDefine.iActData x, MuhanDefine.iActData y)
			{
				if(x.RemainOpenSec > 0 && y.RemainOpenSec > 0)
				{
					// Example: two non-weekly acts with 50 and 100 seconds left sort as 50, then
					// 100.
					if(x.IsWeeklyOpen == 0 && y.IsWeeklyOpen == 0 && x.RemainOpenSec < y.RemainOpenSec)
						return -1;
					if(x.IsWeeklyOpen == 0 && y.IsWeeklyOpen == 0 && x.RemainOpenSec > y.RemainOpenSec)
						return 1;
					
					if( x.IsWeeklyOpen == 0 && y.IsWeeklyOpen > 0)
						return -1;
					if( y.IsWeeklyOpen == 0 && x.IsWeeklyOpen > 0)
						return 1;

					// Reached when both acts are weekly. The one with less time left comes first.
					if (x.RemainOpenSec < y.RemainOpenSec)
						return -1;
					if (x.RemainOpenSec > y.RemainOpenSec)
						return 1;
				}else{
					// Example: non-weekly acts at 0 and -30 seconds sort as 0, then -30, and an
					// act with 20 seconds left sorts before one at 0.
					if(x.IsWeeklyOpen == 0 && y.IsWeeklyOpen == 0 && x.RemainOpenSec > y.RemainOpenSec)
						return -1;
					if(x.IsWeeklyOpen == 0 && y.IsWeeklyOpen == 0 && x.RemainOpenSec < y.RemainOpenSec)
						return 1;
					
					if( x.IsWeeklyOpen == 0 && y.IsWeeklyOpen > 0)
						return -1;
					if( y.IsWeeklyOpen == 0 && x.IsWeeklyOpen > 0)
						return 1;
					
					if (x.RemainOpenSec > y.RemainOpenSec)
						return -1;
					if (x.RemainOpenSec < y.RemainOpenSec)
						return 1;
				}
				return 0;
			}
		);
	}

	/// <summary>
	/// When both items have time left, the one ending sooner comes first. Otherwise more time comes
	/// first, so open items lead. Ties are broken by Idx ascending.
	/// </summary>
	public void SortMonthlyShopByTime()
	{
		m_ListMonthlyShopItem.Sort(
			delegate(MuhanDefine.iMonthlyShopItem x, MuhanDefine.iMonthlyShopItem y)
			{
				if(x.RemainOpenSec > 0 && y.RemainOpenSec > 0)
				{
					// Example: 300 and 120 seconds left sort as 120, then 300. Equal times fall
					// back to Idx, lower first.
					if (x.RemainOpenSec < y.RemainOpenSec)
						return -1;
					if (x.RemainOpenSec > y.RemainOpenSec)
						return 1;
					if (x.RemainOpenSec == y.RemainOpenSec)
					{
						if( x.Idx < y.Idx)
							return -1;
						if( x.Idx > y.Idx )
							return 1;
					}
				}else{
					// Example: an item with 60 seconds left sorts before one at 0 or below.
					if (x.RemainOpenSec > y.RemainOpenSec)
						return -1;
					if (x.RemainOpenSec < y.RemainOpenSec)
						return 1;
					if (x.RemainOpenSec == y.RemainOpenSec)
					{
						if( x.Idx < y.Idx)
							return -1;
						if( x.Idx > y.Idx )
							return 1;
					}
				}
				return 0;
			}
		);
	}

	/// <summary>
	/// An unknown coupon ID falls back to the first coupon. An empty table throws.
	/// </summary>
	public MuhanDefine.iCoupon GetCoupon(int idx)
	{
		// Loads the coupons on the first call.
		if (m_coupon.Count == 0)
			read_Coupon();

		// index stays 0 when nothing matches, which gives the fallback to the first coupon.
		int index = 0;
		for (int i = 0; i < m_coupon.Count; i++)
		{
			if (m_coupon[i].CouponID == idx)
			{
				index = i;
				break;
			}
		}
		
		return m_coupon[index];
	}
	
	/// <summary>
	/// Reads m_couponGacha and the rune list directly, so both tables must already be loaded.
	/// DataType 1 names one rune ID. DataType 0 names a grade and takes the first rune of that
	/// grade. Results come back with the highest grade first.
	/// </summary>
	public MuhanDefine.iRuneInfo[] GetCouponRuneGachaInfo(int gachaID)
	{
		List<MuhanDefine.iRuneInfo> result = new List<MuhanDefine.iRuneInfo>();
		// Each gacha row with this ID contributes at most one rune.
		for (int i = 0; i < m_couponGacha.Count; i++)
		{
			if (m_couponGacha[i].GachaID == gachaID)
			{
				if (m_couponGacha[i].DataType == 1)
				{
					MuhanDefine.iRuneInfo rn = new MuhanDefine.iRuneInfo();
					// A DataType 1 row whose rune ID is unknown adds nothing.
					if (GetRuneData(m_couponGacha[i].Data, ref rn))
					{
						result.Add(rn);
					}
				}
				else if (m_couponGacha[i].DataType == 0)
				{
					// GetRuneInfo does not load, so before read_runeinfo has run this finds
					// nothing.
					foreach (MuhanDefine.iRuneInfo rn in GetRuneInfo)
					{
						if (rn.Grade == m_couponGacha[i].Data)
						{
							result.Add(rn);
							break;
						}
					}
				}
			}
		}
		// sort data
		result.Sort(delegate(MuhanDefine.iRuneInfo x, MuhanDefine.iRuneInfo y)
		    {
			// Example: runes of grades 2, 5 and 3 come back as 5, 3, 2.
			if (x.Grade < y.Grade) return 1;
			if (x.Grade > y.Grade) return -1;
			return 0;
		});
		
		return result.ToArray();
	}

	/// <summary>
	/// DataType 0 takes the first equipment of the given grade; which one that is depends on
	/// dictionary enumeration order. DataType 1 names one equipment ID. Results come back with the
	/// highest grade first.
	/// </summary>
	public MuhanDefine.iEquip[] GetCouponEquipmentGachaInfo(int gachaID)
	{
		List<MuhanDefine.iCouponGachaInfo> listGachaInfo = new List<MuhanDefine.iCouponGachaInfo>();
		List<MuhanDefine.iEquip> result = new List<MuhanDefine.iEquip>();
		// The gacha table loads here if needed, and the list receives only rows with this gacha
		// ID.
		GetCouponGachaInfoz(gachaID, ref listGachaInfo);
		for (int i = 0; i < listGachaInfo.Count; i++)
		{
			MuhanDefine.iCouponGachaInfo db = listGachaInfo[i];
			if (db.GachaID == gachaID)
			{
				if (db.DataType == 0)
				{
					// GetEquipments loads the equipment table on first use.
					foreach (KeyValuePair < int, MuhanDefine.iEquip > kv in GetEquipments)
					{
						if (kv.Value.EquipGrade == db.Data)
						{
							result.Add(kv.Value);
							break;
						}
					}
				}
				else if (db.DataType == 1)
				{
					MuhanDefine.iEquip dbc = new MuhanDefine.iEquip();
					// Unknown equipment IDs are skipped.
					if (GetEquipments.TryGetValue(db.Data, out dbc))
					{
						result.Add(dbc);
					}
				}
				else if (db.DataType == 2)
				{
				}
			}
		}
		// sort data
		result.Sort(delegate(MuhanDefine.iEquip x, MuhanDefine.iEquip y)
		    {
			if (x.EquipGrade < y.EquipGrade) return 1;
			if (x.EquipGrade > y.EquipGrade) return -1;
			return 0;
		});
		
		return result.ToArray();
	}

	/// <summary>
	/// DataType 1 names one character ID. DataType 0 takes the first character of that base grade
	/// in dictionary enumeration order. Results come back with the highest grade first.
	/// </summary>
	public iMuhan_BT_Char[] GetCouponCharacterGachaInfo(int gachaID)
	{
		List<MuhanDefine.iCouponGachaInfo> listGachaInfo = new List<MuhanDefine.iCouponGachaInfo>();
		GetCouponGachaInfoz(gachaID, ref listGachaInfo);
		List<iMuhan_BT_Char> result = new List<iMuhan_BT_Char>();
		for (int i = 0; i < listGachaInfo.Count; i++)
		{
			MuhanDefine.iCouponGachaInfo db = listGachaInfo[i];
			if (db.GachaID == gachaID)
			{
				if (db.DataType == 1)
				{
					iMuhan_BT_Char dbc;
					// m_characters is not loaded here, so before read_characters has run nothing
					// is added.
					if (m_characters.TryGetValue(db.Data, out dbc))
					{
						result.Add(dbc);
					}
				}
				else if (db.DataType == 0)
				{
					foreach (KeyValuePair < int, iMuhan_BT_Char > kv in m_characters)
					{
						if (kv.Value.BaseGrade == db.Data)
						{
							result.Add(kv.Value);
							break;
						}
					}
				}
			}
		}
		// sort data
		result.Sort(delegate(iMuhan_BT_Char x, iMuhan_BT_Char y)
		    {
			if (x.BaseGrade < y.BaseGrade) return 1;
			if (x.BaseGrade > y.BaseGrade) return -1;
			return 0;
		});
		
		return result.ToArray();
	}

	/// <summary>
	/// An unknown gacha ID falls back to the first entry. An empty table throws.
	/// </summary>
	public MuhanDefine.iCouponGachaInfo GetCouponGachaInfo(int idx)
	{
		// Loads the gacha table on the first call.
		if (m_couponGacha.Count == 0)
			read_CouponGachaInfo();

		int index = 0;
		for (int i = 0; i < m_couponGacha.Count; i++)
		{
			if (m_couponGacha[i].GachaID == idx)
			{
				index = i;
				break;
			}
		}
		
		return m_couponGacha[index];
	}
	/// <summary>
	/// Clears the caller's list, then adds every entry with that gacha ID in file order.
	/// </summary>
	public void GetCouponGachaInfoz(int idx, ref List<MuhanDefine.iCouponGachaInfo> ListGachaInfo)
	{
		if (m_couponGacha.Count == 0)
			read_CouponGachaInfo();

		// The list passed in must not be null. Its old contents are discarded.
		ListGachaInfo.Clear();
		for (int i = 0; i < m_couponGacha.Count; i++)
		{
			if (m_couponGacha[i].GachaID == idx)
			{
				ListGachaInfo.Add( m_couponGacha[i]);
			}
		}
	}
	
	/// <summary>
	/// EquipType 255 matches any type. Results are appended to the caller's list without clearing
	/// it.
	/// </summary>
	public void GetEquipItemInfoz(int EquipType, int nEquipGrade, ref List<MuhanDefine.iEquip> ListEquipItemInfo)
	{
		if (m_equipments.Count <= 0)
			read_equipments();
		
		// Example: EquipType 255 with grade 3 collects every grade-3 equipment. EquipType 2 with
		// grade 3 collects only grade-3 equipment of type 2.
		if (EquipType == 255)
		{
			// Results follow the dictionary's enumeration order.
			foreach (KeyValuePair < int, MuhanDefine.iEquip > kv in m_equipments)
			{
				if( kv.Value.EquipGrade == nEquipGrade )
				{
					ListEquipItemInfo.Add(kv.Value);
				}
			}
		}
		else
		{
			foreach (KeyValuePair < int, MuhanDefine.iEquip > kv in m_equipments)
			{
				if (kv.Value.EquipType == EquipType)
				{
					if( kv.Value.EquipGrade == nEquipGrade )
					{
						ListEquipItemInfo.Add(kv.Value);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Appends characters matching both element and base grade, without clearing the caller's list.
	/// </summary>
	public void GetCharInfoz(int ElementalType, int nCharGrade, ref List<iMuhan_BT_Char> ListCharInfo)
	{
		if (m_characters.Count == 0)
			read_characters();
		
		// Results follow the dictionary's enumeration order.
		foreach (KeyValuePair < int, iMuhan_BT_Char > kv in m_characters)
		{
			if (kv.Value.ElementalType == ElementalType)
			{
				if( kv.Value.BaseGrade == nCharGrade )
				{
					ListCharInfo.Add(kv.Value);	
				}
			}
		}
	}

    /// <summary>
    /// Appends characters of that base grade, without clearing the caller's list.
    /// </summary>
    public void GetCharInfoz(int nCharGrade, ref List<iMuhan_BT_Char> ListCharInfo)
    {
        if (m_characters.Count == 0)
            read_characters();
        
        foreach (KeyValuePair<int, iMuhan_BT_Char> kv in m_characters)
        {
            if (kv.Value.BaseGrade == nCharGrade)
            {
                ListCharInfo.Add(kv.Value);
            }
        }
    }

    public List<MuhanDefine.iRevengeStress> GetRevengestress
    {
        get
        {
            if (m_revengestress.Count == 0)
                read_revengestress();
            return m_revengestress;
        }
    }
	/// <summary>
	/// Lazy: reads the equipment file when the dictionary is empty. The dictionary itself is
	/// returned, so changes made by callers stay in the cache.
	/// </summary>
	public Dictionary<int, MuhanDefine.iEquip> GetEquipments
	{
		get { if (m_equipments.Count == 0) read_equipments(); return m_equipments; }
	}
	/// <summary>
	/// Lazy: reads the skill file when the dictionary is empty.
	/// </summary>
	public Dictionary<int, MuhanDefine.iSkillInfo> GetSkillInfo
    {
        get { if (m_skillInfos.Count == 0) read_skillinfos(); return m_skillInfos; }
    }
	/// <summary>
	/// Filled only by read_stageinfo and never loaded here. The dictionary holds no special stages.
	/// </summary>
	public Dictionary<int, MuhanDefine.iStageData> GetStageData
	{
		get { return m_stageinfos; }
	}
	/// <summary>
	/// Filled only by read_hiringShop.
	/// </summary>
	public List<MuhanDefine.iShopItem> GetHiringShop
	{
		get { return m_hiringShop; }
	}
	/// <summary>
	/// Filled only by read_EquipItemShop.
	/// </summary>
	public List<MuhanDefine.iShopItem> GetEquipShop
	{
		get { return m_equipShop; }
	}
	public List<MuhanDefine.iStageRewardsGroup> GetStageRewardsGroup
	{
		get { if (m_stageRewardsGroup.Count == 0) read_stageRewardGroup(); return m_stageRewardsGroup; }
	}
	public List<MuhanDefine.iStageRewardsPolicy> GetStageRewardPolicy
	{
		get { if (m_stageRewardsPolicy.Count == 0) read_stageRewardPolicy(); return m_stageRewardsPolicy; }
	}
	public List<MuhanDefine.iBuffInfo>  GetBuffs
	{
		get { if (m_buffs.Count == 0) read_buff(); return m_buffs; }
	}
	/// <summary>
	/// Array slots stay null until read_acts runs.
	/// </summary>
	public List<MuhanDefine.iActData>[] GetActs
	{
		get { return m_acts; }
	}
	/// <summary>
	/// Filled only by read_CashShop, with present copies at the end when presents are permitted.
	/// </summary>
	public List<MuhanDefine.iShopItem> GetSpecialShop
	{
		get { return m_specialShop; }
	}
	/// <summary>
	/// Filled only by read_goldShop.
	/// </summary>
	public List<MuhanDefine.iShopItem> GetGoldShop
	{
		get { return m_goldShop; }
	}
	/// <summary>
	/// Filled only by read_staminaShop.
	/// </summary>
	public List<MuhanDefine.iShopItem> GetStaminaShop
	{
		get { return m_staminaShop; }
	}
	/// <summary>
	/// Filled by read_acts. SortSpecialActByTime reorders this same list in place.
	/// </summary>
	public List<MuhanDefine.iActData> GetSpecialAct
	{
		get { return m_specialAct; }
	}
	/// <summary>
	/// Filled by read_stageinfo with the stages whose ActID lies in 2000–2999.
	/// </summary>
	public List<MuhanDefine.iStageData> GetSpecialStage
	{
		get { return m_specialStage; }
	}
	/// <summary>
	/// Empty until read_recommendshop runs.
	/// </summary>
	public List<MuhanDefine.iShopItem> GetRecommendShop
	{
		get { return m_recommendShop; }
	}
	/// <summary>
	/// Filled by read_CashShop with the recommended diamond and special rows.
	/// </summary>
	public List<MuhanDefine.iShopItem> GetRecommendShopBack
	{
		get { return m_recommendBackup; }
	}
	public List<MuhanDefine.iHiringSecurityShop> GetHiringSecurityShop
	{
		get { if ( m_hiringSecurityShop.Count == 0) read_hiringSecurityShop(); return m_hiringSecurityShop; }
	}
	public Dictionary<int, MuhanDefine.iBreakDownStress> GetBreakDownStress
	{
		get { if ( m_breakdownStress.Count == 0) read_breakdownStress(); return m_breakdownStress; }
	}
	public List<MuhanDefine.iUserLevelInfo> GetUserLevelInfo
	{
		get { if (m_userLevelInfo.Count == 0) read_userLevelIpInfo(); return m_userLevelInfo; }
	}
	public List<MuhanDefine.iMission> GetMissionInfo
	{
		get { if (m_missionInfo.Count == 0) read_missionInfo(); return m_missionInfo; }
	}
	/// <summary>
	/// Filled only by read_CashShop and never loaded here.
	/// </summary>
	public List<MuhanDefine.iShopItem> GetCashShop
	{
		get { return m_cashshop; }
	}
	public List<MuhanDefine.iMonthlyShopItem> GetMonthlyShop
	{
		get { if(m_ListMonthlyShopItem.Count == 0) read_MonthlyLimitedCashShop(); return m_ListMonthlyShopItem; }
	}
	/// <summary>
	/// Filled only by read_CashShop.
	/// </summary>
	public List<MuhanDefine.iShopItem> GetHotDeal
	{
		get { return m_hotdeal; }
	}
	/// <summary>
	/// Lazy: reads the death-match file when the list is empty.
	/// </summary>
	public List<MuhanDefine.iDeathMatch> GetDeathMatch
	{
		get { if (m_deathMatch.Count == 0) read_deathmatch(); return m_deathMatch; }
	}

	// 포인트샵
	public List<MuhanDefine.iPointShop> GetRankingArenaPointShop
	{
		get { if (m_rankingAreaShop.Count == 0) read_rankingArenaShop(); return m_rankingAreaShop; }
	}
	public List<MuhanDefine.iPointShop> GetDeathMatchPointShop
	{
		get { if (m_deathMatchShop.Count == 0) read_deathMatchShop(); return m_deathMatchShop; }
	}

	public List<MuhanDefine.iAttendanceRewardInfo> GetAttendanceRewardInfo
	{
		get { if (m_attendanceRewardInfo.Count == 0) read_attendance(); return m_attendanceRewardInfo; }
	}
	public List<MuhanDefine.iCoupon> GetCoupons
	{
		get { if (m_coupon.Count == 0) read_Coupon(); return m_coupon; }
	}
	public List<MuhanDefine.iCouponGachaInfo> GetCouponGacha
	{
		get { if (m_couponGacha.Count == 0) read_CouponGachaInfo(); return m_couponGacha; }
	}
	public List<MuhanDefine.iFixedGachaCoupon> GetFixedGachaCoupon
	{
		get { if (m_fixedGachaCoupon.Count == 0) read_FixedGachaCoupon(); return m_fixedGachaCoupon; }
	}
	/// <summary>
	/// Filled by read_AiHit during read_allData and never loaded here.
	/// </summary>
	public Dictionary<int, MuhanDefine.AI_HitTypebyGrade> GetAiHitInfos
	{
		get { return m_aiHitInfos; }
	}
	public List<MuhanDefine.iInfinityPvEBattleRound> GetInfinityPvEBattleRound
	{
		get { if (m_infinityPvEBattleRound.Count == 0) read_infinityPVEBattle(); return m_infinityPvEBattleRound; }
	}
	public List<MuhanDefine.iLegendCharacterRecipe> GetLegendCharRecipe
	{
		get { if (m_legendCharacterRecipe.Count == 0) read_legend_char_recipe(); return m_legendCharacterRecipe; }
	}
	/// <summary>
	/// Filled by read_runeinfo during read_allData and never loaded here.
	/// </summary>
	public List<MuhanDefine.iRuneInfo> GetRuneInfo
	{
		get { return m_runeInfo; }
	}
	/// <summary>
	/// Filled only by read_makeitemRecipe and never loaded here.
	/// </summary>
	public List<MuhanDefine.iMakeItemRecipe> GetMakeItemRecipe
	{
		get { return m_makeItemRecipe; }
	}
	/// <summary>
	/// Filled by read_characters during read_allData, or by GetCharInfoz.
	/// </summary>
	public Dictionary<int, iMuhan_BT_Char> GetMuhanCharacters
	{
		get { return m_characters; }
	}
	public Dictionary<int, MuhanDefine.iAwakenCharRecipe> GetAwakenCharRecipe
	{
		get { if (m_awakenCharRecipe.Count == 0) read_AwakenCharRecipe(); return m_awakenCharRecipe; }
	}
	public Dictionary<int, MuhanDefine.iSkillStoneItem> GetSkillStoneItem
	{
		get { if (m_skillStoneItem.Count == 0) read_SkillStoneItem(); return m_skillStoneItem; }
	}
	public List<MuhanDefine.iDailyRewardArena> GetDailyRewardArena
	{
		get { if (m_dailyRewardArena.Count == 0) read_dailyRewardArena(); return m_dailyRewardArena; }
	}
	public Dictionary<int, MuhanDefine.iVIPRewardInfo> GetVIPRewardInfo
	{
		get { if (m_vipReardInfo.Count == 0) ReadVIPRewardInfo(); return m_vipReardInfo; }
	}
}
