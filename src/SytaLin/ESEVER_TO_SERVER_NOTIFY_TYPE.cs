/*
 * Server-to-server notify kinds numbered 0 to 3 by position.
 */
namespace SytaLin
{
	public enum ESEVER_TO_SERVER_NOTIFY_TYPE: int
	{
		eServerToServerNotifyType_UpdatePvPBattleTeamInfo = 0,
		eServerToServerNotifyType_UpdateRankingArenaTeamInfo,
		eServerToServerNotifyType_UpdatePlayerLvl,
		eServerToServerNotifyType_UnRegistration
	}
}
