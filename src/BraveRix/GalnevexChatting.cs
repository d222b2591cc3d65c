/*
 * Collects the string constants of the chatting protocol. These are the secret-key field names and
 * their values, the protocol names that pair each request with an "_ack" reply, the manager join
 * and user online/offline notices, and the common argument field names. A message names its
 * protocol under the ProtocolName key and carries its data under the keys in the Common group.
 * Both ends must use identical strings.
 */
using BraveRix;

namespace BraveRix
{
    public class GalnevexChatting
    {
        // 고정 비밀키
        public const string Notify_Secretkey = "notify_secretkey";
        public const string ChattingServerMgr_Secretkey = "chattingservermgr_secretkey";
        /// <summary>
        /// Each _Value constant pairs with the field-name constant above it, and eChattingErrorCode
        /// has a separate failure code for each of the two keys.
        /// </summary>
        public const string Notify_Secretkey_Value = "NOTIFY_SECRET_KEY_PLACEHOLDER";
        public const string ChattingServerMgr_Secretkey_Value = "CHATTING_SERVER_MGR_SECRET_KEY_PLACEHOLDER";

        public const string Server_To_Client_Notify = "server_to_client_notify";
        public const string Server_To_Client_Notify_Ack = "server_to_client_notify_ack";

        public const string ProtocolName = "protocolname"; // 서버에서 클라이언트와 통신 요청할 때 프로토클명 보낸다.

        public const string Connection_ACK = "connection_ack";

        /// <summary>
        /// Only the constant names carry the _REQ suffix; the request values themselves have none.
        /// Each reply value is the request value with "_ack" appended.
        /// </summary>
        public const string Public_Channel_Join_REQ = "public_channel_join";
        public const string Public_Channel_Join_ACK = "public_channel_join_ack";

        public const string Public_Channel_Chatting_REQ = "public_channel_chatting";
        public const string Public_Channel_Chatting_ACK = "public_channel_chatting_ack";

        public const string Get_Online_User_Cnt_REQ = "get_online_user_cnt";
        public const string Get_Online_User_Cnt_ACK = "get_online_user_cnt_ack";

        public const string Public_Channel_Message = "public_channel_message";
        public const string Notify = "notify";

        // ChattingServerMgr에서 요구하는 프로토콜
        public const string ChattingServerMgr_Join_REQ = "chattingserver_manager_join_req";
        public const string ChattingServerMgr_Join_ACK = "chattingserver_manager_join_ack";
        public const string User_OnLine_Notify = "user_online_notify";
        public const string User_OffLine_Notify = "user_offline_notify";

        // Common
        public const string Args = "args";
        public const string Result = "result";
        public const string ErrorCode = "errorcode";
        public const string Channel = "channel";
        public const string Message = "message";
        public const string NotifyID = "notifyid";
        public const string NotifyBody = "notifybody";

        public const string UserKey = "userkey";
        public const string OnlineUserCnt = "onlineusercnt";

        public const string ArrUserKey = "arruserkey";
    }
}
