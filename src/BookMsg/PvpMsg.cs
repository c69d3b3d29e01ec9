/*
 * Defines the wire messages for friend challenges, matchmaking, face-to-face rooms and room
 * lookups. Each request class sets its protocol_id in its default constructor, and its packData
 * writes the header, then its fields, then the tail. Each reply class's getData reads the header
 * and then its fields in one fixed order. The field order and each field's type are the wire
 * format, so reordering or retyping one shifts every later field for the other side. Reply ids
 * pair with request ids plus 10000, for example 1220 with 11220.
 */
using System;
using System.Collections.Generic;

namespace BookMsg {
#region cs_msg:1201
	/// <summary>
	/// Request to challenge a friend on a book, carrying the sender, the friend and the book as
	/// three uint fields.
	/// </summary>
	public class ReqChallengeFriend : MsgHead {
		public uint userID;
		public uint friendID;
		public uint bookID;

		public ReqChallengeFriend() { 
			protocol_id = 1201;
		}

		public ReqChallengeFriend(byte[] buf) {
			var ba = new ByteArray(buf, 0);
			getData(ba);
		}

		/// <summary>
		/// Header first and tail last enclose the body; the three writes must stay in this order,
		/// because the receiver decodes fields by position, not by name.
		/// </summary>
		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(this.userID);
			ba.write(this.friendID);
			ba.write(this.bookID);
			packTail(ba);
		}
	}
#endregion

#region sc_msg:11201
	public class RecChallengeFriend : MsgHead {
		/// <summary>
		/// Signed-byte status for the challenge request, read directly after the header.
		/// </summary>
		public sbyte result;

		public RecChallengeFriend() { 
			protocol_id = 11201;
		}

		public RecChallengeFriend(byte[] buf) {
			var ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public override void getData(ByteArray ba) {
			getHeader(ba);
			ba.read(ref this.result);
		}
	}
#endregion

#region sc_msg:11202
	/// <summary>
	/// Describes a challenger and the chosen book. Both strings start empty, so code reading them
	/// before getData runs sees a non-null value.
	/// </summary>
	public class RecChallengeInfo : MsgHead {
		public uint challengerID;
		public string challengerName = String.Empty;
		public uint challengerGrade;
		public uint challengerClass;
		public uint bookID;
		public string bookName = String.Empty;

		public RecChallengeInfo() { 
			protocol_id = 11202;
		}

		public RecChallengeInfo(byte[] buf) {
			var ba = new ByteArray(buf, 0);
			getData(ba);
		}

		/// <summary>
		/// Strings and integers alternate here, so each read must match the sender's exact order; a
		/// string read out of place would consume the bytes of the wrong field and misalign
		/// everything after it.
		/// </summary>
		public override void getData(ByteArray ba) {
			getHeader(ba);
			ba.read(ref this.challengerID);
			ba.read(ref this.challengerName);
			ba.read(ref this.challengerGrade);
			ba.read(ref this.challengerClass);
			ba.read(ref this.bookID);
			ba.read(ref this.bookName);
		}
	}
#endregion

#region cs_msg:1203
	public class ReqChallengeReply : MsgHead {
		public uint userID;
		public uint challengerID;
		/// <summary>
		/// The answer to a received challenge, as one signed byte; challengerID ties it to the
		/// challenger identified in RecChallengeInfo.
		/// </summary>
		public sbyte reply;

		public ReqChallengeReply() { 
			protocol_id = 1203;
		}

		public ReqChallengeReply(byte[] buf) {
			var ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(this.userID);
			ba.write(this.challengerID);
			ba.write(this.reply);
			packTail(ba);
		}
	}
#endregion

#region sc_msg:11203
	/// <summary>
	/// Outcome of a challenge reply, carrying both player ids, the reply byte, and the room and
	/// book ids.
	/// </summary>
	public class RecChallengeReply : MsgHead {
		public uint challengerID;
		public uint opponentID;
		public sbyte reply;
		public uint roomID;
		public uint bookID;

		public RecChallengeReply() { 
			protocol_id = 11203;
		}

		public RecChallengeReply(byte[] buf) {
			var ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public override void getData(ByteArray ba) {
			getHeader(ba);
			ba.read(ref this.challengerID);
			ba.read(ref this.opponentID);
			ba.read(ref this.reply);
			ba.read(ref this.roomID);
			ba.read(ref this.bookID);
		}
	}
#endregion

#region cs_msg:1211
	public class ReqClassMatchInfo : MsgHead {
		public uint userID;

		public ReqClassMatchInfo() { 
			protocol_id = 1211;
		}

		public ReqClassMatchInfo(byte[] buf) {
			var ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(this.userID);
			packTail(ba);
		}
	}
#endregion

#region structure:book_pvp
	/// <summary>
	/// Per-book record nested in RecClassMatchInfo. It has no header or packing of its own; its
	/// owner's getData fills it field by field.
	/// </summary>
	public class BookPvpInfo {
		public uint bookID;
		public uint challengeCount;
		public uint leftScore;
		public uint maxScore;

		public BookPvpInfo() {
		}
	}
#endregion

#region sc_msg:11211
	public class RecClassMatchInfo : MsgHead {
		public uint pvpScoreWeek;
		public uint pvpRankWeek;
		public uint classRankWeek;
		public List<BookPvpInfo> listBooks = new List<BookPvpInfo>();

		public RecClassMatchInfo() { 
			protocol_id = 11211;
		}

		public RecClassMatchInfo(byte[] buf) {
			var ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public override void getData(ByteArray ba) {
			getHeader(ba);
			ba.read(ref this.pvpScoreWeek);
			ba.read(ref this.pvpRankWeek);
			ba.read(ref this.classRankWeek);
			// The entry count is a ushort prefix, so at most 65535 entries can follow; a count of
			// 0 leaves listBooks unchanged.
			ushort count = 0;
			ba.read(ref count);
			// Each entry is four consecutive uint reads into a new object, which is then appended.
			// Entries are added to whatever listBooks already holds, so decoding into the same
			// instance again keeps the earlier entries as well.
			for (int i = 0; i < count; ++i) {
				var bookPvpInfo_0 = new BookPvpInfo();
				ba.read(ref bookPvpInfo_0.bookID);
				ba.read(ref bookPvpInfo_0.challengeCount);
				ba.read(ref bookPvpInfo_0.leftScore);
				ba.read(ref bookPvpInfo_0.maxScore);
				listBooks.Add(bookPvpInfo_0);
			}
		}
	}
#endregion

#region cs_msg:1220
	public class ReqMatch : MsgHead {
		public uint userID;
		/// <summary>
		/// A single-byte match type, written between userID and bookID.
		/// </summary>
		public byte type;
		public uint bookID;

		public ReqMatch() { 
			protocol_id = 1220;
		}

		public ReqMatch(byte[] buf) {
			var ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(this.userID);
			ba.write(this.type);
			ba.write(this.bookID);
			packTail(ba);
		}
	}
#endregion

#region sc_msg:11220
	public class RecMatch : MsgHead {
		public sbyte result;

		public RecMatch() { 
			protocol_id = 11220;
		}

		public RecMatch(byte[] buf) {
			var ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public override void getData(ByteArray ba) {
			getHeader(ba);
			ba.read(ref this.result);
		}
	}
#endregion

#region cs_msg:1222
	/// <summary>
	/// Uses the same body layout as ReqMatch (userID, type, bookID) under its own protocol id.
	/// </summary>
	public class ReqCancelMatch : MsgHead {
		public uint userID;
		public byte type;
		public uint bookID;

		public ReqCancelMatch() { 
			protocol_id = 1222;
		}

		public ReqCancelMatch(byte[] buf) {
			var ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(this.userID);
			ba.write(this.type);
			ba.write(this.bookID);
			packTail(ba);
		}
	}
#endregion

#region sc_msg:11222
	public class RecCancelMatch : MsgHead {
		public sbyte result;

		public RecCancelMatch() { 
			protocol_id = 11222;
		}

		public RecCancelMatch(byte[] buf) {
			var ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public override void getData(ByteArray ba) {
			getHeader(ba);
			ba.read(ref this.result);
		}
	}
#endregion

#region cs_msg:1230
	public class ReqFaceCreateRoom : MsgHead {
		public uint userID;
		public uint bookID;

		public ReqFaceCreateRoom() { 
			protocol_id = 1230;
		}

		public ReqFaceCreateRoom(byte[] buf) {
			var ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(this.userID);
			ba.write(this.bookID);
			packTail(ba);
		}
	}
#endregion

#region sc_msg:11230
	/// <summary>
	/// roomID follows result on the wire and is read whatever value result has, so both fields must
	/// always be present in the message.
	/// </summary>
	public class RecFaceCreateRoom : MsgHead {
		public sbyte result;
		public uint roomID;

		public RecFaceCreateRoom() { 
			protocol_id = 11230;
		}

		public RecFaceCreateRoom(byte[] buf) {
			var ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public override void getData(ByteArray ba) {
			getHeader(ba);
			ba.read(ref this.result);
			ba.read(ref this.roomID);
		}
	}
#endregion

#region cs_msg:1231
	public class ReqFaceJoinRoom : MsgHead {
		public uint userID;
		public uint roomID;

		public ReqFaceJoinRoom() { 
			protocol_id = 1231;
		}

		public ReqFaceJoinRoom(byte[] buf) {
			var ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(this.userID);
			ba.write(this.roomID);
			packTail(ba);
		}
	}
#endregion

#region sc_msg:11231
	/// <summary>
	/// Reply paired with ReqFaceJoinRoom, carrying a signed-byte status followed by a book id.
	/// </summary>
	public class RecFaceJoinRoom : MsgHead {
		public sbyte result;
		public uint bookID;

		public RecFaceJoinRoom() { 
			protocol_id = 11231;
		}

		public RecFaceJoinRoom(byte[] buf) {
			var ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public override void getData(ByteArray ba) {
			getHeader(ba);
			ba.read(ref this.result);
			ba.read(ref this.bookID);
		}
	}
#endregion

#region cs_msg:1232
	/// <summary>
	/// Has the same userID-then-roomID body as ReqFaceJoinRoom; only the protocol id 1232 tells the
	/// two apart.
	/// </summary>
	public class ReqFaceWatchRoom : MsgHead {
		public uint userID;
		public uint roomID;

		public ReqFaceWatchRoom() { 
			protocol_id = 1232;
		}

		public ReqFaceWatchRoom(byte[] buf) {
			var ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(this.userID);
			ba.write(this.roomID);
			packTail(ba);
		}
	}
#endregion

#region sc_msg:11232
	public class RecFaceWatchRoom : MsgHead {
		public sbyte result;

		public RecFaceWatchRoom() { 
			protocol_id = 11232;
		}

		public RecFaceWatchRoom(byte[] buf) {
			var ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public override void getData(ByteArray ba) {
			getHeader(ba);
			ba.read(ref this.result);
		}
	}
#endregion

#region cs_msg:1300
	/// <summary>
	/// Asks for the details of one room by id; the answer arrives as RecRoomInfo.
	/// </summary>
	public class ReqRoomInfo : MsgHead {
		public uint userID;
		public uint roomID;

		public ReqRoomInfo() { 
			protocol_id = 1300;
		}

		public ReqRoomInfo(byte[] buf) {
			var ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(this.userID);
			ba.write(this.roomID);
			packTail(ba);
		}
	}
#endregion

#region structure:room_member_info
	/// <summary>
	/// Per-member record nested in RecRoomInfo and filled in declaration order by
	/// RecRoomInfo.getData.
	/// </summary>
	public class RoomMemberInfo {
		public uint userID;
		public string name = String.Empty;
		public uint schoolID;
		public byte gradeNo;
		public byte classNo;
		public uint clothID;
		public byte sex;
		public uint petID;
		public uint pvpScore;
		public byte memberType;
		/// <summary>
		/// The default of 100 holds only for instances that getData does not fill, because getData
		/// overwrites hp with the value read from the message.
		/// </summary>
		public byte hp = 100;

		public RoomMemberInfo() {
		}
	}
#endregion

#region sc_msg:11300
	public class RecRoomInfo : MsgHead {
		public uint roomID;
		public byte roomType;
		public uint bookID;
		public List<RoomMemberInfo> listMember = new List<RoomMemberInfo>();

		public RecRoomInfo() { 
			protocol_id = 11300;
		}

		public RecRoomInfo(byte[] buf) {
			var ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public override void getData(ByteArray ba) {
			getHeader(ba);
			ba.read(ref this.roomID);
			ba.read(ref this.roomType);
			ba.read(ref this.bookID);
			// The member count is a ushort prefix, so at most 65535 members follow; a count of 0
			// leaves listMember unchanged.
			ushort count = 0;
			ba.read(ref count);
			// Each member takes eleven reads in declaration order, mixing uint, byte and string
			// fields. The loop relies on every read consuming exactly its own field, and members
			// are appended to any already in listMember.
			for (int i = 0; i < count; ++i) {
				var roomMemberInfo_0 = new RoomMemberInfo();
				ba.read(ref roomMemberInfo_0.userID);
				ba.read(ref roomMemberInfo_0.name);
				ba.read(ref roomMemberInfo_0.schoolID);
				ba.read(ref roomMemberInfo_0.gradeNo);
				ba.read(ref roomMemberInfo_0.classNo);
				ba.read(ref roomMemberInfo_0.clothID);
				ba.read(ref roomMemberInfo_0.sex);
				ba.read(ref roomMemberInfo_0.petID);
				ba.read(ref roomMemberInfo_0.pvpScore);
				ba.read(ref roomMemberInfo_0.memberType);
				ba.read(ref roomMemberInfo_0.hp);
				listMember.Add(roomMemberInfo_0);
			}
		}
	}
#endregion
}
