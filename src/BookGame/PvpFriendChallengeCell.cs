/*
 * Shows one friend as a row in the leisure-mode challenge list and forwards a click on its
 * challenge button to PvpLeisureModePanel. Awake caches the child widgets, Start wires the button,
 * and setFriendInfo fills the row and stores the player. The click handler reads that stored
 * player, so setFriendInfo must run before a click can send a valid userID.
 */
using UnityEngine;

namespace BookGame
{
    public class PvpFriendChallengeCell : MonoBehaviour
    {
        private UISprite spriteBg;
        private UISprite spriteHead;
        private UISprite spriteState;
        private UILabel labelName;
        private UILabel labelTitle;
        private UILabel labelState;

        private GameObject btnChallenge;
        private BookMsg.PlayerInfo friendInfo;

        private void Awake()
        {
            // Transform.Find returns null for a missing child, so each of these lines throws a
            // NullReferenceException if the prefab lacks a child with that exact name.
            spriteBg = transform.Find("Bg").GetComponent<UISprite>();
            spriteHead = transform.Find("Head").GetComponent<UISprite>();
            spriteState = transform.Find("Icon").GetComponent<UISprite>();
            labelName = transform.Find("Name").GetComponent<UILabel>();
            labelTitle = transform.Find("Title").GetComponent<UILabel>();
            labelState = transform.Find("State").GetComponent<UILabel>();

            btnChallenge = transform.Find("ChallengeButton").gameObject;
        }

        // Use this for initialization
        private void Start()
        {
            UIEventListener.Get(btnChallenge).onClick = go =>
            {
                // friendInfo is read when the click happens, so the userID sent is that of the
                // player most recently passed to setFriendInfo.
                PvpLeisureModePanel.instance.clkChallenge(friendInfo.userID);
            };
        }

        public void setFriendInfo(BookMsg.PlayerInfo player, int bookID)
        {
            friendInfo = player;
            Global.setHead(spriteHead, player.clothID, player.sex);
            labelName.text = player.name;
            // pvpScore is cast to int before Global.setTitle picks the title text from it.
            Global.setTitle(labelTitle, (int)player.pvpScore);
        }
        public bool canChallenge()
        {
            // activeInHierarchy is false when the button or any of its parents is inactive, so
            // this also returns false while the owning window is hidden.
            return btnChallenge.activeInHierarchy;
        }
    }
}
