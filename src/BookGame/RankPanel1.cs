/*
 * Drives a ranking window with two tabs, per-book ranking (tab 1) and grade ranking (tab 2), each
 * shown as a monthly or yearly list. The tab toggles, month/year buttons and page buttons only
 * change the shared tab, rankType and page fields, then send a paged request through NetManager.
 * Replies arrive later in recRankClass (message 22134, registered in Start) or recRankGrade
 * (message 22133, registered on every open). Each handler copies the list and calls refresh to
 * fill the fixed rankCell rows. open must run before the back button is used, because clkBack
 * re-shows the panel that open stored and hid.
 */
using UnityEngine;
using System.Collections.Generic;
using BookMsg;

namespace BookGame
{
    public class RankPanel1 : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake to the most recently awakened panel, so other scripts can reach it without
        /// a reference.
        /// </summary>
        public static RankPanel1 instance;
        private GameObject window;
        
        /// <summary>
        /// Fixed display rows: refresh writes entry i of the current list into rankCell[i], so a
        /// page must not hold more entries than there are rows.
        /// </summary>
        public RankCell[] rankCell;     // 排名列表       
        public GameObject btnBack;      // 返回按钮

        public UIToggle toggleBook;     // 分书排行按钮
        public UIToggle toggleGrade;    // 全国排行按钮

        public RankBookCell[] rankBookCell; // 书rankCell
        public GameObject btnLastBook;      // 前一页书按钮
        public GameObject btnNextBook;      // 后一页书按钮
      
        public GameObject btnMonthRank;     // 月排行
        public GameObject btnYearRank;      // 年排行
        public UILabel labelRank;           // 标签,显示排名信息
        // 当前页面状态:1,书排行,2,年级排行
        private int tab = 1;
        // 点选的书籍ID
        private int selBook = 0;
        // 当前排名的最后一名名次
        private int lastRank = 0;
        // 当前排行榜总人数
        private int total = 0;
        // 年级排行列表
        List<RankGradeInfo> rankInfo = new List<RankGradeInfo>();
        // 书排行列表
        List<RankClassInfo> rankClassInfo = new List<RankClassInfo>();
        
        public GameObject btnLastPage;  // 上一页按钮
        public GameObject btnNextPage;  // 下一页按钮

        /// <summary>
        /// 1-based; reset to 1 whenever the tab, the month/year type or the selected book changes,
        /// and stepped back by a reply handler when a later page comes back empty.
        /// </summary>
        public int page = 1;       // 当前页码
        private int bookpage = 1;   // 当前页码      
        /// <summary>
        /// Sent to the server as numPerPage after a cast to byte.
        /// </summary>
        public int numperpage = 4;  // 每页排行榜条目个数

        /// <summary>
        /// Book ID to book name, filled from BooksPanel's library the first time open finds it
        /// empty; clear empties it so the next open rebuilds it.
        /// </summary>
        private Dictionary<int, string> bookList = new Dictionary<int, string>();
        private GameObject backPanel;   // 返回面板

        private int rankType = 0;       // 排名类型:0,年排名,1,月排行
        /// <summary>
        /// Effect objects spawned by addRankEffect; clearEffect destroys and forgets them whenever
        /// the rows are refreshed or the panel is hidden.
        /// </summary>
        private List<GameObject> rankEffect = new List<GameObject>();

        private void Awake()
        {
            instance = this;
            // showPanel toggles only this child, not the object that carries the script.
            window = transform.Find("Window").gameObject;
        }

        // Use this for initialization
        void Start()
        {
            // Buttons are wired once here; each lambda ignores the clicked object.
            UIEventListener.Get(btnBack).onClick = (GameObject go) =>
            {
                clkBack();
            };
            UIEventListener.Get(btnLastPage).onClick = (GameObject go) =>
            {
                clkPage(false);
            };
            UIEventListener.Get(btnNextPage).onClick = (GameObject go) =>
            {
                clkPage(true);
            };
            // 书排行
            EventDelegate.Add(toggleBook.onChange, () =>
            {
                // Acts only when this toggle becomes checked, then switches the tab and requests
                // page 1 with the current month/year type.
                if (toggleBook.value)
                {
                    tab = 1;
                    page = 1;
                    reqRankBook(rankType);
                }
            });
            // 年级排行
            EventDelegate.Add(toggleGrade.onChange, () =>
            {
                if (toggleGrade.value)
                {
                    tab = 2;
                    page = 1;
                    reqRankGrade(rankType);
                }
            });
            // 月排行
            UIEventListener.Get(btnMonthRank).onClick = (GameObject go) =>
            {
                // Monthly list: back to page 1, request for the current tab through monthYearRank,
                // and swap sprites so the month button shows the 确定按钮 sprite and the year button
                // the 取消按钮 sprite.
                page = 1;
                rankType = 1;
                monthYearRank(rankType);
                btnMonthRank.GetComponent<UISprite>().spriteName = "确定按钮";
                btnYearRank.GetComponent<UISprite>().spriteName = "取消按钮";
            };
            // 年排行
            UIEventListener.Get(btnYearRank).onClick = (GameObject go) =>
            {
                page = 1;
                rankType = 0;
                monthYearRank(rankType);
                btnMonthRank.GetComponent<UISprite>().spriteName = "取消按钮";
                btnYearRank.GetComponent<UISprite>().spriteName = "确定按钮";
            };

            // Blanks every row before any data has arrived.
            foreach (RankCell row in rankCell)
            {
                row.setRankData(null);
            }
            
            // Book-ranking replies are handled for the panel's whole lifetime, while the grade
            // reply handler is registered in open instead.
            MessageManager.register(22134, recRankClass); 
        }

        public void showPanel(bool bShow)
        {
            window.SetActive(bShow);
            if (bShow)
            {
                Global.curPanel = gameObject;
                BgManager.instance.show(BgManager.BgTex.Book);
            }
            else
            {
                // Hiding destroys any rank effects spawned by addRankEffect.
                clearEffect();
            }
        }

        /// <summary>
        /// 打开排行榜
        /// </summary>
        /// <param name="panel">返回面板</param>
        /// <param name="bookid">书ID</param>
        public void open(GameObject panel,int bookid=0)
        {
            showPanel(true);
            backPanel = panel;
            // The caller's panel is hidden through SendMessage, so it needs a showPanel(bool)
            // method; clkBack later sends showPanel(true) to the same object.
            backPanel.SendMessage("showPanel",false);

            MessageManager.register(22133, recRankGrade); // 与RankPanel共用22133, 由打开的面板接收
            btnMonthRank.GetComponent<UISprite>().spriteName = "确定按钮";
            btnYearRank.GetComponent<UISprite>().spriteName = "取消按钮";
            // Every open starts on the monthly list, matching the sprites set just above.
            rankType = 1;
            // bookList is built once and reused until clear empties it; later opens go straight to
            // requesting the current tab.
            if (bookList.Count == 0)
            {
                if (BooksPanel.instance.library.Count==0)   // 如果获取不到书架,请求可阅读的排行榜
                {                    
                    reqRankBook(rankType);
                }
                else//否则,根据书架获取可阅读的排行
                {                    
                for (int i = 0; i < BooksPanel.instance.library.Count; i++)
                    {
                        BookInfo info = BooksPanel.instance.library[i];
                        bookList[(int)info.bookID] = info.bookName;
                    }

                if (bookid == 0)// 是否指定跳转排行榜
                    {
                        refreshBookCell();
                        if (tab == 1)
                            reqRankBook(rankType);
                        else
                            reqRankGrade(rankType);
                    }
                    else
                    {
                        // A requested book is remembered in selBook and the book tab is checked
                        // before the request; its page in the book strip is then located.
                        selBook = bookid;
                        toggleBook.value = true;
                        if (tab == 1)
                            reqRankBook(rankType);
                        else
                            reqRankGrade(rankType);
                        showBookCell(bookid);
                    }
                }
            }
            else if (bookid == 0)
            {
                if (tab == 1)
                    reqRankBook(rankType);
                else
                    reqRankGrade(rankType);
            }
            else
            {
                selBook = bookid;
                toggleBook.value = true;
                // When a book is given, the book ranking is requested whatever the current tab is.
                reqRankBook(rankType);
                showBookCell(bookid);
            }
        }

        /// <summary>
        /// 获取书排行榜数据
        /// </summary>
        private void reqRankBook(int type = 1)
        {
            // Sends the user, page, page size and month/year type; the reply comes back as message
            // 22134 to recRankClass.
            ReqRankClass2 req = new ReqRankClass2();
            req.userID = (uint)Global.userData.userID;
            // 分页显示
            req.page = (ushort)page;
            req.numPerPage = (byte)numperpage;
            req.type = (byte)type;

            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }

        /// <summary>
        /// 书排行榜返回数据
        /// </summary>
        /// <param name="data">排行榜信息数据2</param>
        private void recRankClass(int id, byte[] data)
        {
            RecRankClass2 msg = new RecRankClass2(data);
            rankClassInfo.Clear();
            // An empty reply for a page after the first means paging went past the end. Example:
            // with 4 per page, page 3 shows entries 9–10 and a next click asks for page 4; that
            // empty page steps page back to 3 and skips refresh, so the rows keep page 3.
            if (page > 1 && msg.listRank.Count == 0)
            {
                page--;//如果下一页为空则回退
            }
            else
            {
                rankClassInfo = new List<RankClassInfo>(msg.listRank);
                refreshBookCell();
                refresh();
            }
            
            // total and the player's own rank are updated even for an empty page; msg.no equal to
            // 0 is shown as not yet ranked.
            total = (int)msg.total;
            if (msg.no == 0)
            {
                labelRank.text = "当前共有[ff0000ff]" + total + "[-]人入榜，您当前尚未入榜";
            }
            else
            {
                labelRank.text = "当前共有[ff0000ff]" + total + "[-]人入榜，您排在第[ff0000ff]" + msg.no + "[-]位";
            }
        }
        
        /// <summary>
        /// 年级排行榜
        /// </summary>
        /// <param name="type">排行类型:月排行</param>
        private void reqRankGrade(int type=1)
        {
            // Also sends the school and grade number from Global.userData; the reply reaches
            // recRankGrade through message 22133.
            ReqNewRankGrade req = new ReqNewRankGrade();
            req.userID = (uint)Global.userData.userID;
            req.schoolID = (uint)Global.userData.schoolID;
            req.gradeNo = (uint)Global.userData.gradeNo;
            req.page = (ushort)page;
            req.numPerPage = (byte)numperpage;
            req.type = (byte)type;
            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }

        /// <summary>
        /// 年级排行榜返回数据
        /// </summary>
        /// <param name="type">排行榜信息数据3:本年级排行榜</param>
        private void recRankGrade(int id ,byte[] data)
        {
            RecNewRankGrade msg = new RecNewRankGrade(data);       
            rankInfo.Clear();
            // Same empty-page rollback as recRankClass; this handler leaves total, lastRank and
            // the rank label untouched.
            if (page > 1 && msg.listRank.Count == 0)
            {
                page--;//如果下一页为空则回退
            }
            else
            {
                rankInfo = new List<RankGradeInfo>(msg.listRank);
                refreshBookCell();
                refresh();    
            }
                        
        }

        /// <summary>
        /// 开始排行
        /// </summary>
        /// <param name="type"></param>
        private void monthYearRank(int type)
        {
            // Any other tab value sends nothing.
            if (tab == 1)
                reqRankBook(type);
            else if (tab == 2)
                reqRankGrade(type);
        }

        /// <summary>
        /// 刷新显示的Cell
        /// </summary>
        private void refresh()
        {
            // Effects and all rows are cleared first, so a short page leaves its unused rows
            // empty.
            clearEffect();
            foreach (RankCell cell in rankCell)
            {
                cell.setRankData(null);
            }
            // 书排行
            if (tab == 1)
            {
                for (int i = 0; i < rankClassInfo.Count; i++)
                {
                    rankCell[i].setRankData(rankClassInfo[i], 0);
                    if (i == rankClassInfo.Count - 1)
                    {
                        // lastRank holds the rank of the page's last entry, which clkPage compares
                        // with total; only the book tab sets it.
                        lastRank = (int)rankClassInfo[i].rank;
                    }
                }
            }
            // 年级排行
            else
            {
                for (int i = 0; i < rankInfo.Count; i++)
                    rankCell[i].setRankData(rankInfo[i], 0);
            }
        }

        /// <summary>
        /// 刷新书籍Cell
        /// </summary>
        private void refreshBookCell()
        {
        }

        /// <summary>
        /// 下一页面
        /// </summary>
        /// <param name="next"></param>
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
        /// 选择书籍Cell
        /// </summary>
        /// <param name="cell"></param>
        public void selBookCell(RankBookCell cell)
        {
            // Selecting a book resets paging to 1 and requests the book ranking with the current
            // month/year type.
            selBook = cell.bookID;
            cell.selCell(true);
            // 刷新按钮显示,重置page,重新获取数据
            refreshBookCell();
            page = 1;
            reqRankBook(rankType);
        }

        void showBookCell(int bookID)
        {
            bookpage = 1;
            List<int> books = new List<int>(bookList.Keys);
            for(int i=0;i<books.Count;i++)
            {
                if (books[i] == bookID)
                {
                    // The book strip holds six books per page, so a book's position among the keys
                    // gives its page: position 7 gives 7 / 6 + 1 = 2. An ID not found leaves
                    // bookpage at 1.
                    bookpage = i / 6 + 1; 
                }
            }
            refreshBookCell();
        }
        /// <summary>
        /// 年级Cell按钮
        /// </summary>
        /// <param name="cell"></param>
        public void selGradeCell(RankGradeCell cell)
        {
        }

        /// <summary>
        /// 翻页按钮响应
        /// </summary>
        /// <param name="next"></param>
        void clkPage(bool next)
        {          
            // Paging back stops at page 1.
            if (page == 1 && !next)
                return;
            // Paging forward stops once the last shown rank reaches total. Example: total 10 and
            // page 3 ending at rank 10 give lastRank 10, so no page 4 is requested.
            if (lastRank >= total && next)
                return;

            // page changes before the reply arrives; the reply handlers step it back if the new
            // page turns out empty.
            page +=next?1:-1;

            if (tab == 1)
                reqRankBook(rankType);
            else
                reqRankGrade(rankType);
        }

        /// <summary>
        /// 返回按钮响应
        /// </summary>
        void clkBack()
        {
            showPanel(false);            
            // The panel stored by open is shown again; backPanel stays null until open has run.
            backPanel.SendMessage("showPanel", true);
        }

        public void addRankEffect(int rank, GameObject cell)
        {
            // The cell's world position is projected to a screen point with the camera that
            // renders this panel's layer, and that point is passed to playEffect.
            Vector3 pos = NGUITools.FindCameraForLayer(gameObject.layer).WorldToScreenPoint(cell.transform.position);
            // Ranks map to consecutive effect types: rank 1 gives Rank1, rank 2 the enum value
            // after it, and so on.
            GameObject go = EffectManager.instance.playEffect(EffectManager.EffectType.Rank1 + rank - 1, pos, true);
            rankEffect.Add(go);
        }
        private void clearEffect()
        {
            foreach (GameObject effect in rankEffect)
            {
                Destroy(effect);
            }
            rankEffect.Clear();
        }
        public void clear()
        {
            clearEffect();
            // Emptying bookList makes the next open rebuild it from BooksPanel's library.
            bookList.Clear();
        }

        public void reqUserInfo(uint userId)
        {
            // Delegates to UsrInfoPanel's shared instance.
            UsrInfoPanel.instance.reqUserInfo(userId);
        }
    }
   
}
