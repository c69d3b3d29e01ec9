/*
 * Encodes the quit-room request, protocol 1311. It writes userID, roomID, action and memberID
 * between the header and the tail, and RecQuitRoom reads action, memberID and roomID from the
 * reply.
 */
using UnityEngine;

namespace BookMsg
{
	/// <summary>
	/// 离开房间
	/// </summary>
	public class ReqQuitRoom : MsgHead
	{
		public uint userID;
		public uint roomID;
		public byte action;
		public uint memberID;
		public ReqQuitRoom()
		{
			protocol_id = 1311;
		}
		public ReqQuitRoom(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(userID);
			ba.write(roomID);
			ba.write(action);
			ba.write(memberID);
			this.packTail(ba);
		}
	}
}
