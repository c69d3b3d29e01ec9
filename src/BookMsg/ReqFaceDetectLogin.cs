/*
 * Encodes a face-recognition login request, protocol 4002. packData writes facename before
 * schoolID, the reverse of the field declarations, between the header and the tail.
 */
using UnityEngine;

namespace BookMsg
{
	/// <summary>
	/// 人脸识别登录
	/// </summary>
	public class ReqFaceDetectLogin : MsgHead
	{
		public uint schoolID;
		public string facename;
		public ReqFaceDetectLogin()
		{
			facename = string.Empty;
			protocol_id = 4002;
		}
		public ReqFaceDetectLogin(byte[] buf)
		{
			facename = string.Empty;
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(facename);
			ba.write(schoolID);
			this.packTail(ba);
		}
	}
}
