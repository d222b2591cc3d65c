using GarmeLia.Common; using Newtonsoft.Json;
namespace SytaLin {

public enum EQUIESCENCE_TYPE
{
	None = 0,
	Days5To6 = 1,
	Days7To9 = 2,
	Days10To13 = 3,
	Days14To29 = 4,
	Days30Over = 5
};

public enum ESALE_TYPE
{
	None = 0,
	UnLimitedPeriod = 1
};


public enum EBOAST_TYPE
{
	None = 0,
	PlayerLvlUp = 1, // 플레이어 레벨업
	ActClear = 2, // 액트 클리어
	PvPBattleWin = 3, // PVP전투 승리
	MissionComplete = 4, // 미션 완료 
	RankingArenaWin = 5 // "랭킹 아레나 전투 승리
}


public enum EFREE_GACHA_TYPE
{
	HiringShop = 1,
	EquipItemShop = 2,
	/// <summary>
	/// Num counts the entries and is not itself a shop type.
	/// </summary>
	Num = 3
}

}
