/*
 * Requests one page of a grade's ranking and decodes the returned rows. ReqNewRankGrade packs
 * userID, schoolID, gradeNo, page, numPerPage and type between header and tail. RecNewRankGrade's
 * getData reads a ushort row count and then nine fields per row into a new RankGradeInfo appended
 * to listRank.
 */
using System;
using System.Collections.Generic;

namespace BookMsg
{
    public class ReqNewRankGrade : MsgHead
    {
        public uint userID;
        public uint schoolID;
        /// <summary>
        /// Declared uint, so ba.write(gradeNo) picks the uint overload here, whereas each
        /// RankGradeInfo row reads gradeNo into a byte.
        /// </summary>
        public uint gradeNo;
        public ushort page;
        /// <summary>
        /// numPerPage is a byte, so one request can ask for at most 255 rows, while page as a
        /// ushort reaches 65535.
        /// </summary>
        public byte numPerPage;
        public byte type;

        public ReqNewRankGrade()
        {
            protocol_id = 2133;
        }

        public ReqNewRankGrade(byte[] buf)
        {
            ByteArray b = new ByteArray(buf, 0);
            this.getData(b);
        }

        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(userID);
            ba.write(schoolID);
            ba.write(gradeNo);
            ba.write(page);
            ba.write(numPerPage);
            ba.write(type);
            this.packTail(ba);
        }
    }

    public class RankGradeInfo
    {
        public uint rank;
        public uint userID;
        public string name;
        public byte gradeNo;
        public byte classNo;
        /// <summary>
        /// star3, star2 and star1 are 16-bit and are read before the 32-bit star.
        /// </summary>
        public UInt16 star3;
        public UInt16 star2;
        public UInt16 star1;
        public uint star;

        public RankGradeInfo()
        {
            name = string.Empty;
        }
    }

    public class RecNewRankGrade : MsgHead
    {
        public List<RankGradeInfo> listRank;

        public RecNewRankGrade()
        {
            listRank = new List<RankGradeInfo>();
            protocol_id = 22133;
        }

        public RecNewRankGrade(byte[] buf)
        {
            listRank = new List<RankGradeInfo>();
            ByteArray b = new ByteArray(buf, 0);
            this.getData(b);
        }

        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ushort listRankLen = 0;
            ba.read(ref listRankLen);
            for (ushort i = 0; i < listRankLen; ++i)
            {
                RankGradeInfo temp = new RankGradeInfo();
                ba.read(ref temp.rank);
                ba.read(ref temp.userID);
                ba.read(ref temp.name);
                ba.read(ref temp.gradeNo);
                ba.read(ref temp.classNo);
                ba.read(ref temp.star3);
                ba.read(ref temp.star2);
                ba.read(ref temp.star1);
                ba.read(ref temp.star);
                listRank.Add(temp);
            }
        }
    }
}
