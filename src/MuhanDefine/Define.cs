/*
 * Shared definitions with no behavior of their own. They cover comparison modes and parameter
 * types for event conditions, emit modes and parameter kinds for Mecanim events, and plain structs
 * for animator event context, selected inventory items and web-page requests. They also name the
 * inventory popup kinds and tracking kinds.
 */
using UnityEngine;

public enum EventConditionModes
{
	Equal					= 0,
	NotEqual				= 1,
	GreaterThan				= 2,
	LessThan				= 3,
	GreaterEqualThan		= 4,
	LessEqualThan			= 5,
}

public enum EventConditionParamTypes
{
	Int						= 0,
	Float					= 1,
	Boolean					= 2,
}

public enum MecanimEventEmitTypes
{
	Default					= 0,
	Upwards					= 1,
	Broadcast				= 2,
}

public enum MecanimEventParamTypes
{
	None					= 0,
	Int32					= 1,
	Float					= 2,
	String					= 3,
	Boolean					= 4
}

public struct EventContext
{
	public int controllerId;
	public int layer;
	public int stateHash;
	public int tagHash;
	public MecanimEvent current;
}


public struct stSelectedItem
{
	public GameObject _Obj;
	public iInvenItem _iInvenItem;
}

public struct iInvenItem
{
	public bool bIsEquipItem;
	public MuhanDefine.iEquip _iEquip;
	public MuhanDefine.iRuneInfo _iGem;
}

/// <summary>
/// Its fields match, in type and order, the url, force flag and daily type that
/// WebViewObject.StartActivity takes.
/// </summary>
public struct sWebData
{
	public string strURL;
	public bool isForce;
	public int dailyType;
}

public enum InventoryPopupType
{
	None,
	ItemMain,					//1,
	ItemStrenthen,				//2,	강화
	ItemDevide,					//3,	분해
	ItemCombine,				//4,	합성
	AddGem,						//5,	룬 장착
	CombineGem,					//6,	잭혼 합성
	GemInfo,					//7,	잭혼 정보
	AwakeMaterial,				//8,	각성 재료
	ResetList,					//9,
}

public enum GoogleTrackType
{
	GALevel,
	GAEvent,
	GAPurchaseItem,
	GATiming,
}
