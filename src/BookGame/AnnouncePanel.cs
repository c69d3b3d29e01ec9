/*
 * Handles two kinds of announcement through show. Type 1 appears in a login popup, and that
 * popup's close button reports the announcement as read to the game server. Type 2 is queued and
 * shown one at a time in a label moved by a TweenPosition. When the tween finishes, onfinish takes
 * the next queued message or hides the window once the queue is empty.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BookGame
{
    public class AnnouncePanel : MonoBehaviour
    {
        public static AnnouncePanel instance;

        GameObject window;
        public UILabel labelAnnounce;

        TweenPosition tweenPos;

        List<string> announceList = new List<string>();

	    public GameObject goLoginAnnounce;


        void Awake()
        {
            instance = this;
            window = transform.Find("Window").gameObject;

            tweenPos = labelAnnounce.GetComponent<TweenPosition>();
            tweenPos.SetOnFinished(onfinish);

		    // The announcement id is kept as the label's GameObject name, set in show and read
		    // back here. uint.Parse throws if that name is not numeric.
		    UIEventListener.Get(goLoginAnnounce.transform.Find ("Panel/CloseButton").gameObject).onClick = delegate(GameObject go) {
				UILabel label = goLoginAnnounce.GetComponentInChildren<UILabel> ();
				goLoginAnnounce.SetActive(false);
				BookMsg.ReqAnnounceRead msg = new BookMsg.ReqAnnounceRead ();
				msg.userID = (uint)Global.userData.userID;
				msg.announceID = uint.Parse(label.name);
				NetManager.instance.sendMessage (msg, SEVER_TYPE.GAME_SERVER);
			};
        }

        /// <summary>
        /// Adds times copies of the message. With prior set, each copy is inserted at the front,
        /// ahead of everything already waiting.
        /// </summary>
        public void add(string msg, int times=1, bool prior = false)
        {
			for(int i=0; i<times; i++)
			{
				if (prior)
				{
					announceList.Insert(0, msg);
				}
				else
				{
					announceList.Add(msg);
				}
			}

            // A disabled tween means nothing is playing, so playback starts right away. Otherwise
            // the message waits for the running tween's finish callback.
            if (!tweenPos.enabled)
            {
                onfinish();
            }
        }

        public void hide()
        {
            window.SetActive(false);
            // Disabling the tween marks the panel as idle, which lets the next add start playback.
            tweenPos.enabled = false;
        }

        void onfinish()
        {
            if (announceList.Count == 0)
            {
                hide();
            }
            else
            {
                window.SetActive(true);
                labelAnnounce.text = announceList[0];
                announceList.RemoveAt(0);
                // Resetting makes every message start its move from the tween's start position.
                tweenPos.ResetToBeginning();
                tweenPos.PlayForward();
            }
        }



	    /// <summary>
	    /// Type values other than 1 and 2 are ignored.
	    /// </summary>
	    public void show(int id, int type, string content)
	    {
		    switch(type)
		    {
		    case 1:
			    {
				    // Passes true so the label is found even while the popup is still inactive.
				    UILabel label = goLoginAnnounce.GetComponentInChildren<UILabel>(true);
				    label.text = content;
				    label.name = id.ToString();
				    goLoginAnnounce.SetActive(true);
				    TweenPosition tween = goLoginAnnounce.GetComponentInChildren<TweenPosition>();
				    tween.ResetToBeginning();
				    tween.PlayForward();
			    }
			    break;
		    case 2:
			    add(content);
			    break;
		    }
	    }
    }
}
