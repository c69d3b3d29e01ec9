/*
 * Shows another student's profile. reqUserInfo requests a user by id. The reply under message
 * 22151 opens the window, fills name, class, title, stars, the passed-book count and up to
 * bookCellList.Count recent books, and dresses the shared ChildMgr character. The window opens
 * over the current panel without changing Global.curPanel. hide closes it and resets and hides the
 * character.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BookGame
{
    /// <summary>
    /// 其他学生的信息面板
    /// </summary>
    public class UsrInfoPanel : MonoBehaviour
    {
        public static UsrInfoPanel instance;

        private GameObject window;

        /// <summary>
        /// 帮助窗口
        /// </summary>
        public GameObject hintWin;
        public GameObject btnBack;
        public GameObject btnHelp;
        public GameObject btnCloseHintWin;
        public UILabel labelName;
        public UILabel labelGrade;
        public UILabel labelTitle;
        public UILabel labelPassedBookNum;
        public UILabel labelRecentlyPassedBook;
        public UILabel labelStar;
        /// <summary>
        /// 人物位置
        /// </summary>
        public Transform childPoint;
        /// <summary>
        /// 最近通过的书
        /// </summary>
        public List<UsrInfoBookCell> bookCellList = new List<UsrInfoBookCell>();

        private void Awake()
        {
            instance = this;
            window = transform.Find("Window").gameObject;
            // If the list was not filled in the inspector, it collects the cells under Window.
            // Inactive cells are included, since setBook(null) may have hidden them.
            if (bookCellList.Count == 0)
            {
                bookCellList.AddRange(window.transform.GetComponentsInChildren<UsrInfoBookCell>(true));
            }
        }

        private void Start()
        {
            UIEventListener.Get(btnBack).onClick = (GameObject go) =>
            {
                hide();
            };
            UIEventListener.Get(btnHelp).onClick = (GameObject go) =>
            {
                hintWin.SetActive(true);
            };
            UIEventListener.Get(btnCloseHintWin).onClick = (GameObject go) =>
            {
                hintWin.SetActive(false);
            };

            MessageManager.register(22151, recUserInfo);
        }

        public void hide()
        {
            window.SetActive(false);
            ChildMgr.instance.reset();
            ChildMgr.instance.hide();
        }

        /// <summary>
        /// 请求学生信息
        /// </summary>
        public void reqUserInfo(uint userID)
        {
            BookMsg.ReqStuInfo req = new BookMsg.ReqStuInfo();
            req.userID = userID;

            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }

        private void recUserInfo(int id, byte[] data)
        {
            BookMsg.RecStuInfo rec = new BookMsg.RecStuInfo(data);
            // A negative result shows a failure dialog and leaves the window as it was.
            if (rec.result < 0)
            {
                ConfirmPanel.instance.show("获取学生信息失败");
                return;
            }

            window.SetActive(true);
            // The help window is closed each time a profile opens.
            hintWin.SetActive(false);

            labelName.text = rec.name;
            Global.setClass(labelGrade, (int)rec.gradeNo, (int)rec.classNo);
            // The title name comes from DataManager by the id in the reply.
            labelTitle.text = DataManager.instance.getTitleByID((int)rec.title).name;
            labelStar.text = rec.star.ToString();
            labelPassedBookNum.text = rec.bookCount.ToString();
            // The first entry of listBook is shown as the latest book. An empty list shows "暂无".
            labelRecentlyPassedBook.text = rec.listBook.Count > 0 ? rec.listBook[0].bookName : "暂无";
            for (int i = 0; i < bookCellList.Count; i++)
            {
                // Cells past the end of the list get null and hide. For example, 3 books and 5
                // cells fill three cells and hide two.
                bookCellList[i].setBook(i < rec.listBook.Count ? rec.listBook[i] : null);
            }

            // The character is dressed with the reply's sex, clothing and pet before being shown.
            // hide resets it with no arguments.
            ChildMgr.instance.reset(rec.sex, (int)rec.clothing, (int)rec.pet);
            ChildMgr.instance.show("UserInfoPanel");
        }
    }
}
