/*
 * Runs the live screen for an inter-school quiz match between two schools of five players each.
 * Server messages registered in Start drive the flow. Room info fills the player slots and starts
 * either a countdown for a fresh match or a loading screen for one already under way. Each answer
 * result updates scores and child animations, then shows the next question after a delay. The
 * shared state is roomInfo, answerInfo and dicPlayer, keyed by user id. showPanel(false) clears
 * that state and cancels every pending Invoke and coroutine, so nothing from a finished match
 * carries over.
 */
using BookMsg;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BookGame
{
    public class InterscholasticRoomPanel : MonoBehaviour
    {
        /// <summary>
        /// Widgets for one school's side of the screen; index 0 of schoolUI is the left side and
        /// index 1 is the right.
        /// </summary>
        class SchoolUI
        {
            public UILabel labelName;
            public UILabel labelScore;
            public Transform nodeChild;
            /// <summary>
            /// Five slots, matching the P1..P5 children built in Awake; room info fills them by
            /// position from the server's player list.
            /// </summary>
            public PlayerUI[] uiPlayer=new PlayerUI[5];
        }
        class PlayerUI
        {
            public UISprite spriteHead;
            public UILabel labelName;
            public UISprite spriteHp1;
            public UISprite spriteHp2;
            public UISprite spriteHp3;
            public Transform nodeEffect;

            public GameObject effectAnswerer;//正在答题
            public GameObject effectPrepare;//准备好了
            public GameObject effectOffline;//离线（掉线）
            public GameObject effectFail;//wrong!

            /// <summary>
            /// Must run after nodeEffect is assigned; it expects the four named children to exist
            /// under that node.
            /// </summary>
            public void initEffect()
            {
                effectAnswerer = nodeEffect.Find("Answerer").gameObject;
                effectPrepare = nodeEffect.Find("Prepare").gameObject;
                effectOffline = nodeEffect.Find("Offline").gameObject;
                effectFail = nodeEffect.Find("Fail").gameObject;
            }
        }
        /// <summary>
        /// Matched against the signed byte state sent by the server; Normal has no effect object,
        /// so a Normal player shows none of the four effects.
        /// </summary>
        enum PlayerState
        {
            Offline = -1,
            Fail,
            Normal,
            Answering,
            Prepare
        }

        /// <summary>
        /// Set in Awake, so other panels can reach the last instance created.
        /// </summary>
        public static InterscholasticRoomPanel instance;

        GameObject window;
        public UIAtlas atlasGray;
        GameObject btnBack;

        Crossword crossword;
        Choice choice;
        LineMatch linematch;
        UILabel labelQuestion;
        TypewriterEffect typewriter;
        GameObject mask;

        GameObject goLoading;
        UISlider sliderLoading;
        UILabel labelCountdown;

        UILabel labelRound;
        UILabel labelTime;
        UISlider sliderTime;
        UISprite spriteTime;

        SchoolUI[] schoolUI = new SchoolUI[2];

        OnInterscholasticRoomInfo roomInfo;
        OnInterscholasticAnswer answerInfo;
        /// <summary>
        /// Links each user id to its server record and the UI slot it is drawn in; refreshPlayerUI
        /// and refreshChild read both halves.
        /// </summary>
        Dictionary<uint, KeyValuePair<InterscholasticRoomPlayerInfo, PlayerUI>> dicPlayer = new Dictionary<uint, KeyValuePair<InterscholasticRoomPlayerInfo, PlayerUI>>();
        /// <summary>
        /// Starts true and is cleared only when the local user's id appears in either school's
        /// player list; watchers keep the input mask on.
        /// </summary>
        bool isWatcher = true;

        /// <summary>
        /// One-shot action run after the loading bar finishes; begin sets it to send the ready
        /// request.
        /// </summary>
        Action onLoadingEnd;
        Action onMatchEnd;

        /// <summary>
        /// User ids of the player currently answering for the left and right school; both are
        /// needed before refreshChild can draw the two child models.
        /// </summary>
        uint playerLeft;
        uint playerRight;
        void Awake()
        {
            instance = this;

            window = transform.Find("Window").gameObject;
            btnBack = window.transform.Find("BackButton").gameObject;
            mask = window.transform.Find("Mask").gameObject;

            crossword = window.transform.Find("Question/Crossword").GetComponent<Crossword>();
            choice = window.transform.Find("Question/Choice").GetComponent<Choice>();
            linematch = window.transform.Find("Question/LineMatch").GetComponent<LineMatch>();
            labelQuestion = window.transform.Find("Question/Question").GetComponent<UILabel>();
            typewriter = labelQuestion.gameObject.GetComponent<TypewriterEffect>();

            labelCountdown = window.transform.Find("Countdown").GetComponent<UILabel>();

            labelTime = window.transform.Find("Time/Label").GetComponent<UILabel>();
            sliderTime = window.transform.Find("Time/Slider").GetComponent<UISlider>();
            spriteTime = window.transform.Find("Time/Slider/Foreground").GetComponent<UISprite>();

            labelRound = window.transform.Find("Round").GetComponent<UILabel>();

            goLoading= transform.Find("Loading").gameObject;
            sliderLoading = goLoading.transform.Find("Slider").GetComponent<UISlider>();

            string path = string.Empty;

            // Both sides are built the same way, and only the root path differs; Find returns null
            // for a missing child, so a renamed node fails here.
            schoolUI[0] = new SchoolUI();
            SchoolUI ui = schoolUI[0];
            ui.labelName = window.transform.Find("SchoolLeft/Name").GetComponent<UILabel>();
            ui.labelScore = window.transform.Find("SchoolLeft/Score").GetComponent<UILabel>();
            ui.nodeChild = window.transform.Find("SchoolLeft/Child");
            for (int i=0;i<5;i++)
            {
                ui.uiPlayer[i] = new PlayerUI();
                PlayerUI playerUI = ui.uiPlayer[i];
                path = "SchoolLeft/Player/P" + (i + 1);
                playerUI.spriteHead = window.transform.Find(path + "/Head").GetComponent<UISprite>();
                playerUI.labelName= window.transform.Find(path + "/Name").GetComponent<UILabel>();
                playerUI.spriteHp1= window.transform.Find(path + "/Hp/Hp1").GetComponent<UISprite>();
                playerUI.spriteHp2 = window.transform.Find(path + "/Hp/Hp2").GetComponent<UISprite>();
                playerUI.spriteHp3 = window.transform.Find(path + "/Hp/Hp3").GetComponent<UISprite>();
                playerUI.nodeEffect= window.transform.Find(path + "/NodeEffect");
                playerUI.initEffect();
            }
            schoolUI[1] = new SchoolUI();
            ui = schoolUI[1];
            ui.labelName = window.transform.Find("SchoolRight/Name").GetComponent<UILabel>();
            ui.labelScore = window.transform.Find("SchoolRight/Score").GetComponent<UILabel>();
            ui.nodeChild = window.transform.Find("SchoolRight/Child");
            for (int i=0;i<5;i++)
            {
                ui.uiPlayer[i] = new PlayerUI();
                PlayerUI playerUI = ui.uiPlayer[i];
                path = "SchoolRight/Player/P" + (i + 1);
                playerUI.spriteHead = window.transform.Find(path + "/Head").GetComponent<UISprite>();
                playerUI.labelName = window.transform.Find(path + "/Name").GetComponent<UILabel>();
                playerUI.spriteHp1 = window.transform.Find(path + "/Hp/Hp1").GetComponent<UISprite>();
                playerUI.spriteHp2 = window.transform.Find(path + "/Hp/Hp2").GetComponent<UISprite>();
                playerUI.spriteHp3 = window.transform.Find(path + "/Hp/Hp3").GetComponent<UISprite>();
                playerUI.nodeEffect = window.transform.Find(path + "/NodeEffect");
                playerUI.initEffect();
            }
        }
        // Use this for initialization
        void Start()
        {       
            // These handlers stay registered for the panel's lifetime; they run even while the
            // window is hidden.
            MessageManager.register(MessageID.ON_INTERSCHOLASTIC_ROOM_INFO, onInterscholasticRoomInfo);
            MessageManager.register(MessageID.ON_INTERSCHOLASTIC_ANSWER, onInterscholasticAnswer);
            MessageManager.register(MessageID.ON_INTERSCHOLASTIC_PLAYER_INFO, onInterscholasticPlayerInfo);
            MessageManager.register(MessageID.ON_INTERSCHOLASTIC_WATCHER_JOIN, onInterscholasticWatcherJoin);
            MessageManager.register(MessageID.ON_INTERSCHOLASTIC_WATCHER_LEAVE, onInterscholasticWatcherLeave);

            // All three question widgets report through onAnswer, so every question type follows
            // the same send path.
            crossword.init(gameObject, onAnswer);
            choice.init(onAnswer);
            linematch.init(onAnswer);

            // Leaving the room hides this panel, which also clears the match state, and returns to
            // the main panel.
            UIEventListener.Get(btnBack).onClick = (GameObject go) =>
            {
                showPanel(false);
                MainPanel.instance.showPanel(true);
            };
        }
        void showMask(bool bShow)
        {
            mask.SetActive(bShow);
        }
        //---------------------------------------
        // UI
        //---------------------------------------
        /// <summary>
        /// 显示面板
        /// </summary>
        public void showPanel(bool bShow)
        {
            // The loading screen is always hidden here; beginLoading turns it back on when it is
            // needed.
            window.SetActive(bShow);
            goLoading.SetActive(false);
            if (bShow)
            {
                Global.curPanel = gameObject;
                BgManager.instance.show(BgManager.BgTex.Pvp);
                SoundManager.instance.playBgm(name);
                Global.gameState = GameState.Interscholastic;
            }
            else
            {
                ChildMgr.instance.hide();
                Global.gameState = GameState.Normal;
                roomInfo = null;
                answerInfo = null;
                dicPlayer.Clear();
                onLoadingEnd = null;
                onMatchEnd = null;
            }
            // Hiding or showing both stop the delayed nextQuestion and all timers, countdowns and
            // loading coroutines still running on this panel.
            CancelInvoke();
            StopAllCoroutines();
        }
        /// <summary>
        /// PVP比赛
        /// </summary>
        public void begin(uint roomId,List<uint> listBooks, Action onEnd = null)
        {          
            // Stored only; no shown code invokes it.
            onMatchEnd = onEnd;

            onLoadingEnd = () =>
            {
                ReqInterscholasticReady msg = new ReqInterscholasticReady();
                msg.roomId = roomId;
                NetManager.instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
            };

            // The current panel is hidden before this one is shown, because showPanel(true) makes
            // this panel Global.curPanel.
            Global.curPanel.SendMessage("showPanel", false);
            showPanel(true);

            // Started after showPanel(true), because showPanel stops all coroutines and would
            // cancel it if the order were reversed.
            StartCoroutine(beginLoading());
        }
        /// <summary>
        /// Shows a fake two-second progress bar; for example, 1.5 s after start the slider reads
        /// 0.75.
        /// </summary>
        IEnumerator beginLoading()
        {
            goLoading.SetActive(true);
            window.SetActive(false);
            sliderLoading.value = 0;
            float time = Time.time;
            while (Time.time-time<2)
            {
                sliderLoading.value = (Time.time - time) / 2;
                yield return null;
            }
            // When begin started the load, it only sends the ready request and leaves the loading
            // screen up until room info arrives. Otherwise, if an answer result is already known,
            // it resumes a match in progress at its current question.
            if (onLoadingEnd != null)
            {
                onLoadingEnd();
                onLoadingEnd = null;
            }
            else if (answerInfo!=null)
            {
                goLoading.SetActive(false);
                window.SetActive(true);
                nextQuestion();
                StartCoroutine(startTimer());
            }
        }
        void onInterscholasticRoomInfo(int id, byte[] data)
        {
            OnInterscholasticRoomInfo msg = new OnInterscholasticRoomInfo(data);
            // If any of the room's books is missing locally, the books are downloaded and this
            // handler runs again with the same bytes; this pass stops here.
            if (checkBooks(msg.listBooks, () => { onInterscholasticRoomInfo(id, data); }))
            {
                return;
            }
            roomInfo = msg;
            Global.roomData.books = msg.listBooks;
            // Reset for every room info message, then cleared below if the local user is one of
            // the listed players.
            isWatcher = true;

            schoolUI[0].labelName.text = roomInfo.school1.name;
            schoolUI[0].labelScore.text = roomInfo.school1.score.ToString();
            // Reads listPlayer by index up to the slot count, so each school's list must hold at
            // least five players.
            for (int i=0;i< schoolUI[0].uiPlayer.Length;i++)
            {
                InterscholasticRoomPlayerInfo info = roomInfo.school1.listPlayer[i];
                dicPlayer[info.userId] = new KeyValuePair<InterscholasticRoomPlayerInfo, PlayerUI>(info, schoolUI[0].uiPlayer[i]);
                refreshPlayerUI(info.userId);
                if (info.userId == Global.userData.userID)
                {
                    isWatcher = false;
                }
                // The player whose state is Answering becomes that side's current answerer, and
                // refreshChild draws that player's model.
                if (info.state == (sbyte)PlayerState.Answering)
                {
                    playerLeft = info.userId;
                }
            }
            schoolUI[1].labelName.text = roomInfo.school2.name;
            schoolUI[1].labelScore.text = roomInfo.school2.score.ToString();
            for (int i = 0; i < schoolUI[1].uiPlayer.Length; i++)
            {
                InterscholasticRoomPlayerInfo info = roomInfo.school2.listPlayer[i];
                dicPlayer[info.userId] = new KeyValuePair<InterscholasticRoomPlayerInfo, PlayerUI>(info, schoolUI[1].uiPlayer[i]);
                refreshPlayerUI(info.userId);
                if (info.userId == Global.userData.userID)
                {
                    isWatcher = false;
                }
                if (info.state == (sbyte)PlayerState.Answering)
                {
                    playerRight = info.userId;
                }
            }
            refreshChild();

            // The round counter starts at zero; nextQuestion replaces it with the question index
            // from each answer message.
            labelRound.text = $"0/{roomInfo.totalQuestion}题";
            labelQuestion.text = string.Empty;

            sliderTime.value = 1;
            labelTime.text = Global.formatTime(roomInfo.totalTime);
            labelTime.color = Color.white;
            spriteTime.color = Color.white;
            spriteTime.gameObject.SetActive(true);

            crossword.gameObject.SetActive(false);
            choice.gameObject.SetActive(false);
            linematch.gameObject.SetActive(false);

            // Watchers can only look; the mask covers the answer widgets for them.
            mask.SetActive(isWatcher);//观看者打开遮罩
            if (!window.activeInHierarchy)
            {
                Global.curPanel.SendMessage("showPanel", false);
                showPanel(true);
            }
            // A full clock means the match has not begun, so a countdown runs. Any other value
            // means joining late, so the loading path resumes from the stored answer info.
            if (roomInfo.leftTime == roomInfo.totalTime)
            {
                StartCoroutine(beginCountdown());
            }
            else
            {
                StartCoroutine(beginLoading());
            }
        }
        /// <summary>
        /// Returns true when a download was started, and the caller must then wait for onFinish. It
        /// returns false when every book's data is already loaded. A download calls onFinish when
        /// done, so a caller that can trigger one must pass a non-null action.
        /// </summary>
        bool checkBooks(List<uint> listBooks, Action onFinish = null)
        {
            List<int> list = new List<int>();
            foreach (int bookId in listBooks)
            {
                if (DataManager.instance.getBookData(bookId) == null)
                {
                    list.Add(bookId);
                }
            }
            if (list.Count > 0)
            {
                // Shows a progress dialog while the download runs; the completion callback hides
                // it.
                ConfirmPanel.instance.show("正在下载书目。。。", 0, 8);
                BookManager.instance.downloadBooks(list, () =>
                {
                    ConfirmPanel.instance.hide(false);
                    onFinish();
                });
                return true;
            }
            return false;
        }
        /// <summary>
        /// Hides the question area during a three-two-one-GO count lasting four seconds in all,
        /// then shows the first question and starts the match clock.
        /// </summary>
        IEnumerator beginCountdown()
        {
            labelQuestion.transform.parent.gameObject.SetActive(false);
            labelCountdown.gameObject.SetActive(true);
            labelCountdown.text = "3";
            yield return new WaitForSeconds(1);
            labelCountdown.text = "2";
            yield return new WaitForSeconds(1);
            labelCountdown.text = "1";
            yield return new WaitForSeconds(1);
            labelCountdown.text = "GO";
            yield return new WaitForSeconds(1);
            labelCountdown.gameObject.SetActive(false);
            labelQuestion.transform.parent.gameObject.SetActive(true);     

            nextQuestion();
            StartCoroutine(startTimer());
        }
        /// <summary>
        /// Looks up the question id held in answerInfo in each of the room's books in list order;
        /// the first book that has it wins, and null means none do.
        /// </summary>
        QuestionData getQuestion(uint questionID)
        {
            QuestionData question = null;
            foreach (uint bookId in Global.roomData.books)
            {
                question = DataManager.instance.getQuestionData((int)bookId, (int)answerInfo.nextQuestoinID);
                if (question != null)
                {
                    break;
                }
            }
            return question;
        }
        /// <summary>
        /// The mask goes up at once so the player cannot answer twice before the result arrives.
        /// Only correctness is sent, as 1 or -1; the answer text is not transmitted.
        /// </summary>
        void onAnswer(bool right, string answer)
        {
            mask.SetActive(true);
            ReqInterscholasticAnswer msg = new ReqInterscholasticAnswer();
            msg.roomId = roomInfo.roomId;
            msg.questionIndex = answerInfo.questionIndex;
            msg.right = right ? (sbyte)1 : (sbyte)-1;
            NetManager.instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);

        }
        void onInterscholasticAnswer(int id, byte[] data)
        {
            // Kept even when no room info exists yet, so beginLoading can resume at this question
            // once the room info comes.
            answerInfo = new OnInterscholasticAnswer(data);
            if (roomInfo == null)
            {
                return;
            }
            // An answer id of zero marks a timed-out question, and both children play the Angry
            // animation.
            if (answerInfo.answerId == 0)//题目超时
            {
                showAnswerEffect(true, false);
                showAnswerEffect(false, false);
            }
            else
            {
                bool right = answerInfo.right != 0;

                // The answering side's child shows Happy when right and Angry when wrong, and the
                // other side shows the opposite. For example, a wrong answer from a school2 player
                // plays Happy on the left and Angry on the right.
                if (isLeft(answerInfo.answerId))
                {
                    showAnswerEffect(true, right);
                    showAnswerEffect(false, !right);
                }
                else
                {
                    showAnswerEffect(true, !right);
                    showAnswerEffect(false, right);
                }
            }
            roomInfo.school1.score = answerInfo.schoolScore1;
            roomInfo.school2.score = answerInfo.schoolScore2;
            schoolUI[0].labelScore.text = roomInfo.school1.score.ToString();
            schoolUI[1].labelScore.text = roomInfo.school2.score.ToString();

            mask.SetActive(true);
            // Two seconds leave time for the result animations; showPanel's CancelInvoke drops
            // this call if the panel closes first.
            Invoke("nextQuestion", 2);
        }
        void nextQuestion()
        {
            if (answerInfo==null)
            {
                return;
            }
            // Only a positive next question id shows a question; otherwise the screen stays as it
            // is, still masked.
            if (answerInfo.nextQuestoinID > 0)//下一题开始
            {
                if (!isWatcher)
                {
                    mask.SetActive(false);
                }
                labelRound.text = $"{answerInfo.questionIndex}/{roomInfo.totalQuestion}题";
                QuestionData question = getQuestion(answerInfo.nextQuestoinID);
                // When no book holds the question, the error is logged with the room's book ids,
                // and the widgets keep showing the previous question.
                if (question == null)
                {
                    string bookIds = string.Empty;
                    foreach (uint bookId in Global.roomData.books)
                    {
                        bookIds += bookId.ToString() + ",";
                    }
                    DebugManager.instance.addError($"nextQuestion error: books:{bookIds} nextQuestoinID:{answerInfo.nextQuestoinID}", true);
                    return;
                }              
                labelQuestion.text = question.question;

                // Short questions type more slowly, so a 12-character question takes about 3 s and
                // a 40-character one about 5 s.
                typewriter.charsPerSecond = question.question.Length < 20 ? 4 : 8;
                typewriter.ResetToBeginning(question.question);

                // All three widgets are hidden first so only the one for this question's type is
                // visible.
                crossword.gameObject.SetActive(false);
                choice.gameObject.SetActive(false);
                linematch.gameObject.SetActive(false);

                if (question.type == ExerciseType.crossword)
                {
                    crossword.setQuestion(question);
                    crossword.gameObject.SetActive(true);
                }
                else if (question.type == ExerciseType.linematch)
                {
                    linematch.setQuestion(question);
                    linematch.gameObject.SetActive(true);
                }
                else if (question.type == ExerciseType.choice)
                {
                    choice.setQuestion(question);
                    choice.gameObject.SetActive(true);
                }
                else
                {
                    choice.setQuestion(question);
                    choice.gameObject.SetActive(true);
                }
            }
        }
        void onInterscholasticPlayerInfo(int id, byte[] data)
        {
            OnInterscholasticPlayerInfo msg = new OnInterscholasticPlayerInfo(data);
            // Updates for users not seated in the current room are logged and dropped.
            if (!dicPlayer.ContainsKey(msg.userId))
            {
                DebugManager.instance.addError("InterscholasticRoomPanel.onInterscholasticPlayerInfo error " + msg.userId, true);
                return;
            }
            KeyValuePair<InterscholasticRoomPlayerInfo, PlayerUI> pair = dicPlayer[msg.userId];
            InterscholasticRoomPlayerInfo info = pair.Key;
            // A player moving to Answering becomes their side's current answerer; isLeft decides
            // the side, and ids not in school1 count as the right side.
            if (msg.state == (sbyte)PlayerState.Answering)
            {
                if (isLeft(msg.userId))
                {
                    playerLeft = msg.userId;
                }
                else
                {
                    playerRight = msg.userId;
                }
                refreshChild();
            }
            // State, hp and score are written to the stored record, and refreshPlayerUI then
            // redraws the slot from it.
            info.state = msg.state;
            info.hp = msg.hp;
            info.score = msg.score;
            refreshPlayerUI(msg.userId);
        }
        void refreshPlayerUI(uint userId)
        {
            if (!dicPlayer.ContainsKey(userId))
            {
                DebugManager.instance.addError("InterscholasticRoomPanel.refreshPlayerUI error " + userId, true);
                return;
            }
            KeyValuePair<InterscholasticRoomPlayerInfo, PlayerUI> pair = dicPlayer[userId];
            InterscholasticRoomPlayerInfo info = pair.Key;
            PlayerUI playerUI = pair.Value;
            // Rebuilds the whole slot from the record: head, name, health pips and state effect.
            Global.setHead(playerUI.spriteHead, info.clothId, info.sex);
            playerUI.labelName.text = info.name;
            // Hp is shown as up to three pips, so hp 2 lights Hp1 and Hp2, and hp 0 or less lights
            // none.
            playerUI.spriteHp1.gameObject.SetActive(info.hp > 0);
            playerUI.spriteHp2.gameObject.SetActive(info.hp > 1);
            playerUI.spriteHp3.gameObject.SetActive(info.hp > 2);
            playerUI.effectAnswerer.SetActive(info.state == (sbyte)PlayerState.Answering);
            playerUI.effectPrepare.SetActive(info.state == (sbyte)PlayerState.Prepare);
            playerUI.effectFail.SetActive(info.state == (sbyte)PlayerState.Fail);
            playerUI.effectOffline.SetActive(info.state == (sbyte)PlayerState.Offline);
        }
        /// <summary>
        /// Returns true only for members of school1's list; any other id, including unknown ones,
        /// returns false.
        /// </summary>
        bool isLeft(uint uid)
        {
            List<InterscholasticRoomPlayerInfo> list = roomInfo.school1.listPlayer;
            foreach (InterscholasticRoomPlayerInfo info in list)
            {
                if (info.userId == uid)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Chooses the local user's school list by school id, and falls back to school2's list when
        /// school1 does not match.
        /// </summary>
        bool isSchoolmate(uint uid)
        {
            List<InterscholasticRoomPlayerInfo> list = roomInfo.school1.schoolId == Global.userData.schoolID ? roomInfo.school1.listPlayer : roomInfo.school2.listPlayer;
            foreach (InterscholasticRoomPlayerInfo info in list)
            {
                if (info.userId == uid)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Both current answerers must be in dicPlayer. Before either has been set, the ids hold
        /// their default zero, so the error is logged unless a player with id zero is seated.
        /// </summary>
        void refreshChild()
        {
            if (!dicPlayer.ContainsKey(playerLeft) || !dicPlayer.ContainsKey(playerRight))
            {
                DebugManager.instance.addError("InterscholasticRoomPanel.refreshChild error " + playerLeft + " " + playerRight, true);
                return;
            }
            KeyValuePair<InterscholasticRoomPlayerInfo, PlayerUI> pair = dicPlayer[playerLeft];
            InterscholasticRoomPlayerInfo info = pair.Key;
            // Child model slot 0 is the left school and slot 1 the right; showAnswerEffect plays
            // animations on the same indexes.
            ChildMgr.instance.showChild(schoolUI[0].nodeChild.localPosition, (int)info.clothId, info.sex, (int)info.petId, 0);

            pair = dicPlayer[playerRight];
            info = pair.Key;
            ChildMgr.instance.showChild(schoolUI[1].nodeChild.localPosition, (int)info.clothId, info.sex, (int)info.petId, 1);
        }
        /// <summary>
        /// 结果动画
        /// </summary>
        void showAnswerEffect(bool left,bool success)
        {
            SchoolUI ui = left ? schoolUI[0] : schoolUI[1];
            int index = left ? 0 : 1;
            // Success plays Happy and failure plays Angry on the child for that side.
            ChildMgr.AnimationType type = success ? ChildMgr.AnimationType.Happy: ChildMgr.AnimationType.Angry;
            ChildMgr.instance.play(index,type);
        }
        /// <summary>
        /// Counts the shared roomInfo.leftTime down by frame time. With totalTime 300 and leftTime
        /// 150, the slider reads 0.5.
        /// </summary>
        IEnumerator startTimer()
        {
            while (roomInfo.leftTime>0)
            {
                roomInfo.leftTime -= Time.deltaTime;
                labelTime.text = Global.formatTime((int)roomInfo.leftTime);
                sliderTime.value = roomInfo.leftTime / roomInfo.totalTime;
                // The colour check makes the switch to red, and the start of flashTimer, happen
                // once per timer run; room info resets the colour to white.
                if (roomInfo.leftTime<20 && labelTime.color!=Color.red)
                {
                    labelTime.color = Color.red;
                    spriteTime.color = Color.red;
                    StartCoroutine(flashTimer());
                }
                yield return null;
            }
        }
        /// <summary>
        /// Toggles the timer bar's visibility every half second for as long as the room state stays
        /// Matching.
        /// </summary>
        IEnumerator flashTimer()
        {
            while (Global.roomData.state == RoomData.RoomState.Matching)
            {
                spriteTime.gameObject.SetActive(!spriteTime.gameObject.activeInHierarchy);
                yield return new WaitForSeconds(0.5f);
            }
        }
        /// <summary>
        /// Lowers the slider linearly by reduce over one second. Starting at 0.8 with reduce 0.6,
        /// it reads 0.5 after half a second and ends at exactly 0.2. Once it drops below 0.3, the
        /// bar turns red and the effect object is shown.
        /// </summary>
        IEnumerator decreaseHp(UISlider slider,float reduce,GameObject effect)
        {
            float value = slider.value;
            float time = Time.time;
            while (Time.time-time<1)
            {
                slider.value = value - reduce * (Time.time - time);
                if (slider.value < 0.3f && slider.foregroundWidget.GetComponent<UISprite>().color != Color.red)
                {
                    slider.foregroundWidget.GetComponent<UISprite>().color = Color.red;
                    effect.SetActive(true);
                }
                yield return null;
            }
            slider.value = value - reduce;
        }
        /// <summary>
        /// The message is parsed but nothing is done with it.
        /// </summary>
        void onInterscholasticWatcherJoin(int id, byte[] data)
        {
            OnInterscholasticWatcherJoin msg = new OnInterscholasticWatcherJoin(data);
        }
        /// <summary>
        /// The message is parsed but nothing is done with it.
        /// </summary>
        void onInterscholasticWatcherLeave(int id, byte[] data)
        {
            OnInterscholasticWatcherLeave msg = new OnInterscholasticWatcherLeave(data);
        }
    }
}
