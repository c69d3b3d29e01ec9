/*
 * Decodes the reply to an account lookup, protocol 22001. After the header it reads a signed
 * result byte and then userID, in that order.
 */
using UnityEngine;

namespace BookMsg
{
	/// <summary>
	/// 根据账号获取UserID
	/// </summary>
	public class RecGetUserID : MsgHead
	{
		public sbyte result;
		public uint userID;
		public RecGetUserID()
		{
			protocol_id = 22001;
		}
		public RecGetUserID(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref result);
			ba.read(ref userID);
		}
	}
}
