/*
 * Decodes the notice that a watcher joined a room: the constructor clears the strings, wraps the
 * buffer and calls getData. getData reads the header, then the watcher's identity, appearance and
 * school fields in wire order.
 */
using UnityEngine;
using BookMsg;

namespace BookMsg
{
	public class OnInterscholasticWatcherJoin : MsgHead
	{
        public uint roomId;
        public uint userId;
        public string name;
        public byte sex;
        public uint clothId;
        public byte gradeNo;
        public byte classNo;
        public string schoolName;


        public OnInterscholasticWatcherJoin(byte[] buf)
		{ 
            name = string.Empty;
            schoolName = string.Empty;
            protocol_id = 23535;   
            ByteArray ba = new ByteArray(buf);
            getData(ba);
        }
			
		public override void getData (ByteArray ba) 
		{  
			getHeader(ba);
            ba.read(ref roomId);
            ba.read(ref userId);
            // Each string is UTF-8 text preceded by a 2-byte length.
            ba.read(ref name);
            ba.read(ref sex);
            ba.read(ref clothId);
            ba.read(ref gradeNo);
            ba.read(ref classNo);
            ba.read(ref schoolName);
		}
	}

}
