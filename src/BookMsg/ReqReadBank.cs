/*
 * ReqReadBank (2152) sends a userID. RecReadBank (22152) parses a ushort-counted list of
 * BookInfo2152 entries; the class name carries the same number as the request's protocol_id.
 */
using System.Collections.Generic;
namespace BookMsg
{
    public class ReqReadBank : MsgHead
    {
        public uint userID;
        public ReqReadBank()
        {
            this.protocol_id = 2152;
        }
        public ReqReadBank(byte[] buff)
        {
            ByteArray ba = new ByteArray(buff, 0);
            this.getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(userID);
            this.packTail(ba);
        }
    }

    public class BookInfo2152
    {
        public uint bookID;
        public string bookName = string.Empty;
        public byte gradeNo;
        public uint wordCount;
    }

    public class RecReadBank : MsgHead
    {
        public List<BookInfo2152> listBook;
        public RecReadBank()
        {
            // listBook is created in both constructors because getData only appends to it.
            this.listBook = new List<BookInfo2152>();
            this.protocol_id = 22152;
        }
        public RecReadBank(byte[] buf)
        {
            this.listBook = new List<BookInfo2152>();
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
                BookInfo2152 item = new BookInfo2152();
                // The wire order is gradeNo, bookID, wordCount, bookName, which differs from the
                // order of the fields in BookInfo2152. Reordering these reads to match the class
                // would misparse every entry: each entry is one byte field, two uint fields, then
                // a string.
                ba.read(ref item.gradeNo);
                ba.read(ref item.bookID);
                ba.read(ref item.wordCount);
                ba.read(ref item.bookName);
                listBook.Add(item);
            }
        }
    }
}
