/*
 * Provides one client-side method per server command that turns a typed request object into a
 * JSON-ready dictionary and passes it, together with the command name, to the inherited
 * _AddReqeust. The command strings are the same ones the notify handler switches on, so a request
 * sent as "MatchingPvPBattle" is answered through the "MatchingPvPBattle" case there. Nothing is
 * returned to the caller, and any reply reaches the client only through the notify handler's
 * callbacks.
 */
using System.Collections.Generic;
using GarmeLia.Common;
using GarmeLia.Client;

namespace SytaLin
{
    /// <summary>
    /// The methods keep no state of their own. Everything after serialization is delegated to the
    /// base class through _AddReqeust.
    /// </summary>
    public class MuhanCommunityServer_RequestHandler : BaseRequestHandler
    {
        /// <summary>
        /// Every method follows the same three steps: create a new dictionary, let the
        /// type-specific JsonConvert serializer fill it through ref, then hand it to _AddReqeust
        /// under a command name that equals the method name.
        /// </summary>
        public void DeletePvPBattleDefenceRecord(CDeletePvPBattleDefenceRecordRequest reqeust)
{
    // A new dictionary is created on every call, so requests issued one after another never share
    // or overwrite each other's payload.
    Dictionary<string, object> json_reqeust = new Dictionary<string, object>();
    JsonConvert.Serialize_CDeletePvPBattleDefenceRecordRequest(reqeust, ref json_reqeust);
    _AddReqeust("DeletePvPBattleDefenceRecord", json_reqeust);
}
public void DeleteRankingArenaHistory(CDeleteRankingArenaHistoryRequest reqeust)
{
    Dictionary<string, object> json_reqeust = new Dictionary<string, object>();
    JsonConvert.Serialize_CDeleteRankingArenaHistoryRequest(reqeust, ref json_reqeust);
    _AddReqeust("DeleteRankingArenaHistory", json_reqeust);
}
public void EndGameForPvPBattle(CEndGameForPvPBattleRequest reqeust)
{
    Dictionary<string, object> json_reqeust = new Dictionary<string, object>();
    JsonConvert.Serialize_CEndGameForPvPBattleRequest(reqeust, ref json_reqeust);
    _AddReqeust("EndGameForPvPBattle", json_reqeust);
}
public void EndGameForRankingArena(CEndGameForRankingArenaRequest reqeust)
{
    Dictionary<string, object> json_reqeust = new Dictionary<string, object>();
    JsonConvert.Serialize_CEndGameForRankingArenaRequest(reqeust, ref json_reqeust);
    _AddReqeust("EndGameForRankingArena", json_reqeust);
}
/// <summary>
/// Commands that take a NoneRequest all reuse Serialize_NoneRequest. Only the command string passed
/// to _AddReqeust tells them apart, so that string is what selects the server action.
/// </summary>
public void LoadPvPBattleInfo(NoneRequest reqeust)
{
    Dictionary<string, object> json_reqeust = new Dictionary<string, object>();
    JsonConvert.Serialize_NoneRequest(reqeust, ref json_reqeust);
    _AddReqeust("LoadPvPBattleInfo", json_reqeust);
}
public void LoadRankingArenaInfo(NoneRequest reqeust)
{
    Dictionary<string, object> json_reqeust = new Dictionary<string, object>();
    JsonConvert.Serialize_NoneRequest(reqeust, ref json_reqeust);
    _AddReqeust("LoadRankingArenaInfo", json_reqeust);
}
/// <summary>
/// Login sends a CLoginForCommunityRequest, but its reply is handled as a NoneNotify by the notify
/// handler's Login case.
/// </summary>
public void Login(CLoginForCommunityRequest reqeust)
{
    Dictionary<string, object> json_reqeust = new Dictionary<string, object>();
    JsonConvert.Serialize_CLoginForCommunityRequest(reqeust, ref json_reqeust);
    _AddReqeust("Login", json_reqeust);
}
public void MatchingPvPBattle(CMatchingPvPBattleRequest reqeust)
{
    Dictionary<string, object> json_reqeust = new Dictionary<string, object>();
    JsonConvert.Serialize_CMatchingPvPBattleRequest(reqeust, ref json_reqeust);
    _AddReqeust("MatchingPvPBattle", json_reqeust);
}
/// <summary>
/// MatchingRankingArena sends a NoneRequest, while MatchingPvPBattle sends a
/// CMatchingPvPBattleRequest.
/// </summary>
public void MatchingRankingArena(NoneRequest reqeust)
{
    Dictionary<string, object> json_reqeust = new Dictionary<string, object>();
    JsonConvert.Serialize_NoneRequest(reqeust, ref json_reqeust);
    _AddReqeust("MatchingRankingArena", json_reqeust);
}
public void RemoveRankingArenaCoolTime(NoneRequest reqeust)
{
    Dictionary<string, object> json_reqeust = new Dictionary<string, object>();
    JsonConvert.Serialize_NoneRequest(reqeust, ref json_reqeust);
    _AddReqeust("RemoveRankingArenaCoolTime", json_reqeust);
}
public void ResetRankingArenaPlayCnt(NoneRequest reqeust)
{
    Dictionary<string, object> json_reqeust = new Dictionary<string, object>();
    JsonConvert.Serialize_NoneRequest(reqeust, ref json_reqeust);
    _AddReqeust("ResetRankingArenaPlayCnt", json_reqeust);
}
public void RewardPvPBattleDefence(CRewardPvPBattleDefenceRequest reqeust)
{
    Dictionary<string, object> json_reqeust = new Dictionary<string, object>();
    JsonConvert.Serialize_CRewardPvPBattleDefenceRequest(reqeust, ref json_reqeust);
    _AddReqeust("RewardPvPBattleDefence", json_reqeust);
}
public void StartGameForPvPBattle(NoneRequest reqeust)
{
    Dictionary<string, object> json_reqeust = new Dictionary<string, object>();
    JsonConvert.Serialize_NoneRequest(reqeust, ref json_reqeust);
    _AddReqeust("StartGameForPvPBattle", json_reqeust);
}
public void StartGameForRankingArena(CStartGameForRankingArenaRequest reqeust)
{
    Dictionary<string, object> json_reqeust = new Dictionary<string, object>();
    JsonConvert.Serialize_CStartGameForRankingArenaRequest(reqeust, ref json_reqeust);
    _AddReqeust("StartGameForRankingArena", json_reqeust);
}
public void UpdateRankingArenaDefenceTeamInfo(CUpdateRankingArenaDefenceTeamInfoRequest reqeust)
{
    Dictionary<string, object> json_reqeust = new Dictionary<string, object>();
    JsonConvert.Serialize_CUpdateRankingArenaDefenceTeamInfoRequest(reqeust, ref json_reqeust);
    _AddReqeust("UpdateRankingArenaDefenceTeamInfo", json_reqeust);
}
public void ViewPvPBattleDefenceRecord(NoneRequest reqeust)
{
    Dictionary<string, object> json_reqeust = new Dictionary<string, object>();
    JsonConvert.Serialize_NoneRequest(reqeust, ref json_reqeust);
    _AddReqeust("ViewPvPBattleDefenceRecord", json_reqeust);
}
public void ViewRankingArenaHistoryInfo(NoneRequest reqeust)
{
    Dictionary<string, object> json_reqeust = new Dictionary<string, object>();
    JsonConvert.Serialize_NoneRequest(reqeust, ref json_reqeust);
    _AddReqeust("ViewRankingArenaHistoryInfo", json_reqeust);
}
/// <summary>
/// As with every other method, the command name is passed as a literal. Renaming the method alone
/// does not change what is sent.
/// </summary>
public void ViewRankingArenaTopRankInfo(NoneRequest reqeust)
{
    Dictionary<string, object> json_reqeust = new Dictionary<string, object>();
    JsonConvert.Serialize_NoneRequest(reqeust, ref json_reqeust);
    _AddReqeust("ViewRankingArenaTopRankInfo", json_reqeust);
}
    }
}
