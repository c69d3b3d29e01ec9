/*
 * Stand-in for the AVPro Video player component. The video is a device this build does not have:
 * the player's control reports the intro video finished, so the intro scene goes on to the game.
 */
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public interface IMediaControl
    {
        bool IsFinished();
    }

    public class MediaPlayer : MonoBehaviour
    {
        class NoVideo : IMediaControl
        {
            public bool IsFinished()
            {
                return true;
            }
        }

        readonly IMediaControl control = new NoVideo();

        public IMediaControl Control
        {
            get { return control; }
        }
    }
}
