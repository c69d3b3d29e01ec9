/*
 * The names under which the panels know message ids. Each id is taken from MsgType (the id table)
 * or, for the connection events that NetManager reports with negative ids, from ConnectMsg.
 */
using BookMsg;

public enum MESSAGE_ID
{
    CONNECT_SERVER = (int)ConnectMsg.Connect,
    DISCONTEND = (int)ConnectMsg.Disconnect,
    CONNECT_FAIL = (int)ConnectMsg.Failed,
    REC_BAG_INFO = (int)MsgType.REC_BAGINFO,
    REC_USE_CLOTH = (int)MsgType.REC_USECLOTH,
    REC_USE_PET = (int)MsgType.REC_USEPET,
    RECCHECKQUIT = (int)MsgType.REC_CHECKQUIT,
}

namespace BookMsg
{
    public enum MsgId
    {
        RecHeartId = (int)MsgType.REC_HEART,
    }

    public enum MsgID
    {
        EC_2DC_PK_FACE_CREATE_ROOM = (int)MsgType.REC_FACECREATEROOM,
        EC_2DC_PK_FACE_JOIN_ROOM = (int)MsgType.REC_FACEJOINROOM,
        EC_2DC_PK_FACE_WATCH_ROOM = (int)MsgType.REC_FACEWATCHROOM,
    }

    /// <summary>
    /// Passed to MessageManager.register without a cast, so plain int constants.
    /// </summary>
    public static class MessageID
    {
        public const int ON_INTERSCHOLASTIC_ROOM_INFO = (int)MsgType.OnInterscholasticRoomInfo;
        public const int ON_INTERSCHOLASTIC_ANSWER = (int)MsgType.OnInterscholasticAnswer;
        public const int ON_INTERSCHOLASTIC_PLAYER_INFO = (int)MsgType.OnInterscholasticPlayerInfo;
        public const int ON_INTERSCHOLASTIC_WATCHER_JOIN = (int)MsgType.OnInterscholasticWatcherJoin;
        public const int ON_INTERSCHOLASTIC_WATCHER_LEAVE = (int)MsgType.OnInterscholasticWatcherLeave;
    }
}

namespace Server
{
    public enum ClientReqMsgId
    {
        schoolpk_signup = (int)BookMsg.MsgType.REQ_SCHOOLPK_SIGUNUP,
        schoolpk_cancel_signup = (int)BookMsg.MsgType.REQ_SCHOOLPK_CANCEL_SIGUNUP,
        schoolpk_enter_match = (int)BookMsg.MsgType.REQ_SCHOOLPK_ENTER_MATCH,
        schoolpk_leave_match = (int)BookMsg.MsgType.REQ_SCHOOLPK_LEAVE_MATCH,
        schoolpk_selection = (int)BookMsg.MsgType.REQ_SCHOOLPK_SELECTION,
        schoolpk_selection_end = (int)BookMsg.MsgType.REQ_SCHOOLPK_SELECTION_END,
        schoolpk_elimination = (int)BookMsg.MsgType.REQ_SCHOOLPK_ELIMINATION,
        schoolpk_elimination_detail = (int)BookMsg.MsgType.REQ_SCHOOLPK_ELIMINATION_DETAIL,
        schoolpk_rank = (int)BookMsg.MsgType.REQ_SCHOOLPK_RANK,
    }
}
