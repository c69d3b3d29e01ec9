/*
 * Decodes the room-join message, protocol 11310, into one RoomMemberInfo. getData reads ten member
 * fields, from userID to memberType. It does not read hp, so hp keeps whatever value the new
 * RoomMemberInfo holds.
 */
using UnityEngine;

namespace BookMsg
{
	/// <summary>
	/// 加入房间
	/// </summary>
	public class RecRoomJoin : MsgHead
	{
		/// <summary>
		/// Both constructors create the member before getData runs, because getData writes straight
		/// into its fields.
		/// </summary>
		public RoomMemberInfo member;
		public RecRoomJoin()
		{
			member = new RoomMemberInfo();
			protocol_id = 11310;
		}
		public RecRoomJoin(byte[] buf)
		{
			member = new RoomMemberInfo();
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref member.userID);
			ba.read(ref member.name);
			ba.read(ref member.schoolID);
			ba.read(ref member.gradeNo);
			ba.read(ref member.classNo);
			ba.read(ref member.clothID);
			ba.read(ref member.sex);
			ba.read(ref member.petID);
			ba.read(ref member.pvpScore);
			ba.read(ref member.memberType);
		}
	}
}
