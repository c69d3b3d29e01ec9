/*
 * Defines friend-list messages: a delete-friend request and its reply, and a friend-state request
 * whose reply carries a counted list of friend id and state pairs. Requests write the header,
 * their fields and the tail in packData. Replies read the header and then their fields in the same
 * order in getData.
 */
using System.Collections.Generic;

namespace BookMsg {
#region cs_msg:1106
	public class ReqDelFriend : MsgHead {
		public uint userID;
		public uint friendID;

		public ReqDelFriend() { 
			protocol_id = 1106;
		}

		public ReqDelFriend(byte[] buf) {
			var ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public override void packData(ByteArray ba) {
			packHeader(ba);
			ba.write(this.userID);
			ba.write(this.friendID);
			packTail(ba);
		}
	}
#endregion

#region sc_msg:11106
	/// <summary>
	/// Reply paired with ReqDelFriend, carrying a signed-byte status followed by a friend id.
	/// </summary>
	public class RecDelFriend : MsgHead {
		public sbyte result;
		public uint friendID;

		public RecDelFriend() { 
			protocol_id = 11106;
		}

		public RecDelFriend(byte[] buf) {
			var ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public override void getData(ByteArray ba) {
			getHeader(ba);
			ba.read(ref this.result);
			ba.read(ref this.friendID);
		}
	}
#endregion

#region cs_msg:1110
	public class ReqFriendState : MsgHead {
		public uint userID;

		public ReqFriendState() { 
			protocol_id = 1110;
		}

		public ReqFriendState(byte[] buf) {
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

#region structure:friend_state
	/// <summary>
	/// One entry of RecFriendState: a uint friend id followed by a one-byte state, read in that
	/// order.
	/// </summary>
	public class FriendState {
		public uint friendID;
		public byte state;

		public FriendState() {
		}
	}
#endregion

#region sc_msg:11110
	public class RecFriendState : MsgHead {
		public List<FriendState> listState = new List<FriendState>();

		public RecFriendState() { 
			protocol_id = 11110;
		}

		public RecFriendState(byte[] buf) {
			var ba = new ByteArray(buf, 0);
			getData(ba);
		}

		public override void getData(ByteArray ba) {
			getHeader(ba);
			// A ushort count comes before the entries. For example, a count of 2 means two
			// id-and-state pairs follow, 5 bytes each, if uint takes 4 bytes and byte takes 1. A
			// count of 0 leaves listState unchanged, and entries are appended to any already
			// there.
			ushort count = 0;
			ba.read(ref count);
			for (int i = 0; i < count; ++i) {
				var friendState_0 = new FriendState();
				ba.read(ref friendState_0.friendID);
				ba.read(ref friendState_0.state);
				listState.Add(friendState_0);
			}
		}
	}
#endregion
}
