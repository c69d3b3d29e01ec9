/*
 * Shows a paged ranking list in one of three groups (grade, store, nation) as a monthly or yearly
 * list. Beside the list it shows the top player's name, title, class and dressed child model.
 * Group toggles and month/year buttons set the shared group, rankType and page fields and call
 * reqRankSC. The reply (message 22135) lands in recRankSC, which fills the header through
 * setRankPanel and binds the first entries to a small pool of reusable rows. Update then recycles
 * those rows while the scroll view moves, rebinding each row that leaves the view to the next or
 * previous entry.
 */
using UnityEngine;
using System.Collections.Generic;
using BookMsg;

namespace BookGame
{
    /// <summary>
    /// Holds the top player's outfit, sex and pet IDs so SetStrogestChild can show that child again
    /// later without a new reply.
    /// </summary>
    public class Strogest
    {
        public int cloth;
        public int sex;
        public int pet;
        public void setStrogest(int clothId, int sexId, int petId)
        {
            this.cloth = clothId;
            this.sex = sexId;
            this.pet = petId;
        }
    }
    public class RankPanelSC : MonoBehaviour
    {
        public static RankPanelSC instance;
        /// <summary>
        /// 窗口
        /// </summary>
        public GameObject window;
         
        /// <summary>
        /// 排名滚动视图
        /// </summary>
        UIScrollView rankSv;
        /// <summary>
        /// 排名网格
        /// </summary>
        UIGrid rankGrid;
        /// <summary>
        /// 排名条预制件
        /// </summary>
        public GameObject rankCellPref;    
        /// <summary>
        /// 返回按钮
        /// </summary>
        GameObject btnBack;   
        /// <summary>
        /// 年级排行按钮
        /// </summary>
        UIToggle toggleGrade;
        /// <summary>
        /// 商店排行按钮
        /// </summary>
        UIToggle toggleStore; 
        /// <summary>
        /// 全国排名按钮
        /// </summary>
        UIToggle toggleNation;
        /// <summary>
        /// 月排行按钮
        /// </summary>
        GameObject btnMonthRank;  
        /// <summary>
        /// 年排行按钮
        /// </summary>
        GameObject btnYearRank;   
        /// <summary>
        /// 排行标签
        /// </summary>
        UILabel rankLabel;     
        /// <summary>
        /// 最强头衔
        /// </summary>
        UILabel strongestTitle;
        /// <summary>
        /// 最强姓名
        /// </summary>
        UILabel strongestName; 
        /// <summary>
        /// 最强班级
        /// </summary>
        UILabel strongestGrade; 
        /// <summary>
        /// 儿童脚本的挂载点
        /// </summary>
        Transform childPoint;

        /// <summary>
        /// Refilled by setRankPanel on every non-empty reply.
        /// </summary>
        Strogest strogestCloth = new Strogest(); 

        /// <summary>
        /// 返回面板
        /// </summary>
        private GameObject backPanel;
        /// <summary>
        /// 排行分组:0,年级排行,1,商店排行,2,全国排行
        /// </summary>
        private int group = 0;
        /// <summary>
        /// 排名方式
        /// </summary>
        private int rankType = 1;//0,年排名,1,月排行
        /// <summary>
        /// 当前第几页
        /// </summary>
        private int page = 1;
        /// <summary>
        /// 每页显示的条数
        /// </summary>
        private int numperpage = 2;
        /// <summary>
        /// 排名信息列表
        /// </summary>
        List<RankInfoSC> rankInfoList=new List<RankInfoSC>();
        /// <summary>
        /// 排名条列表
        /// </summary>
        List<RankCellSC> itemList=new List<RankCellSC>();
        /// <summary>
        /// Compared each frame with the scroll view's local y to measure how far the list has
        /// moved.
        /// </summary>
        float svLastPos;//最后一次滚动时的位置
        /// <summary>
        /// Rows whose offset from the view centre goes past maxHeight or below minHeight are
        /// outside the view by at least half a row and get recycled.
        /// </summary>
        float maxHeight;//cell的最大显示高度
        float minHeight;//cell的最小显示高度     
        /// <summary>
        /// Size of the row pool: enough rows to cover the view plus two spare.
        /// </summary>
        int count;// 可见的目标

        void Awake()
        {
            instance = this;
            // Every other part of the panel is found by path under this child, so the prefab must
            // keep these names.
            window = transform.Find("Window").gameObject;
            rankSv = window.transform.Find("RankList").GetComponent<UIScrollView>();
            rankGrid = window.transform.Find("RankList/Grid").GetComponent<UIGrid>();

            toggleGrade = window.transform.Find("Toggles/Grade").GetComponent<UIToggle>();
            toggleStore = window.transform.Find("Toggles/Store").GetComponent<UIToggle>();
            toggleNation = window.transform.Find("Toggles/Nation").GetComponent<UIToggle>();
            
            btnBack = window.transform.Find("BackButton").gameObject;

            rankLabel = window.transform.Find("RankLabel").GetComponent<UILabel>();           

            btnMonthRank = window.transform.Find("MonthButton").gameObject;
            btnYearRank = window.transform.Find("YearButton").gameObject;

            childPoint = window.transform.Find("Strongest/ChildPoint");
            strongestTitle = window.transform.Find("Strongest/Detal/Title").GetComponent<UILabel>();
            strongestName = window.transform.Find("Strongest/Detal/Name").GetComponent<UILabel>();
            strongestGrade = window.transform.Find("Strongest/Detal/Grade").GetComponent<UILabel>();

            //得到ScrollVIew可视区域的大小，计算出滚动条最大和最小可视范围
            Vector2 svSize = rankSv.GetComponent<UIPanel>().GetViewSize();
            // Example: a 400-high view with 100-high cells gives 400 / 100 + 2 = 6 rows, maxHeight
            // 200 + 50 = 250 and minHeight -250.
            count = (int)(svSize.y / rankGrid.cellHeight + 2f);
            svLastPos = rankGrid.transform.localPosition.y;
            maxHeight = svSize.y / 2f + rankGrid.cellHeight / 2f;
            minHeight = -maxHeight;
        }

        void Start()
        {
            UIEventListener.Get(btnBack).onClick = (GameObject go) =>
            {
                clkBack();
            };

            // 年级排行
            EventDelegate.Add(toggleGrade.onChange, () =>
            {
                // Each group toggle acts only when it becomes checked, then sets the group and
                // requests page 1.
                if (toggleGrade.value)
                {
                    group = 0;
                    page = 1;
                    reqRankSC(group,rankType);
                }
            });
            // 商店排行
            EventDelegate.Add(toggleStore.onChange, () =>
            {
                if (toggleStore.value)
                {
                    group = 1;
                    page = 1;
                    reqRankSC(group,rankType);
                }
            });
            // 全国排行
            EventDelegate.Add(toggleNation.onChange, () =>
            {
                if (toggleNation.value)
                {
                    group = 2;
                    page = 1;
                    reqRankSC(group, rankType);
                }
            });

            // 月排行
            UIEventListener.Get(btnMonthRank).onClick = (GameObject go) =>
            {
                // Switches the current group to the monthly list and swaps sprites so the month
                // button shows 底板选定 and the year button 底板未选定.
                page = 1;
                rankType = 1;
                reqRankSC(group, rankType);
                btnMonthRank.GetComponent<UISprite>().spriteName = "底板选定";
                btnYearRank.GetComponent<UISprite>().spriteName = "底板未选定";
            };
            // 年排行
            UIEventListener.Get(btnYearRank).onClick = (GameObject go) =>
            {
                page = 1;
                rankType = 0;
                reqRankSC(group, rankType);
                btnMonthRank.GetComponent<UISprite>().spriteName = "底板未选定";
                btnYearRank.GetComponent<UISprite>().spriteName = "底板选定";
            };
            
            // Replies for all three groups come through this one handler.
            MessageManager.register(22135, recRankSC); 
        }

        /// <summary>
        /// 显示排行榜窗口
        /// </summary>
        /// <param name="bShow">是否显示</param>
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
                // Set with notify true unchecks all three group toggles. The next open's check of
                // toggleGrade is therefore a real change that runs its handler and sends a
                // request.
                toggleGrade.Set(false, true);
                toggleStore.Set(false, true);
                toggleNation.Set(false, true);
                // The top player's child model is hidden along with the window.
                ChildMgr.instance.hide();
            }
        }

        /// <summary>
        /// 打开排行榜
        /// </summary>
        /// <param name="panel">返回面板</param>
        /// <param name="bookid">书ID</param>
        public void open(GameObject panel, int bookid = 0)
        {
            showPanel(true);
            backPanel = panel;
            // The caller must handle showPanel(bool); clkBack re-shows it.
            backPanel.SendMessage("showPanel", false);

            btnMonthRank.GetComponent<UISprite>().spriteName = "底板选定";// 选中月排行按钮
            btnYearRank.GetComponent<UISprite>().spriteName = "底板未选定";
            // Every open starts on the monthly list, matching the sprites set just above.
            rankType = 1;

            // No request is sent directly here: checking the grade toggle runs its onChange
            // handler, which sets group 0 and page 1 and calls reqRankSC.
            toggleGrade.value = true;
        }

        /// <summary>
        /// 请求排行列表
        /// </summary>
        /// <param name="group"></param>
        /// <param name="type"></param>
        private void reqRankSC(int group, int type = 1)
        {
            // Besides paging and the month/year type, the request carries the school, the grade
            // and the chosen group in its grope field; the reply arrives as message 22135.
            ReqRankSC req = new ReqRankSC();
            req.userID = (uint)Global.userData.userID;
            req.schoolID = (uint)Global.userData.schoolID;
            req.gradeNo = (uint)Global.userData.gradeNo;
            req.page = (ushort)page;
            req.numPerPage = (byte)numperpage;
            req.type = (byte)type;
            req.grope = (byte)group;
            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }

        /// <summary>
        /// 处理学豆排行榜返回数据
        /// </summary>
        /// <param name="type">排行榜信息数据6:商店排行榜和全国排行榜</param>
        private void recRankSC(int id, byte[] data)
        {
            RecRankSC msg = new RecRankSC(data);
            // Both lists are replaced before the new data is assigned; itemList is rebuilt below
            // from the rows that show data.
            rankInfoList = new List<RankInfoSC>();
            itemList = new List<RankCellSC>();
            rankInfoList = msg.listRank;// 获取排行榜信息列表

            //判空处理，当数据为空的时候不执行以下操作
            if (rankInfoList.Count == 0)
            {
                clearPanel();
                return;
            }

            //根据排行榜信息设置排行榜的排名以及最强的信息
            setRankPanel(msg);

            // The pool of count rows comes from Global.dynAddChild under the grid, built from
            // rankCellPref.
            List<Transform> childs = Global.dynAddChild(rankGrid, count, rankCellPref);
            for (int i = 0; i < count; ++i)
            {
                RankCellSC item = childs[i].GetComponent<RankCellSC>();
                //由于在inspotor中创建的item会在刷新的过程中被刷掉，所以使用代码生成。
                if (i >= rankInfoList.Count)
                {
                    // Rows past the number of entries are hidden and left out of itemList, so
                    // Update moves only rows that show data.
                    item.gameObject.SetActive(false);
                    continue;
                }
                item.gameObject.SetActive(true);
                itemList.Add(item);
                RankInfoSC info = rankInfoList[i];//获得一个排行榜信息
                // Row i shows entry i. rankInfoList may hold more entries than there are rows;
                // Update binds the rest as the list scrolls.
                item.setRankData(info, group);//根据排行榜信息设置cell
            }

            // The grid is laid out at once and the scroll view is reset to its start, so rows
            // begin in order from the top.
            rankGrid.repositionNow = true;
            rankGrid.Reposition();
            rankSv.ResetPosition();
        }

        /// <summary>
        /// 在滚动过程中，根据滚动区域和cell的位置来刷新cell。
        /// </summary>
        void Update()
        {
            // Nothing runs while the window is hidden or the list is empty.
            if (!window.activeInHierarchy)
                return;
            if (rankInfoList.Count == 0)//列表为空时,跳出逻辑处理
                return;
            //每次滚动的距离
            float moveDelta = rankSv.transform.localPosition.y - svLastPos;
            // Moves under 0.05 are ignored without updating svLastPos, so small drifts add up
            // until they pass the threshold.
            if (Mathf.Abs(moveDelta) > 0.05)
            {
                // A positive delta means the content moved up, so rows leave at the top and need
                // later entries below.
                bool needDown = moveDelta > 0;
                if (needDown)
                {
                    // The code treats a row's index as the 1-based position of its entry in
                    // rankInfoList. Once the top row passes maxHeight, it is rebound to
                    // rankInfoList[last.index], the entry after the bottom row, and placed one
                    // cellHeight below it. Example: rows show 1–6 of 20, and the top row gets
                    // entry 7 and moves under row 6. The loop stops at the list's end or when the
                    // new top row is back in range.
                    while (itemList[0].transform.localPosition.y + rankSv.transform.localPosition.y > maxHeight
                        && itemList[itemList.Count - 1].index < rankInfoList.Count)
                    {
                        RankCellSC item = itemList[0];
                        item.setRankData(rankInfoList[itemList[itemList.Count - 1].index], group);
                        itemList.Add(item);
                        itemList.RemoveAt(0);
                        item.transform.localPosition = itemList[itemList.Count - 2].transform.localPosition -
                            new Vector3(0, rankGrid.cellHeight, 0);
                    }
                }
                else
                {
                    // Mirror case: once the bottom row drops below minHeight, it takes
                    // rankInfoList[first.index - 2], the entry before the top row, and moves one
                    // cellHeight above it. The first.index > 1 check stops at the list's first
                    // entry.
                    while (itemList[itemList.Count - 1].transform.localPosition.y + rankSv.transform.localPosition.y < minHeight
                        && itemList[0].index > 1)
                    {
                        RankCellSC item = itemList[itemList.Count - 1];
                        item.setRankData(rankInfoList[itemList[0].index - 2], group);
                        itemList.Insert(0, item);
                        itemList.RemoveAt(itemList.Count - 1);
                        item.transform.localPosition = itemList[1].transform.localPosition +
                                new Vector3(0, rankGrid.cellHeight, 0);
                    }
                }
                // Only updated after a counted move, so the next frame measures from here.
                svLastPos = rankSv.transform.localPosition.y;
            }
        }


        /// <summary>
        /// 根据服务器返回信息设置
        /// </summary>
        /// <param name="msg">msg来自recRankSC</param>
        private void setRankPanel(RecRankSC msg)
        {
            // A positive no is the player's own rank; 0 or less is shown as not ranked.
            if (msg.no > 0)
            {
                rankLabel.text = "第" + msg.no.ToString() + "名";
            }
            else
            {
                rankLabel.text = "尚未入榜";
            }

            // The top player's title name is looked up by ID, and the grade and class numbers are
            // formatted into the class label by Global.setClass.
            TitleData title = DataManager.instance.getTitleByID((int)msg.title);
            strongestTitle.text = title.name;
            Global.setClass(strongestGrade, (int)msg.gradeNo, (int)msg.classNo);
            strongestName.text = msg.name;
            // 展示小孩
            // 因为在点击cell的事件中需要，所以这里先保存，便于之后展示
            strogestCloth.setStrogest((int)msg.clothid, msg.sex, (int)msg.petid);
            ChildMgr.instance.reset(msg.sex, (int)msg.clothid, (int)msg.petid);
            // The model is shown under childPoint, keyed by this object's name.
            ChildMgr.instance.show(name, childPoint);
        }

        /// <summary>
        /// 保存最强的穿戴，在点击最强狗条后需要特殊处理。
        /// </summary>
        public void SetStrogestChild()
        {
            // Re-applies the sex, outfit and pet saved by setRankPanel to the shared model and
            // shows it under childPoint again.
            ChildMgr.instance.reset(strogestCloth.sex, strogestCloth.cloth, strogestCloth.pet);
            ChildMgr.instance.show(name, childPoint);
        }

        /// <summary>
        /// 返回
        /// </summary>
        private void clkBack()
        {
            showPanel(false);
            // Hiding also unchecks the group toggles and hides the child; backPanel stays null
            // until open has run.
            backPanel.SendMessage("showPanel", true);
        }

        /// <summary>
        /// 清除字面值
        /// </summary>
        private void clearPanel()
        {
            rankLabel.text = "";
            strongestTitle.text = "";
            strongestName.text = "";
            strongestGrade.text = "";
            // Row objects are destroyed, not only hidden; the next reply gets its rows from
            // Global.dynAddChild again.
            List<Transform> childs = rankGrid.GetChildList();
            foreach (var child in childs)
            {
                Destroy(child.gameObject);
            }
            ChildMgr.instance.hide();
        }

        public void reqUserInfo(uint userId)
        {
            // Delegates to UsrInfoPanel's shared instance.
            UsrInfoPanel.instance.reqUserInfo(userId);
        }
    }
}
