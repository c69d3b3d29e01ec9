/*
 * Builds a ranking request: packData writes the header, a 4-byte big-endian matchId and the
 * one-byte type, then the tail.
 */
using UnityEngine;
using BookMsg;


namespace BookMsg
{
    public class ReqInterscholasticRank : MsgHead
    {
        public uint matchId;
		public byte type;		//排行榜类型1：个人积分排行 2：个人胜率排行

        public ReqInterscholasticRank( )
        {
            protocol_id = 3525;
        }
		
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(matchId);
            ba.write(type);
            packTail(ba);
        }
		
    }
}
