/*
 * Decodes the match-error message, protocol 11420. After the header it reads an error byte and
 * then a uint param.
 */
using UnityEngine;

namespace BookMsg
{
	/// <summary>
	/// 比赛错误
	/// </summary>
	public class RecMatchError : MsgHead
	{
		public byte error;
		public uint param;
		public RecMatchError()
		{
			protocol_id = 11420;
		}
		public RecMatchError(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref error);
			ba.read(ref param);
		}
	}
}
