/*
 * Holds the string keys that both client and server use to read and write fields of JSON messages.
 * They are grouped by feature: common message fields, push, in-app purchase, version and resource
 * checks, closed-server notice, chatting, billing lists, coupons and notices. Each key is a
 * compile-time constant, so the literal is copied into every call site. Changing a value changes
 * the field name on the wire for every sender and receiver at once.
 */
using BraveRix;

namespace BraveRix
{
    /// <summary>
    /// 서버와 클라이언트간 통신에서 사용하는 Json Key값을 담아놓은 클래스
    /// </summary>
    public class BraveRixPacketKey
    {
        // 공통키
        public const string MSG = "MSG";
        /// <summary>
        /// Several keys share letters but differ in case. This one is "Result" while PurchaseResult
        /// is "result", and MSG is "MSG" while PushMessage is "msg", so a reader that ignores case
        /// would treat each pair as one field.
        /// </summary>
        public const string Result = "Result";
        public const string RET = "RET";
        public const string ErrorCode = "ERR";
        public const string GUID = "GUID";
        public const string UID = "UID";
        public const string ToUID = "ToUID";
        public const string Name = "Name";
        public const string RegisterID = "RegID";
        public const string CountryCode = "CountryCode";
        public const string AppID = "AppID";
        public const string OSType = "OSType";

        /// <summary>
        /// From here on many values are all lower case while the group above mixes case, so each
        /// constant must be used exactly as spelled on both ends.
        /// </summary>
        public const string ResultMessage = "resultmessage";
        public const string LanguageCode = "languagecode";
        public const string ResourceTimeOutCheck = "ResourceTimeOutCheck";
        public const string DailyType = "DailyType";

        public const string PushMessage = "msg";
        public const string PushTextID = "PushTextID";
        public const string PushOnOff = "PushOnOff";
        public const string PushTitle = "PushTitle";
        public const string PushText = "PushText";
        public const string TransStateID = "TransStateID";
        public const string PushSecretKey = "PushSecretKey";
        public const string PushOSType = "PushOSType";
        public const string PushWebServerStateCheck = "PushWebServerStateCheck";
        public const string PushLanguage = "PushLanguage";

        // 인앱 결제용 변수
        public const string PurchaseType = "PurchaseType";
        public const string PurchaseData = "PurchaseData";
        public const string PurchaseInfo = "PurchaseInfo";
        public const string Signature = "Signature";
        public const string PurchaseToken = "PurchaseToken";
        public const string StoreType = "StoreType";
        public const string ProductID = "ProductID";
        public const string PaymentID = "PaymentID";
        public const string AmazonUserID = "AmazonUserID";

        // facebook 인앱 결제용 변수
        public const string FacebookPurchaseStatus = "status";
        public const string FacebookSignedRequest = "signed_request";
        public const string PaymentSeq = "paymentSeq";
        public const string Nonce = "nonce";
        public const string PurchaseResult = "result";

        public const string ClientVersion = "clientversion"; // 버전키
        public const string GameServerURL = "gameserverurl"; // 게임서버 IP키
        public const string ResourceVersion = "resourceversion"; // 이건 클라이언트가 소유중인 각 리소스 파일의 버전정보
        public const string ArrResourceFileURL = "arrresourcefileurl"; // 클라리언트가 소유중인 리소스 파일의 FileURL
        public const string LoginServerURL = "loginserverurl";

        // 클로즈드 서버용
        public const string ClosedServerBeginUtcTime = "closedserverbeginutctime"; // 클로즈드 서버 점검 시작시간
        public const string ClosedServerEndUtcTime = "closedserverendutctime"; // 클로즈드 서버 점검 종료시간
        public const string ClosedServerText = "closedservertext"; // 클로즈드 서버 점검 공지사항

        // 채팅의 ChattingServerURL
        public const string ChattingServerURL = "chattingserverurl";

        // 서버타입
        public const string BraveRix_ServerType = "servertype";

        // 결제단 연동
        public const string txid = "txid";
        public const string appid = "appid";
        public const string signdata = "signdata";
        public const string status = "status";
        public const string detail = "detail";
        public const string message = "message";

        // SelectOrderBillingList 에서 연동
        public const string count = "count";
        public const string product = "product";
        public const string log_time = "log_time";
        public const string product_id = "product_id";
        public const string charge_amount = "charge_amount";
        public const string tid = "tid";
        public const string detail_pname = "detail_pname";
        public const string bp_info = "bp_info";

        // 쿠폰발급
        public const string productCode = "productCode";
        public const string CouponCode = "couponcode";
        public const string PaidSecretKey = "paidsecretkey";

        // 이벤트 쿠폰 발급
        public const string IsPresent = "ispresent";
        /// <summary>
        /// OpponentUID has an all-lower-case value while OpponentPID keeps mixed case, so the two
        /// related keys do not follow one casing rule.
        /// </summary>
        public const string OpponentUID = "opponentuid";
        public const string OpponentPID = "OpponentPID";

        public const string ArrNoticeURL = "arrnoticeurl";
        public const string NoticeURL = "noticeurl";
        public const string IsRequiredNotice = "isrequirednotice";
    }
}
