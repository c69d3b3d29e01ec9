/*
 * Defines the face-liveness login exchange. ReqFaceLivenessLogin packs a header, a single userID
 * and a tail, and RecFaceLivenessLogin decodes a reply of header, result byte and error string.
 */
namespace BookMsg
{
    public class ReqFaceLivenessLogin : MsgHead
    {
        public uint userID;

        public ReqFaceLivenessLogin()
        {
            protocol_id = 4000;
        }

        public ReqFaceLivenessLogin(byte[] buf)
        {
            ByteArray b = new ByteArray(buf, 0);
            this.getData(b);
        }

        public override void packData(ByteArray ba)
        {
            this.packHeader(ba);
            ba.write(userID);
            this.packTail(ba);
        }
    }

    public class FaceLivenessInfo
    {
        public byte result;
        public string error;

        /// <summary>
        /// Has the same two fields as RecFaceLivenessLogin, but that reply reads into its own
        /// fields, not into this holder.
        /// </summary>
        public FaceLivenessInfo()
        {
            error = string.Empty;
        }
    }

    public class RecFaceLivenessLogin : MsgHead
    {
        public byte result;
        public string error;

        public RecFaceLivenessLogin()
        {
            error = string.Empty;
            protocol_id = 14000;
        }

        public RecFaceLivenessLogin(byte[] buf)
        {
            error = string.Empty;
            ByteArray b = new ByteArray(buf, 0);
            this.getData(b);
        }

        public override void getData(ByteArray ba)
        {
            // The header comes first, then result before error; swapping the reads would misalign
            // the string against the byte.
            this.getHeader(ba);
            ba.read(ref result);
            ba.read(ref error);
        }
    }
}
