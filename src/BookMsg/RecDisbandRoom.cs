/*
 * Decodes the disband-room message, protocol 11312. After the header, getData reads action,
 * memberID and roomID in that order, and the byte-array constructor parses at once.
 */
using UnityEngine;

namespace BookMsg
{
	/// <summary>
	/// 解散房间
	/// </summary>
	public class RecDisbandRoom : MsgHead
	{
		public byte action;
		public uint memberID;
		public uint roomID;
		public RecDisbandRoom()
		{
			protocol_id = 11312;
		}
		public RecDisbandRoom(byte[] buf)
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
