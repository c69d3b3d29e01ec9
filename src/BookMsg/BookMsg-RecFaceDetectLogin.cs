/*
 * Decodes the reply to a face-detection login into a result byte and a list of user records. The
 * byte[] constructor wraps the buffer in a ByteArray at offset 0 and calls getData. getData reads
 * the header, then result, then a ushort count followed by that many five-field records, each
 * stored as a new FaceDetectInfo.
 */
using System.Collections.Generic;

namespace BookMsg
{
    public class FaceDetectInfo
    {
        public uint userID;
        public string account;
        public string name;
        public byte gradeNo;
        public byte classNo;

        /// <summary>
        /// Both strings start empty, so a record's string fields are not null before its reads fill
        /// them.
        /// </summary>
        public FaceDetectInfo()
        {
            account = string.Empty;
            name = string.Empty;
        }
    }

    public class RecFaceDetectLogin : MsgHead
    {
        public byte result;

        public List<FaceDetectInfo> listFaceDetect;

        public RecFaceDetectLogin()
        {
            listFaceDetect = new List<FaceDetectInfo>();
            protocol_id = 14002;
        }

        public RecFaceDetectLogin(byte[] buf)
        {
            listFaceDetect = new List<FaceDetectInfo>();
            ByteArray b = new ByteArray(buf, 0);
            this.getData(b);
        }

        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref result);
            ushort listFaceDetectLen = 0;
            ba.read(ref listFaceDetectLen);
            for (ushort i = 0; i < listFaceDetectLen; ++i)
            {
                // A fresh object per entry is required; reusing one would leave every list slot
                // pointing at the last record read.
                FaceDetectInfo temp = new FaceDetectInfo();
                ba.read(ref temp.userID);
                ba.read(ref temp.account);
                ba.read(ref temp.name);
                ba.read(ref temp.gradeNo);
                ba.read(ref temp.classNo);
                listFaceDetect.Add(temp);
            }
        }
    }
}
