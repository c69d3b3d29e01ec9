using BookCore;
using BookGame;
using BookMsg;


/*
 * 对战结果界面
 */
namespace BookGame
{
    public class PvpResultPanel
    {

        static public PvpResultPanel instance = null;
        public PvpResultPanel()
        {
            instance = this;
        }


        public void showPanel(bool show)
        {
            BkUtil.instance.SetObjVisible(null, show);
        }

        public void showResult(RecMatchOver result)
        {
        }
    }
}
