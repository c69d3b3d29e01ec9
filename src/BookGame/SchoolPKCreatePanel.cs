/*
 * Runs a teacher's flow for creating a school PK match across three windows: a creator menu, a
 * creation form and a book picker. Choosing grade or class PK sets Global.matchData.matchType,
 * fills the time inputs from server time and requests the teacher's classes, which recTeacherClass
 * turns into grade toggles and class mode also turns into a class list. The select button requests
 * a book list for the chosen grade or class, downloads books that DataManager lacks one at a time,
 * then pages them into the picker, where up to six can be picked. Confirm checks the time and
 * books and sends the create request, and a reply with result 1 hides this panel and opens the
 * hall panel. Start wires handlers onto objects that Awake looks up, so it relies on Awake having
 * run first.
 */
using UnityEngine;
using BookMsg;
using System.Collections.Generic;
using System;

namespace BookGame
{
    public class SchoolPKCreatePanel : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so it refers to the most recently awakened panel.
        /// </summary>
        public static SchoolPKCreatePanel instance;

        GameObject windowCreator;
        GameObject btnCreatorBack;
        GameObject btnCreatorGradePK;
        GameObject btnCreatorClassPK;
        GameObject btnCreatorDetail;

        GameObject windowCreate;
        GameObject btnCreateBack;
        /// <summary>
        /// Found as Grade/Grade1 to Grade/Grade6; the loops in Awake, Start and recTeacherClass use
        /// this length, so at most six grades can be shown.
        /// </summary>
        UIToggle[] togCreateGrade = new UIToggle[6];
        GameObject btnSelectBook;
        /// <summary>
        /// Cells on the creation form; refreshSelectBook shows selectBooks[i] in cell i, which is
        /// why clkBook stops at six picks.
        /// </summary>
        SchoolPKBookCell[] cellCreateBook = new SchoolPKBookCell[6];
        UIInput inputCreateMonth;
        UIInput inputCreateDate;
        UIInput inputCreateHour;
        UIInput inputCreateMinute;
        GameObject btnCreateConfirm;

        GameObject goGrade;
        GameObject goClass;
        GameObject selectClass;
        GameObject btnSelectClass;
        GameObject btnClassSure;
        UIGrid gridClass;
        public GameObject prefabClassCell;

        GameObject windowBook;
        GameObject btnBookBack;
        UIInput inputBookSearch;
        GameObject btnBookSearch;
        /// <summary>
        /// Picker slots named Book1 to Book6; clkBookCancel parses the trailing digit of these
        /// names back into a list position.
        /// </summary>
        GameObject[] objBook = new GameObject[6];
        UILabel[] labelBook = new UILabel[6];
        GameObject[] btnCancelBook = new GameObject[6];
        GameObject btnBookConfirm;
        /// <summary>
        /// Every SchoolPKBookCell under Books; the array's length is the page size used by
        /// refreshBooks.
        /// </summary>
        SchoolPKBookCell[] bookCells;
        GameObject btnLastPage;
        GameObject btnNextPage;

        /// <summary>
        /// The class chosen in clkSureClass; class-mode book requests are sent only when it is set,
        /// and reset does not clear it.
        /// </summary>
        private SchoolPKTeacherClass teacherClass;
        /// <summary>
        /// Maps grade toggles (filled by recTeacherClass) and class-cell toggles (added by
        /// clkSelectClass) to their rows from the class reply.
        /// </summary>
        private Dictionary<UIToggle, SchoolPKTeacherClass> dicToggleData = new Dictionary<UIToggle, SchoolPKTeacherClass>();
        /// <summary>
        /// Null until recBookList stores a reply; reset sets it back to null.
        /// </summary>
        private List<SchoolPKBookInfo> listBooks;
        /// <summary>
        /// Search results; refreshBooks reads them instead of listBooks only while isSearch is
        /// true.
        /// </summary>
        private List<SchoolPKBookInfo> filterBooks = new List<SchoolPKBookInfo>();
        private List<SchoolPKBookInfo> selectBooks = new List<SchoolPKBookInfo>();
        /// <summary>
        /// One-based page index used by refreshBooks.
        /// </summary>
        private int page = 1;
        private bool isSearch = false;

        private void Awake()
        {
            instance = this;

            windowCreator = transform.Find("WindowCreator").gameObject;
            btnCreatorBack = windowCreator.transform.Find("BackButton").gameObject;
            btnCreatorGradePK = windowCreator.transform.Find("GradePKButton").gameObject;
            btnCreatorClassPK = windowCreator.transform.Find("ClassPKButton").gameObject;
            btnCreatorDetail = windowCreator.transform.Find("DetailButton").gameObject;

            windowCreate = transform.Find("WindowCreate").gameObject;
            btnCreateBack = windowCreate.transform.Find("BackButton").gameObject;
            for (int i = 0; i < 6; i++)
            {
                togCreateGrade[i] = windowCreate.transform.Find("Grade/Grade" + (i + 1)).GetComponent<UIToggle>();
            }
            btnSelectBook = windowCreate.transform.Find("Book/SelectButton").gameObject;
            for (int i = 0; i < 6; i++)
            {
                cellCreateBook[i] = windowCreate.transform.Find("Book/BookCell" + (i + 1)).GetComponent<SchoolPKBookCell>();
            }
            inputCreateMonth = windowCreate.transform.Find("Time/MonthInput").GetComponent<UIInput>();
            inputCreateDate = windowCreate.transform.Find("Time/DateInput").GetComponent<UIInput>();
            inputCreateHour = windowCreate.transform.Find("Time/HourInput").GetComponent<UIInput>();
            inputCreateMinute = windowCreate.transform.Find("Time/MinuteInput").GetComponent<UIInput>();
            btnCreateConfirm = windowCreate.transform.Find("ConfirmButton").gameObject;

            goGrade = windowCreate.transform.Find("Grade").gameObject;
            goClass = windowCreate.transform.Find("Class").gameObject;
            selectClass = goClass.transform.Find("SelectClass").gameObject;
            btnSelectClass = goClass.transform.Find("SelectBtn").gameObject;
            gridClass = selectClass.transform.Find("Scroll View/Grid").GetComponent<UIGrid>();
            btnClassSure = selectClass.transform.Find("SureBtn").gameObject;

            windowBook = transform.Find("WindowBook").gameObject;
            btnBookBack = windowBook.transform.Find("BackButton").gameObject;
            inputBookSearch = windowBook.transform.Find("SearchInput").GetComponent<UIInput>();
            btnBookSearch = windowBook.transform.Find("SearchInput/SearchButton").gameObject;
            for (int i = 0; i < 6; i++)
            {
                objBook[i] = windowBook.transform.Find("Selection/Book" + (i + 1)).gameObject;
                labelBook[i] = objBook[i].transform.Find("BookName").GetComponent<UILabel>();
                btnCancelBook[i] = objBook[i].transform.Find("CancelButton").gameObject;
            }
            btnBookConfirm = windowBook.transform.Find("ConfirmButton").gameObject;
            // GetComponentsInChildren returns cells in hierarchy order, which fixes the order
            // books fill on each page, and with no argument it skips cells inactive at this point.
            bookCells = windowBook.transform.Find("Books").GetComponentsInChildren<SchoolPKBookCell>();
            btnLastPage = windowBook.transform.Find("Books/LastPageButton").gameObject;
            btnNextPage = windowBook.transform.Find("Books/NextPageButton").gameObject;

        }
        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(btnCreatorBack).onClick = clkCreatorBack;
            UIEventListener.Get(btnCreatorGradePK).onClick = clkCreatorGradePK;
            UIEventListener.Get(btnCreatorClassPK).onClick = clkCreatorClassPK;
            UIEventListener.Get(btnCreatorDetail).onClick = clkCreatorDetail;

            UIEventListener.Get(btnCreateBack).onClick = clkCreateBack;
            UIEventListener.Get(btnSelectBook).onClick = clkCreateSelect;
            UIEventListener.Get(btnCreateConfirm).onClick = clkCreateConfirm;
            for (int i = 0; i < 6; i++)
            {
                // Every grade toggle change calls refresh, so books and class chosen for the
                // previous grade are dropped; setting a toggle's value from code, as
                // recTeacherClass does, also fires it.
                EventDelegate.Add(togCreateGrade[i].onChange, refresh);
            }

            UIEventListener.Get(btnBookBack).onClick = clkBookBack;
            UIEventListener.Get(btnBookSearch).onClick = clkBookSearch;
            UIEventListener.Get(btnBookConfirm).onClick = clkBookConfirm;
            for (int i = 0; i < 6; i++) { UIEventListener.Get(btnCancelBook[i]).onClick = clkBookCancel; }
            // The page lambdas do not bound page themselves; refreshBooks hides the previous
            // button on page 1 and the next button on the last page, which keeps page in range.
            UIEventListener.Get(btnLastPage).onClick = (GameObject go) => { page--; refreshBooks(); };
            UIEventListener.Get(btnNextPage).onClick = (GameObject go) => { page++; refreshBooks(); };

            UIEventListener.Get(btnSelectClass).onClick = clkSelectClass;
            UIEventListener.Get(btnClassSure).onClick = clkSureClass;

            // Each reply id is routed to its handler; the three handlers carry the class list, the
            // book list and the create result.
            MessageManager.register(13400, recTeacherClass);
            MessageManager.register(13401, recBookList);
            MessageManager.register(13402, recCreateMatch);
        }

        /// <summary>
        /// Shows only the creator menu; hiding the panel also runs reset so a later visit starts
        /// without chosen books.
        /// </summary>
        public void showPanel(bool bShow)
        {
            windowCreator.SetActive(bShow);
            windowCreate.SetActive(false);
            windowBook.SetActive(false);
            if (bShow)
            {
                Global.curPanel = gameObject;
                BgManager.instance.show(BgManager.BgTex.Pvp);
                // Grade PK is offered only when schoolType is not 1.
                if(Global.userData.schoolType == 1)
                {
                    btnCreatorGradePK.SetActive(false);
                }
                else
                {
                    btnCreatorGradePK.SetActive(true);
                }
            }
            else
            {
                reset();
            }
        }

        /// <summary>
        /// Clears book state and hides all book cells and picker slots; listClass, teacherClass and
        /// the time inputs are left as they are.
        /// </summary>
        void reset()
        {
            filterBooks.Clear();
            isSearch = false;
            selectBooks.Clear();
            listBooks = null;
            foreach (var item in cellCreateBook) { item.gameObject.SetActive(false); }
            foreach (var item in objBook) { item.SetActive(false); }
            btnSelectBook.SetActive(true);
        }

        void refresh()
        {
            reset();
            // Restores the class button's placeholder label; if the class list is open it is
            // rebuilt for the newly chosen grade.
            btnSelectClass.transform.Find("Label").GetComponent<UILabel>().text = "选择班级";
            if (selectClass.activeInHierarchy) clkSelectClass(btnSelectClass);

        }

        private void reqTeacherClass()
        {
            ReqSchoolPKTeacherClass msg = new ReqSchoolPKTeacherClass();
            msg.userId = (uint)Global.userData.userID;
            NetManager.instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
        }


        private List<SchoolPKTeacherClass> listClass = new List<SchoolPKTeacherClass>();
        private List<SchoolPKTeacherClass> listGrade = new List<SchoolPKTeacherClass>();
        /// <summary>
        /// Rebuilds the grade toggles from the reply; the class rows stay in listClass for
        /// clkSelectClass to filter by grade.
        /// </summary>
        private void recTeacherClass(int id, byte[] data)
        {
            RecSchoolPKTeacherClass rec = new RecSchoolPKTeacherClass(data);
            listClass = rec.listClass;
            dicToggleData.Clear();
            foreach (var item in togCreateGrade)
            {
                item.gameObject.SetActive(false);
            }
            listGrade.Clear();
            // Keeps the first row of each run of equal gradeNo, so grades must arrive grouped:
            // gradeNo 1,1,2,2,3 gives three entries for grades 1, 2 and 3, while 1,2,1 would give
            // three entries with grade 1 twice.
            for (int i = 0; i < listClass.Count; i++)
            {
                if (i > 0)
                {
                    if (listClass[i - 1].gradeNo == listClass[i].gradeNo) continue;
                }
                listGrade.Add(listClass[i]);
            }

            for (int i = 0; i < togCreateGrade.Length; i++)
            {
                UIToggle tog = togCreateGrade[i];
                // Grades beyond the sixth toggle are dropped.
                if (i >= listGrade.Count) break;
                if (Global.userData.schoolType == 1)
                {
                    // For schoolType 1 the label comes from Global.specialGrade at gradeNo minus
                    // 3: gradeNo 5 uses entry 2, while gradeNo 7 gives 4 and leaves that toggle
                    // hidden and without a mapping.
                    int num = listGrade[i].gradeNo - 3;
                    if (num < 4)
                    {
                        tog.transform.Find("Label").GetComponent<UILabel>().text = Global.specialGrade[num];
                    }
                    else
                    {
                        continue;
                    }
                }
                else
                {
                    tog.transform.Find("Label").GetComponent<UILabel>().text = Global.getNumber(listGrade[i].gradeNo) + "年级";
                }
                tog.gameObject.SetActive(true);
                dicToggleData[tog] = listGrade[i];
            }
            // Switching on the first toggle fires its onChange, so refresh runs once the toggles
            // are rebuilt.
            if (listClass.Count > 0)
            {
                togCreateGrade[0].value = true;
            }
        }

        void clkCreatorBack(GameObject go)
        {
            // Backing out of the creator menu logs the user out rather than returning to another
            // panel.
            Global.logOut();
        }

        void clkCreatorClassPK(GameObject go)
        {
            btnSelectClass.transform.Find("Label").GetComponent<UILabel>().text = "选择班级";
            listClass.Clear();
            Global.matchData.matchType = MatchData.MatchType.Class;
            windowCreator.SetActive(false);
            windowCreate.SetActive(true);
            goGrade.SetActive(true);
            // Class mode places the grade row higher (358) than grade mode (280), leaving room for
            // the class section below it.
            goGrade.transform.localPosition = new Vector3(0, 358, 0);
            // Evaluates to true here because matchType was set to Class just above.
            goClass.SetActive(Global.matchData.matchType == MatchData.MatchType.Class);
            selectClass.SetActive(false);
            inputCreateMonth.value = Global.serverTime.Month.ToString();
            inputCreateDate.value = Global.serverTime.Day.ToString();
            inputCreateHour.value = Global.serverTime.Hour.ToString();
            inputCreateMinute.value = Global.serverTime.Minute.ToString();
            // The reply reaches recTeacherClass, which fills the grade toggles.
            reqTeacherClass();
        }

        void clkCreatorGradePK(GameObject go)
        {
            Global.matchData.matchType = MatchData.MatchType.Grade;
            windowCreator.SetActive(false);
            windowCreate.SetActive(true);
            // With matchType set to Grade, the grade section shows and the class section hides.
            goGrade.SetActive(Global.matchData.matchType == MatchData.MatchType.Grade);
            goClass.SetActive(Global.matchData.matchType == MatchData.MatchType.Class);
            goGrade.transform.localPosition = new Vector3(0, 280, 0);
            inputCreateMonth.value = Global.serverTime.Month.ToString();
            inputCreateDate.value = Global.serverTime.Day.ToString();
            inputCreateHour.value = Global.serverTime.Hour.ToString();
            inputCreateMinute.value = Global.serverTime.Minute.ToString();
            reqTeacherClass();
        }

        void clkCreatorDetail(GameObject go)
        {
            windowCreator.SetActive(false);
            SchoolPKHallPanel.instance.showPanel(true);
        }

        /// <summary>
        /// Clears the same book state as reset, plus the class list and the class button label, and
        /// returns to the creator menu.
        /// </summary>
        void clkCreateBack(GameObject go)
        {
            btnSelectClass.transform.Find("Label").GetComponent<UILabel>().text = "选择班级";
            listClass.Clear();
            windowCreate.SetActive(false);
            windowCreator.SetActive(true);
            filterBooks.Clear();
            isSearch = false;
            selectBooks.Clear();
            listBooks = null;
            foreach (var item in cellCreateBook) { item.gameObject.SetActive(false); }
            foreach (var item in objBook) { item.SetActive(false); }
            btnSelectBook.SetActive(true);
        }

        void clkCreateSelect(GameObject go)
        {
            ReqSchoolPKBookList reqSchoolPKBookList = new ReqSchoolPKBookList();
            // The match type enum is sent as a byte, the same way clkCreateConfirm sends it.
            reqSchoolPKBookList.type = (byte)Global.matchData.matchType;
            if (Global.matchData.matchType == MatchData.MatchType.Class)
            {
                // In class mode nothing is requested until clkSureClass has stored a class.
                if (teacherClass != null)
                {
                    reqSchoolPKBookList.gradeNo = teacherClass.gradeNo;
                    reqSchoolPKBookList.classId = teacherClass.classId;
                }
                else return;
            }
            else
            {
                // Grade mode uses the first switched-on toggle that has a mapping; classId 0
                // stands for the whole grade in this request.
                foreach (var item in togCreateGrade)
                {
                    if (item.value && dicToggleData.ContainsKey(item))
                    {
                        reqSchoolPKBookList.gradeNo = dicToggleData[item].gradeNo;
                        reqSchoolPKBookList.classId = 0;
                        break;
                    }
                }
            }
            NetManager.instance.sendMessage(reqSchoolPKBookList, SEVER_TYPE.GAME_SERVER);
        }

        /// <summary>
        /// Stores the book list, then either opens the picker at once or first downloads the books
        /// not yet in DataManager.instance.bookData.
        /// </summary>
        void recBookList(int id, byte[] data)
        {
            RecSchoolPKBookList rec = new RecSchoolPKBookList(data);
            listBooks = rec.listBooks;
            List<int> books = new List<int>();
            foreach (var item in listBooks)
            {
                if (!DataManager.instance.bookData.ContainsKey((int)item.bookID))
                    books.Add((int)item.bookID);
            }
            if (books.Count > 0)
            {
                // The progress dialog starts at 1 of the number of books to fetch, and
                // queueDownload updates it.
                ConfirmPanel.instance.show("正在下载书目 1/" + books.Count, 0, null, null, false, 0, false);
                queueDownload(books, 0);
            }
            else
            {
                windowCreate.SetActive(false);
                windowBook.SetActive(true);
                page = 1;
                refreshBooks();
            }
        }

        /// <summary>
        /// Downloads books[index] and increments index before the callbacks run, so they see how
        /// many downloads have finished. With three books: index 0 fetches books[0], the callback
        /// sees 1, shows 2/3 and recurses; after books[2] it sees 3, equal to Count, hides the
        /// dialog and opens the picker on page 1. Both callbacks passed to downloadBook advance the
        /// queue; only the first updates the dialog text.
        /// </summary>
        void queueDownload(List<int> books, int index)
        {
            BookManager.instance.downloadBook(books[index++], () =>
            {
                DebugManager.instance.addLog("queueDownload " + index + "/" + books.Count);
                ConfirmPanel.instance.show("正在下载书目 " + (index + 1) + "/" + books.Count, 0, null, null, false, 0, false);
                if (index == books.Count)
                {
                    ConfirmPanel.instance.hide(false);
                    windowCreate.SetActive(false);
                    windowBook.SetActive(true);
                    page = 1;
                    refreshBooks();
                }
                else queueDownload(books, index);
            }
            , () =>
            {
                if (index == books.Count)
                {
                    ConfirmPanel.instance.hide(false);
                    windowCreate.SetActive(false);
                    windowBook.SetActive(true);
                    page = 1;
                    refreshBooks();
                }
                else queueDownload(books, index);
            }
            );
        }
        /// <summary>
        /// Repeats the first download callback's steps for an index that already points past the
        /// finished book.
        /// </summary>
        void netBook(List<int> books, int index)
        {
            DebugManager.instance.addLog("queueDownload " + index + "/" + books.Count);
            ConfirmPanel.instance.show("正在下载书目 " + (index + 1) + "/" + books.Count, 0, null, null, false, 0, false);
            if (index == books.Count)
            {
                ConfirmPanel.instance.hide(false);
                windowCreate.SetActive(false);
                windowBook.SetActive(true);
                page = 1;
                refreshBooks();
            }
            else queueDownload(books, index);
        }

        /// <summary>
        /// Finds the grade from the first switched-on grade toggle; a gradeNo of 0 counts as no
        /// grade and leaves the list closed.
        /// </summary>
        void clkSelectClass(GameObject go)
        {
            int grade = 0;
            foreach (var item in togCreateGrade)
            {
                if (item.value && dicToggleData.ContainsKey(item))
                {
                    grade = dicToggleData[item].gradeNo;
                    break;
                }
            }

            if (grade == 0) return;
            selectClass.SetActive(true);
            var list = gridClass.GetChildList();
            // Old class cells are destroyed before the list is rebuilt for the current grade.
            foreach (var item in list) { UnityEngine.Object.Destroy(item.gameObject); }

            for (int i = 0; i < listClass.Count; i++)
            {
                if (listClass[i].gradeNo == grade)
                {
                    // One cell per class row of this grade; with schoolType 1 the label is the
                    // grade name, and when gradeNo minus 3 is 4 or more the cell keeps no label
                    // and gets no mapping.
                    GameObject obj = NGUITools.AddChild(gridClass.gameObject, prefabClassCell);
                    if (Global.userData.schoolType == 1)
                    {
                        int num = grade - 3;
                        if (num < 4)
                        {
                            obj.transform.Find("Label").GetComponent<UILabel>().text = Global.specialGrade[num];
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        // Label is grade, 年, class and 班, for example gradeNo 3 and classNo 2 give
                        // 3年2班.
                        obj.transform.Find("Label").GetComponent<UILabel>().text = listClass[i].gradeNo + "年" + listClass[i].classNo + "班";
                    }
                    dicToggleData[obj.GetComponent<UIToggle>()] = listClass[i];
                }
            }
            // Asks the grid to lay out its new children and scrolls the list back to its start.
            gridClass.repositionNow = true;
            gridClass.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// Stores the first switched-on cell that has a mapping as teacherClass and labels the
        /// class button with it; the list closes even if no cell is on, keeping any earlier
        /// teacherClass.
        /// </summary>
        void clkSureClass(GameObject go)
        {
            foreach (Transform item in gridClass.transform)
            {
                var tog = item.GetComponent<UIToggle>();
                if (tog != null && tog.value && dicToggleData.ContainsKey(tog))
                {
                    teacherClass = dicToggleData[tog];
                    // With schoolType 1 the button shows the grade name; when gradeNo minus 3 is 4
                    // or more, teacherClass is already set and the loop moves on to later cells.
                    if (Global.userData.schoolType == 1)
                    {
                        int num = teacherClass.gradeNo - 3;
                        if (num < 4)
                        {
                            btnSelectClass.transform.Find("Label").GetComponent<UILabel>().text = Global.specialGrade[num];
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        btnSelectClass.transform.Find("Label").GetComponent<UILabel>().text = dicToggleData[tog].gradeNo + "年" + dicToggleData[tog].classNo + "班";
                    }
                    break;
                }
            }
            selectClass.SetActive(false);
        }

        void clkCreateConfirm(GameObject go)
        {
            // Empty fields are rejected before any value is parsed.
            if (inputCreateMonth.value.Length == 0 || inputCreateDate.value.Length == 0 ||
                inputCreateHour.value.Length == 0 || inputCreateMinute.value.Length == 0)
            {
                ConfirmPanel.instance.show("请输入时间", 1);
                return;
            }
            // Each field is range checked on its own; day up to 31 lets month 2 day 30 through,
            // which TryParse then rejects.
            int month = int.Parse(inputCreateMonth.value);
            if (month < 1 || month > 12)
            {
                ConfirmPanel.instance.show("无效的月份", 1);
                return;
            }
            int day = int.Parse(inputCreateDate.value);
            if (day < 1 || day > 31)
            {
                ConfirmPanel.instance.show("无效的日期", 1);
                return;
            }
            int hour = int.Parse(inputCreateHour.value);
            if (hour < 0 || hour > 23)
            {
                ConfirmPanel.instance.show("无效的小时", 1);
                return;
            }
            int minute = int.Parse(inputCreateMinute.value);
            if (minute < 0 || minute > 59)
            {
                ConfirmPanel.instance.show("无效的分钟", 1);
                return;
            }
            DateTime time;
            // The server year is joined with the typed values as year-month-day hour:minute:00,
            // and a date that does not exist fails to parse.
            if (!DateTime.TryParse(Global.serverTime.Year + "-" + month + "-" + day + " " + hour + ":" + minute + ":00", out time))
            {
                ConfirmPanel.instance.show("非法日期，请重新输入", 1);
                return;
            }
            // Books are checked only after the time is valid.
            if (selectBooks.Count == 0)
            {
                ConfirmPanel.instance.show("请选择比赛书目", 1);
                return;
            }

            ReqSchoolPKCreateMatch req = new ReqSchoolPKCreateMatch();
            req.type = (byte)Global.matchData.matchType;
            foreach (var item in selectBooks)
            {
                req.listBooks.Add(item.bookID);
            }
            // Sent as a 14-digit year, month, day, hour, minute, second string, so month 3 day 5
            // at 9:07 gives the year followed by 0305090700.
            req.time = time.ToString("yyyyMMddHHmmss");
            if (Global.matchData.matchType == MatchData.MatchType.Class)
            {
                // Class mode reads classId from the switched-on cell in the grid, not from
                // teacherClass; grade mode sends gradeId, not gradeNo.
                foreach (Transform item in gridClass.transform)
                {
                    var tog = item.GetComponent<UIToggle>();
                    if (tog != null && tog.value && dicToggleData.ContainsKey(tog))
                    {
                        req.gradeclassId = dicToggleData[tog].classId;
                        break;
                    }
                }
            }
            else
            {
                foreach (var item in togCreateGrade)
                {
                    if (item.value && dicToggleData.ContainsKey(item))
                    {
                        req.gradeclassId = dicToggleData[item].gradeId;
                        break;
                    }
                }
            }
            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }

        void recCreateMatch(int id, byte[] data)
        {
            RecSchoolPKCreateMatch rec = new RecSchoolPKCreateMatch(data);
            // Result 1 counts as created; any other result shows the server's message and keeps
            // the form open.
            if (rec.result == 1)
            {
                // showPanel(false) runs reset, so the chosen books are cleared before the hall
                // opens.
                showPanel(false);
                SchoolPKHallPanel.instance.showPanel(true);
            }
            else
            {
                ConfirmPanel.instance.show(rec.msg, 1);
            }
        }

        /// <summary>
        /// The select button stays visible only while no book is chosen; cells past the chosen
        /// count stay hidden, and each cell gets a click callback that does nothing.
        /// </summary>
        void refreshSelectBook()
        {
            btnSelectBook.SetActive(selectBooks.Count == 0);
            foreach (var item in cellCreateBook)
            {
                item.gameObject.SetActive(false);
            }
            for (int i = 0; i < selectBooks.Count; i++)
            {
                cellCreateBook[i].setBook(selectBooks[i], (SchoolPKBookInfo b) => { });
            }
        }

        /// <summary>
        /// Returns to the form without redrawing its book cells, though selectBooks keeps the
        /// picks; the time inputs are refilled from server time, replacing any typed values.
        /// </summary>
        void clkBookBack(GameObject go)
        {
            windowBook.SetActive(false);
            windowCreate.SetActive(true);
            inputCreateMonth.value = Global.serverTime.Month.ToString();
            inputCreateDate.value = Global.serverTime.Day.ToString();
            inputCreateHour.value = Global.serverTime.Hour.ToString();
            inputCreateMinute.value = Global.serverTime.Minute.ToString();
        }

        void clkBookSearch(GameObject go)
        {
            // Empty search text turns isSearch off so the full list shows again; matching is a
            // case-sensitive substring test on bookName.
            filterBooks.Clear();
            isSearch = inputBookSearch.value.Length > 0;
            if (inputBookSearch.value.Length > 0)
            {
                foreach (var item in listBooks)
                {
                    if (item.bookName.Contains(inputBookSearch.value))
                    {
                        filterBooks.Add(item);
                    }
                }
            }
            page = 1;
            refreshBooks();
        }

        void clkBookConfirm(GameObject go)
        {
            windowBook.SetActive(false);
            windowCreate.SetActive(true);
            refreshSelectBook();
        }

        void refreshBooks()
        {
            // Frees assets no longer referenced before the cells are refilled.
            Resources.UnloadUnusedAssets();
            int BOOK_COUNT = bookCells.Length;
            if (!isSearch)
            {
                for (int i = 0; i < BOOK_COUNT; i++)
                {
                    bookCells[i].clear();
                    // With eight cells, page 2 covers positions 8 to 15 and cells past the list's
                    // end stay cleared; with 17 books, page 2 shows next because 16 is less than
                    // 17, and page 3 hides it because 24 is not.
                    int index = (page - 1) * BOOK_COUNT + i;
                    if (listBooks.Count > index)
                    {
                        bookCells[i].setSchoolPkBook(listBooks[index], clkBook);
                    }
                }
                btnNextPage.SetActive(page * BOOK_COUNT < listBooks.Count);
            }
            else
            {
                for (int i = 0; i < BOOK_COUNT; i++)
                {
                    bookCells[i].clear();
                    int index = (page - 1) * BOOK_COUNT + i;
                    if (filterBooks.Count > index)
                    {
                        bookCells[i].setSchoolPkBook(filterBooks[index], clkBook);
                    }
                }
                btnNextPage.SetActive(page * BOOK_COUNT < filterBooks.Count);
            }
            btnLastPage.SetActive(page > 1);
        }

        /// <summary>
        /// Ignores clicks once six books are chosen or when the list already contains the book,
        /// then redraws every picker slot so slot i matches selectBooks[i].
        /// </summary>
        void clkBook(BookMsg.SchoolPKBookInfo book)
        {
            if (selectBooks.Count == 6) return;
            if (selectBooks.Contains(book)) return;
            selectBooks.Add(book);
            foreach (var item in objBook)
            {
                item.SetActive(false);
            }
            for (int i = 0; i < selectBooks.Count; i++)
            {
                objBook[i].SetActive(true);
                labelBook[i].text = selectBooks[i].bookName;
            }
        }

        /// <summary>
        /// The slot number comes from the last character of the parent's name: Book3 gives 3 and
        /// removes entry 2. A slot past the chosen count is ignored, and redrawing moves later
        /// books up one slot.
        /// </summary>
        void clkBookCancel(GameObject go)
        {
            string name = go.transform.parent.name;
            int index = int.Parse(name.Substring(name.Length - 1, 1));
            if (selectBooks.Count < index) return;
            selectBooks.RemoveAt(index - 1);
            foreach (var item in objBook)
            {
                item.SetActive(false);
            }
            for (int i = 0; i < selectBooks.Count; i++)
            {
                objBook[i].SetActive(true);
                labelBook[i].text = selectBooks[i].bookName;
            }
        }
    }
}
