/*
 * Shows the player's account window, filling the head, class, name, sex sprite, star count and
 * title labels from Global.userData. It also works out how many stars remain until the next title
 * in DataManager's title list. Each refresh sends a read-book-count request to the game server,
 * and the reply, handled through message id 22101, fills the book and word labels later. Opening
 * the window disables the child camera and closing it re-enables that camera. Separate buttons
 * open and close a hint window.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BookGame
{
    public class AccountPanel : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so it holds whichever AccountPanel woke last.
        /// </summary>
        public static AccountPanel instance;

        /// <summary>
        /// Found by the child name "Window" in Awake, so showPanel must not be called before Awake
        /// has run.
        /// </summary>
        GameObject window;

        public GameObject btnOk;
        public UISprite spriteHead;
        public UILabel labelClass;
        public UILabel labelName;
        public UISprite spriteSex;
        public UILabel labelStar;
        public UILabel labelTitle;
        public UILabel labelNextTitle;
        public UILabel labelNextStar;
        public UILabel labelGradeBook;
        public UILabel labelTottleBook;
        public UILabel labelGradeWord;
        public UILabel labelTottleWord;

        //提示
        public GameObject btnHint;
        public GameObject windowHint;
        public GameObject btnHintConfirm;

        void Awake()
        {
            instance = this;
            window = transform.Find("Window").gameObject;
        }

        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(btnOk).onClick = delegate (GameObject go) { showPanel(false); };
            UIEventListener.Get(btnHint).onClick = delegate (GameObject go) { showHint(true); };
            UIEventListener.Get(btnHintConfirm).onClick = delegate (GameObject go) { showHint(false); };

            // The reply comes back asynchronously after refresh sends its request, so the book and
            // word labels keep their old text until it arrives.
            MessageManager.register(22101, recReadBookCount);
        }

        public void showPanel(bool bShow)
        {
            window.SetActive(bShow);
            if (bShow)
            {
                // The child camera stays off for as long as this window is open and is turned back
                // on in the close branch below.
                ChildMgr.instance.childCamera.enabled = false;

                refresh();

                // For schools in chgPanelSchList the grade-book row is hidden and the total row
                // moves up to y -170; for all other schools the grade row is shown and the total
                // row sits at -220.
                if (Global.chgPanelSchList.Contains(Global.userData.schoolID))
                {//名称变更
                    labelGradeBook.gameObject.SetActive(false);
                    labelTottleBook.transform.localPosition = new Vector3(60, -170);

                }
                else
                {
                    //BookMsg.schoolInfoState  小学请求(1)：进度   大学请求(0)：年级
                    UILabel title = labelGradeBook.transform.Find("Title").GetComponent<UILabel>();
                    // A schoolType of 1 selects the first heading, and any other value selects the
                    // second.
                    if (Global.userData.schoolType == 1)
                    {
                        title.text = "本学段已评测通过图书：";
                    }
                    else
                    {
                        title.text = "本年级已评测通过图书：";
                    }
                    labelGradeBook.gameObject.SetActive(true);
                    labelTottleBook.transform.localPosition = new Vector3(60, -220);
                }
            }
            else
            {
                ChildMgr.instance.childCamera.enabled = true;
            }
        }

        void showHint(bool bShow)
        {
            windowHint.SetActive(bShow);
        }

        void refresh()
        {
            Global.setHead(spriteHead);
            Global.setClass(labelClass);
            labelName.text = Global.userData.name;
            spriteSex.spriteName = (Global.userData.sex == 1) ? "男3" : "女3";
            labelStar.text = Global.userData.star.ToString();
            Global.setTitle(labelTitle, Global.userData.star);

            // The scan starts at index 1, so titles[0] is never checked. It stops at the first
            // threshold above the player's stars; with thresholds 0, 10, 30 and 12 stars, the next
            // title is index 2 and leaveStar is 18.
            int leaveStar = 0;
            string nextTitle = string.Empty;
            List<TitleData> titles = DataManager.instance.titleData;
            for (int i = 1; i < titles.Count; i++)
            {
                if (Global.userData.star < titles[i].star)
                {
                    nextTitle = titles[i].name;
                    leaveStar = titles[i].star - Global.userData.star;
                    break;
                }
            }

            labelNextStar.text = leaveStar.ToString();
            // leaveStar stays 0 only when no higher threshold exists, because a match always has a
            // larger star value. In that case the next-title label is blanked and the star label
            // shows "0".
            labelNextTitle.text = (leaveStar == 0) ? string.Empty : nextTitle;

            //BookMsg.schoolInfoState  小学请求(1)：进度   大学请求(0)：年级
            BookMsg.ReqReadBookCount msg = new BookMsg.ReqReadBookCount();
            msg.userID = (uint)Global.userData.userID;
            NetManager.instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
        }

        void recReadBookCount(int id, byte[] data)
        {
            // The message is parsed from the raw bytes, and the id argument is not used.
            BookMsg.RecReadBookCount msg = new BookMsg.RecReadBookCount(data);

            labelGradeBook.text = msg.gradeBook.ToString();
            labelTottleBook.text = msg.book.ToString();
            labelGradeWord.text = "（阅读" + msg.gradeWord + "千字）";
            labelTottleWord.text = "（阅读" + msg.word + "千字）";
        }
    }
}
