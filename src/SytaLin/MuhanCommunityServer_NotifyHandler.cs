/*
 * Turns a server message, given as a command name and a parsed JSON dictionary, into a typed
 * notify object and hands it to whichever callback the client has attached for that command.
 * Response is the single entry point. Each recognised command builds a fresh notify, fills it
 * through the matching JsonConvert deserializer, and then invokes the public delegate field of the
 * same name. The boolean result tells the caller whether a callback actually ran, so an unknown
 * command and a known command with no subscriber both come back as false.
 */
using System.Collections.Generic;
using GarmeLia.Common;
using GarmeLia.Client;

namespace SytaLin
{
    public class MuhanCommunityServer_NotifyHandler : BaseNotifyHandler
    {
        /// <summary>
        /// Each command has a delegate type and a field of that type, and both are named after the
        /// command string that Response switches on. When adding a command, keep the case label,
        /// the notify type, the deserializer and the field name in step with one another.
        /// </summary>
        public delegate void EventHandler_DeletePvPBattleDefenceRecord(CDeletePvPBattleDefenceRecordNotify notify);
/// <summary>
/// These are plain public delegate fields, not events. Assigning with = replaces every earlier
/// subscriber, += chains another multicast target, and a null field means nothing is listening. Any
/// outside code can also invoke or clear them.
/// </summary>
public EventHandler_DeletePvPBattleDefenceRecord OnDeletePvPBattleDefenceRecord;
public delegate void EventHandler_DeleteRankingArenaHistory(CDeleteRankingArenaHistoryNotify notify);
public EventHandler_DeleteRankingArenaHistory OnDeleteRankingArenaHistory;
public delegate void EventHandler_EndGameForPvPBattle(CEndGameForPvPBattleNotify notify);
public EventHandler_EndGameForPvPBattle OnEndGameForPvPBattle;
public delegate void EventHandler_EndGameForRankingArena(CEndGameForRankingArenaNotify notify);
public EventHandler_EndGameForRankingArena OnEndGameForRankingArena;
public delegate void EventHandler_LoadPvPBattleInfo(CLoadPvPBattleInfoNotify notify);
public EventHandler_LoadPvPBattleInfo OnLoadPvPBattleInfo;
public delegate void EventHandler_LoadRankingArenaInfo(CLoadRankingArenaInfoNotify notify);
public EventHandler_LoadRankingArenaInfo OnLoadRankingArenaInfo;
/// <summary>
/// Login is the only command here whose callback receives a NoneNotify rather than a
/// command-specific notify type.
/// </summary>
public delegate void EventHandler_Login(NoneNotify notify);
public EventHandler_Login OnLogin;
public delegate void EventHandler_MatchingPvPBattle(CMatchingPvPBattleNotify notify);
public EventHandler_MatchingPvPBattle OnMatchingPvPBattle;
public delegate void EventHandler_MatchingRankingArena(CMatchingRankingArenaNotify notify);
public EventHandler_MatchingRankingArena OnMatchingRankingArena;
public delegate void EventHandler_RemoveRankingArenaCoolTime(CRemoveRankingArenaCoolTimeNotify notify);
public EventHandler_RemoveRankingArenaCoolTime OnRemoveRankingArenaCoolTime;
public delegate void EventHandler_ResetRankingArenaPlayCnt(CResetRankingArenaPlayCntNotify notify);
public EventHandler_ResetRankingArenaPlayCnt OnResetRankingArenaPlayCnt;
public delegate void EventHandler_RewardPvPBattleDefence(CRewardPvPBattleDefenceNotify notify);
public EventHandler_RewardPvPBattleDefence OnRewardPvPBattleDefence;
public delegate void EventHandler_StartGameForPvPBattle(CStartGameForPvPBattleNotify notify);
public EventHandler_StartGameForPvPBattle OnStartGameForPvPBattle;
public delegate void EventHandler_StartGameForRankingArena(CStartGameForRankingArenaNotify notify);
public EventHandler_StartGameForRankingArena OnStartGameForRankingArena;
public delegate void EventHandler_UpdateRankingArenaDefenceTeamInfo(CUpdateRankingArenaDefenceTeamInfoNotify notify);
public EventHandler_UpdateRankingArenaDefenceTeamInfo OnUpdateRankingArenaDefenceTeamInfo;
public delegate void EventHandler_ViewPvPBattleDefenceRecord(CViewPvPBattleDefenceRecordNotify notify);
public EventHandler_ViewPvPBattleDefenceRecord OnViewPvPBattleDefenceRecord;
public delegate void EventHandler_ViewRankingArenaHistoryInfo(CViewRankingArenaHistoryInfoNotify notify);
public EventHandler_ViewRankingArenaHistoryInfo OnViewRankingArenaHistoryInfo;
public delegate void EventHandler_ViewRankingArenaTopRankInfo(CViewRankingArenaTopRankInfoNotify notify);
public EventHandler_ViewRankingArenaTopRankInfo OnViewRankingArenaTopRankInfo;

        /// <summary>
        /// Because it is static, one dictionary is shared by every instance of this class and lives
        /// for the whole process.
        /// </summary>
        static Dictionary<string,int> ado = new Dictionary<string, int>();
/// <summary>
/// Returns true only when command matches a case and that case's delegate is non-null and returns
/// normally. For example, "Login" with OnLogin assigned returns true, "Login" with OnLogin null
/// returns false, and "Foo" falls to default and returns false. The json dictionary is only read
/// through the deserializers.
/// </summary>
public override bool Response(string command, Dictionary<string, object> json)
{
// Each case body is wrapped in braces so that it can declare its own local named notify. The
// deserializer runs before the null check, so the JSON is parsed, and any error it throws escapes,
// even when no one is subscribed.
switch(command){case "DeletePvPBattleDefenceRecord":{CDeletePvPBattleDefenceRecordNotify notify = new CDeletePvPBattleDefenceRecordNotify();JsonConvert.Deserialize_CDeletePvPBattleDefenceRecordNotify(ref notify, json );if (OnDeletePvPBattleDefenceRecord != null){OnDeletePvPBattleDefenceRecord(notify);}else{return false;}}break;
case "DeleteRankingArenaHistory":{CDeleteRankingArenaHistoryNotify notify = new CDeleteRankingArenaHistoryNotify();JsonConvert.Deserialize_CDeleteRankingArenaHistoryNotify(ref notify, json );if (OnDeleteRankingArenaHistory != null){OnDeleteRankingArenaHistory(notify);}else{return false;}}break;
case "EndGameForPvPBattle":{CEndGameForPvPBattleNotify notify = new CEndGameForPvPBattleNotify();JsonConvert.Deserialize_CEndGameForPvPBattleNotify(ref notify, json );if (OnEndGameForPvPBattle != null){OnEndGameForPvPBattle(notify);}else{return false;}}break;
case "EndGameForRankingArena":{CEndGameForRankingArenaNotify notify = new CEndGameForRankingArenaNotify();JsonConvert.Deserialize_CEndGameForRankingArenaNotify(ref notify, json );if (OnEndGameForRankingArena != null){OnEndGameForRankingArena(notify);}else{return false;}}break;
case "LoadPvPBattleInfo":{CLoadPvPBattleInfoNotify notify = new CLoadPvPBattleInfoNotify();JsonConvert.Deserialize_CLoadPvPBattleInfoNotify(ref notify, json );if (OnLoadPvPBattleInfo != null){OnLoadPvPBattleInfo(notify);}else{return false;}}break;
case "LoadRankingArenaInfo":{CLoadRankingArenaInfoNotify notify = new CLoadRankingArenaInfoNotify();JsonConvert.Deserialize_CLoadRankingArenaInfoNotify(ref notify, json );if (OnLoadRankingArenaInfo != null){OnLoadRankingArenaInfo(notify);}else{return false;}}break;
// The Login reply is deserialized into a NoneNotify, even though the outgoing Login request
// carries a CLoginForCommunityRequest.
case "Login":{NoneNotify notify = new NoneNotify();JsonConvert.Deserialize_NoneNotify(ref notify, json );if (OnLogin != null){OnLogin(notify);}else{return false;}}break;
case "MatchingPvPBattle":{CMatchingPvPBattleNotify notify = new CMatchingPvPBattleNotify();JsonConvert.Deserialize_CMatchingPvPBattleNotify(ref notify, json );if (OnMatchingPvPBattle != null){OnMatchingPvPBattle(notify);}else{return false;}}break;
case "MatchingRankingArena":{CMatchingRankingArenaNotify notify = new CMatchingRankingArenaNotify();JsonConvert.Deserialize_CMatchingRankingArenaNotify(ref notify, json );if (OnMatchingRankingArena != null){OnMatchingRankingArena(notify);}else{return false;}}break;
case "RemoveRankingArenaCoolTime":{CRemoveRankingArenaCoolTimeNotify notify = new CRemoveRankingArenaCoolTimeNotify();JsonConvert.Deserialize_CRemoveRankingArenaCoolTimeNotify(ref notify, json );if (OnRemoveRankingArenaCoolTime != null){OnRemoveRankingArenaCoolTime(notify);}else{return false;}}break;
case "ResetRankingArenaPlayCnt":{CResetRankingArenaPlayCntNotify notify = new CResetRankingArenaPlayCntNotify();JsonConvert.Deserialize_CResetRankingArenaPlayCntNotify(ref notify, json );if (OnResetRankingArenaPlayCnt != null){OnResetRankingArenaPlayCnt(notify);}else{return false;}}break;
// On a match, break leaves the switch and reaches the trailing return true. The only false paths
// are the else branch inside a case and the default label.
case "RewardPvPBattleDefence":{CRewardPvPBattleDefenceNotify notify = new CRewardPvPBattleDefenceNotify();JsonConvert.Deserialize_CRewardPvPBattleDefenceNotify(ref notify, json );if (OnRewardPvPBattleDefence != null){OnRewardPvPBattleDefence(notify);}else{return false;}}break;
case "StartGameForPvPBattle":{CStartGameForPvPBattleNotify notify = new CStartGameForPvPBattleNotify();JsonConvert.Deserialize_CStartGameForPvPBattleNotify(ref notify, json );if (OnStartGameForPvPBattle != null){OnStartGameForPvPBattle(notify);}else{return false;}}break;
case "StartGameForRankingArena":{CStartGameForRankingArenaNotify notify = new CStartGameForRankingArenaNotify();JsonConvert.Deserialize_CStartGameForRankingArenaNotify(ref notify, json );if (OnStartGameForRankingArena != null){OnStartGameForRankingArena(notify);}else{return false;}}break;
case "UpdateRankingArenaDefenceTeamInfo":{CUpdateRankingArenaDefenceTeamInfoNotify notify = new CUpdateRankingArenaDefenceTeamInfoNotify();JsonConvert.Deserialize_CUpdateRankingArenaDefenceTeamInfoNotify(ref notify, json );if (OnUpdateRankingArenaDefenceTeamInfo != null){OnUpdateRankingArenaDefenceTeamInfo(notify);}else{return false;}}break;
case "ViewPvPBattleDefenceRecord":{CViewPvPBattleDefenceRecordNotify notify = new CViewPvPBattleDefenceRecordNotify();JsonConvert.Deserialize_CViewPvPBattleDefenceRecordNotify(ref notify, json );if (OnViewPvPBattleDefenceRecord != null){OnViewPvPBattleDefenceRecord(notify);}else{return false;}}break;
case "ViewRankingArenaHistoryInfo":{CViewRankingArenaHistoryInfoNotify notify = new CViewRankingArenaHistoryInfoNotify();JsonConvert.Deserialize_CViewRankingArenaHistoryInfoNotify(ref notify, json );if (OnViewRankingArenaHistoryInfo != null){OnViewRankingArenaHistoryInfo(notify);}else{return false;}}break;
// If a subscriber throws, the exception propagates out of Response, so no boolean is returned.
// Later targets in a multicast chain are also skipped.
case "ViewRankingArenaTopRankInfo":{CViewRankingArenaTopRankInfoNotify notify = new CViewRankingArenaTopRankInfoNotify();JsonConvert.Deserialize_CViewRankingArenaTopRankInfoNotify(ref notify, json );if (OnViewRankingArenaTopRankInfo != null){OnViewRankingArenaTopRankInfo(notify);}else{return false;}}break;
// An unrecognised command, including a case-mismatched spelling, is reported as unhandled, because
// C# string switches compare exactly and are case-sensitive.
default:return false;
}return true;
}
    }
}
