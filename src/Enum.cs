using UnityEngine;

/// <summary>
/// The five element tabs come first, so eType_All is 5.
/// </summary>
public enum ECharacterDicTab
{
	eType_Fire,
	eType_Water,
	eType_Tree,
	eType_Light,
	eType_Darkness,
	eType_All,
}
//------------------------------------------------------
public enum DirectingType
{
	None =-1,
	Normal,
	Zaco_Warning,
	Zaco_None,
	Final,
	Boss,
}
//------------------------------------------------------
public enum DropItemType
{
	Type_Character,
	Type_EquipItem,
	Type_SkillStone,
	Type_AwakeMaterial,
}
//------------------------------------------------------
public enum ESKILL_NORMAL_LEVEL_UP_TYPE
{
	None,					//없음
	IncAttribute,			//Base 속성 효과 증가
	IncKeepTime,			//Keep Time 증가
	DecCoolTime,			//Cool Time 소요 시간 감소
	IncAttributeProb,		//속성 발생 확률 up
	IgnoreGuard,			//가드 무시시키기

}
//------------------------------------------------------
public enum ESKILL_LAST_LEVEL_UP_TYPE
{
	None,					//없음
	IncAttribute,			//Base 속성 효과 증가
	IncKeepTime,			//Keep Time 증가
	DecCoolTime,			//Cool Time 소요 시간 감소
	IncAttributeProb,		//속성 발생 확률 up
	IgnoreGuard,			//가드 무시시키기
}
//------------------------------------------------------
public enum ESKILL_TARGET
{
	None = -1,
	/// <summary>
	/// Self starts at 1, so default(ESKILL_TARGET), which is 0, matches no member.
	/// </summary>
	Self = 1,
	Enemy,
	OurTeam,
	EnemyTeam,
}
//------------------------------------------------------
internal enum EserverState
{
	eRecommended,
	eGood,
	eBusy,
}
//------------------------------------------------------
internal enum ESortingMethod
{
	eAscending, eDescending
}
//------------------------------------------------------
public enum InGameState
{
	None = -1,
	Ready,
	Play,
	Pause,
	Result,
	KO,
	Skill,
	KO_FEVER,
	Change_Character,
}
//------------------------------------------------------
public enum INGAMEAUDIO_TYPE
{
	BGM,
	EFFECT,
	OUTGAME,
}
//------------------------------------------------------
public enum InGameUser
{
	None = -1,
	Player,
	NPC,
}
//------------------------------------------------------
public enum PlayerActionType
{
	None = -1,
	Idle,
	Attack,
	Fever_Attack,
	Damage,
	Defense,
	Unbeatable,
	/// <summary>
	/// With None at -1, Total equals the number of real actions, here 6.
	/// </summary>
	Total,
}
//------------------------------------------------------
// 적 캐릭터의 액션 타입
public enum EnemyActionType
{
	None = -1,
	
	Idle,				// 기본 상태
	Attack_1_3,			// 6377::예약 공격1 + 예약 공격2 + 예약 공격3 조합
	Attack_4_6,			// 6378::예약 공격4 + 예약 공격5 + 예약 공격6 조합
	Attack_7_00,		// 6379::예약 공격7-1 + 뮤턴트 공격7-2 조합
	Fever_Attack,		// 6380::피버 공격
	Damage,				// 피격 시 공격별로 부서신선 맞지 않음
	Defense,			// 6381::뮤턴트 방어
	Stun,				// 6382::뮤턴트 스턴
	Unbeatable,			// 6383::뮤턴트 무적
	Down,				// 6145::뮤턴트 다운
	
	/// <summary>
	/// Total is 10, the count of members from Idle to Down.
	/// </summary>
	Total,
}
//------------------------------------------------------
public enum AiActionType
{
	None = -1,
	
	Idle,
	Attack,
	Defense,
	Skill,
	
	/// <summary>
	/// Total is 4, one past Skill.
	/// </summary>
	Total,
}
//------------------------------------------------------
public enum PatternProbobabilityType
{
	None = -1,
	
	Idle,
	Defense,
	Attack_1,
	Attack_2,
	Attack_3,
	Attack_4,
	Attack_5,
	Attack_6,
	Attack_7,
	Attack_8,
	Attack_9,
	Attack_10,
	Skill,
	
	/// <summary>
	/// Total is 13. Attack_1 through Attack_10 take values 2 to 11.
	/// </summary>
	Total,
}
//------------------------------------------------------
// 사볼 언덕 on-off 일 때 랭킹 버튼/PVP 버튼 제어에 필요함
internal enum eScreenModeType
{
	eTypeRankNewPVP,			// 랭킹 타입 항상 보임
	eTypeRankNewBuilding,		// 건물 타입 항상 보임
}
//------------------------------------------------------
public enum MSG_Type
{
	NONE = -1,

	/// <summary>
	/// Values are explicit and contiguous from 0 to 18. A new message needs the next free number.
	/// </summary>
	READY_GO = 0,
	KO = 1,
	FINISH = 2,
	NOTICE_BOSS = 3,
	NOTICE_ROUND = 4,
	NOTICE_ROUND_PVPBATTLE = 5,
	NOTICE_ROUND_NEW_PVPBATTLE = 6,
	NOTICE_ROUND_INFINITY_PVPBATTLE = 7,
	APPEARANCE_SPEECH = 8,
	SKILL_SPEECH = 9,
	FEVERMODE = 10,
	CRITICALHIT = 11,
	SKILL_ATTR = 12,
	DAMAGE = 13,
	COUNTER_ATTACK = 14,

	NEXT_ROUND_GO = 15,	

	HP_WARNING =16,
	
	MAX_TRANSCENDREIN_FORCE_RAGE = 17,
	
	SKILL_ATTRIBUTETYPE_MISS = 18
}
//------------------------------------------------------
public enum FeverGuage
{
	None = -1,
	/// <summary>
	/// Fever50 is 0 because None takes -1.
	/// </summary>
	Fever50,
	Fever75,
	Fever100,
}
//------------------------------------------------------
internal enum eTutorType
{
	eNone,
	eLevelUp,
	ePowerUp,
	ePromotion,
	eSkillLevelUp,
	eShopGear,
	eEnchantGear,
	eShopHire,
}
//------------------------------------------------------
public enum eCharacterMaxedOutResult
{
	eTypeNone,
	eTypeMaxLevel,				//최대 레벨
	eTypeMaxPower,				//최대 전투력
	eTypeAwakened,				//각성 완료
}
//------------------------------------------------------
public enum EOBJECT_MATERIAL
{
	GLASS,					//각종 유리 사물
	METAL,					//연속 철제 장식, 철망 등
	STONE,					//돌, 콘크리각, 벽돌
	CAR,					//차종류
}
//------------------------------------------------------
public enum EObjectSkillEffect
{
	None,
	Coffee,
	Noodle,
	Salt,
	Sonic,
	Kiwon,
	Padong,
}
//------------------------------------------------------
internal enum EKeyboardMode
{
	eTypeChatting,
	eTypeChannel
}
////------------------------------------------------------
internal enum EMailContentType
{
	eType_Character,
	eType_Equip,
	eType_Cash,
	eType_Gold,
	eType_Stamina,
	eType_SocialPoint,
	eType_Other
}
