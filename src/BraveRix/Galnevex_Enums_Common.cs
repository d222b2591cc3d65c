/*
 * Declares the enums shared across features: push, server state and type, OS, version checks,
 * chatting errors, app IDs and store types. Several start with an _Invalid member at -1 so that
 * the first real member is 0. Most end with a _Count or Count member equal to the number of real
 * members, usable as a loop bound or array size, so new members belong before it. Members take
 * implicit numbers, so inserting one mid-list shifts every later value.
 */
using BraveRix;

namespace BraveRix
{
    public enum ePushTextID
    {
        ePushTextID_Invalid = -1,
        ePushTextID_ChangeRanking,
        ePushTextID_Count
    };

    /// <summary>
    /// The byte base type limits these values to 0 through 255.
    /// </summary>
    public enum eServerState : byte
    {
        Closed, // 점검
        Running, // 정상동작
        Count
    };



    public enum eServerType : byte
    {
        eServerType_Dev,
        eServerType_Real,
        eServerType_Review,
        eServerType_Count
    };

    /// <summary>
    /// eOSType and ePushOSType list the platforms in opposite order: Android is 0 here but 1 in
    /// ePushOSType. Casting a value from one enum to the other swaps the platform.
    /// </summary>
    public enum eOSType
    {
        eOSType_Invalid = -1,
        eOSType_Android,
        eOSType_IOS,

        eOSType_Count
    };

    public enum ePushOnOff
    {
        ePushOnOff_OFF,
        ePushOnOff_ON
    };

    /// <summary>
    /// This enum starts at 0 with _Invalid, so a default zero value reads as Invalid and Success is
    /// 1. eVersionCheckErrorCode and eChattingErrorCode follow the same layout.
    /// </summary>
    public enum ePushErrorCode
    {
        ePushErrorCode_Invalid,
        ePushErrorCode_Success,
        ePushErrorCode_MsgIsNull,
        ePushErrorCode_AppIDIsInvalidate,
        ePushErrorCode_PushServiceInfoIsNull,
        ePushErrorCode_ExceptionOccurrence,
        ePushErrorCode_SecretKeyIsInvalidate,
        ePushErrorCode_WebServerNormalOperation,
        ePushErrorCode_AppIsPushServiceNoRun,
    };
    
    // 클라이언트 -> 서버
    public enum ePushOSType
    {
        ePushOSType_Invalid = -1,
        ePushOSType_IOS,
        ePushOSType_Android,
        ePushOSType_Both,
        ePushOSType_Count
    }

    // 버전체크 결과 기준
    public enum eVersionCheckType
    {
        eVersionCheckType_Invalid = -1,
        eVersionCheckType_LowVersion,
        eVersionCheckType_NormalVersion,
        eVersionCheckType_HighVersion,
        eVersionCheckType_ReviewVersion,
        eVersionCheckType_Count,
    };

    public enum eVersionCheckErrorCode
    {
        eVersionCheckErrorCode_Invalid,
        eVersionCheckErrorCode_Common_Successed,
        eVersionCheckErrorCode_Failed_Unknow,
        eVersionCheckErrorCode_Failed_LowClientVersion,
        eVersionCheckErrorCode_Failed_ClosedServer,
    };

    public enum eChattingErrorCode
    {
        Invalid,
        Common_Successed,
        Failed_Unknow,
        Failed_Invalid_Notify_Secretkey,
        Failed_FullUser_In_TargetChannel,
        Failed_Invalid_ChattingServerMgr_Secretkey,
    };

    public enum eAppID
    {
        eAppID_Invalid = -1,
        eAppID_CheerySports,
        eAppID_HellGate, // 지옥강림은 멈춤상태 이므로 다시 사용하려면 서버 단 그루핑을 변경해야한다, 2014/08/18
        eAppID_HalloWeen,
        eAppID_GunZombie2forGlu,
        eAppID_ZZBforKakao,
        eAppID_ZZBforFaceBook,
        eAppID_Muhansangsa,
        eAppID_WinterSports,
        eAppID_BowlingKing,
        eAppID_CheerySportsForBand,
        eAppID_CheerySportsTaiwan,
        eAppID_PuzzleForKakao,
        eAppID_CheeryBubbleForKakao,
        eAppID_MuhanForUSA,
        eAppID_MuhanForJapan,
        eAppID_GunZombie2Renew,
        eAppID_BowlingKingForKakao,
        eAppID_MuhanForChina,

        /// <summary>
        /// eAppID_Count is 18, the number of IDs from eAppID_CheerySports (0) to
        /// eAppID_MuhanForChina (17).
        /// </summary>
        eAppID_Count
    };

    public enum eStoreType
    {
        eStoreType_Invalid = -1,
        eStoreType_Android,
        eStoreType_IOS,
        eStoreType_Tstore,
        eStoreType_NaverApp,
        eStoreType_Facebook,
        eStoreType_Amazon,
        eStoreType_Wasabii,   // https://wstore.kr/kr/home, KG 모빌리언스
        eStoreType_KTolleh, // 케이티 올레마켓
        eStoreType_Count
    };
}
