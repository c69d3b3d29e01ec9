/*
 * One row of a rank list. Both setRankData overloads hide the row on null; otherwise they hand off
 * to show, which fills the rank, name and star labels. For ranks 1 to 3, show asks the panel
 * chosen by Global.chgPanelSchList to add an effect to the row. A userId of 0 marks an empty row,
 * which ignores clicks.
 */
using UnityEngine;
using BookMsg;

namespace BookGame
{
    /// <summary>
    /// RankPanel / RankPanel1 的排行条目 (子节点 Rank, Name, Class, Star)
    /// </summary>
    public class RankCell : MonoBehaviour
    {
        UILabel _rank;
        UILabel _name;
        UILabel _class;
        UILabel _star;

        private uint userId;

        void init()
        {
            // All four labels are cached together, so checking _rank alone is enough.
            if (_rank == null)
            {
                _rank = transform.Find("Rank").GetComponent<UILabel>();
                _name = transform.Find("Name").GetComponent<UILabel>();
                _class = transform.Find("Class").GetComponent<UILabel>();
                _star = transform.Find("Star").GetComponent<UILabel>();
            }
        }

        /// <summary>
        /// 年级排行, info为null时清空
        /// </summary>
        public void setRankData(RankGradeInfo info, int rank = 0)
        {
            init();
            gameObject.SetActive(info != null);
            if (info == null)
            {
                userId = 0;
                return;
            }
            Global.setClass(_class, info.gradeNo, info.classNo);
            // A rank argument of 0 falls back to the server's info.rank. Passing 0 with info.rank
            // 5 shows 5; passing 2 shows 2.
            show(rank == 0 ? (int)info.rank : rank, info.userID, info.name, info.star);
        }

        /// <summary>
        /// 书排行
        /// </summary>
        public void setRankData(RankClassInfo info, int rank)
        {
            init();
            gameObject.SetActive(info != null);
            if (info == null)
            {
                userId = 0;
                return;
            }
            // Book rank rows have no class, so the label is blanked instead of keeping text from
            // earlier data.
            _class.text = string.Empty;
            show(rank == 0 ? (int)info.rank : rank, info.userId, info.name, info.star);
        }

        void show(int rank, uint uid, string name, uint star)
        {
            userId = uid;
            _rank.text = rank.ToString();
            _name.text = name;
            _star.text = star.ToString();
            // The check uses the rank after the fallback, so a server rank of 1 to 3 also gets the
            // effect.
            if (rank >= 1 && rank <= 3)
            {
                if (Global.chgPanelSchList.Contains(Global.userData.schoolID))
                {
                    RankPanel1.instance.addRankEffect(rank, gameObject);
                }
                else
                {
                    RankPanel.instance.addRankEffect(rank, gameObject);
                }
            }
        }

        void OnClick()
        {
            // Rows cleared with null data have userId 0, so clicks on them do nothing.
            if (userId == 0) return;
            RankPanel.instance.reqUserInfo(userId);
        }
    }
}
