/*
 * Defines request and reply messages for logout, password change, book counts, the bag, using
 * items, mall purchases and rankings, and each class puts its own protocol number in protocol_id.
 * Request classes (Req*) are filled through public fields, and their packData writes the inherited
 * header, then the fields in a fixed order, then the inherited tail. Reply classes (Rec*) override
 * getData, which reads the header and then the fields in the order the sender wrote them. List
 * replies first read a UInt16 count and then read that many entries. Byte-array constructors wrap
 * the buffer in a ByteArray at offset 0 and decode it at once, so the fields are filled when
 * construction returns.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;

namespace BookMsg
{
    //=================================================
    // 2010 退出登陆
    public class ReqLogout : MsgHead 
    {
        /// <summary>
        /// The only field packData writes between the header and the tail.
        /// </summary>
        public UInt32 userID;    

        /// <summary>
        /// Outgoing form: it only sets the protocol number, so userID must be assigned before
        /// packing.
        /// </summary>
        public ReqLogout()
        {
            protocol_id = 2010;
        }
        /// <summary>
        /// Incoming form: decodes buf from offset 0 through getData, which this class inherits and
        /// does not override.
        /// </summary>
        public ReqLogout(Byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
    
        /// <summary>
        /// packHeader must run first and packTail last. Moving a write outside that pair changes
        /// the bytes the receiver sees.
        /// </summary>
        public override void packData( ByteArray ba )
        {
            packHeader( ba );
            ba.write( userID );
            packTail( ba );
        }
    }
    // 22010 退出登陆
    public class RecLogout:MsgHead
    {
        public SByte result;     // <0 出错  0成功

        public RecLogout()
        {
            protocol_id = 22010;
        }
        public RecLogout(Byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
    
        /// <summary>
        /// The header is read first so the cursor sits on result. Reading result first would take a
        /// header byte instead.
        /// </summary>
        public override void getData( ByteArray ba )
        {
            getHeader( ba );
            ba.read( ref result );
        }
    }

    //=================================================
    // 2100 改变密码
    public class ReqChangePwd : MsgHead 
    {
        public UInt32 userID;    
        /// <summary>
        /// Both start as String.Empty in each constructor, so they are not null when packData runs
        /// unless a caller assigns null.
        /// </summary>
        public String pwd0, pwd1;

        public ReqChangePwd()
        {
            pwd0 = String.Empty;
            pwd1 = String.Empty;
            protocol_id = 2100;
        }
        public ReqChangePwd(Byte[] buf)
        {
            pwd0 = String.Empty;
            pwd1 = String.Empty;
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
    
        /// <summary>
        /// The strings follow userID in the order pwd0 then pwd1. Both have the same type, so the
        /// receiver can tell them apart only by position.
        /// </summary>
        public override void packData( ByteArray ba )
        {
            packHeader( ba );
            ba.write( userID );
            ba.write( pwd0 );
            ba.write( pwd1 );
            packTail( ba );
        }
    }
    // 22100 改变密码
    public class RecChangePwd:MsgHead
    {
        public SByte result;     //0成功 1旧密码错误 2新旧密码相同

        public RecChangePwd()
        {
            protocol_id = 22100;
        }
        public RecChangePwd(Byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
    
        /// <summary>
        /// Same shape as the logout reply: the header, then one signed byte.
        /// </summary>
        public override void getData( ByteArray ba )
        {
            getHeader( ba );
            ba.read( ref result );
        }
    }

    //=================================================
    // 2101 获取随身书里的书数量
    public class ReqReadBookCount : MsgHead 
    {
        public UInt32 userID;    

        public ReqReadBookCount()
        {
            protocol_id = 2101;
        }
        public ReqReadBookCount(Byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
    
        public override void packData( ByteArray ba )
        {
            packHeader( ba );
            ba.write( userID );
            packTail( ba );
        }
    }
    // 22101 获取随身书里的书数量
    public class RecReadBookCount:MsgHead
    {
        public UInt32 gradeBook;
        public UInt32 gradeWord;
        public UInt32 book;
        public UInt32 word;

        public RecReadBookCount()
        {
            protocol_id = 22101;
        }
        public RecReadBookCount(Byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
    
        /// <summary>
        /// Four counters are decoded in the order gradeBook, gradeWord, book, word. The call order
        /// here decides which value lands in which field, not the declaration order.
        /// </summary>
        public override void getData( ByteArray ba )
        {
            getHeader( ba );
            ba.read( ref gradeBook );
            ba.read( ref gradeWord );
            ba.read( ref book );
            ba.read( ref word );
        }
    }

    //=================================================
    // 2110 获取背包信息
    public class ReqBagInfo : MsgHead 
    {
        public UInt32 userID;     

        public ReqBagInfo()
        {
            protocol_id = 2110;
        }
        public ReqBagInfo(Byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
    
        public override void packData( ByteArray ba )
        {
            packHeader( ba );
            ba.write( userID );
            packTail( ba );
        }
    }
    // 22110 获取背包信息
    public class RecBagInfo:MsgHead
    {
        /// <summary>
        /// Starts empty in both constructors so getData can call Add on it. After decoding it holds
        /// as many entries as the count announced.
        /// </summary>
        public List<BagInfo> listBag;

        public RecBagInfo()
        {
            listBag = new List<BagInfo>();
            protocol_id = 22110;
        }
        public RecBagInfo(Byte[] buf)
        {
            listBag = new List<BagInfo>();
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
    
        public override void getData( ByteArray ba )
        {
            getHeader( ba );
            // The entry count comes before the entries. Being a UInt16, it caps one reply at 65535
            // items, and a count of zero leaves listBag empty.
            UInt16 num = 0;
            ba.read( ref num );
            for(UInt16 i=0; i<num; ++i)
            {
                // A new BagInfo is made on each pass so the list elements stay separate. For num =
                // 2 the reads go itemID, itemCount, itemID, itemCount, and the list ends with two
                // entries.
                BagInfo info = new BagInfo();
                ba.read( ref info.itemID );
                ba.read( ref info.itemCount );
                listBag.Add(info);
            }
        }
    }

    //=================================================
    // 2111 使用布置
    public class ReqUseCloth : MsgHead 
    {
        public UInt32 userID;     
        public UInt32 clothID;

        public ReqUseCloth()
        {
            protocol_id = 2111;
        }
        public ReqUseCloth(Byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
    
        /// <summary>
        /// clothID follows userID. The reply also carries a clothID, so a caller can compare it
        /// with the one sent.
        /// </summary>
        public override void packData( ByteArray ba )
        {
            packHeader( ba );
            ba.write( userID );
            ba.write( clothID );
            packTail( ba );
        }
    }
    // 22111 使用布置
    public class RecUseCloth:MsgHead
    {
        public SByte result;     // < 0 出错 0使用成功
        public UInt32 clothID;

        public RecUseCloth()
        {
            protocol_id = 22111;
        }
        public RecUseCloth(Byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
    
        /// <summary>
        /// result is read before clothID, and clothID is read whatever result holds.
        /// </summary>
        public override void getData( ByteArray ba )
        {
            getHeader( ba );
            ba.read( ref result );
            ba.read( ref clothID );
        }
    }

    // 2112 使用宠物
    public class ReqUsePet : MsgHead 
    {
        public UInt32 userID;     
        public UInt32 petID;

        public ReqUsePet()
        {
            protocol_id = 2112;
        }
        public ReqUsePet(Byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
    
        /// <summary>
        /// Same layout as ReqUseCloth with petID in place of clothID. Only protocol_id 2112 tells
        /// the two requests apart.
        /// </summary>
        public override void packData( ByteArray ba )
        {
            packHeader( ba );
            ba.write( userID );
            ba.write( petID );
            packTail( ba );
        }
    }
    // 22112 使用宠物
    public class RecUsePet:MsgHead
    {
        public SByte result;     // < 0 出错 0使用成功
        public UInt32 petID;

        public RecUsePet()
        {
            protocol_id = 22112;
        }
        public RecUsePet(Byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
    
        /// <summary>
        /// Mirrors RecUseCloth: a signed result, then petID.
        /// </summary>
        public override void getData( ByteArray ba )
        {
            getHeader( ba );
            ba.read( ref result );
            ba.read( ref petID );
        }
    }

    //=================================================
    // 2120 获取交易列表
    public class ReqMallInfo : MsgHead 
    {
        public UInt32 userID;     

        public ReqMallInfo()
        {
            protocol_id = 2120;
        }
        public ReqMallInfo(Byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
    
        public override void packData( ByteArray ba )
        {
            packHeader( ba );
            ba.write( userID );
            packTail( ba );
        }
    }
    // 22120 获取交易列表
    public class RecMallInfo:MsgHead
    {
        /// <summary>
        /// Holds bare UInt32 values, one per entry, with no per-entry record type.
        /// </summary>
        public List<UInt32> listMall;

        public RecMallInfo()
        {
            listMall = new List<UInt32>();
            protocol_id = 22120;
        }
        public RecMallInfo(Byte[] buf)
        {
            listMall = new List<UInt32>();
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
    
        public override void getData( ByteArray ba )
        {
            getHeader( ba );
            // Count-then-values layout: a count of 3 followed by three UInt32 reads gives a list
            // of three.
            UInt16 num = 0;
            ba.read( ref num );
            for(UInt16 i=0; i<num; ++i)
            {
                // info is reset to 0 on each pass before the read fills it by reference.
                UInt32 info = 0;
                ba.read( ref info );
                listMall.Add(info);
            }
        }
    }
    //=================================================
    // 2121 购买商品
    public class ReqBuyItem : MsgHead 
    {
        public UInt32 userID;    
        public UInt32 itemID; 
        /// <summary>
        /// A single byte, so one request carries at most 255 units.
        /// </summary>
        public Byte itemNum; 

        public ReqBuyItem()
        {
            protocol_id = 2121;
        }
        public ReqBuyItem(Byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
    
        /// <summary>
        /// itemNum is written last as one byte, so the receiver must read a byte there and not a
        /// wider integer.
        /// </summary>
        public override void packData( ByteArray ba )
        {
            packHeader( ba );
            ba.write( userID );
            ba.write( itemID );
            ba.write( itemNum );
            packTail( ba );
        }
    }
    // 22121 购买商品
    public class RecBuyItem:MsgHead
    {
        public SByte result;     // < 0数据错误 =0 购买成功 > 0 余额不足
        public UInt32 gold;
        public UInt32 itemID;
        public UInt32 itemCount;

        public RecBuyItem()
        {
            protocol_id = 22121;
        }
        public RecBuyItem(Byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
    
        /// <summary>
        /// All four fields are read whatever result says, because getData never branches on it.
        /// </summary>
        public override void getData( ByteArray ba )
        {
            getHeader( ba );
            ba.read( ref result );
            ba.read( ref gold );
            ba.read( ref itemID );
            ba.read( ref itemCount );
        }
    }

    //=================================================
    // 2130 查看错题本评分
    public class ReqRankBook : MsgHead 
    {
        public UInt32 userID;     
        public UInt32 bookID;   
        public UInt32 schoolID;    
        public UInt16 page;     // 从1开始
        /// <summary>
        /// One byte, so at most 255 entries can be asked for per page.
        /// </summary>
        public Byte numPerPage;     

        public ReqRankBook()
        {
            protocol_id = 2130;
        }
        public ReqRankBook(Byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
    
        /// <summary>
        /// The three UInt32 identifiers go first, then page as a UInt16, then numPerPage as one
        /// byte.
        /// </summary>
        public override void packData( ByteArray ba )
        {
            packHeader( ba );
            ba.write( userID );
            ba.write( bookID );
            ba.write( schoolID );
            ba.write( page );
            ba.write( numPerPage );
            packTail( ba );
        }
    }
    // 22130 查看错题本评分
    public class RankInfo
    {
        /// <summary>
        /// Entry record shared by the book and grade ranking replies. The read order in their
        /// getData methods decides decoding, not the order of these declarations.
        /// </summary>
        public UInt32 rank;
        /// <summary>
        /// Starts as String.Empty so an entry has a non-null name before decoding fills it.
        /// </summary>
        public String name = String.Empty;
        public Byte gradeNo;
        public Byte classNo;
        public UInt16 star3;
        public UInt16 star2;
        public UInt16 star1;
        public UInt32 star;
    }
    public class RecRankBook : MsgHead
    {
        public List<RankInfo> listRank;

        public RecRankBook()
        {
            listRank = new List<RankInfo>();
            protocol_id = 22130;
        }
        public RecRankBook(Byte[] buf)
        {
            listRank = new List<RankInfo>();
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
    
        /// <summary>
        /// Each entry is read as rank, name, gradeNo, classNo, the three UInt16 star tallies, then
        /// the UInt32 star. Every read moves the cursor, so skipping or reordering one shifts all
        /// later fields.
        /// </summary>
        public override void getData( ByteArray ba )
        {
            getHeader( ba );
            UInt16 num = 0;
            ba.read( ref num );
            // Eight reads per entry. A count of zero skips the loop and leaves listRank empty.
            for(UInt16 i=0; i<num; ++i)
            {
                RankInfo info = new RankInfo();
                ba.read( ref info.rank );
                ba.read( ref info.name );
                ba.read( ref info.gradeNo );
                ba.read( ref info.classNo );
                ba.read( ref info.star3 );
                ba.read( ref info.star2 );
                ba.read( ref info.star1 );
                ba.read( ref info.star );
                listRank.Add(info);
            }
        }
    }

    //=================================================
    // 2131 查看年级排名
    public class ReqRankGrade : MsgHead 
    {
        public UInt32 userID;     
        public UInt32 schoolID;   
        /// <summary>
        /// Sent as a UInt32, while RankInfo holds gradeNo as a single byte, so the two widths
        /// differ between request and reply.
        /// </summary>
        public UInt32 gradeNo;   
        public UInt16 page;     // 从1开始
        public Byte numPerPage;     

        public ReqRankGrade()
        {
            protocol_id = 2131;
        }
        public ReqRankGrade(Byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
    
        /// <summary>
        /// Same ending as ReqRankBook (page, then numPerPage), but gradeNo takes the place of
        /// bookID after schoolID.
        /// </summary>
        public override void packData( ByteArray ba )
        {
            packHeader( ba );
            ba.write( userID );
            ba.write( schoolID );
            ba.write( gradeNo );
            ba.write( page );
            ba.write( numPerPage );
            packTail( ba );
        }
    }
    // 22131 查看年级排名
    public class RecRankGrade : MsgHead
    {
        public List<RankInfo> listRank;

        public RecRankGrade()
        {
            listRank = new List<RankInfo>();
            protocol_id = 22131;
        }
        public RecRankGrade(Byte[] buf)
        {
            listRank = new List<RankInfo>();
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
    
        /// <summary>
        /// Decodes exactly like RecRankBook.getData, so any change to the entry read order must be
        /// made in both methods.
        /// </summary>
        public override void getData( ByteArray ba )
        {
            getHeader( ba );
            UInt16 num = 0;
            ba.read( ref num );
            for(UInt16 i=0; i<num; ++i)
            {
                RankInfo info = new RankInfo();
                ba.read( ref info.rank );
                ba.read( ref info.name );
                ba.read( ref info.gradeNo );
                ba.read( ref info.classNo );
                ba.read( ref info.star3 );
                ba.read( ref info.star2 );
                ba.read( ref info.star1 );
                ba.read( ref info.star );
                listRank.Add(info);
            }
        }
    }
    //=================================================
    // 2132 查看班级排名
    public class ReqRankClass : MsgHead 
    {
        public UInt32 userID;     
        public UInt16 page;     // 从1开始
        public Byte numPerPage;   
        public Byte type;   

        public ReqRankClass()
        {
            protocol_id = 2132;
        }
        public ReqRankClass(Byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
    
        /// <summary>
        /// Unlike the book and grade requests there is no school or grade field. The order is
        /// userID, page, numPerPage, type.
        /// </summary>
        public override void packData( ByteArray ba )
        {
            packHeader( ba );
            ba.write( userID );
            ba.write( page );
            ba.write( numPerPage );
            ba.write( type );
            packTail( ba );
        }
    }
    // 22132 查看班级排名
    public class RankClassInfo
    {
        public UInt32 rank;
        /// <summary>
        /// Compared with RankInfo, this record drops gradeNo and classNo and adds userId, which is
        /// read right after rank.
        /// </summary>
        public UInt32 userId;
        public String name = String.Empty;
        public UInt16 star3;
        public UInt16 star2;
        public UInt16 star1;
        public UInt32 star;
    }
    public class RecRankClass : MsgHead
    {
        public List<RankClassInfo> listRank;
        /// <summary>
        /// total and no come after the entry list on the wire, so they are filled only once the
        /// loop has consumed every entry.
        /// </summary>
        public UInt32 total;
        public UInt32 no;

        public RecRankClass()
        {
            listRank = new List<RankClassInfo>();
            protocol_id = 22132;
        }
        public RecRankClass(Byte[] buf)
        {
            listRank = new List<RankClassInfo>();
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
    
        public override void getData( ByteArray ba )
        {
            getHeader( ba );
            UInt16 num = 0;
            ba.read( ref num );
            for(UInt16 i=0; i<num; ++i)
            {
                RankClassInfo info = new RankClassInfo();
                ba.read( ref info.rank );
                ba.read( ref info.userId );
                ba.read( ref info.name );
                ba.read( ref info.star3 );
                ba.read( ref info.star2 );
                ba.read( ref info.star1 );
                ba.read( ref info.star );
                listRank.Add(info);
            }
            // These reads must stay after the loop. Moving them before it would read the start of
            // the entries as total and no.
            ba.read( ref total );
            ba.read( ref no );
        }
    }

    //=================================================
    // 2134 查看班级排名
    public class ReqRankClass2 : MsgHead 
    {
        /// <summary>
        /// Same fields and write order as ReqRankClass. The constructor's protocol_id of 2134 is
        /// the only difference in what gets sent.
        /// </summary>
        public UInt32 userID;     
        public UInt16 page;     // 从1开始
        public Byte numPerPage;   
        public Byte type;   

        public ReqRankClass2()
        {
            protocol_id = 2134;
        }
        public ReqRankClass2(Byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            getData(ba);
        }
    
        /// <summary>
        /// Byte-for-byte the same body as ReqRankClass.packData, so a layout change to one should
        /// be checked against the other.
        /// </summary>
        public override void packData( ByteArray ba )
        {
            packHeader( ba );
            ba.write( userID );
            ba.write( page );
            ba.write( numPerPage );
            ba.write( type );
            packTail( ba );
        }
    }
}
