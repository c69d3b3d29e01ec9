/*
 * Drives the face-to-face PvP panel. A select screen leads either to a create screen that lists
 * passed books for picking, or to join and watch screens where a six-digit room number is typed on
 * an on-screen keypad. Start binds the button and keypad handlers, along with the server reply
 * handlers for create, join and watch. Each confirm sends a request with the user ID to the game
 * server, and a successful reply passes the room ID to the room panel. The selection, the filtered
 * book list and both typed numbers are panel state that showPanel(false) clears.
 */
using UnityEngine;
using System.Collections.Generic;
using BookMsg;
using System;

namespace BookGame
{
    public class PvpFacePanel : MonoBehaviour
    {

        /// <summary>
        /// Set in Awake so cells can reach the panel; an instance that awakens later replaces it.
        /// </summary>
        public static PvpFacePanel instance;

        GameObject window;
        GameObject btnBack;
        GameObject windowSelect;
        public GameObject prefabBook;
        GameObject btnCreateRoom;
        GameObject btnJoinRoom;
        GameObject btnWatchRoom;
        GameObject windowCreate;
        UIGrid gridBook;
        UIScrollView scrollview;
        UIPopupList popClassify;
        UIInput inputSearch;
        UIButton btnCreateConfirm;
        GameObject windowJoin;
        public UILabel[] joinPassword;
        public GameObject[] joinKeyboard;
        UIButton btnJoinConfirm;
        GameObject btnJoinBackspace;
        GameObject windowWatch;
        public UILabel[] watchPassword;
        public GameObject[] watchKeyboard;
        UIButton btnWatchConfirm;
        GameObject btnWatchBackspace;

        /// <summary>
        /// Currently highlighted cell; null means no book is chosen and create confirm stays
        /// disabled.
        /// </summary>
        PvpBookCell selCell;
        /// <summary>
        /// Books shown in the grid, refilled from the user's passed books by the create, filter and
        /// search handlers.
        /// </summary>
        List<BookData> books = new List<BookData>();

        /// <summary>
        /// Digits typed so far for the room number, at most six; the length is also the index of
        /// the next keypad slot to fill.
        /// </summary>
        string joinPwd = string.Empty;
        string watchPwd = string.Empty;

        void Awake()
        {
            instance = this;

            window = transform.Find("Window").gameObject;
            btnBack = window.transform.Find("BackButton").gameObject;
            windowSelect = window.transform.Find("SelectWindow").gameObject;
            btnCreateRoom = windowSelect.transform.Find("CreateButton").gameObject;
            btnJoinRoom = windowSelect.transform.Find("JoinButton").gameObject;
            btnWatchRoom = windowSelect.transform.Find("WatchButton").gameObject;
            windowCreate = window.transform.Find("CreateWindow").gameObject;
            scrollview = windowCreate.transform.Find("ScrollView").GetComponent<UIScrollView>();
            gridBook = windowCreate.transform.Find("ScrollView/Grid").GetComponent<UIGrid>();
            popClassify = windowCreate.transform.Find("Classify").GetComponent<UIPopupList>();
            inputSearch = windowCreate.transform.Find("Search/Input").GetComponent<UIInput>();
            btnCreateConfirm = windowCreate.transform.Find("ConfirmButton").GetComponent<UIButton>();
            windowJoin = window.transform.Find("JoinWindow").gameObject;
            btnJoinConfirm = windowJoin.transform.Find("ConfirmButton").GetComponent<UIButton>();
            btnJoinBackspace = windowJoin.transform.Find("BaskspaceButton").gameObject;
            windowWatch = window.transform.Find("WatchWindow").gameObject;
            btnWatchConfirm = windowWatch.transform.Find("ConfirmButton").GetComponent<UIButton>();
            btnWatchBackspace = windowWatch.transform.Find("BaskspaceButton").gameObject;

        }

        // Use this for initialization
        void Start()
        {
            // 取消
            UIEventListener.Get(btnBack).onClick =
                (go) =>
                {
                    // Back hides this panel and returns to the main PvP panel; hiding also clears
                    // the selection, the list and the typed numbers.
                    showPanel(false);
                    PvpMainPanel.instance.showPanel(true);
                };

            // 创建对战
            UIEventListener.Get(btnCreateRoom).onClick =
                (go) =>
                {
                    windowSelect.SetActive(false);
                    windowCreate.SetActive(true);
                    // Confirm stays off until a book cell is clicked.
                    btnCreateConfirm.isEnabled = false;

                    // Passed book IDs that have no local book data are skipped.
                    for (int i = 0; i < Global.userData.passBooks.Count; i++)
                    {
                        BookData book = DataManager.instance.getBookData((int)Global.userData.passBooks[i]);
                        if (book == null)
                        {
                            continue;
                        }
                        books.Add(book);
                    }

                    refreshBook();
                };

            // 加入对战
            UIEventListener.Get(btnJoinRoom).onClick =
                (go) =>
                {
                    windowSelect.SetActive(false);
                    windowJoin.SetActive(true);

                    // Slots are blanked and their markers hidden, and confirm stays disabled until
                    // six digits are entered.
                    foreach (UILabel item in joinPassword)
                    {
                        item.text = string.Empty;
                        item.transform.Find("Sel").gameObject.SetActive(false);
                    }
                    btnJoinConfirm.isEnabled = false;
                };

            // 观战
            UIEventListener.Get(btnWatchRoom).onClick =
                (go) =>
                {
                    windowSelect.SetActive(false);
                    windowWatch.SetActive(true);

                    foreach (UILabel item in watchPassword)
                    {
                        item.text = string.Empty;
                        item.transform.Find("Sel").gameObject.SetActive(false);
                    }
                    btnWatchConfirm.isEnabled = false;
                };


            // 筛选
            EventDelegate.Add(popClassify.onChange, onPopChange);

            // 搜索
            EventDelegate.Add(inputSearch.onChange, onSearchChange);

            // 确定
            UIEventListener.Get(btnCreateConfirm.gameObject).onClick = reqCreateRoom;


            // 加入密码
            for (int i = 0; i < 10; i++)
            {
                // Each key's GameObject name must parse as an integer, and that integer becomes
                // the digit; a key named "7" types 7. The loop expects at least ten keys in the
                // array.
                UIEventListener.Get(joinKeyboard[i]).onClick =
                    (go) =>
                    {
                        clkJoinKeyboard(int.Parse(go.name));
                    };
            }

            UIEventListener.Get(btnJoinConfirm.gameObject).onClick = reqJoinRoom;

            UIEventListener.Get(btnJoinBackspace.gameObject).onClick =
                (go) =>
                {
                    // -1 is the backspace code that clkJoinKeyboard handles.
                    clkJoinKeyboard(-1);
                };

            // 观战密码
            for (int i = 0; i < 10; i++)
            {
                UIEventListener.Get(watchKeyboard[i]).onClick =
                    (go) =>
                    {
                        clkWatchKeyboard(int.Parse(go.name));
                    };
            }

            UIEventListener.Get(btnWatchConfirm.gameObject).onClick = reqWatchRoom;

            UIEventListener.Get(btnWatchBackspace.gameObject).onClick =
                (go) =>
                {
                    clkWatchKeyboard(-1);
                };

            // Server replies are routed by message ID to the matching handler; registration
            // happens once, in Start.
            MessageManager.register((int)MsgID.EC_2DC_PK_FACE_CREATE_ROOM, recCreateRoom);
            MessageManager.register((int)MsgID.EC_2DC_PK_FACE_JOIN_ROOM, recJoinRoom);
            MessageManager.register((int)MsgID.EC_2DC_PK_FACE_WATCH_ROOM, recWatchRoom);
        }

        public void showPanel(bool bShow)
        {
            window.SetActive(bShow);
            if (bShow)
            {
                // Showing always returns to the select screen with the other three screens hidden,
                // and records this panel as the current one.
                Global.curPanel = gameObject;
                BgManager.instance.show(BgManager.BgTex.Pvp);
                windowSelect.SetActive(true);
                windowCreate.SetActive(false);
                windowJoin.SetActive(false);
                windowWatch.SetActive(false);
            }
            else
            {
                // Hiding drops the selection, the listed books and both typed numbers, so the next
                // visit starts empty.
                selCell = null;
                books.Clear();
                joinPwd = string.Empty;
                watchPwd = string.Empty;
            }
        }

        void refreshBook()
        {
            List<Transform> childs = gridBook.GetChildList();
            // Existing cells are destroyed and one cell is created per book, each reporting clicks
            // to selBook.
            foreach (Transform item in childs)
            {
                Destroy(item.gameObject);
            }

            GameObject go = null;
            PvpBookCell cell = null;
            for (int i = 0; i < books.Count; i++)
            {
                go = NGUITools.AddChild(gridBook.gameObject, prefabBook);
                cell = go.GetComponent<PvpBookCell>();
                cell.setBook(books[i], selBook);
            }

            // repositionNow asks the grid to lay out its children on its next update, and the
            // scroll view is reset to its start.
            gridBook.repositionNow = true;
            scrollview.ResetPosition();
        }

        // 选择书本
        public void selBook(PvpBookCell cell)
        {
            // Clearing the previous cell's marker keeps at most one book highlighted.
            if (selCell != null)
            {
                selCell.selBook(false);
            }

            selCell = cell;
            // A cell click reaches this twice, once directly from the cell and once through its
            // callback; the second call reapplies the same state.
            selCell.selBook(true);
            btnCreateConfirm.isEnabled = true;
        }

        /// <summary>
        /// Used after refiltering, because the selected cell was destroyed with the old list.
        /// </summary>
        void cancelSelBook()
        {
            if (selCell != null)
            {
                selCell.selBook(false);
            }

            selCell = null;
            btnCreateConfirm.isEnabled = false;
        }

        /// <summary>
        /// Filters passed books by the popup's label, comparing it against fixed category strings
        /// that map to book.type 1 to 5. The all-books label keeps every book that has local data,
        /// and a label that matches nothing yields an empty list.
        /// </summary>
        void onPopChange()
        {
            // The search text is cleared so the category filter applies on its own.
            inputSearch.value = string.Empty;
            books.Clear();
            for (int i = 0; i < Global.userData.passBooks.Count; i++)
            {
                BookData book = DataManager.instance.getBookData((int)Global.userData.passBooks[i]);
                if (book == null)
                {
                    continue;
                }
                if (popClassify.value == "全    部")
                {
                    books.Add(book);
                }
                else if((popClassify.value=="文    学"&&book.type==1)
                    ||(popClassify.value=="绘本/漫画"&&book.type==2)
                    ||(popClassify.value=="国    学"&&book.type==3)
                    ||(popClassify.value=="故    事"&&book.type==4)
                    ||(popClassify.value=="百    科"&&book.type==5)
                    )
                {
                    books.Add(book);
                }
            }

            refreshBook();

            // Selection is dropped because the previous cells no longer exist.
            cancelSelBook();
        }

        /// <summary>
        /// Keeps passed books whose name contains the typed text as a case-sensitive ordinal
        /// substring; empty text keeps them all. The category popup is ignored here, so a search
        /// spans every category.
        /// </summary>
        void onSearchChange()
        {
            books.Clear();
            for (int i = 0; i < Global.userData.passBooks.Count; i++)
            {
                BookData book = DataManager.instance.getBookData((int)Global.userData.passBooks[i]);
                if (book == null)
                {
                    continue;
                }
                if (inputSearch.value.Length == 0 || book.bookName.Contains(inputSearch.value))
                {
                    books.Add(book);
                }
            }

            refreshBook();

            cancelSelBook();
        }

		#region 创建房间 join = PvpRoomPanel
        void reqCreateRoom(GameObject go)
        {
            if (selCell == null)
            {
                return;
            }

            // The request carries the user ID and the chosen book ID, both cast to uint.
            ReqFaceCreateRoom msg = new ReqFaceCreateRoom();
            msg.userID = (uint)Global.userData.userID;
            msg.bookID = (uint)selCell.bookID;
            NetManager.instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
        }

        void recCreateRoom(int id, byte[] data)
        {
            RecFaceCreateRoom msg = new RecFaceCreateRoom(data);
            // Result 1 means success: the game type is set to PVP before the room panel requests
            // room info for the returned room ID. Any other result shows a failure dialog.
            if (msg.result == 1)
            {
                Global.roomData.gameType = RoomData.GameType.PVP;
                PvpRoomPanel.instance.reqRoomInfo(msg.roomID);
            }
            else
            {
                ConfirmPanel.instance.show("创建房间失败", 1);
            }
        }
		#endregion

		#region 加入房间
        void clkJoinKeyboard(int num)
        {
            // num -1 removes the last digit; 0 to 9 appends one while fewer than six digits are
            // typed.
            if (num == -1)
            {
				if (joinPwd.Length == 0)
				{
					return;
				}

                // After trimming, the new length indexes the slot just vacated; with "123", the
                // length becomes 2 and slot 2 is cleared.
                joinPwd = joinPwd.Substring(0, joinPwd.Length - 1);
                joinPassword[joinPwd.Length].text = string.Empty;
                joinPassword[joinPwd.Length].transform.Find("Sel").gameObject.SetActive(false);
                // Removing a digit always leaves fewer than six, so confirm is turned off.
                btnJoinConfirm.isEnabled = false;
            }
            else
            {
                if (joinPwd.Length == 6)
                {
                    return;
                }

                // The current length picks the next empty slot before the digit is appended.
                joinPassword[joinPwd.Length].text = num.ToString();
                joinPassword[joinPwd.Length].transform.Find("Sel").gameObject.SetActive(true);
                joinPwd += num;

                // Confirm turns on only when the sixth digit is entered.
                if (joinPwd.Length == 6)
                {
                    btnJoinConfirm.isEnabled = true;
                }
            }
        }

        void reqJoinRoom(GameObject go)
        {
            if (joinPwd.Length != 6)
            {
                return;
            }
            ReqFaceJoinRoom msg = new ReqFaceJoinRoom();
            msg.userID = (uint)Global.userData.userID;
            // Leading zeros disappear in the numeric room ID; "004512" becomes 4512.
            msg.roomID = uint.Parse(joinPwd);
            NetManager.instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
        }

        void recJoinRoom(int id, byte[] data)
        {
            RecFaceJoinRoom msg = new RecFaceJoinRoom(data);
            if (msg.result == 1)
            {
                // The room ID is parsed again from the typed digits rather than read from the
                // reply, so those digits must stay unchanged until the reply arrives.
                PvpRoomPanel.instance.reqRoomInfo(uint.Parse(joinPwd));
            }
            else if (msg.result == -1)
            {
                ConfirmPanel.instance.show("不存在的房间，请重新输入", 1);
            }
            else if (msg.result == -2)
            {
                ConfirmPanel.instance.show("房间位置已满，无法加入", 1);
            }
            else if (msg.result == -3)
            {
                ConfirmPanel.instance.show("比赛已经开始，无法加入", 1);
            }
            else if (msg.result == -5)
            {
                // For -5, the book named in the reply is downloaded at once, and a two-button
                // dialog offers to go to it.
                BookManager.instance.downloadBook((int)msg.bookID);
                ConfirmPanel.instance.show("需要评测通过这本书才可以PK哦~是否去评测？", 2, () =>
                {
                    // For schools in chgPanelSchList, the book must be flagged hot in the library
                    // list; a book missing from that list counts as not hot, and the notice is
                    // shown instead.
                    if (Global.chgPanelSchList.Contains(Global.userData.schoolID))
                    {
                        bool bHot = false;
                        foreach (BookMsg.BookInfo item in BooksPanel.instance.library)
                        {
                            if (item.bookID == msg.bookID)
                            {
                                bHot = item.hot == 1;
                                break;
                            }
                        }
                        if (!bHot)
                        {
                            ConfirmPanel.instance.show("本书暂不开放评测，如有需求请联系工作人员", false, 5f);
                            return;
                        }

                    }

                    // Otherwise this panel is hidden and the chapter panel opens the book with
                    // both chapter arguments set to zero.
                    showPanel(false);
                    ChapterPanel.instance.open((int)msg.bookID, 0, 0);
                });
            }
            else if (msg.result == -6)
            {
                ConfirmPanel.instance.show("必须同一个学段才可以进行PK哦", 1);
            }
            else
            {
                ConfirmPanel.instance.show("加入房间失败", 1);
            }
        }
		#endregion

		#region 观战房间
        /// <summary>
        /// Same keypad logic as clkJoinKeyboard, applied to watchPwd and the watch slots.
        /// </summary>
        void clkWatchKeyboard(int num)
        {
            if (num == -1)
            {
				if (watchPwd.Length == 0)
				{
					return;
				}

                watchPwd = watchPwd.Substring(0, watchPwd.Length - 1);
                watchPassword[watchPwd.Length].text = string.Empty;
                watchPassword[watchPwd.Length].transform.Find("Sel").gameObject.SetActive(false);
                btnWatchConfirm.isEnabled = false;
            }
            else
            {
                if (watchPwd.Length == 6)
                {
                    return;
                }

                watchPassword[watchPwd.Length].text = num.ToString();
                watchPassword[watchPwd.Length].transform.Find("Sel").gameObject.SetActive(true);
                watchPwd += num;

                if (watchPwd.Length == 6)
                {
                    btnWatchConfirm.isEnabled = true;
                }
            }
        }

        /// <summary>
        /// Same six-digit check and parse as the join request, sent as a watch request.
        /// </summary>
        void reqWatchRoom(GameObject go)
        {
            if (watchPwd.Length != 6)
            {
                return;
            }
            ReqFaceWatchRoom msg = new ReqFaceWatchRoom();
            msg.userID = (uint)Global.userData.userID;
            msg.roomID = uint.Parse(watchPwd);
            NetManager.instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
        }

        void recWatchRoom(int id, byte[] data)
        {
            RecFaceWatchRoom msg = new RecFaceWatchRoom(data);
            if (msg.result == 1)
            {
                // As with joining, the room ID comes from the typed digits.
                PvpRoomPanel.instance.reqRoomInfo(uint.Parse(watchPwd));
            }
            else if (msg.result == 2)
            {
                // Result 2 returns without any dialog or room request.
                return;
            }
            else if (msg.result == -1)
            {
                ConfirmPanel.instance.show("不存在的房间，请重新输入", 1);
            }
            else if (msg.result == -2)
            {
                ConfirmPanel.instance.show("观战人数已满，无法加入", 1);
            }
            else
            {
                ConfirmPanel.instance.show("加入观战失败", 1);
            }
        }
		#endregion
	}

}
