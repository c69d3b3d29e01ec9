/*
 * Shows the user's reading tasks. open() requests them. The reply under message 22303 clears the
 * new-task flag, swaps to this panel and fills one entry per task with book name, time and state.
 * Clicking an entry opens that book in ChapterPanel. If DataManager has no data for the book, it
 * is downloaded first.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BookGame
{
    /// <summary>
    /// 阅读任务面板
    /// </summary>
    public class ReadTaskPanel : MonoBehaviour
    {
        public static ReadTaskPanel instance;

        private GameObject window;

        public GameObject btnBack;
        public UIGrid gridTask;
        /// <summary>
        /// 任务条目 (子节点 Name, Time, State)
        /// </summary>
        public GameObject prefabTask;

        private void Awake()
        {
            instance = this;
            window = transform.Find("Window").gameObject;
        }

        private void Start()
        {
            UIEventListener.Get(btnBack).onClick = (GameObject go) =>
            {
                showPanel(false);
                MainPanel.instance.showPanel(true);
            };

            // The task list comes back here under message id 22303.
            MessageManager.register(22303, recReadTask);
        }

        public void showPanel(bool bShow)
        {
            window.SetActive(bShow);
            if (bShow)
            {
                Global.curPanel = gameObject;
                BgManager.instance.show(BgManager.BgTex.Book);
            }
        }

        public void open()
        {
            BookMsg.ReqReadTask req = new BookMsg.ReqReadTask();
            req.userID = (uint)Global.userData.userID;

            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }

        private void recReadTask(int id, byte[] data)
        {
            BookMsg.RecReadTask rec = new BookMsg.RecReadTask(data);
            // Receiving the list clears the new-task flag before anything is drawn.
            Global.userData.haveNewTask = 0;
            // Must come before showPanel(true), which makes this panel current.
            Global.curPanel.SendMessage("showPanel", false);
            showPanel(true);

            List<Transform> list = Global.dynAddChild(gridTask, rec.listTask.Count, prefabTask);
            for (int i = 0; i < list.Count; i++)
            {
                BookMsg.TaskInfo info = rec.listTask[i];
                list[i].Find("Name").GetComponent<UILabel>().text = info.bookName;
                // finishTime is shown with a minutes suffix, for example 30 becomes 30分钟.
                list[i].Find("Time").GetComponent<UILabel>().text = info.finishTime + "分钟";
                // Only flag 1 shows as finished; any other value shows as not finished.
                list[i].Find("State").GetComponent<UILabel>().text = info.flag == 1 ? "已完成" : "未完成";
                UIEventListener.Get(list[i].gameObject).onClick = (GameObject go) =>
                {
                    // info is declared inside the loop, so each entry opens its own book.
                    openBook((int)info.bookID);
                };
            }
            gridTask.repositionNow = true;
        }

        /// <summary>
        /// 打开任务书的关卡, 返回时回到本面板
        /// </summary>
        private void openBook(int bookID)
        {
            // If the book data is already held locally, the chapters open at once with no
            // download.
            if (DataManager.instance.getBookData(bookID) != null)
            {
                ChapterPanel.instance.open(bookID, 0, 1);
                return;
            }
            // A waiting dialog stays up while the book downloads. The callback hides it and then
            // opens the chapters, so ChapterPanel opens only after the download callback runs.
            ConfirmPanel.instance.show("正在下载书目。。。", 0, 8f);
            BookManager.instance.downloadBooks(new List<int> { bookID }, () =>
            {
                ConfirmPanel.instance.hide(false);
                ChapterPanel.instance.open(bookID, 0, 1);
            });
        }
    }
}
