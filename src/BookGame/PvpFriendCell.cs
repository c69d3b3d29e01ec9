/*
 * Fills one player row in the friend panel from a PlayerInfo and a type code: 1 shows the detail
 * button, 2 the add button, and 3 the agree and refuse pair. Add, agree and refuse pass the stored
 * player's user ID to the friend panel singleton, with agree sending 1 and refuse sending 0.
 * Clicking the row itself hides that panel.
 */
using UnityEngine;

namespace BookGame
{
    public class PvpFriendCell : MonoBehaviour
    {
        UISprite spriteHead;
        UILabel labelClass;
        UILabel labelName;
        UILabel labelState;
        UILabel labelTitle;
        GameObject btnDetail;
        GameObject btnAdd;
        GameObject btnAgree;
        GameObject btnRefuse;
        /// <summary>
        /// Set by setFriendData; the button handlers read it, so it must be filled before any
        /// click.
        /// </summary>
        BookMsg.PlayerInfo data;

        void Awake()
        {
            spriteHead = transform.Find("Head").GetComponent<UISprite>();
            labelClass = transform.Find("Class").GetComponent<UILabel>();
            labelName = transform.Find("Name").GetComponent<UILabel>();
            labelState = transform.Find("State").GetComponent<UILabel>();
            labelTitle = transform.Find("Title").GetComponent<UILabel>();
            btnDetail = transform.Find("DetailButton").gameObject;
            btnAdd = transform.Find("AddButton").gameObject;
            btnAgree = transform.Find("AgreeButton").gameObject;
            btnRefuse = transform.Find("RefuseButton").gameObject;

            UIEventListener.Get(btnDetail).onClick = (go) =>
            {

            };

            UIEventListener.Get(btnAdd).onClick = (go) =>
            {
                PvpFriendPanel.instance.reqAddFriend(data.userID);
            };

            UIEventListener.Get(btnAgree).onClick = (go) =>
            {
                PvpFriendPanel.instance.reqReplyFriendApply(data.userID, 1);
            };

            UIEventListener.Get(btnRefuse).onClick = (go) =>
            {
                PvpFriendPanel.instance.reqReplyFriendApply(data.userID, 0);
            };
        }

        public void setFriendData(BookMsg.PlayerInfo info ,int type)
        {
            data = info;

            // Head, class and title come from Global helpers using clothing and sex, grade and
            // class numbers, and PvP score.
            Global.setHead(spriteHead, info.clothID, info.sex);
            Global.setClass(labelClass, (int)info.gradeNo, (int)info.classNo);
            labelName.text = info.name;
            Global.setTitle(labelTitle, (int)info.pvpScore);

            // Any other type hides all four buttons.
            btnDetail.gameObject.SetActive(type==1);
            btnAdd.gameObject.SetActive(type == 2);
            btnAgree.gameObject.SetActive(type == 3);
            btnRefuse.gameObject.SetActive(type == 3);
            
        }
        void OnClick()
        {
            PvpFriendPanel.instance.showPanel(false);
        }
    }

}
