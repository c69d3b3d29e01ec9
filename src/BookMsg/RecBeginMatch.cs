/*
 * Decodes the begin-match message, protocol 11320, which has no body: getData reads only the
 * header.
 */
using UnityEngine;

namespace BookMsg
{
	/// <summary>
	/// 开始比赛
	/// </summary>
	public class RecBeginMatch : MsgHead
	{
		public RecBeginMatch()
		{
			protocol_id = 11320;
		}
		public RecBeginMatch(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
		}
	}
}
