/*
 * Encodes the disband-room request, protocol 1312, as the header, userID, roomID and the tail. The
 * reply type RecDisbandRoom uses 11312.
 */
using UnityEngine;

namespace BookMsg
{
	/// <summary>
	/// 解散房间
	/// </summary>
	public class ReqDisbandRoom : MsgHead
	{
		public uint userID;
		public uint roomID;
		public ReqDisbandRoom()
		{
			protocol_id = 1312;
		}
		public ReqDisbandRoom(byte[] buf)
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
