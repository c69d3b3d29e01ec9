/*
 * Decodes the quit-room message, protocol 11311. After the header it reads action, memberID and
 * roomID, the same layout as RecDisbandRoom.
 */
using UnityEngine;

namespace BookMsg
{
	/// <summary>
	/// 离开房间
	/// </summary>
	public class RecQuitRoom : MsgHead
	{
		public byte action;
		public uint memberID;
		public uint roomID;
		public RecQuitRoom()
		{
			protocol_id = 11311;
		}
		public RecQuitRoom(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref action);
			ba.read(ref memberID);
			ba.read(ref roomID);
		}
	}
}
