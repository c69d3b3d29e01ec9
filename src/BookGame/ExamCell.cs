/*
 * Shows one exam row: the date and time window, the books covered, and a start button that stays
 * disabled while a per-second countdown runs to the start time.
 */
using UnityEngine;

namespace BookGame
{
    public class ExamCell : MonoBehaviour
    {
        public UILabel labelTime;
        public UILabel labelBook;
        public UILabel labelCountdown;
        public GameObject btnStart;

        /// <summary>
        /// Kept for the start click and the countdown; refreshCountdown decrements its leftTime
        /// directly.
        /// </summary>
        public BookMsg.ExamInfo exam;

        private void Awake()
        {
            UIEventListener.Get(btnStart).onClick = delegate (GameObject go)
            {
                // Sends the exam id to ExamPanel; the button is enabled only once leftTime has
                // reached 0.
                ExamPanel.instance.startExam((int)exam.examID);
            };
        }

        public void setData(BookMsg.ExamInfo info)
        {
            exam = info;
            // Takes the date from the first ten characters of beginTime, and each time from the
            // five characters at index 11 of beginTime and endTime. The bracketed hex codes are
            // NGUI colour tags.
            labelTime.text = "[561e03]" + info.beginTime.Substring(0, 10) + "   [ff0000]" + info.beginTime.Substring(11, 5) + "-" + info.endTime.Substring(11, 5);

            // Appends to the label's existing text, one name in 《》 per book.
            foreach (uint bookID in info.listBook)
            {
                BookData book = DataManager.instance.getBookData((int)bookID);
                labelBook.text += "《" + book.bookName + "》";
            }

            if (info.leftTime <= 0)
            {
                btnStart.GetComponent<UIButton>().isEnabled = true;
                labelCountdown.gameObject.SetActive(false);
            }
            else
            {
                btnStart.GetComponent<UIButton>().isEnabled = false;
                labelCountdown.gameObject.SetActive(true);
                // The first tick runs at once, then one tick follows every second.
                InvokeRepeating("refreshCountdown", 0, 1f);
            }
        }

        private void refreshCountdown()
        {
            // leftTime is shown as hh:mm:ss, so 3725 gives 01:02:05. The check reads the value
            // before the decrement, so the button is enabled on the tick that displays 00:00:00.
            labelCountdown.text = string.Format("{0:00}", exam.leftTime / 3600) + ":" + string.Format("{0:00}", exam.leftTime % 3600 / 60) + ":" + string.Format("{0:00}", exam.leftTime % 60);
            if (exam.leftTime-- <= 0)
            {
                btnStart.GetComponent<UIButton>().isEnabled = true;
                labelCountdown.gameObject.SetActive(false);
                CancelInvoke();
            }
        }
    }
}
