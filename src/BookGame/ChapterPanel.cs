/*
 * Shows one book's chapters ten to a page and starts a chapter's answering game through the game
 * server. open sends a chapter-info request. recChapterInfo copies each chapter's stars, cooldown
 * and state into the shared BookData, then either enters a requested chapter or swaps this panel
 * in. enterGame sends an answer-begin request, and recAnswerBegin fills Global.gameData and hands
 * off to AnswerPanel. While the list is visible, the refreshTime coroutine counts chapter
 * cooldowns down once a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BookGame
{
    public class ChapterPanel : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; other panels reach this panel only through this field.
        /// </summary>
        public static ChapterPanel instance;

        /// <summary>
        /// Child named "Window". It is toggled by showPanel, and recAnswerBegin checks it to decide
        /// whether there is anything to hide.
        /// </summary>
        private GameObject window;

        public UIGrid gridChapter;
        public UILabel labelBookName;
        public UILabel labelChapterName;
        public UILabel labelStar;
        public UILabel labelChapterStar;

        public GameObject btnAccount;
        public GameObject btnBack;
        public GameObject btnHint;
        public GameObject hintWindow;
        public GameObject hintOk;
        public GameObject btnLastPage;
        public GameObject btnNextPage;
        public UILabel labelAnnounce;

        /// <summary>
        /// Loaded by open. Its chapterData list is changed in place by the server reply, by page
        /// refreshes and by the cooldown coroutine.
        /// </summary>
        private BookData bookData;
        /// <summary>
        /// Chapter chosen by enterGame, kept so recAnswerBegin can pass it on to Global.gameData.
        /// </summary>
        private ChapterData chapterData;
        /// <summary>
        /// Chapter to enter as soon as chapter info arrives; 0 means show the list instead.
        /// </summary>
        private int showChapterID;
        /// <summary>
        /// Needs at least two cells: the first lays out slots 0-4 of a page, the second slots 5-9.
        /// </summary>
        private ChapterCell[] chapterCell;
        /// <summary>
        /// One-based page number; page n covers chapter indices (n-1)*10 through n*10-1.
        /// </summary>
        private int page = 1;
        /// <summary>
        /// 0 when opened from the book list; any other value makes clkBack return to the
        /// reading-task panel.
        /// </summary>
        public int openType;

        private void Awake()
        {
            instance = this;
            window = transform.Find("Window").gameObject;

            // Passing true includes inactive children, so the cells are found even while the
            // window is hidden.
            chapterCell = gridChapter.GetComponentsInChildren<ChapterCell>(true);
        }

        void Start () {
            UIEventListener.Get(btnAccount).onClick = delegate(GameObject go) {
                AccountPanel.instance.showPanel(true);
            };

            UIEventListener.Get(btnBack).onClick = delegate (GameObject go)
            {
                clkBack();
            };
            UIEventListener.Get(btnHint).onClick = delegate (GameObject go)
            {
                showHint(true);
            };
            UIEventListener.Get(hintOk).onClick = delegate (GameObject go)
            {
                showHint(false);
            };
            UIEventListener.Get(btnLastPage).onClick = delegate (GameObject go) {
                clkLastPage();
            };
            UIEventListener.Get(btnNextPage).onClick = delegate (GameObject go) {
                clkNextPage();
            };

            // Replies to the requests sent by open and enterGame arrive under these message ids.
            MessageManager.register(22210, recChapterInfo);
            MessageManager.register(22220, recAnswerBegin);
        }
	
        /// <summary>
        /// Showing resets to page 1 and redraws, which also restarts the cooldown timer; hiding
        /// only stops the timer.
        /// </summary>
        public void showPanel(bool bShow)
        {
            window.SetActive(bShow);
            if (bShow)
            {
                // Recorded so a later recChapterInfo can hide whichever panel is current through
                // SendMessage.
                Global.curPanel = this.gameObject;
                BgManager.instance.show(BgManager.BgTex.Book);

                page = 1;
                refreshChapter();
            }
            else
            {
                this.StopCoroutine("refreshTime");
            }
        }

        /// <summary>
        /// A chapterID above 0 makes the reply enter that chapter directly, and type is kept for
        /// clkBack. Nothing is drawn until recChapterInfo runs.
        /// </summary>
        public void open(int bookID, int chapterID = 0, int type = 0)
        {
            // For schools in this list, only a book whose library entry has hot == 1 opens; a book
            // missing from the library counts as closed. The notice uses the bool overload, a
            // one-button message that confirms itself after 5 seconds.
            if (Global.chgPanelSchList.Contains(Global.userData.schoolID))
            {
                bool isOpen = false;
                foreach (BookMsg.BookInfo tmpInfo in BooksPanel.instance.library)
                {
                    if (tmpInfo.bookID == bookID)
                    {
                        isOpen = (tmpInfo.hot == 1);
                        break;
                    }
                }
                if (!isOpen)
                {
                    ConfirmPanel.instance.show("本书暂不开放评测，如有需求请联系工作人员", false, 5);
                    return;
                }
            }

            bookData = DataManager.instance.getBookData(bookID);
            openType = type;
            showChapterID = chapterID;
            labelBookName.text = bookData.bookName;
            page = 1;
            // Cleared so the star total stays blank until the reply arrives and refreshChapter
            // fills it.
            labelChapterStar.text = string.Empty;

            BookMsg.ReqChapterInfo msg = new BookMsg.ReqChapterInfo();
            msg.userID = (uint)Global.userData.userID;
            msg.bookID = (uint)bookData.bookID;
            NetManager.instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
        }

        /// <summary>
        /// Server entries are matched to chapters by position, so entry i updates chapterData[i].
        /// </summary>
        private void recChapterInfo(int id, byte[] data)
        {
            BookMsg.RecChapterInfo rec = new BookMsg.RecChapterInfo(data);
            for (int i = 0; i < rec.listChapter.Count; i++)
            {
                BookMsg.ChapterInfo tmpInfo = rec.listChapter[i];
                // On a length mismatch the loop stops at the first entry, so no chapter is
                // updated, but the code after the loop still runs.
                if (bookData.chapterData.Count != rec.listChapter.Count)
                {
                    DebugManager.instance.addError("book chapter count error: " + bookData.bookID + " " + bookData.bookName, true);
                    break;
                }

                ChapterData tmpData = bookData.chapterData[i];
                tmpData.star = tmpInfo.star;
                tmpData.cd = (int)tmpInfo.cd;
                tmpData.state = tmpInfo.state;
                // The first chapter's lock flag is left unchanged. Each later chapter is locked
                // while the one before it has no stars; stars 2, 0, 0 lock only the third chapter.
                if (i > 0)
                {
                    tmpData.isLock = (bookData.chapterData[i - 1].star == 0);
                }
            }

            // showChapterID is reset after a match, so the next reply shows the list instead of
            // entering again.
            if (showChapterID > 0)
            {
                foreach (ChapterData tmpData in bookData.chapterData)
                {
                    if (tmpData.chapterID == showChapterID)
                    {
                        enterGame(tmpData);
                        showChapterID = 0;
                    }
                }
            }
            else
            {
                // Hides the current panel first; if that is this panel, showPanel(true) shows it
                // again.
                Global.curPanel.SendMessage("showPanel", false);
                showPanel(true);
            }
        }

        /// <summary>
        /// Slot i of a page goes to cell 0 at position i when i is below 5, else to cell 1 at i-5,
        /// and is labelled with its one-based chapter number. Page 2 of 13 chapters shows indices
        /// 10-12 as chapters 11-13, and the next button hides because 20 &lt; 13 fails.
        /// </summary>
        private void refreshChapter()
        {
            labelStar.text = Global.userData.star.ToString();

            chapterCell[0].reset();
            chapterCell[1].reset();
            for (int i = 0; i < 10; ++i)
            {
                int tmpIndex = (page - 1) * 10 + i;
                if (tmpIndex >= bookData.chapterData.Count)
                    break;

                // A chapter that has stars is unlocked even if recChapterInfo locked it; index 0
                // is skipped.
                if(tmpIndex > 0 && bookData.chapterData[tmpIndex].star > 0)
                    bookData.chapterData[tmpIndex].isLock = false;

                ChapterCell cell = chapterCell[i < 5 ? 0 : 1];
                cell.setChapterData(i < 5 ? i : i - 5, bookData.chapterData[tmpIndex], tmpIndex + 1);
            }
            btnLastPage.SetActive(page > 1);
            btnNextPage.SetActive(page * 10 < bookData.chapterData.Count);

            // The maximum is three stars per chapter, so 12 chapters show "/36".
            labelChapterStar.text = bookData.getStar() + "/" + (bookData.chapterData.Count * 3);
            // Stopping first keeps a single timer running across repeated refreshes and page
            // turns.
            StopCoroutine("refreshTime");
            StartCoroutine("refreshTime");
        }

        private void clkLastPage()
        {
            page--;
            refreshChapter();
        }

        private void clkNextPage()
        {
            page++;
            refreshChapter();
        }

        /// <summary>
        /// The cells refresh at once and then once a second, each refresh coming just after a
        /// one-step decrement of every positive cooldown. Cooldowns stop at 0. The loop runs until
        /// showPanel(false) or the next refresh stops it.
        /// </summary>
        private IEnumerator refreshTime()
        {
            while (true)
            {
                chapterCell[0].refresh();
                chapterCell[1].refresh();

                yield return new WaitForSeconds(1f);

                foreach (ChapterData tmpData in bookData.chapterData)
                {
                    if (tmpData.cd > 0)
                    {
                        tmpData.cd--;
                    }
                }
            }
        }

        /// <summary>
        /// Walks backward from the chapter before chapterID, treating ids as one-based positions in
        /// chapterData, and enters the nearest unlocked chapter whose cooldown is 0. chapterID 4
        /// checks chapterData[2], then [1], then [0]. chapterID 1 checks nothing and shows the
        /// notice.
        /// </summary>
        public void enterNearestChapter(int chapterID)
        {
            int index = chapterID;
            while (index > 1)
            {
                index -= 1;
                ChapterData tmpChapter = bookData.chapterData[index - 1];
                if (!tmpChapter.isLock && tmpChapter.cd == 0)
                {
                    enterGame(tmpChapter);
                    return;
                }
            }
            ConfirmPanel.instance.show("没有可闯关的关卡");
        }

        /// <summary>
        /// A chapter on cooldown only shows a notice that closes after 5 seconds: state 1 and state
        /// 2 give freeze messages, and any other state gives the remaining time. Only a chapter
        /// with cd 0 sends the answer-begin request.
        /// </summary>
        public void enterGame(ChapterData data)
        {
            chapterData = data;
            if (chapterData.cd > 0)
            {
                if(chapterData.state == 1)
                {
                    ConfirmPanel2.instance.show(string.Empty, "您已连续三次闯关失败，本关被冻结。", false, 5);
                }
                else if(chapterData.state == 2)
                {
                    ConfirmPanel2.instance.show(string.Empty, "您已连续三本书闯关失败，闯关模式被冻结。", false, 5);
                }
                else
                {
                    ConfirmPanel2.instance.show(string.Empty, "请在" + Global.getTimeStr(chapterData.cd) + "后继续挑战该关卡。", false, 5);
                }
                return;
            }

            BookMsg.ReqAnswerBegin msg = new BookMsg.ReqAnswerBegin();
            msg.userID = (uint)Global.userData.userID;
            msg.bookID = (uint)bookData.bookID;
            msg.chapterID = (uint)chapterData.chapterID;
            NetManager.instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
        }

        /// <summary>
        /// result 1 means the server allowed the attempt, and answerCount is set to 10. Any other
        /// result shows the cooldown the server returned.
        /// </summary>
        private void recAnswerBegin(int id, byte[] data)
        {
            BookMsg.RecAnswerBegin rec = new BookMsg.RecAnswerBegin(data);
            if (rec.result == 1)
            {
                Global.gameData.gameType = 0;
                Global.gameData.book = bookData;
                Global.gameData.chapter = chapterData;
                Global.gameData.answerCount = 10;
                // When the chapter was entered straight from open, the list was never shown, so
                // there is nothing to hide.
                if (window.activeInHierarchy)
                {
                    showPanel(false);
                }
                AnswerPanel.instance.startGame();
            }
            else
            {
                ConfirmPanel2.instance.show(string.Empty, "请在" + Global.getTimeStr((int)rec.cd) + "后继续挑战该关卡。", false, 5);
            }
        }

        /// <summary>
        /// openType 0 goes back to the book list, or to the main panel when the library is empty.
        /// Any other type reopens the reading-task panel.
        /// </summary>
        private void clkBack()
        {
            showPanel(false);
            if (openType == 0)
            {
                if (BooksPanel.instance.library.Count == 0)
                {
                    MainPanel.instance.showPanel(true);
                }
                else
                {
                    BooksPanel.instance.showPanel(true);
                }
            }
            else
            {
                ReadTaskPanel.instance.open();
            }
        }

        private void showHint(bool bShow)
        {
            hintWindow.SetActive(bShow);
        }
    }
}
