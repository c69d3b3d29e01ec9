/*
 * Encodes an answer request, protocol 1401. packData writes the header, then userID, roomID,
 * questionIndex and the signed right value in that order, then the tail.
 */
using UnityEngine;

namespace BookMsg
{
	/// <summary>
	/// 请求作答
	/// </summary>
	public class ReqAnswer : MsgHead
	{
		public uint userID;
		public uint roomID;
		public ushort questionIndex;
		public sbyte right;
		public ReqAnswer()
		{
			protocol_id = 1401;
		}
		public ReqAnswer(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(userID);
			ba.write(roomID);
			ba.write(questionIndex);
			ba.write(right);
			this.packTail(ba);
		}
	}
}
