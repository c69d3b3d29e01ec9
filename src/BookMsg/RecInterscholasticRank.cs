/*
 * Decodes a ranking reply: a match ID and ranking type, then a ushort-counted list of entries read
 * into listRank in the order received.
 */
using UnityEngine;
using BookMsg;
using System.Collections.Generic;

namespace BookMsg
{
	/// <summary>
	/// One ranking entry, 12 bytes on the wire: a ushort rank, a uint school, a uint user and a
	/// ushort score.
	/// </summary>
	public class InterscholasticRankInfo
	{
       public ushort rank;
       public uint schoolId;
       public uint userId;
       public ushort score;
	}
	
	public class RecInterscholasticRank : MsgHead
	{
        public uint matchId;
		public byte type;		//排行榜类型1：个人积分排行 2：个人胜率排行
		public List<InterscholasticRankInfo> listRank;

		public RecInterscholasticRank (byte[] buf )
		{
            // listRank is created before getData because the loop appends to it.
            listRank = new List<InterscholasticRankInfo>();
			protocol_id = 13525; 
			ByteArray ba = new ByteArray(buf);
			getData(ba);
        }
			
		public override void getData (ByteArray ba) 
		{  
            getHeader(ba);
			ba.read(ref matchId);
			ba.read(ref type);
			ushort	count = 0;															
			ba.read(ref count);																
			for (ushort i = 0; i < count; i++)
			{
				InterscholasticRankInfo info = new InterscholasticRankInfo();
				ba.read(ref info.rank);
				ba.read(ref info.schoolId);
				ba.read(ref info.userId);
				ba.read(ref info.score);
				listRank.Add(info);
			}
		}
	}

}
