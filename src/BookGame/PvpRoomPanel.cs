/*
 * Runs the waiting room before a PVP or school PK match. reqRoomInfo asks the game server for a
 * room, and the handlers registered in Start rebuild or patch Global.roomData from the replies:
 * full info, a join, a quit or kick, a disband, or the match start. Each of these handlers, apart
 * from the match start, calls refresh or leaves the room. refresh redraws the owner slot, the
 * participant slot and the watcher list from that shared data. Only the room owner gets a start
 * button and disbands the room on Back; any other member quits instead. Leaving routes to
 * PvpFacePanel, PvpMainPanel, MainPanel or a SchoolPK error callback, depending on the cause and
 * the game type.
 */
using UnityEngine;
using BookMsg;
using System.Collections.Generic;

namespace BookGame
{
	public class PvpRoomPanel : MonoBehaviour {

        public static PvpRoomPanel instance;

        private GameObject window;

        private GameObject btnBack;

        private UILabel labelRoomID;

        private UILabel labelBookName;

        private UIButton btnStart;

        private UISprite spriteHead1;

        private UILabel labelName1;

        private UILabel labelClass1;

        private UISprite spriteHead2;

        private UILabel labelName2;

        private UILabel labelClass2;

        private UILabel labelWaiting;

        private GameObject goWatch;
        /// <summary>
        /// Filled in the editor rather than found in Awake. refresh writes one watcher name per
        /// entry, up to ten, so the array must be at least that long for the watchers present.
        /// </summary>
        public UILabel[] labelWatch;


		void Awake()
        {
            instance = this;

            window = transform.Find("Window").gameObject;

            btnBack = window.transform.Find("BackButton").gameObject;

            labelRoomID = window.transform.Find("Info/Room").GetComponent<UILabel>();
            labelBookName = window.transform.Find("Info/Bookname").GetComponent<UILabel>();
            btnStart = window.transform.Find("StartButton").GetComponent<UIButton>();

            spriteHead1 = window.transform.Find("Member/Slot0/Head").GetComponent<UISprite>();
            labelName1 = window.transform.Find("Member/Slot0/Name").GetComponent<UILabel>();
            labelClass1 = window.transform.Find("Member/Slot0/Class").GetComponent<UILabel>();

            spriteHead2 = window.transform.Find("Member/Slot1/Head").GetComponent<UISprite>();
            labelName2 = window.transform.Find("Member/Slot1/Name").GetComponent<UILabel>();
            labelClass2 = window.transform.Find("Member/Slot1/Class").GetComponent<UILabel>();
            labelWaiting = window.transform.Find("Member/Slot1/Waiting").GetComponent<UILabel>();

            goWatch = window.transform.Find("Watcher").gameObject;
            
        }

        /// <summary>
        /// Each message id is tied to its handler once here, whether or not the window is showing.
        /// </summary>
        void Start()
        {
            UIEventListener.Get(btnBack).onClick = clkBack;
            UIEventListener.Get(btnStart.gameObject).onClick = clkStart;

            MessageManager.register(11300, recRoomInfo);
            MessageManager.register(11310, recRoomJoin);
            MessageManager.register(11311, recQuitRoom);
            MessageManager.register(11312, recDisbandRoom);
            MessageManager.register(11320, recBeginMatch);
        }

        /// <summary>
        /// Besides toggling the window, this keeps Global.roomData.state in step: Waiting while the
        /// room is shown and None once it is hidden.
        /// </summary>
        public void showPanel(bool bShow)
        {
            window.SetActive(bShow);
            if (bShow)
            {
                Global.curPanel = gameObject;
                BgManager.instance.show(BgManager.BgTex.Pvp);

                Global.roomData.state = RoomData.RoomState.Waiting;
            }
            else
            {
                Global.roomData.state = RoomData.RoomState.None;
            }
        }


        /// <summary>
        /// Only sends the request; the room appears when the reply arrives in recRoomInfo.
        /// </summary>
        public void reqRoomInfo(uint roomID)
        {
            ReqRoomInfo req = new ReqRoomInfo();
            req.userID = (uint)Global.userData.userID;
            req.roomID = roomID;

            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }
        /// <summary>
        /// Rebuilds the room from scratch. clear() comes first so that no member, role or book from
        /// a previous room survives. Members are keyed by userID, and each member's memberType sets
        /// the owner, participant or watcher fields. The local user's entry also records that
        /// user's own role.
        /// </summary>
        private void recRoomInfo(int id, byte[] data)
        {
            RecRoomInfo msg = new RecRoomInfo(data);
            Global.roomData.clear();

            Global.roomData.roomID = msg.roomID;
            Global.roomData.books.Add(msg.bookID);
            foreach (RoomMemberInfo member in msg.listMember)
            {
                Global.roomData.member[member.userID] = member;
                if (member.userID == Global.userData.userID)
                {
                    Global.roomData.memberType = (RoomMemberType)member.memberType;
                }
                if (member.memberType == (uint)RoomMemberType.RoomOwner)
                {
                    Global.roomData.roomOwner = member.userID;
                }
                else if (member.memberType == (uint)RoomMemberType.Participant)
                {
                    Global.roomData.participant = member.userID;
                }
                else if (member.memberType == (uint)RoomMemberType.Watcher)
                {
                    Global.roomData.watcher.Add(member.userID);
                }

            }
            Global.roomData.state = RoomData.RoomState.Waiting;

            labelRoomID.text = Global.roomData.roomID.ToString();

            // refresh has to run after the member map and roles are filled, because it indexes
            // member by roomOwner and participant.
            refresh();

            PvpFacePanel.instance.showPanel(false);
            showPanel(true);

            // If the book is not stored yet, it is downloaded first while ConfirmPanel is shown.
            // The title is filled in from the download callback, which reads the book data again
            // instead of using the null it started with.
            BookData book = DataManager.instance.getBookData((int)msg.bookID);
            if (book == null)
            {
                ConfirmPanel.instance.show("正在下载书目。。。",0,8);
                List<int> listID = new List<int>() { (int)msg.bookID };
                BookManager.instance.downloadBooks(listID, () =>
                    {
                        ConfirmPanel.instance.hide(false);
                        book = DataManager.instance.getBookData((int)msg.bookID);
                        labelBookName.text = book.bookName;
                    }
                );
            }
            else
            {
                labelBookName.text = book.bookName;
            }
            
        }

        /// <summary>
        /// Redraws the whole room from Global.roomData. The owner always fills slot 0, so roomOwner
        /// must be a key of the member map. A participant id of 0 means slot 1 is empty: its head,
        /// name and class are hidden and the waiting label is shown.
        /// </summary>
        void refresh()
        {
            RoomMemberInfo roomOwner = Global.roomData.member[Global.roomData.roomOwner];
            Global.setHead(spriteHead1, roomOwner.clothID, roomOwner.sex);
            labelName1.text = roomOwner.name;
            Global.setClass(labelClass1, (int)roomOwner.gradeNo, (int)roomOwner.classNo);

            if (Global.roomData.participant != 0)
            {
                RoomMemberInfo participant = Global.roomData.member[Global.roomData.participant];

                Global.setHead(spriteHead2, participant.clothID, participant.sex);
                labelName2.text = participant.name;
                Global.setClass(labelClass2, (int)participant.gradeNo, (int)participant.classNo);

                spriteHead2.gameObject.SetActive(true);
                labelName2.gameObject.SetActive(true);
                labelClass2.gameObject.SetActive(true);
                labelWaiting.gameObject.SetActive(false);
            }
            else
            {
                spriteHead2.gameObject.SetActive(false);
                labelName2.gameObject.SetActive(false);
                labelClass2.gameObject.SetActive(false);
                labelWaiting.gameObject.SetActive(true);
            }

            goWatch.SetActive(Global.roomData.watcher.Count > 0);
            // Every watcher label is blanked and hidden first, so names of watchers who left do
            // not linger.
            foreach (UILabel label in labelWatch)
            {
                label.text = string.Empty;
                label.gameObject.SetActive(false);
            }

            for (int i = 0; i < Global.roomData.watcher.Count; ++i )
            {
                // Caps the list at ten names. With 12 watchers only indices 0 to 9 are shown, and
                // goWatch is still active because the count is above zero.
                if (i == 10) break;
                labelWatch[i].text = Global.roomData.member[Global.roomData.watcher[i]].name;
                labelWatch[i].gameObject.SetActive(true);
            }

            // Only the owner sees Start, and it is enabled only once a participant has joined
            // (participant not 0).
            if (Global.roomData.isRoomOwner())
            {
                btnStart.gameObject.SetActive(true);
                btnStart.isEnabled = Global.roomData.participant != 0;
            }
            else
            {
                btnStart.gameObject.SetActive(false);
            }
            
        }
        
        /// <summary>
        /// Patches the room with one new member instead of rebuilding it. A participant replaces
        /// the participant id, and a watcher is appended, so the same id joining twice appears
        /// twice in the list. Any other member type only updates the member map.
        /// </summary>
        private void recRoomJoin(int id, byte[] data)
        {
            RecRoomJoin msg = new RecRoomJoin(data);
            if (msg.member.memberType == (uint)RoomMemberType.Participant)
            {
                Global.roomData.participant = msg.member.userID;
            }
            else if (msg.member.memberType == (uint)RoomMemberType.Watcher)
            {
                Global.roomData.watcher.Add(msg.member.userID);
            }
            Global.roomData.member[msg.member.userID] = msg.member;

            refresh();
        }

        private void clkStart(GameObject go)
        {
            ReqBeginMatch req = new ReqBeginMatch();
            req.userID = (uint)Global.userData.userID;
            req.roomID = Global.roomData.roomID;

            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }
        /// <summary>
        /// The message body is not read. The match starts for the current room as a PVP game.
        /// </summary>
        private void recBeginMatch(int id, byte[] data)
        {
            Pvp11Panel.instance.begin(Global.roomData.roomID, RoomData.GameType.PVP, null, null, null);
        } 
        
        /// <summary>
        /// The owner's Back disbands the whole room; anyone else sends a quit that names themselves
        /// as both sender and member. Neither path changes the UI here; that waits for
        /// recDisbandRoom or recQuitRoom.
        /// </summary>
        private void clkBack(GameObject go)
        {
            if (Global.roomData.isRoomOwner())
            {
                ReqDisbandRoom req = new ReqDisbandRoom();
                req.userID = (uint)Global.userData.userID;
                req.roomID = Global.roomData.roomID;

                if (req.roomID != Global.roomData.roomID)
                    return;

                NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
            }
            else
            {
                ReqQuitRoom req = new ReqQuitRoom();
                req.userID = (uint)Global.userData.userID;
                req.roomID = Global.roomData.roomID;

                req.action = (byte)RoomQuitAction.Quit;
                req.memberID = (uint)Global.userData.userID;

                NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
            }
        }

        /// <summary>
        /// For Quit, the local user leaving returns to PvpFacePanel. When another member leaves,
        /// the participant slot is freed if it was that member; otherwise the id is removed from
        /// the watcher list, and the member map entry stays. For Kick, memberID is not checked: the
        /// notice is shown, and confirming it returns to PvpFacePanel.
        /// </summary>
        void recQuitRoom(int id, byte[] data)
        {
            RecQuitRoom msg = new RecQuitRoom(data);
            if (msg.action == (uint)RoomQuitAction.Quit) //成员离开
            {
                if (msg.memberID == Global.userData.userID)//自己离开
                {
                    showPanel(false);
                    PvpFacePanel.instance.showPanel(true);
                }
                else
                {

                    if (Global.roomData.participant == msg.memberID)
                    {
                        Global.roomData.participant = 0;
                    }
                    else
                    {
                        Global.roomData.watcher.Remove(msg.memberID);
                    }
                    refresh();
                }
            }
            else if(msg.action == (uint)RoomQuitAction.Kick)//踢出成员
            {
                ConfirmPanel.instance.show("你被房主踢出了房间", 1,
                    () =>
                    {
                        showPanel(false);
                        PvpFacePanel.instance.showPanel(true);
                    }
                );
            }
        }

        /// <summary>
        /// Notices for other rooms are ignored. The owner leaves at once, and everyone else leaves
        /// only after confirming the notice.
        /// </summary>
        void recDisbandRoom(int id, byte[] data)
        {
            RecDisbandRoom msg = new RecDisbandRoom(data);
            if (msg.roomID != Global.roomData.roomID)
                return;

            if (Global.roomData.isRoomOwner())
            {
                quitRoom();
            }
            else
            {
                ConfirmPanel.instance.show("房主离开了房间", 1,
                    () =>
                    {
                        quitRoom();
                    }
                );
            }
        }

        /// <summary>
        /// Where the player lands depends on the room's game type. PVP goes to PvpMainPanel.
        /// SchoolPK runs onError once and clears it so it cannot fire twice, or falls back to
        /// MainPanel when no callback is set. Any other game type leaves every panel as it is.
        /// Global.curPanel is hidden as well, because showPanel(false) here does not change which
        /// panel it points at.
        /// </summary>
        void quitRoom()
        {
            if (Global.roomData.gameType == RoomData.GameType.PVP)
            {
                showPanel(false);

                Global.curPanel.SendMessage("showPanel",false);
                PvpMainPanel.instance.showPanel(true);
                    
            }
            else if (Global.roomData.gameType == RoomData.GameType.SchoolPK)
            {
                if (Global.roomData.onError != null)
                {
                    Global.roomData.onError();
                    Global.roomData.onError = null;
                }
                else
                {
                    showPanel(false);
                    Global.curPanel.SendMessage("showPanel", false);
                    MainPanel.instance.showPanel(true);
                }
            }
        }
	}
}
