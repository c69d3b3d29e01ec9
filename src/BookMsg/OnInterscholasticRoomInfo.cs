/*
 * Decodes a full snapshot of a room: its books, question progress and timing, and two schools,
 * each with a player list. The constructor creates the book list and both school objects before
 * calling getData, which fills them in place. getData walks the buffer once in wire order and uses
 * ushort count prefixes to know how many book IDs and player records follow.
 */
using UnityEngine;
using BookMsg;
using System.Collections.Generic;
namespace BookMsg
{
	/// <summary>
	/// One school's side of the room; listPlayer starts empty and is filled by
	/// OnInterscholasticRoomInfo.getData.
	/// </summary>
	public class InterscholasticRoomSchoolInfo
	{
            public uint schoolId; 
            public string name; 
            public byte score;
            public List<InterscholasticRoomPlayerInfo> listPlayer;

            public InterscholasticRoomSchoolInfo()
            {
                name = string.Empty;
                listPlayer = new List<InterscholasticRoomPlayerInfo>();
            }
	}
    /// <summary>
    /// One player record, read field by field in declaration order. A record whose name is "ab"
    /// takes 22 bytes: 4 for userId, 2+2 for the name, 4 each for clothId and petId, and six single
    /// bytes.
    /// </summary>
    public class InterscholasticRoomPlayerInfo
	{
            public uint userId;
            public string name;
            public byte sex;
            public uint clothId;
            public uint petId;
            public byte gradeNo;
            public byte classNo;
            public sbyte state;       //-1未准备 	1准备中 2已回答  3回答超时		正常状态为：1->2->1->3->1
            public byte score;
            public byte hp;     //生命值
            public InterscholasticRoomPlayerInfo()
            {
                name = string.Empty;
            }
	}
	

	public class OnInterscholasticRoomInfo : MsgHead
	{
        public uint roomId;
        public List<uint> listBooks; //书本ID
        public ushort totalQuestion; //题目数
        public ushort questionIndex; //下发题目的序号数
        public ushort totalTime;	//单题总时间
        public float leftTime;		//单题剩余时间
        public InterscholasticRoomSchoolInfo school1;
        public InterscholasticRoomSchoolInfo school2;
        
		public OnInterscholasticRoomInfo (byte[] buf )
		{ 
            // These objects must exist before getData runs, because it adds to listBooks and reads
            // by ref straight into fields of school1 and school2.
            listBooks = new List<uint>();
            school1 = new InterscholasticRoomSchoolInfo();
            school2 = new InterscholasticRoomSchoolInfo();
            protocol_id = 23530;   
            ByteArray ba = new ByteArray(buf);
            getData(ba);
        }
			
		public override void getData (ByteArray ba) 
		{  
			getHeader(ba);
            ba.read(ref roomId);
            // A ushort count precedes the book IDs. A count of 0 leaves listBooks empty, and the
            // next read starts right after the two count bytes.
            ushort countBook = 0;
            ba.read(ref countBook);
            uint bookId = 0;
            for (ushort i = 0; i < countBook; i++)
            {
                ba.read(ref bookId);
                listBooks.Add(bookId);
            }
            ba.read(ref totalQuestion);
            ba.read(ref questionIndex);
            ba.read(ref totalTime);
            // The remaining time arrives as a whole-number ushort and is widened to float, so 15
            // becomes 15.0f.
            ushort time = 0;
            ba.read(ref time);
            leftTime = time;
            ba.read(ref school1.schoolId);
            ba.read(ref school1.name);
            ba.read(ref school1.score);
            // The same player layout repeats for school2 below, and both loops must keep the same
            // field order to match the wire format.
            ushort count = 0;
            ba.read(ref count);
            for (ushort i = 0; i < count; i++)
            {
                InterscholasticRoomPlayerInfo player = new InterscholasticRoomPlayerInfo();
                ba.read(ref player.userId);
                ba.read(ref player.name);
                ba.read(ref player.sex);
                ba.read(ref player.clothId);
                ba.read(ref player.petId);
                ba.read(ref player.gradeNo);
                ba.read(ref player.classNo);
                ba.read(ref player.state);
                ba.read(ref player.score);
                ba.read(ref player.hp);
                school1.listPlayer.Add(player);
            }
            ba.read(ref school2.schoolId);
            ba.read(ref school2.name);
            ba.read(ref school2.score);
            count = 0;
            ba.read(ref count);
            for (ushort i = 0; i < count; i++)
            {
                InterscholasticRoomPlayerInfo player = new InterscholasticRoomPlayerInfo();
                ba.read(ref player.userId);
                ba.read(ref player.name);
                ba.read(ref player.sex);
                ba.read(ref player.clothId);
                ba.read(ref player.petId);
                ba.read(ref player.gradeNo);
                ba.read(ref player.classNo);
                ba.read(ref player.state);
                ba.read(ref player.score);
                ba.read(ref player.hp);
                school2.listPlayer.Add(player);
            }
		}
	}

}
