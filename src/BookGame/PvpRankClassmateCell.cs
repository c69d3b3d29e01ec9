/*
 * Fills one classmate ranking row with rank text, name and score, and picks its background frame
 * from the rank.
 */
using UnityEngine;
using BookMsg;

namespace BookGame
{
    public class PvpRankClassmateCell : MonoBehaviour
    {
        UILabel labelRank, labelName, labelScore;
        UISprite spriteBg;

        ClassRankInfo data;

        void Awake()
        {
            labelRank = transform.Find("Rank").GetComponent<UILabel>();
            labelName = transform.Find("Name").GetComponent<UILabel>();
            labelScore = transform.Find("Score").GetComponent<UILabel>();
            spriteBg = transform.Find("Bg").GetComponent<UISprite>();
        }

        public void setRankData(int rank, string name, int score)
        {
            labelRank.text = "第" + rank + "名：";
            labelName.text = name;
            labelScore.text = score.ToString();
            // Any rank up to 2 builds the sprite name from the number itself, so 1 and 2 get their
            // own frames, while 3 and above share the third-place frame.
            spriteBg.spriteName = rank <= 2 ? "Pvp班级界面-排行第" + rank + "底框" : "Pvp班级界面-排行第3底框";
        }
    }
}
