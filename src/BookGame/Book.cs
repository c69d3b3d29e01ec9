/*
 * Plain data classes for a quiz book: a book holds a list of chapters, and each chapter holds a
 * list of questions. The book's star total is summed from its chapters. Chapters start locked, and
 * clear resets a chapter's progress fields.
 */
using System.Collections.Generic;

namespace BookGame
{
    public class BookData
    {
        public int bookID;
        public string bookName;
        public string author;
        public string[] questionMaker;
        public string desc;
        public List<ChapterData> chapterData;
        public float hardRate;
        public int baseMoney;
        public string updateTime;
        public int type;
        public bool isLock;
        public int recommend;
        public int chapterID;

        public BookData()
        {
            chapterData = new List<ChapterData>();
        }

        /// <summary>
        /// Adds up each chapter's star value, so chapters with 3, 2 and 0 stars give 5; an empty
        /// chapter list gives 0.
        /// </summary>
        public int getStar()
        {
            int star = 0;
            for (int i = 0; i < chapterData.Count; i++)
            {
                star += chapterData[i].star;
            }
            return star;
        }

        /// <summary>
        /// Passes only when name and author are set and at least one chapter exists; no other field
        /// is checked.
        /// </summary>
        public bool checkData()
        {
            if (bookName == null || author == null || chapterData.Count == 0)
            {
                return false;
            }
            return true;
        }
    }

    public class ChapterData
    {
        public int chapterID;
        public string chapterName;
        public List<QuestionData> questionData;
        public int star;
        public bool isLock;
        public int cd;
        public int state;

        /// <summary>
        /// A new chapter is locked until clear runs or a caller sets isLock.
        /// </summary>
        public ChapterData()
        {
            questionData = new List<QuestionData>();
            isLock = true;
        }

        /// <summary>
        /// Zeroes cd, star and state; afterwards chapter 1 is unlocked and every other ID, such as
        /// 2, is locked.
        /// </summary>
        public void clear()
        {
            this.cd = this.star = this.state = 0;
            isLock = chapterID != 1;
        }
    }

    public class QuestionData
    {
        public int bookID;
        public int chapterID;
        public int questionID;
        public int type;
        public int classify;
        public bool isExpOnly;
        public string question;
        public bool isNeedOrder;
        public int rightAnswer;
        public string[] answer;
        public string picture;

        public QuestionData()
        {
            // Four answer slots, each null until filled.
            answer = new string[4];
        }
    }
}
