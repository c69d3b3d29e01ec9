/*
 * Defines the read-receipt, notice-list and new-notice messages, built on MsgHead and ByteArray.
 * Request classes set protocol_id in their default constructor and serialize through packData,
 * which writes the header, then their fields, then the tail. Response classes are usually built
 * from a received byte[]. That constructor wraps the buffer in a ByteArray at offset 0 and calls
 * getData. getData reads the header and then each field in the exact order the sender wrote them.
 * Paired ids differ by 20000, for example ReqNotice 2154 and RecNotice 22154.
 */
using System;
using System.Collections.Generic;

namespace BookMsg
{
    #region 已读
    public class ReqAnnounceRead : MsgHead
    {

        public uint userID;
        /// <summary>
        /// 0 公告内容 1作业内容
        /// </summary>
        public uint announceID;
        public ReqAnnounceRead()
        {
            this.protocol_id = 2150;
        }
        public ReqAnnounceRead(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            // userID is written before announceID, and a reader must take them in that order; both
            // are uint, so swapping the two writes would silently exchange their values.
            ba.write(userID);
            ba.write(announceID);
            this.packTail(ba);
        }
    }

    #endregion

    #region 老师通知
    /// <summary>
    /// 读取作业内容
    /// </summary>
    public class ReqNoticeRead : MsgHead
    {

        public uint userID;

        public uint noticeID;

        public ReqNoticeRead()
        {
            this.protocol_id = 2153;
        }
        public ReqNoticeRead(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
        }
        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(userID);
            ba.write(noticeID);
            this.packTail(ba);
        }
    }

    public class ReqNotice : MsgHead
    {

        public uint userID;

        public ReqNotice()
        {
            this.protocol_id = 2154;
        }
        public ReqNotice(byte[] buf)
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

    public class RecNotice : MsgHead
    {
        public List<NoticeInfo> listNotice;


        public RecNotice()
        {
            this.listNotice = new List<NoticeInfo>();
            this.protocol_id = 22154;
        }
        public RecNotice(byte[] buf)
        {
            // The list must exist before getData runs, because the read loop adds to it; without
            // this line the first Add would hit a null list.
            this.listNotice = new List<NoticeInfo>();
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
        }
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);

            ushort size = 0;


            // A ushort count comes before the items, so at most 65535 notices fit in one message;
            // a count of 0 skips the loop and leaves listNotice empty.
            ba.read(ref size);
            for (ushort i = 0; i < size; i++)
            {
                NoticeInfo item = new NoticeInfo();
                // Each NoticeInfo is read as noticeID, flag, note, date, and this order defines
                // the wire layout, so it must match the sender field for field.
                ba.read(ref item.noticeID);
                ba.read(ref item.flag);
                ba.read(ref item.note);
                ba.read(ref item.date);
                this.listNotice.Add(item);
            }
        }
    }


    #endregion
    #region 新通知
    public class NoticeInfo
    {
        public UInt32 noticeID;
        public byte flag;
        public String note = string.Empty;
        public UInt32 date;
    }
    public class RecNewNotice : MsgHead
    {
        public byte newNotice;

        public RecNewNotice()
        {
            this.protocol_id = 22155;
        }
        public RecNewNotice(byte[] buf)
        {
            ByteArray ba = new ByteArray(buf, 0);
            this.getData(ba);
        }
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref this.newNotice);
        }
    }

    #endregion
}
