/*
 * Asks for school placement by a mac string and decodes the reply. The request packs only mac
 * between header and tail. The reply's getData reads nine fixed-width scalars after the header,
 * with no strings or lists, so field order alone fixes the layout.
 */
namespace BookMsg
{
    public class ReqNewSchoolByMac : MsgHead
    {
        public string mac;

        public ReqNewSchoolByMac()
        {
            mac = string.Empty;
            protocol_id = 2403;
        }

        public ReqNewSchoolByMac(byte[] buf)
        {
            mac = string.Empty;
            ByteArray b = new ByteArray(buf, 0);
            this.getData(b);
        }

        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(mac);
            this.packTail(ba);
        }
    }

    public class RecNewSchoolByMac:MsgHead
    {
        public uint schoolID;
        public uint gradeID;
        public byte gradeNo;
        public uint classID;
        public byte classNo;
        public byte specialFlag;
        public byte cameraFlag;
        public byte cameraPos;
        public byte schoolType;

        /// <summary>
        /// The byte[] constructor needs no setup before getData because every field is a number
        /// that defaults to zero.
        /// </summary>
        public RecNewSchoolByMac()
        {
            protocol_id = 22403;
        }

        public RecNewSchoolByMac(byte[] buf)
        {
            ByteArray b = new ByteArray(buf, 0);
            this.getData(b);
        }

        /// <summary>
        /// Five of the nine reads are single bytes and four are uints; swapping any two of
        /// different width misplaces all later fields.
        /// </summary>
        public override void getData(ByteArray ba)
        {
            this.getHeader(ba);
            ba.read(ref schoolID);
            ba.read(ref gradeID);
            ba.read(ref gradeNo);
            ba.read(ref classID);
            ba.read(ref classNo);
            ba.read(ref specialFlag);
            ba.read(ref cameraFlag);
            ba.read(ref cameraPos);
            ba.read(ref schoolType);
        }
    }
}
