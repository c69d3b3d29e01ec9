/*
 * Builds a selection-ranking request that carries only the match ID, written as 4 big-endian bytes
 * between packHeader and packTail.
 */
using UnityEngine;
using BookMsg;


namespace BookMsg
{
    public class ReqInterscholasticSelectionRank : MsgHead
    {
        public uint matchId;

        public ReqInterscholasticSelectionRank( )
        {
            protocol_id = 3528;
        }
		
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(matchId);
            packTail(ba);
        }
		
    }
}
