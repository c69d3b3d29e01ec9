/*
 * Shows one quiz question in one of three answer layouts and reports whether the tapped option is
 * right. setQuestion picks the layout from the question type, shuffles the options onto the labels
 * and records in answerIndex which on-screen position holds the correct answer. clkCell compares
 * the tapped button's name with that position and calls the delegate given to init. findNextAnswer
 * uses the same answerIndex to fly a hint icon to the correct button and click it, so setQuestion
 * must run before it. Crossword-type questions use the multiple-choice layout here.
 */
using UnityEngine;

namespace BookGame
{
    public class Choice : MonoBehaviour
    {
        /// <summary>
        /// Window with up to four option buttons, used for both Choice and Crossword questions.
        /// </summary>
        public GameObject winChoice;
        public GameObject winPicture;
        public GameObject winTrueFalse;

        /// <summary>
        /// Each label sits on a button that is its parent GameObject. That button's name must parse
        /// as the label's index, because clkCell compares int.Parse of the name with answerIndex.
        /// </summary>
        public UILabel[] choiceCell;
        public UITexture picture;
        public UILabel[] pictureCell;
        public UILabel[] trueflaseCell;

        QuestionData questionInfo;
        /// <summary>
        /// Zero-based position of the correct option within the active layout's label array.
        /// </summary>
        int answerIndex;
        [HideInInspector]
        public GameObject cell;
        /// <summary>
        /// Receives whether the tap was correct; this class always passes an empty string as the
        /// second argument.
        /// </summary>
        private AnswerDelegate onAnswer;

        /// <summary>
        /// Must be called before the first click, because clkCell invokes onAnswer without a null
        /// check.
        /// </summary>
        public void init(AnswerDelegate answer)
        {
            onAnswer = answer;
        }

        /// <summary>
        /// Every label in all three layouts routes clicks on its parent button to clkCell.
        /// </summary>
        void Start()
        {
            foreach (UILabel cell in this.choiceCell)
            {
                UIEventListener.Get(cell.transform.parent.gameObject).onClick = delegate (GameObject go)
                {
                    clkCell(go);
                };
            }
            foreach (UILabel cell in this.pictureCell)
            {
                UIEventListener.Get(cell.transform.parent.gameObject).onClick = delegate (GameObject go)
                {
                    clkCell(go);
                };
            }
            foreach (UILabel cell in this.trueflaseCell)
            {
                UIEventListener.Get(cell.transform.parent.gameObject).onClick = delegate (GameObject go)
                {
                    clkCell(go);
                };
            }
        }

        public void setQuestion(QuestionData question)
        {
            gameObject.SetActive(true);
            this.questionInfo = question;

            winChoice.SetActive(question.type == (int)QuestionType.Choice || question.type == (int)QuestionType.Crossword);
            winPicture.SetActive(question.type == (int)QuestionType.Picture);
            winTrueFalse.SetActive(question.type == (int)QuestionType.TrueFalse);

            if (question.type == (int)QuestionType.Choice || question.type == (int)QuestionType.Crossword)
            {
                bool has4 = false;
                // A fourth option counts only when it is non-null and non-empty. When it does not
                // count, its button is also hidden.
                if (question.answer[3] != null)
                {
                    has4 = question.answer[3].Length > 0;
                }
                else
                {
                    has4 = false;
                }
                this.choiceCell[3].transform.parent.gameObject.SetActive(has4);

                int[] seq = { 0, 1, 2 };
                if (has4)
                {
                    seq = new int[] { 0, 1, 2, 3 };
                }
                // Fisher–Yates shuffle in which each position swaps with a random position at or
                // below it. For example, {0,1,2} may become {2,0,1}, so label 0 then shows
                // answer[2].
                for (int i = seq.Length - 1; i > 0; i--)
                {
                    int j = Random.Range(0, i + 1);
                    int t = seq[i];
                    seq[i] = seq[j];
                    seq[j] = t;
                }

                choiceCell[0].text = question.answer[seq[0]];
                choiceCell[1].text = question.answer[seq[1]];
                choiceCell[2].text = question.answer[seq[2]];
                if (has4)
                {
                    choiceCell[3].text = question.answer[seq[3]];
                }

                // rightAnswer is 1-based, so this finds which label received it. With seq {2,0,1}
                // and rightAnswer 1, answer[0] sits at seq[1], so answerIndex becomes 1.
                if (seq[0] == question.rightAnswer - 1)
                {
                    this.answerIndex = 0;
                }
                else if (seq[1] == question.rightAnswer - 1)
                {
                    this.answerIndex = 1;
                }
                else if (seq[2] == question.rightAnswer - 1)
                {
                    this.answerIndex = 2;
                }
                else
                {
                    this.answerIndex = 3;
                }

                // Clears leftover click animations so every button, including a hidden fourth one,
                // starts at normal scale.
                resetCell(choiceCell[0].transform.parent.gameObject);
                resetCell(choiceCell[1].transform.parent.gameObject);
                resetCell(choiceCell[2].transform.parent.gameObject);
                resetCell(choiceCell[3].transform.parent.gameObject);
                winChoice.SetActive(true);
            }
            else if (question.type == (int)QuestionType.Picture)
            {
                Texture texture = null;
                if (question.picture != null)
                {
                    texture = AssetManager.instance.getTexture(Global.getBookPath(question.bookID), question.picture);
                }
                this.picture.mainTexture = texture;
                if (texture != null)
                {
                    // Height is fixed at 460, or 365 in PK mode, and width keeps the aspect ratio.
                    // For example, an 800x600 texture gives 460*800/600 = 613 with integer
                    // division.
                    int fix_height = 460;
                    if(Global.gameState == GameState.PK)
                    {
                        fix_height = 365;
                    }
                    this.picture.height = fix_height;
                    this.picture.width = fix_height * texture.width / texture.height;
                }

                // A coin flip decides whether the two options swap. When they swap, rightAnswer 1
                // maps to position 1 and any other value maps to 0.
                if (Random.Range(0, 2) == 0)
                {
                    pictureCell[0].text = question.answer[0];
                    pictureCell[1].text = question.answer[1];
                    answerIndex = question.rightAnswer - 1;
                }
                else
                {
                    pictureCell[0].text = question.answer[1];
                    pictureCell[1].text = question.answer[0];
                    answerIndex = question.rightAnswer == 1 ? 1 : 0;
                }
                resetCell(pictureCell[0].transform.parent.gameObject);
                resetCell(pictureCell[1].transform.parent.gameObject);
            }
            else
            {
                // Every type not matched above uses the true/false layout, with the same two-way
                // swap.
                if (Random.Range(0, 2) == 0)
                {
                    trueflaseCell[0].text = question.answer[0];
                    trueflaseCell[1].text = question.answer[1];
                    answerIndex = question.rightAnswer - 1;
                }
                else
                {
                    trueflaseCell[0].text = question.answer[1];
                    trueflaseCell[1].text = question.answer[0];
                    answerIndex = question.rightAnswer == 1 ? 1 : 0;
                }
                resetCell(trueflaseCell[0].transform.parent.gameObject);
                resetCell(trueflaseCell[1].transform.parent.gameObject);
            }
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Plays a 0.2 s grow to 1.1 followed by a 0.2 s shrink back. The result is reported at
        /// once, without waiting for the animation.
        /// </summary>
        void clkCell(GameObject go)
        {
            this.cell = go;
            iTween.ScaleTo(go, iTween.Hash("x", 1.1f, "y", 1.1f, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine));
            iTween.ScaleTo(go, iTween.Hash("x", 1f, "y", 1f, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeInOutSine, "delay", 0.2f));

            if (int.Parse(go.name) == answerIndex)
            {
                this.onAnswer(true, string.Empty);
            }
            else
            {
                this.onAnswer(false, string.Empty);
            }
        }

        /// <summary>
        /// Hint action. The item's collider is disabled while its icon flies for 0.5 s to the
        /// correct button. Then that button is clicked and the collider is re-enabled.
        /// </summary>
        public void findNextAnswer(ItemCell item, UISprite flyIcon)
        {
            GameObject answer = null;
            if (questionInfo.type == (int)QuestionType.Choice || questionInfo.type == (int)QuestionType.Crossword)
            {
                answer = choiceCell[answerIndex].transform.parent.gameObject;
            }
            else if (questionInfo.type == (int)QuestionType.Picture)
            {
                answer = pictureCell[answerIndex].transform.parent.gameObject;

            }
            else
            {
                answer = trueflaseCell[answerIndex].transform.parent.gameObject;
            }
            item._collider.enabled = false;

            flyIcon.spriteName = item._icon.spriteName;
            flyIcon.transform.position = item._icon.transform.position;
            flyIcon.gameObject.SetActive(true);
            TweenPosition tp = TweenPosition.Begin(flyIcon.gameObject, 0.5f, answer.transform.position, true);
            tp.method = UITweener.Method.EaseOut;

            // The trailing true makes the handler one-shot, so later tweens on the reused fly icon
            // do not click again.
            EventDelegate.Add(tp.onFinished, delegate
            {
                clkCell(answer);
                flyIcon.gameObject.SetActive(false);
                item._collider.enabled = true;
            }, true);
        }

        /// <summary>
        /// Destroys any iTween components still running on the button and restores its scale, so a
        /// new question does not inherit a half-finished bounce.
        /// </summary>
        void resetCell(GameObject c)
        {
            iTween[] ts = c.GetComponents<iTween>();
            foreach (iTween t in ts)
            {
                Destroy(t);
            }
            c.transform.localScale = Vector3.one;
        }
    }
}
