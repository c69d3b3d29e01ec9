/*
 * Runs the school PK hall screen: a match list split into not-started, in-progress and finished
 * tabs, plus a rank window, both filled from game-server replies. Start wires the buttons and
 * toggles and registers the receive handlers. showPanel lays out the screen for the user's school
 * type and requests the match list; recMatchList stores the matches in Global.matchData.dicMatch
 * and picks a tab. A tab toggle sets tabHall and calls refresh, which rebuilds the grid from that
 * shared cache, while signup, cancel, count and state messages patch the cache and the matching
 * SchoolPKHallCell in place. Each named method except the constructor hands its whole work to its
 * static DelegateBridge when that field is set.
 */
using System;
using System.Collections.Generic;
using BookMsg;
using UnityEngine;
using XLua;

namespace BookGame
{
    public class SchoolPKHallPanel : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake to the last instance that woke, so other panels can reach this one without
        /// holding a reference.
        /// </summary>
        public static SchoolPKHallPanel instance;

        private GameObject window;

        private GameObject btnBack;

        private UIToggle togNotstart;

        private UIToggle togPlaying;

        private UIToggle togFinished;

        private GameObject objPlaying;

        private GameObject objNotstart;

        private GameObject objFinished;

        private UIGrid gridHall;

        /// <summary>
        /// Template cloned for each hall row; every clone must carry a SchoolPKHallCell, because
        /// refresh and the receive handlers call GetComponent on it without a null check on the
        /// result.
        /// </summary>
        public GameObject prefabHallCell;

        private GameObject btnRank;

        private GameObject windowRank;

        private GameObject btnRankBack;

        private UIToggle togRankGrade;

        private UIToggle togRankPlayer;

        private UIGrid gridRank;

        public GameObject prefabRankCell;

        /// <summary>
        /// One-shot callback: when set, the next match list reply invokes it and clears it instead
        /// of choosing a tab.
        /// </summary>
        public Action onRecMatchList;

        /// <summary>
        /// Selected hall tab: 1 not started, 2 waiting or ready, 3 ended; 0 until a tab toggle
        /// first turns on, and refresh lists nothing while it is 0.
        /// </summary>
        private int tabHall;

        /// <summary>
        /// Rank type last sent by reqRank (2 from the grade toggle, 1 from the player toggle);
        /// recRank reads it to choose between class-only rows and name rows.
        /// </summary>
        private byte tabRank;

        private Transform classNo;

        private Transform count;

        private Transform state;

        private Transform book;

        private Transform classNo2;

        private Transform name2;

        /// <summary>
        /// Panel hidden while the rank window is open and shown again when it closes; it keeps the
        /// last non-null panel passed to showRankWindow.
        /// </summary>
        private GameObject rankBackPanel;

        /// <summary>
        /// Match the rank window was opened for; 0 means the general ranking, and only then does
        /// turning on the player toggle request ranks by itself.
        /// </summary>
        private int rankMatchId;

        /// <summary>
        /// Hotfix hooks, one per method; each stays null unless something assigns it, and while
        /// null the C# body runs.
        /// </summary>
        private static DelegateBridge _c__Hotfix0_ctor;

        private static DelegateBridge __Hotfix0_Awake;

        private static DelegateBridge __Hotfix0_Start;

        private static DelegateBridge __Hotfix0_showPanel;

        private static DelegateBridge __Hotfix0_clkBack;

        private static DelegateBridge __Hotfix0_reqQuitSchoolPkHall;

        private static DelegateBridge __Hotfix0_reqMatchList;

        private static DelegateBridge __Hotfix0_recSchoolPKCreateMatchStudent;

        private static DelegateBridge __Hotfix0_recMatchList;

        private static DelegateBridge __Hotfix0_refresh;

        private static DelegateBridge __Hotfix0_reqEnterMatch;

        private static DelegateBridge __Hotfix0_recEnterMatch;

        private static DelegateBridge __Hotfix0_reqSignup;

        private static DelegateBridge __Hotfix0_recSignup;

        private static DelegateBridge __Hotfix0_reqCancelSignup;

        private static DelegateBridge __Hotfix0_recCancelSignup;

        private static DelegateBridge __Hotfix0_recMatchPeoCount;

        private static DelegateBridge __Hotfix0_reqRank;

        private static DelegateBridge __Hotfix0_recRank;

        private static DelegateBridge __Hotfix0_showRankWindow;

        /// <summary>
        /// Sets the default rank type before giving the constructor hook its chance to run.
        /// </summary>
        public SchoolPKHallPanel()
        {
            this.tabRank = 1;
            DelegateBridge dgBridge = SchoolPKHallPanel._c__Hotfix0_ctor;
            if (dgBridge != null)
            {
                dgBridge.__Gen_Delegate_Imp3(this);
            }
        }

        /// <summary>
        /// Caches the child objects by their hierarchy paths, so every path must exist in the
        /// prefab or the following .gameObject or GetComponent access throws.
        /// </summary>
        private void Awake()
        {
            DelegateBridge dgBridge = SchoolPKHallPanel.__Hotfix0_Awake;
            if (dgBridge != null)
            {
                dgBridge.__Gen_Delegate_Imp3(this);
                return;
            }
            // Set before the lookups, so the static reference exists even if a later path lookup
            // fails.
            SchoolPKHallPanel.instance = this;
            this.window = base.transform.Find("Window").gameObject;
            this.btnBack = this.window.transform.Find("BackButton").gameObject;
            this.objNotstart = this.window.transform.Find("Toggles/Notstarted").gameObject;
            this.objPlaying = this.window.transform.Find("Toggles/Playing").gameObject;
            this.objFinished = this.window.transform.Find("Toggles/Finish").gameObject;
            this.togPlaying = this.window.transform.Find("Toggles/Playing").GetComponent<UIToggle>();
            this.togNotstart = this.window.transform.Find("Toggles/Notstarted").GetComponent<UIToggle>();
            this.togFinished = this.window.transform.Find("Toggles/Finish").GetComponent<UIToggle>();
            this.gridHall = this.window.transform.Find("ScrollView/Grid").GetComponent<UIGrid>();
            this.btnRank = this.window.transform.Find("RankButton").gameObject;
            this.classNo = this.window.transform.Find("Bg/Label (1)");
            this.count = this.window.transform.Find("Bg/Label (2)");
            this.state = this.window.transform.Find("Bg/Label (3)");
            this.book = this.window.transform.Find("Bg/Label (5)");
            this.windowRank = base.transform.Find("WindowRank").gameObject;
            this.btnRankBack = this.windowRank.transform.Find("BackButton").gameObject;
            this.togRankGrade = this.windowRank.transform.Find("Toggles2/Grade").GetComponent<UIToggle>();
            this.togRankPlayer = this.windowRank.transform.Find("Toggles2/Player").GetComponent<UIToggle>();
            this.gridRank = this.windowRank.transform.Find("ScrollView/Grid").GetComponent<UIGrid>();
            this.classNo2 = this.togRankPlayer.transform.Find("Foreground/Label (2)");
            this.name2 = this.togRankPlayer.transform.Find("Foreground/Label (3)");
        }

        /// <summary>
        /// Wires UI callbacks and registers network handlers once for the life of the component;
        /// nothing here undoes the registrations or the matchData subscriptions.
        /// </summary>
        private void Start()
        {
            DelegateBridge dgBridge = SchoolPKHallPanel.__Hotfix0_Start;
            if (dgBridge != null)
            {
                dgBridge.__Gen_Delegate_Imp3(this);
                return;
            }
            UIEventListener.Get(this.btnBack).onClick = this.clkBack;
            // Only the toggle that turns on acts; the one turning off gets the same onChange and
            // is ignored by the value check.
            EventDelegate.Add(this.togNotstart.onChange, delegate ()
            {
                if (this.togNotstart.value)
                {
                    this.tabHall = 1;
                    this.refresh();
                    // Height is set after refresh, which only flags the grid to reposition, so the
                    // new spacing applies at the next layout: 150 for the not-started rows, 130
                    // for the other two tabs.
                    this.gridHall.cellHeight = 150f;
                }
            });
            EventDelegate.Add(this.togPlaying.onChange, delegate ()
            {
                if (this.togPlaying.value)
                {
                    this.tabHall = 2;
                    this.refresh();
                    this.gridHall.cellHeight = 130f;
                }
            });
            EventDelegate.Add(this.togFinished.onChange, delegate ()
            {
                if (this.togFinished.value)
                {
                    this.tabHall = 3;
                    this.refresh();
                    this.gridHall.cellHeight = 130f;
                }
            });
            // Passes this panel as the one to come back to; showRankWindow hides it through
            // SendMessage before turning the rank window on.
            UIEventListener.Get(this.btnRank).onClick = delegate (GameObject g)
            {
                this.showRankWindow(true, base.gameObject, 0, 0);
            };
            UIEventListener.Get(this.btnRankBack).onClick = delegate (GameObject g)
            {
                this.showRankWindow(false, null, 0, 0);
            };
            // The grade ranking is always the general list, so it requests type 2 with match id 0.
            EventDelegate.Add(this.togRankGrade.onChange, delegate ()
            {
                if (this.togRankGrade.value)
                {
                    this.reqRank(2, 0);
                }
            });
            // When the window was opened for a match (rankMatchId not 0), showRankWindow sends its
            // own request with that id, so the toggle stays quiet to avoid a second, general
            // request.
            EventDelegate.Add(this.togRankPlayer.onChange, delegate ()
            {
                if (this.togRankPlayer.value && this.rankMatchId == 0)
                {
                    this.reqRank(1, 0);
                }
            });
            // Each server message code is routed to its receive handler; the state and pass
            // messages below are decoded here and passed on through Global.matchData events.
            MessageManager.register(13410, this.recMatchList);
            MessageManager.register(23402, this.recSchoolPKCreateMatchStudent);
            MessageManager.register(13413, this.recEnterMatch);
            MessageManager.register(13440, this.recRank);
            MessageManager.register(13411, this.recSignup);
            MessageManager.register(13412, this.recCancelSignup);
            MessageManager.register(23436, this.recMatchPeoCount);
            // Updates the cached match before raising onMatchState, so subscribers read the new
            // state; the event is raised even when the match is not cached.
            MessageManager.register(23415, delegate (int id, byte[] data)
            {
                OnSchoolPKMatchState body = new OnSchoolPKMatchState(data);
                SchoolPKMatchInfo match = Global.matchData.getMatch(body.matchId);
                if (match != null)
                {
                    match.state = body.state;
                    match.curStage = body.stage;
                    // An empty beginTime or allStage leaves the cached value as it was, so a
                    // message that carries only state and stage keeps the earlier times.
                    if (body.beginTime.Length > 0)
                    {
                        match.beginTime = body.beginTime;
                    }
                    if (body.allStage.Length > 0)
                    {
                        match.allStage = body.allStage;
                    }
                }
                else
                {
                    DebugManager.instance.addWarining("ON_SCHOOLPK_MATCH_STATE match is null");
                }
                if (Global.matchData.onMatchState != null)
                {
                    Global.matchData.onMatchState(body);
                }
            });
            MessageManager.register(23433, delegate (int id, byte[] data)
            {
                OnSchoolPKMatchPass obj = new OnSchoolPKMatchPass(data);
                if (Global.matchData.onMatchPass != null)
                {
                    Global.matchData.onMatchPass(obj);
                }
            });
            // Listener for every match state change; it does nothing while the hall window is
            // hidden or the match is unknown.
            Global.matchData.onMatchState += delegate (OnSchoolPKMatchState state)
            {
                if (!this.window.activeInHierarchy)
                {
                    return;
                }
                SchoolPKMatchInfo match = Global.matchData.getMatch(state.matchId);
                if (match == null)
                {
                    return;
                }
                // refresh moves the match to the tab that matches its new state; the loop then
                // pushes the updated info into any row showing it.
                this.refresh();
                List<Transform> childList = this.gridHall.GetChildList();
                foreach (Transform transform in childList)
                {
                    SchoolPKHallCell component = transform.GetComponent<SchoolPKHallCell>();
                    if (component != null && component.match != null && component.match.matchId == match.matchId)
                    {
                        component.setData(match);
                    }
                }
            };
            // A nonzero rank together with stage 0 selects the messages that include the rank
            // number; every other case shows the shorter pass or fail message, where isPassed 1
            // means passed.
            Global.matchData.onMatchPass += delegate (OnSchoolPKMatchPass msg)
            {
                if (msg.rank != 0U && msg.stage == 0)
                {
                    string number = Global.getNumber(msg.rank);
                    if (msg.isPassed == 1)
                    {
                        ConfirmPanel.instance.show("恭喜晋级成功！目前排名第" + number + "!", true, 5f);
                        return;
                    }
                    ConfirmPanel.instance.show("晋级失败！！排名第" + number + "!\n太可惜了，继续加油哦！", false, 5f);
                    return;
                }
                else
                {
                    if (msg.isPassed == 1)
                    {
                        ConfirmPanel.instance.show("恭喜晋级成功！", true, 5f);
                        return;
                    }
                    ConfirmPanel.instance.show("晋级失败！!\n太可惜了，继续加油哦！", false, 5f);
                    return;
                }
            };
        }

        /// <summary>
        /// Shows or hides the hall; showing also sets the column and rank labels for the school
        /// type and asks the server for the match list.
        /// </summary>
        public void showPanel(bool bShow)
        {
            DelegateBridge dgBridge = SchoolPKHallPanel.__Hotfix0_showPanel;
            if (dgBridge != null)
            {
                dgBridge.__Gen_Delegate_Imp10(this, bShow);
                return;
            }
            if (bShow)
            {
                Global.curPanel = base.gameObject;
                BgManager.instance.show(BgManager.BgTex.Pvp);
                // schoolType 1 hides the grade ranking and the class column in player ranks and
                // moves the name label left to fill the gap.
                if (Global.userData.schoolType == 1)
                {
                    this.classNo.GetComponent<UILabel>().text = "学段";
                    this.togRankGrade.gameObject.SetActive(false);
                    this.classNo2.gameObject.SetActive(false);
                    this.name2.localPosition = new Vector3(630f, 15f, 0f);
                    this.togRankPlayer.transform.Find("Foreground/Label").GetComponent<UILabel>().text = "用户";
                }
                else
                {
                    this.classNo.GetComponent<UILabel>().text = "班级/年级";
                    // Schools in chgPanelSchList get the same reduced layout as schoolType 1, with
                    // the class column header also hidden and the other headers shifted left;
                    // other schools get the full layout back, so a reused panel is reset either
                    // way.
                    if (Global.chgPanelSchList.Contains(Global.userData.schoolID))
                    {
                        this.classNo.gameObject.SetActive(false);
                        this.count.localPosition = new Vector3(-192f, 373f, 0f);
                        this.state.localPosition = new Vector3(44f, 373f, 0f);
                        this.book.localPosition = new Vector3(312f, 373f, 0f);
                        this.togRankGrade.gameObject.SetActive(false);
                        this.classNo2.gameObject.SetActive(false);
                        this.name2.localPosition = new Vector3(630f, 15f, 0f);
                        this.togRankPlayer.transform.Find("Foreground/Label").GetComponent<UILabel>().text = "用户";
                    }
                    else
                    {
                        this.classNo.gameObject.SetActive(true);
                        this.count.localPosition = new Vector3(45f, 373f, 0f);
                        this.state.localPosition = new Vector3(240f, 373f, 0f);
                        this.book.localPosition = new Vector3(415f, 373f, 0f);
                        this.togRankGrade.gameObject.SetActive(true);
                        this.classNo2.gameObject.SetActive(true);
                        this.name2.localPosition = new Vector3(720f, 15f, 0f);
                        this.togRankPlayer.transform.Find("Foreground/Label").GetComponent<UILabel>().text = "学生";
                    }
                }
                this.reqMatchList();
            }
            else if (this.window.activeInHierarchy)
            {
                this.reqQuitSchoolPkHall();
            }
            this.window.SetActive(bShow);
            // Resets the toggle visuals to the same starting look on every show and hide.
            this.objPlaying.transform.Find("Foreground").gameObject.SetActive(true);
            this.objNotstart.transform.Find("Background").gameObject.SetActive(true);
            this.objFinished.transform.Find("Background").gameObject.SetActive(true);
            // Teachers get no rank button; other user types do.
            if (Global.userData.userType == UserData.UserType.Teacher)
            {
                this.btnRank.SetActive(false);
            }
            else
            {
                this.btnRank.SetActive(true);
            }
            // Any open rank window is closed whenever the hall is shown or hidden.
            this.windowRank.SetActive(false);
        }

        /// <summary>
        /// Back leads teachers to SchoolPKCreatePanel and every other user to MainPanel.
        /// </summary>
        private void clkBack(GameObject go)
        {
            DelegateBridge dgBridge = SchoolPKHallPanel.__Hotfix0_clkBack;
            if (dgBridge != null)
            {
                dgBridge.__Gen_Delegate_Imp2(this, go);
                return;
            }
            this.showPanel(false);
            if (Global.userData.userType == UserData.UserType.Teacher)
            {
                SchoolPKCreatePanel.instance.showPanel(true);
                return;
            }
            MainPanel.instance.showPanel(true);
        }

        /// <summary>
        /// Tells the game server this user is leaving the hall; it is sent only from
        /// showPanel(false) while the window is active.
        /// </summary>
        private void reqQuitSchoolPkHall()
        {
            DelegateBridge dgBridge = SchoolPKHallPanel.__Hotfix0_reqQuitSchoolPkHall;
            if (dgBridge != null)
            {
                dgBridge.__Gen_Delegate_Imp3(this);
                return;
            }
            ReqQuitSchoolPkHall message = new ReqQuitSchoolPkHall();
            message.userId = (uint)Global.userData.userID;
            NetManager.instance.sendMessage(message, SEVER_TYPE.GAME_SERVER, null);
        }

        /// <summary>
        /// The reply comes to recMatchList through the handler registered in Start.
        /// </summary>
        public void reqMatchList()
        {
            DelegateBridge dgBridge = SchoolPKHallPanel.__Hotfix0_reqMatchList;
            if (dgBridge != null)
            {
                dgBridge.__Gen_Delegate_Imp3(this);
                return;
            }
            ReqSchoolPKMatchList message = new ReqSchoolPKMatchList();
            message.userId = (uint)Global.userData.userID;
            NetManager.instance.sendMessage(message, SEVER_TYPE.GAME_SERVER, null);
        }

        /// <summary>
        /// Stores a newly created match in the shared cache, replacing any entry with the same id,
        /// and shows the not-started tab.
        /// </summary>
        public void recSchoolPKCreateMatchStudent(int id, byte[] data)
        {
            DelegateBridge dgBridge = SchoolPKHallPanel.__Hotfix0_recSchoolPKCreateMatchStudent;
            if (dgBridge != null)
            {
                dgBridge.__Gen_Delegate_Imp12(this, id, data);
                return;
            }
            RecSchoolPKCreateMatchStudent recSchoolPKCreateMatchStudent = new RecSchoolPKCreateMatchStudent(data);
            Global.matchData.dicMatch[recSchoolPKCreateMatchStudent.matchInfo.matchId] = recSchoolPKCreateMatchStudent.matchInfo;
            // Setting a toggle to the value it already has raises no change, so refresh is called
            // directly; otherwise turning the toggle on fires its onChange, which sets tabHall to
            // 1 and refreshes.
            if (this.togNotstart.value)
            {
                this.refresh();
                return;
            }
            this.togNotstart.value = true;
        }

        /// <summary>
        /// Merges the received matches into the cache by id (entries missing from the reply stay)
        /// and then either runs the pending one-shot callback or selects the tab to show.
        /// </summary>
        public void recMatchList(int id, byte[] data)
        {
            DelegateBridge dgBridge = SchoolPKHallPanel.__Hotfix0_recMatchList;
            if (dgBridge != null)
            {
                dgBridge.__Gen_Delegate_Imp12(this, id, data);
                return;
            }
            RecSchoolPKMatchList recSchoolPKMatchList = new RecSchoolPKMatchList(data);
            foreach (SchoolPKMatchInfo schoolPKMatchInfo in recSchoolPKMatchList.listMatch)
            {
                Global.matchData.dicMatch[schoolPKMatchInfo.matchId] = schoolPKMatchInfo;
            }
            // The callback is cleared before returning, so it fires once, and tab selection is
            // skipped for that reply.
            if (this.onRecMatchList != null)
            {
                this.onRecMatchList();
                this.onRecMatchList = null;
                return;
            }
            // With the hall hidden, the cache is updated but no tab is chosen.
            if (!this.window.gameObject.activeInHierarchy)
            {
                return;
            }
            // Tab choice: any not-started match picks tab 1 and ends the loop; otherwise any
            // waiting or ready match picks tab 2; otherwise tab 3. For states [Ready, End,
            // NotStart], tab becomes 2 at the first entry, then 1 at the third.
            int tab = 3;
            for (int i = 0; i < recSchoolPKMatchList.listMatch.Count; i++)
            {
                SchoolPKMatchInfo match = recSchoolPKMatchList.listMatch[i];
                // The tab 1 case switches here inside the loop, so after the break neither of the
                // branches below matches.
                if (match.state == MatchData.MatchState.NotStart)
                {
                    if (this.togNotstart.value)
                    {
                        this.refresh();
                    }
                    else
                    {
                        this.togNotstart.value = true;
                    }
                    tab = 1;
                    break;
                }
                // Does not break, because a later not-started match still overrides tab 2.
                if (match.state == MatchData.MatchState.Waiting || match.state == MatchData.MatchState.Ready)
                {
                    tab = 2;
                }
            }
            // Same pattern as tab 1: refresh directly when the toggle is already on, otherwise let
            // its onChange do it.
            if (tab == 2)
            {
                if (this.togPlaying.value)
                {
                    this.refresh();
                    return;
                }
                this.togPlaying.value = true;
                return;
            }
            else if (tab == 3)
            {
                if (this.togFinished.value)
                {
                    this.refresh();
                    return;
                }
                this.togFinished.value = true;
            }
        }

        /// <summary>
        /// Rebuilds the hall grid from the whole cache, keeping the matches whose state fits
        /// tabHall.
        /// </summary>
        private void refresh()
        {
            DelegateBridge dgBridge = SchoolPKHallPanel.__Hotfix0_refresh;
            if (dgBridge != null)
            {
                dgBridge.__Gen_Delegate_Imp3(this);
                return;
            }
            List<SchoolPKMatchInfo> list = new List<SchoolPKMatchInfo>();
            foreach (SchoolPKMatchInfo item in Global.matchData.dicMatch.Values)
            {
                // Tab 2 covers two states, Waiting and Ready; a tabHall of 0 matches nothing, so
                // the grid is emptied.
                if ((this.tabHall == 1 && item.state == MatchData.MatchState.NotStart) || (this.tabHall == 2 && (item.state == MatchData.MatchState.Waiting || item.state == MatchData.MatchState.Ready)) || (this.tabHall == 3 && item.state == MatchData.MatchState.End))
                {
                    list.Add(item);
                }
            }
            // The comparer swaps x and y, so the list is in descending beginTime order, greatest
            // value first.
            list.Sort((SchoolPKMatchInfo x, SchoolPKMatchInfo y) => y.beginTime.CompareTo(x.beginTime));
            // The returned cells are filled by index, one per listed match.
            List<Transform> cells = Global.dynAddChild(this.gridHall, list.Count, this.prefabHallCell);
            for (int i = 0; i < list.Count; i++)
            {
                cells[i].GetComponent<SchoolPKHallCell>().setData(list[i]);
            }
            // Flags the grid to lay out again and scrolls the list back to its start after the
            // contents change.
            this.gridHall.repositionNow = true;
            this.gridHall.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// Asks to enter a match; id 0 is ignored and sends nothing.
        /// </summary>
        public void reqEnterMatch(uint matchId)
        {
            DelegateBridge dgBridge = SchoolPKHallPanel.__Hotfix0_reqEnterMatch;
            if (dgBridge != null)
            {
                dgBridge.__Gen_Delegate_Imp16(this, matchId);
                return;
            }
            if (matchId == 0U)
            {
                return;
            }
            ReqSchoolPKEnterMatch message = new ReqSchoolPKEnterMatch();
            message.matchId = matchId;
            // needPlayerList is 1 only when no player table is cached for this match, so
            // re-entering a known match does not ask for the list again.
            message.needPlayerList = ((!Global.matchData.dicMatchPlayer.ContainsKey(matchId)) ? (byte)1 : (byte)0);
            NetManager.instance.sendMessage(message, SEVER_TYPE.GAME_SERVER, null);
        }

        /// <summary>
        /// On success caches the player list and opens SchoolPKMatchPanel for the match; on failure
        /// shows the server's message.
        /// </summary>
        public void recEnterMatch(int id, byte[] data)
        {
            DelegateBridge dgBridge = SchoolPKHallPanel.__Hotfix0_recEnterMatch;
            if (dgBridge != null)
            {
                dgBridge.__Gen_Delegate_Imp12(this, id, data);
                return;
            }
            RecSchoolPKEnterMatch recSchoolPKEnterMatch = new RecSchoolPKEnterMatch(data);
            // Result 1 is the only success value; any other result goes to the message branch.
            if (recSchoolPKEnterMatch.result == 1)
            {
                // An empty list leaves any cached table in place, which fits a request sent with
                // needPlayerList 0. A duplicate userId keeps the last entry.
                if (recSchoolPKEnterMatch.listPlayer.Count > 0)
                {
                    Dictionary<uint, SchoolPKPlayerInfo> dictionary = new Dictionary<uint, SchoolPKPlayerInfo>();
                    foreach (SchoolPKPlayerInfo schoolPKPlayerInfo in recSchoolPKEnterMatch.listPlayer)
                    {
                        dictionary[schoolPKPlayerInfo.userId] = schoolPKPlayerInfo;
                    }
                    Global.matchData.dicMatchPlayer[recSchoolPKEnterMatch.matchId] = dictionary;
                }
                // The match must already be in dicMatch; without it the error is logged and no
                // panel opens, although the player table was already stored.
                SchoolPKMatchInfo match = Global.matchData.getMatch(recSchoolPKEnterMatch.matchId);
                if (match != null)
                {
                    Global.matchData.matchId = recSchoolPKEnterMatch.matchId;
                    // Global.curPanel gets showPanel(false) by message, so whichever panel is
                    // current closes, not only this hall.
                    Global.curPanel.SendMessage("showPanel", false);
                    SchoolPKMatchPanel.instance.showPanel(true);
                    return;
                }
                DebugManager.instance.addError("EnterMatch match is null", true);
                return;
            }
            else
            {
                // Shows the failure text sent by the server.
                ConfirmPanel.instance.show(recSchoolPKEnterMatch.msg, 1, null, null, false, 0f, false);
                return;
            }
        }

        /// <summary>
        /// Sends the signup request; the reply is handled by recSignup.
        /// </summary>
        public void reqSignup(SchoolPKMatchInfo info)
        {
            DelegateBridge dgBridge = SchoolPKHallPanel.__Hotfix0_reqSignup;
            if (dgBridge != null)
            {
                dgBridge.__Gen_Delegate_Imp2(this, info);
                return;
            }
            ReqSchoolPKSignup reqSchoolPKSignup = new ReqSchoolPKSignup();
            reqSchoolPKSignup.matchId = info.matchId;
            NetManager.instance.sendMessage(reqSchoolPKSignup, SEVER_TYPE.GAME_SERVER, null);
        }

        /// <summary>
        /// On success marks the match as signed up, stores the new player count and redraws the
        /// rows that show it.
        /// </summary>
        private void recSignup(int id, byte[] data)
        {
            DelegateBridge dgBridge = SchoolPKHallPanel.__Hotfix0_recSignup;
            if (dgBridge != null)
            {
                dgBridge.__Gen_Delegate_Imp12(this, id, data);
                return;
            }
            RecSchoolPKSignup recSchoolPKSignup = new RecSchoolPKSignup(data);
            // The success message is shown even when the match is not cached, in which case no row
            // is updated.
            if (recSchoolPKSignup.result == 1)
            {
                SchoolPKMatchInfo match = Global.matchData.getMatch(recSchoolPKSignup.matchId);
                if (match != null)
                {
                    match.signup = (byte)MatchData.MatchSignup.HasSignup;
                    match.playerCount = recSchoolPKSignup.playerCount;
                    List<Transform> childList = this.gridHall.GetChildList();
                    foreach (Transform transform in childList)
                    {
                        SchoolPKHallCell component = transform.GetComponent<SchoolPKHallCell>();
                        if (component != null && component.match != null && component.match.matchId == recSchoolPKSignup.matchId)
                        {
                            component.setData(match);
                        }
                    }
                }
                // Shown after the rows are updated, in the same way as the cancel reply.
                ConfirmPanel.instance.show("报名成功", 1, null, null, false, 0f, false);
                return;
            }
            ConfirmPanel.instance.show(recSchoolPKSignup.msg, 1, null, null, false, 0f, false);
        }

        /// <summary>
        /// Sends the cancel request; the reply is handled by recCancelSignup.
        /// </summary>
        public void reqCancelSignup(SchoolPKMatchInfo info)
        {
            DelegateBridge dgBridge = SchoolPKHallPanel.__Hotfix0_reqCancelSignup;
            if (dgBridge != null)
            {
                dgBridge.__Gen_Delegate_Imp2(this, info);
                return;
            }
            ReqSchoolPKCancelSignup reqSchoolPKCancelSignup = new ReqSchoolPKCancelSignup();
            reqSchoolPKCancelSignup.matchId = info.matchId;
            NetManager.instance.sendMessage(reqSchoolPKCancelSignup, SEVER_TYPE.GAME_SERVER, null);
        }

        /// <summary>
        /// Mirror of recSignup: on success sets the match back to CanSignup with the new count.
        /// </summary>
        private void recCancelSignup(int id, byte[] data)
        {
            DelegateBridge dgBridge = SchoolPKHallPanel.__Hotfix0_recCancelSignup;
            if (dgBridge != null)
            {
                dgBridge.__Gen_Delegate_Imp12(this, id, data);
                return;
            }
            RecSchoolPKCancelSignup recSchoolPKCancelSignup = new RecSchoolPKCancelSignup(data);
            if (recSchoolPKCancelSignup.result == 1)
            {
                SchoolPKMatchInfo match = Global.matchData.getMatch(recSchoolPKCancelSignup.matchId);
                if (match != null)
                {
                    match.signup = (byte)MatchData.MatchSignup.CanSignup;
                    match.playerCount = recSchoolPKCancelSignup.playerCount;
                    List<Transform> childList = this.gridHall.GetChildList();
                    foreach (Transform transform in childList)
                    {
                        SchoolPKHallCell component = transform.GetComponent<SchoolPKHallCell>();
                        if (component != null && component.match != null && component.match.matchId == recSchoolPKCancelSignup.matchId)
                        {
                            component.setData(match);
                        }
                    }
                }
                ConfirmPanel.instance.show("您已取消报名", 1, null, null, false, 0f, false);
                return;
            }
            ConfirmPanel.instance.show(recSchoolPKCancelSignup.msg, 1, null, null, false, 0f, false);
        }

        /// <summary>
        /// Updates the player count on the visible row for one match; the cached match is not
        /// changed.
        /// </summary>
        private void recMatchPeoCount(int id, byte[] data)
        {
            DelegateBridge dgBridge = SchoolPKHallPanel.__Hotfix0_recMatchPeoCount;
            if (dgBridge != null)
            {
                dgBridge.__Gen_Delegate_Imp12(this, id, data);
                return;
            }
            RecSchoolPeopleCount recSchoolPeopleCount = new RecSchoolPeopleCount(data);
            // The message is decoded before this check, so hidden updates are read and dropped.
            if (!this.window.activeInHierarchy)
            {
                return;
            }
            List<Transform> childList = this.gridHall.GetChildList();
            foreach (Transform transform in childList)
            {
                SchoolPKHallCell component = transform.GetComponent<SchoolPKHallCell>();
                // Stops at the first row for the match, since refresh builds at most one row per
                // cached match id.
                if (component != null && component.match.matchId == recSchoolPeopleCount.matchId)
                {
                    component.SetCount(recSchoolPeopleCount.count);
                    break;
                }
            }
        }

        /// <summary>
        /// Records the rank type so recRank can lay out the reply, then sends it with the user's
        /// grade and the match id.
        /// </summary>
        public void reqRank(byte t, int matchId = 0)
        {
            DelegateBridge dgBridge = SchoolPKHallPanel.__Hotfix0_reqRank;
            if (dgBridge != null)
            {
                dgBridge.__Gen_Delegate_Imp86(this, t, matchId);
                return;
            }
            // Stored before sending, so a reply is laid out by the type most recently requested.
            this.tabRank = t;
            ReqSchoolPKRank reqSchoolPKRank = new ReqSchoolPKRank();
            reqSchoolPKRank.type = this.tabRank;
            reqSchoolPKRank.gradeNo = (byte)Global.userData.gradeNo;
            reqSchoolPKRank.matchid = (uint)matchId;
            NetManager.instance.sendMessage(reqSchoolPKRank, SEVER_TYPE.GAME_SERVER, null);
        }

        /// <summary>
        /// Fills the rank grid from the reply, one row per entry in server order; replies that
        /// arrive while the rank window is hidden are dropped.
        /// </summary>
        private void recRank(int id, byte[] data)
        {
            DelegateBridge dgBridge = SchoolPKHallPanel.__Hotfix0_recRank;
            if (dgBridge != null)
            {
                dgBridge.__Gen_Delegate_Imp12(this, id, data);
                return;
            }
            RecSchoolPKRank recSchoolPKRank = new RecSchoolPKRank(data);
            // The reply is dropped here before any rows are changed.
            if (!this.windowRank.activeInHierarchy)
            {
                return;
            }
            List<Transform> list = Global.dynAddChild(this.gridRank, recSchoolPKRank.listRank.Count, this.prefabRankCell);
            for (int i = 0; i < recSchoolPKRank.listRank.Count; i++)
            {
                SchoolPKRankInfo schoolPKRankInfo = recSchoolPKRank.listRank[i];
                UISprite spriteCrown = list[i].Find("Crown").GetComponent<UISprite>();
                spriteCrown.gameObject.SetActive(true);
                // Ranks 1, 2 and 3 get the three crown sprites; any other rank hides the crown, so
                // a reused row does not keep an old crown.
                if (schoolPKRankInfo.rank == 1)
                {
                    spriteCrown.spriteName = "金";
                }
                else if (schoolPKRankInfo.rank == 2)
                {
                    spriteCrown.spriteName = "银";
                }
                else if (schoolPKRankInfo.rank == 3)
                {
                    spriteCrown.spriteName = "铜";
                }
                else
                {
                    spriteCrown.gameObject.SetActive(false);
                }
                list[i].Find("Rank").GetComponent<UILabel>().text = schoolPKRankInfo.rank.ToString();
                list[i].Find("Score").GetComponent<UILabel>().text = schoolPKRankInfo.score.ToString();
                UILabel labelClass = list[i].Find("Class").GetComponent<UILabel>();
                Global.setClass(labelClass, Global.userData.gradeNo, (int)schoolPKRankInfo.classNo);
                // Type 2 rows show only the class, moved to the centre; the other rows show the
                // name and, for the full layout, the class beside it.
                if (this.tabRank == 2)
                {
                    labelClass.transform.localPosition = new Vector3(-10f, 0f, 0f);
                    labelClass.gameObject.SetActive(true);
                    list[i].Find("Name").GetComponent<UILabel>().gameObject.SetActive(false);
                }
                else
                {
                    labelClass.transform.localPosition = new Vector3(-105f, 0f, 0f);
                    list[i].Find("Name").gameObject.SetActive(true);
                    // The same school rule as in showPanel hides the class and centres the name.
                    if (Global.chgPanelSchList.Contains(Global.userData.schoolID) || Global.userData.schoolType == 1)
                    {
                        labelClass.gameObject.SetActive(false);
                        list[i].Find("Name").transform.localPosition = new Vector3(0f, 0f, 0f);
                    }
                    else
                    {
                        labelClass.gameObject.SetActive(true);
                        list[i].Find("Name").transform.localPosition = new Vector3(115f, 0f, 0f);
                    }
                    list[i].Find("Name").GetComponent<UILabel>().text = schoolPKRankInfo.name;
                }
            }
            this.gridRank.repositionNow = true;
            this.gridRank.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// Opens or closes the rank window over a given panel; matchId and type request a
        /// match-specific ranking, and rankMatchId is stored before any toggle change so the toggle
        /// handlers can read it.
        /// </summary>
        public void showRankWindow(bool bShow, GameObject panel = null, int matchId = 0, int type = 0)
        {
            DelegateBridge dgBridge = SchoolPKHallPanel.__Hotfix0_showRankWindow;
            if (dgBridge != null)
            {
                dgBridge.__Gen_Delegate_Imp87(this, bShow, panel, matchId, type);
                return;
            }
            // A null panel keeps the stored panel, so closing can use the one that opened the
            // window.
            if (panel != null)
            {
                this.rankBackPanel = panel;
            }
            // Runs on both opening and closing; when it is this hall, showPanel(false) also closes
            // windowRank, which is why SetActive comes after it.
            this.rankBackPanel.SendMessage("showPanel", false);
            this.rankMatchId = matchId;
            // The window is activated before the toggles change so that recRank, which drops
            // replies for a hidden window, accepts the answer they trigger.
            this.windowRank.SetActive(bShow);
            if (bShow)
            {
                Global.curPanel = base.gameObject;
                // In the reduced layout only player ranking is offered; turning that toggle on
                // requests type 1 by itself when rankMatchId is 0, and a nonzero type sends the
                // match request here.
                if (Global.chgPanelSchList.Contains(Global.userData.schoolID) || Global.userData.schoolType == 1)
                {
                    this.togRankGrade.Set(false, true);
                    this.togRankPlayer.Set(true, true);
                    this.togRankGrade.gameObject.SetActive(false);
                    this.togRankPlayer.gameObject.SetActive(true);
                    if (type != 0)
                    {
                        this.reqRank((byte)type, matchId);
                        return;
                    }
                }
                else
                {
                    this.togRankGrade.gameObject.SetActive(true);
                    this.togRankPlayer.gameObject.SetActive(true);
                    // Turning the grade toggle on fires its onChange, which requests the type 2
                    // ranking.
                    this.togRankGrade.Set(true, true);
                    this.togRankPlayer.Set(false, true);
                }
            }
            else
            {
                // Both toggles are turned off on close, so the next Set(true, true) is a real
                // change and fires its request again.
                this.togRankGrade.Set(false, true);
                this.togRankPlayer.Set(false, true);
                this.rankBackPanel.SendMessage("showPanel", true);
            }
        }
    }
}
