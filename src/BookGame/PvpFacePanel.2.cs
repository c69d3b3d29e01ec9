using BookCore;
using BookGame;
using BookMsg;
using UnityEngine;

/*
 * 对战匹配界面
 */
namespace BookGame
{
    public class PvpFacePanel
    {
        static public PvpFacePanel instance = null;
        public PvpFacePanel()
        {
            instance = this;
        }

        public GameObject prefabBook;

        public UILabel[] joinPassword;
        public GameObject[] joinKeyboard;

        public UILabel[] watchPassword;
        public GameObject[] watchKeyboard;

        public void showPanel(bool show)
        {
            BkUtil.instance.SetObjVisible(null, show);
        }

        public void selBook(PvpBookCell book)
        {
            if (prefabBook == null)
                return;
            prefabBook.SetActive(true);
        }
    }
}
