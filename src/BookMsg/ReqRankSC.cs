/*
 * Requests and parses a paged leaderboard. ReqRankSC (2135) writes user, school, grade, page, page
 * size, the type selector and grope, in that order. RecRankSC (22135) reads a ushort-counted list
 * of RankInfoSC rows. After the list it reads one block of player fields (userId through petid),
 * then total and no. RankInfoSC holds one row, and its fields default to zero or empty strings.
 */
using System.Collections.Generic;

namespace BookMsg {
    /// <summary>
    /// 单日排行榜（按学校学段）
    /// </summary>
    public class RankInfoSC
    {
        public uint rank;
        public uint userId;
        public string name = string.Empty;
        public byte classNo;
        public byte gradeNo;
        public uint title = 0;
        public uint clothid = 0;
        public byte sex = 0;
        public uint star;
        public string storeName = "";
    }

    public class ReqRankSC : MsgHead
    {
        public uint userID;
        public uint schoolID;
        public uint gradeNo;
        /// <summary>
        /// page is a ushort and numPerPage a byte, so a page size above 255 cannot be expressed in
        /// this request.
        /// </summary>
        public ushort page;
        public byte numPerPage;
        //0本校本班，1本校本年级，2本校，3班级3分学校（暂定）
        public byte type;
        public byte grope;


        public ReqRankSC()
        {
            this.protocol_id = 2135;
        }

        public ReqRankSC(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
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
            ba.write(grope);
            this.packTail(ba);
        }

    }

    public class RecRankSC : MsgHead
    {
        public List<RankInfoSC> listRank;
        public uint userId;
        public string name;
        public byte classNo;
        public byte gradeNo;
        public uint title = 0;
        public uint clothid = 0;
        public byte sex = 0;
        public uint petid = 0;
        public uint total;

        public uint no;


        public RecRankSC()
        {
            this.listRank = new List<RankInfoSC>();
            this.name = string.Empty;
            this.protocol_id = 22135;
        }

        public RecRankSC(byte[] buf)
        {
            this.listRank = new List<RankInfoSC>();
            this.name = string.Empty;
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
        }
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);

            ushort size = 0;


            ba.read(ref size);
            for (ushort i = 0; i < size; i++)
            {
                RankInfoSC item = new RankInfoSC();
                ba.read(ref item.rank);
                ba.read(ref item.userId);
                // Each row is read as rank, userId, name, classNo, gradeNo, title, clothid, sex,
                // star, storeName. The trailing block below has no rank, star or storeName but
                // adds petid, so the two read sequences are not interchangeable.
                ba.read(ref item.name);
                ba.read(ref item.classNo);
                ba.read(ref item.gradeNo);
                ba.read(ref item.title);
                ba.read(ref item.clothid);
                ba.read(ref item.sex);
                ba.read(ref item.star);
                ba.read(ref item.storeName);
                this.listRank.Add(item);
            }
            // These reads start right after the last row, so the list must be consumed exactly
            // first. The order here, not the order of the field declarations, defines the wire
            // layout.
            ba.read(ref this.userId);
            ba.read(ref this.name);
            ba.read(ref this.classNo);
            ba.read(ref this.gradeNo);
            ba.read(ref this.title);
            ba.read(ref this.clothid);
            ba.read(ref this.sex);
            ba.read(ref this.petid);
            ba.read(ref this.total);
            ba.read(ref this.no);
        }
    }
}
