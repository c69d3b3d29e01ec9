/*
 * Fills one ranking row from a RankInfoSC entry and, when the row is clicked, asks the RankPanel
 * singleton to fetch that player's details. setRankData looks up its child widgets on every call,
 * so it can run before any other method. OnClick relies on the user ID and name text that
 * setRankData left behind.
 */
using UnityEngine;
using BookMsg;

namespace BookGame
{
    public class RankCellSC : MonoBehaviour
    {
        UILabel _rankLab;
        UISprite _rankUi;
        UISprite _head;

        GameObject _you;
        UILabel _name;
        UILabel _grade;
        UILabel _title;
        UILabel _store;
        UILabel _star;
        public int index = 0;
        /// <summary>
        /// Sprite names for the medal icons of ranks 1 to 3, indexed by rank minus one; other ranks
        /// use the text label instead.
        /// </summary>
        string[] rankName = { "第一", "第二", "第三" };

        private uint userId;

        /// <summary>
        /// Widgets are found by path under this transform on every call, before the null check, so
        /// even a blanked row has them resolved and OnClick can read the name label.
        /// </summary>
        public void setRankData(RankInfoSC rank, int group)
        {
            _rankLab = transform.Find("RankLab").GetComponent<UILabel>();
            _rankUi = transform.Find("RankUi").GetComponent<UISprite>();
            _name = transform.Find("Detal/Name").GetComponent<UILabel>();
            _grade = transform.Find("Detal/Grade").GetComponent<UILabel>();
            _store = _grade.transform.Find("Store").GetComponent<UILabel>();
            _title = transform.Find("Detal/Title").GetComponent<UILabel>();
            _star = transform.Find("Star/Bg/Label").GetComponent<UILabel>();
            _you = transform.Find("You").gameObject;
            _head = transform.Find("Head").GetComponent<UISprite>();

            // A null entry hides the whole row and returns before userId, the labels and index are
            // touched, so they keep their earlier values.
            if (rank == null)
            {
                transform.gameObject.SetActive(false);
                return;
            }

            // Example: rank 2 shows the sprite rankName[1], while rank 0 or rank 5 takes the else
            // branch and prints the number.
            if (rank.rank >= 1 && rank.rank <= 3)
            {
                _rankUi.gameObject.SetActive(true);
                _rankUi.spriteName = rankName[rank.rank - 1];
                _rankLab.gameObject.SetActive(false);
            }
            else
            {
                _rankUi.gameObject.SetActive(false);
                _rankLab.gameObject.SetActive(true);
                _rankLab.text = rank.rank.ToString();
            }

            userId = rank.userId;
            // The "You" marker appears only on the row whose user ID equals the local player's.
            if (userId == Global.userData.userID)
            {
                _you.gameObject.SetActive(true);
            }
            else
            {
                _you.gameObject.SetActive(false);
            }

            _name.text = rank.name;

            TitleData titleData = DataManager.instance.getTitleByID((int)rank.title);
            _title.text = titleData.name;


            _star.text = rank.star.ToString();

            Global.setClass(_grade, (int)rank.gradeNo, (int)rank.classNo);
            Global.setHead(_head, rank.clothid, rank.sex);

            // Group 2 adds the store name under the grade and lifts the grade label 13 units so
            // both fit; any other group hides the store and puts the grade back at y 0.
            if (group == 2)
            {
                _store.text = rank.storeName;
                _store.gameObject.SetActive(true);
                _grade.transform.localPosition = new Vector3(57, 13, 0f);
            }
            else
            {
                _store.gameObject.SetActive(false);
                _grade.transform.localPosition = new Vector3(57, 0f, 0f);
            }


            index = (int)rank.rank;
        }

        void OnClick()
        {
            // A blank name counts as no player, so clicks on empty rows send no request.
            if (_name.text == string.Empty) userId = 0;
            if (userId == 0) return;
            RankPanel.instance.reqUserInfo(userId);
        }

    }
}
