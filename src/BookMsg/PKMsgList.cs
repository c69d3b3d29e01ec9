/*
 * Defines the client-side messages for a school PK competition: signup, entering and leaving a
 * match, a selection round, an elimination round with rooms and a class schedule, result pushes,
 * and a rank request. Request classes set protocol_id in their constructor, and their packData
 * writes the header, then the fields, then the tail. Receive classes wrap the incoming byte array
 * in a ByteArray at offset 0 and decode it at once through getData, reading the header and then
 * each field in a fixed order. Lists on the wire are prefixed by a ushort count. Elimination rooms
 * are decoded into the shared SchoolPKEliminationInfo type, and schedule rounds into
 * SchoolPKScheduleInfo.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using Server;


namespace BookMsg
{
    #region 校园PK赛
    /// <summary>
    /// Reply holding the list of matches; the field comments above give the wire order of one match
    /// record.
    /// </summary>
    public class RecSchoolPKMatchList : MsgHead
    {
        // ushort 个数 
        // uint id
        // byte match_type, SchoolPKMatchType
        // byte state, SchoolPKMatchState
        // byte cur_stage , <=0 表示赛事都未开始，否则表示当前赛事处于第几阶段
        // byte all_stage, <=0 表示赛事都未开始，否则表示赛事共有多少阶段
        // ushort book_num, 选择书本 数目
        // uint book_id, 选择的书本
        // 比赛开始时间
        // grade_id 年级id
        // grade 年级
        // class_id 班级id
        // class_no 班级
        // playerCount 赛事报名人数
        // signup
        public List<SchoolPKMatchInfo> listMatch = new List<SchoolPKMatchInfo>();
        /// <summary>
        /// Decoding runs in the constructor, so a new instance already holds every match in the
        /// buffer.
        /// </summary>
        public RecSchoolPKMatchList(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
        }

        /// <summary>
        /// Reads a ushort match count, then one variable-length record per match. Because each
        /// record carries its own book list, every field must be read in exactly this order for the
        /// next match to line up. For example, with a count of 2 where the first match has book_num
        /// 3, three uint book ids are read before that match's beginTime, and only then does the
        /// second match start.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            base.getHeader(ba);
            // If the count read is 0, the loop does not run and listMatch stays empty.
            ushort num = 0;
            ba.read(ref num);
            for (int i = 0; i < num; ++i)
            {
                SchoolPKMatchInfo info = new SchoolPKMatchInfo();
                ba.read(ref info.matchId);
                ba.read(ref info.matchType);
                ba.read(ref info.state);
                ba.read(ref info.curStage);
                ba.read(ref info.allStage);
                // book_id is reused on every pass; List<uint>.Add stores a copy of the value, so
                // earlier entries are not overwritten.
                ushort book_num = 0;
                uint book_id = 0;
                ba.read(ref book_num);
                for (int j=0; j<book_num; ++j)
                {
                    ba.read(ref book_id);
                    info.listBooks.Add(book_id);
                }
                // The fields from beginTime to signup follow the book list, so they can only be
                // read once all book ids are consumed.
                ba.read(ref info.beginTime);
                ba.read(ref info.gradeId);
                ba.read(ref info.gradeNo);
                ba.read(ref info.classId);
                ba.read(ref info.classNo);
                ba.read(ref info.playerCount);
                ba.read(ref info.signup);
                listMatch.Add(info);
            }
        }
    }
    #endregion

    #region 报名
    // 报名PK赛
    public class ReqSchoolPKSignup : MsgHead
    {
        // uint matchId
        public uint matchId;
        /// <summary>
        /// The caller sets matchId after construction and before packData is called.
        /// </summary>
        public ReqSchoolPKSignup()
        {
            this.protocol_id = (uint)ClientReqMsgId.schoolpk_signup;
        }
        /// <summary>
        /// The tail is written after the payload, so any new field has to be written between
        /// packHeader and packTail.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            base.packHeader(ba);
            ba.write(matchId);
            base.packTail(ba);
        }
    }

    public class RecSchoolPKSignup : MsgHead
    {
        // byte result
        // string msg
        // uint matchId
        // ushort playerCount
        public byte result;
        /// <summary>
        /// Initialised to string.Empty, so msg is not null even before it is read.
        /// </summary>
        public string msg = string.Empty;
        public uint matchId;
        public ushort playerCount;
        public RecSchoolPKSignup(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
        }
        /// <summary>
        /// Reads result, msg, matchId, playerCount in that order after the header.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            base.getHeader(ba);
            ba.read(ref result);
            ba.read(ref msg);
            ba.read(ref matchId);
            ba.read(ref playerCount);
        }
    }
    // 取消报名
    public class ReqSchoolPKCancelSignup : MsgHead
    {
        public uint matchId;
        /// <summary>
        /// The payload layout is the same as ReqSchoolPKSignup; only the protocol id differs.
        /// </summary>
        public ReqSchoolPKCancelSignup()
        {
            this.protocol_id = (uint)ClientReqMsgId.schoolpk_cancel_signup;
        }
        public override void packData(ByteArray ba)
        {
            base.packHeader(ba);
            ba.write(matchId);
            base.packTail(ba);
        }
    }
    public class RecSchoolPKCancelSignup : MsgHead
    {
        public byte result;
        public string msg = string.Empty;
        public uint matchId;
        public ushort playerCount;
        public RecSchoolPKCancelSignup(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
        }
        /// <summary>
        /// The layout is the same as RecSchoolPKSignup: result, msg, matchId, playerCount.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            base.getHeader(ba);
            ba.read(ref result);
            ba.read(ref msg);
            ba.read(ref matchId);
            ba.read(ref playerCount);
        }
    }
    #endregion

    #region 赛前准备
    // 进入PK赛
    public class ReqSchoolPKEnterMatch : MsgHead
    {
        public uint matchId;
        /// <summary>
        /// Sent as a single byte right after matchId.
        /// </summary>
        public byte needPlayerList;
        public ReqSchoolPKEnterMatch()
        {
            this.protocol_id = (uint)ClientReqMsgId.schoolpk_enter_match;
        }
        /// <summary>
        /// Writes matchId, then needPlayerList, between the header and the tail.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            base.packHeader(ba);
            ba.write(matchId);
            ba.write(needPlayerList);
            base.packTail(ba);
        }
    }

    // 参赛者信息
    public class SchoolPKPlayerInfo
    {
        // attacker_uid
        // name
        // hero_id
        // sex
        // classid
        // classno
        public uint userId;
        public string userName = string.Empty;
        /// <summary>
        /// Filled from the third field of each player record, between userName and sex.
        /// </summary>
        public uint clothId;
        public byte sex;
        public uint classId;
        public byte classNo;
    }

    public class RecSchoolPKEnterMatch : MsgHead
    {
        public byte result;
        public string msg = string.Empty;
        public uint matchId;
        public List<SchoolPKPlayerInfo> listPlayer = new List<SchoolPKPlayerInfo>();
        public RecSchoolPKEnterMatch(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
        }

        /// <summary>
        /// The player list is read after result, msg and matchId whatever result holds; a count of
        /// 0 leaves listPlayer empty. Each player record has six fields, read in the same order as
        /// SchoolPKPlayerInfo declares them.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            base.getHeader(ba);
            ba.read(ref result);
            ba.read(ref msg);
            ba.read(ref matchId);
            ushort num = 0;
            ba.read(ref num);
            for (int i = 0; i < num; ++i)
            {
                SchoolPKPlayerInfo info = new SchoolPKPlayerInfo();
                ba.read(ref info.userId);
                ba.read(ref info.userName);
                ba.read(ref info.clothId);
                ba.read(ref info.sex);
                ba.read(ref info.classId);
                ba.read(ref info.classNo);
                listPlayer.Add(info);
            }
        }
    }

    public class ReqSchoolPKLeaveMatch : MsgHead
    {
        public uint matchId;
        public ReqSchoolPKLeaveMatch()
        {
            this.protocol_id = (uint)ClientReqMsgId.schoolpk_leave_match;
        }
        /// <summary>
        /// Sends only matchId.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            base.packHeader(ba);
            ba.write(matchId);
            base.packTail(ba);
        }
    }

    public class RecSchoolPKLeaveMatch : MsgHead
    {
        public byte result;
        public string msg = string.Empty;
        public RecSchoolPKLeaveMatch(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
        }

        /// <summary>
        /// The reply carries only result and msg after the header.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            base.getHeader(ba);
            ba.read(ref result);
            ba.read(ref msg);
        }
    }
    #endregion

    #region 通知比赛状态变化
    // 状态切换
    public class OnSchoolPKMatchState : MsgHead
    {
        // state AnswerState
        // stage第几阶段
        public uint matchId;
        public byte state;
        public byte stage;
        public string beginTime = string.Empty;
        public string allStage = string.Empty;
        public OnSchoolPKMatchState(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
        }

        /// <summary>
        /// beginTime and allStage are read here as strings, so they use ByteArray's string reading
        /// rather than a numeric read.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            base.getHeader(ba);
            ba.read(ref matchId);
            ba.read(ref state);
            ba.read(ref stage);
            ba.read(ref beginTime);
            ba.read(ref allStage);
        }
    }
    #endregion

    #region 海选赛
    // 开始比赛
    public class ReqSchoolPKSelection : MsgHead
    {
        public uint matchId;
        public ReqSchoolPKSelection()
        {
            this.protocol_id = (uint)ClientReqMsgId.schoolpk_selection;
        }
        /// <summary>
        /// Sends only the match id to start this round.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            base.packHeader(ba);
            ba.write(matchId);
            base.packTail(ba);
        }
    }

    // 查看排名
    public class SchoolPKSelectionInfo
    {
        // userId
        // score
        // time
        public uint userId;
        /// <summary>
        /// score is a byte (0 to 255) and time is a ushort (0 to 65535).
        /// </summary>
        public byte score;
        public ushort time;
    }

    public class RecSchoolPKSelection : MsgHead
    {
        public List<SchoolPKSelectionInfo> listSelection = new List<SchoolPKSelectionInfo>();
        public bool isComplete;
        public RecSchoolPKSelection(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
        }

        /// <summary>
        /// Reads a ushort count and then one (userId, score, time) triple per entry.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            base.getHeader(ba);
            ushort num = 0;
            ba.read(ref num);
            for (int i = 0; i < num; ++i)
            {
                SchoolPKSelectionInfo info = new SchoolPKSelectionInfo();
                ba.read(ref info.userId);
                ba.read(ref info.score);
                ba.read(ref info.time);
                listSelection.Add(info);
            }
        }
    }

    // 开始比赛
    public class RecSchoolPKSelectionBegin : MsgHead
    {
        // matchId
        // ushort 题目数
        // [bookID, questionID]
        public uint matchId;
        public List<QuestionInfo> listQuestion = new List<QuestionInfo>();
        public RecSchoolPKSelectionBegin(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
        }

        /// <summary>
        /// Reads matchId, then a ushort count of (bookID, questionID) pairs, each put into a new
        /// QuestionInfo in the order received.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            base.getHeader(ba);
            ba.read(ref matchId);
            ushort num = 0;
            ba.read(ref num);
            for (int i = 0; i < num; ++i)
            {
                QuestionInfo info = new QuestionInfo();
                ba.read(ref info.bookID);
                ba.read(ref info.questionID);
                listQuestion.Add(info);
            }
        }
    }

    // 结束比赛
    public class ReqSchoolPKSelectionEnd : MsgHead
    {
        // book_xc_right
        public uint matchId;
        /// <summary>
        /// Written as a ushort after matchId.
        /// </summary>
        public ushort right;
        public ReqSchoolPKSelectionEnd()
        {
            this.protocol_id = (uint)ClientReqMsgId.schoolpk_selection_end;
        }
        /// <summary>
        /// Writes matchId, then right.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            base.packHeader(ba);
            ba.write(matchId);
            ba.write(right);
            base.packTail(ba);
        }
    }

    public class RecSchoolPKSelectionEnd : MsgHead
    {
        // book_xc_score
        public byte result;
        public string msg = string.Empty;
        public byte score;
        public RecSchoolPKSelectionEnd(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
        }

        /// <summary>
        /// Reads result, msg, then a single-byte score.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            base.getHeader(ba);
            ba.read(ref result);
            ba.read(ref msg);
            ba.read(ref score);
        }
    }
    #endregion

    #region 通知得分
    public class OnSchoolPKSelectionScore : MsgHead
    {
        // userid
        // score
        // time
        public uint matchId;
        public uint userId;
        public byte score;
        public ushort time;
        public OnSchoolPKSelectionScore(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
        }

        /// <summary>
        /// A pushed single entry: matchId, followed by the same userId, score, time triple that a
        /// selection ranking entry carries.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            base.getHeader(ba);
            ba.read(ref matchId);
            ba.read(ref userId);
            ba.read(ref score);
            ba.read(ref time);
        }
    }
    #endregion

    #region 刺客赛
    // 查看刺客赛对阵详情
    public class ReqSchoolPKEliminationDetail : MsgHead
    {
        public uint matchId;
        public byte stage;
        public uint ucid;
        public ReqSchoolPKEliminationDetail()
        {
            this.protocol_id = (uint)ClientReqMsgId.schoolpk_elimination_detail;
        }
        /// <summary>
        /// Writes matchId, stage, ucid in that order.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            base.packHeader(ba);
            ba.write(matchId);
            ba.write(stage);
            ba.write(ucid);
            base.packTail(ba);
        }
    }

    public class RecSchoolPKEliminationDetail : MsgHead
    {
        public List<SchoolPKEliminationInfo> listElimination = new List<SchoolPKEliminationInfo>();
        public uint mvp;
        public RecSchoolPKEliminationDetail(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
        }

        /// <summary>
        /// Reads a ushort room count, nine fields per room, and then mvp. mvp comes after the list,
        /// so every room must be read first. Rooms here are not passed through sort, so userId1 and
        /// userId2 stay in the order received.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            base.getHeader(ba);
            ushort num = 0;
            ba.read(ref num);
            for (int i = 0; i < num; ++i)
            {
                SchoolPKEliminationInfo info = new SchoolPKEliminationInfo();
                ba.read(ref info.roomId);
                ba.read(ref info.roomState);
                ba.read(ref info.userId1);
                ba.read(ref info.score1);
                ba.read(ref info.state1);
                ba.read(ref info.userId2);
                ba.read(ref info.score2);
                ba.read(ref info.state2);
                ba.read(ref info.winner);
                listElimination.Add(info);
            }
            ba.read(ref mvp);
        }
    }

    // 查看刺客赛赛程安排
    public class ReqSchoolPKElimination : MsgHead
    {
        public uint matchId;
        public byte stage;
        public ReqSchoolPKElimination()
        {
            this.protocol_id = (uint)ClientReqMsgId.schoolpk_elimination;
        }
        public override void packData(ByteArray ba)
        {
            base.packHeader(ba);
            ba.write(matchId);
            ba.write(stage);
            base.packTail(ba);
        }
    }

    public class SchoolPKEliminationInfo
    {
        /// <summary>
        /// 房间id
        /// ushort 房间数
        /// [房间信息]
        /// [
        ///     room_id
        ///     state RoomState
        ///     attacker_uid1
        ///     score1??不一定需要
        ///     state1??不一定需要
        ///     attacker_uid2
        ///     score2??不一定需要
        ///     state2??不一定需要
        ///     pk_winner 如果比赛结束则会有胜利者如果房间战斗未结束则为0
        /// ]
        /// attacker_uid_mvp
        /// 
        /// 刺客赛赛程安排
        /// ushort 轮数
        /// [轮信息]
        ///     byte 阶段 PKEliminationType
        ///     uint 班级队id1
        ///     byte classNo1
        ///     uint 班级队id2
        ///     byte classNo2
        ///     uint winner
        ///     ushort 房间数
        ///     [房间信息]
        /// [
        ///     room_id
        ///     state RoomState
        ///     attacker_uid1
        ///     score1??不一定需要
        ///     state1??不一定需要
        ///     attacker_uid2
        ///     score2??不一定需要
        ///     state2??不一定需要
        ///     pk_winner 如果比赛结束则会有胜利者如果房间战斗未结束则为0
        ///  ]
        ///  ]
        /// </summary>
        public uint roomId;
        /// <summary>
        /// roomState is kept as read and is not affected by sort or exchange.
        /// </summary>
        public byte roomState;
        public uint userId1;
        public byte score1;
        public byte state1;
        public uint userId2;
        public byte score2;
        public byte state2;
        /// <summary>
        /// winner holds an id, not a slot, so it stays correct when the two players are swapped.
        /// </summary>
        public uint winner;
        /// <summary>
        /// Puts the smaller user id in slot 1. For example, with userId1=7 and userId2=3, exchange
        /// runs; afterwards userId1=3 and holds the former score2 and state2.
        /// </summary>
        public void sort()
        {
            if (userId2 < userId1)
                exchange();
        }
        /// <summary>
        /// Swaps id, score and state together so each player keeps their own values; a new
        /// per-player field must be swapped here as well.
        /// </summary>
        public void exchange()
        {
            uint tmpId = userId1;
            userId1 = userId2;
            userId2 = tmpId;
            byte tmpScore = score1;
            score1 = score2;
            score2 = tmpScore;
            byte tmpState = state1;
            state1 = state2;
            state2 = tmpState;
        }
    }
    /// <summary>
    /// One round in the elimination schedule: two class teams, the winner, and that round's rooms.
    /// </summary>
    public class SchoolPKScheduleInfo
    {
        public byte stage;
        public uint userclassId1;
        public byte classNo1;
        public uint userclassId2;
        public byte classNo2;
        public uint winner;
        /// <summary>
        /// Puts the smaller class team id first and moves classNo with it. winner and
        /// listPKElimination are left unchanged.
        /// </summary>
        public void sort()
        {
            if (userclassId2 < userclassId1)
                exchange();
        }
        public void exchange()
        {
            uint tmp = userclassId1;
            userclassId1 = userclassId2;
            userclassId2 = tmp;
            byte tmpNo = classNo1;
            classNo1 = classNo2;
            classNo2 = tmpNo;
        }
        /// <summary>
        /// Rooms for this round, filled by RecSchoolPKElimination in wire order.
        /// </summary>
        public List<SchoolPKEliminationInfo> listPKElimination = new List<SchoolPKEliminationInfo>();
    }

    public class RecSchoolPKElimination : MsgHead
    {
        public List<SchoolPKEliminationInfo> listElimination = new List<SchoolPKEliminationInfo>();
        public uint mvp;
        public List<SchoolPKScheduleInfo> listSchedule = new List<SchoolPKScheduleInfo>();
        public RecSchoolPKElimination(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
        }

        /// <summary>
        /// The layout is a flat room list, then mvp, then a schedule list. Each schedule entry has
        /// six header fields followed by its own ushort-counted room list. Top-level rooms and
        /// schedule headers are passed through sort after reading; rooms nested in a schedule are
        /// added unsorted.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            base.getHeader(ba);
            ushort num = 0;
            // Holds the room count of the schedule entry currently being read, and is overwritten
            // for each schedule.
            ushort num2 = 0;
            ba.read(ref num);
            for (int i = 0; i < num; ++i)
            {
                SchoolPKEliminationInfo info = new SchoolPKEliminationInfo();
                ba.read(ref info.roomId);
                ba.read(ref info.roomState);
                ba.read(ref info.userId1);
                ba.read(ref info.score1);
                ba.read(ref info.state1);
                ba.read(ref info.userId2);
                ba.read(ref info.score2);
                ba.read(ref info.state2);
                ba.read(ref info.winner);
                // sort only rearranges fields already read, so calling it here does not change the
                // stream position.
                info.sort();
                listElimination.Add(info);
            }
            ba.read(ref mvp);
            // num is reused for the schedule count; this is possible because the first loop has
            // already finished with it.
            ba.read(ref num);
            for (int i = 0; i < num; ++i)
            {
                SchoolPKScheduleInfo schedule = new SchoolPKScheduleInfo();
                ba.read(ref schedule.stage);
                ba.read(ref schedule.userclassId1);
                ba.read(ref schedule.classNo1);
                ba.read(ref schedule.userclassId2);
                ba.read(ref schedule.classNo2);
                ba.read(ref schedule.winner);
                schedule.sort();
                // The nested room count follows the six schedule header fields, so it has to be
                // read after winner.
                ba.read(ref num2);
                for (int j = 0; j < num2; ++j)
                {
                    SchoolPKEliminationInfo info = new SchoolPKEliminationInfo();
                    ba.read(ref info.roomId);
                    ba.read(ref info.roomState);
                    ba.read(ref info.userId1);
                    ba.read(ref info.score1);
                    ba.read(ref info.state1);
                    ba.read(ref info.userId2);
                    ba.read(ref info.score2);
                    ba.read(ref info.state2);
                    ba.read(ref info.winner);
                    schedule.listPKElimination.Add(info);
                }
                listSchedule.Add(schedule);
            }
        }
    }

    // 校园赛开始
    public class RecSchoolPKEliminationBegin : MsgHead
    {
        public uint matchId;
        public byte stage;
        public uint roomId;
        public RecSchoolPKEliminationBegin(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
        }

        /// <summary>
        /// Reads matchId, stage, roomId after the header.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            base.getHeader(ba);
            ba.read(ref matchId);
            ba.read(ref stage);
            ba.read(ref roomId);
        }
    }
    #endregion

    #region 刺客赛推送
    public class OnSchoolPKEliminationScore : MsgHead
    {
        public uint matchId;
        public byte stage;
        /// <summary>
        /// Created up front so getData can read straight into its fields.
        /// </summary>
        public SchoolPKEliminationInfo info = new SchoolPKEliminationInfo();
        public OnSchoolPKEliminationScore(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
        }

        /// <summary>
        /// After matchId and stage, the room uses the same nine-field record as the room lists; it
        /// is not sorted, so the player slots stay in the order received.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            base.getHeader(ba);
            ba.read(ref matchId);
            ba.read(ref stage);
            ba.read(ref info.roomId);
            ba.read(ref info.roomState);
            ba.read(ref info.userId1);
            ba.read(ref info.score1);
            ba.read(ref info.state1);
            ba.read(ref info.userId2);
            ba.read(ref info.score2);
            ba.read(ref info.state2);
            ba.read(ref info.winner);
        }
    }
    #endregion

    #region 冠军赛推送
    public class OnSchoolPKMatchPass : MsgHead
    {
        public uint matchId;
        public byte matchType;
        public byte stage;
        public byte isPassed;
        public ushort rank;
        public OnSchoolPKMatchPass(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
        }

        /// <summary>
        /// Reads matchId, matchType, stage, isPassed as a byte, and rank as a ushort.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            base.getHeader(ba);
            ba.read(ref matchId);
            ba.read(ref matchType);
            ba.read(ref stage);
            ba.read(ref isPassed);
            ba.read(ref rank);
        }
    }

    public class OnSchoolPKMatchChampion : MsgHead
    {
        public uint matchId;
        public byte matchType;
        public byte gradeNo;
        public byte classNo;
        public string playerName = string.Empty;
        public OnSchoolPKMatchChampion(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
        }

        /// <summary>
        /// Reads matchId, matchType, gradeNo, classNo, then playerName as a string.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            base.getHeader(ba);
            ba.read(ref matchId);
            ba.read(ref matchType);
            ba.read(ref gradeNo);
            ba.read(ref classNo);
            ba.read(ref playerName);
        }
    }
    #endregion

    #region 年级排行榜
    public class ReqSchoolPKRank : MsgHead
    {
        public byte type;
        public byte gradeNo;
        public uint matchid;
        public ReqSchoolPKRank()
        {
            this.protocol_id = (uint)ClientReqMsgId.schoolpk_rank;
        }
        /// <summary>
        /// Writes type, gradeNo, matchid in that order between the header and the tail.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            base.packHeader(ba);
            ba.write(type);
            ba.write(gradeNo);
            ba.write(matchid);
            base.packTail(ba);
        }
    }
    #endregion
}
