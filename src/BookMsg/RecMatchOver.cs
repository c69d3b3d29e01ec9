/*
 * Holds the match-over result, protocol 11402: the winner and loser IDs, the draw flag, the award,
 * the right-answer counts, the time, and each side's gold and pvp score. It is filled either by
 * getData from a buffer or directly by the four-argument constructor.
 */
using UnityEngine;

namespace BookMsg
{
	/// <summary>
	/// 比赛结束
	/// </summary>
	public class RecMatchOver : MsgHead
	{
		public byte type;
		public sbyte isDraw;
		public uint winnerID;
		public uint loserID;
		public sbyte awardType;
		public int award;
		public ushort winnerRight;
		public ushort loserRight;
		public ushort time;
		public uint winnerGold;
		public uint winnerPvpScore;
		public uint loserGold;
		public uint loserPvpScore;
		public RecMatchOver()
		{
			protocol_id = 11402;
		}
		public RecMatchOver(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		/// <summary>
		/// Builds a result locally without parsing. Only isDraw, winnerID, loserID and time come
		/// from the caller, and every other field is set to zero. This constructor does not set
		/// protocol_id.
		/// </summary>
		public RecMatchOver(sbyte _isDraw, uint _winnerID, uint _loserID, ushort _time)
		{
			type = 0;
			isDraw = _isDraw;
			winnerID = _winnerID;
			loserID = _loserID;
			awardType = 0;
			award = 0;
			winnerRight = 0;
			loserRight = 0;
			time = _time;
			winnerGold = 0;
			winnerPvpScore = 0;
			loserGold = 0;
			loserPvpScore = 0;
		}
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref type);
			ba.read(ref isDraw);
			ba.read(ref winnerID);
			ba.read(ref loserID);
			ba.read(ref awardType);
			ba.read(ref award);
			ba.read(ref winnerRight);
			ba.read(ref loserRight);
			ba.read(ref time);
			ba.read(ref winnerGold);
			ba.read(ref winnerPvpScore);
			ba.read(ref loserGold);
			ba.read(ref loserPvpScore);
		}
	}
}
