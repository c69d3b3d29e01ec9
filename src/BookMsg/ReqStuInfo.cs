/*
 * ReqStuInfo (2151) sends a userID. RecStuInfo (22151) parses a profile reply: a signed result,
 * clothing, pet, sex, name, grade, class, title, star and bookCount. These are followed by a
 * ushort-counted list of BookLastInfo entries, each a book id and name. Both RecStuInfo
 * constructors create listBook before any parsing, so the read loop always has a list to add to.
 */
using System.Collections.Generic;

namespace BookMsg
{
    public class ReqStuInfo : MsgHead
    {
        public uint userID;
        public ReqStuInfo()
        {
            this.protocol_id = 2151;
        }
        public ReqStuInfo(byte[] buff)
        {
            ByteArray ba = new ByteArray(buff,0);
            this.getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(userID);           
            this.packTail(ba);
        }
    }

    public class BookLastInfo
    {
        public uint bookID;
        public string bookName = string.Empty;
    }
    public class RecStuInfo : MsgHead
    
    {
        public sbyte result;
        /// <summary>
        /// 装扮
        /// </summary>
        public uint clothing;
        /// <summary>
        /// 宠物
        /// </summary>
        public uint pet;
        /// <summary>
        /// sex is an sbyte here, while RankInfoSC declares its sex as byte, so the two messages
        /// bind to different read overloads for the same kind of value.
        /// </summary>
        public sbyte sex;
        public string name = string.Empty;
        public uint gradeNo;
        public uint classNo;
        public uint title;

        public uint star;

        public uint bookCount;

        public List<BookLastInfo> listBook;
        public RecStuInfo()
        {
            this.name = string.Empty;
            this.listBook = new List<BookLastInfo>();
            
            this.protocol_id = 22151;
        }

        public RecStuInfo(byte[] buf)
        {
            this.name = string.Empty;
            this.listBook = new List<BookLastInfo>();
            ByteArray ba = new ByteArray(buf,0);
            this.getData(ba);           
        }
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref this.result);
            ba.read(ref this.clothing);
            ba.read(ref this.pet);
            ba.read(ref this.sex);
            ba.read(ref this.name);

            ba.read(ref this.gradeNo);
            ba.read(ref this.classNo);
            ba.read(ref this.title);
            ba.read(ref this.star);
            // bookCount is read as its own uint and is separate from the ushort size prefix read
            // next; the code does not require the two to be equal, and only size controls how many
            // entries are read.
            ba.read(ref this.bookCount);
            ushort size = 0;
            ba.read(ref size);
            for (ushort i = 0; i < size; i++)
            {
                BookLastInfo item = new BookLastInfo();
                // Each entry is bookID then bookName; a size of 0 leaves listBook empty whatever
                // bookCount says.
                ba.read(ref item.bookID);
                ba.read(ref item.bookName);
                this.listBook.Add(item);
            }
        }


    }
}
