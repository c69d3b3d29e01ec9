/*
 * ReqCollectBook (2201) writes a user id, a book id and a signed action byte. RecCollectBook
 * (22201) reads back a single signed result byte after the header.
 */
namespace BookMsg
{
    public class ReqCollectBook : MsgHead
    {
        public uint userID;
        public uint bookID;
        //0取消收藏 1收藏
        public sbyte action;
        public ReqCollectBook()
        {
            this.protocol_id = 2201;
        }
        public ReqCollectBook(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf,0);
            this.getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(userID);
            ba.write(bookID);
            // action is declared sbyte, so this call binds to the sbyte overload of write rather
            // than the uint one used for the ids.
            ba.write(action);
            this.packTail(ba);
        }

    }
    public class RecCollectBook : MsgHead
    {
        public sbyte result;
        public RecCollectBook()
        {
            this.protocol_id = 22201;
        }
        public RecCollectBook(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
        }
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref this.result);
        }
    }
}
