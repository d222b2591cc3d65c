using System.Collections.Generic;
using System;

namespace SytaLin
{
    /// <summary>
    /// 수신 메일 정보
    /// </summary>
    public partial class CRecvMailInfo
    {
        /// <summary>
        /// Mail IDs travel under key C01 as a list of boxed Int64 values. Reading converts each
        /// element back with Convert.ToInt64.
        /// </summary>
        public List<Int64> listRecvMailInfo;       // 수신 메일 ID 리스트
        // 발송 메일 정보 (유저간 메일)
        public Dictionary<Int64, CRecvPaymentInfo> DicPaymentInfo;                              // 수신 결제 상품

        // 발송 메일 정보 (시스템 메일)
        public Dictionary<Int64, CRecvCharInfo> DicRecvCharInfo;                                // 시스템 발송 캐릭터 정보
        /// <summary>
        /// Each of these system-mail dictionaries is written under its own key, C03 to C07. A null
        /// dictionary writes no key at all.
        /// </summary>
        public Dictionary<Int64, CRecvEquipItemInfo> DicRecvEquipItemInfo;                  // 시스템 발송 장비 정보
        public Dictionary<Int64, CRecvRuneItemInfo> DicRecvRuneItemInfo;                        // 시스템 발송 룬 정보
        public Dictionary<Int64, CRecvSkillStoneItemInfo> DicRecvSkillStoneItemInfo;       // 시스템 발송 스킬석 정보
        /// <summary>
        /// The keys are mail IDs. On reading, they are parsed from string keys, so a non-numeric
        /// key throws FormatException.
        /// </summary>
        public Dictionary<Int64, CAwakenMaterialInfo> DicRecvAwakenMaterialInfo;           // 시스템 발송 각성 재료 정보

        /// <summary>
        /// This is always written under C08, even when it is 0. It reads as 0 once stamina is at or
        /// over the maximum.
        /// </summary>
        public Int16 i16RemainChargeStaminaSec;     // 시스템 발송 스테미나 충전량 충전까지 남은 시간(초) (최대 스테미나에 도달하거나 Max값을 넘어갔을 경우 0)
    }
}
