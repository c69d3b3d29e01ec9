/*
 * Drives one row of the school PK hall list, showing a match's start time, class or grade, player
 * count and state, with enter, sign-up, cancel and book-list buttons. setData stores the match in
 * a public field and lays out the row. For a match that has not started, it also begins a
 * once-per-second countdown. The click handlers read the stored match. Entering, signing up and
 * viewing books first compare the match's books with local book data and library update times, and
 * download whatever is missing or outdated. Only then do they call the hall panel or show the
 * list. Every method hands its call to an XLua hotfix delegate when one is set.
 */
namespace BookGame
{
    using BookMsg;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using UnityEngine;
    using XLua;

    public class SchoolPKHallCell : MonoBehaviour
    {
        private UILabel labelTime;
        private UILabel labelClass;
        private UILabel labelCount;
        private UILabel labelState;
        private GameObject btnEnter;
        private UILabel labelCountdown;
        private GameObject btnSignup;
        private GameObject btnCancelSignup;
        private GameObject sprLine;
        private GameObject btnBook;
        /// <summary>
        /// Set by setData and read by the click handlers and countdown, so those depend on setData
        /// having run first. clkBook does nothing while this field is null.
        /// </summary>
        public SchoolPKMatchInfo match;
        /// <summary>
        /// These are XLua hotfix hooks. A non-null hook takes over the whole call of its matching
        /// member.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_Awake;
        private static DelegateBridge __Hotfix0_setData;
        private static DelegateBridge __Hotfix0_SetCount;
        private static DelegateBridge __Hotfix0_clkEnter;
        private static DelegateBridge __Hotfix0_clkBook;
        private static DelegateBridge __Hotfix0_showMatchBooks;
        private static DelegateBridge __Hotfix0_clkSignup;
        private static DelegateBridge __Hotfix0_clkCancelSignup;
        private static DelegateBridge __Hotfix0_downloadMatchBook;
        private static DelegateBridge __Hotfix0_countdown;

        public SchoolPKHallCell()
        {
            DelegateBridge @base = _c__Hotfix0_ctor;
            if (@base != null)
            {
                @base.__Gen_Delegate_Imp3(this);
            }
        }

        /// <summary>
        /// Click handlers are bound through NGUI's UIEventListener, and assigning onClick replaces
        /// any earlier handler. The child names, including SignuiButton and CancelSignuiButton,
        /// must match the prefab exactly, because Find returns null otherwise and the chained call
        /// throws.
        /// </summary>
        private void Awake()
        {
            DelegateBridge @base = __Hotfix0_Awake;
            if (@base != null)
            {
                @base.__Gen_Delegate_Imp3(this);
            }
            else
            {
                this.labelTime = base.transform.Find("Time").GetComponent<UILabel>();
                this.labelClass = base.transform.Find("Class").GetComponent<UILabel>();
                this.labelCount = base.transform.Find("Count").GetComponent<UILabel>();
                this.labelState = base.transform.Find("State").GetComponent<UILabel>();
                this.btnEnter = base.transform.Find("EnterButton").gameObject;
                this.labelCountdown = base.transform.Find("Countdown").GetComponent<UILabel>();
                this.btnSignup = base.transform.Find("SignuiButton").gameObject;
                this.btnCancelSignup = base.transform.Find("CancelSignuiButton").gameObject;
                this.sprLine = base.transform.Find("Line").gameObject;
                this.btnBook = base.transform.Find("Book").gameObject;
                UIEventListener.Get(this.btnEnter).onClick = this.clkEnter;
                UIEventListener.Get(this.btnBook).onClick = this.clkBook;
                UIEventListener.Get(this.btnSignup).onClick = this.clkSignup;
                UIEventListener.Get(this.btnCancelSignup).onClick = this.clkCancelSignup;
            }
        }

        /// <summary>
        /// Missing or outdated match books are downloaded first, so that showMatchBooks can find
        /// their names in local book data.
        /// </summary>
        private void clkBook(GameObject go)
        {
            DelegateBridge @base = __Hotfix0_clkBook;
            if (@base != null)
            {
                @base.__Gen_Delegate_Imp2(this, go);
            }
            else if (this.match != null)
            {
                this.downloadMatchBook(this.showMatchBooks);
            }
        }

        /// <summary>
        /// Passes the stored match straight to the hall panel without downloading any books.
        /// </summary>
        private void clkCancelSignup(GameObject go)
        {
            DelegateBridge @base = __Hotfix0_clkCancelSignup;
            if (@base != null)
            {
                @base.__Gen_Delegate_Imp2(this, go);
            }
            else
            {
                SchoolPKHallPanel.instance.reqCancelSignup(this.match);
            }
        }

        /// <summary>
        /// Builds the same download list as downloadMatchBook. It asks the hall panel to enter the
        /// match by id once the downloads finish, or at once when nothing needs downloading.
        /// </summary>
        private void clkEnter(GameObject go)
        {
            DelegateBridge @base = __Hotfix0_clkEnter;
            if (@base != null)
            {
                @base.__Gen_Delegate_Imp2(this, go);
            }
            else
            {
                List<BookManager.DownloadTask> tasks = new List<BookManager.DownloadTask>();
                foreach (int bookID in this.match.listBooks)
                {
                    BookManager.DownloadTask item = null;
                    BookData bookData = DataManager.instance.getBookData(bookID);
                    // A book with no local data is queued with an empty update time.
                    if (bookData == null)
                    {
                        item = new BookManager.DownloadTask(bookID, null, string.Empty, null);
                        tasks.Add(item);
                    }
                    else
                    {
                        // A book that is already local is queued again only when a library entry
                        // with the same id has a different update time. One task is added for each
                        // such library entry, and a local book that is absent from the library is
                        // not queued.
                        foreach (BookMsg.BookInfo book in BooksPanel.instance.library)
                        {
                            if ((book.bookID == bookID) && book.updateTime != bookData.updateTime)
                            {
                                item = new BookManager.DownloadTask(bookID, null, book.updateTime, null);
                                tasks.Add(item);
                            }
                        }
                    }
                }
                if (tasks.Count > 0)
                {
                    // A loading message is shown while the downloads run. The completion callback
                    // hides it before sending the enter request.
                    ConfirmPanel.instance.show("正在下载书目。。。", 0, 8f);
                    BookManager.instance.downloadTasks(tasks, delegate
                    {
                        ConfirmPanel.instance.hide(false);
                        SchoolPKHallPanel.instance.reqEnterMatch(this.match.matchId);
                    });
                }
                else
                {
                    SchoolPKHallPanel.instance.reqEnterMatch(this.match.matchId);
                }
            }
        }

        private void clkSignup(GameObject go)
        {
            DelegateBridge @base = __Hotfix0_clkSignup;
            if (@base != null)
            {
                @base.__Gen_Delegate_Imp2(this, go);
            }
            else
            {
                // reqSignup fits downloadFunc, so the sign-up request is sent with the stored
                // match once its books are current.
                this.downloadMatchBook(SchoolPKHallPanel.instance.reqSignup);
            }
        }

        /// <summary>
        /// Called by name through InvokeRepeating, so renaming this method stops the timer.
        /// beginTime must be in yyyyMMddHHmmss form, or ParseExact throws FormatException.
        /// </summary>
        private void countdown()
        {
            DelegateBridge @base = __Hotfix0_countdown;
            if (@base != null)
            {
                @base.__Gen_Delegate_Imp3(this);
            }
            else
            {
                TimeSpan span = (DateTime.ParseExact(this.match.beginTime, "yyyyMMddHHmmss", CultureInfo.InvariantCulture) - Global.serverTime);
                // A start time that is now or already past shows 00:00 instead of a negative span.
                if (span.TotalSeconds <= 0.0)
                {
                    this.labelCountdown.text = "00:00";
                }
                else if (span.TotalHours >= 1.0)
                {
                    // From one hour up, the label reads hours:minutes, with days folded into
                    // hours. For example, 1 day 2 hours 5 minutes gives 24+2 = 26, shown as
                    // "26:05".
                    this.labelCountdown.text = string.Format("{0:D2}:{1:D2}", (span.Days * 24) + span.Hours, span.Minutes);
                }
                else
                {
                    // Below one hour, the label reads minutes:seconds, so 4 minutes 9 seconds
                    // shows as "04:09".
                    this.labelCountdown.text = string.Format("{0:D2}:{1:D2}", span.Minutes, span.Seconds);
                }
            }
        }

        /// <summary>
        /// Collects download tasks for the stored match's books, then calls func with the match.
        /// When there are tasks, func runs from BookManager's completion callback; when there are
        /// none, it runs immediately.
        /// </summary>
        private void downloadMatchBook(downloadFunc func)
        {
            DelegateBridge @base = __Hotfix0_downloadMatchBook;
            if (@base != null)
            {
                @base.__Gen_Delegate_Imp2(this, func);
            }
            else
            {
                List<BookManager.DownloadTask> tasks = new List<BookManager.DownloadTask>();
                foreach (int bookID in this.match.listBooks)
                {
                    BookManager.DownloadTask item = null;
                    BookData bookData = DataManager.instance.getBookData(bookID);
                    if (bookData == null)
                    {
                        item = new BookManager.DownloadTask(bookID, null, string.Empty, null);
                        tasks.Add(item);
                    }
                    else
                    {
                        foreach (BookMsg.BookInfo book in BooksPanel.instance.library)
                        {
                            if ((book.bookID == bookID) && book.updateTime != bookData.updateTime)
                            {
                                item = new BookManager.DownloadTask(bookID, null, book.updateTime, null);
                                tasks.Add(item);
                            }
                        }
                    }
                }
                if (tasks.Count > 0)
                {
                    ConfirmPanel.instance.show("正在下载书目。。。", 0, 8f);
                    BookManager.instance.downloadTasks(tasks, delegate
                    {
                        ConfirmPanel.instance.hide(false);
                        // The callback reads this.match when it runs. If setData is called on this
                        // cell before the downloads complete, func receives the newer match.
                        func(this.match);
                    });
                }
                else
                {
                    func(this.match);
                }
            }
        }

        /// <summary>
        /// Every toggled widget is reset and any running countdown is cancelled first, so a reused
        /// row never keeps buttons or a timer from a previous match.
        /// </summary>
        public void setData(SchoolPKMatchInfo info)
        {
            DelegateBridge @base = __Hotfix0_setData;
            if (@base != null)
            {
                @base.__Gen_Delegate_Imp2(this, info);
            }
            else
            {
                this.match = info;
                // Uses the same yyyyMMddHHmmss format as countdown. The label shows month-day
                // hour:minute.
                DateTime time = DateTime.ParseExact(info.beginTime, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                this.labelTime.text = time.ToString("MM-dd HH:mm");
                // Match types other than personal and school leave the class label as it was.
                if (this.match.matchType == MatchData.Match_Type_Personal)
                {
                    this.labelClass.text = Global.getClass(this.match.gradeNo, this.match.classNo);
                }
                else if (this.match.matchType == MatchData.Match_Type_School)
                {
                    this.labelClass.text = Global.getGrade(this.match.gradeNo);
                }
                this.labelCount.text = this.match.playerCount.ToString();
                this.labelCountdown.gameObject.SetActive(false);
                // CancelInvoke stops all pending Invoke calls on this component, so a second
                // setData does not add a second countdown timer.
                base.CancelInvoke();
                this.btnEnter.SetActive(true);
                this.btnSignup.SetActive(false);
                this.btnCancelSignup.SetActive(false);
                this.btnEnter.gameObject.SetActive(true);
                this.sprLine.transform.localPosition = new Vector3(0f, -60f, 0f);
                // A match that has not started shows a countdown. For teachers it takes the enter
                // button's place on the row's top line. For others it sits on a lower line beside
                // the buttons chosen by the signup flag, and the divider line moves down to make
                // room.
                if (this.match.state == MatchData.MatchState.NotStart)
                {
                    this.labelState.text = "未开始";
                    if (Global.userData.userType == UserData.UserType.Teacher)
                    {
                        this.btnEnter.SetActive(false);
                        this.labelCountdown.transform.localPosition = new Vector3(580f, 0f, 0f);
                        this.labelCountdown.gameObject.SetActive(true);
                        base.InvokeRepeating("countdown", 0f, 1f);
                    }
                    else
                    {
                        this.labelCountdown.transform.localPosition = new Vector3(580f, -60f, 0f);
                        this.labelCountdown.gameObject.SetActive(true);
                        base.InvokeRepeating("countdown", 0f, 1f);
                        // Exactly one of the three buttons shows when signup equals one of these
                        // three values. Any other value hides all three.
                        this.btnEnter.SetActive(info.signup == (byte)MatchData.MatchSignup.CannotSignup);
                        this.btnSignup.SetActive(info.signup == (byte)MatchData.MatchSignup.CanSignup);
                        this.btnCancelSignup.SetActive(info.signup == (byte)MatchData.MatchSignup.HasSignup);
                        this.sprLine.transform.localPosition = new Vector3(0f, -90f, 0f);
                    }
                }
                else if ((this.match.state == MatchData.MatchState.Waiting) || (this.match.state == MatchData.MatchState.Ready))
                {
                    // Waiting and Ready show the current stage's text. States not handled here
                    // leave the previous state text in place.
                    this.labelState.text = MatchData.getStageText(info.curStage);
                }
                else if (this.match.state == MatchData.MatchState.End)
                {
                    this.labelState.text = "已结束";
                }
                // For schools listed in Global.chgPanelSchList, the class column is hidden and the
                // count, state and book widgets shift into its space. The other branch restores
                // the default positions, so both layouts are set explicitly on every call.
                if (Global.chgPanelSchList.Contains(Global.userData.schoolID))
                {
                    this.labelClass.gameObject.SetActive(false);
                    this.labelCount.transform.localPosition = new Vector3(-226f, 0f, 0f);
                    this.labelState.transform.localPosition = new Vector3(4f, 0f, 0f);
                    this.btnBook.transform.localPosition = new Vector3(287f, 0f, 0f);
                }
                else
                {
                    this.labelClass.gameObject.SetActive(true);
                    this.labelCount.transform.localPosition = new Vector3(0f, 0f, 0f);
                    this.labelState.transform.localPosition = new Vector3(200f, 0f, 0f);
                    this.btnBook.transform.localPosition = new Vector3(380f, 0f, 0f);
                }
            }
        }

        /// <summary>
        /// Updates only the player count label. The stored match's playerCount stays unchanged.
        /// </summary>
        public void SetCount(uint num)
        {
            DelegateBridge @base = __Hotfix0_SetCount;
            if (@base != null)
            {
                @base.__Gen_Delegate_Imp16(this, num);
            }
            else
            {
                this.labelCount.text = num.ToString();
            }
        }

        /// <summary>
        /// Books without local data are skipped. Names are wrapped in 《》 and separated by newlines,
        /// so books A and B give "《A》\n《B》". If no names are found, the panel is shown with empty
        /// text.
        /// </summary>
        private void showMatchBooks(SchoolPKMatchInfo match)
        {
            DelegateBridge @base = __Hotfix0_showMatchBooks;
            if (@base != null)
            {
                @base.__Gen_Delegate_Imp2(this, match);
            }
            else
            {
                string text = string.Empty;
                foreach (int bookID in match.listBooks)
                {
                    BookData bookData = DataManager.instance.getBookData(bookID);
                    if (bookData != null)
                    {
                        if (text.Length == 0)
                        {
                            text = text + "《" + bookData.bookName + "》";
                        }
                        else
                        {
                            text = text + "\n" + "《" + bookData.bookName + "》";
                        }
                    }
                }
                ConfirmPanel.instance.show(text, 1, null, null, false, 3f, false);
            }
        }

        /// <summary>
        /// This signature is shared by the hall panel's reqSignup and by showMatchBooks, which lets
        /// downloadMatchBook run either one after the downloads.
        /// </summary>
        private delegate void downloadFunc(SchoolPKMatchInfo match);
    }
}
