/*
 * ReqBook (2200) sends a user, school and grade id. RecBook (22200) parses the reply into BookInfo
 * entries, each made of eight fields read in a fixed order that must match the sender, mixing
 * uint, string and byte values.
 */
using System.Collections.Generic;
namespace BookMsg
{
    public class ReqBook : MsgHead
    {
        public uint userID;
        public uint schoolID;
        public uint gradeID;
        public ReqBook()
        {
            this.protocol_id = 2200;
        }
        public ReqBook(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf,0);
            this.getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(userID);
            ba.write(schoolID);
            ba.write(gradeID);
            this.packTail(ba);
        }
    }

    /// <summary>
    /// The string fields start as string.Empty, so an entry that has not been filled by a read
    /// holds no null text.
    /// </summary>
    public class BookInfo
    {
        public uint bookID;
        public string bookName = string.Empty;
        public byte type;
        public byte recommend;
        public byte hot;
        public byte collect;
        public string updateTime = string.Empty;
        public uint od;
    }
    public class RecBook : MsgHead
    {
        public List<BookInfo> listBook;
        public RecBook()
        {
            this.listBook = new List<BookInfo>();
            this.protocol_id = 22200;
        }
        public RecBook(byte[] buf)
        {
            this.listBook = new List<BookInfo>();
            ByteArray ba = new ByteArray(buf,0);
            this.getData(ba);
        }
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            // A ushort count precedes the entries; with size 0 the loop never runs and listBook
            // stays empty. Example: size 2 reads bookID through od twice and adds two items.
            ushort size = 0;
            ba.read(ref size);
            for (ushort i = 0; i < size; i++)
            {
                BookInfo item = new BookInfo();
                ba.read(ref item.bookID);
                ba.read(ref item.bookName);
                ba.read(ref item.type);
                ba.read(ref item.recommend);
                ba.read(ref item.hot);
                ba.read(ref item.collect);
                ba.read(ref item.updateTime);
                ba.read(ref item.od);
                listBook.Add(item);
            }
        }
    }
}
