/*
 * Shows one row of five chapter slots. reset hides every slot and clears its stored data;
 * setChapterData then fills one slot, showing either the lock or the stars and number, and binds
 * its click. refresh updates the cooldown labels from the stored data, so it needs setChapterData
 * first. A click enters an unlocked chapter, or offers to enter the nearest earlier one.
 */
using UnityEngine;

namespace BookGame
{
    public class ChapterCell : MonoBehaviour
    {
        /// <summary>
        /// Fixed at five slots. Every array below is indexed in parallel with it and needs at least
        /// five entries.
        /// </summary>
        public ChapterData[] chapterData = new ChapterData[5];

        public GameObject[] cell;
        public GameObject[] unlock;
        public GameObject[] locked;
        public GameObject[] star1;
        public GameObject[] star2;
        public GameObject[] star3;
        public UILabel[] cd;
        public UILabel[] number;

        public void reset()
        {
            for (int i = 0; i < 5; i++)
            {
                chapterData[i] = null;
                locked[i].SetActive(true);
                unlock[i].SetActive(false);
                cell[i].SetActive(false);
                cd[i].gameObject.SetActive(false);
            }
        }
        public void setChapterData(int index, ChapterData data, int num)
        {
            chapterData[index] = data;
            // A locked slot shows only the lock, and its stars and number are left as they were.
            if (data.isLock)
            {
                locked[index].SetActive(true);
                unlock[index].SetActive(false);
            }
            else
            {
                locked[index].SetActive(false);
                unlock[index].SetActive(true);
                // Stars light up cumulatively: a star value of 2 shows the first two.
                star1[index].SetActive(data.star > 0);
                star2[index].SetActive(data.star > 1);
                star3[index].SetActive(data.star > 2);
                number[index].text = num.ToString();
            }
            cell[index].SetActive(true);
            // Assigning onClick replaces any earlier handler, so a reused slot rebinds cleanly.
            // The lambda captures index for that slot.
            UIEventListener.Get(cell[index]).onClick = (go) =>
            {
                clkChapter(index);
            };
        }

        public void refresh()
        {
            for (int i = 0; i < 5; i++)
            {
                // Slots left null by reset, and those with no cooldown, hide their label.
                if (chapterData[i] != null && chapterData[i].cd > 0)
                {
                    cd[i].gameObject.SetActive(true);
                    cd[i].text = Global.formatTime(chapterData[i].cd) + "秒";
                }
                else
                {
                    cd[i].gameObject.SetActive(false);
                }
            }
        }
        // 点击小关
        private void clkChapter(int index)
        {
            if (chapterData[index].isLock)
            {
                ConfirmPanel.instance.show("您还未解锁该关卡，需要先通关之前的关卡。是否直接进入之前的关卡进行闯关？", 2, () =>
                {
                    // Runs only if the player confirms, and passes the locked chapter's id to find
                    // the nearest one to enter.
                    ChapterPanel.instance.enterNearestChapter(chapterData[index].chapterID);
                });
            }
            else
            {
                ChapterPanel.instance.enterGame(chapterData[index]);
            }
        }
    }
}
