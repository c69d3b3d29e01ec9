/*
 * Decodes a server message about an answer in a room: the constructor wraps the received bytes and
 * calls getData, which reads the header and then each field in the exact order the sender wrote
 * them.
 */
using UnityEngine;
using BookMsg;

namespace BookMsg
{
	public class OnInterscholasticAnswer : MsgHead
	{
        public uint roomId;
        public ushort questionIndex;
        public uint answerId;       //用自己设置的道具时，该值为道具ID，否则正确答案为第几个选项
        public sbyte right;         //<0错误 0正确 1您已经作答
        public byte schoolScore1;
        public byte schoolScore2;
        public uint nextQuestoinID;

		public OnInterscholasticAnswer (byte[] buf )
		{ 
            protocol_id = 23531;   
            ByteArray ba = new ByteArray(buf);
            getData(ba);
        }
			
		public override void getData (ByteArray ba) 
		{  
			// The header is read first. Each later read starts where the previous one stopped, so
			// reordering these lines shifts every value after the change.
			getHeader(ba);
            ba.read(ref roomId);
            ba.read(ref questionIndex);
            ba.read(ref answerId);
            ba.read(ref right);
            ba.read(ref schoolScore1);
            ba.read(ref schoolScore2);
            ba.read(ref nextQuestoinID);

		}
	}

}
