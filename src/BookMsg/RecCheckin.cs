/*
 * Carries the check-in exchange. ReqCheckinInfo (2140) asks for a user's list of per-day entries,
 * and RecCheckinInfo (22140) returns them as CheckinInfo records. ReqCheckin (2141) performs a
 * check-in, and RecCheckin (22141) reports the outcome in five fixed fields. Requests only
 * serialize, writing the header, userID and tail, while responses only parse, reading the header
 * and then their fields in wire order.
 */
using System.Collections.Generic;

namespace BookMsg
{
    #region 获取签到

    public class ReqCheckinInfo : MsgHead
    {
        public uint userID;

        public ReqCheckinInfo()
        {
            this.protocol_id = 2140;
        }

        public ReqCheckinInfo(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
        }

        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(userID);
            this.packTail(ba);
        }
    }

    public class CheckinInfo
    {
        public byte day;
        public byte awardType;
        public uint itemID;
        public ushort gold;
    }

    public class RecCheckinInfo : MsgHead
    {
        public List<CheckinInfo> listCheckin;


        public RecCheckinInfo()
        {
            this.listCheckin = new List<CheckinInfo>();
            this.protocol_id = 22140;
        }
        public RecCheckinInfo(byte[] buf)
        {
            // Created before getData so the read loop has a list to add to; getData appends and
            // never clears it, so each instance parses a single buffer.
            this.listCheckin = new List<CheckinInfo>();
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
        }
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);

            ushort size = 0;


            // The ushort count says how many records follow, and each record is read as day,
            // awardType, itemID, gold. For example, a size of 7 reads those four fields seven
            // times and adds seven items.
            ba.read(ref size);
            for (ushort i = 0; i < size; i++)
            {
                CheckinInfo item = new CheckinInfo();
                ba.read(ref item.day);
                ba.read(ref item.awardType);
                ba.read(ref item.itemID);
                ba.read(ref item.gold);
                listCheckin.Add(item);
            }
        }
    }
    #endregion

    #region 签到

    public class ReqCheckin : MsgHead
    {
        public uint userID;

        public ReqCheckin()
        {
            this.protocol_id = 2141;
        }

        public ReqCheckin(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
        }

        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(userID);
            this.packTail(ba);
        }
    }

    public class RecCheckin : MsgHead
    {
        public sbyte result;
        public byte checkinnum;
        public byte checkinday;
        public byte awardtype;
        public uint award;

        public RecCheckin()
        {
            this.protocol_id = 22141;
        }

        public RecCheckin(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
        }
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            // RecCheckin has no list, only fixed fields; result is read as a signed byte, unlike
            // the unsigned counters and award that follow it.
            ba.read(ref this.result);
            ba.read(ref this.checkinnum);
            ba.read(ref this.checkinday);
            ba.read(ref this.awardtype);
            ba.read(ref this.award);
        }

    }

    #endregion
}
