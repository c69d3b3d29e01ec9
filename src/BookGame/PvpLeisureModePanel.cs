/*
 * Runs leisure PvP mode: the player picks a category, sees the passed books in it, selects one,
 * then starts a match or challenges a friend with it. onPopChange filters
 * Global.userData.passBooks into popBooks, and refreshBook builds a book cell for each one,
 * passing selBook to it. selBook records selBookID, rebuilds the friend rows and reveals the match
 * button. clkMatch and clkChallenge both send requests carrying selBookID. While the window is
 * shown, friend state is requested every three seconds, and each reply rebuilds the friend rows.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BookGame
{
    public class PvpLeisureModePanel : MonoBehaviour
    {
        public static PvpLeisureModePanel instance;

        private GameObject window;
        private GameObject btnBack;
        public GameObject prefabBook;

        private UIGrid gridBook;
        private UIScrollView scrollview;

        private UIPopupList popClassify;

        private GameObject btnMatch;

        public GameObject prefabFriend;

        private UIGrid gridFriend;

        /// <summary>
        /// The highlighted book cell; null until selBook runs, and cleared again when the panel
        /// hides.
        /// </summary>
        private PvpBookCell selBookCell;
        /// <summary>
        /// 0 means no book has been chosen; showPanel(false) resets it to 0.
        /// </summary>
        private int selBookID;

        private List<BookData> popBooks = new List<BookData>();
        /// <summary>
        /// Maps BookData.type to the category labels. onPopChange compares the popup's value
        /// against these strings, so they must match the popup entries exactly.
        /// </summary>
        private Dictionary<int, string> dicBookType = new Dictionary<int, string>() { { 1, "文学" }, { 2, "绘本/漫画" }, { 3, "国学" }, { 4, "故事" }, { 5, "百科" } };
        
        private void Awake()
        {
            instance = this;

            window = transform.Find("Window").gameObject;

            btnBack = window.transform.Find("BackButton").gameObject;
            scrollview = window.transform.Find("Book/ScrollView").GetComponent<UIScrollView>();
            gridBook = window.transform.Find("Book/ScrollView/Grid").GetComponent<UIGrid>();
            popClassify = window.transform.Find("Book/Classify").GetComponent<UIPopupList>();

            btnMatch = window.transform.Find("Book/MatchButton").gameObject;

            //好友
            gridFriend = window.transform.Find("Friend/ScrollView/Grid").GetComponent<UIGrid>();
        }

        // Use this for initialization
        private void Start()
        {
            EventDelegate.Add(popClassify.onChange, () =>
            {
                onPopChange();
            });

            UIEventListener.Get(btnMatch).onClick = clkMatch;
            // Stays hidden until a book is selected.
            btnMatch.SetActive(false);

            UIEventListener.Get(btnBack).onClick = (go) =>
            {
                showPanel(false);
                PvpMainPanel.instance.showPanel(true);
            };

            MessageManager.register(11110, recFriendState);
            MessageManager.register(11201, recChallengeFriend);
            MessageManager.register(11220, recMatch);
        }

        public void showPanel(bool bShow)
        {
            window.SetActive(bShow);
            if (bShow)
            {
                Global.curPanel = this.gameObject;
                BgManager.instance.show(BgManager.BgTex.Pvp);

                // Requests friend state at once and then every three seconds.
                InvokeRepeating("reqFriendState", 0.0f, 3.0f);
            }
            else
            {
                // CancelInvoke with no arguments stops every pending Invoke on this component. The
                // selection is then cleared, so the next show starts with no chosen book and a
                // hidden match button.
                CancelInvoke();
                btnMatch.SetActive(false);
                selBookCell = null;
                selBookID = 0;
            }
        }

        private void refreshBook()
        {
            List<Transform> listCell = gridBook.GetChildList();
            foreach (Transform trans in listCell)
            {
                Destroy(trans.gameObject);
            }
            // Each cell gets its BookData and the selBook method, which the cell can call back to
            // select itself.
            for (int i = 0; i < popBooks.Count; i++)
            {
                GameObject go = NGUITools.AddChild(gridBook.gameObject, prefabBook);
                PvpBookCell cell = go.GetComponent<PvpBookCell>();
                cell.setBook(popBooks[i], selBook);
            }

            // The grid lays out the new cells on its next update, and the scroll view returns to
            // its start.
            gridBook.repositionNow = true;
            scrollview.ResetPosition();
        }

        public void selBook(PvpBookCell cell)
        {
            // Unmarks the previous cell before marking the new one, so this panel keeps only the
            // latest cell selected.
            if (selBookCell != null)
            {
                selBookCell.selBook(false);
            }
            selBookCell = cell;
            selBookCell.selBook(true);
            selBookID = selBookCell.bookID;
            // Friend rows are rebuilt so every cell receives the new selBookID.
            refreshFriend();
            btnMatch.SetActive(true);
        }

        private void onPopChange()
        {
            popBooks.Clear();
            for (int i = 0; i < Global.userData.passBooks.Count; i++)
            {
                // passBooks entries are cast to int; ids with no BookData are skipped.
                BookData bookData = DataManager.instance.getBookData((int)Global.userData.passBooks[i]);
                if (bookData == null)
                {
                    continue;
                }
                string typeName;
                // For example, with the popup set to the third label, a book of type 3 is kept. A
                // book of type 7 has no label, so TryGetValue fails and it is kept only when the
                // popup shows "全部".
                if (popClassify.value == "全部" || (dicBookType.TryGetValue(bookData.type, out typeName) && typeName == popClassify.value))
                {
                    popBooks.Add(bookData);
                }
            }
            refreshBook();
        }

        //好友状态
        private void reqFriendState()
        {
            BookMsg.ReqFriendState req = new BookMsg.ReqFriendState();
            req.userID = (uint)Global.userData.userID;
            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }
        private void recFriendState(int id, byte[] data)
        {
            // The parsed reply is not used; the rows are rebuilt from Global.userData.friends.
            BookMsg.RecFriendState rec = new BookMsg.RecFriendState(data);
            refreshFriend();
        }

        private void refreshFriend()
        {
            List<Transform> listFriend = gridFriend.GetChildList();
            // Destroy is deferred to the end of the frame, so the old rows are still listed while
            // this loop runs.
            foreach (Transform trans in listFriend)
            {
                Destroy(trans.gameObject);
            }
            for (int i = 0; i < Global.userData.friends.Count; i++)
            {
                BookMsg.PlayerInfo player = Global.userData.friends[i];
                GameObject go = NGUITools.AddChild(gridFriend.gameObject, prefabFriend);
                PvpFriendChallengeCell cell = go.GetComponent<PvpFriendChallengeCell>();
                // Passes selBookID, which is 0 if no book has been selected yet.
                cell.setFriendInfo(player, selBookID);
            }
        }

        public void clkChallenge(uint friendID)
        {
            BookMsg.ReqChallengeFriend req = new BookMsg.ReqChallengeFriend();
            req.userID = (uint)Global.userData.userID;
            // Challenges use the currently selected book, cast to uint for the message.
            req.bookID = (uint)selBookID;
            req.friendID = friendID;
            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }
        private void recChallengeFriend(int id, byte[] data)
        {
        }

        //消消乐
        private void clkMatch(GameObject go)
        {
            BookMsg.ReqMatch req = new BookMsg.ReqMatch();
            req.userID = (uint)Global.userData.userID;
            // The match uses the currently selected book; the match button only appears once
            // selBook has set it.
            req.bookID = (uint)selBookID;
            req.type = 1;
            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }
        private void recMatch(int id, byte[] data)
        {
            // The reply is parsed but nothing else is done with it here.
            BookMsg.RecMatch rec = new BookMsg.RecMatch(data);
        }
    }
}
