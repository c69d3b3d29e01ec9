/*
 * Decodes the selection-round ranking of schools for a match. After the header and match ID, a
 * ushort count says how many school entries follow, and each entry is read field by field into a
 * new InterscholasticSelectionRankInfo and appended to listRank.
 */
using UnityEngine;
using BookMsg;
using System.Collections.Generic;

namespace BookMsg
{
	/// <summary>
	/// An entry's size varies with schoolName. A 6-byte name gives a 17-byte entry: 4 for schoolId,
	/// 2+6 for the name, three single bytes and a 2-byte score.
	/// </summary>
	public class InterscholasticSelectionRankInfo
	{
        public uint schoolId;
        public string schoolName;
        public byte roundsNum;     //场次总数
        public byte roundsWin;     //胜场
        public byte roundsLose;    //负场
        public ushort score;
        public InterscholasticSelectionRankInfo()
        {
            schoolName = string.Empty;
        }
	}
	
	public class RecInterscholasticSelectionRank : MsgHead
	{
        public uint matchId;
		public List<InterscholasticSelectionRankInfo> listRank;

		public RecInterscholasticSelectionRank (byte[] buf )
		{
            listRank = new List<InterscholasticSelectionRankInfo>();
			protocol_id = 13526; 
			ByteArray ba = new ByteArray(buf);
			getData(ba);
        }
			
		public override void getData (ByteArray ba) 
		{  
            getHeader(ba);
            ba.read(ref matchId);
			ushort	count = 0;															
			ba.read(ref count);																
			for (ushort i = 0; i < count; i++)
			{
				InterscholasticSelectionRankInfo info = new InterscholasticSelectionRankInfo();
                ba.read(ref info.schoolId);
                ba.read(ref info.schoolName);
                ba.read(ref info.roundsNum);
                ba.read(ref info.roundsWin);
                ba.read(ref info.roundsLose);
                ba.read(ref info.score);
				listRank.Add(info);
			}
		}
	}

}
