/*
 * Shows one ranking row and, when clicked, asks PvpMainPanel for that player's details.
 * refreshRank creates each row from a prefab and calls setPvpData right away, which relies on
 * Awake having already found the child widgets.
 */
using UnityEngine;
using BookMsg;

namespace BookGame
{
    public class PvpRankCell : MonoBehaviour
    {
        UISprite spriteBg;
        GameObject pvpWindow;
        UISprite pvpHead;
        UILabel pvpName, pvpClass, pvpScore,pvpTitle;

        PlayerInfo infoContribution;
        ClassRankInfo infoClass;
        PlayerInfo infoPvp;

        void Awake()
        {
            spriteBg = transform.Find("Bg").GetComponent<UISprite>();
            pvpWindow = transform.Find("Pvp").gameObject;
            pvpHead = transform.Find("Pvp/Head").GetComponent<UISprite>();
            pvpName = transform.Find("Pvp/Name").GetComponent<UILabel>();
            pvpClass = transform.Find("Pvp/Class").GetComponent<UILabel>();
            pvpScore = transform.Find("Pvp/Score").GetComponent<UILabel>();
            pvpTitle = transform.Find("Pvp/Score/Title").GetComponent<UILabel>();
        }

        /// <summary>
        /// Rank 1 gets the first-place background, and every other value, including the default 0
        /// used for the own-rank row, gets the second; any nonzero rank gets one score title and 0
        /// gets the other.
        /// </summary>
        public void setPvpData(PlayerInfo info, int rank = 0)
        {
            infoPvp = info;

            pvpWindow.SetActive(true);

            Global.setHead(pvpHead, info.clothID,info.sex);
            pvpName.text = info.name;
            Global.setClass(pvpClass, (int)info.gradeNo, (int)info.classNo);

            spriteBg.spriteName = rank == 1 ? "榜单第1" : "榜单第2";
            pvpScore.text = info.pvpScore.ToString();
            pvpTitle.text = rank != 0 ? "贡献得分" : "上周冠军";
        }

        /// <summary>
        /// NGUI calls this when the row is clicked; a row that was never given data does nothing.
        /// </summary>
        void OnClick()
        {
            if (infoPvp != null)
            {
                PvpMainPanel.instance.reqPvpInfo(infoPvp.userID);
            }
        }
    }
}
