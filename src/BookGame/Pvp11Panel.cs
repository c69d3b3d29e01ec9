/*
 * Runs the two-player quiz match screen, from the loading wait through countdown, questions,
 * hit-point changes and the final result. begin starts a loading coroutine and sends a ready
 * request; the server's match-info message fills the room data, lays out the two players and
 * starts either the countdown or the running clock. Each answer result from the server updates
 * effects, hints and HP bars, stores the next question ID and schedules nextQuestion. The match
 * ends through the server's match-over message or when the clock runs out, and waitTimeOver then
 * reports the result. Pending Invoke calls and coroutines all die whenever showPanel runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BookGame
{
    public class Pvp11Panel : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so other panels can only use it after this component has awoken.
        /// </summary>
        public static Pvp11Panel instance;
        
        private GameObject window;
        private Crossword crossword;
        private Choice choice;
        private LineMatch linematch;
        private UILabel labelQuestion;
		private TypewriterEffect typewriter;
        private UISprite spriteQuestionType;
        private GameObject mask;
        private GameObject goLoading;
        private UISlider sliderLoading;
        private UILabel labelHint;
		private UILabel labelCountdown;
		private UILabel labelRound;
		private UILabel labelTime;
		private UISlider sliderTime;
		private UISprite spriteTime;
        private UILabel labelRoomNo;
        /// <summary>
        /// Index 0 is always the left side and index 1 the right side. The player IDs are assigned
        /// in recMatchInfo or watch.
        /// </summary>
        private PlayerUI[] playerUI = new PlayerUI[2];
        /// <summary>
        /// The last answer result from the server. nextQuestion and getQuestion read the next
        /// question ID from it, and onAnswer reads the question index from it.
        /// </summary>
        private BookMsg.RecAnswer answerInfo;
        /// <summary>
        /// Stays null until the server sends a match-over message or localBalance builds one.
        /// waitTimeOver and nextQuestion check it for null to decide whether to compute a local
        /// result.
        /// </summary>
        private BookMsg.RecMatchOver matchOver;
        /// <summary>
        /// Seconds left on the match clock, as a float, so refreshTime can subtract Time.deltaTime
        /// each frame.
        /// </summary>
        private float leftTime;
        private int totalTime;
        private int totalQuestion;
        /// <summary>
        /// The left player is the local user whenever the local user is the participant, and the
        /// room owner otherwise, including for watchers.
        /// </summary>
        private uint playerLeft;
        private uint playerRight;
        /// <summary>
        /// Counts consecutive correct answers by the left player. An answer from the right player
        /// or a wrong left answer resets it.
        /// </summary>
        private int combo;
        private Action<BookMsg.RecMatchOver> onPVPEnd;
        /// <summary>
        /// Cleared by reqMatchReady and set by recMatchInfo. It ends the loading wait in
        /// beginLoading, and recAnswer drops every message while it is false.
        /// </summary>
        private bool hasRecMatchInfo = false;
        private Coroutine coFlashTimer;
        public Transform leftPoint;
        public Transform rightPoint;

        /// <summary>
        /// Caches every widget by hierarchy path. Renaming or moving a child under Window or
        /// Loading makes Find return null, and the following GetComponent or gameObject access then
        /// throws.
        /// </summary>
        private void Awake()
        {
            instance = this;

            window = transform.Find("Window").gameObject;
            crossword = window.transform.Find("Question/Crossword").GetComponent<Crossword>();
            choice = window.transform.Find("Question/Choice").GetComponent<Choice>();
            linematch = window.transform.Find("Question/LineMatch").GetComponent<LineMatch>();
            labelQuestion = window.transform.Find("Question/Question").GetComponent<UILabel>();
			typewriter = labelQuestion.gameObject.GetComponent<TypewriterEffect>();
            spriteQuestionType = window.transform.Find("Question/Question/Type").GetComponent<UISprite>();
            mask = window.transform.Find("Mask").gameObject;
			labelCountdown = window.transform.Find("Countdown").GetComponent<UILabel>();
			labelTime = window.transform.Find("Time/Label").GetComponent<UILabel>();
			sliderTime = window.transform.Find("Time/Slider").GetComponent<UISlider>();
			spriteTime = window.transform.Find("Time/Slider/Foreground").GetComponent<UISprite>();
			labelRound = window.transform.Find("Round").GetComponent<UILabel>();
            labelHint = window.transform.Find("Hint").GetComponent<UILabel>();
			labelRoomNo = window.transform.Find("RoomNo").GetComponent<UILabel>();

            goLoading = transform.Find("Loading").gameObject;
            sliderLoading = goLoading.transform.Find("Slider").GetComponent<UISlider>();

            playerUI[0] = new PlayerUI();
            playerUI[0].spriteHead = window.transform.Find("Player/Left/Head").GetComponent<UISprite>();
            playerUI[0].labelName = window.transform.Find("Player/Left/Name").GetComponent<UILabel>();
            playerUI[0].labelTitle = window.transform.Find("Player/Left/Title").GetComponent<UILabel>();
            playerUI[0].sliderHp = window.transform.Find("Player/Left/Hp").GetComponent<UISlider>();
            playerUI[0].spriteHp = window.transform.Find("Player/Left/Hp/Foreground").GetComponent<UISprite>();
            playerUI[0].goHpEffect = window.transform.Find("Player/Left/EffectHp").gameObject;
            playerUI[0].nodeEffect = window.transform.Find("Player/Left/NodeEffect");
            playerUI[0].nodeEffectQiangda = window.transform.Find("Player/Left/NodeEffectQiangda");

            playerUI[1] = new PlayerUI();
            playerUI[1].spriteHead = window.transform.Find("Player/Right/Head").GetComponent<UISprite>();
            playerUI[1].labelName = window.transform.Find("Player/Right/Name").GetComponent<UILabel>();
            playerUI[1].labelTitle = window.transform.Find("Player/Right/Title").GetComponent<UILabel>();
            playerUI[1].sliderHp = window.transform.Find("Player/Right/Hp").GetComponent<UISlider>();
            playerUI[1].spriteHp = window.transform.Find("Player/Right/Hp/Foreground").GetComponent<UISprite>();
            playerUI[1].goHpEffect = window.transform.Find("Player/Right/EffectHp").gameObject;
            playerUI[1].nodeEffect = window.transform.Find("Player/Right/NodeEffect");
            playerUI[1].nodeEffectQiangda = window.transform.Find("Player/Right/NodeEffectQiangda");
        }

        /// <summary>
        /// The question widgets report player answers to onAnswer. The four handlers are registered
        /// here, after Awake, so every cached widget exists before a message can arrive.
        /// </summary>
        private void Start()
        {
            crossword.init(gameObject, onAnswer);
            choice.init(onAnswer);
            linematch.init(onAnswer);

            MessageManager.register(11400, recMatchInfo);
            MessageManager.register(11401, recAnswer);
            MessageManager.register(11402, recMatchOver);
            MessageManager.register(11420, recMatchError);
        }

        /// <summary>
        /// Showing the panel sets the PK game state, background and music. Hiding it resets the
        /// state and drops the stored answer and result. In both cases CancelInvoke removes
        /// scheduled nextQuestion calls, and StopAllCoroutines ends loading, timers, countdowns and
        /// HP animations.
        /// </summary>
        public void showPanel(bool bShow)
        {
            window.SetActive(bShow);

            if (bShow)
            {                
                Global.curPanel = gameObject;

                BgManager.instance.show(BgManager.BgTex.Pvp);
                SoundManager.instance.playBgm(name);
                Global.gameState = GameState.PK;
            }
            else
            {
                ChildMgr.instance.hide();
                Global.gameState = GameState.Normal;

                answerInfo = null;
                matchOver = null;

                goLoading.SetActive(false);
            }

            CancelInvoke();
            StopAllCoroutines();
        }

        /// <summary>
        /// Linear search over the two slots. It returns null when no slot has the given ID, so
        /// callers such as recAnswer must check the result for null.
        /// </summary>
        private PlayerUI getPlayerUI(uint uid)
        {
            foreach (PlayerUI ui in playerUI)
            {
                if (ui.playerID == uid)
                {
                    return ui;
                }
            }

            return null;
        }

        /// <summary>
        /// Hides the current panel through SendMessage before showing this one. The room ID, game
        /// type and error callback are stored before loading starts. Books are taken from the
        /// argument only for SchoolPK; for DoublePK, recMatchInfo fills them from the server.
        /// </summary>
        public void begin(uint rid, RoomData.GameType type, List<uint> listBooks = null, Action<BookMsg.RecMatchOver> onEnd = null, Action err = null)
        {
            Global.curPanel.SendMessage("showPanel", false);
            showPanel(true);

            Global.roomData.gameType = type;
            Global.roomData.roomID = rid;
            Global.roomData.onError = err;
            onPVPEnd = onEnd;

            StartCoroutine(beginLoading());

            if (type == RoomData.GameType.SchoolPK)
            {
                Global.roomData.books = listBooks;
            }            
        }

        /// <summary>
        /// The first two seconds fill the bar from 0 to 1, and only then is the ready request sent.
        /// After that the code waits up to two rounds of six seconds for match info, with the bar
        /// wrapping every two seconds. For example, at 3.5 s into a round the value is 1.5 / 2 =
        /// 0.75. If no info arrives within the 12 seconds, a message is shown and the main panel
        /// replaces this one.
        /// </summary>
        private IEnumerator beginLoading()
        {
            goLoading.SetActive(true);
            window.SetActive(false);

            sliderLoading.value = 0;
            float time = Time.time;
            while (Time.time - time < 2)
            {
                sliderLoading.value = (Time.time - time) / 2;

                yield return null;
            }

            // Clears hasRecMatchInfo before sending, so a flag left over from an earlier match
            // cannot end the wait at once.
            reqMatchReady();

            for (int i = 0; i < 2; i++)
            {
                time = Time.time;
                while (Time.time - time < 6)
                {
                    if (hasRecMatchInfo) break;

                    sliderLoading.value = (Time.time - time) % 2 / 2;

                    yield return null;
                }

                if (hasRecMatchInfo)
                {
                    break;
                }
                else
                {
                    goLoading.SetActive(true);
                }
            }

            if (hasRecMatchInfo)
            {
                goLoading.SetActive(false);
                window.SetActive(true);
            }   
            else
            {
                ConfirmPanel.instance.show("对方玩家未加入房间！", 1);

                showPanel(false);
                MainPanel.instance.showPanel(true);
            }         
        }

        /// <summary>
        /// Runs the same two-second bar fill as beginLoading but sends no ready request. It then
        /// lays out the players from the room data already held, through watch.
        /// </summary>
        private IEnumerator beginWatching()
        {
            goLoading.SetActive(true);
            window.SetActive(false);
            PvpRoomPanel.instance.showPanel(false);

            sliderLoading.value = 0;
            float time = Time.time;
            while (Time.time - time < 2)
            {
                sliderLoading.value = (Time.time - time) / 2;

                yield return null;
            }

            goLoading.SetActive(false);
            window.SetActive(true);
            
            watch();
        }

        private void reqMatchReady()
        {
            hasRecMatchInfo = false;

            BookMsg.ReqMatchReady req = new BookMsg.ReqMatchReady();
            req.userID = (uint)Global.userData.userID;
            req.roomID = Global.roomData.roomID;

            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }

        /// <summary>
        /// Rebuilds the room data from the server message. Each member is stored by user ID, and
        /// the owner, participant and watchers are recorded by member type. The local user's own
        /// member type is kept as well. For DoublePK the book list is replaced by the single book
        /// the server sends.
        /// </summary>
        private void recMatchInfo(int id, byte[] data)
        {
            hasRecMatchInfo = true;

            BookMsg.RecMatchInfo rec = new BookMsg.RecMatchInfo(data);
            Global.roomData.clear();
            Global.roomData.roomID = rec.roomID;
            if (Global.roomData.gameType == RoomData.GameType.DoublePK)
            {
                Global.roomData.books.Clear();
                Global.roomData.books.Add(rec.bookID);
            }

            foreach (BookMsg.RoomMemberInfo member in rec.listMember)
            {
                Global.roomData.member[member.userID] = member;
                if (member.userID == Global.userData.userID)
                {
                    Global.roomData.memberType = (BookMsg.RoomMemberType)member.memberType;
                }
                if (member.memberType == (uint)BookMsg.RoomMemberType.RoomOwner)
                {
                    Global.roomData.roomOwner = member.userID;
                }
                else if (member.memberType == (uint)BookMsg.RoomMemberType.Participant)
                {
                    Global.roomData.participant = member.userID;
                }
                else if (member.memberType == (uint)BookMsg.RoomMemberType.Watcher)
                {
                    Global.roomData.watcher.Add(member.userID);
                }
            }

            Global.roomData.state = RoomData.RoomState.Matching;

            // When the local user is the participant, the two IDs swap, so that user is always
            // drawn on the left. Watchers and owners see the owner on the left.
            playerLeft = Global.roomData.roomOwner;
            playerRight = Global.roomData.participant;
            if (playerRight == Global.userData.userID)
            {
                playerRight = playerLeft;
                playerLeft = (uint)Global.userData.userID;
            }

            playerUI[0].playerID = playerLeft;
            playerUI[1].playerID = playerRight;

            // These member lookups expect both IDs to be keys in the member dictionary, filled by
            // the loop above.
            BookMsg.RoomMemberInfo infoLeft = Global.roomData.member[playerLeft];
            PlayerUI ui = getPlayerUI(playerLeft);
            Global.setHead(ui.spriteHead, infoLeft.clothID, infoLeft.sex);
            Global.setClass(ui.labelTitle, (int)infoLeft.gradeNo, (int)infoLeft.classNo);
            ui.labelName.text = infoLeft.name;

            BookMsg.RoomMemberInfo infoRight = Global.roomData.member[playerRight];
            ui = getPlayerUI(playerRight);
            Global.setHead(ui.spriteHead, infoRight.clothID, infoRight.sex);
            Global.setClass(ui.labelTitle, (int)infoRight.gradeNo, (int)infoRight.classNo);
            ui.labelName.text = infoRight.name;

            ChildMgr.instance.showPvp11(name, infoLeft.sex, (int)infoLeft.clothID, (int)infoLeft.petID, infoRight.sex, (int)infoRight.clothID, (int)infoRight.petID);

            // Four seconds are taken off both times, the same length as the four one-second steps
            // of beginCountdown. For example, totalTime 184 and leftTime 184 become 180 and 180.
            // Being equal, they choose the countdown path in initGame.
            totalTime = (int)rec.totalTime - 4;
            leftTime = (int)rec.leftTime - 4;
            totalQuestion = (int)rec.totalQuestion;

            initGame((int)Global.roomData.member[playerLeft].hp, (int)Global.roomData.member[playerRight].hp);
        }

        /// <summary>
        /// HP values are on a 0 to 100 scale and map to slider values; for example, hp 80 gives
        /// 0.8. A fresh match, where leftTime equals totalTime, gets the countdown. A match joined
        /// in progress goes straight to the running clock. Watchers keep the mask on so they cannot
        /// answer.
        /// </summary>
        private void initGame(int leftHp, int rightHp)
        {
            labelRoomNo.text = Global.roomData.roomID.ToString();
            labelRound.text = "0/" + totalQuestion + "题";
            labelQuestion.text = string.Empty;
            spriteQuestionType.spriteName = "PvpPK界面_普通题";
            sliderTime.value = 1;
			labelTime.text = Global.formatTime((int)leftTime);
			labelTime.color = Color.white;
			spriteTime.color = Color.white;
			spriteTime.gameObject.SetActive(true);
            playerUI[0].sliderHp.value = leftHp / 100f;
            playerUI[0].spriteHp.color = Color.white;
            playerUI[0].goHpEffect.SetActive(false);
            playerUI[1].sliderHp.value = rightHp / 100f;
            playerUI[1].spriteHp.color = Color.white;
            playerUI[1].goHpEffect.SetActive(false);
            labelHint.text = string.Empty;
            combo = 0;

            crossword.gameObject.SetActive(false);
            choice.gameObject.SetActive(false);
            linematch.gameObject.SetActive(false);

            goLoading.SetActive(false);
            window.SetActive(true);
            showMask(Global.roomData.isWatcher());

            if (leftTime == totalTime)
            {
                PvpRoomPanel.instance.showPanel(false);
                // showPanel(true) stops every running coroutine, including beginLoading, before
                // the countdown or timer is started below.
                showPanel(true);

                StartCoroutine(beginCountdown());
            }
            else 
            {
                PvpFacePanel.instance.showPanel(false);
                showPanel(true);

                StartCoroutine(refreshTime());
            }
        }

        /// <summary>
        /// Hides the question area for four one-second steps. It then shows the question named by
        /// answerInfo, so a recAnswer must have stored answerInfo before this point.
        /// </summary>
        private IEnumerator beginCountdown()
		{
            labelQuestion.transform.parent.gameObject.SetActive(false);
            labelHint.gameObject.SetActive(false);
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
            labelHint.gameObject.SetActive(true);

            QuestionData question = getQuestion(answerInfo.nextQuestoinID);
            if (question != null)
            {
                labelQuestion.text = question.question;
                // Short questions type more slowly. A 15-character question at 4 per second takes
                // about 3.75 s, and a 40-character one at 8 per second takes 5 s.
                typewriter.charsPerSecond = (question.question.Length < 20) ? 4 : 8;
                typewriter.ResetToBeginning(question.question);
            }

            StartCoroutine(refreshTime());
        }

        /// <summary>
        /// Searches the room's books in order and returns the first question found, or null if no
        /// loaded book has it.
        /// </summary>
        private QuestionData getQuestion(uint questionID)
        {
            QuestionData question = null;
            foreach (uint bookID in Global.roomData.books)
            {
                question = DataManager.instance.getQuestionData((int)bookID, (int)answerInfo.nextQuestoinID);
                if (question != null)
                {
                    break;
                }
            }

            return question;
        }        

        /// <summary>
        /// The mask blocks further input until the server's answer result arrives. Correctness is
        /// sent as 1 or -1, and recAnswer compares the result's right field with 1.
        /// </summary>
        private void onAnswer(bool right, string answer)
        {
            showMask(true);

            BookMsg.ReqAnswer req = new BookMsg.ReqAnswer();
            req.userID = (uint)Global.userData.userID;
            req.roomID = Global.roomData.roomID;
            req.questionIndex = answerInfo.questionIndex;
            req.right = right ? (SByte)1 : (SByte)(-1);

            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }

        /// <summary>
        /// Results that arrive while the window is hidden, or before match info, are dropped. A
        /// nonzero answerID plays the answer effects for whichever side answered, sets the hint
        /// text, and animates the HP loss on the punished player's bar. Watchers get a hint that
        /// names both players, while the local player gets a second-person message.
        /// </summary>
        private void recAnswer(int id, byte[] data)
        {
            if (!window.activeInHierarchy) return;
            if (!hasRecMatchInfo) return;
            BookMsg.RecAnswer rec = new BookMsg.RecAnswer(data);

            if (rec.answerID != 0)
            {
                if (rec.answerID == playerLeft)
                {
                    EffectManager.instance.playEffect(EffectManager.EffectType.PvpQiangdaLeft, playerUI[0].nodeEffectQiangda.localPosition, false);
                    if (rec.right == 1)
                    {
                        combo++;
                        // Combo effects exist for streaks 3 through 9, picked by offset from
                        // PvpCombo3. For example, combo 5 plays PvpCombo3 + 2, which needs those
                        // enum values to be consecutive. Streaks past 9 play no combo effect.
                        if (combo >= 3 && combo <= 9)
                        {
                            EffectManager.instance.playEffect(EffectManager.EffectType.PvpCombo3 + (combo - 3));
                        }
                        SoundManager.instance.playerSe(SoundManager.SoundEffect.AnswerRight);
                        EffectManager.instance.playEffect(EffectManager.EffectType.PvpRight, playerUI[0].nodeEffect.localPosition, false);
                        ChildMgr.instance.playPvp11(ChildMgr.AnimationType.Right, ChildMgr.AnimationType.Wrong);

                        if (Global.roomData.isWatcher())
                        {
                            labelHint.text = Global.roomData.member[playerLeft].name + "抢答成功，" + Global.roomData.member[playerRight].name + "损失[f00700]" + rec.punishedHP + "[ffffff]点智力值";
                        }
                        else
                        {
                            labelHint.text = "你抢答成功，对手损失[f00700]" + rec.punishedHP + "[ffffff]点智力值";
                        }
                    }
                    else
                    {
                        combo = 0;
                        SoundManager.instance.playerSe(SoundManager.SoundEffect.AnswerWrong);
                        EffectManager.instance.playEffect(EffectManager.EffectType.PvpWrong, playerUI[0].nodeEffect.localPosition, false);
                        ChildMgr.instance.playPvp11(ChildMgr.AnimationType.Wrong, ChildMgr.AnimationType.Right);

                        if (Global.roomData.isWatcher())
                        {
                            labelHint.text = Global.roomData.member[playerLeft].name + "抢答失败，损失[f00700]" + rec.punishedHP + "[ffffff]点智力值";
                        }
                        else
                        {
                            labelHint.text = "你抢答失败，损失[f00700]" + rec.punishedHP + "[ffffff]点智力值";
                        }
                    }
                }
                else if (rec.answerID == playerRight)
                {
                    EffectManager.instance.playEffect(EffectManager.EffectType.PvpQiangdaRight, playerUI[1].nodeEffectQiangda.localPosition, false);
                    if (rec.right == 1)
                    {
                        combo = 0;                        

                        EffectManager.instance.playEffect(EffectManager.EffectType.PvpRight, playerUI[1].nodeEffect.localPosition, false);
                        ChildMgr.instance.playPvp11(ChildMgr.AnimationType.Wrong, ChildMgr.AnimationType.Right);

                        if (Global.roomData.isWatcher())
                        {
                            // For a watcher the sound follows the right player's own result. For
                            // the local player it is reversed, because the opponent's success is
                            // the local player's loss.
                            SoundManager.instance.playerSe(SoundManager.SoundEffect.AnswerRight);
                            labelHint.text = Global.roomData.member[playerRight].name + "抢答成功，" + Global.roomData.member[playerLeft].name + "损失[f00700]" + rec.punishedHP + "[ffffff]点智力值";
                        }
                        else
                        {
                            SoundManager.instance.playerSe(SoundManager.SoundEffect.AnswerWrong);
                            labelHint.text = "对手抢答成功，你损失[f00700]" + rec.punishedHP + "[ffffff]点智力值";
                        }
                    }
                    else
                    {
                        EffectManager.instance.playEffect(EffectManager.EffectType.PvpWrong, playerUI[1].nodeEffect.localPosition, false);
                        ChildMgr.instance.playPvp11(ChildMgr.AnimationType.Right, ChildMgr.AnimationType.Wrong);

                        if (Global.roomData.isWatcher())
                        {
                            SoundManager.instance.playerSe(SoundManager.SoundEffect.AnswerWrong);
                            labelHint.text = Global.roomData.member[playerRight].name + "抢答失败，损失[f00700]" + rec.punishedHP + "[ffffff]点智力值";
                        }
                        else
                        {
                            SoundManager.instance.playerSe(SoundManager.SoundEffect.AnswerRight);
                            labelHint.text = "对手抢答失败，对手损失[f00700]" + rec.punishedHP + "[ffffff]点智力值";
                        }
                    }
                }

                // getPlayerUI returns null for an ID that matches neither side. In that case no HP
                // animation runs.
                PlayerUI ui = getPlayerUI(rec.punishedID);
                if (ui != null)
                {
                    StartCoroutine(decreaseHp(ui.sliderHp, rec.punishedHP / 100f, ui.goHpEffect));
                }
            }

            showMask(true);

            // Stored before the book check, so nextQuestion and onAnswer see this result even when
            // handling stops below.
            answerInfo = rec;

            List<int> listToUpdate = new List<int>();
            foreach (uint bookID in Global.roomData.books)
            {
                // A zero book ID ends the method here, so nothing schedules the next question.
                if (bookID == 0) return;

                if (DataManager.instance.getBookData((int)bookID) == null)
                {
                    listToUpdate.Add((int)bookID);
                }
            }
            // Missing books are downloaded first, and the next question is shown only when the
            // download callback fires. With no answerer the next question comes at once. A type 2
            // question gets a special effect and a 4 s delay, and any other type waits 2 s.
            if (listToUpdate.Count > 0)
            {
                ConfirmPanel.instance.show("正在下载书目。。。", 0, 8);
                BookManager.instance.downloadBooks(listToUpdate, () => {
                    ConfirmPanel.instance.hide();
                    nextQuestion();
                });
            }
            else if (rec.answerID == 0)
            {
                nextQuestion();
            }
            else if (rec.nextQuestionType == 2)
            {
                EffectManager.instance.playEffect(EffectManager.EffectType.PvpTeshuti, 2);
                // Invoke calls by method name, so renaming nextQuestion breaks this without a
                // compile error. showPanel's CancelInvoke drops these pending calls.
                Invoke("nextQuestion", 4);
            }
            else
            {
                Invoke("nextQuestion", 2);
            }            
        }

        /// <summary>
        /// Lays out the players like recMatchInfo but never swaps them, so the owner is always on
        /// the left.
        /// </summary>
        private void watch()
        {
            playerLeft = Global.roomData.roomOwner;
            playerRight = Global.roomData.participant;

            playerUI[0].playerID = playerLeft;
            playerUI[1].playerID = playerRight;

            BookMsg.RoomMemberInfo infoLeft = Global.roomData.member[playerLeft];
            PlayerUI ui = getPlayerUI(playerLeft);
            Global.setHead(ui.spriteHead, infoLeft.clothID, infoLeft.sex);
            Global.setClass(ui.labelTitle, (int)infoLeft.gradeNo, (int)infoLeft.classNo);
            ui.labelName.text = infoLeft.name;

            BookMsg.RoomMemberInfo infoRight = Global.roomData.member[playerRight];
            ui = getPlayerUI(playerRight);
            Global.setHead(ui.spriteHead, infoRight.clothID, infoRight.sex);
            Global.setClass(ui.labelTitle, (int)infoRight.gradeNo, (int)infoRight.classNo);
            ui.labelName.text = infoRight.name;

            ChildMgr.instance.showPvp11(name, infoLeft.sex, (int)infoLeft.clothID, (int)infoLeft.petID, infoRight.sex, (int)infoRight.clothID, (int)infoRight.petID);
        }

        /// <summary>
        /// A positive next question ID shows that question. Otherwise, once a match-over result has
        /// been stored, the result screen is scheduled after 2 s. When the ID is not positive and
        /// no result is stored, nothing happens.
        /// </summary>
        private void nextQuestion()
        {
            if (answerInfo.nextQuestoinID > 0)
            {
                if (!Global.roomData.isWatcher())
                {
                    showMask(false);
                }                

                labelRound.text = answerInfo.questionIndex + "/" + totalQuestion + "题";
                labelHint.text = string.Empty;

                QuestionData question = getQuestion(answerInfo.nextQuestoinID);
                // If the question is in no loaded book, the book list is logged and the mask stays
                // on, so the player cannot answer until the next result arrives.
                if (question == null)
                {
                    string bookids = string.Empty;
                    foreach (uint bid in Global.roomData.books)
                    {
                        bookids += bid.ToString() + ",";
                    }
                    DebugManager.instance.addLog("roombook: " + bookids + "   nextQuestoinID: " + answerInfo.nextQuestoinID);
                    showMask(true);
                    return;
                }
                DebugManager.instance.addLog("nextQuestion: " + answerInfo.answerID + " " + answerInfo.questionIndex + " " + answerInfo.right + " " 
                    + answerInfo.punishedID + " " + answerInfo.punishedHP + " " +answerInfo.nextQuestoinID + " " + answerInfo.nextQuestionType);
                labelQuestion.text = question.question;
                typewriter.charsPerSecond = (question.question.Length < 20) ? 4 : 8;
                typewriter.ResetToBeginning(question.question);

                if (answerInfo.nextQuestionType == 1)
                {
                    spriteQuestionType.spriteName = "PvpPK界面_普通题";
                }
                else if (answerInfo.nextQuestionType == 2)
                {
                    spriteQuestionType.spriteName = "PvpPK界面_特殊题";
                }
                else if (answerInfo.nextQuestionType == 3)
                {
                    spriteQuestionType.spriteName = "PvpPK界面_加时题";
                }

                // Exactly one question widget is shown. Unknown question types fall back to the
                // choice widget.
                crossword.gameObject.SetActive(false);
                choice.gameObject.SetActive(false);
                linematch.gameObject.SetActive(false);
                if (question.type == (int)BookMsg.QuestionType.Corssword)
                {
                    crossword.setQuestion(question);
                    crossword.gameObject.SetActive(true);
                }
                else if (question.type == (int)BookMsg.QuestionType.LineMatch)
                {
                    linematch.setQuestion(question);
                    linematch.gameObject.SetActive(true);
                }
                else if (question.type == (int)BookMsg.QuestionType.Choice)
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
            else if (matchOver != null)
            {
                StartCoroutine(waitTimeOver(2));
            }
        }

        private void showMask(bool bShow)
        {
            mask.SetActive(bShow);
        }

        /// <summary>
        /// Counts down each frame and scales the slider by totalTime; for example, 45 s left of 180
        /// gives 0.25. The red colour check means flashTimer starts only once, at the first frame
        /// under 20 s. When the clock reaches zero, the result is checked after 5 s.
        /// </summary>
        private IEnumerator refreshTime()
        {
            while (leftTime > 0)
            {
                leftTime -= Time.deltaTime;
                labelTime.text = Global.formatTime((int)leftTime);
                sliderTime.value = leftTime / totalTime;
                if (leftTime < 20 && labelTime.color != Color.red)
                {
                    labelTime.color = Color.red;
                    spriteTime.color = Color.red;
                    coFlashTimer = StartCoroutine(flashTimer());
                }                

                yield return null;
            }

            leftTime = 0;
            spriteTime.gameObject.SetActive(false);
            if (coFlashTimer != null)
            {
                StopCoroutine(coFlashTimer);
            }
            StartCoroutine(waitTimeOver(5));
        }

        /// <summary>
        /// Toggles the timer bar every half second for as long as the room state stays Matching.
        /// </summary>
        private IEnumerator flashTimer()
        {
            while (Global.roomData.state == RoomData.RoomState.Matching)
            {
                spriteTime.gameObject.SetActive(!spriteTime.gameObject.activeInHierarchy);

                yield return new WaitForSeconds(0.5f);
            }
        }

        /// <summary>
        /// Lowers the slider linearly over one second. For example, a value of 0.8 and punishedHP
        /// 30 give a reduction of 0.3: the value is 0.65 at half a second and ends at exactly 0.5.
        /// Below 0.3 the bar turns red and the HP effect appears, once, because of the colour
        /// check.
        /// </summary>
        private IEnumerator decreaseHp(UISlider slider, float reduce, GameObject effect)
        {
            float oldValue = slider.value;
            float time = Time.time;
            while (Time.time - time < 1)
            {                
                slider.value = oldValue - reduce * (Time.time - time);
                if (slider.value < 0.3f && slider.foregroundWidget.GetComponent<UISprite>().color != Color.red)
                {
                    slider.foregroundWidget.GetComponent<UISprite>().color = Color.red;
                    effect.SetActive(true);
                }

                yield return null;
            }

            slider.value = oldValue - reduce;
        }

        /// <summary>
        /// After the delay, a hidden window means the match was left, so nothing is reported.
        /// Without a server result, localBalance decides one from the HP bars. DoublePK shows the
        /// result panel; SchoolPK calls onPVPEnd and clears it, so the callback runs at most once.
        /// </summary>
        private IEnumerator waitTimeOver(float second)
        {
            yield return new WaitForSeconds(second);

            if (!window.activeInHierarchy) yield break;

            if (Global.roomData.gameType == RoomData.GameType.DoublePK)
            {
                if (matchOver == null)
                {
                    localBalance();
                }                
                PvpResultPanel.instance.showResult(matchOver);
            }
            else if (Global.roomData.gameType == RoomData.GameType.SchoolPK)
            {
                if (matchOver == null)
                {
                    localBalance();
                }

                if (onPVPEnd != null)
                {
                    onPVPEnd(matchOver);
                    onPVPEnd = null;
                }
            }
        }

        /// <summary>
        /// Compares the current HP slider values. For example, left 0.4 against right 0.6 makes the
        /// right player the winner, and equal values give a tie. The winner is passed before the
        /// loser.
        /// </summary>
        private void localBalance()
        {
            float leftHp = getPlayerUI(playerLeft).sliderHp.value;
            float rightHp = getPlayerUI(playerRight).sliderHp.value;
            if (leftHp > rightHp)
            {
                matchOver = new BookMsg.RecMatchOver((SByte)BookMsg.MatchOverType.Win, playerLeft, playerRight, 100);
            }
            else if (leftHp < rightHp)
            {
                matchOver = new BookMsg.RecMatchOver((SByte)BookMsg.MatchOverType.Win, playerRight, playerLeft, 100);
            }
            else if (leftHp == rightHp)
            {
                matchOver = new BookMsg.RecMatchOver((SByte)BookMsg.MatchOverType.Tie, playerLeft, playerRight, 100);
            }
        }        

        /// <summary>
        /// The result is stored first, so nextQuestion and waitTimeOver use it instead of a local
        /// one. A Leave result is reported at once. Any other type is reported after 2 s.
        /// </summary>
        private void recMatchOver(int id, byte[] data)
        {
            BookMsg.RecMatchOver rec = new BookMsg.RecMatchOver(data);
            matchOver = rec;

            if (rec.type == (SByte)BookMsg.MatchOverType.Leave)
            {
                if (Global.roomData.gameType == RoomData.GameType.DoublePK)
                {
                    PvpResultPanel.instance.showResult(rec);
                }
                else if (Global.roomData.gameType == RoomData.GameType.SchoolPK)
                {
                    if (onPVPEnd != null)
                    {
                        onPVPEnd(rec);
                        onPVPEnd = null;
                    }
                }
            }
            else
			{
	            StartCoroutine(waitTimeOver(2f));
			}
        }

        /// <summary>
        /// Only shows a message; the match state and timers are left running.
        /// </summary>
        private void recMatchError(int id, byte[] data)
        {
            ConfirmPanel.instance.show("对方玩家已掉线！", 1);
        }

        /// <summary>
        /// Per-side widget references plus the player ID that getPlayerUI matches against.
        /// </summary>
        private class PlayerUI
        {
            public uint playerID;
            public UISprite spriteHead;
            public UILabel labelName;
            public UILabel labelTitle;
            public UISlider sliderHp;
            public UISprite spriteHp;
            public GameObject goHpEffect;
            public Transform nodeEffect;
            public Transform nodeEffectQiangda;
        }
    }
}
