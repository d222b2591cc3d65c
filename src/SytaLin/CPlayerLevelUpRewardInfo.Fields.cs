using System;

namespace SytaLin
{
    /// <summary>
    /// 플레이어의 레벨 업 보상 정보
    /// </summary>
    public partial class CPlayerLevelUpRewardInfo
    {
        /// <summary>
        /// Maximum stamina. It travels under key C01, read with Convert.ToInt16, so a value above
        /// 32767 throws OverflowException.
        /// </summary>
        public Int16 i16MaxStamina;                             // 최대 스테미나량
        public Int16 i16Stamina;                                // 최대 가용 스테미나량
        /// <summary>
        /// This is 0 once stamina reaches or passes the maximum. Any other value is the seconds
        /// left until the next charge.
        /// </summary>
        public Int16 i16RemainChargeStaminaTime;                // 스테미나 충전까지 남은 시간(초) (최대 스테미나에 도달하거나 Max값을 넘어갔을 경우 0)
        /// <summary>
        /// When read back, this must arrive as a boxed Int32. The converter unboxes it with (int).
        /// </summary>
        public EREWARD_TYPE eRewardType;                        // 보상 유형
        public Int32 i32RewardValue;                            // 보상 값
    }
}
