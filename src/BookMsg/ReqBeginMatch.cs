/*
 * Encodes the begin-match request, protocol 1320, as the header, userID, roomID and the tail. The
 * reply type RecBeginMatch uses 11320.
 */
using UnityEngine;

namespace BookMsg
{
	/// <summary>
	/// 开始比赛
	/// </summary>
	public class ReqBeginMatch : MsgHead
	{
		public uint userID;
		public uint roomID;
		public ReqBeginMatch()
		{
			protocol_id = 1320;
		}
		public ReqBeginMatch(byte[] buf)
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
