/*
 * Builds a ready request for a room: packData puts only the 4-byte big-endian roomId between
 * packHeader and packTail.
 */
using UnityEngine;
using BookMsg;


namespace BookMsg
{
    public class ReqInterscholasticReady : MsgHead
    {
        public uint roomId;

        public ReqInterscholasticReady( )
        {
            protocol_id = 3530;
        }
		
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(roomId);
            packTail(ba);
        }
		
    }
}
