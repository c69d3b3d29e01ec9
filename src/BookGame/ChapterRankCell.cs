/*
 * Fills one ranking row from a RankInfo with a rank-based background, the rank number, the name
 * and a star icon, and hides the row when it has no stars.
 */
using UnityEngine;

namespace BookGame
{
    public class ChapterRankCell : MonoBehaviour
    {
        private UISprite _bg;
        private UILabel _rank;
        private UILabel _name;
        private UISprite _star;

        /// <summary>
        /// Child components are looked up once, on the first call, keyed on _bg being null. A null
        /// rank only triggers that lookup.
        /// </summary>
        public void setRankData(BookMsg.RankInfo rank)
        {
            if(_bg == null)
            {
                _bg = transform.Find("Bg").GetComponent<UISprite>();
                _rank = transform.Find("Rank").GetComponent<UILabel>();
                _name = transform.Find("Name").GetComponent<UILabel>();
                _star = transform.Find("Star").GetComponent<UISprite>();
            }

            if (rank == null)
                return;

            // Ranks 1 to 3 use sprite "1"; every other rank uses "4".
            _bg.spriteName = rank.rank <= 3 ? "1" : "4";
            _rank.gameObject.SetActive(true);
            _rank.text = rank.rank.ToString();
            _name.text = rank.name;
            gameObject.SetActive(true);
            // The first non-zero of star1, star2, star3 picks the icon. If all three are 0, the
            // row is hidden right after being shown.
            if(rank.star1 > 0)
            {
                _star.spriteName = "一星";
            }
            else if(rank.star2 > 0)
            {
                _star.spriteName = "二星";
            }
            else if(rank.star3 > 0)
            {
                _star.spriteName = "三星";
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
