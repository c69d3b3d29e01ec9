/*
 * Builds an answer request: set roomId, questionIndex and right, then packData writes the header,
 * a 4-byte room ID, a 2-byte index and one signed byte before the tail.
 */
using UnityEngine;
using BookMsg;


namespace BookMsg
{
    public class ReqInterscholasticAnswer : MsgHead
    {
        public uint roomId;
        public ushort questionIndex;
        public sbyte right;

        public ReqInterscholasticAnswer( )
        {
            protocol_id = 3531;
        }
		
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(roomId);
            ba.write(questionIndex);
            ba.write(right);
            packTail(ba);
        }
		
    }
}
