/*
 * Submits and shows the result of one chapter attempt. open() sends the right-answer counts and
 * the time used, taken from Global.gameData. The reply under message 22221 writes gold, stars,
 * tries and state into gameData.result and adds gold and any new chapter stars to the user. It
 * then fills the title, star sprite, time bar, labels and the chapter ranking. The buttons
 * continue to ChapterPanel, replay through AnswerPanel, return to MainPanel or open a book ranking
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BookGame
{
    /// <summary>
    /// 闯关结算面板
    /// </summary>
    public class ResultPanel : MonoBehaviour
    {
        public static ResultPanel instance;

        private GameObject window;

        public UISprite spriteTitle;
        public UISprite spriteWin;
        public UILabel labelLose;
        public UILabel labelLoseSmall;
        public UISlider sliderTime;
        public UILabel labelTime;
        public UILabel labelGold;
        public UILabel labelEvaluate;
        /// <summary>
        /// 本章排行
        /// </summary>
        public UIGrid gridRank;
        public GameObject prefabRank;
        public ChapterRankCell myRankCell;
        public GameObject btnContinue;
        public GameObject btnReplay;
        public GameObject btnBack;
        public GameObject btnBookRank;

        /// <summary>
        /// Indexed by rec.star, so the star count must be 0 to 3. Entry 0 is empty because the star
        /// sprite is hidden on a fail.
        /// </summary>
        string[] starName = { string.Empty, "一星", "二星", "三星" };
        /// <summary>
        /// Also indexed by rec.star from 0 to 3; more stars give stronger praise.
        /// </summary>
        string[] evaluate = { "再接再厉！", "继续加油！", "干得不错！", "太棒了！" };

        private void Awake()
        {
            instance = this;
            window = transform.Find("Window").gameObject;
        }

        private void Start()
        {
            UIEventListener.Get(btnContinue).onClick = (GameObject go) =>
            {
                ChapterPanel.instance.open(Global.gameData.book.bookID, 0, ChapterPanel.instance.openType);
            };
            UIEventListener.Get(btnReplay).onClick = (GameObject go) =>
            {
                AnswerPanel.instance.restar();
            };
            UIEventListener.Get(btnBack).onClick = (GameObject go) =>
            {
                showPanel(false);
                MainPanel.instance.showPanel(true);
            };
            UIEventListener.Get(btnBookRank).onClick = (GameObject go) =>
            {
                // The school list is checked first, then schoolType 1. Any other user gets
                // RankPanel, and each panel receives this panel as the caller.
                if (Global.chgPanelSchList.Contains(Global.userData.schoolID))
                {
                    RankPanel1.instance.open(gameObject, Global.gameData.book.bookID);
                }
                else if (Global.userData.schoolType == 1)
                {
                    RankPanelSC.instance.open(gameObject, Global.gameData.book.bookID);
                }
                else
                {
                    RankPanel.instance.open(gameObject, Global.gameData.book.bookID);
                }
            };

            MessageManager.register(22221, recAnswerEnd);
        }

        public void showPanel(bool bShow)
        {
            window.SetActive(bShow);
            if (bShow)
            {
                Global.curPanel = gameObject;
                BgManager.instance.show(BgManager.BgTex.Answer);
            }
        }

        /// <summary>
        /// 提交本次闯关成绩
        /// </summary>
        public void open()
        {
            GameData gameData = Global.gameData;
            BookMsg.ReqAnswerEnd req = new BookMsg.ReqAnswerEnd();
            req.userID = (uint)Global.userData.userID;
            req.bookID = (uint)gameData.book.bookID;
            req.chapterID = (uint)gameData.chapter.chapterID;
            req.mright = (ushort)gameData.result.rightRemember;
            req.tright = (ushort)gameData.result.rightUnderstand;
            // answerTime minus leftTime is the time used, sent in minutes. With 180 given and 45
            // left, 2.25 is sent.
            req.answerTime = (gameData.result.answerTime - gameData.result.leftTime) / 60f;

            NetManager.instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        }

        private void recAnswerEnd(int id, byte[] data)
        {
            BookMsg.RecAnswerEnd rec = new BookMsg.RecAnswerEnd(data);
            GameData gameData = Global.gameData;
            GameResult result = gameData.result;
            result.gold = (int)rec.gold;
            result.star = (int)rec.star;
            result.tryNum = rec.tryNum;
            result.state = rec.state;

            Global.userData.gold += (int)rec.gold;
            // The user's star total only grows, by the gain over the stored chapter stars. Stored
            // 1 and new 3 adds 2. A lower or equal result adds nothing, so replaying a chapter
            // cannot count its stars twice.
            if (rec.chapterStar > gameData.chapter.star)
            {
                Global.userData.star += rec.chapterStar - gameData.chapter.star;
                gameData.chapter.star = rec.chapterStar;
            }

            // Must come before showPanel(true), which replaces Global.curPanel with this panel.
            Global.curPanel.SendMessage("showPanel", false);
            showPanel(true);

            // Any star counts as a pass; 0 stars is a fail.
            bool win = rec.star > 0;
            spriteTitle.spriteName = win ? "闯关成功" : "闯关失败";
            spriteWin.gameObject.SetActive(win);
            spriteWin.spriteName = starName[rec.star];
            labelLose.gameObject.SetActive(!win);
            labelLoseSmall.gameObject.SetActive(!win);
            labelLose.text = "闯关失败";
            labelLoseSmall.text = result.win ? "答对的题目太少了，再来一次吧！" : "时间到了，再来一次吧！";
            // The bar shows the share of time left. For example, 45 left of 180 gives 0.25.
            sliderTime.value = result.leftTime / result.answerTime;
            // Time used is cut to whole seconds before formatting.
            labelTime.text = Global.formatTime((int)(result.answerTime - result.leftTime));
            labelGold.text = rec.gold.ToString();
            labelEvaluate.text = evaluate[rec.star];
            if (win)
            {
                SoundManager.instance.playerSe(SoundManager.SoundEffect.AnswerPass);
            }

            List<Transform> list = Global.dynAddChild(gridRank, rec.listRank.Count, prefabRank);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].GetComponent<ChapterRankCell>().setRankData(rec.listRank[i]);
            }
            gridRank.repositionNow = true;
            // The user's own rank is shown apart from the grid.
            myRankCell.setRankData(rec.myRank);

            // A state of 3 opens a dialog saying the trial of this book has ended. Its callback
            // hides this panel and shows BooksPanel.
            if (rec.state == 3)
            {
                ConfirmPanel.instance.show("本书试用已结束，请返回书城", 1, () =>
                {
                    showPanel(false);
                    BooksPanel.instance.showPanel(true);
                });
            }
        }
    }
}
