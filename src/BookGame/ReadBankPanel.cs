/*
 * Lists the books of the reading bank. open() sends a request for the current user. The reply
 * under message 22152 hides the current panel, shows this one and writes name, grade and word
 * count into one grid entry per book. The back button returns to MainPanel.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BookGame
{
    /// <summary>
    /// 阅读书库面板
    /// </summary>
    public class ReadBankPanel : MonoBehaviour
    {
        public static ReadBankPanel instance;

        private GameObject window;

        public GameObject btnBack;
        public UIGrid gridBook;
        /// <summary>
        /// 书目条目 (子节点 Name, Grade, Word)
        /// </summary>
        public GameObject prefabBook;

        private void Awake()
        {
            instance = this;
            // showPanel uses this window, so Awake must run before any reply arrives.
            window = transform.Find("Window").gameObject;
        }

        private void Start()
        {
            UIEventListener.Get(btnBack).onClick = (GameObject go) =>
            {
                showPanel(false);
                MainPanel.instance.showPanel(true);
            };

            // The book list comes back here under message id 22152.
            MessageManager.register(22152, recReadBank);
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
            BookMsg.ReqReadBank req = new BookMsg.ReqReadBank();
            req.userID = (uint)Global.userData.userID;

            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }

        private void recReadBank(int id, byte[] data)
        {
            BookMsg.RecReadBank rec = new BookMsg.RecReadBank(data);
            // Hides the previous panel before showPanel(true) makes this one current. Reversing
            // the order would hide this panel instead.
            Global.curPanel.SendMessage("showPanel", false);
            showPanel(true);

            List<Transform> list = Global.dynAddChild(gridBook, rec.listBook.Count, prefabBook);
            for (int i = 0; i < list.Count; i++)
            {
                BookMsg.BookInfo2152 info = rec.listBook[i];
                list[i].Find("Name").GetComponent<UILabel>().text = info.bookName;
                // The grade text comes from Global.getGrade. The word count gets a 字 suffix, so
                // 12000 shows as 12000字.
                list[i].Find("Grade").GetComponent<UILabel>().text = Global.getGrade(info.gradeNo);
                list[i].Find("Word").GetComponent<UILabel>().text = info.wordCount + "字";
            }
            // Setting repositionNow makes the NGUI grid lay out its children again after they are
            // filled.
            gridBook.repositionNow = true;
        }
    }
}
