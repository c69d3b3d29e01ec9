/*
 * Runs a character-picking puzzle: nine tiles are offered and the player taps the characters of
 * the correct answer in order. setQuestion builds the nine-character pool from the correct answer,
 * characters of the other answers and random common characters, then resets progress. Each
 * CrosswordCell forwards taps to clkCell, which fills the answer row one slot at a time. The first
 * wrong tap is forgiven, and later wrong taps report failure through the delegate given to init.
 * findNextAnswer completes the remaining characters by clicking matching tiles.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BookGame
{
    public class Crossword : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake to the most recently awakened instance.
        /// </summary>
        public static Crossword instance;
        public CrosswordCell[] qestionCells;
        public CrosswordCell[] answerCells;
        public GameObject bg;
        /// <summary>
        /// Characters of the correct answer. answerIndex is the position of the next one expected.
        /// </summary>
        char[] answer;
        int answerIndex;
        int wrongCount;
        Transform nodeAnswerCell;
        Color colorQuestionCell = Color.black;
        AnswerDelegate onAnswer;
        GameObject goPanel;

        /// <summary>
        /// Must be called before any tap. goPanel receives showMask messages and onAnswer receives
        /// the results.
        /// </summary>
        public void init(GameObject panel, AnswerDelegate answer)
        {
            goPanel = panel;
            onAnswer = answer;
        }

        void Awake()
        {
            instance = this;
        }

        public void setQuestion(QuestionData question)
        {
            gameObject.SetActive(true);
            List<char> word = new List<char>();
            char[] chars = question.answer[question.rightAnswer - 1].ToCharArray();
            foreach (char c in chars)    //加入正确答案字
            {
                word.Add(c);
            }
            List<char> wrongword = new List<char>();
            for (int i = 0; i < 4; ++i)  //添加错误答案
            {
                // The correct answer and null entries are skipped, so wrongword can end up empty.
                if(i == question.rightAnswer - 1)
                {
                    continue;
                }
                if (question.answer[i] != null)
                {
                    chars = question.answer[i].ToCharArray();
                    foreach (char c in chars)
                    {
                        wrongword.Add(c);
                    }
                }
            }

            // Each drawn character is removed after being checked, and characters already in the
            // pool are not added again. The loop stops at nine characters or when the wrong
            // characters run out.
            while (word.Count < 9 && wrongword.Count > 0)    //加入错误答案字
            {
                int wi = Random.Range(0, wrongword.Count);
                if (!word.Contains(wrongword[wi]))
                {
                    word.Add(wrongword[wi]);
                }
                wrongword.RemoveAt(wi);
            }

            // Random characters are appended without a duplicate check.
            while (word.Count < 9)    //加入常用字
            {
                word.Add(DataManager.instance.getRandormWord());
            }

            char t = '\0';
            // Each position swaps with a random position anywhere in the list.
            for (int i = 0; i < word.Count; i++)    //乱序
            {
                int w = Random.Range(0, word.Count);
                if (w != i)
                {
                    t = word[w];
                    word[w] = word[i];
                    word[i] = t;
                }
            }

            for (int i=0;i<9;++i)   //显示
            {
                qestionCells[i].initWord(this, word[i], true, colorQuestionCell);
            }

            // initCell must follow, because it sizes the answer row from answer.Length.
            answer = question.answer[question.rightAnswer - 1].ToCharArray();
            answerIndex = 0;
            wrongCount = 0;
            initCell();
        }

        public void clkCell(CrosswordCell cell)
        {
            // Ignores further taps once every character has been placed.
            if (answerIndex == answer.Length)
            {
                return;
            }

            if (cell.word == answer[answerIndex])
            {
                cell.showRight();
                answerCells[answerIndex].initWord(this, cell.word, false, colorQuestionCell);
                answerCells[answerIndex].showRight();
                // The label starts at the tapped tile's world position and tweens its local
                // position to zero, so it slides into its slot.
                answerCells[answerIndex].labelWord.transform.position = cell.labelWord.transform.position;
                TweenPosition tp = TweenPosition.Begin(answerCells[answerIndex].labelWord.gameObject, 0.5f, Vector3.zero);
                tp.method = UITweener.Method.EaseOut;

                // The index is captured before advancing so the callback knows which slot landed.
                // answerIndex moves on immediately, so the next tap is checked against the next
                // character.
                int index = answerIndex++;
                EventDelegate.Add(tp.onFinished, delegate
                {
                    // Each landing clears the panel mask, and only the last landing reports
                    // success. For example, a three-character answer reports when index 2 lands.
                    goPanel.SendMessage("showMask", false);
                    if (index == answer.Length - 1)
                    {
                        onAnswer(true, string.Empty);
                    }
                }, true);
            }
            else
            {
                cell.showWrong();
                // The first wrong tap only shakes the tile (0 > 0 is false). The second and every
                // later wrong tap report failure.
                if (wrongCount++ > 0)
                {
                    onAnswer(false, string.Empty);
                }
            }
        }

        void initCell()
        {
            // Clears every slot and makes it non-clickable, then shows only as many slots as the
            // answer has characters.
            for (int i = 0; i < answerCells.Length; ++i)
            {
                answerCells[i].initWord(this, '\0', false, colorQuestionCell);
                answerCells[i].gameObject.SetActive(i < answer.Length);
            }
            if (nodeAnswerCell == null)
            {
                nodeAnswerCell = transform.Find("Answer");
            }
            // Shifts the row right by 75 per unused slot. For example, four slots and a
            // two-character answer give x = 150, and y is kept.
            nodeAnswerCell.localPosition = new Vector3(75 * (answerCells.Length - answer.Length), nodeAnswerCell.localPosition.y);
        }

        /// <summary>
        /// Hint action. The icon flies to the fifth question tile over 0.5 s, then the remaining
        /// characters are placed in order.
        /// </summary>
        public void findNextAnswer(ItemCell item, UISprite flyIcon)
        {
            flyIcon.spriteName = item._icon.spriteName;
            flyIcon.transform.position = item._icon.transform.position;
            flyIcon.gameObject.SetActive(true);
            TweenPosition tp = TweenPosition.Begin(flyIcon.gameObject, 0.5f, qestionCells[4].gameObject.transform.position, true);
            tp.method = UITweener.Method.EaseOut;

            EventDelegate.Add(tp.onFinished, delegate
            {
                flyIcon.gameObject.SetActive(false);
                // A correct click disables that tile's collider, so the enabled check picks a
                // different tile when a character repeats.
                for (int i = answerIndex; i < answer.Length; ++i)
                {
                    foreach (CrosswordCell cc in qestionCells)
                    {
                        if (cc.word == answer[i] && cc.GetComponent<Collider>().enabled)
                        {
                            clkCell(cc);
                            break;
                        }
                    }
                }
            }, true);
        }
    }
}
