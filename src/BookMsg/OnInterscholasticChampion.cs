/*
 * Decodes the champion announcement of a match: the constructor sets the protocol id, wraps the
 * buffer and calls getData, which reads the header and then the fields in wire order.
 */
using UnityEngine;
using BookMsg;

namespace BookMsg
{
	public class OnInterscholasticChampion : MsgHead
	{
        public uint matchId; //比赛ID
        public string matchName;//比赛名
        public string championSchool;//冠军学校
        public uint schoolId1;//第一名学校ID
        public byte schoolScore1;//第一名学校分数
        public uint schoolId2;//第二名学校ID
        public byte schoolScore2;//第二名学校分数
		public OnInterscholasticChampion (byte[] buf )
		{
            // The strings start empty so they hold a value before getData overwrites them with the
            // decoded text.
            matchName = string.Empty;
            championSchool = string.Empty;
            protocol_id = 23524;   
            ByteArray ba = new ByteArray(buf);
            getData(ba);
        }
			
		public override void getData (ByteArray ba) 
		{  
			getHeader(ba);
            ba.read(ref matchId);
            ba.read(ref matchName);
            ba.read(ref championSchool);
            ba.read(ref schoolId1);
            ba.read(ref schoolScore1);
            ba.read(ref schoolId2);
            ba.read(ref schoolScore2);
		}
	}

}
