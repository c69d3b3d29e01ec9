/*
 * Builds requests and decodes replies for the school PK exchanges: class list, book list, match
 * creation and match list. Each request packs its fields between packHeader and packTail. Each
 * reply has only a byte[] constructor, which wraps the buffer at offset 0 and runs getData.
 * SchoolPKMatchInfo, declared last, is the holder that RecSchoolPKCreateMatchStudent fills, and
 * its constructor supplies the listBooks list that the decode appends to.
 */
using System.Collections.Generic;

namespace BookMsg
{
    public class ReqSchoolPKTeacherClass : MsgHead
    {
        public uint userId;

        public ReqSchoolPKTeacherClass()
        {
            protocol_id = 3400;
        }

        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(userId);
            this.packTail(ba);
        }
    }

    public class SchoolPKTeacherClass
    {
        public uint gradeId;
        public byte gradeNo;
        public uint classId;
        public byte classNo;
    }

    public class RecSchoolPKTeacherClass : MsgHead
    {
        public List<SchoolPKTeacherClass> listClass;

        public RecSchoolPKTeacherClass(byte[] buf)
        {
            // The list is created before getData because getData only appends to it.
            listClass = new List<SchoolPKTeacherClass>();
            ByteArray b = new ByteArray(buf, 0);
            this.getData(b);
        }

        /// <summary>
        /// Reads a ushort count and then that many records of gradeId, gradeNo, classId and
        /// classNo; the int loop counter covers the full ushort range.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            base.getHeader(ba);
            ushort len = 0;
            ba.read(ref len);
            for (int i = 0; i < len; ++i)
            {
                SchoolPKTeacherClass info = new SchoolPKTeacherClass();
                ba.read(ref info.gradeId);
                ba.read(ref info.gradeNo);
                ba.read(ref info.classId);
                ba.read(ref info.classNo);
                listClass.Add(info);
            }
        }
    }


    public class ReqSchoolPKBookList : MsgHead
    {
        public byte gradeNo;
        public byte type;
        public uint classId;

        public ReqSchoolPKBookList()
        {
            protocol_id = 3401;
        }

        /// <summary>
        /// gradeNo and type go out as bytes before the uint classId, so the receiver sees them in
        /// that order, not in declaration-width groups.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(gradeNo);
            ba.write(type);
            ba.write(classId);
            this.packTail(ba);
        }
    }


    /// <summary>
    /// passRate is a single byte, so it holds 0 to 255.
    /// </summary>
    public class SchoolPKBookInfo
    {
        public uint bookID;
        public string bookName;
        public byte type;
        public byte passRate;

        public SchoolPKBookInfo()
        {
            bookName = string.Empty;
        }
    }

    public class RecSchoolPKBookList : MsgHead
    {
        public List<SchoolPKBookInfo> listBooks;

        public RecSchoolPKBookList(byte[] buf)
        {
            listBooks = new List<SchoolPKBookInfo>();
            ByteArray b = new ByteArray(buf, 0);
            this.getData(b);
        }

        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ushort listLen = 0;
            ba.read(ref listLen);
            for (int i = 0; i < listLen; ++i)
            {
                SchoolPKBookInfo info = new SchoolPKBookInfo();
                ba.read(ref info.bookID);
                ba.read(ref info.bookName);
                ba.read(ref info.type);
                ba.read(ref info.passRate);
                listBooks.Add(info);
            }
        }
    }

    public class ReqSchoolPKCreateMatch : MsgHead
    {
        public byte type;
        public uint gradeclassId;
        public List<uint> listBooks;
        public string time;

        public ReqSchoolPKCreateMatch()
        {
            listBooks = new List<uint>();
            time = string.Empty;
            protocol_id = 3402;
        }

        /// <summary>
        /// Writes type, gradeclassId, a ushort count with that many uint book ids, then time. The
        /// count is Count cast to ushort: with 65,537 ids the prefix becomes 1 and the loop writes
        /// one id. An empty list writes a prefix of 0 and no ids.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(type);
            ba.write(gradeclassId);

            ushort listLen = (ushort)listBooks.Count;
            ba.write(listLen);
            for (ushort i = 0; i < listLen; ++i)
            {
                ba.write(listBooks[i]);
            }

            ba.write(time);
            this.packTail(ba);
        }
    }

    public class RecSchoolPKCreateMatch : MsgHead
    {
        public byte result;
        public string msg;

        public RecSchoolPKCreateMatch(byte[] buf)
        {
            msg = string.Empty;
            ByteArray b = new ByteArray(buf, 0);
            this.getData(b);
        }

        /// <summary>
        /// Reads result then msg; msg already holds an empty string from the constructor before the
        /// read.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref result);
            ba.read(ref msg);
        }
    }

    public class RecSchoolPKCreateMatchStudent : MsgHead
    {
        public SchoolPKMatchInfo matchInfo;

        public RecSchoolPKCreateMatchStudent(byte[] buf)
        {
            // Created here because getData writes into matchInfo's fields without allocating it.
            matchInfo = new SchoolPKMatchInfo();
            ByteArray b = new ByteArray(buf, 0);
            this.getData(b);
        }

        /// <summary>
        /// Reads the match fields straight into matchInfo in wire order; allStage is read as a
        /// string although curStage is a byte. Book ids come as a ushort count then uint ids. The
        /// single id local is reused, and each entry stays distinct because Add stores the uint
        /// value itself.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            base.getHeader(ba);
            
            ba.read(ref matchInfo.matchId);
            ba.read(ref matchInfo.matchType);
            ba.read(ref matchInfo.state);
            ba.read(ref matchInfo.curStage);
            ba.read(ref matchInfo.allStage);
            ushort len = 0;
            uint id = 0;
            ba.read(ref len);
            for (int i = 0; i < len; ++i )
            {
                ba.read(ref id);
                matchInfo.listBooks.Add(id);
            }
            ba.read(ref matchInfo.beginTime);
            ba.read(ref matchInfo.gradeId);
            ba.read(ref matchInfo.gradeNo);
            ba.read(ref matchInfo.classId);
            ba.read(ref matchInfo.classNo);
            ba.read(ref matchInfo.playerCount);
            ba.read(ref matchInfo.signup);
        }
    }

    /// <summary>
    /// Like ReqSchoolPKTeacherClass, it sends a single uint userId between header and tail; only
    /// protocol_id differs.
    /// </summary>
    public class ReqSchoolPKMatchList : MsgHead
    {
        public uint userId;

        public ReqSchoolPKMatchList()
        {
            protocol_id = 3410;
        }

        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(userId);
            this.packTail(ba);
        }
    }


    public class SchoolPKMatchInfo
    {
        public uint matchId;
        public byte matchType;
        public byte state;
        public byte curStage;
        public string allStage;
        public List<uint> listBooks;
        public string beginTime;
        public uint gradeId;
        public byte gradeNo;
        public uint classId;
        public byte classNo;
        public ushort playerCount;
        public byte signup;

        /// <summary>
        /// listBooks is allocated here, not by the decoder, so a holder must come from this
        /// constructor before ids are appended to it.
        /// </summary>
        public SchoolPKMatchInfo()
        {
            allStage = string.Empty;
            listBooks = new List<uint>();
            beginTime = string.Empty;
        }
    }
}
