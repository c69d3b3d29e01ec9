/*
 * Runs the friend window: tabs for the friend list, adding friends and pending applications, a
 * search box, and request/response pairs for friends, search, add-friend, applications, replies
 * and online state. Each req method builds a BookMsg request and sends it to the game server. The
 * matching rec handler, registered by message id in Start, parses the bytes, stores the result in
 * Global.userData.friends, listSearch or listApply, and usually calls refresh. The tab field, set
 * by the toggles, controls whether the search box shows and which replies cause a redraw. While
 * the window is shown, friend state is requested every five seconds.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BookGame
{
    public class PvpFriendPanel : MonoBehaviour
    {
        /// <summary>
        /// Static handle set in Awake; if a second instance wakes, it overwrites this.
        /// </summary>
        public static PvpFriendPanel instance;

        private GameObject window;

        private GameObject btnBack;
        public GameObject prefabFriend;

        private UIGrid gridFriend;
        private UIScrollView scrollview;

        private UIToggle toggleFriendList;
        private UIToggle toggleFriendAdd;
        private UIToggle toggleFriendApply;
        
        private GameObject goSearch;
        private UIInput inputSearch;
        private GameObject btnSearch;

        /// <summary>
        /// 1 is the friend list, 2 is add/search, 3 is applications; the value stays 0 until a
        /// toggle turns on.
        /// </summary>
        private int tab;

        /// <summary>
        /// Each of these lists is replaced as a whole by its rec handler, never merged.
        /// </summary>
        private List<BookMsg.PlayerInfo> listSearch = new List<BookMsg.PlayerInfo>();
        private List<BookMsg.PlayerInfo> listApply = new List<BookMsg.PlayerInfo>();

        private void Awake()
        {
            instance = this;

            window = transform.Find("Window").gameObject;

            btnBack = window.transform.Find("BackButton").gameObject;
            gridFriend = window.transform.Find("ScrollView/Grid").GetComponent<UIGrid>();
            scrollview = window.transform.Find("ScrollView").GetComponent<UIScrollView>();

            toggleFriendList = window.transform.Find("Toggles/List").GetComponent<UIToggle>();
            toggleFriendAdd = window.transform.Find("Toggles/Add").GetComponent<UIToggle>();
            toggleFriendApply = window.transform.Find("Toggles/Apply").GetComponent<UIToggle>();

            goSearch = window.transform.Find("Search").gameObject;
            inputSearch = window.transform.Find("Search/Input").GetComponent<UIInput>();
            btnSearch = window.transform.Find("Search/SearchButton").gameObject;
        }

        // Use this for initialization
        private void Start()
        {
            // Hiding this window also cancels the friend-state polling before PvpMainPanel is
            // shown.
            UIEventListener.Get(btnBack).onClick = (go) =>
            {
                showPanel(false);
                PvpMainPanel.instance.showPanel(true);
            };

            UIEventListener.Get(btnSearch).onClick = go =>
            {
                // Empty input shows a notice and sends nothing; text made only of spaces is not
                // empty and is sent as a search.
                if (inputSearch.value.Length == 0)
                {
                    ConfirmPanel.instance.show("请输入搜索内容", 1, null, null);
                }
                else
                {
                    reqSearchPlayer();
                }
            };

            // UIToggle onChange fires both when a toggle turns on and when it turns off. The value
            // check lets only the toggle turning on set tab and refresh, so a tab switch refreshes
            // once.
            EventDelegate.Add(toggleFriendList.onChange, () =>
            {
                if (toggleFriendList.value)
                {
                    tab = 1;
                    refresh();
                }
            });
            EventDelegate.Add(toggleFriendAdd.onChange, () =>
            {
                if (toggleFriendAdd.value)
                {
                    tab = 2;
                    refresh();
                }
            });
            EventDelegate.Add(toggleFriendApply.onChange, () =>
            {
                if (toggleFriendApply.value)
                {
                    tab = 3;
                    refresh();
                }
            });

            //我的好友
            MessageManager.register(11101, recFriendList);
            MessageManager.register(11102, recSearchPlayer);
            MessageManager.register(11103, recAddFriend);
            MessageManager.register(11104, recFriendApply);
            MessageManager.register(11105, recReplyFriendApply);

            // Id 11106 goes to the same handler as 11104, so either message replaces listApply and
            // redraws.
            MessageManager.register(11106, recFriendApply);
            MessageManager.register(11110, recFriendState);
        }

        public void showPanel(bool bShow)
        {
            window.SetActive(bShow);
            if (bShow)
            {
                Global.curPanel = this.gameObject;
                BgManager.instance.show(BgManager.BgTex.Pvp);

                // The list is fetched only when the cached one is empty. A user with no friends
                // therefore requests it on every show, while a non-empty list is reused until a
                // handler changes it.
                if (Global.userData.friends.Count == 0)
                {
                    reqFriendList();
                }
                reqFriendApply();

                reqFriendState();
                // Turning the list toggle on runs its onChange handler, which sets tab to 1 and
                // refreshes.
                toggleFriendList.value = true;
                // The first repeat comes five seconds after the immediate request above, then
                // every five seconds. The method is named by string, so renaming reqFriendState
                // silently breaks both this and the CancelInvoke below.
                InvokeRepeating("reqFriendState", 5.0f, 5.0f);
            }
            else
            {
                // Cancels only the reqFriendState repeat; other Invoke calls on this component
                // keep running.
                CancelInvoke("reqFriendState");
            }
        }

        public void reqFriendList()
        {
            BookMsg.ReqFriendList req = new BookMsg.ReqFriendList();
            req.userID = (uint)Global.userData.userID;
            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }
        private void recFriendList(int id, byte[] data)
        {
            BookMsg.RecFriendList rec = new BookMsg.RecFriendList(data);
            // Copies rec.listFriend into a new list, which replaces the cached friends as a whole.
            Global.userData.friends = new List<BookMsg.PlayerInfo>(rec.listFriend);
            refresh();
            
        }
        private void refresh()
        {
            // The search box is shown only on the add tab.
            goSearch.SetActive(tab == 2);
            
            List<Transform> listCell = gridFriend.GetChildList();
            // Destroy takes effect at the end of the frame, so every cell is still present while
            // this loop walks the list.
            foreach (Transform trans in listCell)
            {
                Destroy(trans.gameObject);
            }

            // The grid lays out its children on its next update; ResetPosition returns the scroll
            // view to its start.
            gridFriend.repositionNow = true;
            scrollview.ResetPosition();
        }

        private void reqFriendState()
        {
            BookMsg.ReqFriendState req = new BookMsg.ReqFriendState();
            req.userID = (uint)Global.userData.userID;
            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }
        private void recFriendState(int id, byte[] data)
        {
            // The parsed state is not used here; the reply only triggers a redraw.
            BookMsg.RecFriendState rec = new BookMsg.RecFriendState(data);

            // Only the friend-list tab redraws on a state update; the other tabs ignore it.
            if (tab == 1)
            {
                refresh();
            }
        }

        //搜索玩家
        private void reqSearchPlayer()
        {
            BookMsg.ReqSearchPlayer req = new BookMsg.ReqSearchPlayer();
            // Sends the raw input text as the search content.
            req.content = inputSearch.value;
            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }
        private void recSearchPlayer(int id, byte[] data)
        {
            BookMsg.RecSearchPlayer rec = new BookMsg.RecSearchPlayer(data);
            listSearch = new List<BookMsg.PlayerInfo>(rec.listPlayer);
            refresh();
        }
        public void reqAddFriend(uint playerID)
        {
            BookMsg.ReqAddFriend req = new BookMsg.ReqAddFriend();
            req.userID = (uint)Global.userData.userID;
            req.playerID = playerID;
            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }
        private void recAddFriend(int id, byte[] data)
        {
            BookMsg.RecAddFriend rec = new BookMsg.RecAddFriend(data);
            // A result of 1 shows an invitation-sent notice; any other result shows nothing.
            if (rec.result == 1)
            {
                ConfirmPanel.instance.show("已发送邀请", 1, null, null);
            }
        }

        //好友申请
        public void reqFriendApply()
        {
            BookMsg.ReqFriendApply req = new BookMsg.ReqFriendApply();
            req.userID = (uint)Global.userData.userID;
            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }
        private void recFriendApply(int id, byte[] data)
        {
            BookMsg.RecFriendApply rec = new BookMsg.RecFriendApply(data);
            // Refreshes on any tab, not only the applications tab.
            listApply = new List<BookMsg.PlayerInfo>(rec.listPlayer);
            refresh();
        }
        public void reqReplyFriendApply(uint playerID, byte reply)
        {
            BookMsg.ReqReplyFriendApply req = new BookMsg.ReqReplyFriendApply();
            req.userID = (uint)Global.userData.userID;
            req.playerID = playerID;
            // The reply byte is sent as given; recReplyFriendApply treats a returned reply of 1 as
            // accepted.
            req.reply = reply;
            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }
        private void recReplyFriendApply(int id, byte[] data)
        {
            BookMsg.RecReplyFriendApply rec = new BookMsg.RecReplyFriendApply(data);
            // On an accepted reply, the returned friend is appended to the cached list locally
            // instead of being fetched again.
            if (rec.reply == 1)
            {
                Global.userData.friends.Add(rec.friend);
                // Tab 1 redraws the list, tab 3 requests the applications again so the list is
                // rebuilt from the server, and tab 2 does nothing more.
                if (tab == 1)
                {
                    refresh();
                }
                else if (tab == 3)
                {
                    reqFriendApply();
                }
            }
        }
    }
}
