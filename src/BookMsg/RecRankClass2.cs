/*
 * Parses the class leaderboard response (22132). After the header comes a ushort-counted list of
 * RankClassInfo rows, each read field by field, and then two trailing uint values, total and no.
 */
using System.Collections.Generic;

namespace BookMsg
{
    /// <summary>
    /// 班级排行榜（按学校学段）
    /// </summary>
    public class RecRankClass2 : MsgHead
    {
        public List<RankClassInfo> listRank;
        public uint total;

        public uint no;

        public RecRankClass2()
        {
            this.listRank = new List<RankClassInfo>();
            this.protocol_id = 22132;
        }
        public RecRankClass2(byte[] buf)
        {
            this.listRank = new List<RankClassInfo>();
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
                RankClassInfo item = new RankClassInfo();
                ba.read(ref item.rank);
                ba.read(ref item.userId);
                ba.read(ref item.name);
                ba.read(ref item.star3);
                ba.read(ref item.star2);
                ba.read(ref item.star1);
                ba.read(ref item.star);
                this.listRank.Add(item);
            }
            // total and no come after the last row, so they are read correctly only once the loop
            // has consumed exactly size rows; a mismatch in the per-row reads would shift both
            // values.
            ba.read(ref this.total);
            ba.read(ref this.no);
        }
    }
}
