/*
 * Decodes the notice that a watcher left a room: after the header come just two 4-byte big-endian
 * IDs, room first, then user.
 */
using UnityEngine;
using BookMsg;

namespace BookMsg
{
	public class OnInterscholasticWatcherLeave : MsgHead
	{
        public uint roomId;
        public uint userId;


        public OnInterscholasticWatcherLeave(byte[] buf)
		{ 
            protocol_id = 23536;   
            ByteArray ba = new ByteArray(buf);
            getData(ba);
        }
			
		public override void getData (ByteArray ba) 
		{  
			getHeader(ba);
            ba.read(ref roomId);
            ba.read(ref userId);
		}
	}

}
