/*
 * Numeric ids for every message between client and server, grouped by feature in blocks of
 * hundreds. A reply usually shares the last digits of its request: hall, match, room, face, school
 * contest and inter-school contest replies add 10000 (1000 to 11000, 3402 to 13402), while
 * account, shop, rank, book and exam replies add 20000 (2000 to 22000). Ids with no request, such
 * as the ON_ and On ids, mostly sit in the 23xxx range. The enum is internal, so only its own
 * assembly sees it.
 */
namespace BookMsg
{
    internal enum MsgType
    {
        /// <summary>
        /// The error reply stands apart from every request block and pairs with no request.
        /// </summary>
        REC_ERROR = 1,
        /// <summary>
        /// Heartbeat pair, the first of the 1xxx hall block: 1000 plus 10000 gives 11000.
        /// </summary>
        REQ_HEART = 1000,
        REC_HEART = 11000,
        REQ_ENTERHALL = 1001,
        REC_ENTERHALL = 11001,
        REQ_PVPRANK = 1002,
        REC_PVPRANK = 11002,
        REQ_CLASSPVPINFO = 1003,
        REC_CLASSPVPINFO = 11003,
        REQ_BRAINPOINT = 1004,
        REC_BRAINPOINT = 11004,
        REQ_QUITHALL = 1005,
        REC_QUITHALL = 11005,
        REQ_PVPINFO = 1006,
        REC_PVPINFO = 11006,
        /// <summary>
        /// Auto-matching and its cancellation; REC_CANCELAUTOMATCH is 1011 plus 10000.
        /// </summary>
        REQ_AUTOMATCH = 1010,
        REC_AUTOMATCH = 11010,
        REQ_CANCELAUTOMATCH = 1011,
        REC_CANCELAUTOMATCH = 11011,
        REQ_PVPBOOKS = 1012,
        REC_PVPBOOKS = 11012,
        REQ_FRIENDLIST = 1101,
        REC_FRIENDLIST = 11101,
        REQ_SEARCHPLAYER = 1102,
        REC_SEARCHPLAYER = 11102,
        REQ_ADDFRIEND = 1103,
        REC_ADDFRIEND = 11103,
        REQ_FRIENDAPPLY = 1104,
        REC_FRIENDAPPLY = 11104,
        REQ_REPLYFRIENDAPPLY = 1105,
        REC_REPLYFRIENDAPPLY = 11105,
        REQ_DELFRIEND = 1106,
        REC_DELFRIEND = 11106,
        REQ_FRIENDSTATE = 1110,
        REC_FRIENDSTATE = 11110,
        REQ_CHECKQUIT = 1111,
        REC_CHECKQUIT = 11111,
        REQ_CHALLENGEFRIEND = 1201,
        REC_CHALLENGEFRIEND = 11201,
        /// <summary>
        /// REC_CHALLENGEINFO has no request id; 1202 is unused, so it comes without a matching REQ.
        /// </summary>
        REC_CHALLENGEINFO = 11202,
        REQ_CHALLENGEREPLY = 1203,
        REC_CHALLENGEREPLY = 11203,
        REQ_CLASSMATCHINFO = 1211,
        REC_CLASSMATCHINFO = 11211,
        /// <summary>
        /// System matching: REQ_SYSTEMMATCH 1220 is answered by REC_SYSTEMMATCH, while
        /// REC_MATCHRESULT 11221 has no request of its own.
        /// </summary>
        REQ_SYSTEMMATCH = 1220,
        REC_SYSTEMMATCH = 11220,
        REC_MATCHRESULT = 11221,
        REQ_CANCELMATCH = 1222,
        REC_CANCELMATCH = 11222,
        REQ_FACECREATEROOM = 1230,
        REC_FACECREATEROOM = 11230,
        REQ_FACEJOINROOM = 1231,
        REC_FACEJOINROOM = 11231,
        REQ_FACEWATCHROOM = 1232,
        REC_FACEWATCHROOM = 11232,
        REQ_ROOMINFO = 1300,
        REC_ROOMINFO = 11300,
        /// <summary>
        /// REC_ROOMJOIN 11310 has no request id; quitting and disbanding take the following slots.
        /// </summary>
        REC_ROOMJOIN = 11310,
        REQ_QUITROOM = 1311,
        REC_QUITROOM = 11311,
        REQ_DISBANDROOM = 1312,
        REC_DISBANDROOM = 11312,
        REQ_BEGINMATCH = 1320,
        REC_BEGINMATCH = 11320,
        /// <summary>
        /// REQ_MATCHREADY 1400 pairs by number with REC_MATCHINFO 11400, not with a same-named
        /// reply.
        /// </summary>
        REQ_MATCHREADY = 1400,
        REC_MATCHINFO = 11400,
        REQ_ANSWER = 1401,
        REC_ANSWER = 11401,
        /// <summary>
        /// Match end and match error ids have no request counterparts.
        /// </summary>
        REC_MATCHOVER = 11402,
        REC_MATCHERROR = 11420,
        /// <summary>
        /// Account block: 2xxx requests get 22xxx replies, so 2000 plus 20000 gives 22000.
        /// </summary>
        REQ_LOGIN = 2000,
        REC_LOGIN = 22000,
        REQ_GETUSERID = 2001,
        REC_GETUSERID = 22001,
        REQ_GETUSERPINYIN = 2002,
        REC_GETUSERPINYIN = 22002,
        REQ_LOGOUT = 2010,
        REC_LOGOUT = 22010,
        REQ_CHANGEPWD = 2100,
        REC_CHANGEPWD = 22100,
        REQ_READBOOKCOUNT = 2101,
        REC_READBOOKCOUNT = 22101,
        REQ_BAGINFO = 2110,
        REC_BAGINFO = 22110,
        REQ_USECLOTH = 2111,
        REC_USECLOTH = 22111,
        REQ_USEPET = 2112,
        REC_USEPET = 22112,
        REQ_MALLINFO = 2120,
        REC_MALLINFO = 22120,
        REQ_BUYITEM = 2121,
        REC_BUYITEM = 22121,
        REQ_RANKBOOK = 2130,
        REC_RANKBOOK = 22130,
        REQ_RANKGRADE = 2131,
        REC_RANKGRADE = 22131,
        REQ_RANKCLASS = 2132,
        REC_RANKCLASS = 22132,
        REQ_RANKCLASS2 = 2134,
        REC_RANKCLASS2 = 22134,
        REQ_RANKSC = 2135,
        REC_RANKSC = 22135,
        REQ_CHECKININFO = 2140,
        REC_CHECKININFO = 22140,
        REQ_CHECKIN = 2141,
        REC_CHECKIN = 22141,
        /// <summary>
        /// REQ_ANNOUNCEREAD 2150 and REQ_NOTICEREAD 2153 have no reply ids.
        /// </summary>
        REQ_ANNOUNCEREAD = 2150,
        REQ_STUDENTINFO = 2151,
        REC_STUDENTINFO = 22151,
        REQ_READBANKINFO = 2152,
        REC_READBANKINFO = 22152,
        REQ_NOTICEREAD = 2153,
        REQ_NOTICE = 2154,
        REC_NOTICE = 22154,
        /// <summary>
        /// REC_NEWNOTICE 22155 and REC_NEWTASK 22304 below have no request ids.
        /// </summary>
        REC_NEWNOTICE = 22155,
        REQ_BOOK = 2200,
        REC_BOOK = 22200,
        REQ_COLLECTBOOK = 2201,
        REC_COLLECTBOOK = 22201,
        REQ_CHAPTERINFO = 2210,
        REC_CHAPTERINFO = 22210,
        REQ_ANSWERBEGIN = 2220,
        REC_ANSWERBEGIN = 22220,
        REQ_ANSWEREND = 2221,
        REC_ANSWEREND = 22221,
        REQ_USEITEM = 2223,
        REC_USEITEM = 22223,
        REQ_EXAM = 2300,
        REC_EXAM = 22300,
        REQ_EXAMBEGIN = 2301,
        REC_EXAMBEGIN = 22301,
        REQ_EXAMEND = 2302,
        REC_EXAMEND = 22302,
        REQ_READTASK = 2303,
        REC_READTASK = 22303,
        REC_NEWTASK = 22304,
        REQ_SCHOOLBYMAC = 2400,
        REC_SCHOOLBYMAC = 22400,
        REQ_REGMAC = 2401,
        REC_REGMAC = 22401,
        REQ_REGFINGER = 2402,
        REC_REGFINGER = 22402,
        /// <summary>
        /// Face check block: 4xxx requests with 14xxx replies, adding 10000 rather than 20000.
        /// </summary>
        REQ_FACELIVENESS_ADDANDCHANGE = 4000,
        REC_FACELIVENESS_ADDANDCHANGE = 14000,
        REQ_FACELIVENESS_DELETE = 4001,
        REC_FACELIVENESS_DELETE = 14001,
        REQ_FACEDETECT_CHECK = 4002,
        REC_FACEDETECT_CHECK = 14002,
        /// <summary>
        /// These ids follow the 2xxx rule but sit out of numeric order; their numbers fall between
        /// other ids, for example 2133 between REQ_RANKCLASS 2132 and REQ_RANKCLASS2 2134.
        /// </summary>
        REQ_NEW_RANKGRADE = 2133,
        REC_NEW_RANKGRADE = 22133,
        REQ_NEW_SCHOOLBYMAC = 2403,
        REC_NEW_SCHOOLBYMAC = 22403,
        REQ_NEW_LOGIN = 2003,
        REC_NEW_LOGIN = 22003,
        REQ_TOURISTLOGOUT = 2005,
        REC_TOURISTLOGOUT = 22005,
        /// <summary>
        /// School contest block: 34xx requests, 134xx replies, and 234xx ids with no request.
        /// </summary>
        REQ_SCHOOLPK_TEACHER_CLASS = 3400,
        REC_SCHOOLPK_TEACHER_CLASS = 13400,
        REQ_SCHOOLPK_BOOKLIST = 3401,
        REC_SCHOOLPK_BOOKLIST = 13401,
        REQ_SCHOOLPK_CREATE_MATCH = 3402,
        REC_SCHOOLPK_CREATE_MATCH = 13402,
        /// <summary>
        /// Shares the low digits 3402 with match creation but sits in the 234xx range.
        /// </summary>
        REC_SCHOOLPK_CREATE_MATCH_STUDENT = 23402,
        REQ_SCHOOLPK_MATCH_LIST = 3410,
        REC_SCHOOLPK_MATCH_LIST = 13410,
        REQ_SCHOOLPK_SIGUNUP = 3411,
        REC_SCHOOLPK_SIGUNUP = 13411,
        REQ_SCHOOLPK_CANCEL_SIGUNUP = 3412,
        REC_SCHOOLPK_CANCEL_SIGUNUP = 13412,
        REQ_SCHOOLPK_ENTER_MATCH = 3413,
        REC_SCHOOLPK_ENTER_MATCH = 13413,
        REQ_SCHOOLPK_LEAVE_MATCH = 3414,
        REC_SCHOOLPK_LEAVE_MATCH = 13414,
        /// <summary>
        /// ON_ ids in this block have no REQ counterpart with the same low digits.
        /// </summary>
        ON_SCHOOLPK_MATCH_STATE = 23415,
        REQ_SCHOOLPK_SELECTION = 3420,
        REC_SCHOOLPK_SELECTION = 13420,
        REC_SCHOOLPK_SELECTION_BEGIN = 13421,
        REQ_SCHOOLPK_SELECTION_END = 3422,
        REC_SCHOOLPK_SELECTION_END = 13422,
        ON_SCHOOLPK_SELECTION_SCORE = 23423,
        REQ_SCHOOLPK_ELIMINATION = 3430,
        REC_SCHOOLPK_ELIMINATION = 13430,
        REC_SCHOOLPK_ELIMINATION_BEGIN = 13431,
        ON_SCHOOLPK_ELIMINATION_SCORE = 23432,
        ON_SCHOOLPK_MATCH_PASS = 23433,
        ON_SCHOOLPK_MATCH_CHAMPION = 23434,
        REQ_SCHOOLPK_ELIMINATION_DETAIL = 3435,
        REC_SCHOOLPK_ELIMINATION_DETAIL = 13435,
        /// <summary>
        /// REC_SCHOOLPK_ELIMINATION_RESULT 23435 shares its low digits with the detail request 3435
        /// but is a separate id from REC_SCHOOLPK_ELIMINATION_DETAIL 13435.
        /// </summary>
        REC_SCHOOLPK_ELIMINATION_RESULT = 23435,
        REC_SCHOOLPK_PEOPLE_COUNT = 23436,
        /// <summary>
        /// REQ_SCHOOLPK_QUIT_HALL 3437 has no reply id.
        /// </summary>
        REQ_SCHOOLPK_QUIT_HALL = 3437,
        REQ_SCHOOLPK_RANK = 3440,
        REC_SCHOOLPK_RANK = 13440,
        /// <summary>
        /// Inter-school contest block uses PascalCase names with mostly the same scheme: 35xx
        /// requests, 135xx replies, 235xx On ids.
        /// </summary>
        ReqInterscholasticMatchList = 3500,
        RecInterscholasticMatchList = 13500,
        ReqInterscholasticMatchDetail = 3501,
        RecInterscholasticMatchDetail = 13501,
        ReqInterscholasticSchoolPlayer = 3502,
        RecInterscholasticSchoolPlayer = 13502,
        ReqInterscholasticLike = 3503,
        RecInterscholasticLike = 13503,
        ReqInterscholasticEnterMatch = 3510,
        RecInterscholasticEnterMatch = 13510,
        ReqInterscholasticLeaveMatch = 3511,
        RecInterscholasticLeaveMatch = 13511,
        OnInterscholasticMatchState = 23512,
        ReqInterscholasticMatchStageInfo = 3520,
        RecInterscholasticMatchStageInfo = 13520,
        OnInterscholasticBegin = 23521,
        OnInterscholasticScore = 23522,
        OnInterscholasticPass = 23523,
        OnInterscholasticChampion = 23524,
        ReqInterscholasticRank = 3525,
        RecInterscholasticRank = 13525,
        ReqInterscholasticAchievement = 3526,
        RecInterscholasticAchievement = 13526,
        ReqInterscholasticWatch = 3527,
        ReqInterscholasticSelectionRank = 3528,
        RecInterscholasticSelectionRank = 13528,
        /// <summary>
        /// ReqInterscholasticReady 3530 and ReqInterscholasticAnswer 3531 pair with On ids 23530
        /// and 23531 rather than Rec ids.
        /// </summary>
        ReqInterscholasticReady = 3530,
        OnInterscholasticRoomInfo = 23530,
        ReqInterscholasticAnswer = 3531,
        OnInterscholasticAnswer = 23531,
        OnInterscholasticPlayerInfo = 23532,
        /// <summary>
        /// Watcher join has only an On id; watcher leave has both a request and an On id.
        /// </summary>
        OnInterscholasticWatcherJoin = 23535,
        ReqInterscholasticWatcherLeave = 3536,
        OnInterscholasticWatcherLeave = 23536,
    }
}
