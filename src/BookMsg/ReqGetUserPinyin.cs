/*
 * Encodes a name lookup, protocol 2002. packData writes pinyin before schoolID between the header
 * and the tail, and the reply type RecGetUserPinyin uses 22002.
 */
using UnityEngine;

namespace BookMsg
{
	/// <summary>
	/// 根据姓名获取Userid
	/// </summary>
	public class ReqGetUserPinyin : MsgHead
	{
		public string pinyin;
		public uint schoolID;
		public ReqGetUserPinyin()
		{
			pinyin = string.Empty;
			protocol_id = 2002;
		}
		public ReqGetUserPinyin(byte[] buf)
		{
			pinyin = string.Empty;
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(pinyin);
			ba.write(schoolID);
			this.packTail(ba);
		}
	}
}
