/*
 * Encodes an account-code lookup, protocol 2001, as the header, the code string and the tail. The
 * reply type RecGetUserID uses 22001.
 */
using UnityEngine;

namespace BookMsg
{
	/// <summary>
	/// 根据账号获取UserID
	/// </summary>
	public class ReqGetUserID : MsgHead
	{
		public string code;
		public ReqGetUserID()
		{
			code = string.Empty;
			protocol_id = 2001;
		}
		public ReqGetUserID(byte[] buf)
		{
			code = string.Empty;
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(code);
			this.packTail(ba);
		}
	}
}
