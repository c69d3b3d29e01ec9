/*
 * Decodes the reply to a name lookup, protocol 22002, into a list of PinyinInfo entries. getData
 * reads the header and a ushort count, then reads userID, account, name, gradeNo and classNo for
 * each entry, in that order.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BookMsg
{
	/// <summary>
	/// 根据姓名获取Userid
	/// </summary>
	public class PinyinInfo
	{
		public uint userID;
		public string account;
		public string name;
		public byte gradeNo;
		public byte classNo;
		public PinyinInfo()
		{
			// Strings start empty rather than null, so an entry has usable values before its
			// fields are read.
			account = string.Empty;
			name = string.Empty;
		}
	}

	public class RecGetUserPinyin : MsgHead
	{
		public List<PinyinInfo> listPinyin;
		public RecGetUserPinyin()
		{
			listPinyin = new List<PinyinInfo>();
			protocol_id = 22002;
		}
		public RecGetUserPinyin(byte[] buf)
		{
			listPinyin = new List<PinyinInfo>();
			ByteArray ba = new ByteArray(buf);
			this.getData(ba);
		}
		public override void getData(ByteArray ba)
		{
			this.getHeader(ba);
			// The count is a ushort, so a reply can carry at most 65535 entries, and a count of
			// zero leaves the list empty. getData appends to listPinyin and does not clear it
			// first.
			ushort listPinyin_cnt = 0;
			ba.read(ref listPinyin_cnt);
			for(ushort _listPinyin_i=0; _listPinyin_i<listPinyin_cnt; ++_listPinyin_i)
			{
				PinyinInfo _tempV;
				_tempV = new PinyinInfo();
				ba.read(ref _tempV.userID);
				ba.read(ref _tempV.account);
				ba.read(ref _tempV.name);
				ba.read(ref _tempV.gradeNo);
				ba.read(ref _tempV.classNo);
				listPinyin.Add(_tempV);
			}
		}
	}
}
