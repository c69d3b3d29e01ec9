/*
 * Drives the ranking screen, which has a book tab and a grade tab, a month or year switch and page
 * buttons. Each of these controls sends a paged request to the game server, and the matching reply
 * handler stores the list and redraws the row cells. tab, rankType and page are shared state read
 * by every request, so each handler sets them before calling reqRankBook or reqRankGrade. open
 * must run before clkBack, because it records the panel to return to and hides it. clear drops the
 * cached book list so the next open rebuilds it from the library.
 */
using System.Collections.Generic;
using UnityEngine;
using BookMsg;

namespace BookGame
{ 
    public class RankPanel : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; row cells reach the panel through it, for example to call reqUserInfo.
        /// </summary>
        public static RankPanel instance = null;

        GameObject window;

        public RankCell[] rankCell;
        public GameObject btnBack;

        public UIToggle toggleBook;
        public UIToggle toggleGrade;

        public RankBookCell[] rankBookCell;
        public GameObject btnLastBook;
        public GameObject btnNextBook;

        public GameObject btnMonthRank;
        public GameObject btnYearRank;
        /// <summary>
        /// 1 for the book ranking, 2 for the grade ranking; it picks both the request that is sent
        /// and the list that refresh draws.
        /// </summary>
        int tab = 1;
        int selBook;

        List<RankGradeInfo> rankInfo = new List<RankGradeInfo>();
        List<RankClassInfo> rankClassInfo = new List<RankClassInfo>();
        public GameObject btnLastPage;
        public GameObject btnNextPage;
        /// <summary>
        /// One-based page of the current ranking; the reply handlers step it back when a requested
        /// page comes back empty.
        /// </summary>
        public int page = 1;

        int bookpage = 1;
        /// <summary>
        /// Rows asked for per request; refresh expects no reply to hold more rows than there are
        /// cells in rankCell.
        /// </summary>
        int numperpage = 8;
        /// <summary>
        /// Book ID to name, filled from the library on the first open after a clear.
        /// </summary>
        Dictionary<int, string> bookList = new Dictionary<int, string>();

        GameObject backPanel;
        // 1月榜 0年榜
        int rankType = 1;

        /// <summary>
        /// Effects spawned by addRankEffect, kept so that clearEffect can destroy them when the
        /// list is redrawn or the panel hides.
        /// </summary>
        List<GameObject> rankEffect = new List<GameObject>();

        private void Awake()
        {
            instance = this;
            window = transform.Find("Window").gameObject;
        }

        /// <summary>
        /// Wires up the buttons and toggles, blanks every row, and registers the two reply handlers
        /// with the message manager.
        /// </summary>
        void Start()
        {
            UIEventListener.Get(btnBack).onClick = delegate (GameObject go)
            {
                clkBack();
            };

            UIEventListener.Get(btnLastPage).onClick = delegate (GameObject go)
            {
                clkPage(false);
            };

            UIEventListener.Get(btnNextPage).onClick = delegate (GameObject go)
            {
                clkPage(true);
            };

            // onChange fires when a toggle turns off as well as on, so only the toggle that turns
            // on resets to page 1 and requests its ranking.
            EventDelegate.Add(toggleBook.onChange, delegate ()
            {
                if (toggleBook.value)
                {
                    tab = 1;
                    page = 1;
                    reqRankBook(rankType);
                }
            });

            EventDelegate.Add(toggleGrade.onChange, delegate ()
            {
                if (toggleGrade.value)
                {
                    tab = 2;
                    page = 1;
                    reqRankGrade(rankType);
                }
            });


            // The month and year buttons reset to page 1 and re-request the current tab, then swap
            // the two sprites to mark the chosen button.
            UIEventListener.Get(btnMonthRank).onClick = delegate (GameObject go)
            {
                page = 1;
                rankType = 1;
                monthYearRank(rankType);
                btnMonthRank.GetComponent<UISprite>().spriteName = "确定按钮";
                btnYearRank.GetComponent<UISprite>().spriteName = "取消按钮";
            };

            UIEventListener.Get(btnYearRank).onClick = delegate (GameObject go)
            {
                page = 1;
                rankType = 0;
                monthYearRank(rankType);
                btnMonthRank.GetComponent<UISprite>().spriteName = "取消按钮";
                btnYearRank.GetComponent<UISprite>().spriteName = "确定按钮";

            };

            foreach (RankCell cell in rankCell)
            {
                cell.setRankData(null);
            }

            MessageManager.register(22132, recRankClass);
            MessageManager.register(22133, recRankGrade);
        }

        public void showPanel(bool bShow)
        {
            window.SetActive(bShow);
            if (bShow)
            {
                Global.curPanel = this.gameObject;
                BgManager.instance.show(BgManager.BgTex.Book);
            }
            else
            {
                clearEffect();
            }
        }

        /// <summary>
        /// Shows this panel, hides the caller through SendMessage, and always starts on the month
        /// ranking. A nonzero bookid switches to the book tab and moves the book pager to that
        /// book.
        /// </summary>
        public void open(GameObject panel,int bookid=0)
        {
            showPanel(true);
            backPanel = panel;
            backPanel.SendMessage("showPanel", false);

            btnMonthRank.GetComponent<UISprite>().spriteName = "确定按钮";
            btnYearRank.GetComponent<UISprite>().spriteName = "取消按钮";
            rankType = 1;

            // The book list is built only once. While the library is empty, nothing is requested
            // and the rows stay as they were.
            if (bookList.Count == 0)
            {
                if (BooksPanel.instance.library.Count == 0)
                {
                }
                else
                {
                    for (int i = 0; i < BooksPanel.instance.library.Count; i++)
                    {
                        BookInfo info = BooksPanel.instance.library[i];
                        bookList[(int)info.bookID] = info.bookName;
                    }

                    if (bookid == 0)
                    {

                        refreshBookCell();
                        if (tab == 1)
                        {
                            reqRankBook(rankType);
                        }
                        else
                        {
                            reqRankGrade(rankType);
                        }
                    }
                    else
                    {
                        selBook = bookid;
                        // Setting the toggle runs its onChange handler when the value changes,
                        // which sets tab and page to 1 and sends a request before the tab check
                        // below.
                        toggleBook.value = true;
                        if (tab == 1)
                        {
                            reqRankBook(rankType);
                        }
                        else
                        {
                            reqRankGrade(rankType);
                        }
                        showBookCell(bookid);
                    }
                }
            }
            else
            {
                if (bookid == 0)
                {
                    if (tab == 1)
                    {
                        reqRankBook(rankType);
                    }
                    else
                    {
                        reqRankGrade(rankType);
                    }
                }
                else
                {
                    selBook = bookid;
                    toggleBook.value = true;
                    reqRankBook(rankType);

                    showBookCell(bookid);
                }

            }

        }

        /// <summary>
        /// Sends the book ranking request for the current page, and the reply arrives in
        /// recRankClass. type is 1 for the month ranking and 0 for the year ranking.
        /// </summary>
        void reqRankBook(int type = 1)
        {
            ReqRankClass req = new ReqRankClass();
            req.userID =(uint) Global.userData.userID;
            req.page = (ushort)page;
            req.numPerPage = (byte)numperpage;
            req.type = (byte)type;

            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }

        void recRankClass(int id, byte[] data)
        {
            RecRankClass msg = new RecRankClass(data);
            rankClassInfo.Clear();
            // An empty page past the first means the user paged beyond the end. page steps back so
            // it again names the last page that had rows, and the cells are left as drawn.
            if (page>1 && msg.listRank.Count==0)
            {
                page--;
                return;
            }
            rankClassInfo = new List<RankClassInfo>(msg.listRank);

            refreshBookCell();
            refresh();
        }

        /// <summary>
        /// Works like reqRankBook but is scoped to the local player's school and grade; the reply
        /// arrives in recRankGrade.
        /// </summary>
        void reqRankGrade(int type=1)
        {
            ReqNewRankGrade req = new ReqNewRankGrade();
            req.userID = (uint)Global.userData.userID;
            req.schoolID =(uint) Global.userData.schoolID;
            req.gradeNo =(uint) Global.userData.gradeNo;
            req.page = (ushort)page;
            req.numPerPage = (byte)numperpage;
            req.type =(byte) type;

            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }

        void recRankGrade(int id, byte[] data)
        {
            RecNewRankGrade msg = new RecNewRankGrade(data);

            rankInfo.Clear();

            // Handles an empty page past the end the same way recRankClass does.
            if (page > 1 && msg.listRank.Count == 0)
            {
                page--;
                return;
            }

            rankInfo = new List<RankGradeInfo>(msg.listRank);

            refreshBookCell();
            refresh();
        }

        void monthYearRank(int type)
        {
            if (tab == 1)
            {
                reqRankBook(type);
            }
            else if (tab == 2)
            {
                reqRankGrade(type);
            }
        }

        /// <summary>
        /// Every cell is blanked first, so rows beyond the reply's count stay empty; for example, a
        /// 5-row reply fills cells 0 to 4 and leaves the rest blank.
        /// </summary>
        void refresh()
        {
            clearEffect();
            foreach (RankCell cell in rankCell)
            {
                cell.setRankData(null);
            }

            if (tab == 1)
            {
                for(int i = 0; i < rankClassInfo.Count; i++)
                {
                    rankCell[i].setRankData(rankClassInfo[i],0);
                }
            }
            else
            {
                for(int i = 0; i < rankInfo.Count; i++)
                {
                    rankCell[i].setRankData(rankInfo[i],0);
                }
            }
        }

        void refreshBookCell()
        {
        }

        void clkBookPage(bool next)
        {
            if (next)
            {
                bookpage++;
            }
            else
            {
                bookpage--;
            }

            refreshBookCell();
        }

        /// <summary>
        /// Picking a book marks the cell, redraws the book cells and restarts the book ranking at
        /// page 1.
        /// </summary>
        public void selBookCell(RankBookCell cell)
        {
            selBook = cell.bookID;
            cell.selCell(true);
            refreshBookCell();

            page = 1;
            reqRankBook(rankType);
        }

        /// <summary>
        /// The book pager holds six books per page, in the dictionary's key order. A book at
        /// position 7 lands on page 7 / 6 + 1 = 2, and an ID that is not found leaves page 1.
        /// </summary>
        void showBookCell(int bookID)
        {
            bookpage = 1;
            List<int> books = new List<int>(bookList.Keys);
            for (int i = 0; i < books.Count; i++)
            {
                if (books[i] == bookID)
                {
                    bookpage = i / 6 + 1;
                }
            }
            refreshBookCell();
        }

        public void selGradeCell(RankGradeCell cell)
        {

        }

        /// <summary>
        /// Previous does nothing on page 1. Next is not blocked here; instead, an empty reply steps
        /// the page back.
        /// </summary>
        void clkPage(bool next)
        {
            if (page == 1 && !next) return;

            page += next ? 1 : -1;

            if (tab == 1)
            {
                reqRankBook(rankType);
            }
            else
            {
                reqRankGrade(rankType);
            }
        }

        /// <summary>
        /// Needs open to have set backPanel, whose showPanel method is called to bring it back.
        /// </summary>
        void clkBack()
        {
            showPanel(false);
            backPanel.SendMessage("showPanel", true);
        }

        /// <summary>
        /// Places an effect over a cell by turning the cell's world position into a screen point
        /// with the camera that renders this panel's layer. The effect type is offset from
        /// RankFirst by rank minus one, so rank 3 plays RankFirst + 2.
        /// </summary>
        public void addRankEffect(int rank, GameObject cell)
        {
            Vector3 pos = NGUITools.FindCameraForLayer(gameObject.layer).WorldToScreenPoint(cell.transform.position);
            GameObject effect = EffectManager.instance.playEffect(EffectManager.EffectType.RankFirst + rank - 1, pos, true);
            rankEffect.Add(effect);
        }

        void clearEffect()
        {
            foreach(GameObject effect in rankEffect)
            {
                Object.Destroy(effect);
            }
            rankEffect.Clear();
        }

        /// <summary>
        /// Drops the effects and the cached book list, so the next open rebuilds the list from the
        /// library.
        /// </summary>
        public void clear()
        {
            clearEffect();
            bookList.Clear();
        }

        /// <summary>
        /// Passes a row click on to the user info panel.
        /// </summary>
        public void reqUserInfo(uint userId)
        {
            UsrInfoPanel.instance.reqUserInfo(userId);
        }
    }
}
