/*
 * Runs a timed quiz round. The question list is either drawn at random from the current chapter
 * (startGame) or passed in for an exam or a selection match, and initGame then resets the timer,
 * counters and result and starts a 3-2-1-GO countdown. After the countdown, nextQuestion puts each
 * question on the crossword, line-match or choice widget, and that widget's onAnswer callback
 * scores it and schedules the next question one second later. While playing is true, Update drains
 * the shared leftTime. Running out of time or questions calls answerOver, which reports exams and
 * selection matches to the server and settles other rounds locally.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

using Random = UnityEngine.Random;

namespace BookGame
{
	public class AnswerPanel : MonoBehaviour 
	{
		/// <summary>
		/// Set in Awake so other panels can reach this panel through AnswerPanel.instance; a later
		/// instance would overwrite it.
		/// </summary>
		public static AnswerPanel instance = null;
        /// <summary>
        /// The child named "Window", found in Awake. showPanel toggles this child rather than this
        /// component's own GameObject.
        /// </summary>
        private GameObject window = null;

        public GameObject windowCountdown           = null;
        public UILabel labelCountdown               = null;

        public UILabel labelTime                    = null;
        public UISlider sliderTime                  = null;
        public UISprite sliderBar                   = null;
        public UILabel labelQuestionRemain          = null;

        public Crossword crossword;
        public Choice choice;
        public LineMatch linematch;

        public UILabel labelQuestion            = null;

        public GameObject mask;
        public GameObject goFlagRemember;
        public GameObject goFlagUnderstand;

        public UILabel labelGold                = null;
        public GameObject wallet                = null;

        public GameObject fxNumber              = null;
        public GameObject fxGold                = null;

        /// <summary>
        /// Questions for the current round. startExam and startSelection replace it with the
        /// caller's list instead of filling it.
        /// </summary>
        private List<QuestionData> questionData = new List<QuestionData>();
        /// <summary>
        /// Position of the next question to show. nextQuestion post-increments it, so after the
        /// first question is shown it is 1, and it also serves as the count shown so far in the
        /// remaining label and the last-question checks.
        /// </summary>
        private int questionIndex               = 0;
        /// <summary>
        /// Gates the timer in Update. It becomes true at the end of the countdown and false in
        /// answerOver, in showPanel(false) or after the last answer.
        /// </summary>
        private bool playing                    = false;
        /// <summary>
        /// Seconds remaining, counted down by Update and divided by answerTime for the slider.
        /// </summary>
        private float leftTime                  = 0f;
        /// <summary>
        /// Consecutive right answers; reset to 0 by any wrong answer and by initGame.
        /// </summary>
        private int combo                       = 0;

        private GameData gameData               = null;
        private QuestionData curQuestion        = null;

        /// <summary>
        /// Full round length in seconds, the upper clamp in addTime and the divisor for the slider.
        /// </summary>
        private int answerTime                  = 0;

        /// <summary>
        /// One-shot callback for the selection-match end reply; cleared after its first call.
        /// </summary>
        private Action<BookMsg.RecSchoolPKSelectionEnd> onSelectionEnd;

        void Awake()
		{
			instance = this;
            window = transform.Find("Window").gameObject;
        }
		
		// Use this for initialization
		void Start () 
		{
            // gameData is read from Global only here, so startGame, startExam and startSelection
            // depend on Start having run.
            gameData = Global.gameData;

            // All three widgets report back through onAnswer with whether the answer was right.
            crossword.init(gameObject, onAnswer);
            choice.init(onAnswer);
            linematch.init(onAnswer);

            // Server replies to reqExam and reqSelectionEnd are routed to these handlers by
            // message id.
            MessageManager.register(22302, recExamEnd);
            MessageManager.register(13422, recSelectionEnd);
        }

        public void showPanel(bool bShow)
        {
            window.SetActive(bShow);

            if (bShow)
            {
                Global.curPanel = gameObject;
                BgManager.instance.show(BgManager.BgTex.Answer);

                SoundManager.instance.playBgm(name);
                ChildMgr.instance.show(name);

                Global.gameState = GameState.Answer;
            }
            else
            {
                ChildMgr.instance.hide();

                // Hiding stops the timer, the red flashing and the countdown coroutine, so a round
                // that is left midway cannot start playing afterwards.
                playing = false;
                if (IsInvoking("flashTimer"))
                {
                    CancelInvoke("flashTimer");
                }
                Global.gameState = GameState.Normal;

                StopAllCoroutines();
            }
        }

        public void startGame()
        {
            // If the chapter holds fewer questions than answerCount, the round does not start and
            // the chapter panel is shown again.
            if (!initQuestion())
            {
                showPanel(false);
                ChapterPanel.instance.showPanel(true);
                return;
            }

            ResultPanel.instance.showPanel(false);

            // For schoolID 126, grades 1 and 2 get fixed times of 80 and 100 seconds; every other
            // case picks the lower- or upper-grade time from gameData.
            if (Global.userData.schoolID.Equals(126))
            {
                if (Global.userData.gradeNo.Equals(1))
                {
                    answerTime = 80;   
                }
                else if(Global.userData.gradeNo.Equals(2))
                {
                    answerTime = 100;
                }
                else
                {
                    answerTime = Global.isLowerGrade() ? gameData.answerTimeLower : gameData.answerTimeUpper;
                }
            }
            else
            {
                answerTime = Global.isLowerGrade() ? gameData.answerTimeLower : gameData.answerTimeUpper;
            }

            initGame();

            Global.gameData.lastBookID = gameData.book.bookID;
            Global.gameData.lastChapterID = gameData.chapter.chapterID;
        }

        /// <summary>
        /// Draws up to answerCount distinct questions without replacement: indexs holds the chapter
        /// positions not yet used, and each pick removes its slot. For example, a chapter of 10
        /// with answerCount 5 yields 5 distinct random questions, while a chapter of 3 stops at 3
        /// and the method returns false.
        /// </summary>
        bool initQuestion()
        {
            questionData.Clear();

            List<int> indexs = new List<int>();
            for (int i = 0; i < gameData.chapter.questionData.Count; i++)
            {
                indexs.Add(i);
            }

            while (questionData.Count < gameData.answerCount && indexs.Count > 0)
            {
                int index = Random.Range(0, indexs.Count);                
                questionData.Add(gameData.chapter.questionData[indexs[index]]);
                indexs.RemoveAt(index);
            }

            return questionData.Count == gameData.answerCount;
        }

        /// <param name="examID">Exam I.</param>
        /// <param name="questions">Questions.</param>
        /// <param name="leftTime">时长.</param>
        public void startExam(int examID, List<QuestionData> questions, int leftTime)
        {
            // In an exam the given leftTime becomes the round length, and answerCount follows the
            // list size so the remaining counter matches.
            gameData.gameType = (int)BookMsg.GameType.Exam;
            gameData.gameID = examID;
            gameData.examTime = leftTime;
            gameData.answerCount = questions.Count;
            questionData = questions;
            answerTime = gameData.examTime;

            initGame();

            // The wallet is hidden after initGame, which never touches it.
            wallet.SetActive(false);
        }

        public void startSelection(int matchID, List<QuestionData> questions, Action<BookMsg.RecSchoolPKSelectionEnd> onEnd)
        {
            gameData.gameType = (int)BookMsg.GameType.SelectionMatch;
            gameData.gameID = matchID;
            gameData.answerCount = questions.Count;
            questionData = questions;
            // Selection matches use the fixed selectionTime from gameData instead of a passed-in
            // length.
            answerTime = gameData.selectionTime;
            onSelectionEnd = onEnd;

            initGame();

            wallet.SetActive(false);
        }

        /// <summary>
        /// CancelInvoke with no arguments stops every pending Invoke on this component, including a
        /// nextQuestion or flashTimer left over from a previous round, before the timer and result
        /// are reset.
        /// </summary>
        void initGame()
        {
            leftTime                                            = answerTime;
            labelTime.text										= Global.formatTime((int)leftTime);
            labelTime.color                                     = Color.white;
            sliderTime.value                                    = 1f;
            sliderTime.foregroundWidget.GetComponent<UISprite>().color = Color.white;

            sliderBar.gameObject.SetActive(true);
            CancelInvoke();

            goFlagRemember.SetActive(false);
            goFlagUnderstand.SetActive(false);

            gameData.result.reset();
            questionIndex = 0;
            combo = 0;
            labelQuestion.text = string.Empty;

            // Shows, for example, "0/10题" before the first question appears.
            labelQuestionRemain.text = "0/" + gameData.answerCount + "题";
          
            crossword.gameObject.SetActive(false);
            choice.gameObject.SetActive(false);
            linematch.gameObject.SetActive(false);

            StartCoroutine(beginCountdown());

            showPanel(true);
        }

        // 开始倒计时
        IEnumerator beginCountdown()
        {
            windowCountdown.SetActive(true);

            labelCountdown.text = "3";
            yield return new WaitForSeconds(1f);

            labelCountdown.text = "2";
            yield return new WaitForSeconds(1f);

            labelCountdown.text = "1";
            yield return new WaitForSeconds(1f);

            labelCountdown.text = "GO";
            yield return new WaitForSeconds(1f);

            windowCountdown.SetActive(false);

            playing = true;
            nextQuestion();
        }

        /// <summary>
        /// Hides all widgets, then enables only the one for the current question's type; any type
        /// other than crossword or line-match goes to choice. Once questionIndex reaches the end of
        /// the list, the round ends here.
        /// </summary>
        void nextQuestion()
        {
            mask.SetActive(false);
            crossword.gameObject.SetActive(false);
            choice.gameObject.SetActive(false);
            linematch.gameObject.SetActive(false);
            labelQuestion.text = string.Empty;

            if (questionIndex < questionData.Count)
            {
                curQuestion = questionData[questionIndex++];

                labelQuestion.text = curQuestion.question;

                // questionIndex has already been incremented, so the first of 10 questions reads
                // "1/10题".
                labelQuestionRemain.text = questionIndex + "/" + gameData.answerCount + "题";

                goFlagRemember.SetActive(curQuestion.classify == (int)QuestionClassify.Remember);
                goFlagUnderstand.SetActive(curQuestion.classify == (int)QuestionClassify.Understand);

                if(curQuestion.type == (int)BookMsg.QuestionType.CROSSWORD)
                {
                    crossword.setQuestion(curQuestion);
                }
                else if(curQuestion.type == (int)BookMsg.QuestionType.LINEMATCH)
                {
                    linematch.setQuestion(curQuestion);
                }
                else
                {
                    choice.setQuestion(curQuestion);
                }
            }
            else
            {
                answerOver();
            }
        }

        /// <summary>
        /// Called by a widget when the player answers. A right answer counts toward rightRemember
        /// or rightUnderstand according to classify. In either case the mask blocks input and
        /// nextQuestion runs one second later. After the last question, playing is cleared at once
        /// so the timer stops during that delay, and the delayed nextQuestion then calls
        /// answerOver.
        /// </summary>
        void onAnswer(bool right, string answer)
        {
            if (right)
            {
                if (curQuestion.classify == (int)BookMsg.KnowledgeType.REMEMBER)
                {
                    gameData.result.rightRemember += 1;
                }
                else
                {
                    gameData.result.rightUnderstand += 1;
                }

                // questionIndex already points past the current question, so equality with
                // answerCount means this was the last one.
                if (questionIndex == gameData.answerCount)
                {
                    ChildMgr.instance.play(ChildMgr.AnimationType.Win);
                }
                else
                {
                    ChildMgr.instance.play(ChildMgr.AnimationType.Right);
                }

                SoundManager.instance.playerSe(SoundManager.SoundEffect.AnswerRight);

                combo += 1;

                // Combos from 3 to 9 map onto consecutive effect values starting at Right3; combo
                // 5, for example, plays Right3 + 2. Below 3 or above 9, the plain right-answer
                // effect plays.
                if (combo >= 3 && combo <= 9)
                {
                    EffectManager.instance.playEffect(EffectManager.EffectType.Right3 + (combo - 3));
                }
                else
                {
                    EffectManager.instance.playEffect(EffectManager.EffectType.AnswerRight, new Vector3(5f, -1f, 0f), false);
                }

                mask.SetActive(true);
                Invoke("nextQuestion", 1f);
               
                if (questionIndex == questionData.Count)
                {
                    playing = false;
                }
            }
            else
            {
                combo = 0;

                ChildMgr.instance.play(ChildMgr.AnimationType.Wrong);

                SoundManager.instance.playerSe(SoundManager.SoundEffect.AnswerWrong);

                EffectManager.instance.playEffect(EffectManager.EffectType.AnswerWrong);
               
                mask.SetActive(true);
                Invoke("nextQuestion", 1f);
               
                if (questionIndex == questionData.Count)
                {
                    playing = false;
                }
            }
        }

        /// <summary>
        /// Clamps leftTime to the range 0 to answerTime. With answerTime 100, leftTime 95 plus 10
        /// gives 100, and leftTime 3 minus 10 gives 0. It then spawns a floating number under the
        /// time label, placed lower for negative amounts.
        /// </summary>
        void addTime(int num)
        {
            leftTime = Mathf.Min(leftTime + num, answerTime);
            if(leftTime < 0f)
            {
                leftTime = 0f;
            }

            NumberFX fx = NGUITools.AddChild(labelTime.gameObject, fxNumber).GetComponent<NumberFX>();

            if (num > 0)
            {
                fx.setNumber(num);
            }
            else
            {
                fx.setNumber(num, new Vector3(0f, -520f, 0f));
            }
        }

        void showMask(bool bShow)
        {
            mask.SetActive(bShow);
        }

		// Update is called once per frame
		void Update () 
		{
            if (!playing) { return; }

            if (leftTime >= 0f)
            {
                leftTime -= Time.deltaTime;

                labelTime.text = Global.formatTime((int)leftTime);
                // The slider shows the fraction of time left; 30 of 120 seconds, for example,
                // gives 0.25.
                sliderTime.value = leftTime * 1f / answerTime;
                // Below 20 seconds the label and bar turn red, and flashTimer toggles the bar
                // every half second. The IsInvoking check keeps this from restarting on every
                // frame.
                if (leftTime < 20f)
                {
                    if (!IsInvoking("flashTimer"))
                    {
                        labelTime.color = Color.red;
                        sliderBar.color = Color.red;
                        InvokeRepeating("flashTimer", 0f, 0.5f);
                    }
                }
            }
            else
            {
                // On timeout, the pending nextQuestion is cancelled so it cannot run after the
                // round ends, then the widgets are hidden and the round is closed.
                leftTime = 0f;
                CancelInvoke("nextQuestion");

                mask.SetActive(false);
                crossword.gameObject.SetActive(false);
                choice.gameObject.SetActive(false);
                linematch.gameObject.SetActive(false);
                labelQuestion.text = string.Empty;

                answerOver();
            }
        }

        void flashTimer()
        {
            sliderBar.gameObject.SetActive(!sliderBar.gameObject.activeInHierarchy);
        }

        /// <summary>
        /// Single exit for a round, whether time ran out or the questions did. gameType is set by
        /// startExam and startSelection; any other value is settled locally.
        /// </summary>
        void answerOver()
        {
            CancelInvoke("flashTimer");
            playing = false;

            if (gameData.gameType == (int)BookMsg.GameType.Exam)
            {
                reqExam();
            }
            else if(gameData.gameType == (int)BookMsg.GameType.SelectionMatch)
            {
                reqSelectionEnd();
            }
            else
            {
                settle();
            }
        }

        void reqExam()
        {
            BookMsg.ReqExamEnd req = new BookMsg.ReqExamEnd();
            req.userID  = (uint)Global.userData.userID;
            req.examID  = (uint)gameData.gameID;
            // Total right answers of both kinds, sent as a ushort.
            req.right   = (ushort)(gameData.result.rightRemember + gameData.result.rightUnderstand);

            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }

        void recExamEnd(int id, byte[] data)
        {
            BookMsg.RecExamEnd ack = new BookMsg.RecExamEnd(data);

            showPanel(false);
            // The exam panel shows the score taken from the server reply.
            ExamPanel.instance.showResult(ack.score);
        }

        void reqSelectionEnd()
        {
            BookMsg.ReqSchoolPKSelectionEnd req = new BookMsg.ReqSchoolPKSelectionEnd();
            req.matchId = (uint)gameData.gameID;
            req.right = (ushort)(gameData.result.rightRemember + gameData.result.rightUnderstand);

            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }

        void recSelectionEnd(int id, byte[] data)
        {
            BookMsg.RecSchoolPKSelectionEnd ack = new BookMsg.RecSchoolPKSelectionEnd(data);

            // The reply goes only to the callback passed to startSelection, and only once.
            if(onSelectionEnd != null)
            {
                onSelectionEnd(ack);
                onSelectionEnd = null;
            }
        }

        void settle()
        {
            GameResult result = gameData.result;
            // A chapter round counts as won when time remained at its end.
            result.win = leftTime > 0f;

            result.answerTime = answerTime;
            result.leftTime = leftTime;

            ResultPanel.instance.open();
        }

        /// <summary>
        /// Asks the server to begin the same book and chapter again.
        /// </summary>
        public void restar()
        {
            BookMsg.ReqAnswerBegin req = new BookMsg.ReqAnswerBegin();
            req.userID = (uint)Global.userData.userID;
            req.bookID = (uint)gameData.book.bookID;
            req.chapterID = (uint)gameData.chapter.chapterID;

            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }
      

        Regex regexChinese = new Regex(@"你|我|他|它|们|的|了|吧|啊|哈|呢|啦|么|之|乎|者|也|矣|乎|焉兮|哼|喂|嘿|哟|嚯|嘻|呸|啐|哼|吓|噢|哎|唉|哦|喔|嗳|呦|等|且|儿|在|从|往|到|约|概|可能|也许|让|用|使|被|每|和|跟|与|既|同|及|而|况|何况|乃至|则|乃|就|而|便|于是|然后|至于|说到|此外|像|如|一般|比方|接着|却|虽然|但是|然而|而|偏偏|只是|不过|至于|致|不料|岂知|原来|因为|由于|以便|因此|所以|是故|以致|或|还|亦|非|即|当|做|干|若|只要|除非|假使|即使|要是|很|地|非常|特别|个|只|件|把|条|几");
        Regex regexSymbol = new Regex("[!-~]+");
        Regex regexSpecial =
           new Regex(@"[‘’々～‖∶”’‘｜〃《》「」『』〖〗【【】（）〔〕｛｝、āáǎàōóǒòêēéěèīíǐìūúǔùⅠⅡⅢⅣⅤⅥⅦⅧⅨⅩⅪⅫ①②③④⑤⑥⑦⑧⑨⑩≈≡≠＝≤≥＜＞≮≯∷±＋－×÷／∫∮∝∞∧∨∑∏∪∩∈∵∴⊥‖∠⌒⊙≌∽√]");
        Regex regexDuplicate = new Regex(@"(?s)(.)(?=.*\1)");
    }
}
