/*
 * Shows the end-of-match screen for a PVP room. showResult fills the winner and loser slots from
 * Global.roomData.member using the ids in a RecMatchOver message. It picks the ribbon sprite and
 * gold text for a draw, a win, a loss or a watcher, and updates Global.userData for a player who
 * took part. It takes over from whatever panel Global.curPanel points at, and both of its buttons
 * hand control back to PvpMainPanel. The gold figure counts up through the increaseScore
 * coroutine, while ChildMgr shows the character and plays a win or lose animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BookMsg;

namespace BookGame
{
	public class PvpResultPanel : MonoBehaviour
	{

		/// <summary>
		/// Set in Awake so other panels can reach the live instance; any later Awake overwrites it.
		/// </summary>
		public static PvpResultPanel instance;

        private GameObject window;

        private GameObject btnBack;

        private UISprite spriteResult;

        private GameObject goWinner;
        private UISprite spriteWinnerHead;
        private UILabel labelWinnerName;
        private UILabel labelWinnerClass;

        private GameObject goLoser;
        private UISprite spriteLoserHead;
        private UILabel labelLoserName;
        private UILabel labelLoserClass;

        private UILabel labelWinGold;
        private UILabel labelNoGold;

        private GameObject btnContinue;

        private UILabel labelTime;

        /// <summary>
        /// Caches every widget by its path under the Window child. A renamed or moved node makes
        /// Find return null, and the lookup then throws here.
        /// </summary>
        void Awake()
        {
            instance = this;

            window = transform.Find("Window").gameObject;

            btnBack = window.transform.Find("BackButton").gameObject;

            spriteResult = window.transform.Find("Result/Result").GetComponent<UISprite>();

            goWinner = window.transform.Find("Result/Winner/Winner").gameObject;
            spriteWinnerHead = window.transform.Find("Result/Winner/Head").GetComponent<UISprite>();
            labelWinnerName = window.transform.Find("Result/Winner/Name").GetComponent<UILabel>();
            labelWinnerClass = window.transform.Find("Result/Winner/Class").GetComponent<UILabel>();

            goLoser = window.transform.Find("Result/Loser/Loser").gameObject;
            spriteLoserHead = window.transform.Find("Result/Loser/Head").GetComponent<UISprite>();
            labelLoserName = window.transform.Find("Result/Loser/Name").GetComponent<UILabel>();
            labelLoserClass = window.transform.Find("Result/Loser/Class").GetComponent<UILabel>();

            labelWinGold = window.transform.Find("Result/Gold").GetComponent<UILabel>();
            labelNoGold = window.transform.Find("Result/NoGold").GetComponent<UILabel>();

            btnContinue = window.transform.Find("ContinueButton").gameObject;

            labelTime = window.transform.Find("Result/Time").GetComponent<UILabel>();
        }

        /// <summary>
        /// Back and Continue do the same thing: they close this panel and reopen PvpMainPanel.
        /// </summary>
        void Start()
        {
            UIEventListener.Get(btnBack).onClick =
                (go) =>
                {
                    showPanel(false);
                    PvpMainPanel.instance.showPanel(true);
                };

            UIEventListener.Get(btnContinue).onClick =
                (go) =>
                {
                    showPanel(false);
                    PvpMainPanel.instance.showPanel(true);
                };
        }

        /// <summary>
        /// Only the Window child is toggled, so this component keeps running while hidden. Showing
        /// makes this panel Global.curPanel. Hiding resets ChildMgr first for a watcher, whose
        /// character showResult replaced with the winner's.
        /// </summary>
        public void showPanel(bool bShow)
        {
            window.SetActive(bShow);
            if (bShow)
            {
                Global.curPanel = gameObject;
                BgManager.instance.show(BgManager.BgTex.Pvp);
                SoundManager.instance.playBgm(name);

                ChildMgr.instance.show(name);

            }
            else
            {
                if (Global.roomData.isWatcher())
                {
                    ChildMgr.instance.reset();
                }
                ChildMgr.instance.hide();
            }
            
        }

        public void showResult(RecMatchOver result)
        {
            Global.roomData.state = RoomData.RoomState.None;

            // The previous panel is hidden before showPanel(true) runs, because showPanel replaces
            // Global.curPanel with this panel. In the other order this panel would be told to hide
            // itself.
            Global.curPanel.SendMessage("showPanel",false);
            showPanel(true);

            RoomMemberInfo winner;
            // On a draw the message's winner and loser ids are not used. The room owner fills the
            // winner slot and the participant fills the loser slot, and both slot banners are
            // hidden further down.
            if (result.isDraw == 1)
            {
                winner = Global.roomData.member[Global.roomData.roomOwner];
            }
            else
            {
                winner = Global.roomData.member[result.winnerID];
            }
            Global.setHead(spriteWinnerHead, winner.clothID, winner.sex);
            labelWinnerName.text = winner.name;
            Global.setClass(labelWinnerClass, (int)winner.gradeNo, (int)winner.classNo);

            RoomMemberInfo loser;
            if (result.isDraw == 1)
            {
                loser = Global.roomData.member[Global.roomData.participant];
            }
            else
            {
                loser = Global.roomData.member[result.loserID];
            }
            Global.setHead(spriteLoserHead, loser.clothID, loser.sex);
            labelLoserName.text = loser.name;
            Global.setClass(labelLoserClass, (int)loser.gradeNo, (int)loser.classNo);

            labelTime.text = Global.getTimeStr(result.time);

            // Only one branch runs. A player who is the winner or the loser is matched by user id
            // before the watcher test. If nothing matches, the ribbon, slots and gold labels keep
            // what they showed last time.
            if (result.isDraw == 1)//平局
            {
                spriteResult.spriteName = "平局彩带";

                goWinner.gameObject.SetActive(false);
                goLoser.gameObject.SetActive(false);

                labelWinGold.gameObject.SetActive(false);
                labelNoGold.gameObject.SetActive(true);
                labelNoGold.text = "此局为平局，没有对应收益！";
                 
            }else if(Global.userData.userID == result.winnerID)//胜利
            {
                // Stored gold is set from winnerGold and then the award is added at once, while
                // the label only animates from 0 up to the award. For example, winnerGold 500 and
                // award 30 leave gold at 530.
                Global.userData.gold = (int)result.winnerGold;
                Global.userData.pvpScore = (int)result.winnerPvpScore;

                spriteResult.spriteName = "胜利彩带";

                goWinner.gameObject.SetActive(true);
                goLoser.gameObject.SetActive(true);
                
                labelWinGold.gameObject.SetActive(true);
                labelWinGold.text = "0";
                StartCoroutine(increaseScore(result.award));
                Global.userData.gold += result.award;
                labelNoGold.gameObject.SetActive(false);

                ChildMgr.instance.play(ChildMgr.AnimationType.Win);
            }
            else if (Global.userData.userID == result.loserID)//失败
            {
                Global.userData.gold= (int)result.loserGold;
                Global.userData.pvpScore = (int)result.loserPvpScore;

                spriteResult.spriteName = "失败彩带";

                goWinner.gameObject.SetActive(true);
                goLoser.gameObject.SetActive(true);

                labelWinGold.gameObject.SetActive(false);
                labelNoGold.gameObject.SetActive(true);
                labelNoGold.text = "不要气馁，请继续加油！";

                ChildMgr.instance.play(ChildMgr.AnimationType.Lose);
            }
            else if (Global.roomData.isWatcher())
            {
                spriteResult.spriteName = "胜利彩带";

                goWinner.gameObject.SetActive(true);
                goLoser.gameObject.SetActive(true);

                labelWinGold.gameObject.SetActive(true);
                labelWinGold.text = "0";
                StartCoroutine(increaseScore(result.award));
                labelNoGold.gameObject.SetActive(false);
            }

            // For a watcher, ChildMgr is rebuilt with the winner's sex, cloth and pet, and it
            // plays the win animation.
            if (Global.roomData.isWatcher())
            {
                ChildMgr.instance.reset((int)winner.sex, (int)winner.clothID, (int)winner.petID);
                ChildMgr.instance.show(name);

                ChildMgr.instance.play(ChildMgr.AnimationType.Win);
            }
            
        }

        /// <summary>
        /// Counts the label up from 0 to score in a straight line over two seconds, one step per
        /// frame, truncating each value. For example, score 30 at 1.0 s shows (int)(30*1.0/2) = 15.
        /// The loop can end before a frame reaches score, so the exact value is written after it.
        /// </summary>
        IEnumerator increaseScore(int score)
        {
            float ago = Time.time;
            while (Time.time - ago < 2)
            {
                labelWinGold.text = ((int)(score * (Time.time - ago) / 2)).ToString();
                yield return null;
            }
            labelWinGold.text = score.ToString();
        }
	}
}
