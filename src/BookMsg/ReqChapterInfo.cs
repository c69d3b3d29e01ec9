
/*
 * Builds the chapter-info request (2210): packData writes the header, then userID and bookID, then
 * the tail. The byte[] constructor relies on the inherited getData, because none is overridden
 * here.
 */
namespace BookMsg
{
    public class ReqChapterInfo : MsgHead
    {
        public uint userID;
        public uint bookID;
        public ReqChapterInfo()
        {
            this.protocol_id = 2210;
        }
        public ReqChapterInfo(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf,0);
            this.getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(userID);
            ba.write(bookID);
            this.packTail(ba);
        }
    }
}
