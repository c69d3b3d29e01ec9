/*
 * Defines the client-server message types: request classes (Req...) write their fields into a
 * ByteArray in packData, framed by the base class's packHeader and packTail, and response classes
 * (Rec...) parse a buffer in getData after getHeader. Each class sets protocol_id in its
 * parameterless constructor, and each shown response id is its request id plus 10000, e.g.
 * ReqBrainPoint 1004 pairs with RecBrainPoint 11004. The byte[] constructors wrap the buffer in a
 * ByteArray at offset 0 and parse it at once. The order of read and write calls is the wire order,
 * so it must match the peer exactly. The XLua [Hotfix] attribute marks every type for patching
 * from Lua.
 */
using UnityEngine;
using System.Collections.Generic;
using XLua;
namespace BookMsg
{
	/// <summary>
	/// Response 11003: four uint class fields followed by a count-prefixed list of classmates.
	/// </summary>
	[Hotfix]
	public class RecClassPvpInfo:MsgHead
	{
		public uint gradeNo;
		public uint classNo;
		public uint classPvpScore;
		public uint classPvpRank;
		public List<ClassmateInfo>		listClassmate;
		public RecClassPvpInfo()
		{
			// The list must exist before getData runs, because getData only appends to it, so both
			// constructors create it.
			listClassmate = new List<ClassmateInfo>();
			protocol_id = 11003;
		}

		public RecClassPvpInfo( byte[] buf )
		{
			listClassmate = new List<ClassmateInfo>();
			// Parsing starts at offset 0, so buf must begin with the header that getHeader
			// consumes.
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}

		public override void getData(ByteArray ba)
		{
			// The header is consumed first so that the body reads start in the right place, then
			// the four uints are read in this fixed order.
			getHeader(ba);
			ba.read(ref gradeNo);
			ba.read(ref classNo);
			ba.read(ref classPvpScore);
			ba.read(ref classPvpRank);
			ushort num = 0;
			// A ushort count precedes the entries, so at most 65535 classmates can arrive, and a
			// count of 0 leaves the list empty.
			ba.read(ref num);
			for(ushort i=0;i<num;i++)
			{
				// Each entry is read as name then pvpScoreWeek and appended in arrival order, e.g.
				// a count of 2 yields two entries at indexes 0 and 1.
				ClassmateInfo cls  = new ClassmateInfo();
				ba.read(ref cls.name);
				ba.read(ref cls.pvpScoreWeek);
				this.listClassmate.Add(cls);
			}
		}
	}
	
	/// <summary>
	/// Request whose body is only userID, answered by RecBrainPoint.
	/// </summary>
	[Hotfix]
	public class ReqBrainPoint:MsgHead
	{
		public uint userID;
		public ReqBrainPoint()
		{
			protocol_id = 1004;
		}

		public ReqBrainPoint( byte[] buf )
		{
			// Request classes override only packData, so this constructor relies on MsgHead's own
			// getData.
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}

		public override void packData(ByteArray ba)
		{
			// packHeader must run before the body and packTail after it, with the body here being
			// the single userID.
			base.packHeader(ba);
			ba.write(userID);
			base.packTail(ba);
		}
	}
	
	[Hotfix]
	public class RecBrainPoint:MsgHead
	{
		public uint brainPoint;
		public uint recoverTime;
		public RecBrainPoint()
		{
			protocol_id = 11004;
		}

		public RecBrainPoint( byte[] buf )
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			// brainPoint is read before recoverTime, matching the sender's order.
			ba.read(ref brainPoint);
			ba.read(ref recoverTime);
		}
	}
	
	[Hotfix]
	public class ReqQuitHall:MsgHead
	{
		public uint userID;
		public ReqQuitHall()
		{
			protocol_id = 1005;
		}

		public ReqQuitHall( byte[] buf )
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}

		public override void packData(ByteArray ba)
		{
			base.packHeader(ba);
			ba.write(userID);
			base.packTail(ba);
		}
	}
	
	[Hotfix]
	public class RecQuitHall:MsgHead
	{
		public sbyte result;
		public RecQuitHall()
		{
			protocol_id = 11005;
		}

		public RecQuitHall( byte[] buf )
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref result);
		}
	}
	
	[Hotfix]
	public class ReqPvpInfo:MsgHead
	{
		public uint userID;
		public ReqPvpInfo()
		{
			protocol_id = 1006;
		}

		public ReqPvpInfo( byte[] buf )
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}

		public override void packData(ByteArray ba)
		{
			base.packHeader(ba);
			ba.write(userID);
			base.packTail(ba);
		}
	}
	
	[Hotfix]
	public class RecPvpInfo:MsgHead
	{
		public uint userID;
		public string name;
		public uint schoolID;
		/// <summary>
		/// gradeNo and classNo are bytes here but uints in RecClassPvpInfo; the read overload is
		/// picked by each field's type, so a type change alters how many bytes are consumed.
		/// </summary>
		public byte gradeNo;
		public byte classNo;
		public uint clothID;
		public byte sex;
		public uint pvpScore;
		public uint pvpRank;
		public ushort weekChampionCount;
		public RecPvpInfo()
		{
			// name starts as an empty string so it is never null before getData fills it.
			this.name = string.Empty;
			protocol_id = 11006;
		}

		public RecPvpInfo( byte[] buf )
		{
			this.name = string.Empty;
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			// Ten fields follow the header in this exact order, and any reordering shifts every
			// later read.
			ba.read(ref userID);
			ba.read(ref name);
			ba.read(ref schoolID);
			ba.read(ref gradeNo);
			ba.read(ref classNo);
			ba.read(ref clothID);
			ba.read(ref sex);
			ba.read(ref pvpScore);
			ba.read(ref pvpRank);
			ba.read(ref weekChampionCount);
		}
	}
	
	[Hotfix]
	public class ReqAutoMatch:MsgHead
	{
		public uint userID;
		public ReqAutoMatch()
		{
			protocol_id = 1010;
		}

		public ReqAutoMatch( byte[] buf )
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}

		public override void packData(ByteArray ba)
		{
			base.packHeader(ba);
			ba.write(userID);
			base.packTail(ba);
		}
	}
	
	[Hotfix]
	public class RecAutoMatch:MsgHead
	{
		public sbyte result;
		public uint roomID;
		public RecAutoMatch()
		{
			protocol_id = 11010;
		}

		public RecAutoMatch( byte[] buf )
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			// roomID is read after result whatever result's value is, so the sender must always
			// include it.
			ba.read(ref result);
			ba.read(ref roomID);
		}
	}
	
	[Hotfix]
	public class ReqCancelAutoMatch:MsgHead
	{
		public uint userID;
		public ReqCancelAutoMatch()
		{
			protocol_id = 1011;
		}

		public ReqCancelAutoMatch( byte[] buf )
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}

		public override void packData(ByteArray ba)
		{
			base.packHeader(ba);
			ba.write(userID);
			base.packTail(ba);
		}
	}
	
	[Hotfix]
	public class RecCancelAutoMatch:MsgHead
	{
		public sbyte result;
		public RecCancelAutoMatch()
		{
			protocol_id = 11011;
		}

		public RecCancelAutoMatch( byte[] buf )
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref result);
		}
	}
	
	[Hotfix]
	public class ReqPvpBooks:MsgHead
	{
		public uint userID;
		public ReqPvpBooks()
		{
			protocol_id = 1012;
		}

		public ReqPvpBooks( byte[] buf )
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}

		public override void packData(ByteArray ba)
		{
			base.packHeader(ba);
			ba.write(userID);
			base.packTail(ba);
		}
	}
	
	/// <summary>
	/// Holds one book entry; it has no parsing of its own, so RecPvpBooks fills its public fields
	/// in place.
	/// </summary>
	[Hotfix]
	public class PvpBookInfo
	{
		public uint bookID;
		public string bookName;
		public sbyte locked;
		public ushort score;
		public ushort maxScore;
		public uint pvpChapterID;
		public PvpBookInfo()
		{
		}
	}

	[Hotfix]
	public class RecPvpBooks:MsgHead
	{
		public List<PvpBookInfo>		listBooks;
		public RecPvpBooks()
		{
			// Created in both constructors because getData appends to it.
			listBooks = new List<PvpBookInfo>();
			protocol_id = 11012;
		}

		public RecPvpBooks( byte[] buf )
		{
			listBooks = new List<PvpBookInfo>();
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ushort num = 0;
			// A ushort count precedes the books; 0 gives an empty list.
			ba.read(ref num);
			for(ushort i=0;i<num;i++)
			{
				// Each book takes five reads: bookID, bookName, locked, score, maxScore.
				PvpBookInfo cls  = new PvpBookInfo();
				ba.read(ref cls.bookID);
				ba.read(ref cls.bookName);
				ba.read(ref cls.locked);
				ba.read(ref cls.score);
				ba.read(ref cls.maxScore);
				this.listBooks.Add(cls);
			}
		}
	}
	
	[Hotfix]
	public class ReqFriendList:MsgHead
	{
		public uint userID;
		public ReqFriendList()
		{
			protocol_id = 1101;
		}

		public ReqFriendList( byte[] buf )
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}

		public override void packData(ByteArray ba)
		{
			base.packHeader(ba);
			ba.write(userID);
			base.packTail(ba);
		}
	}
	
	[Hotfix]
	public class RecFriendList:MsgHead
	{
		public List<PlayerInfo>		listFriend;
		public RecFriendList()
		{
			listFriend = new List<PlayerInfo>();
			protocol_id = 11101;
		}

		public RecFriendList( byte[] buf )
		{
			listFriend = new List<PlayerInfo>();
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ushort num = 0;
			ba.read(ref num);
			for(ushort i=0;i<num;i++)
			{
				// Each PlayerInfo takes ten reads in this order; RecSearchPlayer, RecFriendApply
				// and RecReplyFriendApply read the same sequence, so a layout change must be made
				// in all four.
				PlayerInfo cls  = new PlayerInfo();
				ba.read(ref cls.userID);
				ba.read(ref cls.name);
				ba.read(ref cls.schoolID);
				ba.read(ref cls.gradeID);
				ba.read(ref cls.gradeNo);
				ba.read(ref cls.classID);
				ba.read(ref cls.classNo);
				ba.read(ref cls.clothID);
				ba.read(ref cls.sex);
				ba.read(ref cls.pvpScore);
				this.listFriend.Add(cls);
			}
		}
	}
	
	[Hotfix]
	public class ReqSearchPlayer:MsgHead
	{
		public string content;
		public ReqSearchPlayer()
		{
			// content defaults to an empty string so packData always has a non-null value to write
			// when the caller sets nothing.
			this.content = string.Empty;
			protocol_id = 1102;
		}

		public ReqSearchPlayer( byte[] buf )
		{
			this.content = string.Empty;
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}

		public override void packData(ByteArray ba)
		{
			base.packHeader(ba);
			// The search text is the whole body, with no userID sent.
			ba.write(content);
			base.packTail(ba);
		}
	}
	
	[Hotfix]
	public class RecSearchPlayer:MsgHead
	{
		public List<PlayerInfo>		listPlayer;
		public RecSearchPlayer()
		{
			listPlayer = new List<PlayerInfo>();
			protocol_id = 11102;
		}

		public RecSearchPlayer( byte[] buf )
		{
			listPlayer = new List<PlayerInfo>();
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ushort num = 0;
			ba.read(ref num);
			for(ushort i=0;i<num;i++)
			{
				// Same ten-field PlayerInfo layout as RecFriendList.
				PlayerInfo cls  = new PlayerInfo();
				ba.read(ref cls.userID);
				ba.read(ref cls.name);
				ba.read(ref cls.schoolID);
				ba.read(ref cls.gradeID);
				ba.read(ref cls.gradeNo);
				ba.read(ref cls.classID);
				ba.read(ref cls.classNo);
				ba.read(ref cls.clothID);
				ba.read(ref cls.sex);
				ba.read(ref cls.pvpScore);
				this.listPlayer.Add(cls);
			}
		}
	}
	
	[Hotfix]
	public class ReqAddFriend:MsgHead
	{
		public uint userID;
		public uint playerID;
		public ReqAddFriend()
		{
			protocol_id = 1103;
		}

		public ReqAddFriend( byte[] buf )
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}

		public override void packData(ByteArray ba)
		{
			base.packHeader(ba);
			// userID is written before playerID, and the receiver depends on this order.
			ba.write(userID);
			ba.write(playerID);
			base.packTail(ba);
		}
	}
	
	[Hotfix]
	public class RecAddFriend:MsgHead
	{
		public sbyte result;
		public RecAddFriend()
		{
			protocol_id = 11103;
		}

		public RecAddFriend( byte[] buf )
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref result);
		}
	}
	
	[Hotfix]
	public class ReqFriendApply:MsgHead
	{
		public uint userID;
		public ReqFriendApply()
		{
			protocol_id = 1104;
		}

		public ReqFriendApply( byte[] buf )
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}

		public override void packData(ByteArray ba)
		{
			base.packHeader(ba);
			ba.write(userID);
			base.packTail(ba);
		}
	}
	
	[Hotfix]
	public class RecFriendApply:MsgHead
	{
		public List<PlayerInfo>		listPlayer;
		public RecFriendApply()
		{
			listPlayer = new List<PlayerInfo>();
			protocol_id = 11104;
		}

		public RecFriendApply( byte[] buf )
		{
			listPlayer = new List<PlayerInfo>();
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ushort num = 0;
			ba.read(ref num);
			for(ushort i=0;i<num;i++)
			{
				// Same ten-field PlayerInfo layout as RecFriendList.
				PlayerInfo cls  = new PlayerInfo();
				ba.read(ref cls.userID);
				ba.read(ref cls.name);
				ba.read(ref cls.schoolID);
				ba.read(ref cls.gradeID);
				ba.read(ref cls.gradeNo);
				ba.read(ref cls.classID);
				ba.read(ref cls.classNo);
				ba.read(ref cls.clothID);
				ba.read(ref cls.sex);
				ba.read(ref cls.pvpScore);
				this.listPlayer.Add(cls);
			}
		}
	}
	
	[Hotfix]
	public class ReqReplyFriendApply:MsgHead
	{
		public uint userID;
		public uint playerID;
		public byte reply;
		public ReqReplyFriendApply()
		{
			protocol_id = 1105;
		}

		public ReqReplyFriendApply( byte[] buf )
		{
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}

		public override void packData(ByteArray ba)
		{
			base.packHeader(ba);
			ba.write(userID);
			ba.write(playerID);
			// reply goes last as an unsigned byte, after the two ids.
			ba.write(reply);
			base.packTail(ba);
		}
	}
	
	[Hotfix]
	public class RecReplyFriendApply:MsgHead
	{
		/// <summary>
		/// reply is signed here while the request sends it as an unsigned byte.
		/// </summary>
		public sbyte reply;
		public PlayerInfo friend;
		public RecReplyFriendApply()
		{
			// friend must exist before getData, since the reads write into its fields by
			// reference; without it the first field read would throw NullReferenceException.
			this.friend = new PlayerInfo();
			protocol_id = 11105;
		}

		public RecReplyFriendApply( byte[] buf )
		{
			this.friend = new PlayerInfo();
			ByteArray ba = new ByteArray(buf,0);
			getData(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			// reply comes first, then the ten PlayerInfo fields in the same order the list
			// responses use.
			ba.read(ref reply);
			ba.read(ref friend.userID);
			ba.read(ref friend.name);
			ba.read(ref friend.schoolID);
			ba.read(ref friend.gradeID);
			ba.read(ref friend.gradeNo);
			ba.read(ref friend.classID);
			ba.read(ref friend.classNo);
			ba.read(ref friend.clothID);
			ba.read(ref friend.sex);
			ba.read(ref friend.pvpScore);
		}
	}
}
