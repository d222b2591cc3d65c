/*
 * Groups the cross-promotion enums: app IDs of promoted and paying titles, numbered apart from
 * eAppID, the in-app actions tracked, and the states recorded for a promotion user.
 */
using BraveRix;

namespace BraveRix
{
    static public class CrossPromotion
    {
        // 프로모션 AppID는 eAppID열거체를 사용하지 않고 여기에 정의한다.
        public enum ePromotionAppID
        {
            WinterSports = 0,
        }

        public enum ePaymentAppID
        {
            CheerySports = 0,
        }

        public enum eInAppAction
        {
            Login,
            PlayAllContents,
            Count
        }

        public enum eInAppActionState
        {
            RegistrationPromotionUser, // 신규 프로모션 참여자
            CompletePromotionUser, // 프모션 참여 종료자
            CompletePaymentUser // 본작과 연동된 계정으로 결제한 사용자
        }
    }
}
