/*
 * Builds a request to watch a room in a match: packData writes matchId then roomId, each as 4
 * big-endian bytes, between packHeader and packTail.
 */
using UnityEngine;
using BookMsg;


namespace BookMsg
{
    public class ReqInterscholasticWatch : MsgHead
    {
        public uint matchId;
		public uint roomId;

        public ReqInterscholasticWatch( )
        {
            protocol_id = 3527;
        }
		
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(matchId);
            ba.write(roomId);
            packTail(ba);
        }
		
    }
}
