/*
 * Runs the arena hall screen. Awake finds every widget by its path, and Start wires the buttons
 * and registers a handler for each server message id. Each req method sends a request, and the
 * reply arrives later in the matching rec handler. reqEnterHall is the way in: its reply stores
 * score, brain points and passed books in Global.userData, swaps this panel in for the main panel,
 * asks for the ranking, and downloads any passed book that has no local data. Coroutines run the
 * brain-point countdown and the match-wait counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using BookMsg;

namespace BookGame
{
    public class PvpMainPanel : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so the last panel to wake is the one stored here; PvpRankCell calls
        /// through it to request a player's details.
        /// </summary>
        public static PvpMainPanel instance;

        GameObject window, windowMain;
        UILabel labelName, labelClass;
        UISprite spriteHead;
        UILabel labelPvpScore;
        UISprite[] spriteBrainPoint;
        UILabel labelBrainPoint;
        GameObject btnBrain, btnSetting, btnBack;

        public GameObject prefabRank;
        UIGrid gridRank;
		UIScrollView scrollview;
        GameObject nodeMyRank;
        UIToggle toggleRankClass, toggleRankPvp;

        GameObject btnFace, btnAutomatch;
        GameObject windowWaitMatch;
        UILabel labelWaitSeconds;
        GameObject btnCancelAutomatch;

        GameObject windowPlayerInfo;
        UISprite playerHead;
        UILabel playerName, playerClass, playerPvpScore, playerRank;
        GameObject playerBtn;

        /// <summary>
        /// Latest ranking reply; it stays null until the first 11002 message, and refreshRank does
        /// nothing until then.
        /// </summary>
        RecPvpRank rankInfo;
        /// <summary>
        /// Seconds shown in the match-wait window; reqAutomatch resets it to 0 and waitMatchTimer
        /// adds one each second.
        /// </summary>
        int waitSeconds;

        /// <summary>
        /// Every widget is found by hierarchy path; if a child is renamed, Find returns null and
        /// the chained GetComponent or gameObject access throws here.
        /// </summary>
        void Awake()
        {
            instance = this;
            window = transform.Find("Window").gameObject;
            windowMain = window.transform.Find("WindowMain").gameObject;

            btnBack = window.transform.Find("Top/BackButton").gameObject;

            labelName = window.transform.Find("Top/Account/Name").GetComponent<UILabel>();
            labelClass = window.transform.Find("Top/Account/Class").GetComponent<UILabel>();
            spriteHead = window.transform.Find("Top/Account/Head").GetComponent<UISprite>();
            labelPvpScore = window.transform.Find("Top/Score").GetComponent<UILabel>();

            gridRank = windowMain.transform.Find("Ranking/ScrollView/Grid").GetComponent<UIGrid>();
			scrollview = windowMain.transform.Find ("Ranking/ScrollView").GetComponent<UIScrollView> ();
            nodeMyRank = windowMain.transform.Find("Ranking/MyRank").gameObject;

            // Holds every UISprite on the icon node and its children, in hierarchy order;
            // recBrainPoint indexes five of them, so the node needs at least five sprites.
            spriteBrainPoint = window.transform.Find("Top/Brain/Icon").GetComponentsInChildren<UISprite>();
            labelBrainPoint = window.transform.Find("Top/Brain/Time").GetComponent<UILabel>();
            btnBrain = window.transform.Find("Top/Brain/Add").gameObject;

            btnSetting = window.transform.Find("Top/SettingButton").gameObject;

            toggleRankClass = windowMain.transform.Find("Ranking/Toggles/Class").GetComponent<UIToggle>();
            toggleRankPvp = windowMain.transform.Find("Ranking/Toggles/Pvp").GetComponent<UIToggle>();

            btnFace = windowMain.transform.Find("FaceButton").gameObject;
            btnAutomatch = windowMain.transform.Find("AutomatchButton").gameObject;

            windowWaitMatch = window.transform.Find("WindowWaitMatch").gameObject;
            labelWaitSeconds = windowWaitMatch.transform.Find("Timer").GetComponent<UILabel>();
            btnCancelAutomatch = windowWaitMatch.transform.Find("CancelButton").gameObject;

            windowPlayerInfo = window.transform.Find("WindowPlayerInfo").gameObject;
            playerHead = windowPlayerInfo.transform.Find("Head").GetComponent<UISprite>();
            playerName = windowPlayerInfo.transform.Find("Head/Name").GetComponent<UILabel>();
            playerClass = windowPlayerInfo.transform.Find("Head/Class").GetComponent<UILabel>();
            playerPvpScore = windowPlayerInfo.transform.Find("Score").GetComponent<UILabel>();
            playerRank = windowPlayerInfo.transform.Find("Rank").GetComponent<UILabel>();
            playerBtn = windowPlayerInfo.transform.Find("ButtonConfirm").gameObject;
        }

        /// <summary>
        /// Button actions and message handlers are hooked here, after Awake has found the widgets
        /// they use.
        /// </summary>
        void Start()
        {
            UIEventListener.Get(btnFace).onClick = (go) =>
            {
                showPanel(false);
                PvpFacePanel.instance.showPanel(true);
            };

            UIEventListener.Get(btnAutomatch).onClick = (go) =>
            {
                ConfirmPanel.instance.show("敬请期待！", 1);
            };

            UIEventListener.Get(btnBack).onClick = (go) =>
            {
                showPanel(false);
                MainPanel.instance.showPanel(true);
            };
            
            UIEventListener.Get(btnCancelAutomatch).onClick = (go) =>
            {
                reqCancelAutomatch();
            };

            UIEventListener.Get(playerBtn).onClick = (go) =>
            {
                windowPlayerInfo.SetActive(false);
            };

            // Each id routes one reply type to its rec handler, so 11001 is parsed by recEnterHall
            // and 11002 by recPvpRank.
            MessageManager.register(11001, recEnterHall);
            MessageManager.register(11002, recPvpRank);
            MessageManager.register(11010, recAutomatch);
            MessageManager.register(11011, recCancelAutomatch);
            MessageManager.register(11006, recPvpInfo);
            MessageManager.register(11012, recPvpBooks);
        }

        /// <summary>
        /// Showing sets the ranking toggle's caption, makes this Global.curPanel, switches the
        /// background, returns to the main sub-window with the wait window closed, and redraws the
        /// top bar; hiding also stops every coroutine on this panel, which ends both timers.
        /// </summary>
        public void showPanel(bool bShow)
        {
            window.SetActive(bShow);
            if (bShow)
			{
				// Schools listed in Global.chgPanelSchList, or with schoolType 1, get the plain
				// weekly-score caption and all others get the class caption; both the Foreground
				// and Background labels are set so the toggle reads the same in either state.
				if (Global.chgPanelSchList.Contains (Global.userData.schoolID) || Global.userData.schoolType == 1) {
					toggleRankClass.transform.Find ("Foreground/GameObject").GetComponent<UILabel> ().text = "积分周榜";
					toggleRankClass.transform.Find ("Background/GameObject").GetComponent<UILabel> ().text = "积分周榜";
				} else {
					toggleRankClass.transform.Find ("Foreground/GameObject").GetComponent<UILabel> ().text = "班级积分周榜";
					toggleRankClass.transform.Find ("Background/GameObject").GetComponent<UILabel> ().text = "班级积分周榜";
				}
				
                Global.curPanel = this.gameObject;
                BgManager.instance.show(BgManager.BgTex.Pvp);

                windowMain.SetActive(true);
                windowWaitMatch.SetActive(false);

                ChildMgr.instance.show(this.name);

                refreshTop();
            }
            else
            {
                ChildMgr.instance.hide();
                StopAllCoroutines();
            }
        }

        public void reqEnterHall()
        {
            ReqEnterHall msg = new ReqEnterHall();
            msg.userID = (uint)Global.userData.userID;
            NetManager.instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
        }

        /// <summary>
        /// A result of -1 shows a notice and leaves the panel hidden; otherwise the reply replaces
        /// the cached score, brain points and book list before the panel is shown, so refreshTop
        /// draws the new score.
        /// </summary>
        void recEnterHall(int id, byte[] data)
        {
            RecEnterHall msg = new RecEnterHall(data);

            if (msg.result == -1)
            {
                ConfirmPanel.instance.show("没有通关的书，无法进入竞技场！", 1);
                return;
            }

            Global.userData.pvpScore = (int)msg.pvpScore;
            Global.userData.brainPoint = (int)msg.brainPoint;
            // Built as a new list from the reply's ids, so Global.userData does not share the
            // message's own collection.
            Global.userData.passBooks = new List<uint>(msg.listBooks);
            refreshTop();

            MainPanel.instance.showPanel(false);
            showPanel(true);

            // The ranking is drawn only when its reply reaches recPvpRank.
            reqPvpRank();

            List<int> plist = new List<int>();

            // Collects passed book ids that DataManager has no data for; with passed books 3, 7
            // and 9 and only 7 loaded, plist becomes 3 and 9.
            foreach (uint b in Global.userData.passBooks)
            {
                if (DataManager.instance.getBookData((int)b) == null)
                {
                    plist.Add((int)b);
                }
            }

            if (plist.Count > 0)
            {
				// The download's completion callback hides this notice again.
				ConfirmPanel.instance.show("正在下载书目。。。",0,8f);
                BookManager.instance.downloadBooks(plist, ()=>{
                    ConfirmPanel.instance.hide();
                });
            }
        }

        void refreshTop()
        {
            Global.setHead(spriteHead);
            Global.setClass(labelClass);
            labelName.text = Global.userData.name;

            labelPvpScore.text = Global.userData.pvpScore.ToString();
        }

        void reqPvpRank()
        {
            ReqPvpRank msg = new ReqPvpRank();
            msg.userID = (uint)Global.userData.userID;
            msg.schoolID = (uint)Global.userData.schoolID;
            msg.gradeID = (uint)Global.userData.gradeID;
            NetManager.instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
        }

        /// <summary>
        /// The whole reply is kept so refreshRank can rebuild both lists from it.
        /// </summary>
        void recPvpRank(int id, byte[] data)
        {
            rankInfo = new RecPvpRank(data);

            refreshRank();
        }

        /// <summary>
        /// Rebuilds from scratch by destroying the old grid cells and the old own-rank cell. It
        /// then adds one cell per list entry with rank i + 1, so the first entry is rank 1, and
        /// adds the own entry with the default rank 0.
        /// </summary>
        void refreshRank()
        {
            if (rankInfo == null)
                return;

            List<Transform> tList = gridRank.GetChildList();
            foreach (Transform t in tList)
            {
                Destroy(t.gameObject);
            }

            if (nodeMyRank.transform.childCount > 0)
            {
                Destroy(nodeMyRank.transform.GetChild(0).gameObject);
            }

            GameObject cell = null;
            PvpRankCell pvpCell = null;

            for (int i = 0; i < rankInfo.listPvpRank.Count; i++)
            {
                cell = NGUITools.AddChild(gridRank.gameObject, prefabRank);
                pvpCell = cell.GetComponent<PvpRankCell>();
                pvpCell.setPvpData(rankInfo.listPvpRank[i], i + 1);
            }

            // A selfRank userID of 0 counts as having no own entry, so the MyRank node is left
            // empty.
            if (rankInfo.selfRank.userID != 0)
            {
                cell = NGUITools.AddChild(nodeMyRank.gameObject, prefabRank);
                pvpCell = cell.GetComponent<PvpRankCell>();
                pvpCell.setPvpData(rankInfo.selfRank);
            }
            // Asks the grid to lay out the new cells and scrolls the view back to its start.
            gridRank.repositionNow = true;
            scrollview.ResetPosition ();
        }

        void reqBrainPoint()
        {
            ReqBrainPoint msg = new ReqBrainPoint();
            msg.userID = (uint)Global.userData.userID;
            NetManager.instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
        }

        void recBrainPoint(int id, byte[] data)
        {
            RecBrainPoint msg = new RecBrainPoint(data);

            spriteBrainPoint[0].spriteName = msg.brainPoint > 0 ? "脑力图标" : "脑力图标";
            spriteBrainPoint[1].spriteName = msg.brainPoint > 1 ? "脑力图标" : "脑力图标";
            spriteBrainPoint[2].spriteName = msg.brainPoint > 2 ? "脑力图标" : "脑力图标";
            spriteBrainPoint[3].spriteName = msg.brainPoint > 3 ? "脑力图标" : "脑力图标";
            spriteBrainPoint[4].spriteName = msg.brainPoint > 4 ? "脑力图标" : "脑力图标";

            // A recoverTime of 0 shows MAX. Any other value shows the remaining time and restarts
            // the countdown from that value.
            if (msg.recoverTime == 0)
            {
                labelBrainPoint.text = "MAX";
            }
            else
            {
                labelBrainPoint.text = Global.formatTime((int)msg.recoverTime);
                StopCoroutine("brainPointTimer");
                StartCoroutine(brainPointTimer((int)msg.recoverTime));
            }
        }

        /// <summary>
        /// Counts down once a second, so a start of 3 shows 2, 1 and then 0 over three seconds, and
        /// then calls reqBrainPoint.
        /// </summary>
        IEnumerator brainPointTimer(int time)
        {
            while (time > 0)
            {
                yield return new WaitForSeconds(1);
                time--;
                labelBrainPoint.text = Global.formatTime(time);
            }
            reqBrainPoint();
        }

        /// <summary>
        /// Sends the match request, then opens the wait window at 0 seconds and starts the counter
        /// by name, so the reply handlers can stop it by that same name.
        /// </summary>
        void reqAutomatch()
        {
            ReqAutoMatch msg = new ReqAutoMatch();
            msg.userID = (uint)Global.userData.userID;
            NetManager.instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);

            windowWaitMatch.SetActive(true);
            waitSeconds = 0;
            labelWaitSeconds.text = Global.formatTime(waitSeconds);
            StartCoroutine("waitMatchTimer");
        }

        /// <summary>
        /// A result of -1 shows a not-enough-brain-points notice; otherwise the room id goes to
        /// Pvp11Panel to start a PVP game. In both cases the wait window closes and its counter
        /// stops.
        /// </summary>
        void recAutomatch(int id, byte[] data)
        {
            RecAutoMatch msg = new RecAutoMatch(data);
            if (msg.result == -1)
            {
                ConfirmPanel.instance.show("脑力值不足，请稍后再来！", 1);
            }
            else
            {
                Pvp11Panel.instance.begin(msg.roomID, RoomData.GameType.PVP);
            }
            windowWaitMatch.SetActive(false);
            StopCoroutine("waitMatchTimer");
        }

        /// <summary>
        /// Never ends on its own; it runs until StopCoroutine("waitMatchTimer") or
        /// StopAllCoroutines stops it.
        /// </summary>
        IEnumerator waitMatchTimer()
        {
            while (true)
            {
                yield return new WaitForSeconds(1);
                waitSeconds++;
                labelWaitSeconds.text = Global.formatTime(waitSeconds);
            }
        }

        void reqCancelAutomatch(bool noscore = false)
        {
            ReqCancelAutoMatch msg = new ReqCancelAutoMatch();
            msg.userID = (uint)Global.userData.userID;
            NetManager.instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
        }

        /// <summary>
        /// The reply's content isn't read, so any cancel reply closes the wait window and stops the
        /// counter.
        /// </summary>
        void recCancelAutomatch(int id, byte[] data)
        {
            RecCancelAutoMatch msg = new RecCancelAutoMatch(data);
            windowWaitMatch.SetActive(false);
            StopCoroutine("waitMatchTimer");
        }

        /// <summary>
        /// Asks for any player's details by id; PvpRankCell calls this on click, and recPvpInfo
        /// shows the answer.
        /// </summary>
        public void reqPvpInfo(uint playerID)
        {
            ReqPvpInfo msg = new ReqPvpInfo();
            msg.userID = playerID;
            NetManager.instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
        }

        /// <summary>
        /// Fills and opens the player-info window; its confirm button closes it again.
        /// </summary>
        void recPvpInfo(int id, byte[] data)
        {
            RecPvpInfo msg = new RecPvpInfo(data);
            windowPlayerInfo.SetActive(true);
            Global.setHead(playerHead, msg.clothID, msg.sex);
            playerName.text = msg.name;
            Global.setClass(playerClass, (int)msg.gradeNo, (int)msg.classNo);
            playerPvpScore.text = msg.pvpScore.ToString();
            playerRank.text = msg.pvpRank.ToString();
        }

        public void reqPvpBooks()
        {
            ReqPvpBooks msg = new ReqPvpBooks();
            msg.userID = (uint)Global.userData.userID;
            NetManager.instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
        }

        void recPvpBooks(int id, byte[] data)
        {
            RecPvpBooks msg = new RecPvpBooks(data);
        }
    }
}
