/*
 * Binary messages exchanged with the game server, written to and read from a ByteArray in field
 * order. Each begins with a header of body length, protocol id and CRC64 check value. To send,
 * packData writes the header with placeholder length and check value, appends its own fields, then
 * packTail patches in the real length and checksum. To receive, the byte[] constructors read the
 * header and then each reply reads its fields in wire order. The replies here use their request id
 * plus 10000.
 */
using System;
using System.Collections.Generic;

namespace BookMsg
{
	public class MsgHead
	{
		public uint data_len;           // 数据不包括长度
		public uint protocol_id;        // 协议ID
		public UInt64 check_data = 84787443331725349;    // 完整性校验
	
		public virtual void packData(ByteArray ba)
		{
			packHeader(ba);
			packTail(ba);
		}

		public virtual void getData(ByteArray ba)
		{
			getHeader(ba);
		}

		protected void packHeader(ByteArray ba)
		{
			// Length and check value go in as placeholders; packTail fills both in once the body
			// size is known, so packTail must run after every field is written.
			ba.write(data_len);
			ba.write(protocol_id);
			ba.write(Crc64.CRC64.CHECK_INIT);
		}

		protected void packTail(ByteArray ba)
		{
			// The length excludes only its own four bytes: ReqEnterHall packs 4+4+8 header bytes
			// plus a 4-byte userID, 20 in all, so data_len becomes 16.
			data_len = (uint)(ba.size - 4);
			ba.update(data_len, 0);//写入datalen
			// The checksum covers the whole buffer, including the initial check value packHeader
			// wrote at offset 8, so packing the same message again gives the same result.
			check_data = Crc64.CRC64.Compute(ba.getBytes());
			ba.update(check_data, 8);
	
		}

		protected void getHeader(ByteArray ba)
		{
			ba.read(ref data_len);
			ba.read(ref protocol_id);
			ba.read(ref check_data);
		}
	}

	/// <summary>
	/// 心跳信息
	/// </summary>
	public class ReqHeart : MsgHead
	{
		public ReqHeart()
		{
			protocol_id = 1000;
		}

		public ReqHeart(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}
		
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			packTail(ba);
			
		}
	}

	public class RecHeart : MsgHead
	{
		public enum RESULT
		{
			OFF_LINE_RESULT_FREEZE = 1,
		}

		public sbyte result;

		public RecHeart()
		{
			protocol_id = 11000;
		}

		public RecHeart(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref result);
		}
	}

	/// <summary>
	/// 进入大厅
	/// </summary>
	public class ReqEnterHall : MsgHead
	{
		public uint userID;

		public ReqEnterHall()
		{
			protocol_id = 1001;
		}

		public ReqEnterHall(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(userID);
			packTail(ba);
		}
	}

	public class RecEnterHall : MsgHead
	{
		public sbyte result;
		public uint pvpScore;
		public uint brainPoint;
		public List<uint> listBooks;

		public RecEnterHall()
		{
			listBooks = new List<uint>();
			protocol_id = 11001;
		}

		public RecEnterHall(byte[] buf)
		{
			// Created before getData runs, because getData appends to it.
			listBooks = new List<uint>();
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			ba.read(ref result);
			ba.read(ref pvpScore);
			ba.read(ref brainPoint);

			// The book list is a 16-bit count followed by that many 32-bit book ids: a count of 2
			// consumes 2 + 8 bytes.
			UInt16 cn = 0;
			ba.read(ref cn);

			UInt32 bookID = 0;
			for (UInt16 i = 0; i < cn; ++i)
			{
				ba.read(ref bookID);
				listBooks.Add(bookID);
			}
		}
	}

	public class ReqPvpRank : MsgHead
	{
		public uint userID;
		public uint schoolID;
		public uint gradeID;

		public ReqPvpRank()
		{
			protocol_id = 1002;
		}

		public ReqPvpRank(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(userID);
			ba.write(schoolID);
			ba.write(gradeID);
			packTail(ba);
		}
	}

	public class ClassRankInfo
	{
		public uint gradeID;
		public byte gradeNo;
		public uint classID;
		public byte classNo;
		public uint classScoreWeek;
	}

	public class PlayerInfo
	{
		public uint userID;
		public string name;
		public uint schoolID;
		public uint gradeID;
		public byte gradeNo;
		public uint classID;
		public byte classNo;
		public uint clothID;
		public byte sex;
		public uint pvpScore;
		public uint pvpRank;

		public PlayerInfo()
		{
			// Starts empty so name is never null before a read fills it.
			name = string.Empty;
		}
	}

	public class RecPvpRank : MsgHead
	{
		public List<PlayerInfo> listPvpRank;
		/// <summary>
		/// Filled from the fields that follow the ranking list, not taken from it.
		/// </summary>
		public PlayerInfo selfRank;

		public RecPvpRank()
		{
			listPvpRank = new List<PlayerInfo>();
			selfRank = new PlayerInfo();
			protocol_id = 11002;
		}

		public RecPvpRank(byte[] buf)
		{
			listPvpRank = new List<PlayerInfo>();
			selfRank = new PlayerInfo();
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public override void getData(ByteArray ba)
		{
			getHeader(ba);
			// Ranking entries follow a 16-bit count, each read field by field in this fixed order;
			// the player's own entry comes after the list with the same layout, and any change to
			// the order breaks parsing.
			UInt16 cnt = 0;
			ba.read(ref cnt);
			for (UInt16 i = 0; i < cnt; ++i)
			{
				PlayerInfo rankItem = new PlayerInfo();
				ba.read(ref rankItem.userID);
				ba.read(ref rankItem.name);
				ba.read(ref rankItem.schoolID);
				ba.read(ref rankItem.gradeID);
				ba.read(ref rankItem.gradeNo);
				ba.read(ref rankItem.classID);
				ba.read(ref rankItem.classNo);
				ba.read(ref rankItem.clothID);
				ba.read(ref rankItem.sex);
				ba.read(ref rankItem.pvpScore);
				ba.read(ref rankItem.pvpRank);
				listPvpRank.Add(rankItem);
			}
			ba.read(ref selfRank.userID);
			ba.read(ref selfRank.name);
			ba.read(ref selfRank.schoolID);
			ba.read(ref selfRank.gradeID);
			ba.read(ref selfRank.gradeNo);
			ba.read(ref selfRank.classID);
			ba.read(ref selfRank.classNo);
			ba.read(ref selfRank.clothID);
			ba.read(ref selfRank.sex);
			ba.read(ref selfRank.pvpScore);
			ba.read(ref selfRank.pvpRank);
		}
	}

	public class ReqClassPvpInfo : MsgHead
	{
		public uint userID;
		public uint gradeID;
		public uint classID;

		public ReqClassPvpInfo()
		{
			protocol_id = 1003;
		}

		public ReqClassPvpInfo(byte[] buf)
		{
			ByteArray ba = new ByteArray(buf, 0);
			getData(ba);
		}

		/// <summary>
		/// Same pattern as ReqPvpRank, with classID in place of schoolID, under id 1003.
		/// </summary>
		public override void packData(ByteArray ba)
		{
			packHeader(ba);
			ba.write(userID);
			ba.write(gradeID);
			ba.write(classID);
			packTail(ba);
		}
	}

	public class ClassmateInfo
	{
		public string name;
		public uint pvpScoreWeek;

		public ClassmateInfo()
		{
			name = string.Empty;
		}
	}
}
