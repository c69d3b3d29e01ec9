/*
 * Decodes the match-info message, protocol 11400. getData reads the room and book IDs, then the
 * room member list, then the question count and time values. Each member record is read field by
 * field into a new RoomMemberInfo.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BookMsg
{
	/// <summary>
	/// 比赛信息
	/// </summary>
	public class RecMatchInfo : MsgHead
	{
		public uint roomID;
		public uint bookID;
		public List<RoomMemberInfo> listMember;
		public ushort totalQuestion;
		public ushort totalTime;
		public ushort leftTime;
		public RecMatchInfo()
		{
			listMember = new List<RoomMemberInfo>();
			protocol_id = 11400;
		}
		public RecMatchInfo(byte[] buf)
		{
			listMember = new List<RoomMemberInfo>();
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref roomID);
			ba.read(ref bookID);
			// A ushort count comes before the member records. Each record has eleven fields, from
			// userID to hp. RecRoomJoin reads the same layout but without hp.
			ushort listMember_cnt = 0;
			ba.read(ref listMember_cnt);
			for(ushort _listMember_i=0; _listMember_i<listMember_cnt; ++_listMember_i)
			{
				RoomMemberInfo _tempV;
				_tempV = new RoomMemberInfo();
				ba.read(ref _tempV.userID);
				ba.read(ref _tempV.name);
				ba.read(ref _tempV.schoolID);
				ba.read(ref _tempV.gradeNo);
				ba.read(ref _tempV.classNo);
				ba.read(ref _tempV.clothID);
				ba.read(ref _tempV.sex);
				ba.read(ref _tempV.petID);
				ba.read(ref _tempV.pvpScore);
				ba.read(ref _tempV.memberType);
				ba.read(ref _tempV.hp);
				listMember.Add(_tempV);
			}
			// These three ushorts follow the last member record. If the count does not match the
			// records, they come from the wrong bytes.
			ba.read(ref totalQuestion);
			ba.read(ref totalTime);
			ba.read(ref leftTime);
		}
	}
}
