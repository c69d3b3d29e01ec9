/*
 * Encodes the login request, protocol 2000. packData writes the header, then action, code, pwd,
 * schoolID, platform, machineCode and version in that order, then the tail.
 */
using UnityEngine;

namespace BookMsg
{
	/// <summary>
	/// 登录
	/// </summary>
	public class ReqLogin : MsgHead
	{
		public byte action;
		public string code;
		public string pwd;
		public uint schoolID;
		public string platform;
		public string machineCode;
		public string version;
		/// <summary>
		/// Every string field starts empty, so none of them is null when packData writes it unless
		/// a caller assigns null.
		/// </summary>
		public ReqLogin()
		{
			code = string.Empty;
			pwd = string.Empty;
			platform = string.Empty;
			machineCode = string.Empty;
			version = string.Empty;
			protocol_id = 2000;
		}
		public ReqLogin(byte[] buf)
		{
			code = string.Empty;
			pwd = string.Empty;
			platform = string.Empty;
			machineCode = string.Empty;
			version = string.Empty;
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		public override void packData(ByteArray ba)
		{
			this.packHeader(ba);
			ba.write(action);
			ba.write(code);
			ba.write(pwd);
			ba.write(schoolID);
			ba.write(platform);
			ba.write(machineCode);
			ba.write(version);
			this.packTail(ba);
		}
	}
}
