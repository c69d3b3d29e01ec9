/*
 * Encodes the match-ready request, protocol 1400, as the header, userID, roomID and the tail. The
 * reply type RecMatchInfo uses 11400.
 */
using UnityEngine;

namespace BookMsg
{
	/// <summary>
	/// 比赛准备
	/// </summary>
	public class ReqMatchReady : MsgHead
	{
		public uint userID;
		public uint roomID;
		public ReqMatchReady()
		{
			protocol_id = 1400;
		}
		public ReqMatchReady(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(userID);
			ba.write(roomID);
			this.packTail(ba);
		}
	}
}
