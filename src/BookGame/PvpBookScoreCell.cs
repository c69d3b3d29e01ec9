/*
 * Displays up to three book score entries in fixed slots, and opens a book's chapter view when a
 * slot is clicked. setBooks copies the list, shows slot N only when the list has more than N
 * entries, and writes the name and score/max text. Start binds the slots to indexes 0 to 2, which
 * clkCell looks up in the stored copy.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BookGame
{
    public class PvpBookScoreCell : MonoBehaviour
    {

        GameObject cell1;
        UILabel bookName1;
        UILabel bookScore1;
        GameObject cell2;
        UILabel bookName2;
        UILabel bookScore2;
        GameObject cell3;
        UILabel bookName3;
        UILabel bookScore3;

        List<BookMsg.PvpBookInfo> books;

        void Awake()
        {
            cell1 = transform.Find("cell1").gameObject;
            bookName1 = cell1.transform.Find("BookName").GetComponent<UILabel>();
            bookScore1 = cell1.transform.Find("BookScore").GetComponent<UILabel>();
            cell2 = transform.Find("cell2").gameObject;
            bookName2 = cell2.transform.Find("BookName").GetComponent<UILabel>();
            bookScore2 = cell2.transform.Find("BookScore").GetComponent<UILabel>();
            cell3 = transform.Find("cell3").gameObject;
            bookName3 = cell3.transform.Find("BookName").GetComponent<UILabel>();
            bookScore3 = cell3.transform.Find("BookScore").GetComponent<UILabel>();
        }
        void Start()
        {
            UIEventListener.Get(cell1).onClick =
                (go) =>
                {
                    clkCell(0);
                };
            UIEventListener.Get(cell2).onClick =
                (go) =>
                {
                    clkCell(1);
                };
            UIEventListener.Get(cell3).onClick =
                (go) =>
                {
                    clkCell(2);
                };
        }
        public void setBooks(List<BookMsg.PvpBookInfo> info)
        {
            // Copying keeps later changes to the caller's list from shifting the entries that the
            // click indexes point at.
            books = new List<BookMsg.PvpBookInfo>(info);
            cell1.SetActive(books.Count > 0);
            if (books.Count > 0)
            {
                bookName1.text = books[0].bookName;
                // Score text is formatted as score/maxScore; for example, 7 and 10 give "7/10".
                bookScore1.text = books[0].score + "/" + books[0].maxScore;
            }
            cell2.SetActive(books.Count > 1);
            if (books.Count > 1)
            {
                bookName2.text = books[1].bookName;
                bookScore2.text = books[1].score + "/" + books[1].maxScore;
            }
            cell3.SetActive(books.Count > 2);
            if (books.Count > 2)
            {
                bookName3.text = books[2].bookName;
                bookScore3.text = books[2].score + "/" + books[2].maxScore;
            }
        }

        void clkCell(int index)
        {
            // Ignores a slot whose index is past the stored list; with two books, index 2 returns
            // here.
            if (books.Count <= index )
            {
                return;
            }

            BookData data = DataManager.instance.getBookData((int)books[index].bookID);

            // Opens the chapter panel with the book ID, the entry's PvP chapter ID and the chapter
            // ID from local book data.
            ChapterPanel.instance.open((int)books[index].bookID, (int)books[index].pvpChapterID, data.chapterID);
        }
    }

}
