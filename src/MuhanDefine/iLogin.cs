/*
 * Holds the signed-in player's client-side state in one lazily created shared instance: profile,
 * currencies, daily and battle counters, timers, inventories, friends and the fixed-size team
 * rosters. Its methods keep these collections in step with each other. Adding or removing
 * characters, equipment and runes also reports the slot to GameMain's new-item tracking, and a
 * changed or removed character is copied into or cleared from each team array, with the arena
 * offense team then saved through Define.Instance.SaveArenaOffenseRegister. Countdown timers are
 * kept as remaining seconds plus the DateTime.Now at which they were set, and friend refresh
 * timers are recomputed from an absolute due time and pruned. The sort methods reorder ArrChars,
 * ArrEquip and ArrMailBox in place for display.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BraveRix;
using SytaLin;

namespace MuhanDefine
{
    public class iLogin
    {
        /// <summary>
        /// Backing field for Inst; it stays null until the first read of Inst creates the shared
        /// object.
        /// </summary>
        private static iLogin m_instance = null;
        public long i64PID = 0;
        public string uid = string.Empty;
        public string name = string.Empty;
        public string nickname = string.Empty;
        public string profileURL = string.Empty;
        
        public int GMT = 0;

        public bool isMessageBlocked = false;
        public int LoginUserType = 0;
        public int Token = 0;
        public bool IsOpenProfile = false;

        public int Diamond = 0;
        public int Stamina = 0;
        public int MaxStamina = 0;
        public int UserLevel = 1;
        public int GameMoney = 0;
        public int SocialPoint = 0;
        public int EquipMaterialCnt = 0;
        public int MaxCharInvCnt = 0;
        public int MaxEquipInvCnt = 0;
        public int MaxRuneInvCnt = 0;
        public int StressPoint = 0;
        public int DailyDelFriendCnt = 0;
        public int InviteCnt = 0;
        public int CalledCnt = 0;
        public int RemainChargeStaminaTime = 0;
        /// <summary>
        /// Set to DateTime.Now by setRemainChargeStaminaTime together with RemainChargeStaminaTime,
        /// so time elapsed since the server value arrived can be measured against it.
        /// </summary>
        public System.DateTime RemainChargeStaminaTimeStartup;
        public System.DateTime SocialBoastTimeStartup;
        public int UserExp = 0;
        public int PvPBattleCnt = 0;
        public bool IsLikeForFacebook = false;
        public int i32CPICnt = 0;
        public int i32MonthlyShopCnt = 0;
        public int iDailyMissionCompleteCnt = 0;
        public int iDailyPvPBattleWinCnt = 0;
        public int iDailyRankingArenaWinCnt = 0;		
        public bool bIsGoogleReview = false;
		public bool bIsFaceBookReview = false;
		public int  i16NickNameChangeCnt = 0;
		public  bool IsHeadhuntingEnable = false;
        public bool IsMakeLegendChar = false;
        public bool IsMakeEquipItem = false;
        public bool IsOntimeOffer2Act = false;
        public bool IsOntimeOffer3Act = false;
        public bool IsWebEventNotice = false;
        public int PvPBattleDefenceRecordCnt = 0; 
        public int RemainChargePvPBattleCntSec = 0;
        public int RankingArenaRemoveCooltimeCnt = 0; 
        public int RankingArenaResetCnt = 0; 
        public int RankingArenaBattleCnt = 0; 
        public int RankingArenaPoint = 0; 
		public float RemainCoolTimeForRankingArena = 0.0f;
		public int RankofRankingArena = 0;
        public int InfinityPvEBattleRank = 0;
        public int InfinityPvEBattleCnt = 0; 
        public int InfinityPvERankingPoint = 0; 
        public int InfinityPvEPointContinued = 0; 
        public int InfinityPvEBestRound = 0x0; 
        public int InfinityPvEBestRoundContinued = 0x0; 
        public int InfinityPvEInGameRoundContinued = 0x0; 
        public int RemainChargeInfinityPvEBattleCntSec = 0; 
        public System.DateTime RemainChargeInfinityPvEBattleCntSecStartup;
        public System.DateTime RemainChargePvPBattleCntSecStartup;
        public int MailCnt = 0; 

        /// <summary>
        /// Fixed-length team rosters sized from Define constants; an entry with CharID 0 counts as
        /// an empty position in the loops below, which match only entries with CharID greater than
        /// 0.
        /// </summary>
        public iCharacterInfo[] ArrJoinChars = new iCharacterInfo[Define.MaxCharacterJoinCount];
        public iCharacterInfo[] ArrPvPChars = new iCharacterInfo[Define.MaxPvPBattleJoinCount];
        public iCharacterInfo[] ArrArenaOffenseChars = new iCharacterInfo[Define.MaxCharacterJoinRankingArenaCount];
        public iCharacterInfo[] ArrArenaDefenceChars = new iCharacterInfo[Define.MaxCharacterJoinRankingArenaCount];
        /// <summary>
        /// The InfinityPvE roster is sized with the ranking-arena count, so its loops below also
        /// run to Define.MaxCharacterJoinRankingArenaCount.
        /// </summary>
        public iCharacterInfo[] ArrInfinityPvEChars = new iCharacterInfo[Define.MaxCharacterJoinRankingArenaCount];

        public List<iCharacterInfo> ArrChars = new List<iCharacterInfo>();
        public List<iStageData> ArrClearStageInfo = new List<iStageData>();
        public List<iEquip> ArrEquip = new List<iEquip>();
        public List<iRuneInfo> ArrRune = new List<iRuneInfo>();
        public List<iMailBoxInfo> ArrMailBox = new List<iMailBoxInfo>();
        public List<iBuffInfo> ArriBuffInfo = new List<iBuffInfo>();
        /// <summary>
        /// Keyed and valued by CharID; AddCharacter adds a CharID once and never removes it, so it
        /// records every character ID added through that method, even after the character is
        /// removed from ArrChars.
        /// </summary>
        public Dictionary<int,int> ArrCollectCharListInfo = new Dictionary<int, int>();
        public List<iMission> ArrMissionInfo = new List<iMission>();
        public List<iEventInfo> ArrEventInfo = new List<iEventInfo>();
        public List<iAttendanceRewardInfo> ArrAttendentInfo = new List<iAttendanceRewardInfo>();
        public List<iAwakenMaterial> ArrAwakenMaterials = new List<iAwakenMaterial>();
        /// <summary>
        /// Maps an inventory slot, as a short, to a skill stone ID; add_skillStone and
        /// remove_skillStone keep it up to date.
        /// </summary>
        public Dictionary<short, int> ArrSkillStoneInfo = new Dictionary<short, int>();
        public List<CPeriodProductInfo> ArrPeriodProductInfo = new List<CPeriodProductInfo>();
        public List<string> ArrWebEventURL = new List<string>();

        public List<iFriend> ArrKakaoFriends = new List<iFriend>();
        public List<iFriend> ArrGameFriends = new List<iFriend>();
        public List<iFriend> ArrGameRecommendFriends = new List<iFriend>();
        public List<iFriend> ArrGameAcceptWaitFriends = new List<iFriend>();
        /// <summary>
        /// Per-friend refresh countdowns kept by update_refreshFriendTimeInfo and
        /// update_allRefreshFriendtimeInfo and read by FindRemainRefreshTime.
        /// </summary>
        public List<iRefreshFriendTimeInfo> ArrRefreshFriendTimeInfo = new List<iRefreshFriendTimeInfo>();
        public List<long> ArrInviteFriendUID = new List<long>();
        public List<iPvPBattleRecordInfo> ArrPvPBattleRecordInfo = new List<iPvPBattleRecordInfo>();
        public List<CPlayerBaseInfo> ArrPlayerServerInfo = new List<CPlayerBaseInfo>();
        public List<CFreeGachaInfo> ArrFreeGachaInfo = new List<CFreeGachaInfo>();

        public bool IsPurchased = false;
        public EPLATFORM_TYPE ePlatformType;
        public int MaxSkillStoneInventortCnt = 0;
        public int CurrentServerNo = 0;
        public int MaxSpecialStagePlayableCount = 0;

        public int MaxStaminaRechargeableCount = 0;
        public int MaxRankingArenaResetCount = 0;
        public int MaxPVPBattleCount = 0;
        public int DailyStaminaChargeCount = 0;
        public int DailySpecialStagePlayCount = 0;
        public CDeathMatchInfo deathMatchInfo = null;
        public CVIPInfo vipInfo;
        public System.DateTime DailyContentResetTime;
        public bool IsNotVIP = false;
        public bool IsCPM_Full = false;
        public bool IsCPM_StageEnd = false;
        public bool IsCPM_Mission = false;
        public int nBattleCount = 0;
        public int i32RemainBattleforRevengeRemainSec = 0;
        public System.DateTime RemainBattleforRevengeStartup;
        public int u8BattleforRevengeCnt = 0;
        public int u8BattleforRevengeCntForCash = 0;
        public int u8BattleforRevengeWinCnt = 0;

        /// <summary>
        /// Shared accessor that creates the instance on first read and returns the same object
        /// afterwards; most methods below go through it rather than this, so they act on the shared
        /// instance.
        /// </summary>
        static public iLogin Inst
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new iLogin();
                }
                return m_instance;
            }
        }        
        /// <summary>
        /// Builds a preference key scoped to both the account ID and the current server, so the
        /// same origin name stays separate per server; for example i64PID 1001, CurrentServerNo 3
        /// and origin "Sound" give "1001_3_Sound".
        /// </summary>
        public string GetPrefsName(string origin)
        {
            return i64PID.ToString() + "_" + CurrentServerNo.ToString() + "_" + origin;
        }
        /// <summary>
        /// Unlike GetPrefsName, this key uses only uid and is not scoped to a server, so every
        /// server under the same uid shares it.
        /// </summary>
        public string GetPrefsName2(string origin)
        {
            return uid + "_" +  origin;
        }
        /// <summary>
        /// Sums GetPower over every position of ArrJoinChars, up to Define.MaxCharacterJoinCount;
        /// any teamType other than 0 skips the loop and returns 0.
        /// </summary>
        public int GetTeamPower (int teamType = 0)
        {
            int TeamPower = 0;

            if(teamType == 0)
            {
                for (int i = 0; i <  Define.MaxCharacterJoinCount; i++)
                {
                    TeamPower += ArrJoinChars[i].GetPower();
                }
            }

            return TeamPower;
        }

        /// <summary>
        /// A buff with BuffGroupID above 0 replaces the first existing buff of the same group, so a
        /// group holds at most one buff added through here; a group ID of 0 or less, or a group not
        /// yet present, appends the buff instead.
        /// </summary>
        public void addBuffEffect(iBuffInfo buf)
        {
            if(buf.BuffGroupID >0 )
            {
                for (int i = 0; i < ArriBuffInfo.Count; i++ )
                {
                    if (ArriBuffInfo[i].BuffGroupID == buf.BuffGroupID)
                    {
                        ArriBuffInfo[i] = buf;
                        return;
                    }
                }
            }
            iLogin.Inst.ArriBuffInfo.Add(buf);
        }
        /// <summary>
        /// Negative values are ignored and keep the previous countdown; otherwise the remaining
        /// seconds are stored with the current time as their start, so later code can subtract the
        /// elapsed time from them.
        /// </summary>
        public void setRemainChargeStaminaTime(int t)
        {
            if(t < 0)
            {
                return;
            }
            RemainChargeStaminaTime = t;
            RemainChargeStaminaTimeStartup = System.DateTime.Now;
        }

        /// <summary>
        /// Recomputes each friend refresh countdown from its absolute due time and drops every
        /// countdown that has run out.
        /// </summary>
        public void update_allRefreshFriendtimeInfo()
        {
            for (int i = 0; i < iLogin.Inst.ArrRefreshFriendTimeInfo.Count; i++)
            {
                iRefreshFriendTimeInfo refInfo = iLogin.Inst.ArrRefreshFriendTimeInfo[i];
                // The remaining time is measured against the stored due time rather than counted
                // down, so time spent while the application is suspended is still subtracted.
                TimeSpan span = refInfo.RemainRefreshTime - System.DateTime.Now;

                float temp = Time.realtimeSinceStartup - refInfo.realtimeSinceWakeup;
                // Resets the wake-up marker to now, so the next pass measures from this call.
                refInfo.realtimeSinceWakeup = Time.realtimeSinceStartup;
                refInfo.RemainRefreshSec -= (int)temp;
                // The cast truncates toward zero; a due time 30.7 seconds ahead stores 30, while
                // one 0.4 seconds ahead stores 0 and is removed below.
                refInfo.RemainRefreshSec = (int)span.TotalSeconds;
                if (refInfo.RemainRefreshSec <= 0)
                {
                     // The post-decrement makes the loop revisit the same index, which now holds
                     // the element that followed the removed one, so no entry is skipped.
                     iLogin.Inst.ArrRefreshFriendTimeInfo.RemoveAt(i--);
                }
                else
                {
                    // Writes the updated copy back so the change persists even if the element type
                    // is a struct.
                    iLogin.Inst.ArrRefreshFriendTimeInfo[i] = refInfo;
                }
            }
        }

        /// <summary>
        /// Returns the seconds left for the first entry with this UID, RefreshFriendType 0 and a
        /// nonzero count, or 0 when there is none; the value is only as fresh as the last update
        /// pass.
        /// </summary>
        public int FindRemainRefreshTime(long uid)
        {
            foreach (iRefreshFriendTimeInfo refInfo in iLogin.Inst.ArrRefreshFriendTimeInfo)
            {
                if (refInfo.UID == uid && refInfo.RefreshFriendType == 0 && refInfo.RemainRefreshSec != 0)
                {
                    return refInfo.RemainRefreshSec;
                }
            }
            return 0;
        }
        
        /// <summary>
        /// Inserts or updates by UID alone: an existing entry for the UID takes the new type and
        /// seconds whatever its old type was, and the due time is always recalculated as now plus
        /// remainRefreshSec.
        /// </summary>
        public void update_refreshFriendTimeInfo(long UID, int refreshFriendtype, int remainRefreshSec)
        {
            for (int i = 0; i < iLogin.Inst.ArrRefreshFriendTimeInfo.Count; i++)
            {
                iRefreshFriendTimeInfo info = iLogin.Inst.ArrRefreshFriendTimeInfo[i];
                if (info.UID == UID)
                {
                    info.RefreshFriendType = refreshFriendtype;
                    info.RemainRefreshSec = remainRefreshSec;
                    info.RemainRefreshTime = System.DateTime.Now.AddSeconds(remainRefreshSec);
                    // Stores the modified copy back into the list, since the local is a separate
                    // value when the element type is a struct.
                    iLogin.Inst.ArrRefreshFriendTimeInfo[i] = info;
                    return;
                }
            }

            iRefreshFriendTimeInfo set;
            set = new iRefreshFriendTimeInfo();
            set.UID = UID;
            set.RefreshFriendType = refreshFriendtype;
            set.RemainRefreshSec = remainRefreshSec;
            // A new entry starts its wake-up marker and its due time from this moment.
            set.realtimeSinceWakeup = Time.realtimeSinceStartup;
            set.RemainRefreshTime = System.DateTime.Now.AddSeconds(remainRefreshSec);
            iLogin.Inst.ArrRefreshFriendTimeInfo.Add(set);
        }

        /// <summary>
        /// Marks a join-team position as empty by setting its CharID to 0 and writing the element
        /// back; the other fields are kept, and an index outside the array throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void clearJoinCharacter(int index)
        {
            iCharacterInfo set = ArrJoinChars[index];
            set.CharID = 0;
            ArrJoinChars[index] = set;
        }

        public void clearPvPCharacter(int index)
        {
            iCharacterInfo set = ArrPvPChars[index];
            set.CharID = 0;
            ArrPvPChars[index] = set;
        }

        public void clearArenaOffenseCharacter(int index)
        {
            iCharacterInfo set = ArrArenaOffenseChars[index];
            set.CharID = 0;
            ArrArenaOffenseChars[index] = set;
        }

        public void clearArenaDefenceCharacter(int index)
        {
            iCharacterInfo set = ArrArenaDefenceChars[index];
            set.CharID = 0;
            ArrArenaDefenceChars[index] = set;
        }

        public void clearInfinityPvECharacter(int index)
        {
            iCharacterInfo set = ArrInfinityPvEChars[index];
            set.CharID = 0;
            ArrInfinityPvEChars[index] = set;
        }

		/// <summary>
		/// When ArrChars already holds Define.Instance.MaxCharacterCount entries the character is
		/// silently dropped: it is not collected and not reported to GameMain.
		/// </summary>
		public void AddCharacter(iCharacterInfo ib)
        {
			if(ArrChars.Count >= Define.Instance.MaxCharacterCount)
			{
				return;
			}
			
			ArrChars.Add(ib);

            if (false == ArrCollectCharListInfo.ContainsKey(ib.CharID))
            {
                ArrCollectCharListInfo.Add(ib.CharID, ib.CharID);
            }

			// Registers the new character's slot with GameMain's new-character tracking;
			// remove_character_value undoes this with removeNewGetCharacter.
			GameMain.addNewGetCharacter(ib.Slot);
        }

        /// <summary>
        /// Sorts the roster for display. isPvP picks which team index groups members: 0 or any
        /// unlisted value uses PartyIdx, 1 PvPBattleTeamIdx, 2 ArenaOffenseTeamIdx, 3
        /// InfinityPvEBattleTeamIdx and 4 ArenaDefenceTeamIdx. Members with an index above 0 come
        /// first, ordered by ascending index, and the rest follow. Ties are broken by level
        /// descending, grade descending, CharID descending and finally Slot ascending.
        /// </summary>
        public void SortArrCharsForLv( int isPvP = 0) 
        {
            ArrChars.Sort
                (
                delegate(iCharacterInfo x, iCharacterInfo y)
                {
                    int xValue = x.PartyIdx;
                    int yValue = y.PartyIdx;
                    if (isPvP == 1)
                    {
                        xValue = x.PvPBattleTeamIdx;
                        yValue = y.PvPBattleTeamIdx;
                    }
                    else if (isPvP == 2)
                    {
                        xValue = x.ArenaOffenseTeamIdx;
                        yValue = y.ArenaOffenseTeamIdx;
                    }
                    else if (isPvP == 3)
                    {
                        xValue = x.InfinityPvEBattleTeamIdx;
                        yValue = y.InfinityPvEBattleTeamIdx;
                    }
                    else if (isPvP == 4)
                    {
                        xValue = x.ArenaDefenceTeamIdx;
                        yValue = y.ArenaDefenceTeamIdx;
                    }

                    // An index of 0 means not on the team; a negative index matches none of these
                    // three tests and falls through to the level comparison.
                    if (xValue > 0 && yValue == 0)
                    {
                        return -1;
                    }
                    else if (xValue == 0 && yValue > 0)
                    {
                        return 1;
                    }
                    else if (xValue > 0 && yValue > 0)
                    {
                        // For example, indexes 1 and 3 put the index-1 member first; two equal
                        // positive indexes continue to the level comparison.
                        if (xValue > yValue)
                        {
                            return 1;
                        }
                        else if (xValue < yValue)
                        {
                            return -1;
                        }
                    }

                    // Inverted return values make higher levels sort first: a level 40 member
                    // precedes a level 12 member.
                    if (x.Lev < y.Lev)
                    {
                        return 1;
                    }
                    else if (x.Lev > y.Lev)
                    {
                        return -1;
                    }

                    if (x.Grade < y.Grade)
                    {
                        return 1;
                    }
                    else if (x.Grade > y.Grade)
                    {
                        return -1;
                    }

                    if (x.CharID < y.CharID)
                    {
                        return 1;
                    }
                    else if (x.CharID > y.CharID)
                    {
                        return -1;
                    }

                    // Slot is the last tiebreak and sorts ascending, so members with distinct
                    // slots always get a definite order even though List.Sort itself is not
                    // stable.
                    if (x.Slot > y.Slot)
                    {
                        return 1;
                    }
                    else if (x.Slot < y.Slot)
                    {
                        return -1;
                    }

                    return 0;
                }
                );
        }
        /// <summary>
        /// Same grouping by team index as SortArrCharsForLv, but level is compared in ascending
        /// order; grade and CharID are still descending and Slot ascending.
        /// </summary>
        public void SortArrCharsForLvAscending(int isPvP = 0)
        {
            ArrChars.Sort
                (
                delegate(iCharacterInfo x, iCharacterInfo y)
                {
                    int xValue = x.PartyIdx;
                    int yValue = y.PartyIdx;
                    if (isPvP == 1)
                    {
                        xValue = x.PvPBattleTeamIdx;
                        yValue = y.PvPBattleTeamIdx;
                    }
                    else if (isPvP == 2)
                    {
                        xValue = x.ArenaOffenseTeamIdx;
                        yValue = y.ArenaOffenseTeamIdx;
                    }
                    else if (isPvP == 3)
                    {
                        xValue = x.InfinityPvEBattleTeamIdx;
                        yValue = y.InfinityPvEBattleTeamIdx;
                    }
                    else if (isPvP == 4)
                    {
                        xValue = x.ArenaDefenceTeamIdx;
                        yValue = y.ArenaDefenceTeamIdx;
                    }

                    if (xValue > 0 && yValue == 0)
                    {
                        return -1;
                    }
                    else if (xValue == 0 && yValue > 0)
                    {
                        return 1;
                    }
                    else if (xValue > 0 && yValue > 0)
                    {
                        if (xValue > yValue)
                        {
                            return 1;
                        }
                        else if (xValue < yValue)
                        {
                            return -1;
                        }
                    }

                    // Lower levels come first here: a level 12 member precedes a level 40 member.
                    if (x.Lev < y.Lev)
                    {
                        return -1;
                    }
                    else if (x.Lev > y.Lev)
                    {
                        return 1;
                    }

                    if (x.Grade < y.Grade)
                    {
                        return 1;
                    }
                    else if (x.Grade > y.Grade)
                    {
                        return -1;
                    }

                    if (x.CharID < y.CharID)
                    {
                        return 1;
                    }
                    else if (x.CharID > y.CharID)
                    {
                        return -1;
                    }

                    if (x.Slot > y.Slot)
                    {
                        return 1;
                    }
                    else if (x.Slot < y.Slot)
                    {
                        return -1;
                    }

                    return 0;
                }
                );
        }

        /// <summary>
        /// Same team-index grouping as SortArrCharsForLv, but grade is the first tiebreak, sorted
        /// descending, and level is the second, also descending; CharID descending and Slot
        /// ascending follow.
        /// </summary>
        public void SortArrCharsForGrade( int isPvP = 0) 
        {
            iLogin.Inst.ArrChars.Sort
                (
                delegate(iCharacterInfo x, iCharacterInfo y)
                {
                    int xValue = x.PartyIdx;
                    int yValue = y.PartyIdx;
                    if (isPvP == 1)
                    {
                        xValue = x.PvPBattleTeamIdx;
                        yValue = y.PvPBattleTeamIdx;
                    }
                    else if (isPvP == 2)
                    {
                        xValue = x.ArenaOffenseTeamIdx;
                        yValue = y.ArenaOffenseTeamIdx;
                    }
                    else if (isPvP == 3)
                    {
                        xValue = x.InfinityPvEBattleTeamIdx;
                        yValue = y.InfinityPvEBattleTeamIdx;
                    }
                    else if (isPvP == 4)
                    {
                        xValue = x.ArenaDefenceTeamIdx;
                        yValue = y.ArenaDefenceTeamIdx;
                    }

                    if (xValue > 0 && yValue == 0)
                    {
                        return -1;
                    }
                    else if (xValue == 0 && yValue > 0)
                    {
                        return 1;
                    }
                    else if (xValue > 0 && yValue > 0)
                    {
                        if (xValue > yValue)
                        {
                            return 1;
                        }
                        else if (xValue < yValue)
                        {
                            return -1;
                        }
                    }

                    if (x.Grade < y.Grade)
                    {
                        return 1;
                    }
                    else if (x.Grade > y.Grade)
                    {
                        return -1;
                    }

                    if (x.Lev < y.Lev)
                    {
                        return 1;
                    }
                    else if (x.Lev > y.Lev)
                    {
                        return -1;
                    }

                    if (x.CharID < y.CharID)
                    {
                        return 1;
                    }
                    else if (x.CharID > y.CharID)
                    {
                        return -1;
                    }

                    if (x.Slot > y.Slot)
                    {
                        return 1;
                    }
                    else if (x.Slot < y.Slot)
                    {
                        return -1;
                    }
                    return 0;
                }
                );
        }
        /// <summary>
        /// Grade comes first in ascending order and level second in descending order, so within one
        /// grade the highest level still leads.
        /// </summary>
        public void SortArrCharsForGradeAscending(int isPvP = 0)
        {
            iLogin.Inst.ArrChars.Sort
                (
                delegate(iCharacterInfo x, iCharacterInfo y)
                {
                    int xValue = x.PartyIdx;
                    int yValue = y.PartyIdx;
                    if (isPvP == 1)
                    {
                        xValue = x.PvPBattleTeamIdx;
                        yValue = y.PvPBattleTeamIdx;
                    }
                    else if (isPvP == 2)
                    {
                        xValue = x.ArenaOffenseTeamIdx;
                        yValue = y.ArenaOffenseTeamIdx;
                    }
                    else if (isPvP == 3)
                    {
                        xValue = x.InfinityPvEBattleTeamIdx;
                        yValue = y.InfinityPvEBattleTeamIdx;
                    }
                    else if (isPvP == 4)
                    {
                        xValue = x.ArenaDefenceTeamIdx;
                        yValue = y.ArenaDefenceTeamIdx;
                    }

                    if (xValue > 0 && yValue == 0)
                    {
                        return -1;
                    }
                    else if (xValue == 0 && yValue > 0)
                    {
                        return 1;
                    }
                    else if (xValue > 0 && yValue > 0)
                    {
                        if (xValue > yValue)
                        {
                            return 1;
                        }
                        else if (xValue < yValue)
                        {
                            return -1;
                        }
                    }

                    // A lower grade sorts first: grades 2 and 5 put the grade-2 member ahead.
                    if (x.Grade < y.Grade)
                    {
                        return -1;
                    }
                    else if (x.Grade > y.Grade)
                    {
                        return 1;
                    }

                    if (x.Lev < y.Lev)
                    {
                        return 1;
                    }
                    else if (x.Lev > y.Lev)
                    {
                        return -1;
                    }

                    if (x.CharID < y.CharID)
                    {
                        return 1;
                    }
                    else if (x.CharID > y.CharID)
                    {
                        return -1;
                    }

                    if (x.Slot > y.Slot)
                    {
                        return 1;
                    }
                    else if (x.Slot < y.Slot)
                    {
                        return -1;
                    }
                    return 0;
                }
                );
        }
        
        /// <summary>
        /// Orders equipment by EquipGrade from highest to lowest, then by ID from highest to
        /// lowest.
        /// </summary>
        public void SortArrEquipForGrade() 
        {
            iLogin.Inst.ArrEquip.Sort
                (
                delegate(iEquip x, iEquip y)
                {
                    if (x.EquipGrade < y.EquipGrade)
                    {
                        return 1;
                    }
                    else if (x.EquipGrade > y.EquipGrade)
                    {
                        return -1;
                    }
                    if (x.ID < y.ID)
                    {
                        return 1;
                    }
                    else if (x.ID > y.ID)
                    {
                        return -1;
                    }
                    return 0;
                }
                );

        }

        /// <summary>
        /// Mail with the most RemainExpireSec comes first; equal expiry times put the higher MailID
        /// first.
        /// </summary>
        public void SortArrMailContentsDescending()
        {
            iLogin.Inst.ArrMailBox.Sort
                (
                delegate(iMailBoxInfo x, iMailBoxInfo y)
                {
                    if (x.RemainExpireSec > y.RemainExpireSec)
                    {
                        return -1;
                    }
                    else if (x.RemainExpireSec < y.RemainExpireSec)
                    {
                        return 1;
                    }
                    if (x.MailID < y.MailID)
                    {
                        return 1;
                    }
                    else if (x.MailID > y.MailID)
                    {
                        return -1;
                    }
                    return 0;
                }
                );
        }

        /// <summary>
        /// Mail with the least RemainExpireSec comes first, for example 60 before 3600; ties still
        /// put the higher MailID first.
        /// </summary>
        public void SortArrMailContentsAscending()
        {
            iLogin.Inst.ArrMailBox.Sort
                (
                delegate(iMailBoxInfo x, iMailBoxInfo y)
                {
                    if (x.RemainExpireSec < y.RemainExpireSec)
                    {
                        return 1;
                    }
                    else if (x.RemainExpireSec > y.RemainExpireSec)
                    {
                        return -1;
                    }
                    if (x.MailID < y.MailID)
                    {
                        return 1;
                    }
                    else if (x.MailID > y.MailID)
                    {
                        return -1;
                    }
                    return 0;
                }
                );
        }

        /// <summary>
        /// Copies an updated character into every team array that holds its slot; an info with
        /// CharID 0 is ignored so that no team position is overwritten with an empty entry.
        /// </summary>
        public void change_joincharacter_value(int slot, iCharacterInfo info)
		{
            if (info.CharID == 0)
            {
                return;
            }
		
			for (int i = 0; i <  Define.MaxCharacterJoinCount; i++ )
			{
                // Only occupied positions, CharID above 0, are matched, and break stops after the
                // first match, so at most one position per array is replaced.
                if (Inst.ArrJoinChars[i].Slot == slot && Inst.ArrJoinChars[i].CharID > 0)
				{
					Inst.ArrJoinChars[i] = info;
					break;
				}
			}

            for (int i = 0; i < Define.MaxPvPBattleJoinCount; i++)
            {
                if (Inst.ArrPvPChars[i].Slot == slot && Inst.ArrPvPChars[i].CharID > 0)
                {
                    Inst.ArrPvPChars[i] = info;
                    break;
                }
            }

            for (int i = 0; i < Define.MaxCharacterJoinRankingArenaCount; i++)
            {
                if (Inst.ArrArenaOffenseChars[i].Slot == slot && Inst.ArrArenaOffenseChars[i].CharID > 0)
                {
                    Inst.ArrArenaOffenseChars[i] = info;
                    // Of the five team arrays only the arena offense team is saved after a change,
                    // and only when a matching position was found.
                    Define.Instance.SaveArenaOffenseRegister(Inst.ArrArenaOffenseChars);
                    break;
                }
            }
            
            for (int i = 0; i < Define.MaxCharacterJoinRankingArenaCount; i++)
            {
                if (Inst.ArrArenaDefenceChars[i].Slot == slot && Inst.ArrArenaDefenceChars[i].CharID > 0)
                {
                    Inst.ArrArenaDefenceChars[i] = info;
                    break;
                }
            }

            for (int i = 0; i < Define.MaxCharacterJoinRankingArenaCount; i++)
            {
                if (Inst.ArrInfinityPvEChars[i].Slot == slot && Inst.ArrInfinityPvEChars[i].CharID > 0)
                {
                    Inst.ArrInfinityPvEChars[i] = info;
                    break;
                }
            }
        }
		/// <summary>
		/// Replaces the first ArrChars entry with the given slot; if none matches, nothing is
		/// added, and an info with CharID 0 is ignored.
		/// </summary>
		public void change_character_value(int slot, iCharacterInfo info)
		{
			if(info.CharID == 0)
				return;
			
			for(int j = 0; j < Inst.ArrChars.Count; j++)
			{
                if(Inst.ArrChars[j].Slot == slot)
				{
					Inst.ArrChars[j] = info;
					break;
				}
			}
		}
        /// <summary>
        /// Returns the first character whose Slot equals charslot; when none matches it returns
        /// ArrChars[0] instead, so callers cannot tell a miss from a real match of the first entry,
        /// and an empty list throws ArgumentOutOfRangeException.
        /// </summary>
        public iCharacterInfo get_character_slot(int charslot)
		{
            iCharacterInfo f = ArrChars[0];
			foreach(iCharacterInfo value in ArrChars)
			{
				if(value.Slot == charslot)
				{
					f = value;
					break;
				}
			}
            return (f);
		}
		/// <summary>
		/// Removes the first character in the slot after clearing its position in the PvP, arena
		/// defence, arena offense and InfinityPvE teams; if no character has the slot, nothing
		/// changes.
		/// </summary>
		public void remove_character_value(int slot)
		{
		    for (int j = 0; j < Inst.ArrChars.Count; j++)
		    {
		        if (Inst.ArrChars[j].Slot == slot)
		        {
		            for (int i = 0; i < Define.MaxPvPBattleJoinCount; i++)
		            {
		                if (ArrPvPChars[i].CharID > 0 && ArrPvPChars[i].Slot == slot)
		                {
		                    // The array element is modified in place, which also works for a
		                    // struct element because an array element is a variable.
		                    ArrPvPChars[i].CharID = 0;
		                    break;
		                }
		            }

		            for (int i = 0; i < Define.MaxCharacterJoinRankingArenaCount; i++)
		            {
		                if (ArrArenaDefenceChars[i].CharID > 0 && ArrArenaDefenceChars[i].Slot == slot)
		                {
		                    ArrArenaDefenceChars[i].CharID = 0;
		                    break;
		                }
		            }

		            for (int i = 0; i < Define.MaxCharacterJoinRankingArenaCount; i++)
		            {
		                if (ArrArenaOffenseChars[i].CharID > 0 && ArrArenaOffenseChars[i].Slot == slot)
		                {
                            ArrArenaOffenseChars[i].CharID = 0;
		                    // The arena offense team is saved right after the clear, only when the
		                    // character had a position in it.
		                    Define.Instance.SaveArenaOffenseRegister(ArrArenaOffenseChars);                            
		                    break;
					    }
		            }

		            for (int i = 0; i < Define.MaxCharacterJoinRankingArenaCount; i++)
		            {
		                if (ArrInfinityPvEChars[i].CharID > 0 && ArrInfinityPvEChars[i].Slot == slot)
		                {
		                    ArrInfinityPvEChars[i].CharID = 0;
		                    break;
		                }
		            }

		            // The new-character marker is cleared and the roster entry removed last, after
		            // the team arrays no longer reference the slot.
		            GameMain.removeNewGetCharacter(slot);
		            iLogin.Inst.ArrChars.RemoveAt(j);
		            return;
                }
		    }
		}
        
		/// <summary>
		/// Removes the first mission whose MissionID equals idx; the parameter is matched as an ID,
		/// not used as a list index.
		/// </summary>
		public void remove_mission(int idx)
		{
            for (int i = 0; i < Inst.ArrMissionInfo.Count; i++)
            {
                if (Inst.ArrMissionInfo[i].MissionID == idx)
                {
                    Inst.ArrMissionInfo.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Removes the first mail with the given MailID; an unknown ID changes nothing.
        /// </summary>
        public void remove_mail(long mailID)
		{
            for (int i = 0; i < Inst.ArrMailBox.Count; i++)
            {
                if (Inst.ArrMailBox[i].MailID == mailID)
                {
                    Inst.ArrMailBox.RemoveAt(i);
                    break;
                }
            }
        }
        
        /// <summary>
        /// Appends without a capacity check and reports the slot to GameMain so the item is tracked
        /// as newly obtained.
        /// </summary>
        public void add_equipment(iEquip item)
        {
            iLogin.Inst.ArrEquip.Add(item);
			GameMain.addNewGetEquip(item.Slot);
        }
        /// <summary>
        /// Clears the new-item marker for the slot before removing the first matching equipment
        /// entry; an unmatched slot does neither.
        /// </summary>
        public void remove_equipment(int slot)
        {
            for (int i = 0; i < Inst.ArrEquip.Count; i++)
            {
                if (Inst.ArrEquip[i].Slot == slot)
                {
					GameMain.removeNewGetEquip(slot);
                    Inst.ArrEquip.RemoveAt(i);
                    break;
                }
            }
        }
        
        /// <summary>
        /// Appends the rune and reports its slot to GameMain's new-gem tracking.
        /// </summary>
        public void add_rune(iRuneInfo item)
        {
            Inst.ArrRune.Add(item);
            GameMain.addNewGetGem(item.Slot);
        }        
        public void remove_rune(int slot)
        {
            for (int i = 0; i < Inst.ArrRune.Count; i++)
            {
                if (Inst.ArrRune[i].Slot == slot)
                {
                    Inst.ArrRune.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if the slot is already present, so a slot must
        /// be removed before it can be added again.
        /// </summary>
        public void add_skillStone(SkillStoneInfo skillStone)
        {
            ArrSkillStoneInfo.Add(skillStone.m_Slot, skillStone.m_item.SkillStoneID);
        }

        /// <summary>
        /// The break right after Remove matters: changing the dictionary during foreach would make
        /// the next MoveNext throw InvalidOperationException.
        /// </summary>
        public void remove_skillStone(int slot)
        {
            foreach (KeyValuePair<short, int> pair in ArrSkillStoneInfo)
            {
                if (pair.Key == (short)slot)
                {
                    ArrSkillStoneInfo.Remove((short)slot);
                    break;
                }
            }
        }
        
        /// <summary>
        /// Updates the clear record for an act and stage, or creates one from static stage data
        /// when none exists. A clearCnt of 0 means one more clear, so an existing count of 3
        /// becomes 4, while a nonzero clearCnt such as 5 is stored as given.
        /// </summary>
        public void add_clearstageinfo(int nActID, int stage, int cleartime, int clearCnt, int clearCharID1, int clearCharID2, int clearCharID3)
        {
            for (int i = 0; i < iLogin.Inst.ArrClearStageInfo.Count; i++)
            {
                iStageData info = iLogin.Inst.ArrClearStageInfo[i];

                if (info.ActID == nActID && info.StageID == stage)
                {
                    info.ClearTime = cleartime;
                    info.ClearCnt = clearCnt == 0 ? info.ClearCnt + 1 : clearCnt;
                    info.ClearCharID1 = clearCharID1;
                    info.ClearCharID2 = clearCharID2;
                    info.ClearCharID3 = clearCharID3;
                    iLogin.Inst.ArrClearStageInfo[i] = info;
                    return;
                }
            }
            // Modes 2 and above read their base record through get_specialStageInfo, which fills
            // the ref argument; other modes take the value returned by get_stageinfo.
            int nMode = Define.Instance.GetGameMode(nActID);
            iStageData set;
            set = new iStageData();

            if (nMode >= 2)
            {
                StaticData.Instance.get_specialStageInfo(nActID, stage, ref set);
            }
            else
            {
                set = StaticData.Instance.get_stageinfo(nActID, stage);
            }

            set.ClearTime = cleartime;
            // A new record with clearCnt 0 starts at 1. ActID and StageID are not set here, so
            // later matches in isClearStage depend on the static lookup filling them in.
            set.ClearCnt = clearCnt == 0 ? 1 : clearCnt;
            set.ClearCharID1 = clearCharID1;
            set.ClearCharID2 = clearCharID2;
            set.ClearCharID3 = clearCharID3;
            iLogin.Inst.ArrClearStageInfo.Add(set);
        }

        /// <summary>
        /// Returns the stored clear count, where 0 means the stage has no record, so callers can
        /// use it both as a count and as a cleared test.
        /// </summary>
        public int isClearStage(int nActID, int stageID)
        {
            for (int i = 0; i < iLogin.Inst.ArrClearStageInfo.Count; i++)
            {
                iStageData info = iLogin.Inst.ArrClearStageInfo[i];

                if (info.ActID == nActID && info.StageID == stageID)
                {
                    return info.ClearCnt;
                }
            }

            return 0;
        }

        /// <summary>
        /// On a match the friend is copied into fb and true is returned; on a miss fb is left as
        /// the caller passed it.
        /// </summary>
        public bool isKakaoFriend(long uid, ref iFriend fb)
        {
            foreach (iFriend f in ArrKakaoFriends)
            {
                if (f.i64PID == uid)
                {
                    fb = f;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Searches the Kakao friends before the game friends and returns the first match, so a
        /// player in both lists is returned from ArrKakaoFriends.
        /// </summary>
        public bool get_friend(long uid, ref iFriend fb)
        {
            foreach (iFriend f in ArrKakaoFriends)
            {
                if (f.i64PID == uid)
                {
                    fb = f;
                    return true;
                }
            }

            foreach (iFriend f in ArrGameFriends)
            {
                if (f.i64PID == uid)
                {
                    fb = f;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses string ==, an ordinal and case-sensitive comparison, so nicknames that differ only
        /// in case do not match; the search order is the same as the UID overload.
        /// </summary>
        public bool get_friend(string nickname, ref iFriend fb)
        {
            foreach (iFriend f in ArrKakaoFriends)
            {
                if (f.NickName == nickname)
                {
                    fb = f;
                    return true;
                }
            }

            foreach (iFriend f in ArrGameFriends)
            {
                if (f.NickName == nickname)
                {
                    fb = f;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Appends query parameters for the game code, player ID, a fixed version string, the
        /// device language code and GMT. The separator is always "?", so strRawUrl is expected to
        /// carry no query string of its own.
        /// </summary>
        public string get_newsNoticeUrl(string strRawUrl)
        {
            string gameCode = "P013GPX";

            // The values are inserted by string.Format without URL escaping.
            string strUrl = string.Format("{0}?gameCode={1}&guid={2}&ver={3}&languageCode={4}&GMT={5}"
                                              , strRawUrl
                                              , gameCode
                                              , i64PID
                                              , "1.39"
                                              , GalnevexServerLanguageCode.ConvertToLanguageCode((int)UnityEngine.Application.systemLanguage)
                                              , GMT);
            return strUrl;
        }
    }
}
