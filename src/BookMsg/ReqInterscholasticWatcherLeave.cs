/*
 * Builds a request for a watcher to leave a room: packData writes roomId then userId, each as 4
 * big-endian bytes, between packHeader and packTail.
 */
using UnityEngine;
using BookMsg;


namespace BookMsg
{
    public class ReqInterscholasticWatcherLeave : MsgHead
    {
        public uint roomId;
        public uint userId;        

        public ReqInterscholasticWatcherLeave( )
        {
            protocol_id = 3536;
        }
		
        public override void packData(ByteArray ba)
        {
            packHeader(ba);
            ba.write(roomId);
            ba.write(userId);
            packTail(ba);
        }
		
    }
}
