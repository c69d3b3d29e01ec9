/*
 * Decodes the achievement reply for a match: a match ID and two rank bytes, then a ushort count
 * and that many per-stage records, each appended to listAchievement as a new
 * InterscholasticAchievementInfo.
 */
using UnityEngine;
using BookMsg;
using System.Collections.Generic;

namespace BookMsg
{
	/// <summary>
	/// One stage record, 7 bytes on the wire: three single bytes, then a 4-byte school ID.
	/// </summary>
	public class InterscholasticAchievementInfo
	{
        public byte stage;
        public byte myScore;
        public byte competitorScore;
        public uint competitorSchool;
	}
	
	public class RecInterscholasticAchievement : MsgHead
	{
        public uint matchId;
        public byte finalRank;
        public byte selectionRank;
		public List<InterscholasticAchievementInfo> listAchievement;

		public RecInterscholasticAchievement (byte[] buf )
		{
            listAchievement = new List<InterscholasticAchievementInfo>();
			protocol_id = 13526; 
			ByteArray ba = new ByteArray(buf);
			getData(ba);
        }
			
		public override void getData (ByteArray ba) 
		{  
            getHeader(ba);
			ba.read(ref matchId);
			ba.read(ref finalRank);
			ba.read(ref selectionRank);
			// With a count of 3 the loop reads 21 bytes. A count larger than the buffer can hold
			// makes a read run past the end and throw.
			ushort	count = 0;															
			ba.read(ref count);																
			for (ushort i = 0; i < count; i++)
			{
				InterscholasticAchievementInfo info = new InterscholasticAchievementInfo();
                ba.read(ref info.stage);
                ba.read(ref info.myScore);
                ba.read(ref info.competitorScore);
                ba.read(ref info.competitorSchool);
				listAchievement.Add(info);
			}
		}
	}

}
