/*
 * Drives a Unity panel for one school PK match: a row of stage tabs built from match.allStage and,
 * for the selected stage, a preliminary ranking by class or by student, a list of group rooms, or
 * a semifinal/final bracket with a detail window per pairing. Server replies registered in Start
 * are cached per matchId in dicSelection and dicElimination and read back through curSelection and
 * curElimination, which key on match and selStage. Score pushes edit those cached entries in place
 * and redraw whichever window is open. Begin messages hand play to AnswerPanel or Pvp11Panel,
 * whose callbacks reopen this panel through showPanel(true).
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BookMsg;
using System.Globalization;

namespace BookGame
{
    /// <summary>
    /// Scene-bound panel. Awake must run before Start, because Start wires listeners onto the
    /// objects Awake finds. match must be assigned before most handlers run, since they read it
    /// directly.
    /// </summary>
    public class SchoolPKMatchPanel : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so it returns the component that woke most recently.
        /// </summary>
        public static SchoolPKMatchPanel instance;

        //Window
        GameObject window;
        GameObject btnRank;     // 排行榜入口
        GameObject btnBack;     // 放弃比赛
        UILabel labelTitle;
        GameObject btnBook;

        /// <summary>
        /// One stage tab. stage holds byte.MaxValue until refreshStage parses an allStage entry
        /// into it. A tab left unfilled therefore matches selStage in the tab loops of onMatchState
        /// and backShowPanel only if selStage is also byte.MaxValue.
        /// </summary>
        private class StageCell
        {
            public GameObject goCell;           // Round
            public UILabel labelBg;             // Round/Bg/Label
            public GameObject btnStage;         // Round/Button
            public UILabel labelStage;          // Round/Button/Label
            public byte stage = byte.MaxValue;
        }
        /// <summary>
        /// Fixed at six tabs, found in Awake as Round1 to Round6. refreshStage refuses an allStage
        /// list with more entries than this.
        /// </summary>
        StageCell[] stageCell = new StageCell[6];

        /// <summary>
        /// Match whose data the panel shows. showPanel, backShowPanel, both selection refreshers
        /// and the begin callbacks reassign it from Global.matchData.getMatch(0). Most handlers
        /// dereference it directly.
        /// </summary>
        private SchoolPKMatchInfo match;
        /// <summary>
        /// Stage whose view is open. clkStage, onMatchState and backShowPanel set it.
        /// curElimination keys on it, and reqElimination and reqEliminationDetail send it to the
        /// server.
        /// </summary>
        private byte selStage;

        // Selection
        GameObject windowSelection;
        GameObject goClass;
        UIGrid gridClass;
        public GameObject prefabClassCell;
        /// <summary>
        /// Per-class aggregate built by statisticSelectionClass. score and time first collect sums
        /// over the class's students and are then replaced by integer averages. classNo gives the
        /// displayed class name, and classId is the filter used when a class row is opened.
        /// </summary>
        private class ClassCell
        {
            public uint classId;
            public uint classNo;
            public ushort playerCount;
            public int score;
            public int time;
        }

        GameObject goStudent;
        UIGrid gridStudent;
        public GameObject prefabStudentCell;

        /// <summary>
        /// Pending redraw. It is set to refreshGradeElimination when the detail window has nothing
        /// to list yet, or after a PvP game while the match is in the semifinal or final.
        /// recElimination calls it once with null, so refreshGradeElimination picks the viewer's
        /// own schedule, and then clears it.
        /// </summary>
        Action<SchoolPKScheduleInfo> showElimination;

        /// <summary>
        /// Reassigned from curSelection.listSelection before use, so it refers to the cached
        /// reply's list itself and not a copy.
        /// </summary>
        List<SchoolPKSelectionInfo> listSelection = new List<SchoolPKSelectionInfo>();
        /// <summary>
        /// Rebuilt from scratch on every statisticSelectionClass call.
        /// </summary>
        List<ClassCell> listSelectionClass = new List<ClassCell>();
        /// <summary>
        /// 0 makes the school-match selection view show the class list; a class id makes
        /// refreshSelectionStudent show only that class's students. clkStage resets it to 0 for
        /// school matches on the preliminary tab, and showPanel(false) resets it too.
        /// </summary>
        uint selectionClassId = 0;
        /// <summary>
        /// Either the same list as listSelection, when no class filter applies, or a new filtered
        /// list built by refreshSelectionStudent.
        /// </summary>
        List<SchoolPKSelectionInfo> listSelectionStudent;

        /// <summary>
        /// Set when the viewer's school PvP game ends in a draw, so its result popup is deferred.
        /// showPkResult shows the popup once a redrawn room for this user carries a winner, then
        /// clears the flag.
        /// </summary>
        bool isBackToPanel = false;     // 是否回到主界面

        // Schedule
        GameObject windowSchedule;
        /// <summary>
        /// One bracket slot. ucid holds a user id in personal matches and a class id in school
        /// matches, the same kind of id as the schedule it was filled from.
        /// </summary>
        private class FinalCell
        {
            public GameObject btnCell;
            public UILabel labelName;
            public GameObject goWin;
            public GameObject goLose;
            public UISprite spriteRank;

            public uint ucid;

            /// <summary>
            /// Empties the slot. The collider is disabled so an empty slot ignores clicks, and the
            /// name, id, win/lose marks and crown are cleared. Only semifinal slots own a crown
            /// sprite, hence that null check.
            /// </summary>
            public void reset()
            {
                if (btnCell != null)
                {
                    btnCell.GetComponent<BoxCollider>().enabled = false;
                }
                if (labelName != null)
                {
                    labelName.text = string.Empty;
                }
                ucid = 0;
                goWin.SetActive(false);
                goLose.SetActive(false);

                if (spriteRank != null)
                {
                    spriteRank.gameObject.SetActive(false);
                }
            }

            /// <summary>
            /// Fills the slot and returns whether it belongs to the viewer. For a student, the
            /// class id (school match) or user id (personal match) must equal userId; any
            /// non-student gets true. refreshSchedule uses the return value to set mySchedule, so
            /// for a non-student it ends on the last slot filled.
            /// </summary>
            public bool setName(SchoolPKMatchInfo match, uint userId, int classNo)
            {
                ucid = userId;
                btnCell.GetComponent<BoxCollider>().enabled = true;
                if (match.matchType == MatchData.Match_Type_School)
                {
                    // School matches name the slot from the match's grade and the schedule's class
                    // number, not from a name sent by the server.
                    labelName.text = Global.getClass(match.gradeNo, classNo);
                    if(Global.userData.userType == UserData.UserType.Student)
                    {
                        return (Global.userData.classID == userId);
                    }
                    return true;
                }
                else
                {
                    // If the player is not in the match cache, the label keeps its old text, which
                    // is empty after reset().
                    var player = Global.matchData.getPlayer(match.matchId, userId);
                    if (player != null)
                    {
                        labelName.text = player.userName;
                    }
                    if (Global.userData.userType == UserData.UserType.Student)
                    {
                        return (Global.userData.userID == userId);
                    }
                    return true;
                }
            }

            public void setWin(bool win)
            {
                goWin.SetActive(win);
                goLose.SetActive(!win);
            }

            /// <summary>
            /// Shows a crown for the top three ids, checked in the order first, second, third. For
            /// example, with userclassId 7, first 3, second 7 and third 9, the second crown is
            /// chosen. An id that matches none of them hides the sprite, and final slots have no
            /// sprite and return at once.
            /// </summary>
            public void setRank(uint userclassId, uint first, uint second, uint third)
            {
                if(spriteRank == null)
                {
                    return;
                }
                spriteRank.gameObject.SetActive(true);
                if (userclassId == first)
                {
                    spriteRank.spriteName = "皇冠1";
                }
                else if (userclassId == second)
                {
                    spriteRank.spriteName = "皇冠2";
                }
                else if (userclassId == third)
                {
                    spriteRank.spriteName = "皇冠3";
                }
                else
                {
                    spriteRank.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Semifinal slots P1 to P4. Slots 0 and 1 show the two sides of schedule[0], and slots 2
        /// and 3 show those of schedule[1]; both refreshSchedule and the click handlers in Start
        /// use this layout.
        /// </summary>
        FinalCell[] semifinalCell = new FinalCell[4];
        /// <summary>
        /// Final slots P1 and P2, which hold side 1 and side 2 of the final schedule.
        /// </summary>
        FinalCell[] finalCell = new FinalCell[2];
        UILabel labelChampion;
        GameObject goChampion;

        // 班级选好了，选择班级
        bool isGradeToClass = false;

        /// <summary>
        /// Maps matchId to stage to elimination reply. Final-stage replies are stored under the
        /// Stage_Semifinal key, so the semifinal and final tabs share one entry that holds both
        /// rounds' schedules.
        /// </summary>
        Dictionary<uint, Dictionary<uint, RecSchoolPKElimination>> dicElimination = new Dictionary<uint, Dictionary<uint, RecSchoolPKElimination>>();
        /// <summary>
        /// One selection reply per matchId, replaced whole by recSelection.
        /// </summary>
        Dictionary<uint, RecSchoolPKSelection> dicSelection = new Dictionary<uint, RecSchoolPKSelection>();

        SchoolPKScheduleInfo mySchedule;        // 我的对战信息
        /// <summary>
        /// Looks up the cached reply for match and selStage, with Stage_Final reading the
        /// Stage_Semifinal entry; for example, selStage Final on match 5 reads
        /// dicElimination[5][Stage_Semifinal]. A missing match or stage logs a warning and yields
        /// null.
        /// </summary>
        RecSchoolPKElimination curElimination
        {
            get
            {
                if (dicElimination.ContainsKey(match.matchId))
                {
                    if (selStage == MatchData.Stage_Final)
                    {
                        if (dicElimination[match.matchId].ContainsKey(MatchData.Stage_Semifinal))
                        {
                            return dicElimination[match.matchId][MatchData.Stage_Semifinal];
                        }
                        else
                        {
                            DebugManager.instance.addWarining("curElimination don't find this stage");
                        }
                    }
                    else
                    {
                        if (dicElimination[match.matchId].ContainsKey(selStage))
                        {
                            return dicElimination[match.matchId][selStage];
                        }
                        else
                        {
                            DebugManager.instance.addWarining("curElimination don't find this stage");
                        }
                    }
                }
                else
                {
                    DebugManager.instance.addWarining("curElimination don't find this match");
                }
                return null;
            }
        }
        /// <summary>
        /// Schedule shown in the detail window. recEliminationDetail and onEliminationScore redraw
        /// it, and refreshGradeElimination keeps the previous value when it cannot find the
        /// viewer's schedule.
        /// </summary>
        SchoolPKScheduleInfo curSchedule;       // 点击GradeEliminationCell对应的阶段
        /// <summary>
        /// Null while no selection reply is cached for the current match.
        /// </summary>
        RecSchoolPKSelection curSelection
        {
            get
            {
                if (dicSelection.ContainsKey(match.matchId))
                {
                    return dicSelection[match.matchId];
                }
                return null;
            }
        }

        // WindowClassElimination
        GameObject windowClassElimination;
        UIGrid gridClassElimination;
        public GameObject prefabClassElimination;

        // WindowGradeElimination
        GameObject windowGradeElimination;
        GameObject btnGradeEliminationBack;
        UIGrid gridGradeElimination;
        public GameObject prefabGradeElimination;
        UILabel labelGradeEliminationClass1;
        UILabel labelGradeEliminationScore1;
        UILabel labelGradeEliminationClass2;
        UILabel labelGradeEliminationScore2;
        UILabel labelNum;
        GameObject gradeWin1;
        GameObject gradeWin2;

        /// <summary>
        /// Caches child references by fixed hierarchy paths. Transform.Find returns null for a
        /// missing path, so a renamed node throws here at startup rather than later.
        /// </summary>
        void Awake()
        {
            instance = this;

            window = transform.Find("Window").gameObject;
            btnRank = window.transform.Find("RankButton").gameObject;
            btnBack = window.transform.Find("BackButton").gameObject;
            labelTitle = window.transform.Find("Title").GetComponent<UILabel>();
            btnBook = window.transform.Find("BookButton").gameObject;

            for (int i = 0; i < stageCell.Length; i++)
            {
                // Tab i lives at Stage/Round(i+1), so index 0 is Stage/Round1.
                Transform round = window.transform.Find("Stage/Round" + (i + 1));
                stageCell[i] = new StageCell();
                stageCell[i].goCell = round.gameObject;
                stageCell[i].labelBg = round.Find("Bg/Label").GetComponent<UILabel>();
                stageCell[i].btnStage = round.Find("StageButton").gameObject;
                stageCell[i].labelStage = round.Find("StageButton/Label").GetComponent<UILabel>();
            }

            // Selection
            windowSelection = transform.Find("WindowSelection").gameObject;
            goClass = windowSelection.transform.Find("Class").gameObject;
            gridClass = windowSelection.transform.Find("Class/ScrollView/Grid").GetComponent<UIGrid>();
            goStudent = windowSelection.transform.Find("Student").gameObject;
            gridStudent = windowSelection.transform.Find("Student/ScrollView/Grid").GetComponent<UIGrid>();

            // Schedule
            windowSchedule = transform.Find("WindowSchedule").gameObject;
            // Semifinal slots include a Rank crown sprite. The final slots below do not, so their
            // spriteRank stays null and setRank and reset skip it.
            for (int i = 0; i < semifinalCell.Length; i++)
            {
                Transform p = windowSchedule.transform.Find("Semifinal/P" + (i + 1));
                semifinalCell[i] = new FinalCell();
                semifinalCell[i].btnCell = p.gameObject;
                semifinalCell[i].labelName = p.transform.Find("Label").GetComponent<UILabel>();
                semifinalCell[i].goWin = p.transform.Find("Win").gameObject;
                semifinalCell[i].goLose = p.transform.Find("Lose").gameObject;
                semifinalCell[i].spriteRank = p.transform.Find("Rank").GetComponent<UISprite>();
            }
            for (int i = 0; i < finalCell.Length; i++)
            {
                Transform p = windowSchedule.transform.Find("Final/P" + (i + 1));
                finalCell[i] = new FinalCell();
                finalCell[i].btnCell = p.gameObject;
                finalCell[i].labelName = p.transform.Find("Label").GetComponent<UILabel>();
                finalCell[i].goWin = p.transform.Find("Win").gameObject;
                finalCell[i].goLose = p.transform.Find("Lose").gameObject;
            }
            // Champion label and mark. showPanel and refreshSchedule reset them to the placeholder
            // text and hide the mark.
            labelChampion = windowSchedule.transform.Find("Champion/Champion").GetComponent<UILabel>();
            goChampion = windowSchedule.transform.Find("Champion/Win").gameObject;

            // WindowClassElimination
            windowClassElimination = transform.Find("WindowClassElimination").gameObject;
            gridClassElimination = windowClassElimination.transform.Find("ScrollView/Grid").GetComponent<UIGrid>();

            // WindowGradeElimination
            windowGradeElimination = transform.Find("WindowGradeElimination").gameObject;
            btnGradeEliminationBack = windowGradeElimination.transform.Find("BackButton").gameObject;
            gridGradeElimination = windowGradeElimination.transform.Find("ScrollView/Grid").GetComponent<UIGrid>();
            labelGradeEliminationClass1 = windowGradeElimination.transform.Find("Score/Class1").GetComponent<UILabel>();
            labelGradeEliminationScore1 = windowGradeElimination.transform.Find("Score/Score1").GetComponent<UILabel>();
            labelGradeEliminationClass2 = windowGradeElimination.transform.Find("Score/Class2").GetComponent<UILabel>();
            labelGradeEliminationScore2 = windowGradeElimination.transform.Find("Score/Score2").GetComponent<UILabel>();
            gradeWin1 = windowGradeElimination.transform.Find("Score/Win1").gameObject;
            gradeWin2 = windowGradeElimination.transform.Find("Score/Win2").gameObject;
            labelNum = windowGradeElimination.transform.Find("Score/NumLabel").GetComponent<UILabel>();
        }

        /// <summary>
        /// Wires the click handlers and server message handlers once. The lambdas read match and
        /// curElimination when clicked, not when wired.
        /// </summary>
        void Start()
        {
            // Lists the match's books one per line, each in 《》, skipping ids that DataManager has
            // no data for. With books A and B the text is 《A》, a newline, then 《B》.
            UIEventListener.Get(btnBook).onClick = (go) =>
            {
                if (match == null)
                {
                    return;
                }
                string s = string.Empty;
                foreach (int bookId in match.listBooks)
                {
                    var book = DataManager.instance.getBookData(bookId);
                    if (book == null)
                    {
                        continue;
                    }
                    if (s.Length == 0)
                    {
                        s += "《" + book.bookName + "》";
                    }
                    else
                    {
                        s += '\n' + "《" + book.bookName + "》";
                    }
                }
                ConfirmPanel.instance.show(s, 1, null, null, false, 3);
            };

            // Window
            foreach (StageCell cell in stageCell)
            {
                // All six tabs share clkStage, which finds the tab by comparing the clicked object
                // with each btnStage.
                UIEventListener.Get(cell.btnStage).onClick = clkStage;
            }

            // After a class row was opened from the class list, back returns to that list, and
            // refreshSelectionClass clears isGradeToClass. Otherwise it asks the server to leave
            // the match, and recLeaveMatch closes the panel.
            UIEventListener.Get(btnBack).onClick = (go) =>
            {
                if (isGradeToClass)
                {
                    refreshSelectionClass();
                    return;
                }
                reqLeaveMatch();
            };

            // Schedule
            UIEventListener.Get(semifinalCell[0].btnCell).onClick = (go) =>
            {
                if (curElimination != null && curElimination.listSchedule.Count > 1)
                {
                    refreshGradeElimination(curElimination.listSchedule[0]);
                }
            };
            UIEventListener.Get(semifinalCell[1].btnCell).onClick = (go) =>
            {
                if (curElimination != null && curElimination.listSchedule.Count > 1)
                {
                    refreshGradeElimination(curElimination.listSchedule[0]);
                }
            };
            UIEventListener.Get(semifinalCell[2].btnCell).onClick = (go) =>
            {
                if (curElimination != null && curElimination.listSchedule.Count > 1)
                {
                    refreshGradeElimination(curElimination.listSchedule[1]);
                }
            };
            UIEventListener.Get(semifinalCell[3].btnCell).onClick = (go) =>
            {
                if (curElimination != null && curElimination.listSchedule.Count > 1)
                {
                    refreshGradeElimination(curElimination.listSchedule[1]);
                }
            };

            // Opens the last schedule of the sorted list, chosen by count: with 4 schedules it
            // opens [3], with 3 it opens [2], with one it opens [0]. With exactly 2 schedules
            // nothing opens.
            UIEventListener.Get(finalCell[0].btnCell).onClick = (go) =>
            {
                if (curElimination != null && curElimination.listSchedule.Count == 4)
                {
                    refreshGradeElimination(curElimination.listSchedule[3]);
                }
                else if (curElimination != null && curElimination.listSchedule.Count == 3)
                {
                    refreshGradeElimination(curElimination.listSchedule[2]);
                }
                else if (curElimination != null && curElimination.listSchedule.Count == 1)
                {
                    refreshGradeElimination(curElimination.listSchedule[0]);
                }
            };
            // Same choice as the first final slot, so both final slots open the same schedule.
            UIEventListener.Get(finalCell[1].btnCell).onClick = (go) =>
            {
                if (curElimination != null && curElimination.listSchedule.Count == 4)
                {
                    refreshGradeElimination(curElimination.listSchedule[3]);
                }
                else if (curElimination != null && curElimination.listSchedule.Count == 3)
                {
                    refreshGradeElimination(curElimination.listSchedule[2]);
                }
                else if (curElimination != null && curElimination.listSchedule.Count == 1)
                {
                    refreshGradeElimination(curElimination.listSchedule[0]);
                }
            };

            // GradeElimination
            UIEventListener.Get(btnGradeEliminationBack).onClick = (go) =>
            {
                windowGradeElimination.SetActive(false);
                for(int i = 0; i < gridGradeElimination.transform.childCount; ++i)
                {
                    Destroy(gridGradeElimination.transform.GetChild(i).gameObject);
                }
            };

            // Opens the hall panel's rank window for this match, passing this panel's object.
            UIEventListener.Get(btnRank).onClick = (g) =>
            {
                SchoolPKHallPanel.instance.showRankWindow(true, gameObject, (int)match.matchId, 3);
            };

            // Handlers keyed by server message id. Each one parses the byte payload into its own
            // message type.
            MessageManager.register(13420, recSelection);
            MessageManager.register(13421, recSelectionBegin);
            MessageManager.register(23423, onSelectionScore);
            MessageManager.register(13430, recElimination);
            MessageManager.register(13431, recEliminationBegin);
            MessageManager.register(23432, onEliminationScore);
            MessageManager.register(13414, recLeaveMatch);
            MessageManager.register(13435, recEliminationDetail);
            MessageManager.register(23435, recSchoolPkResult);
            // Champion announcement. winId becomes the finalist whose class number (school) or
            // name (personal) differs from the message's, that is, the other finalist. If that is
            // the viewer's class or user id, a loss popup replaces the congratulation. Example:
            // final classNo1 3, classNo2 5 and message classNo 5 give winId = userclassId1.
            MessageManager.register(23434, (id, data) =>
            {
                OnSchoolPKMatchChampion msg = new OnSchoolPKMatchChampion(data);

                uint winId = 0;
                // Needs both match and a cached elimination entry with a Stage_Final schedule;
                // otherwise it logs and drops the message.
                SchoolPKScheduleInfo finalSchedule = match != null && curElimination != null ? getFinalSchedule(curElimination) : null;
                if(finalSchedule == null)
                {
                    DebugManager.instance.addWarining("ON_SCHOOLPK_MATCH_CHAMPION final can't find");
                    return;
                }
                if(msg.matchType == MatchData.Match_Type_School)
                {
                    if(finalSchedule.classNo1 != msg.classNo)
                    {
                        winId = finalSchedule.userclassId1;
                    }
                    else
                    {
                        winId = finalSchedule.userclassId2;
                    }
                    if(Global.userData.classID == winId)
                    {
                        ConfirmPanel.instance.show("夺冠失败，下次再来挑战！", true, 5);
                        return;
                    }
                }
                else
                {
                    // Personal matches compare names using only side 1's player. If side 1's name
                    // differs from the champion's, side 1 is the other finalist; otherwise side 2
                    // is.
                    var finalPlayer = Global.matchData.getPlayer(match.matchId, finalSchedule.userclassId1);
                    if (finalPlayer == null)
                    {
                        DebugManager.instance.addWarining("ON_SCHOOLPK_MATCH_CHAMPION finalPlayer can't find");
                        return;
                    }
                    if(finalPlayer.userName != msg.playerName)
                    {
                        winId = finalSchedule.userclassId1;
                    }
                    else
                    {
                        winId = finalSchedule.userclassId2;
                    }
                    if(Global.userData.userID == winId)
                    {
                        ConfirmPanel.instance.show("夺冠失败，下次再来挑战！", true, 5);
                        return;
                    }
                }
                // The three branches change only the wording of the popup. The choice depends on
                // whether the viewer's school is in chgNameSchList, and otherwise on whether it is
                // a SMALL school.
                if (Global.chgNameSchList.ContainsKey(Global.userData.schoolID))
                {
                    ConfirmPanel.instance.show("恭喜" + Global.getClass(msg.gradeNo, msg.classNo) + (msg.matchType == MatchData.Match_Type_Personal ? (msg.playerName + "同学获得") : "获得年级赛") + "冠军", true, 5);
                }
                else if (Global.userData.schoolType == (byte)UserSchoolType.SMALL)
                {
                    ConfirmPanel.instance.show("恭喜" + Global.getClass(msg.gradeNo, msg.classNo) + (msg.matchType == MatchData.Match_Type_Personal ? (msg.playerName + "同学获得比赛") : "获得年级赛") + "冠军", true, 5);
                }
                else
                {
                    ConfirmPanel.instance.show("恭喜" + Global.getClass(msg.gradeNo, msg.classNo) + (msg.matchType == MatchData.Match_Type_Personal ? (msg.playerName + "同学获得班级赛") : "获得年级赛") + "冠军", true, 5);
                }
            });

            // Match state push. While the stage window is visible, it adopts the pushed stage and
            // state, redraws the tabs and, unless the state is Ready, reopens the view of the tab
            // with that stage. clkStage receives goCell, which equals no btnStage, so selStage
            // keeps the pushed value. A Waiting state also asks to enter the match when this panel
            // is not current or shows another match.
            Global.matchData.onMatchState += (state) =>
            {
                var matchData = Global.matchData.getMatch(state.matchId);
                if(matchData == null)
                {
                    return;
                }
                if (window.activeInHierarchy)
                {
                    selStage = state.stage;
                    matchData.state = state.state;
                    refreshStage();
                    if(matchData.state == MatchData.MatchState.Ready)
                    {
                        return;
                    }

                    foreach (StageCell cell in stageCell)
                    {
                        if(cell.stage == selStage)
                        {
                            clkStage(cell.goCell);
                        }
                    }
                }
                if(state.state == MatchData.MatchState.Waiting)
                {
                    if (Global.curPanel != gameObject || (Global.curPanel == gameObject && Global.matchData.matchId != state.matchId))
                    {
                        SchoolPKHallPanel.instance.reqEnterMatch(state.matchId);
                    }
                }

            };

            Global.matchData.onMatchPass += (msg) =>
            {
            };
        }

        /// <summary>
        /// Match-list callback used by showPanel, which clears itself so a later list reply does
        /// not rerun it. With the window visible, it takes match from getMatch(0), redraws the tabs
        /// and opens the tab for match.curStage. As in onMatchState, clkStage gets goCell and
        /// routes only on selStage.
        /// </summary>
        public void backShowPanel()
        {
            SchoolPKHallPanel.instance.onRecMatchList = null;
            if (!window.gameObject.activeInHierarchy)
            {
                return;
            }
            if (Global.matchData.getMatch(0) != null)
            {
                match = Global.matchData.getMatch(0);
            }
            refreshStage();
            selStage = match.curStage;
            foreach (StageCell cell in stageCell)
            {
                if (cell.stage == selStage)
                {
                    clkStage(cell.goCell);
                }
            }
        }

        /// <summary>
        /// Both branches reset the bracket slots and the champion. Showing makes the rank button
        /// visible only for SMALL schools. Without the match's players, it requests entering the
        /// match and stops before curPanel is set. Otherwise it shows from the cached match, or
        /// requests the list with backShowPanel as the callback, and makes sure dicElimination has
        /// an entry for the match.
        /// </summary>
        public void showPanel(bool bShow)
        {
            window.SetActive(bShow);
            goClass.SetActive(false);
            goStudent.SetActive(false);
            foreach (FinalCell cell in semifinalCell)
            {
                cell.reset();
            }
            foreach (FinalCell cell in finalCell)
            {
                cell.reset();
            }
            labelChampion.text = "待 定";
            goChampion.SetActive(false);

            if (bShow)
            {
                btnRank.SetActive(Global.userData.schoolType == (byte)UserSchoolType.SMALL);
                if (!Global.matchData.hasPlayers(Global.matchData.matchId))
                {
                    SchoolPKHallPanel.instance.reqEnterMatch(Global.matchData.matchId);
                    return;
                }

                Global.curPanel = gameObject;
                BgManager.instance.show(BgManager.BgTex.Pvp);
                if (Global.matchData.getMatch(0) != null)
                {
                    match = Global.matchData.getMatch(0);
                    backShowPanel();
                }
                else
                {
                    SchoolPKHallPanel.instance.onRecMatchList = backShowPanel;
                    SchoolPKHallPanel.instance.reqMatchList();
                }

                if (!dicElimination.ContainsKey(Global.matchData.matchId))
                {
                    dicElimination[Global.matchData.matchId] = new Dictionary<uint, RecSchoolPKElimination>();
                }
            }
            else
            {
                windowSelection.SetActive(false);
                windowSchedule.SetActive(false);
                mySchedule = null;
                curSchedule = null;
                selectionClassId = 0;
                // A match in state End keeps its selection lists when hidden; any other state
                // clears them through reset().
                if (match.state != MatchData.MatchState.End)
                {
                    reset();
                }

                foreach (StageCell cell in stageCell)
                {
                    cell.goCell.SetActive(false);
                }
                // Stops the countdown that refreshTitle started with InvokeRepeating.
                CancelInvoke();
                labelTitle.text = string.Empty;

                goClass.SetActive(false);
                goStudent.SetActive(false);
                foreach (FinalCell cell in semifinalCell)
                {
                    cell.reset();
                }
                foreach (FinalCell cell in finalCell)
                {
                    cell.reset();
                }
                labelChampion.text = "待 定";
                goChampion.SetActive(false);

                windowClassElimination.SetActive(false);
                windowGradeElimination.SetActive(false);
            }

        }

        /// <summary>
        /// Drops every cached elimination reply and the selection lists; dicSelection is left as it
        /// is.
        /// </summary>
        public void clear()
        {
            dicElimination.Clear();
            reset();
        }

        /// <summary>
        /// Empties the selection working lists. listSelection and listSelectionStudent may be the
        /// cached reply's own list.
        /// </summary>
        public void reset()
        {
            listSelection.Clear();
            listSelectionClass.Clear();
            if (listSelectionStudent != null)
            {
                listSelectionStudent.Clear();
            }
        }

        // 刷新比赛阶段标签
        void refreshStage()
        {
            // Fills tabs from allStage, a comma list of stage numbers read with byte.Parse, which
            // throws on a non-numeric entry. Tabs beyond the list are not touched here;
            // showPanel(false) hides all six.
            if (string.IsNullOrEmpty(match.allStage))
            {
                DebugManager.instance.addError("error allStage is null", true);
                return;
            }
            string[] levels = match.allStage.Split(',');
            if (levels.Length > stageCell.Length)
            {
                DebugManager.instance.addError("error allStage: " + match.allStage, true);
                return;
            }

            bool first = true;      // 当前活动按钮
            for (int i = 0; i < levels.Length; ++i)
            {
                StageCell cell = stageCell[i];
                cell.goCell.SetActive(true);
                cell.stage = byte.Parse(levels[i]);
                string stage = MatchData.getStageText(cell.stage);
                cell.labelBg.text = cell.labelStage.text = stage;
                // first turns false only after the tab for match.curStage, so later tabs lose
                // their button. With allStage "10,20,30" and curStage 20, tabs one and two keep
                // buttons and tab three shows only its label. If curStage is in no tab, every tab
                // keeps its button.
                cell.btnStage.SetActive(first);
                if (cell.stage == match.curStage)
                {
                    first = false;
                }
            }
        }

        // 点击比赛阶段标签
        void clkStage(GameObject go)
        {
            // Maps the clicked button to its tab's stage, then opens that stage's view.
            // Preliminary opens selection; Stage_1_16, Stage_1_8 and Stage_1_4 open the room list;
            // semifinal and final open the bracket; any other stage only updates the title. An
            // object that matches no button leaves selStage unchanged.
            foreach (StageCell cell in stageCell)
            {
                if (cell.btnStage == go)
                {
                    selStage = cell.stage;
                    break;
                }
            }

            switch (selStage)
            {
                case MatchData.Stage_Preliminary:
                    // 海选/初赛，都进到选拔界面
                    // 清除期末赛积累的班级id
                    if(match.matchType == MatchData.Match_Type_School)
                    {
                        selectionClassId = 0;
                    }
                    showSelection();
                    break;
                case MatchData.Stage_1_16:
                case MatchData.Stage_1_8:
                case MatchData.Stage_1_4:
                    showClassElimination();
                    break;
                case MatchData.Stage_Semifinal:
                case MatchData.Stage_Final:
                    showSchedule();
                    break;
                default:
                    refreshTitle();
                    break;
            }
        }

        /// <summary>
        /// Sets the title in this order: match not started, match ended, or a stage other than
        /// curStage, which is shown as ended. For the current stage, Ready shows in progress,
        /// Waiting starts a one-second countdown, and Finished shows ended. A Waiting stage whose
        /// begin time has already passed changes nothing here.
        /// </summary>
        void refreshTitle()
        {
            CancelInvoke();
            if (match.state == MatchData.MatchState.NotStart)
            {
                labelTitle.text = "比赛未开始";
                return;
            }

            if (match.state == MatchData.MatchState.End)
            {
                labelTitle.text = "比赛已结束";
                return;
            }

            // 不是正在进行的比赛阶段
            if (selStage != match.curStage)
            {
                labelTitle.text = MatchData.getStageText(selStage) + "已结束";
                return;
            }

            // 只有当前比赛阶段显示倒计时
            if (match.state == MatchData.MatchState.Ready)
            {
                CancelInvoke();
                labelTitle.text = MatchData.getStageText(selStage) + "进行中";
                return;
            }
            else if (match.state == MatchData.MatchState.Waiting)
            {
                // beginTime must be exactly yyyyMMddHHmmss under the invariant culture, or
                // ParseExact throws. IsInvoking prevents a second countdown from starting.
                TimeSpan ts = (DateTime.ParseExact(match.beginTime, "yyyyMMddHHmmss", CultureInfo.InvariantCulture) - Global.serverTime);
                if (ts.TotalSeconds > 0 && !IsInvoking("countdown"))
                {
                    InvokeRepeating("countdown", 0, 1f);
                }
            }
            else if (match.state == MatchData.MatchState.Finished)
            {
                CancelInvoke();
                labelTitle.text = MatchData.getStageText(selStage) + "已结束";
                return;
            }
        }

        /// <summary>
        /// Runs every second while the stage is Waiting. Hours include whole days, so 1 day 2 h 3
        /// min 4 s shows as 26:03:04. Once the begin time is reached, it switches to the
        /// in-progress title and cancels itself.
        /// </summary>
        void countdown()
        {
            TimeSpan ts = (DateTime.ParseExact(match.beginTime, "yyyyMMddHHmmss", CultureInfo.InvariantCulture) - Global.serverTime);
            if(ts.TotalSeconds > 0)
            {
                labelTitle.text = string.Format(MatchData.getStageText(match.curStage) + "即将开始：[FF0000]{0:D2}:{1:D2}:{2:D2}", (ts.Days * 24 + ts.Hours), ts.Minutes, ts.Seconds);
            }
            else
            {
                labelTitle.text = MatchData.getStageText(match.curStage) + "进行中";
                CancelInvoke();
            }
        }

        /// <summary>
        /// Sends a leave request for the current match; the reply arrives in recLeaveMatch.
        /// </summary>
        void reqLeaveMatch()
        {
            ReqSchoolPKLeaveMatch msg = new ReqSchoolPKLeaveMatch();
            msg.matchId = match.matchId;
            NetManager.instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
        }

        /// <summary>
        /// Closes this panel and shows the hall whatever the result. A result other than 1 also
        /// shows the server's message text.
        /// </summary>
        void recLeaveMatch(int id, byte[] data)
        {
            RecSchoolPKLeaveMatch msg = new RecSchoolPKLeaveMatch(data);
            showPanel(false);
            SchoolPKHallPanel.instance.showPanel(true);
            if (msg.result != 1)
            {
                ConfirmPanel.instance.show(msg.msg, 1, null, null, false, 0);
            }
        }

        /// <summary>
        /// Opens the selection window. The cached reply is used only when it is present, non-empty
        /// and marked complete; otherwise a request goes out and recSelection draws the reply.
        /// School matches show the class list when no class is picked, or else that class's
        /// students; personal matches show students.
        /// </summary>
        void showSelection()
        {
            if (!window.activeInHierarchy)
            {
                return;
            }
            windowSelection.SetActive(true);
            windowSchedule.SetActive(false);
            windowClassElimination.SetActive(false);
            windowGradeElimination.SetActive(false);
            refreshTitle();

            // The || short-circuits, so curSelection is read only when a reply is cached.
            if (!dicSelection.ContainsKey(match.matchId) || curSelection.listSelection.Count == 0)
            {
                reqSelection();
                return;
            }

            if(dicSelection[match.matchId].isComplete == false)
            {
                reqSelection();
                return;
            }

            if (match.matchType == MatchData.Match_Type_School)
            {
                statisticSelectionClass();
                if (selectionClassId == 0)
                {
                    refreshSelectionClass();
                }
                else
                {
                    refreshSelectionStudent();
                }
            }
            else
            {
                refreshSelectionStudent();
            }
        }

        /// <summary>
        /// recSelection stores the reply under match.matchId as it is when the reply arrives.
        /// </summary>
        void reqSelection()
        {
            ReqSchoolPKSelection msg = new ReqSchoolPKSelection();
            msg.matchId = match.matchId;
            NetManager.instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
        }

        /// <summary>
        /// Caches the reply, which counts as complete once match.curStage is above 0. While
        /// curStage is 0, every showSelection re-requests, including those triggered by
        /// onSelectionScore. Only school matches check window visibility and reopen the selection
        /// window first; personal matches draw students directly, and an empty list draws nothing.
        /// </summary>
        void recSelection(int id, byte[] data)
        {
            dicSelection[match.matchId] = new RecSchoolPKSelection(data);
            if(match.curStage > 0)
            {
                dicSelection[match.matchId].isComplete = true;
            }
            listSelection = dicSelection[match.matchId].listSelection;
            if (listSelection.Count > 0)
            {
                if (match.matchType == MatchData.Match_Type_School)
                {
                    if (!window.activeInHierarchy)
                    {
                        return;
                    }
                    windowSelection.SetActive(true);
                    windowSchedule.SetActive(false);
                    windowClassElimination.SetActive(false);
                    windowGradeElimination.SetActive(false);
                    refreshTitle();
                    statisticSelectionClass();
                    if (selectionClassId == 0)
                    {
                        refreshSelectionClass();
                    }
                    else
                    {
                        refreshSelectionStudent();
                    }
                }
                else
                {
                    refreshSelectionStudent();
                }
            }
        }

        // 统计班级排名
        void statisticSelectionClass()
        {
            // Groups the selection entries by the player's classId, skipping users missing from
            // the player cache. Nothing is sorted here, so classes keep the order in which their
            // first student appears in the reply.
            listSelectionClass.Clear();
            bool findCell = false;

            listSelection = curSelection.listSelection;
            foreach (SchoolPKSelectionInfo selection in listSelection)
            {
                SchoolPKPlayerInfo player = Global.matchData.getPlayer(match.matchId, selection.userId);
                if (player == null)
                {
                    continue;
                }
                findCell = false;
                foreach (ClassCell cell in listSelectionClass)
                {
                    if (cell.classId == player.classId)
                    {
                        cell.playerCount++;
                        cell.score += selection.score;
                        cell.time += selection.time;
                        findCell = true;
                        break;
                    }
                }
                if (!findCell)
                {
                    var cell = new ClassCell();
                    cell.classId = player.classId;
                    cell.classNo = player.classNo;
                    cell.playerCount = 1;
                    cell.score = selection.score;
                    cell.time = selection.time;
                    listSelectionClass.Add(cell);
                }
            }

            // 计算平均成绩
            foreach (ClassCell cell in listSelectionClass)
            {
                // Integer averages: scores 90 and 85 give 175 / 2 = 87. playerCount is at least 1
                // for every cell, so there is no division by zero.
                cell.score = cell.score / cell.playerCount;
                cell.time = cell.time / cell.playerCount;
            }

            foreach (ClassCell cell in listSelectionClass)
            {
                DebugManager.instance.addLog("classNo:" + cell.classNo);
            }
        }

        // 显示班级列表
        void refreshSelectionClass()
        {
            // Draws one row per class in listSelectionClass order, with rank numbers from 1 taken
            // from list position. Global.dynAddChild supplies the rows; the grid is then
            // repositioned and the scroll view reset to the top.
            goClass.SetActive(true);
            goStudent.SetActive(false);
            match = Global.matchData.getMatch(0);
            var array = Global.dynAddChild(gridClass, listSelectionClass.Count, prefabClassCell);
            for (int i = 0; i < listSelectionClass.Count; i++)
            {
                ClassCell rank = listSelectionClass[i];
                UILabel labelRank = array[i].Find("Rank").GetComponent<UILabel>();
                labelRank.text = (i + 1).ToString();

                array[i].Find("Class").GetComponent<UILabel>().text = Global.getClass(match.gradeNo, (int)rank.classNo);
                array[i].Find("Count").GetComponent<UILabel>().text = rank.playerCount.ToString();
                array[i].Find("Score").GetComponent<UILabel>().text = rank.score.ToString();

                array[i].Find("Pass").gameObject.SetActive(false);
                if (match.matchType == MatchData.Match_Type_School)
                {
                    // In school matches, once the preliminary has finished or a later stage is
                    // current, the first winNum rows get a Pass mark, where winNum is the second
                    // allStage entry. With a second entry of 8, rows 1 to 8 show Pass. A list with
                    // fewer than two entries shows no Pass.
                    string[] allStage = match.allStage.Split(',');
                    // (当前是比赛结束的阶段 || (当前是比赛中的阶段 && 阶段结束))
                    if (match.curStage > MatchData.Stage_Preliminary || (match.curStage == MatchData.Stage_Preliminary && match.state == MatchData.MatchState.Finished))
                    {
                        if (allStage.Length > 1)
                        {
                            int winNum = Convert.ToInt16(allStage[1]);
                            if (i < winNum)
                            {
                                array[i].Find("Pass").gameObject.SetActive(true);
                            }
                        }
                        
                    }
                }

                // rank is declared inside the loop, so each row's handler captures its own class.
                // Opening a row filters students by that classId and sets isGradeToClass, so the
                // back button returns to the class list.
                UIEventListener.Get(array[i].Find("WatchButton").gameObject).onClick = (g) =>
                {
                    selectionClassId = rank.classId;
                    isGradeToClass = true;
                    refreshSelectionStudent();
                };
            }
            // Cleared here so the back button leaves the match while the class list is shown; the
            // row handler sets it back to true.
            isGradeToClass = false;
            gridClass.repositionNow = true;
            // 将滑动条位置置于最上方
            gridClass.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// Shows all entries of the cached reply or, when selectionClassId is set, only entries
        /// whose player belongs to that class. Rows are numbered by list position.
        /// </summary>
        void refreshSelectionStudent()
        {
            goClass.SetActive(false);
            goStudent.SetActive(true);
            match = Global.matchData.getMatch(0);
            listSelection = curSelection.listSelection;
            listSelectionStudent = listSelection;

            // 按ClassNo筛选学生
            if (selectionClassId != 0)
            {
                listSelectionStudent = new List<SchoolPKSelectionInfo>();
                foreach (SchoolPKSelectionInfo selection in listSelection)
                {
                    var player = Global.matchData.getPlayer(match.matchId, selection.userId);
                    if(player == null || player.classId != selectionClassId)
                    {
                        continue;
                    }
                    listSelectionStudent.Add(selection);
                }
            }

            var array = Global.dynAddChild(gridStudent, listSelectionStudent.Count, prefabStudentCell);
            for (int i = 0; i < listSelectionStudent.Count; ++i)
            {
                SchoolPKSelectionInfo selection = listSelectionStudent[i];
                SchoolPKPlayerInfo player = Global.matchData.getPlayer(match.matchId, selection.userId);
                // An entry whose player is not cached leaves its row unfilled but still counted,
                // so numbering stays by position.
                if(player == null)
                {
                    continue;
                }

                UILabel labelRank = array[i].Find("Rank").GetComponent<UILabel>();
                labelRank.text = (i + 1).ToString();
                array[i].Find("Name").GetComponent<UILabel>().text = player.userName.ToString();
                // The stored time is divided by 10 before formatting.
                array[i].Find("Time").GetComponent<UILabel>().text = Global.formatTime(selection.time / 10);
                array[i].Find("Score").GetComponent<UILabel>().text = selection.score.ToString();

                array[i].Find("Pass").gameObject.SetActive(false);
                // Personal matches mark the first winNum students with Pass, by the same rule as
                // the class list.
                if (match.matchType == MatchData.Match_Type_Personal)
                {
                    string[] allStage = match.allStage.Split(',');
                    // (当前是比赛结束的阶段 || (当前是比赛中的阶段 && 阶段结束))
                    if (match.curStage > MatchData.Stage_Preliminary || (match.curStage == MatchData.Stage_Preliminary && match.state == MatchData.MatchState.Finished))
                    {
                        if (allStage.Length > 1)
                        {
                            int winNum = Convert.ToInt16(allStage[1]);
                            if (i < winNum)
                            {
                                array[i].Find("Pass").gameObject.SetActive(true);
                            }
                        }
                    }
                }
            }
            gridStudent.repositionNow = true;
            // 将滑动条位置置于最上方
            gridStudent.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// Start of a preliminary round for the user. It records the match id, keeps the message in
        /// schoolPKSelectionBegin and continues in backSelectionBegin, fetching the match list
        /// first if no match is cached.
        /// </summary>
        void recSelectionBegin(int id, byte[] data)
        {
            RecSchoolPKSelectionBegin msg = new RecSchoolPKSelectionBegin(data);
            Global.matchData.matchId = msg.matchId;
            if(Global.matchData.getMatch(0) != null)
            {
                match = Global.matchData.getMatch(0);
                schoolPKSelectionBegin = msg;
                backSelectionBegin();
            }
            else
            {
                schoolPKSelectionBegin = msg;
                SchoolPKHallPanel.instance.onRecMatchList = backSelectionBegin;
                SchoolPKHallPanel.instance.reqMatchList();
            }
        }

        /// <summary>
        /// Resolves each question in the begin message to its QuestionData by scanning every
        /// chapter of its book. A book that is not loaded triggers downloadMatchBook, and the whole
        /// method reruns from that callback, collecting questions again from the start. A question
        /// not found is logged and left out.
        /// </summary>
        void backSelectionBegin()
        {
            if (Global.matchData.getMatch(0) != null)
            {
                match = Global.matchData.getMatch(0);
            }
            List<QuestionData> listQuestion = new List<QuestionData>();
            foreach (QuestionInfo question in schoolPKSelectionBegin.listQuestion)
            {
                bool done = false;
                BookData bookData = DataManager.instance.getBookData((int)question.bookID);
                if (bookData == null)
                {
                    downloadMatchBook(backSelectionBegin);
                    return;
                }
                for (int i = 0; i < bookData.chapterData.Count; ++i)
                {
                    foreach (QuestionData questionData in bookData.chapterData[i].questionData)
                    {
                        if (questionData.questionID == question.questionID)
                        {
                            listQuestion.Add(questionData);
                            done = true;
                        }
                    }
                }
                if (!done)
                {
                    DebugManager.instance.addWarining("question :" + question.questionID + " can't find in book: " + question.bookID);
                }
            }

            // SendMessage calls showPanel(false) on whichever panel object is current, which may
            // be this one, before AnswerPanel starts.
            Global.curPanel.SendMessage("showPanel", false);

            // The answer callback shows the score when result is 1, then closes AnswerPanel and
            // reopens this panel.
            AnswerPanel.instance.startSelection((int)schoolPKSelectionBegin.matchId, listQuestion, (result) =>
        {
            if (result.result == 1)
            {
                ConfirmPanel.instance.show("您的得分是" + result.score, 1, null, null, false, 5);
            }
            AnswerPanel.instance.showPanel(false);
            showPanel(true);
        });
        }
        /// <summary>
        /// Kept between recSelectionBegin and backSelectionBegin, which may run later from the
        /// match-list or download callback.
        /// </summary>
        RecSchoolPKSelectionBegin schoolPKSelectionBegin;

        /// <summary>
        /// Queues a download for each match book that is missing locally, or cached with an
        /// updateTime different from its library entry. A progress dialog stays up until the
        /// downloads finish, then onFinish runs. When nothing is queued, neither the dialog nor
        /// onFinish runs.
        /// </summary>
        void downloadMatchBook(Action onFinish = null)
        {
            List<BookManager.DownloadTask> tasks = new List<BookManager.DownloadTask>();
            foreach (uint bookId in match.listBooks)
            {
                var bookData = DataManager.instance.getBookData((int)bookId);
                if (bookData == null)
                {
                    BookManager.DownloadTask task = new BookManager.DownloadTask((int)bookId, null, string.Empty, null);
                    tasks.Add(task);
                }
                else
                {
                    foreach (BookInfo book in BooksPanel.instance.library)
                    {
                        if (book.bookID == bookId && book.updateTime != bookData.updateTime)
                        {
                            BookManager.DownloadTask task = new BookManager.DownloadTask((int)bookId, null, book.updateTime, null);
                            tasks.Add(task);
                        }
                    }
                }
            }
            if (tasks.Count > 0)
            {
                ConfirmPanel.instance.show("正在下载书目。。。", 0, 8);
                BookManager.instance.downloadTasks(tasks, () =>
                {
                    ConfirmPanel.instance.hide(false);
                    if (onFinish != null)
                    {
                        onFinish();
                    }
                });
            }
        }

        /// <summary>
        /// Live score for one selection player. It is ignored unless this object and the selection
        /// window are active, the match id matches and a reply is cached. The first entry with the
        /// same userId takes the new score and time, and showSelection redraws the view.
        /// </summary>
        void onSelectionScore(int id, byte[] data)
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            if (!windowSelection.activeInHierarchy)
            {
                return;
            }
            OnSchoolPKSelectionScore msg = new OnSchoolPKSelectionScore(data);

            if(msg.matchId != match.matchId)
            {
                return;
            }

            if (!dicSelection.ContainsKey(match.matchId))
            {
                return;
            }

            RecSchoolPKSelection selection = dicSelection[match.matchId];
            foreach (SchoolPKSelectionInfo info in selection.listSelection)
            {
                if (info.userId == msg.userId)
                {
                    info.score = msg.score;
                    info.time = msg.time;
                    break;
                }
            }
            showSelection();
        }

        /// <summary>
        /// Opens the bracket window. If every cached schedule of selStage already has a winner, it
        /// draws from the cache; otherwise it requests the stage and recElimination draws the
        /// reply.
        /// </summary>
        void showSchedule()
        {
            if (!window.activeInHierarchy)
            {
                return;
            }
            windowSelection.SetActive(false);
            windowSchedule.SetActive(true);
            windowClassElimination.SetActive(false);
            refreshTitle();

            if (!checkWinner())
            {
                reqElimination();
            }
            else
            {
                refreshSchedule();
            }
        }

        /// <summary>
        /// Returns true only when the cached entry has at least one schedule of selStage and all of
        /// them have a winner above 0. Example: selStage semifinal with winners 12 and 0 gives
        /// false, so showSchedule requests fresh data.
        /// </summary>
        bool checkWinner()
        {
            bool hasStage = false;
            // 半决赛与决赛
            var elimination = curElimination;
            if (elimination == null)
            {
                return false;
            }
            if (elimination != null && elimination.listSchedule.Count > 0)
            {
                foreach (SchoolPKScheduleInfo schedule in elimination.listSchedule)
                {
                    if (schedule.stage == selStage)
                    {
                        hasStage = true;
                        if (schedule.winner <= 0)
                        {
                            return false;
                        }
                    }
                }
                if (hasStage)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Requests the elimination data of selStage. The reply is stored under whatever stage is
        /// selected when it arrives.
        /// </summary>
        void reqElimination()
        {
            ReqSchoolPKElimination msg = new ReqSchoolPKElimination();
            msg.matchId = match.matchId;
            msg.stage = selStage;
            NetManager.instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
        }

        /// <summary>
        /// The reply is dropped while the stage window is hidden. It is stored under selStage, with
        /// Final mapped to Stage_Semifinal as in curElimination. Semifinal and final draw the
        /// bracket, then run any pending showElimination once with null; other stages draw the room
        /// list.
        /// </summary>
        void recElimination(int id, byte[] data)
        {
            if (!window.activeInHierarchy)
            {
                return;
            }
            if (!dicElimination.ContainsKey(match.matchId))
            {
                dicElimination[match.matchId] = new Dictionary<uint, RecSchoolPKElimination>();
            }
            if (selStage == MatchData.Stage_Final)
            {
                dicElimination[match.matchId][MatchData.Stage_Semifinal] = new RecSchoolPKElimination(data);
            }
            else
            {
                dicElimination[match.matchId][selStage] = new RecSchoolPKElimination(data);
            }
            
            if (selStage == MatchData.Stage_Semifinal || selStage == MatchData.Stage_Final)
            {
                windowSchedule.SetActive(true);
                windowClassElimination.SetActive(false);
                refreshSchedule();

                if(showElimination != null)
                {
                    showElimination(null);
                    showElimination = null;
                }
            }
            else
            {
                windowClassElimination.SetActive(true);
                windowSchedule.SetActive(false);
                refreshClassElimination();
            }
        }

        /// <summary>
        /// Requests the games of one slot's side for selStage, identified by the slot's ucid;
        /// recEliminationDetail merges the reply.
        /// </summary>
        void reqEliminationDetail(FinalCell finalCell)
        {
            ReqSchoolPKEliminationDetail msg = new ReqSchoolPKEliminationDetail();
            msg.matchId = match.matchId;
            msg.stage = selStage;
            msg.ucid = finalCell.ucid;
            NetManager.instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
        }

        /// <summary>
        /// Appends the detail rooms to the current entry's room list without checking for rooms
        /// already there, then redraws curSchedule in the detail window.
        /// </summary>
        void recEliminationDetail(int id, byte[] data)
        {
            RecSchoolPKEliminationDetail msg = new RecSchoolPKEliminationDetail(data);
            var elimination = curElimination;
            if (elimination != null)
            {
                foreach (SchoolPKEliminationInfo info in msg.listElimination)
                {
                    elimination.listElimination.Add(info);
                }
            }
            refreshGradeElimination(curSchedule);
        }

        /// <summary>
        /// Match-list callback for a PvP round start. It clears itself, ignores a begin message for
        /// another match, hides the current panel and starts Pvp11Panel with the room and the match
        /// books. In school matches the result callback shows a win or loss popup, or defers it
        /// through isBackToPanel on a draw, and then reopens this panel. The second callback only
        /// reopens this panel.
        /// </summary>
        void backEliminationBegin()
        {
            SchoolPKHallPanel.instance.onRecMatchList = null;

            if (Global.matchData.getMatch(0) != null)
            {
                match = Global.matchData.getMatch(0);
            }

            if (schoolPKEliminationBegin != null)
            {
                if (schoolPKEliminationBegin.matchId != match.matchId)
                {
                    return;
                }
                Global.curPanel.SendMessage("showPanel", false);
                Pvp11Panel.instance.begin(schoolPKEliminationBegin.roomId, RoomData.GameType.SchoolPK, match.listBooks, (result) =>
                {
                    if (match.matchType == MatchData.Match_Type_School)
                    {
                        if (result.isDraw == 1)
                        {
                            isBackToPanel = true;
                        }
                        else if (result.winnerID == Global.userData.userID)
                        {
                            ConfirmPanel.instance.show("恭喜本场PK获胜", 1, null, null, false, 5);
                        }
                        else
                        {
                            ConfirmPanel.instance.show("本场PK失败了", 1, null, null, false, 5);
                        }
                    }
                    Pvp11Panel.instance.showPanel(false);
                    showPanel(true);
                    if (match.curStage == MatchData.Stage_Semifinal || match.curStage == MatchData.Stage_Final)
                    {
                        // Set after showPanel(true) has sent any elimination request. The reply is
                        // handled later, so recElimination still finds this and opens the detail
                        // window.
                        showElimination = refreshGradeElimination; 
                    }
                }, () =>
                {
                    Pvp11Panel.instance.showPanel(false);
                    showPanel(true);
                });
            }
            else
            {
                DebugManager.instance.addError("schoolPKEliminationBegin is null in backEliminationBegin", true);
            }


        }
        /// <summary>
        /// Kept between recEliminationBegin and backEliminationBegin.
        /// </summary>
        public RecSchoolPKEliminationBegin schoolPKEliminationBegin;
        

        /// <summary>
        /// Same flow as recSelectionBegin, but for a PvP round.
        /// </summary>
        void recEliminationBegin(int id, byte[] data)
        {
            RecSchoolPKEliminationBegin msg = new RecSchoolPKEliminationBegin(data);
            Global.matchData.matchId = msg.matchId;
            if (Global.matchData.getMatch(0) != null)
            {
                match = Global.matchData.getMatch(0);
                schoolPKEliminationBegin = msg;
                backEliminationBegin();
            }
            else
            {
                schoolPKEliminationBegin = msg;
                SchoolPKHallPanel.instance.onRecMatchList = backEliminationBegin;
                SchoolPKHallPanel.instance.reqMatchList();
            }
        }

        /// <summary>
        /// Live score for one room. It is ignored unless the stage window is visible, the match and
        /// selStage agree with the message, and an entry is cached. An unknown roomId is appended
        /// and a known one has its fields overwritten; the open room-list or detail window is then
        /// redrawn.
        /// </summary>
        void onEliminationScore(int id, byte[] data)
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            if (!window.activeInHierarchy)
            {
                return;
            }
            OnSchoolPKEliminationScore msg = new OnSchoolPKEliminationScore(data);

            if (msg.matchId != match.matchId)
            {
                return;
            }
            var tmp = curElimination;
            if (tmp == null)
            {
                return;
            }
            if(selStage != msg.stage)
            {
                return;
            }

            // 32强
            if (msg.stage > MatchData.Stage_Semifinal)
            {
                bool findItem = false;
                foreach (SchoolPKEliminationInfo info in tmp.listElimination)
                {
                    if (info.roomId == msg.info.roomId)
                    {
                        info.roomState = msg.info.roomState;
                        info.userId1 = msg.info.userId1;
                        info.state1 = msg.info.state1;
                        info.score1 = msg.info.score1;
                        info.userId2 = msg.info.userId2;
                        info.state2 = msg.info.state2;
                        info.score2 = msg.info.score2;
                        info.winner = msg.info.winner;
                        findItem = true;
                        break;
                    }
                }
                if (!findItem)
                {
                    tmp.listElimination.Add(msg.info);
                }
            }
            else
            {
                // Chooses the schedule to update. Final and Stage_3_4 take the schedule of that
                // stage. For a semifinal, side 1's player decides: index 0 if its class number
                // (school) or user id (personal) is in schedule[0], else index 1. If no schedule
                // has the message's stage, index 0 is used.
                int scheduleId = 0;
                List<SchoolPKScheduleInfo> schedules = tmp.listSchedule;
                for (int i = 0; i < schedules.Count; ++i)
                {
                    // 比分在对应stage下
                    if (msg.stage == schedules[i].stage)
                    {
                        // 决赛 || 三四名决赛
                        if(msg.stage == MatchData.Stage_Final || msg.stage == MatchData.Stage_3_4)
                        {
                            scheduleId = i;
                            break;
                        }
                        else if (msg.stage == MatchData.Stage_Semifinal)
                        {
                            // 判断属于哪个班级 -- item!=null 可能存在ScoreChange比Elimination先发送
                            if (Global.matchData.dicMatchPlayer.ContainsKey(msg.matchId))
                            {
                                if (Global.matchData.dicMatchPlayer[msg.matchId].ContainsKey(msg.info.userId1))
                                {
                                    var item = Global.matchData.dicMatchPlayer[msg.matchId][msg.info.userId1];
                                    if(match.matchType == MatchData.Match_Type_School)
                                    {
                                        if (item.classNo == tmp.listSchedule[0].classNo1 || item.classNo == tmp.listSchedule[0].classNo2)
                                        {
                                            scheduleId = 0;
                                            break;
                                        }
                                        else
                                        {
                                            scheduleId = 1;
                                            break;
                                        }
                                    }
                                    else if (match.matchType == MatchData.Match_Type_Personal)
                                    {
                                        if (item.userId == tmp.listSchedule[0].userclassId1 || item.userId == tmp.listSchedule[0].userclassId2)
                                        {
                                            scheduleId = 0;
                                            break;
                                        }
                                        else
                                        {
                                            scheduleId = 1;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // A side-1 player missing from the player cache drops the
                                    // score.
                                    DebugManager.instance.addLog("dicMatchPlayer don`t has this playerId:" + msg.info.userId1);
                                    return;
                                }
                            }
                            else
                            {
                                DebugManager.instance.addLog("dicMatchPlayer don`t has this matchidId:" + msg.matchId);
                                return;
                            }
                        }
                    }
                }
                // Guards the index read below against an empty schedule list.
                if (schedules.Count == 0)
                {
                    return;
                }
                var elimination = schedules[scheduleId].listPKElimination;
                bool findItem = false;
                foreach (SchoolPKEliminationInfo info in elimination)
                {
                    if (info.roomId == msg.info.roomId)
                    {
                        info.roomState = msg.info.roomState;
                        info.userId1 = msg.info.userId1;
                        info.state1 = msg.info.state1;
                        info.score1 = msg.info.score1;
                        info.userId2 = msg.info.userId2;
                        info.state2 = msg.info.state2;
                        info.score2 = msg.info.score2;
                        info.winner = msg.info.winner;
                        findItem = true;
                        break;
                    }
                }
                if (!findItem)
                {
                    elimination.Add(msg.info);
                }
            }

            if (windowClassElimination.activeInHierarchy)
            {
                refreshClassElimination();
            }
            else if (windowGradeElimination.activeInHierarchy)
            {
                if(curSchedule != null)
                {
                    refreshGradeElimination(curSchedule);
                }
            }
        }

        /// <summary>
        /// Returns the first schedule with Stage_Final, or null if there is none.
        /// </summary>
        SchoolPKScheduleInfo getFinalSchedule(RecSchoolPKElimination elimination)
        {
            foreach (SchoolPKScheduleInfo schedule in elimination.listSchedule)
            {
                if (schedule.stage == MatchData.Stage_Final)
                {
                    return schedule;
                }
            }
            return null;
        }

        /// <summary>
        /// Fills a final schedule. An existing final has a side overwritten only when both the
        /// stored id and the new id are non-zero. Otherwise a new final is appended with only its
        /// non-zero sides set: ids 12 and 0 give a final with just side 1.
        /// </summary>
        void createFinalSchedule(RecSchoolPKElimination elimination, uint userclassId1, byte classNo1, uint userclassId2, byte classNo2)
        {
            foreach (SchoolPKScheduleInfo schedule in elimination.listSchedule)
            {
                if (schedule.stage == MatchData.Stage_Final)
                {
                    if (schedule.userclassId1 != 0 && userclassId1 != 0)
                    {
                        schedule.userclassId1 = userclassId1;
                        schedule.classNo1 = classNo1;
                    }
                    if (schedule.userclassId2 != 0 && userclassId2 != 0)
                    {
                        schedule.userclassId2 = userclassId2;
                        schedule.classNo2 = classNo2;
                    }
                    return;
                }
            }

            var final = new SchoolPKScheduleInfo();
            final.stage = MatchData.Stage_Final;
            if (userclassId1 != 0)
            {
                final.userclassId1 = userclassId1;
                final.classNo1 = classNo1;
            }
            if (userclassId2 != 0)
            {
                final.userclassId2 = userclassId2;
                final.classNo2 = classNo2;
            }
            elimination.listSchedule.Add(final);
        }

        /// <summary>
        /// Draws the bracket from the cached entry. With several schedules, it sorts them by stage,
        /// then puts whichever of the first two has the smaller side-1 id first, so side-1 ids 40
        /// and 12 become 12, 40. The final is then checked against schedule[0] so the win marks
        /// below line up.
        /// </summary>
        void refreshSchedule()
        {
            var elimination = curElimination;
            if (elimination == null || elimination.listSchedule.Count == 0)
            {
                return;
            }

            // 对阵信息按阶段排序
            if (elimination.listSchedule.Count > 1)
            {
                elimination.listSchedule.Sort(delegate (SchoolPKScheduleInfo x, SchoolPKScheduleInfo y)
                {
                    // Comparing y with x gives descending stage order.
                    return y.stage.CompareTo(x.stage);
                });

                if (elimination.listSchedule[0].userclassId1 > elimination.listSchedule[1].userclassId1)
                {
                    SchoolPKScheduleInfo tmp = elimination.listSchedule[1];
                    elimination.listSchedule[1] = elimination.listSchedule[0];
                    elimination.listSchedule[0] = tmp;
                }

                // 要把elimination.listSchedule[],变更下面的顺序
                SchoolPKScheduleInfo final = getFinalSchedule(elimination);
                if (final != null)
                {
                    // If the final's side 1 is set but not in schedule[0]'s pair, exchange() is
                    // called. If side 1 is empty, side 2 is checked against schedule[1]'s pair
                    // instead.
                    if (final.userclassId1 != 0)
                    {
                        if (final.userclassId1 != elimination.listSchedule[0].userclassId1 &&
                            final.userclassId1 != elimination.listSchedule[0].userclassId2)
                        {
                            final.exchange();
                        }
                    }
                    else
                    {
                        if (final.userclassId2 != elimination.listSchedule[1].userclassId1 && final.userclassId2 != elimination.listSchedule[1].userclassId2)
                        {
                            final.exchange();
                        }
                    }
                }
            }
            
            var schedules = elimination.listSchedule;

            foreach (FinalCell cell in semifinalCell)
            {
                cell.reset();
            }
            foreach (FinalCell cell in finalCell)
            {
                cell.reset();
            }
            labelChampion.text = "待 定";
            goChampion.SetActive(false);

            // With two or more schedules, schedule[0] and schedule[1] fill the four semifinal
            // slots and the final fills the two final slots. A single schedule is treated as the
            // final alone.
            if (schedules.Count > 1)
            {
                if (semifinalCell[0].setName(match, schedules[0].userclassId1, schedules[0].classNo1))
                {
                    mySchedule = schedules[0];
                }
                if (semifinalCell[1].setName(match, schedules[0].userclassId2, schedules[0].classNo2))
                {
                    mySchedule = schedules[0];
                }
                if (semifinalCell[2].setName(match, schedules[1].userclassId1, schedules[1].classNo1))
                {
                    mySchedule = schedules[1];
                }
                if (semifinalCell[3].setName(match, schedules[1].userclassId2, schedules[1].classNo2))
                {
                    mySchedule = schedules[1];
                }

                // While waiting, the semifinal tab stops after the semifinal names; the final tab
                // goes on to draw the final names and win marks.
                if (match.state == MatchData.MatchState.Waiting)
                {
                    DebugManager.instance.addLog("MatchData.MatchState.Waiting");
                    if(selStage == MatchData.Stage_Semifinal)
                    {
                        return;
                    }
                }

                SchoolPKScheduleInfo schedule = getFinalSchedule(elimination);
                if (schedule == null)
                {
                    DebugManager.instance.addLog("elimination.listSchedule.count Error: " + elimination.listSchedule.Count);
                    return;
                }
                if (finalCell[0].setName(match, schedule.userclassId1, schedule.classNo1))
                {
                    mySchedule = schedule;
                }
                if (finalCell[1].setName(match, schedule.userclassId2, schedule.classNo2))
                {
                    mySchedule = schedule;
                }

                // Semifinal slots 0 and 1 win when they equal final side 1, and slots 2 and 3 when
                // they equal side 2. This relies on the orientation set above.
                semifinalCell[0].setWin(schedules[0].userclassId1 == schedule.userclassId1);
                semifinalCell[1].setWin(schedules[0].userclassId2 == schedule.userclassId1);
                semifinalCell[2].setWin(schedules[1].userclassId1 == schedule.userclassId2);
                semifinalCell[3].setWin(schedules[1].userclassId2 == schedule.userclassId2);

                if (match.state == MatchData.MatchState.Waiting)
                {
                    DebugManager.instance.addLog("MatchData.MatchState.Waiting");
                    if (selStage == MatchData.Stage_Final)
                    {
                        return;
                    }
                }
                if (schedule.winner > 0)
                {
                    // 冠军
                    if (schedule.userclassId1 == schedule.winner)
                    {
                        labelChampion.text = finalCell[0].labelName.text;
                        finalCell[0].setWin(true);
                        finalCell[1].setWin(false);
                    }
                    else
                    {
                        labelChampion.text = finalCell[1].labelName.text;
                        finalCell[0].setWin(false);
                        finalCell[1].setWin(true);
                    }
                    goChampion.SetActive(true);

                    // The runner-up is the final side that is not the winner. Crowns are drawn
                    // only with exactly four schedules, one of them Stage_3_4, and third place is
                    // taken from schedules[2].winner.
                    uint loseUserclassId = schedule.userclassId1 != schedule.winner ? schedule.userclassId1 : schedule.userclassId2;
                    bool hasThird = false;
                    foreach (SchoolPKScheduleInfo schedule3 in elimination.listSchedule)
                    {
                        if (schedule3.stage == MatchData.Stage_3_4)
                        {
                            hasThird = true;
                        }
                    }
                    if (elimination.listSchedule.Count == 4 && hasThird && schedule.winner > 0)
                    {
                        uint third = schedules[2].winner;
                        semifinalCell[0].setRank(schedules[0].userclassId1, schedule.winner, loseUserclassId, third);
                        semifinalCell[1].setRank(schedules[0].userclassId2, schedule.winner, loseUserclassId, third);
                        semifinalCell[2].setRank(schedules[1].userclassId1, schedule.winner, loseUserclassId, third);
                        semifinalCell[3].setRank(schedules[1].userclassId2, schedule.winner, loseUserclassId, third);
                    }
                }
            }
            else
            {
                // Single-schedule case: only the final slots and the champion are drawn, and
                // nothing after the names while waiting.
                SchoolPKScheduleInfo schedule = schedules[0];
                if (finalCell[0].setName(match, schedule.userclassId1, schedule.classNo1))
                {
                    mySchedule = schedules[0];
                }
                if (finalCell[1].setName(match, schedule.userclassId2, schedule.classNo2))
                {
                    mySchedule = schedules[0];
                }

                if (match.state == MatchData.MatchState.Waiting)
                {
                    DebugManager.instance.addLog("FinalCell is MatchData.MatchState.Waiting");
                    return;
                }
                if (schedule.winner > 0)
                {
                    // 冠军
                    if (schedule.userclassId1 == schedule.winner)
                    {
                        labelChampion.text = finalCell[0].labelName.text;
                        finalCell[0].setWin(true);
                        finalCell[1].setWin(false);
                    }
                    else
                    {
                        labelChampion.text = finalCell[1].labelName.text;
                        finalCell[0].setWin(false);
                        finalCell[1].setWin(true);
                    }
                    goChampion.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Incremental result for the current match. For a semifinal, classid1 picks the schedule,
        /// the winner goes into the matching final slot (schedule[0] to slot 0, schedule[1] to slot
        /// 1), and only the winner's semifinal slot gets a mark. For the final, the champion is
        /// slot 0 when its ucid equals the winner, otherwise slot 1.
        /// </summary>
        void recSchoolPkResult(int id, byte[] data)
        {
            RecSchoolEliminationResult msg = new RecSchoolEliminationResult(data);
            if(msg.matchId != match.matchId)
            {
                return;
            }
            var elimination = curElimination;
            if(elimination == null || elimination.listSchedule.Count == 0)
            {
                return;
            }
            int classId = (int)msg.classid1;
            List<SchoolPKScheduleInfo> schedule = elimination.listSchedule;

            if (msg.stage == MatchData.Stage_Semifinal)
            {
                if(schedule[0].userclassId1 == classId || schedule[0].userclassId2 == classId)
                {
                    if (schedule[0].userclassId1 == msg.winner)
                    {
                        finalCell[0].setName(match, schedule[0].userclassId1, schedule[0].classNo1);
                        semifinalCell[0].setWin(true);
                    }
                    else if (schedule[0].userclassId2 == msg.winner)
                    {
                        finalCell[0].setName(match, schedule[0].userclassId2, schedule[0].classNo2);
                        semifinalCell[1].setWin(true);
                    }
                }
                else if(schedule[1].userclassId1 == classId || schedule[1].userclassId2 == classId)
                {
                    if (schedule[1].userclassId1 == msg.winner)
                    {
                        finalCell[1].setName(match, schedule[1].userclassId1, schedule[1].classNo1);
                        semifinalCell[2].setWin(true);
                    }
                    else if (schedule[1].userclassId2 == msg.winner)
                    {
                        finalCell[1].setName(match, schedule[1].userclassId2, schedule[1].classNo2);
                        semifinalCell[3].setWin(true);
                    }
                }
            }
            // 冠军
            else if (msg.stage == MatchData.Stage_Final)
            {
                if (msg.winner == finalCell[0].ucid)
                {
                    labelChampion.text = finalCell[0].labelName.text;
                    finalCell[0].setWin(true);
                    finalCell[1].setWin(false);
                }
                else
                {
                    labelChampion.text = finalCell[1].labelName.text;
                    finalCell[0].setWin(false);
                    finalCell[1].setWin(true);
                }
                goChampion.SetActive(true);
            }
        }

        // 小组赛班级排名
        void showClassElimination()
        {
            // Opens the room-list window. It draws from the cache only when Check32EliminationOver
            // is true; otherwise it requests the stage and recElimination draws the reply.
            windowSelection.SetActive(false);
            windowSchedule.SetActive(false);
            windowClassElimination.SetActive(true);
            windowGradeElimination.SetActive(false);
            refreshTitle();

            var elimination = curElimination;
            if (!Check32EliminationOver())
            {
                reqElimination();
            }
            else
            {
                refreshClassElimination();
            }
        }

        /// <summary>
        /// Returns true only when an entry is cached, its room list is not empty and every room has
        /// roomState 2.
        /// </summary>
        bool Check32EliminationOver()
        {
            RecSchoolPKElimination elimination = curElimination;
            if (elimination == null)
            {
                return false;
            }
            if (elimination.listElimination.Count == 0)
            {
                return false;
            }
            foreach (SchoolPKEliminationInfo item in elimination.listElimination)
            {
                if (item.roomState != 2)
                {
                    return false;
                }
            }
            return true;
        }

        // 班级预选赛对阵图
        void refreshClassElimination()
        {
            // Draws nothing unless the match type equals PlayerType.Personal. Each room gets a row
            // at 0.9 scale and is passed to showPkResult for any deferred popup. Rows count as the
            // user's current stage when selStage equals match.curStage.
            if (match.matchType != (byte)PlayerType.Personal)
            {
                return;
            }
            var elimination = curElimination;
            if (elimination == null || elimination.listElimination.Count == 0)
            {
                return;
            }
            List<SchoolPKEliminationInfo> listEli = elimination.listElimination;

            if (listEli.Count == 0)
            {
                return;
            }
            var array = Global.dynAddChild(gridClassElimination, listEli.Count, prefabGradeElimination);
            for (int i = 0; i < listEli.Count; ++i)
            {
                SchoolPKEliminationInfo info = listEli[i];
                showPkResult(info);

                SchoolPKGradeEliminationCell cell = array[i].GetComponent<SchoolPKGradeEliminationCell>();
                array[i].localScale = new Vector3(0.9f, 0.9f, 1);
                bool isMyBookMatch = match.curStage == selStage;
                cell.setData(match, listEli[i], elimination.mvp, isMyBookMatch);
            }
            gridClassElimination.repositionNow = true;
            gridClassElimination.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        }

        // 该班级全部对阵图
        void refreshGradeElimination(SchoolPKScheduleInfo schedule = null)
        {
            // Opens the detail window for one schedule. With a schedule argument it uses that one;
            // with null, it picks the schedule of match.curStage that contains the viewer's class
            // number (school) or user id (personal), and keeps the previous curSchedule if none is
            // found. A schedule of a stage below selStage is not shown.
            var elimination = curElimination;
            if (elimination == null)
            {
                return;
            }

            if (schedule == null)
            {
                List<SchoolPKScheduleInfo> listSchedule = new List<SchoolPKScheduleInfo>();
                foreach (SchoolPKScheduleInfo item in elimination.listSchedule)
                {
                    if (item.stage == match.curStage)
                    {
                        listSchedule.Add(item);
                    }
                }

                if (match.matchType == (byte)PlayerType.School)
                {
                    foreach (SchoolPKScheduleInfo item in listSchedule)
                    {
                        if (Global.userData.classNo == item.classNo1 || Global.userData.classNo == item.classNo2)
                        {
                            curSchedule = item;
                            break;
                        }
                    }
                }
                else
                {
                    foreach (SchoolPKScheduleInfo item in listSchedule)
                    {
                        if (Global.userData.userID == item.userclassId1 || Global.userData.userID == item.userclassId2)
                        {
                            curSchedule = item;
                            break;
                        }
                    }
                }
            }
            else
            {
                curSchedule = schedule;
            }

            if (curSchedule != null && curSchedule.stage < selStage)
            {
                return;
            }

            windowGradeElimination.SetActive(true);
            uint winNum1 = 0, winNum2 = 0;
            List<SchoolPKEliminationInfo> listEli = new List<SchoolPKEliminationInfo>();
            // Nothing to list yet: the window stays open as it is, and refreshGradeElimination is
            // queued to run again on the next recElimination.
            if (curSchedule == null || curSchedule.listPKElimination.Count == 0)
            {
                showElimination = refreshGradeElimination;
                return;
            }
            // Keeps only games between curSchedule's two sides, comparing user ids in personal
            // matches and class ids in school matches. Games whose players are not cached are
            // skipped.
            foreach (SchoolPKEliminationInfo item in curSchedule.listPKElimination)
            {
                SchoolPKPlayerInfo player1 = Global.matchData.getPlayer(match.matchId, item.userId1);
                SchoolPKPlayerInfo player2 = Global.matchData.getPlayer(match.matchId, item.userId2);
                if (player1 == null || player2 == null)
                {
                    continue;
                }

                // 结束是不会给score赋值,把最后的成绩给PopupWindow显示
                showPkResult(item);

                uint id1 = 0, id2 = 0;
                if (match.matchType == (byte)PlayerType.Personal)
                {
                    id1 = player1.userId;
                    id2 = player2.userId;
                }
                else if (match.matchType == (byte)PlayerType.School)
                {
                    id1 = player1.classId;
                    id2 = player2.classId;
                }
                if ((id1 == curSchedule.userclassId1 && id2 == curSchedule.userclassId2) || (id1 == curSchedule.userclassId2 && id2 == curSchedule.userclassId1))
                {
                    listEli.Add(item);
                    // 记录就位队员
                    if (id1 == curSchedule.userclassId2)
                    {
                        // Swaps the game's sides in place so that side 1 belongs to curSchedule's
                        // side 1; the cached item is changed, so a later redraw finds it already
                        // oriented. Example: the game's side-1 class is 20 and curSchedule side 1
                        // is 10, so users, scores and states swap.
                        uint userIdTmp = item.userId1;
                        item.userId1 = item.userId2;
                        item.userId2 = userIdTmp;
                        byte scoreTmp = item.score1;
                        item.score1 = item.score2;
                        item.score2 = scoreTmp;
                        byte state = item.state1;
                        item.state1 = item.state2;
                        item.state2 = state;
                    }

                    // winNum1 counts games won by side 1 and winNum2 games won by side 2; a game
                    // without a winner counts for neither.
                    if (item.userId1 == item.winner)
                    {
                        winNum1++;
                    }
                    else if (item.userId2 == item.winner)
                    {
                        winNum2++;
                    }
                    
                }
            }

            if (listEli.Count != 0)
            {
                var array = Global.dynAddChild(gridGradeElimination, listEli.Count, prefabGradeElimination);
                for (int i = 0; i < listEli.Count; ++i)
                {
                    SchoolPKEliminationInfo info = listEli[i];
                    SchoolPKGradeEliminationCell cell = array[i].GetComponent<SchoolPKGradeEliminationCell>();
                    bool isMyBookMatch = curSchedule.stage == selStage;
                    cell.setData(match, listEli[i], elimination.mvp, isMyBookMatch);
                }
                gridGradeElimination.repositionNow = true;
                gridGradeElimination.transform.parent.GetComponent<UIScrollView>().ResetPosition();
            }

            // The header names both sides from the schedule's class numbers, whatever the match
            // type.
            labelGradeEliminationClass1.text = Global.getClass(match.gradeNo, curSchedule.classNo1);
            labelGradeEliminationScore1.text = winNum1.ToString();
            labelGradeEliminationClass2.text = Global.getClass(match.gradeNo, curSchedule.classNo2);
            labelGradeEliminationScore2.text = winNum2.ToString();

            // 比赛等待开始时将比分值都清为0
            if (curSchedule.stage == selStage && match.state == MatchData.MatchState.Waiting)
            {
                labelGradeEliminationScore1.text = "0";
                labelGradeEliminationScore2.text = "0";
            }

            // Personal matches hide the headcount; school matches show how many games were kept
            // for this pairing.
            if(match.matchType == MatchData.Match_Type_Personal)
            {
                labelNum.gameObject.SetActive(false);
            }
            else
            {
                labelNum.gameObject.SetActive(true);
                labelNum.text = "每班实际参赛人数：" + listEli.Count + "人";
            }
            
            // Win marks show only once the schedule has a winner, on the side whose id equals it.
            if(curSchedule.winner > 0)
            {
                gradeWin1.SetActive(curSchedule.winner == curSchedule.userclassId1);
                gradeWin2.SetActive(curSchedule.winner == curSchedule.userclassId2);
            }
            else
            {
                gradeWin1.SetActive(false);
                gradeWin2.SetActive(false);
            }
        }

        // 比赛结果弹窗提示
        void showPkResult(SchoolPKEliminationInfo info)
        {
            // Deferred result popup after a drawn PvP game. For the first room containing the
            // viewer that has a winner, it shows win or loss and clears isBackToPanel. A room with
            // winner 0 leaves the flag set for a later call; a winner equal to the user id shows
            // the win popup.
            if (isBackToPanel)
            {
                int id = Global.userData.userID;
                if (info.userId1 == id || info.userId2 == id)
                {
                    if (id == info.winner)
                    {
                        ConfirmPanel.instance.show("恭喜本场PK获胜", 1, null, null, false, 5);
                    }
                    else if (info.winner == 0)
                    {
                        return;
                    }
                    else
                    {
                        ConfirmPanel.instance.show("本场PK失败了", 1, null, null, false, 5);
                    }
                    isBackToPanel = false;
                }
            }
        }
    }
}
