/*
 * Decodes the login reply, protocol 22000, into the player's profile and three repeated sections.
 * getData reads the header and a fixed run of fields from result through fingerFlag. It then reads
 * three count-prefixed lists: ConfigInfo key/value pairs, BagInfo items and AnnounceInfo notices.
 * It ends with specialFlag and leftTimeInDay. Each read starts where the one before it stopped, so
 * this order must match the sender exactly.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BookMsg
{
	/// <summary>
	/// 登录
	/// </summary>
	public class ConfigInfo
	{
		public string key;
		public string value;
		public ConfigInfo()
		{
			key = string.Empty;
			value = string.Empty;
		}
	}

	/// <summary>
	/// Holds one bag entry. The type has no constructor, so both fields stay zero until getData
	/// reads them.
	/// </summary>
	public class BagInfo
	{
		public uint itemID;
		public uint itemCount;
	}

	/// <summary>
	/// Holds one notice. note starts empty, and noticeID and type stay zero until they are read.
	/// </summary>
	public class AnnounceInfo
	{
		public uint noticeID;
		public byte type;
		public string note;
		public AnnounceInfo()
		{
			note = string.Empty;
		}
	}

	public class RecLogin : MsgHead
	{
		public sbyte result;
		public uint userID;
		public string account;
		public string name;
		public uint schoolID;
		public string schoolName;
		public uint gradeID;
		public byte gradeNo;
		public uint classID;
		public byte classNo;
		public uint gold;
		public uint star;
		public byte sex;
		public uint pet;
		public uint cloth;
		public uint lastBookID;
		public uint lastChapterID;
		public byte checkinDay;
		public uint checkinCount;
		public byte fingerFlag;
		public List<ConfigInfo> listConfig;
		public List<BagInfo> listBag;
		public List<AnnounceInfo> listNotice;
		public byte specialFlag;
		public uint leftTimeInDay;
		public RecLogin()
		{
			account = string.Empty;
			name = string.Empty;
			schoolName = string.Empty;
			listConfig = new List<ConfigInfo>();
			listBag = new List<BagInfo>();
			listNotice = new List<AnnounceInfo>();
			protocol_id = 22000;
		}
		/// <summary>
		/// Sets the same empty strings and lists as the default constructor before parsing, so
		/// getData can add to lists that exist.
		/// </summary>
		public RecLogin(byte[] buf)
		{
			account = string.Empty;
			name = string.Empty;
			schoolName = string.Empty;
			listConfig = new List<ConfigInfo>();
			listBag = new List<BagInfo>();
			listNotice = new List<AnnounceInfo>();
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			ba.read(ref result);
			ba.read(ref userID);
			ba.read(ref account);
			ba.read(ref name);
			ba.read(ref schoolID);
			ba.read(ref schoolName);
			ba.read(ref gradeID);
			ba.read(ref gradeNo);
			ba.read(ref classID);
			ba.read(ref classNo);
			ba.read(ref gold);
			ba.read(ref star);
			ba.read(ref sex);
			ba.read(ref pet);
			ba.read(ref cloth);
			ba.read(ref lastBookID);
			ba.read(ref lastChapterID);
			ba.read(ref checkinDay);
			ba.read(ref checkinCount);
			ba.read(ref fingerFlag);
			// Each list is a ushort count followed by that many records. A count of zero reads
			// nothing more for that list, and the next list's count follows at once. The lists are
			// added to and not cleared.
			ushort listConfig_cnt = 0;
			ba.read(ref listConfig_cnt);
			for(ushort _listConfig_i=0; _listConfig_i<listConfig_cnt; ++_listConfig_i)
			{
				ConfigInfo _tempV;
				_tempV = new ConfigInfo();
				ba.read(ref _tempV.key);
				ba.read(ref _tempV.value);
				listConfig.Add(_tempV);
			}
			ushort listBag_cnt = 0;
			ba.read(ref listBag_cnt);
			for(ushort _listBag_i=0; _listBag_i<listBag_cnt; ++_listBag_i)
			{
				BagInfo _tempV;
				_tempV = new BagInfo();
				ba.read(ref _tempV.itemID);
				ba.read(ref _tempV.itemCount);
				listBag.Add(_tempV);
			}
			ushort listNotice_cnt = 0;
			ba.read(ref listNotice_cnt);
			for(ushort _listNotice_i=0; _listNotice_i<listNotice_cnt; ++_listNotice_i)
			{
				AnnounceInfo _tempV;
				_tempV = new AnnounceInfo();
				ba.read(ref _tempV.noticeID);
				ba.read(ref _tempV.type);
				ba.read(ref _tempV.note);
				listNotice.Add(_tempV);
			}
			// These two fields come after the last notice record, so they are only read correctly
			// if every count above matches its records.
			ba.read(ref specialFlag);
			ba.read(ref leftTimeInDay);
		}
	}
}
