/*
 * Decodes one player's status update in a room: getData reads the header, room, user, a signed
 * state byte, score and hp in wire order after the constructor wraps the buffer.
 */
using UnityEngine;
using BookMsg;

namespace BookMsg
{
	public class OnInterscholasticPlayerInfo : MsgHead
	{
        public uint roomId;
        public uint userId;
        public sbyte state;       //-1未准备 	1准备中 2已回答  3回答超时		正常状态为：1->2->1->3->1
        public byte score;
        public byte hp;     //生命值

        public OnInterscholasticPlayerInfo(byte[] buf)
		{ 
            protocol_id = 23532;   
            ByteArray ba = new ByteArray(buf);
            getData(ba);
        }
			
		public override void getData (ByteArray ba) 
		{  
			getHeader(ba);
            ba.read(ref roomId);
            ba.read(ref userId);
            ba.read(ref state);
            ba.read(ref score);
            ba.read(ref hp);

		}
	}

}
