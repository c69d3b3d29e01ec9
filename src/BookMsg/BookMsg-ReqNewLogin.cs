/*
 * Carries the account login and tourist logout messages. ReqNewLogin and ReqTouristLogout each
 * pack a header, their fields in declared order, then a tail. RecNewLogin and RecTouristLogout are
 * filled by getData, which reads the header and then every field in sequence from one ByteArray,
 * so the read order is the reply layout. RecNewLogin's reply mixes scalars with three
 * count-prefixed lists and has more scalars and strings after the lists.
 */
using System;
using System.Collections.Generic;

namespace BookMsg
{
    public class ReqNewLogin : MsgHead
    {
        public byte action;
        public string code;
        public string pwd;
        public uint schoolID;
        public string platform;
        public string machineCode;
        public string version;

        /// <summary>
        /// Every string starts empty, so packData is never handed a null string for a field the
        /// caller left unset.
        /// </summary>
        public ReqNewLogin()
        {
            code = string.Empty;
            pwd = string.Empty;
            platform = string.Empty;
            machineCode = string.Empty;
            version = string.Empty;
            protocol_id = 2003;
        }

        public ReqNewLogin(byte[] buf)
        {
            code = string.Empty;
            pwd = string.Empty;
            platform = string.Empty;
            machineCode = string.Empty;
            version = string.Empty;
            ByteArray b = new ByteArray(buf, 0);
            this.getData(b);
        }

        /// <summary>
        /// packHeader must come first and packTail last. The seven writes between them follow
        /// declaration order, and moving one shifts every later field for the reader.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(action);
            ba.write(code);
            ba.write(pwd);
            ba.write(schoolID);
            ba.write(platform);
            ba.write(machineCode);
            ba.write(version);
            this.packTail(ba);
        }
    }

    /// <summary>
    /// Holds two 16-bit values and a type byte. RecNewLogin carries the same trio as the separate
    /// fields quitTime1, quitTime2 and quitType rather than through this class.
    /// </summary>
    public class TimeInfo
    {
        public UInt16 time1;
        public UInt16 time2;
        public byte type;
    }

    public class RecNewLogin : MsgHead
    {
        /// <summary>
        /// result is an sbyte here, unlike the byte result of the other replies, so it ranges from
        /// -128 to 127.
        /// </summary>
        public sbyte result;
        public uint userID;
        public string account;
        public string name;
        public uint schoolID;
        public string schoolName;
        public byte userType;
        public uint gradeID;
        public byte gradeNo;
        public uint classID;
        public byte classNo;
        public uint gold;
        public uint star;
        public byte sex;
        public uint pet;
        public uint cloth;
        public uint lastBookID;
        public uint lastChapterID;
        public byte checkinDay;
        public uint checkinCount;
        public byte fingerFlag;
        public List<ConfigInfo> listConfig;
        public List<BagInfo> listBag;
        public List<AnnounceInfo> listNotice;
        public byte specialFlag;
        public uint leftTimeInDay;
        public string serverTime;
        public byte newNotice;
        public byte newTask;
        public UInt16 quitTime1;
        public UInt16 quitTime2;
        public byte quitType;
        public string qrCodeString;

        public byte schoolType;

        /// <summary>
        /// Lists and strings are created up front because getData only appends to the lists and
        /// reads into the strings. protocol_id is set only in this constructor, not in the byte[]
        /// one.
        /// </summary>
        public RecNewLogin()
        {
            account = string.Empty;
            name = string.Empty;
            schoolName = string.Empty;
            listConfig = new List<ConfigInfo>();
            listBag = new List<BagInfo>();
            listNotice = new List<AnnounceInfo>();
            serverTime = string.Empty;

            qrCodeString = string.Empty;
            protocol_id = 22003;
        }

        public RecNewLogin(byte[] buf)
        {
            account = string.Empty;
            name = string.Empty;
            schoolName = string.Empty;
            listConfig = new List<ConfigInfo>();
            listBag = new List<BagInfo>();
            listNotice = new List<AnnounceInfo>();
            serverTime = string.Empty;

            qrCodeString = string.Empty;
            ByteArray b = new ByteArray(buf, 0);
            this.getData(b);
        }

        /// <summary>
        /// Decodes 21 fields, then three lists each preceded by a ushort count, then ten more
        /// fields. A count of 0 gives an empty list, and a count can be at most 65535. Example: a
        /// config count of 2 reads key, value, key, value before the bag count is read.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref result);
            ba.read(ref userID);
            ba.read(ref account);
            ba.read(ref name);
            ba.read(ref schoolID);
            ba.read(ref schoolName);
            ba.read(ref userType);
            ba.read(ref gradeID);
            ba.read(ref gradeNo);
            ba.read(ref classID);
            ba.read(ref classNo);
            ba.read(ref gold);
            ba.read(ref star);
            ba.read(ref sex);
            ba.read(ref pet);
            ba.read(ref cloth);
            ba.read(ref lastBookID);
            ba.read(ref lastChapterID);
            ba.read(ref checkinDay);
            ba.read(ref checkinCount);
            ba.read(ref fingerFlag);
            ushort listConfigLen = 0;
            ba.read(ref listConfigLen);
            for (ushort i = 0; i < listConfigLen; ++i)
            {
                // A new ConfigInfo per entry is required; reusing one object would make every list
                // slot reference the last entry read.
                ConfigInfo temp = new ConfigInfo();
                ba.read(ref temp.key);
                ba.read(ref temp.value);
                listConfig.Add(temp);
            }
            ushort listBagLen = 0;
            ba.read(ref listBagLen);
            for (ushort i = 0; i < listBagLen; ++i)
            {
                // Same pattern as the config loop: two fields per entry, each in a fresh BagInfo.
                BagInfo temp = new BagInfo();
                ba.read(ref temp.itemID);
                ba.read(ref temp.itemCount);
                listBag.Add(temp);
            }
            ushort listNoticeLen = 0;
            ba.read(ref listNoticeLen);
            for (ushort i = 0; i < listNoticeLen; ++i)
            {
                // Each notice entry reads noticeID, type and note, with the string last.
                AnnounceInfo temp = new AnnounceInfo();
                ba.read(ref temp.noticeID);
                ba.read(ref temp.type);
                ba.read(ref temp.note);
                listNotice.Add(temp);
            }
            ba.read(ref specialFlag);
            ba.read(ref leftTimeInDay);
            ba.read(ref serverTime);
            ba.read(ref newNotice);
            ba.read(ref newTask);
            //停服日期
            ba.read(ref quitTime1);
            ba.read(ref quitTime2);
            ba.read(ref quitType);
            ba.read(ref qrCodeString);

            // schoolType is the final read, after qrCodeString, so it sits at the very end of the
            // reply.
            ba.read(ref schoolType);
        }
    }

    public class ReqTouristLogout : MsgHead
    {
        public uint userid;

        public ReqTouristLogout()
        {
            protocol_id = 2005;
        }

        public ReqTouristLogout(byte[] buf)
        {
            ByteArray b = new ByteArray(buf, 0);
            this.getData(b);
        }

        /// <summary>
        /// Only userid goes between the header and the tail.
        /// </summary>
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(userid);
            this.packTail(ba);
        }
    }

    public class RecTouristLogout : MsgHead
    {
        public byte result;
        public string qrstring;

        public RecTouristLogout()
        {
            qrstring = string.Empty;
            protocol_id = 22005;
        }

        public RecTouristLogout(byte[] buf)
        {
            qrstring = string.Empty;
            ByteArray b = new ByteArray(buf, 0);
            this.getData(b);
        }

        /// <summary>
        /// Reads result and then qrstring after the header. qrstring starts empty in both
        /// constructors, so it is non-null even if no read fills it.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref result);
            ba.read(ref qrstring);
        }
    }
}
