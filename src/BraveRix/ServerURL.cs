/*
 * Holds the fixed HTTP endpoints for push registration and sending, push on/off, version check and
 * coupon use. PushToAll uses a separate port and path, and coupons have separate Korean and
 * English endpoints.
 */
using BraveRix;

namespace BraveRix
{
    public class ServerURL
    {
        public const string PushRegistration = "http://push.example/PushService.aspx";
        public const string PushToFriend = "http://push.example/PushToFriend.aspx";
        public const string PushOnOff = "http://push.example/PushOnOff.aspx";
        public const string PushToPeer = "http://push.example/PushToPeer.aspx";
        public const string PushToAll = "http://push.example:6784/App/DirectPushFromApp";

        public const string VersionCheck = "http://resource.example/VersionCheck.aspx";
        public const string UseCoupon_KR = "http://coupon.example/UseCoupon_KR.aspx";
        public const string UseCoupon_EN = "http://coupon.example/UseCoupon_EN.aspx";
    }
}
