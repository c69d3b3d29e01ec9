/*
 * Shows one selectable book in the PvP create-room list. setBook fills in the name and stores a
 * click callback. A click marks this cell selected through the panel singleton, then invokes that
 * callback.
 */
using UnityEngine;

namespace BookGame
{
    public class PvpBookCell : MonoBehaviour
    {

        UILabel labelName;
        UISprite spriteSel;

        public int bookID;
        System.Action<PvpBookCell> onClkCell;

        void Awake()
        {
            labelName = transform.Find("Name").GetComponent<UILabel>();
            spriteSel = transform.Find("Sel").GetComponent<UISprite>();
        }

        public void setBook(BookData book,System.Action<PvpBookCell> clk)
        {
            bookID = book.bookID;

            labelName.text = book.bookName;
            // A newly filled cell starts unselected; only selBook turns the marker on.
            spriteSel.gameObject.SetActive(false);
            onClkCell = clk;
        }

        public void selBook(bool b)
        {
            spriteSel.gameObject.SetActive(b);
        }

        void OnClick()
        {

            PvpFacePanel.instance.selBook(this);
            onClkCell(this);
        }
    }

}
