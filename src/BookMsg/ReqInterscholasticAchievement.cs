/*
 * Builds a request for a school's achievements in a match: packData writes the header, then both
 * uint IDs in big-endian order, then the tail.
 */
using UnityEngine;
using BookMsg;


namespace BookMsg
{
    public class ReqInterscholasticAchievement : MsgHead
    {
        public uint matchId;
		public uint schoolId;

        public ReqInterscholasticAchievement( )
        {
            protocol_id = 3526;
        }
		
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(matchId);
            ba.write(schoolId);
            packTail(ba);
        }
		
    }
}
