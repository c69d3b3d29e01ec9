/*
 * Shows the teacher's notices. open() sends a notice request for the current user. The reply
 * arrives through the handler registered for message 22154; it hides the panel held in
 * Global.curPanel, shows this one and fills the grid with one entry per notice. Clicking an unread
 * entry tells the server it was read and hides its "New" marker. The back button returns to
 * MainPanel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BookGame
{
    /// <summary>
    /// 老师通知面板
    /// </summary>
    public class NoticePanel : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake so other panels can reach the panel in the scene. A later Awake on another
        /// copy would overwrite it.
        /// </summary>
        public static NoticePanel instance;

        /// <summary>
        /// The child named "Window". Hiding it hides the panel while this component keeps receiving
        /// messages.
        /// </summary>
        private GameObject window;

        public GameObject btnBack;
        /// <summary>
        /// 通知列表
        /// </summary>
        public UIGrid gridNotice;
        /// <summary>
        /// 通知条目 (子节点 Note, Date, New)
        /// </summary>
        public GameObject prefabNotice;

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

            // The notice list comes back here under message id 22154, not as a return value of
            // open().
            MessageManager.register(22154, recNotice);
        }

        public void showPanel(bool bShow)
        {
            window.SetActive(bShow);
            if (bShow)
            {
                // Recording this panel as current lets the next panel hide it with
                // SendMessage("showPanel", false).
                Global.curPanel = gameObject;
                BgManager.instance.show(BgManager.BgTex.Book);
            }
        }

        public void open()
        {
            BookMsg.ReqNotice req = new BookMsg.ReqNotice();
            req.userID = (uint)Global.userData.userID;

            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }

        private void recNotice(int id, byte[] data)
        {
            BookMsg.RecNotice rec = new BookMsg.RecNotice(data);
            // This must run before showPanel(true), which replaces Global.curPanel with this
            // panel. In the other order, the panel would hide itself.
            Global.curPanel.SendMessage("showPanel", false);
            showPanel(true);

            // The loop reads rec.listNotice with the same index as the returned transforms, so it
            // relies on there being no more transforms than notices.
            List<Transform> list = Global.dynAddChild(gridNotice, rec.listNotice.Count, prefabNotice);
            for (int i = 0; i < list.Count; i++)
            {
                BookMsg.NoticeInfo info = rec.listNotice[i];
                GameObject goNew = list[i].Find("New").gameObject;
                list[i].Find("Note").GetComponent<UILabel>().text = info.note;
                // info.date is in Unix seconds and is shown as a local date only. For example,
                // 86400 reads 1970-01-02 in a UTC zone.
                list[i].Find("Date").GetComponent<UILabel>().text = DateTimeOffset.FromUnixTimeSeconds(info.date).LocalDateTime.ToString("yyyy-MM-dd");
                // A flag of 0 marks a notice as unread, and only unread notices show the marker.
                goNew.SetActive(info.flag == 0);
                // info and goNew are declared inside the loop, so each entry's click handler gets
                // its own notice and marker.
                UIEventListener.Get(list[i].gameObject).onClick = (GameObject go) =>
                {
                    readNotice(info, goNew);
                };
            }
            gridNotice.repositionNow = true;
        }

        /// <summary>
        /// 阅读通知
        /// </summary>
        private void readNotice(BookMsg.NoticeInfo info, GameObject goNew)
        {
            // Setting flag to 1 on the same info object the click handler holds means a second
            // click on that entry sends no request.
            if (info.flag == 0)
            {
                BookMsg.ReqNoticeRead req = new BookMsg.ReqNoticeRead();
                req.userID = (uint)Global.userData.userID;
                req.noticeID = info.noticeID;
                NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);

                info.flag = 1;
                goNew.SetActive(false);
            }
            // Runs on every click, read or not. Opening any one notice clears the user's
            // new-notice flag.
            Global.userData.haveNewNotice = 0;
        }
    }
}
