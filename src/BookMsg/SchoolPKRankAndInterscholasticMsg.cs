/*
 * Turns the contest server's binary replies into plain C# objects and packs the client's contest
 * requests into byte buffers. Each reply class takes the raw buffer in its constructor, wraps it
 * in a ByteArray and parses it at once with getData. getData reads MsgHead's header, then the body
 * fields in the exact wire order, building nested lists from ushort-prefixed counts. Each request
 * class sets protocol_id in its constructor; the caller fills the public fields and then calls
 * packData, which writes header, fields and tail in that order. Every constructor, getData and
 * packData first checks a static xLua DelegateBridge. When a script patch has installed one,
 * getData and packData hand the whole job to it, while constructors call it after their own body.
 */
namespace BookMsg
{
    using System.Collections.Generic;
    using XLua;

    /// <summary>
    /// One row of a ranking reply. RecSchoolPKRank fills the fields from the stream in the same
    /// order they are declared here: rank, classID, classNo, userID, name, score.
    /// </summary>
    public class SchoolPKRankInfo
    {
        public ushort rank;
        public uint classID;
        public byte classNo;
        public uint userID;
        public string name;
        public uint score;
        /// <summary>
        /// Static hook that xLua sets when a script patch targets this constructor. While it stays
        /// null, only the C# body runs.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;

        public SchoolPKRankInfo()
        {
            // Starts as an empty string, so name is never null before a stream read or a patch
            // replaces it.
            this.name = string.Empty;
            // Copied into a local so the null test and the call below use the same reference, even
            // if the static field changes between them.
            DelegateBridge _c__Hotfix0_ctor = SchoolPKRankInfo._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                // Runs after the field setup, so the patch sees name already set to empty.
                _c__Hotfix0_ctor.__Gen_Delegate_Imp3(this);
            }
        }
    }
    /// <summary>
    /// Ranking reply: a result byte, then a ushort count, then that many fixed-order rows.
    /// </summary>
    public class RecSchoolPKRank : MsgHead
    {
        public byte result;
        /// <summary>
        /// Created by the constructor before parsing, and getData only appends to it. A message
        /// built from one buffer therefore holds exactly that buffer's rows.
        /// </summary>
        public List<SchoolPKRankInfo> listRank;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getData;
        private void BaseGetData(ByteArray ba)
        {
            base.getData(ba);
        }

        /// <summary>
        /// The whole buffer is parsed during construction, so the object is complete when it
        /// exists. The constructor hook then runs on the already-filled object.
        /// </summary>
        public RecSchoolPKRank(byte[] buf)
        {
            // Must come before getData, because the loop there calls Add and would throw
            // NullReferenceException on a null list.
            this.listRank = new List<SchoolPKRankInfo>();
            // buf is expected to start with the header, since getData reads the header before any
            // body field.
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
            DelegateBridge _c__Hotfix0_ctor = RecSchoolPKRank._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp2(this, buf);
            }
        }

        /// <summary>
        /// When a getData patch exists it replaces the whole C# parse, header read included.
        /// Otherwise the header, result and count-prefixed rows are read in turn.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            DelegateBridge _c__Hotfix0_getData = __Hotfix0_getData;
            if (_c__Hotfix0_getData != null)
            {
                _c__Hotfix0_getData.__Gen_Delegate_Imp2(this, ba);
            }
            else
            {
                // The header is consumed first so the cursor sits on the first body byte. Skipping
                // it would shift every later field.
                base.getHeader(ba);
                ba.read(ref this.result);
                // A ushort count limits the list to 65535 rows. A count of 0 skips the loop and
                // leaves an empty, non-null list.
                ushort num = 0;
                ba.read(ref num);
                // With num = 2 the loop reads two whole rows back to back. The six reads per row
                // must keep this order to match the byte layout.
                for (int i = 0; i < num; i++)
                {
                    // A new object per row, so each list entry is independent of the others.
                    SchoolPKRankInfo item = new SchoolPKRankInfo();
                    ba.read(ref item.rank);
                    ba.read(ref item.classID);
                    ba.read(ref item.classNo);
                    ba.read(ref item.userID);
                    ba.read(ref item.name);
                    ba.read(ref item.score);
                    this.listRank.Add(item);
                }
            }
        }
    }
    /// <summary>
    /// Fixed-size reply with no lists: six scalar fields read straight after the header.
    /// </summary>
    public class RecSchoolEliminationResult : MsgHead
    {
        public uint matchId;
        public byte matchType;
        public byte stage;
        public uint classid1;
        public uint classid2;
        public uint winner;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getData;
        private void BaseGetData(ByteArray ba)
        {
            base.getData(ba);
        }

        /// <summary>
        /// There is no collection to prepare, so parsing is the first step. The hook runs on the
        /// parsed fields.
        /// </summary>
        public RecSchoolEliminationResult(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
            DelegateBridge _c__Hotfix0_ctor = RecSchoolEliminationResult._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp2(this, buf);
            }
        }

        public override void getData(ByteArray ba)
        {
            DelegateBridge _c__Hotfix0_getData = __Hotfix0_getData;
            if (_c__Hotfix0_getData != null)
            {
                _c__Hotfix0_getData.__Gen_Delegate_Imp2(this, ba);
            }
            else
            {
                // Read order is matchId, matchType, stage, classid1, classid2, winner. Swapping
                // any two reads would scramble the values from that point on.
                base.getHeader(ba);
                ba.read(ref this.matchId);
                ba.read(ref this.matchType);
                ba.read(ref this.stage);
                ba.read(ref this.classid1);
                ba.read(ref this.classid2);
                ba.read(ref this.winner);
            }
        }
    }
    /// <summary>
    /// Smallest reply shape: the header, then two uints.
    /// </summary>
    public class RecSchoolPeopleCount : MsgHead
    {
        public uint matchId;
        public uint count;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getData;
        private void BaseGetData(ByteArray ba)
        {
            base.getData(ba);
        }

        /// <summary>
        /// Parses at construction, like every reply here. The hook receives the original buf
        /// alongside the parsed object.
        /// </summary>
        public RecSchoolPeopleCount(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
            DelegateBridge _c__Hotfix0_ctor = RecSchoolPeopleCount._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp2(this, buf);
            }
        }

        public override void getData(ByteArray ba)
        {
            DelegateBridge _c__Hotfix0_getData = __Hotfix0_getData;
            if (_c__Hotfix0_getData != null)
            {
                _c__Hotfix0_getData.__Gen_Delegate_Imp2(this, ba);
            }
            else
            {
                base.getHeader(ba);
                // matchId comes before count on the wire, so these two reads must keep this order.
                ba.read(ref this.matchId);
                ba.read(ref this.count);
            }
        }
    }
    /// <summary>
    /// Request that carries only userId. The caller sets userId before packData; left unset, it is
    /// written as 0.
    /// </summary>
    public class ReqQuitSchoolPkHall : MsgHead
    {
        public uint userId;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_packData;
        private void BasePackData(ByteArray ba)
        {
            base.packData(ba);
        }

        public ReqQuitSchoolPkHall()
        {
            // protocol_id is assigned before the constructor hook runs, so a patch can read or
            // overwrite it.
            this.protocol_id = 3437;
            DelegateBridge _c__Hotfix0_ctor = ReqQuitSchoolPkHall._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp3(this);
            }
        }

        /// <summary>
        /// A packData patch, when present, takes over the whole packing. Otherwise the header, the
        /// single body field and the tail are written.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            DelegateBridge _c__Hotfix0_packData = __Hotfix0_packData;
            if (_c__Hotfix0_packData != null)
            {
                _c__Hotfix0_packData.__Gen_Delegate_Imp2(this, ba);
            }
            else
            {
                // Header first and tail last enclose the body, so every body write must sit
                // between these two calls. packTail runs only after all fields are written.
                base.packHeader(ba);
                ba.write(this.userId);
                base.packTail(ba);
            }
        }
    }
    /// <summary>
    /// Same layout as the hall-quit request, a lone userId; only the protocol_id differs.
    /// </summary>
    public class ReqCheckQuit : MsgHead
    {
        public uint userId;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_packData;
        private void BasePackData(ByteArray ba)
        {
            base.packData(ba);
        }

        public ReqCheckQuit()
        {
            this.protocol_id = 1111;
            DelegateBridge _c__Hotfix0_ctor = ReqCheckQuit._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp3(this);
            }
        }

        public override void packData(ByteArray ba)
        {
            DelegateBridge _c__Hotfix0_packData = __Hotfix0_packData;
            if (_c__Hotfix0_packData != null)
            {
                _c__Hotfix0_packData.__Gen_Delegate_Imp2(this, ba);
            }
            else
            {
                base.packHeader(ba);
                ba.write(this.userId);
                base.packTail(ba);
            }
        }
    }
    /// <summary>
    /// Reply to the check-quit request, holding a single result value.
    /// </summary>
    public class RecCheckQuit : MsgHead
    {
        /// <summary>
        /// Signed byte, so values from -128 to 127 come through. A negative reply stays negative
        /// instead of reading as 128–255.
        /// </summary>
        public sbyte result;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getData;
        private void BaseGetData(ByteArray ba)
        {
            base.getData(ba);
        }

        public RecCheckQuit(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
            DelegateBridge _c__Hotfix0_ctor = RecCheckQuit._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp2(this, buf);
            }
        }

        public override void getData(ByteArray ba)
        {
            DelegateBridge _c__Hotfix0_getData = __Hotfix0_getData;
            if (_c__Hotfix0_getData != null)
            {
                _c__Hotfix0_getData.__Gen_Delegate_Imp2(this, ba);
            }
            else
            {
                // Only one body byte follows the header; anything after it in buf is not read.
                base.getHeader(ba);
                ba.read(ref this.result);
            }
        }
    }
    /// <summary>
    /// Asks for the contest list for one user; userId is the only body field.
    /// </summary>
    public class ReqInterscholasticMatchList : MsgHead
    {
        public uint userId;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_packData;
        private void BasePackData(ByteArray ba)
        {
            base.packData(ba);
        }

        public ReqInterscholasticMatchList()
        {
            this.protocol_id = 3500;
            DelegateBridge _c__Hotfix0_ctor = ReqInterscholasticMatchList._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp3(this);
            }
        }

        public override void packData(ByteArray ba)
        {
            DelegateBridge _c__Hotfix0_packData = __Hotfix0_packData;
            if (_c__Hotfix0_packData != null)
            {
                _c__Hotfix0_packData.__Gen_Delegate_Imp2(this, ba);
            }
            else
            {
                base.packHeader(ba);
                ba.write(this.userId);
                base.packTail(ba);
            }
        }
    }
    /// <summary>
    /// One contest entry in the list reply. allStage and beginTime keep the raw strings from the
    /// wire, and listBooks holds the ids from a nested counted list.
    /// </summary>
    public class InterscholasticMatchInfo
    {
        public uint matchId;
        public byte state;
        public byte curStage;
        public string allStage;
        /// <summary>
        /// Created here because the parser adds book ids to it directly. Left null, the first Add
        /// would throw.
        /// </summary>
        public List<uint> listBooks;
        public string beginTime;
        public byte gradeNo;
        public ushort playerCount;
        private static DelegateBridge _c__Hotfix0_ctor;

        public InterscholasticMatchInfo()
        {
            this.allStage = string.Empty;
            this.listBooks = new List<uint>();
            this.beginTime = string.Empty;
            DelegateBridge _c__Hotfix0_ctor = InterscholasticMatchInfo._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp3(this);
            }
        }
    }
    /// <summary>
    /// List reply: a ushort count of matches, each with its own nested ushort count of book ids.
    /// </summary>
    public class RecInterscholasticMatchList : MsgHead
    {
        public List<InterscholasticMatchInfo> listMatch;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getData;
        private void BaseGetData(ByteArray ba)
        {
            base.getData(ba);
        }

        public RecInterscholasticMatchList(byte[] buf)
        {
            // Prepared before getData, which appends one entry per match.
            this.listMatch = new List<InterscholasticMatchInfo>();
            // Assigned before parsing begins, so it is already set when getData and the hook run.
            this.protocol_id = 13500;
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
            DelegateBridge _c__Hotfix0_ctor = RecInterscholasticMatchList._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp2(this, buf);
            }
        }

        public override void getData(ByteArray ba)
        {
            DelegateBridge _c__Hotfix0_getData = __Hotfix0_getData;
            if (_c__Hotfix0_getData != null)
            {
                _c__Hotfix0_getData.__Gen_Delegate_Imp2(this, ba);
            }
            else
            {
                base.getHeader(ba);
                // Outer count. 0 leaves listMatch empty; the maximum is 65535 matches.
                ushort num = 0;
                ba.read(ref num);
                for (int i = 0; i < num; i++)
                {
                    InterscholasticMatchInfo item = new InterscholasticMatchInfo();
                    ba.read(ref item.matchId);
                    ba.read(ref item.state);
                    ba.read(ref item.curStage);
                    ba.read(ref item.allStage);
                    // Inner book id count for this match. For example, bookCount = 3 reads three
                    // uints and appends them in stream order.
                    ushort bookCount = 0;
                    ba.read(ref bookCount);
                    // Reused on every pass. This works because uint is a value type, so each Add
                    // stores its own copy.
                    uint bookId = 0;
                    for (int j = 0; j < bookCount; j++)
                    {
                        ba.read(ref bookId);
                        item.listBooks.Add(bookId);
                    }
                    // beginTime follows the book ids directly, so the inner loop must consume
                    // exactly bookCount uints first.
                    ba.read(ref item.beginTime);
                    ba.read(ref item.gradeNo);
                    // playerCount is the last field of each match record; the next iteration
                    // starts on the following match.
                    ba.read(ref item.playerCount);
                    this.listMatch.Add(item);
                }
            }
        }
    }
    /// <summary>
    /// Asks for the details of one match, identified only by matchId.
    /// </summary>
    public class ReqInterscholasticMatchDetail : MsgHead
    {
        public uint matchId;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_packData;
        private void BasePackData(ByteArray ba)
        {
            base.packData(ba);
        }

        public ReqInterscholasticMatchDetail()
        {
            this.protocol_id = 3501;
            DelegateBridge _c__Hotfix0_ctor = ReqInterscholasticMatchDetail._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp3(this);
            }
        }

        public override void packData(ByteArray ba)
        {
            DelegateBridge _c__Hotfix0_packData = __Hotfix0_packData;
            if (_c__Hotfix0_packData != null)
            {
                _c__Hotfix0_packData.__Gen_Delegate_Imp2(this, ba);
            }
            else
            {
                base.packHeader(ba);
                // The single body field is written between the header and tail, the same pattern
                // as every request here.
                ba.write(this.matchId);
                base.packTail(ba);
            }
        }
    }
    /// <summary>
    /// A school as listed in the match-detail reply: an id and a display name.
    /// </summary>
    public class InterscholasticDetailSchoolInfo
    {
        public uint schoolId;
        public string name;
        private static DelegateBridge _c__Hotfix0_ctor;

        public InterscholasticDetailSchoolInfo()
        {
            this.name = string.Empty;
            DelegateBridge _c__Hotfix0_ctor = InterscholasticDetailSchoolInfo._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp3(this);
            }
        }
    }
    /// <summary>
    /// Detail reply: matchId and matchName, then a ushort-counted list of schools.
    /// </summary>
    public class RecInterscholasticMatchDetail : MsgHead
    {
        public uint matchId;
        public string matchName;
        public List<InterscholasticDetailSchoolInfo> listSchool;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getData;
        private void BaseGetData(ByteArray ba)
        {
            base.getData(ba);
        }

        public RecInterscholasticMatchDetail(byte[] buf)
        {
            // Both reference fields are set before getData, so matchName is never null and the
            // school loop has a list to add to.
            this.matchName = string.Empty;
            this.listSchool = new List<InterscholasticDetailSchoolInfo>();
            this.protocol_id = 13501;
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
            DelegateBridge _c__Hotfix0_ctor = RecInterscholasticMatchDetail._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp2(this, buf);
            }
        }

        public override void getData(ByteArray ba)
        {
            DelegateBridge _c__Hotfix0_getData = __Hotfix0_getData;
            if (_c__Hotfix0_getData != null)
            {
                _c__Hotfix0_getData.__Gen_Delegate_Imp2(this, ba);
            }
            else
            {
                base.getHeader(ba);
                ba.read(ref this.matchId);
                ba.read(ref this.matchName);
                ushort num = 0;
                ba.read(ref num);
                // Each pass reads one school as a uint id and a string name. With num = 0
                // listSchool stays empty.
                for (int i = 0; i < num; i++)
                {
                    InterscholasticDetailSchoolInfo item = new InterscholasticDetailSchoolInfo();
                    ba.read(ref item.schoolId);
                    ba.read(ref item.name);
                    this.listSchool.Add(item);
                }
            }
        }
    }
    /// <summary>
    /// Asks for one school's players in one match. matchId is written before schoolId, and the two
    /// must stay in that order.
    /// </summary>
    public class ReqInterscholasticSchoolPlayer : MsgHead
    {
        public uint matchId;
        public uint schoolId;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_packData;
        private void BasePackData(ByteArray ba)
        {
            base.packData(ba);
        }

        public ReqInterscholasticSchoolPlayer()
        {
            this.protocol_id = 3502;
            DelegateBridge _c__Hotfix0_ctor = ReqInterscholasticSchoolPlayer._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp3(this);
            }
        }

        public override void packData(ByteArray ba)
        {
            DelegateBridge _c__Hotfix0_packData = __Hotfix0_packData;
            if (_c__Hotfix0_packData != null)
            {
                _c__Hotfix0_packData.__Gen_Delegate_Imp2(this, ba);
            }
            else
            {
                base.packHeader(ba);
                ba.write(this.matchId);
                ba.write(this.schoolId);
                base.packTail(ba);
            }
        }
    }
    /// <summary>
    /// A player row in the school-player reply. hasLike is kept as the raw byte the server sends.
    /// </summary>
    public class InterscholasticDetailPlayerInfo
    {
        public uint userId;
        public string name;
        public byte sex;
        public uint clothId;
        public byte classNo;
        public ushort likeNum;
        public byte hasLike;
        private static DelegateBridge _c__Hotfix0_ctor;

        public InterscholasticDetailPlayerInfo()
        {
            this.name = string.Empty;
            DelegateBridge _c__Hotfix0_ctor = InterscholasticDetailPlayerInfo._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp3(this);
            }
        }
    }
    /// <summary>
    /// School-player reply: the schoolId it answers for, then a ushort-counted list of players.
    /// </summary>
    public class RecInterscholasticSchoolPlayer : MsgHead
    {
        public uint schoolId;
        public List<InterscholasticDetailPlayerInfo> listPlayer;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getData;
        private void BaseGetData(ByteArray ba)
        {
            base.getData(ba);
        }

        public RecInterscholasticSchoolPlayer(byte[] buf)
        {
            // Prepared before getData, which adds each player record to it.
            this.listPlayer = new List<InterscholasticDetailPlayerInfo>();
            this.protocol_id = 13502;
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
            DelegateBridge _c__Hotfix0_ctor = RecInterscholasticSchoolPlayer._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp2(this, buf);
            }
        }

        public override void getData(ByteArray ba)
        {
            DelegateBridge _c__Hotfix0_getData = __Hotfix0_getData;
            if (_c__Hotfix0_getData != null)
            {
                _c__Hotfix0_getData.__Gen_Delegate_Imp2(this, ba);
            }
            else
            {
                base.getHeader(ba);
                ba.read(ref this.schoolId);
                ushort num = 0;
                ba.read(ref num);
                // For num = 4 the loop reads four records, each as userId, name, sex, clothId,
                // classNo, likeNum and hasLike, in that order.
                for (int i = 0; i < num; i++)
                {
                    InterscholasticDetailPlayerInfo item = new InterscholasticDetailPlayerInfo();
                    ba.read(ref item.userId);
                    ba.read(ref item.name);
                    ba.read(ref item.sex);
                    ba.read(ref item.clothId);
                    ba.read(ref item.classNo);
                    ba.read(ref item.likeNum);
                    ba.read(ref item.hasLike);
                    this.listPlayer.Add(item);
                }
            }
        }
    }
    /// <summary>
    /// Like request: the match and the user it is aimed at, written matchId first.
    /// </summary>
    public class ReqInterscholasticLike : MsgHead
    {
        public uint matchId;
        public uint userId;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_packData;
        private void BasePackData(ByteArray ba)
        {
            base.packData(ba);
        }

        public ReqInterscholasticLike()
        {
            this.protocol_id = 3503;
            DelegateBridge _c__Hotfix0_ctor = ReqInterscholasticLike._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp3(this);
            }
        }

        public override void packData(ByteArray ba)
        {
            DelegateBridge _c__Hotfix0_packData = __Hotfix0_packData;
            if (_c__Hotfix0_packData != null)
            {
                _c__Hotfix0_packData.__Gen_Delegate_Imp2(this, ba);
            }
            else
            {
                base.packHeader(ba);
                ba.write(this.matchId);
                ba.write(this.userId);
                base.packTail(ba);
            }
        }
    }
    /// <summary>
    /// Reply to a like request. result, the target userId and the ushort likeNum arrive in that
    /// order after the header.
    /// </summary>
    public class RecInterscholasticLike : MsgHead
    {
        public byte result;
        public uint userId;
        public ushort likeNum;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getData;
        private void BaseGetData(ByteArray ba)
        {
            base.getData(ba);
        }

        public RecInterscholasticLike(byte[] buf)
        {
            this.protocol_id = 13503;
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
            DelegateBridge _c__Hotfix0_ctor = RecInterscholasticLike._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp2(this, buf);
            }
        }

        public override void getData(ByteArray ba)
        {
            DelegateBridge _c__Hotfix0_getData = __Hotfix0_getData;
            if (_c__Hotfix0_getData != null)
            {
                _c__Hotfix0_getData.__Gen_Delegate_Imp2(this, ba);
            }
            else
            {
                base.getHeader(ba);
                ba.read(ref this.result);
                ba.read(ref this.userId);
                ba.read(ref this.likeNum);
            }
        }
    }
    /// <summary>
    /// Request to enter a match. needPlayerList is written as a single byte after matchId.
    /// </summary>
    public class ReqInterscholasticEnterMatch : MsgHead
    {
        public uint matchId;
        public byte needPlayerList;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_packData;
        private void BasePackData(ByteArray ba)
        {
            base.packData(ba);
        }

        public ReqInterscholasticEnterMatch()
        {
            this.protocol_id = 3510;
            DelegateBridge _c__Hotfix0_ctor = ReqInterscholasticEnterMatch._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp3(this);
            }
        }

        public override void packData(ByteArray ba)
        {
            DelegateBridge _c__Hotfix0_packData = __Hotfix0_packData;
            if (_c__Hotfix0_packData != null)
            {
                _c__Hotfix0_packData.__Gen_Delegate_Imp2(this, ba);
            }
            else
            {
                base.packHeader(ba);
                ba.write(this.matchId);
                ba.write(this.needPlayerList);
                base.packTail(ba);
            }
        }
    }
    /// <summary>
    /// A school side in the enter-match reply, with its players nested in listPlayer.
    /// </summary>
    public class InterScholasticMatchSchoolInfo
    {
        public uint schoolId;
        public string schoolName;
        public List<InterscholasticMatchPlayerInfo> listPlayer;
        private static DelegateBridge _c__Hotfix0_ctor;

        public InterScholasticMatchSchoolInfo()
        {
            this.schoolName = string.Empty;
            // Created here because the enter-match parser adds players straight into it.
            this.listPlayer = new List<InterscholasticMatchPlayerInfo>();
            DelegateBridge _c__Hotfix0_ctor = InterScholasticMatchSchoolInfo._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp3(this);
            }
        }
    }
    /// <summary>
    /// A player row in the enter-match reply. Unlike the detail player row, it carries petId and no
    /// like fields.
    /// </summary>
    public class InterscholasticMatchPlayerInfo
    {
        public uint userId;
        public string name;
        public byte sex;
        public uint clothId;
        public uint petId;
        public byte classNo;
        private static DelegateBridge _c__Hotfix0_ctor;

        public InterscholasticMatchPlayerInfo()
        {
            this.name = string.Empty;
            DelegateBridge _c__Hotfix0_ctor = InterscholasticMatchPlayerInfo._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp3(this);
            }
        }
    }
    /// <summary>
    /// Enter-match reply with the deepest nesting: seven scalar fields, then schools, each holding
    /// its own player list.
    /// </summary>
    public class RecInterscholasticEnterMatch : MsgHead
    {
        public byte result;
        public string msg;
        public uint matchId;
        public byte state;
        public byte curStage;
        public string allStage;
        public byte gradeNo;
        public List<InterScholasticMatchSchoolInfo> listSchool;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getData;
        private void BaseGetData(ByteArray ba)
        {
            base.getData(ba);
        }

        public RecInterscholasticEnterMatch(byte[] buf)
        {
            // All reference fields are set before getData, so msg, allStage and listSchool are
            // non-null even when their reads are empty or zero.
            this.msg = string.Empty;
            this.allStage = string.Empty;
            this.listSchool = new List<InterScholasticMatchSchoolInfo>();
            this.protocol_id = 13510;
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
            DelegateBridge _c__Hotfix0_ctor = RecInterscholasticEnterMatch._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp2(this, buf);
            }
        }

        public override void getData(ByteArray ba)
        {
            DelegateBridge _c__Hotfix0_getData = __Hotfix0_getData;
            if (_c__Hotfix0_getData != null)
            {
                _c__Hotfix0_getData.__Gen_Delegate_Imp2(this, ba);
            }
            else
            {
                base.getHeader(ba);
                ba.read(ref this.result);
                ba.read(ref this.msg);
                ba.read(ref this.matchId);
                ba.read(ref this.state);
                ba.read(ref this.curStage);
                ba.read(ref this.allStage);
                ba.read(ref this.gradeNo);
                // For 2 schools with 5 and 4 players the stream holds: count 2, the first school's
                // id and name, count 5, five player records, then the second school's id and name,
                // count 4, and four records.
                ushort num = 0;
                ba.read(ref num);
                for (int i = 0; i < num; i++)
                {
                    InterScholasticMatchSchoolInfo item = new InterScholasticMatchSchoolInfo();
                    ba.read(ref item.schoolId);
                    ba.read(ref item.schoolName);
                    // Declared inside the outer loop, so each school starts from its own freshly
                    // read count.
                    ushort playerCount = 0;
                    ba.read(ref playerCount);
                    for (int j = 0; j < playerCount; j++)
                    {
                        // A new player object per record, so players are never shared between
                        // schools.
                        InterscholasticMatchPlayerInfo player = new InterscholasticMatchPlayerInfo();
                        ba.read(ref player.userId);
                        ba.read(ref player.name);
                        ba.read(ref player.sex);
                        ba.read(ref player.clothId);
                        ba.read(ref player.petId);
                        ba.read(ref player.classNo);
                        item.listPlayer.Add(player);
                    }
                    // The school is added only after all its players are read, so every entry in
                    // listSchool is complete.
                    this.listSchool.Add(item);
                }
            }
        }
    }
    /// <summary>
    /// Request to leave a match, carrying only matchId.
    /// </summary>
    public class ReqInterscholasticLeaveMatch : MsgHead
    {
        public uint matchId;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_packData;
        private void BasePackData(ByteArray ba)
        {
            base.packData(ba);
        }

        public ReqInterscholasticLeaveMatch()
        {
            this.protocol_id = 3511;
            DelegateBridge _c__Hotfix0_ctor = ReqInterscholasticLeaveMatch._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp3(this);
            }
        }

        public override void packData(ByteArray ba)
        {
            DelegateBridge _c__Hotfix0_packData = __Hotfix0_packData;
            if (_c__Hotfix0_packData != null)
            {
                _c__Hotfix0_packData.__Gen_Delegate_Imp2(this, ba);
            }
            else
            {
                base.packHeader(ba);
                ba.write(this.matchId);
                base.packTail(ba);
            }
        }
    }
    /// <summary>
    /// Leave-match reply: a result byte followed by a message string.
    /// </summary>
    public class RecInterscholasticLeaveMatch : MsgHead
    {
        public byte result;
        public string msg;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getData;
        private void BaseGetData(ByteArray ba)
        {
            base.getData(ba);
        }

        public RecInterscholasticLeaveMatch(byte[] buf)
        {
            // msg starts empty so it is non-null before the read replaces it.
            this.msg = string.Empty;
            this.protocol_id = 13511;
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
            DelegateBridge _c__Hotfix0_ctor = RecInterscholasticLeaveMatch._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp2(this, buf);
            }
        }

        public override void getData(ByteArray ba)
        {
            DelegateBridge _c__Hotfix0_getData = __Hotfix0_getData;
            if (_c__Hotfix0_getData != null)
            {
                _c__Hotfix0_getData.__Gen_Delegate_Imp2(this, ba);
            }
            else
            {
                base.getHeader(ba);
                ba.read(ref this.result);
                ba.read(ref this.msg);
            }
        }
    }
    /// <summary>
    /// Match-state message: matchId, state, stage and the nextStageTime string as sent.
    /// </summary>
    public class OnInterscholasticMatchState : MsgHead
    {
        public uint matchId;
        public byte state;
        public byte stage;
        public string nextStageTime;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getData;
        private void BaseGetData(ByteArray ba)
        {
            base.getData(ba);
        }

        public OnInterscholasticMatchState(byte[] buf)
        {
            // Set before parsing, so nextStageTime is never null.
            this.nextStageTime = string.Empty;
            this.protocol_id = 23512;
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
            DelegateBridge _c__Hotfix0_ctor = OnInterscholasticMatchState._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp2(this, buf);
            }
        }

        public override void getData(ByteArray ba)
        {
            DelegateBridge _c__Hotfix0_getData = __Hotfix0_getData;
            if (_c__Hotfix0_getData != null)
            {
                _c__Hotfix0_getData.__Gen_Delegate_Imp2(this, ba);
            }
            else
            {
                base.getHeader(ba);
                ba.read(ref this.matchId);
                ba.read(ref this.state);
                ba.read(ref this.stage);
                ba.read(ref this.nextStageTime);
            }
        }
    }
    /// <summary>
    /// Asks for one stage of a match. matchId is written before the stage byte.
    /// </summary>
    public class ReqInterscholasticMatchStageInfo : MsgHead
    {
        public uint matchId;
        public byte stage;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_packData;
        private void BasePackData(ByteArray ba)
        {
            base.packData(ba);
        }

        public ReqInterscholasticMatchStageInfo()
        {
            this.protocol_id = 3520;
            DelegateBridge _c__Hotfix0_ctor = ReqInterscholasticMatchStageInfo._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp3(this);
            }
        }

        public override void packData(ByteArray ba)
        {
            DelegateBridge _c__Hotfix0_packData = __Hotfix0_packData;
            if (_c__Hotfix0_packData != null)
            {
                _c__Hotfix0_packData.__Gen_Delegate_Imp2(this, ba);
            }
            else
            {
                base.packHeader(ba);
                ba.write(this.matchId);
                ba.write(this.stage);
                base.packTail(ba);
            }
        }
    }
    /// <summary>
    /// One room's result in the stage-info reply, with the two competing school sides.
    /// </summary>
    public class InterscholasticPKInfo
    {
        public uint roomId;
        public byte state;
        public uint winner;
        public uint mvp;
        public InterscholasticPKSchoolInfo school1;
        public InterscholasticPKSchoolInfo school2;
        private static DelegateBridge _c__Hotfix0_ctor;

        public InterscholasticPKInfo()
        {
            // Both sides are created up front because the parser reads straight into
            // school1.schoolId and similar fields. A null side would throw at the first such read.
            this.school1 = new InterscholasticPKSchoolInfo();
            this.school2 = new InterscholasticPKSchoolInfo();
            DelegateBridge _c__Hotfix0_ctor = InterscholasticPKInfo._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp3(this);
            }
        }
    }
    /// <summary>
    /// One school side in a room. It is used both in the stage-info reply and as the single side in
    /// the live-score message.
    /// </summary>
    public class InterscholasticPKSchoolInfo
    {
        public uint schoolId;
        /// <summary>
        /// Kept as a byte, so a side's score ranges from 0 to 255.
        /// </summary>
        public byte score;
        public List<InterscholasticPKPlayerInfo> listPlayer;
        private static DelegateBridge _c__Hotfix0_ctor;

        public InterscholasticPKSchoolInfo()
        {
            // Created here because both parsers that use this type append players straight into
            // it.
            this.listPlayer = new List<InterscholasticPKPlayerInfo>();
            DelegateBridge _c__Hotfix0_ctor = InterscholasticPKSchoolInfo._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp3(this);
            }
        }
    }
    /// <summary>
    /// Per-player figures within a side. score and hp are single bytes, each ranging from 0 to 255.
    /// </summary>
    public class InterscholasticPKPlayerInfo
    {
        public uint userId;
        public byte score;
        public byte hp;
        private static DelegateBridge _c__Hotfix0_ctor;

        public InterscholasticPKPlayerInfo()
        {
            DelegateBridge _c__Hotfix0_ctor = InterscholasticPKPlayerInfo._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp3(this);
            }
        }
    }
    /// <summary>
    /// Stage-info reply: matchId and stage, then a ushort-counted list of rooms, each holding two
    /// player-counted sides.
    /// </summary>
    public class RecInterscholasticMatchStageInfo : MsgHead
    {
        public uint matchId;
        public byte stage;
        public List<InterscholasticPKInfo> listPK;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getData;
        private void BaseGetData(ByteArray ba)
        {
            base.getData(ba);
        }

        public RecInterscholasticMatchStageInfo(byte[] buf)
        {
            // Prepared before getData, which appends one entry per room.
            this.listPK = new List<InterscholasticPKInfo>();
            this.protocol_id = 13520;
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
            DelegateBridge _c__Hotfix0_ctor = RecInterscholasticMatchStageInfo._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp2(this, buf);
            }
        }

        public override void getData(ByteArray ba)
        {
            DelegateBridge _c__Hotfix0_getData = __Hotfix0_getData;
            if (_c__Hotfix0_getData != null)
            {
                _c__Hotfix0_getData.__Gen_Delegate_Imp2(this, ba);
            }
            else
            {
                base.getHeader(ba);
                ba.read(ref this.matchId);
                ba.read(ref this.stage);
                // Outer count of rooms. 0 leaves listPK empty.
                ushort num = 0;
                ba.read(ref num);
                for (int i = 0; i < num; i++)
                {
                    InterscholasticPKInfo item = new InterscholasticPKInfo();
                    ba.read(ref item.roomId);
                    ba.read(ref item.state);
                    ba.read(ref item.winner);
                    ba.read(ref item.mvp);
                    // The first side's block is its schoolId, its score byte, then its counted
                    // players. The second side repeats the same shape directly after.
                    ba.read(ref item.school1.schoolId);
                    ba.read(ref item.school1.score);
                    // The first side's player count. For example, 3 here reads three
                    // userId/score/hp triples into school1.
                    ushort playerCount = 0;
                    ba.read(ref playerCount);
                    for (int j = 0; j < playerCount; j++)
                    {
                        InterscholasticPKPlayerInfo player = new InterscholasticPKPlayerInfo();
                        ba.read(ref player.userId);
                        ba.read(ref player.score);
                        ba.read(ref player.hp);
                        item.school1.listPlayer.Add(player);
                    }
                    ba.read(ref item.school2.schoolId);
                    ba.read(ref item.school2.score);
                    // playerCount is read again, now for the second side. For example, counts of 3
                    // and then 2 give school1 three players and school2 two.
                    ba.read(ref playerCount);
                    for (int k = 0; k < playerCount; k++)
                    {
                        InterscholasticPKPlayerInfo player = new InterscholasticPKPlayerInfo();
                        ba.read(ref player.userId);
                        ba.read(ref player.score);
                        ba.read(ref player.hp);
                        item.school2.listPlayer.Add(player);
                    }
                    // The room is added only after both sides are fully read.
                    this.listPK.Add(item);
                }
            }
        }
    }
    /// <summary>
    /// Begin message: matchId, state and the roomId in that order.
    /// </summary>
    public class OnInterscholasticBegin : MsgHead
    {
        public uint matchId;
        public byte state;
        public uint roomId;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getData;
        private void BaseGetData(ByteArray ba)
        {
            base.getData(ba);
        }

        public OnInterscholasticBegin(byte[] buf)
        {
            this.protocol_id = 23521;
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
            DelegateBridge _c__Hotfix0_ctor = OnInterscholasticBegin._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp2(this, buf);
            }
        }

        public override void getData(ByteArray ba)
        {
            DelegateBridge _c__Hotfix0_getData = __Hotfix0_getData;
            if (_c__Hotfix0_getData != null)
            {
                _c__Hotfix0_getData.__Gen_Delegate_Imp2(this, ba);
            }
            else
            {
                base.getHeader(ba);
                ba.read(ref this.matchId);
                ba.read(ref this.state);
                // roomId is the last body field, read after matchId and state.
                ba.read(ref this.roomId);
            }
        }
    }
    /// <summary>
    /// Live-score message with a single school side: its id, its score and its players' figures.
    /// </summary>
    public class OnInterscholasticScore : MsgHead
    {
        public uint matchId;
        public byte state;
        public InterscholasticPKSchoolInfo school;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_getData;
        private void BaseGetData(ByteArray ba)
        {
            base.getData(ba);
        }

        public OnInterscholasticScore(byte[] buf)
        {
            // Created before getData, because the parser writes straight into school.schoolId and
            // school.listPlayer.
            this.school = new InterscholasticPKSchoolInfo();
            this.protocol_id = 23522;
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
            DelegateBridge _c__Hotfix0_ctor = OnInterscholasticScore._c__Hotfix0_ctor;
            if (_c__Hotfix0_ctor != null)
            {
                _c__Hotfix0_ctor.__Gen_Delegate_Imp2(this, buf);
            }
        }

        public override void getData(ByteArray ba)
        {
            DelegateBridge _c__Hotfix0_getData = __Hotfix0_getData;
            if (_c__Hotfix0_getData != null)
            {
                _c__Hotfix0_getData.__Gen_Delegate_Imp2(this, ba);
            }
            else
            {
                base.getHeader(ba);
                ba.read(ref this.matchId);
                ba.read(ref this.state);
                ba.read(ref this.school.schoolId);
                ba.read(ref this.school.score);
                ushort num = 0;
                ba.read(ref num);
                // For num = 2 the loop reads two userId/score/hp triples and appends them to
                // school.listPlayer in stream order.
                for (int i = 0; i < num; i++)
                {
                    InterscholasticPKPlayerInfo item = new InterscholasticPKPlayerInfo();
                    ba.read(ref item.userId);
                    ba.read(ref item.score);
                    ba.read(ref item.hp);
                    this.school.listPlayer.Add(item);
                }
            }
        }
    }
}
