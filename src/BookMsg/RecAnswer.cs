/*
 * Decodes the answer-result message, protocol 11401. getData reads the header and then each field
 * in declaration order, from answerID to nextQuestionType, so that order must match the bytes the
 * sender writes.
 */
using UnityEngine;

namespace BookMsg
{
	/// <summary>
	/// 作答信息
	/// </summary>
	public class RecAnswer : MsgHead
	{
		public uint answerID;
		public ushort questionIndex;
		public sbyte right;
		public uint punishedID;
		public byte punishedHP;
		public uint nextQuestoinID;
		public uint nextQuestionType;
		public RecAnswer()
		{
			protocol_id = 11401;
		}
		public RecAnswer(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref answerID);
			ba.read(ref questionIndex);
			ba.read(ref right);
			ba.read(ref punishedID);
			ba.read(ref punishedHP);
			ba.read(ref nextQuestoinID);
			ba.read(ref nextQuestionType);
		}
	}
}
