/*
 * Holds a player's profile, currencies, stamina, inventory caps, review flags and nickname change
 * count, with daily counters in a nested CPlayerDailyCntInfo serialized under C17. Fields marked
 * JsonIgnore, here the daily invite and social point counts and the daily refresh time, stay on
 * the object and are left out of the JSON.
 */
using Newtonsoft.Json;
using GarmeLia.Common;
using System;

/*
* 클라-서버간 일련화 protocol 매크로 규칙
* 일련화 클래스는 '[ProtocolMember]', 필드는 '[Newtonsoft.Json.JsonProperty("Cxx")]' 매크로추가
*/

namespace SytaLin
{
    // 유저 정보
    [ProtocolMember]
    public class CPlayerInfo
    {
        [JsonProperty("C01")]
        public string strNickName;

        [JsonProperty("C02")]
        public byte u8Lvl;

        [JsonProperty("C03")]
        public byte u8ExpRatio;

        [JsonProperty("C04")]
        public int i32Diamond;

        [JsonProperty("C05")]
        public int i32Gold;

        [JsonProperty("C06")]
        public int i32SocialPoint;

        [JsonProperty("C07")]
        public int i32EquipMaterialCnt;

        /// <summary>
        /// Int16 fields hold at most 32767, so stamina values, counts and the remaining charge time
        /// must stay within that range.
        /// </summary>
        [JsonProperty("C08")]
        public Int16 i16Stamina;

        [JsonProperty("C09")]
        public Int16 i16MaxStamina;

        [JsonProperty("C10")]
        public byte u8MaxCharInvCnt;

        [JsonProperty("C11")]
        public byte u8MaxEquipInvCnt;

        [JsonProperty("C12")]
        public byte u8MaxRuneInvCnt;

        [JsonProperty("C13")]
        public byte u8MaxSkillStoneInvCnt;

        [JsonProperty("C14")]
        public Int16 i16StressPoint;

        [JsonProperty("C15")]
        public Int16 i16RemainChargeStaminaTime;

        [JsonProperty("C16")]
        public Int16 i16CalledCnt;

        /// <summary>
        /// Created along with the player object, so cDailyCntInfo is non-null on a freshly
        /// constructed instance.
        /// </summary>
        [JsonProperty("C17")]
        public CPlayerDailyCntInfo cDailyCntInfo = new CPlayerDailyCntInfo();

        [JsonProperty("C18")]
        public bool bIsPurchased;

        [JsonProperty("C19")]
        public bool bIsFaceBookReview;

        [JsonProperty("C20")]
        public bool bIsGoogleReview;

        [JsonProperty("C21")]
        public Int16 i16NickNameChangeCnt;
    }


    /// <summary>
    /// Each count is stored in a byte or Int16, so a byte counter tops out at 255.
    /// </summary>
    [ProtocolMember]
    public class CPlayerDailyCntInfo
    {
        [JsonProperty("C01")]
        public Int16 i16DailySpecialStageCnt;

        [JsonProperty("C02")]
        public Int16 i16MaxSpecialStageCnt;

        [JsonProperty("C03")]
        public byte u8DailyDelFriendCnt;

        [JsonProperty("C04")]
        public byte u8DailyTakeFriendCnt;

        [JsonProperty("C05")]
        public byte u8DailyStaminaChargeCnt;

        [JsonProperty("C06")]
        public byte u8MaxStaminaChargeCnt;

        [JsonIgnore]
        public byte u8DailyInviteCnt;

        [JsonIgnore]
        public byte u8DailySocialPointCnt;

        /// <summary>
        /// Because this is JsonIgnore, the JSON carries the daily counts but not this time value.
        /// </summary>
        [JsonIgnore]
        public DateTime dtRefreshDailyCntTime;
    }
}
